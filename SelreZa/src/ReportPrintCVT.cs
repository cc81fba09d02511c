using System.Collections.Generic;
using ChartDyno;

namespace SelreZa
{
    /// <summary>
    /// Print preview of the CVT analysis: the page of ReportPrintPreview with the engine speed and
    /// speed ratio of each plotted file at every 10 km/h.
    /// </summary>
    public class ReportPrintCVT : ReportPrintPreview
    {
        public ReportPrintCVT(List<DynoParameter> files, DynoChart chart, PlotSettings settings) : base(files, chart, settings)
        {
            Title = "CVT Print Preview";
        }

        protected override string Summary()
        {
            return "";
        }

        protected override List<object> Rows()
        {
            return DynoChart.CvtRows(files);
        }
    }
}
