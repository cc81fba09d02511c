using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using ChartDyno.Model;
using Newtonsoft.Json;

namespace ChartDyno
{
    /// <summary>
    /// What the mouse does on the charts: move the analysis range, move the cursor, pan or zoom.
    /// </summary>
    public enum MouseClickFunction
    {
        Cursor,
        Magnify,
        CVT,
        Zoom,
        Analysis
    }

    /// <summary>
    /// The quantities of one chart: on the X axis, the primary and the secondary Y axis.
    /// </summary>
    public class AxisPlotType
    {
        public Measurement.DisplayUnit PlotTypeX { get; set; }
        public Measurement.DisplayUnit PlotTypeY1 { get; set; }
        public Measurement.DisplayUnit PlotTypeY2 { get; set; }
    }

    /// <summary>
    /// The logo and the three header lines (name, address, phone) of the printout.
    /// </summary>
    public class PrintSettings
    {
        public string RightImagePath { get; set; }
        public string LineOneText { get; set; }
        public string LineTwoText { get; set; }
        public string LineThreeText { get; set; }
    }

    /// <summary>
    /// Layout and behaviour of the graph window. The settings that change the charts raise
    /// PropertyChanged, and DynoChart applies them; the others are applied by DynoChart.Refresh.
    /// </summary>
    public class PlotSettings : INotifyPropertyChanged
    {
        // While the EV analysis window is on, its charts show this fixed layout (motor speed, power
        // and torque; speed over time; speed and acceleration over time), and the user's is kept.
        private static readonly AxisPlotType[] EvAxisPlotTypes =
        {
            new AxisPlotType { PlotTypeX = Measurement.DisplayUnit.EngineSpeed, PlotTypeY1 = Measurement.DisplayUnit.Power, PlotTypeY2 = Measurement.DisplayUnit.Torque },
            new AxisPlotType { PlotTypeX = Measurement.DisplayUnit.Time, PlotTypeY1 = Measurement.DisplayUnit.EngineSpeed },
            new AxisPlotType { PlotTypeX = Measurement.DisplayUnit.Time, PlotTypeY1 = Measurement.DisplayUnit.Speed, PlotTypeY2 = Measurement.DisplayUnit.Acceleration },
            new AxisPlotType { PlotTypeX = Measurement.DisplayUnit.Time },
            new AxisPlotType { PlotTypeX = Measurement.DisplayUnit.Time }
        };

        [JsonProperty("AxisPlotTypes")]
        private AxisPlotType[] axisPlotTypes;
        private int chartCount = 2;
        private bool analysisWindow;
        private bool evAnalysisWindow;
        private int smoothValue;
        private int maximumPlotFile = 5;
        private int sizeLegend = 2;
        private float afrReference = 14.7f;
        private bool showLegend = true;
        private int decimalFormat = 2;

        public event PropertyChangedEventHandler PropertyChanged;

        [JsonIgnore]
        public AxisPlotType[] AxisPlotTypes
        {
            get { return EvAnalysisWindow ? EvAxisPlotTypes : axisPlotTypes; }
            set { axisPlotTypes = value; }
        }

        // The window sets these two limits itself.
        [JsonIgnore]
        public int MaxChartCount { get; set; } = 5;
        [JsonIgnore]
        public int MaxSmoothValue { get; set; } = 10;

        public int ChartCount { get { return chartCount; } set { Set(ref chartCount, value); } }
        public bool AnalysisWindow { get { return analysisWindow; } set { Set(ref analysisWindow, value); } }
        public bool EvAnalysisWindow { get { return evAnalysisWindow; } set { Set(ref evAnalysisWindow, value); } }
        public int SmoothValue { get { return smoothValue; } set { Set(ref smoothValue, value); } }
        public int MaximumPlotFile { get { return maximumPlotFile; } set { Set(ref maximumPlotFile, value); } }
        public int SizeLegend { get { return sizeLegend; } set { Set(ref sizeLegend, value); } }
        public float AfrReference { get { return afrReference; } set { Set(ref afrReference, value); } }
        public bool ShowLegend { get { return showLegend; } set { Set(ref showLegend, value); } }
        public int DecimalFormat { get { return decimalFormat; } set { Set(ref decimalFormat, value); } }

        public bool SyncAxisX { get; set; }
        public string TitleText { get; set; } = "";
        public MouseClickFunction MouseClickFunction { get; set; } = MouseClickFunction.Cursor;
        public string RpmText { get; set; } = "ICE";
        public string LastPathFolder { get; set; }
        public Color AxisColor { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.White;
        public Color BackWallColor { get; set; } = Color.WhiteSmoke;

        private void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            if (Equals(field, value)) return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
