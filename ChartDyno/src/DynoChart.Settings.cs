using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using ChartDyno.Model;
using Newtonsoft.Json;

namespace ChartDyno
{
    public partial class DynoChart
    {
        private static readonly string SettingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ChartDyno", "PlotSettings.json");

        private readonly PlotSettings plotSettings = new PlotSettings();
        private readonly List<CustomChart> customChartsList = new List<CustomChart>();
        private readonly AxisPlotType[] newAxisPlottype = new AxisPlotType[5];
        private List<CustomNLegend> legendList = new List<CustomNLegend>();
        private readonly List<CustomNLabel> analysisLabel = new List<CustomNLabel>();
        private readonly List<CustomNLabel> cursorLabel = new List<CustomNLabel>();
        private string DecimalFormat = "{0:F2}";
        private bool rebuildPending;

        /// <summary>
        /// The files plotted now, in the order they were plotted.
        /// </summary>
        public List<DynoParameter> plotedDynoParameters = new List<DynoParameter>();

        public DynoChart()
        {
            plotSettings.PropertyChanged += PlotSettings_PropertyChanged;
            InitAllControl(true, false);
        }

        public PlotSettings PlotSettings
        {
            get { return plotSettings; }
        }

        public UnitConverter.EuList EuSettings { get; } = new UnitConverter.EuList();

        public PrintSettings PrintSettings { get; } = new PrintSettings();

        /// <summary>
        /// Time and distance of the last plotted run (0 when none is plotted).
        /// </summary>
        public float TimeShiftChart
        {
            get { return plotedDynoParameters.Count == 0 ? 0 : plotedDynoParameters[plotedDynoParameters.Count - 1].DataAnalysis.TimeShift; }
        }

        public float DistanceShiftChart
        {
            get { return plotedDynoParameters.Count == 0 ? 0 : plotedDynoParameters[plotedDynoParameters.Count - 1].DataAnalysis.DistanceShift; }
        }

        /// <summary>
        /// Applies the title and the mouse function, then repaints.
        /// </summary>
        public new void Refresh()
        {
            SetupTitleLabel();
            ControllerRefresh();
            base.Refresh();
        }

        /// <summary>
        /// Reads the chart, unit and print settings saved by SaveSettings; without a readable file
        /// the defaults stay.
        /// </summary>
        public void LoadSettings()
        {
            try
            {
                JsonConvert.PopulateObject(File.ReadAllText(SettingsPath), new SettingsFile { PlotSettings = PlotSettings, EuSettings = EuSettings, PrintSettings = PrintSettings });
            }
            catch (Exception)
            {
            }
            RequestRebuild();
        }

        public void SaveSettings()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsPath));
            File.WriteAllText(SettingsPath, JsonConvert.SerializeObject(new SettingsFile { PlotSettings = PlotSettings, EuSettings = EuSettings, PrintSettings = PrintSettings }, Formatting.Indented));
        }

        private void PlotSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(PlotSettings.AfrReference))
            {
                RefreshAfrReference();
                base.Refresh();
            }
            else if (e.PropertyName == nameof(PlotSettings.SizeLegend))
            {
                SetPosLegend(Legends.Count, Charts.Count);
                base.Refresh();
            }
            else
            {
                // Chart count, layouts, smoothing, maximum runs, legends and decimals: the charts
                // are built again and the files replotted.
                RequestRebuild();
            }
        }

        /// <summary>
        /// Rebuilds once after the current changes: the ribbon sets ChartCount and a layout flag
        /// one after the other.
        /// </summary>
        private void RequestRebuild()
        {
            if (rebuildPending) return;
            rebuildPending = true;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                rebuildPending = false;
                InitAllControl(false, PlotSettings.AnalysisWindow);
            }));
        }

        private class SettingsFile
        {
            public PlotSettings PlotSettings;
            public UnitConverter.EuList EuSettings;
            public PrintSettings PrintSettings;
        }
    }
}
