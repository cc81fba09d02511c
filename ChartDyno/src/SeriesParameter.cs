using System.Collections.Generic;
using ChartDyno.Model;

namespace ChartDyno
{
    /// <summary>
    /// One series PlotFile drew for a file: its chart, its Y axis and quantity, and its values
    /// (NaN outside the selected segments), which the cursor and range readouts search.
    /// </summary>
    public class SeriesParameter
    {
        public int ChartIndex;
        public bool Secondary;
        public Measurement.DisplayUnit PlotType;
        public List<float> XValues;
        public List<float> YValues;
    }
}
