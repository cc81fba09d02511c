/*
 * Fills a printable page from the chart, its print settings and the plot settings, then lets the
 * user print it. The distance and time come from AssignTextbox, so that call belongs before the
 * window is shown. Summary and Rows are virtual, so a subclass can replace the text block and the
 * table while keeping the same page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using ChartDyno;

namespace SelreZa
{
    /// <summary>
    /// Print preview of the Filter analysis: the print header, the charts, the run's distance and
    /// time, the analysis range and cursor, and the selected gear-shift segments of each plotted
    /// file. The page is filled again each time the window is shown; PrintClosing is raised when it
    /// closes, after printing or not.
    /// </summary>
    public partial class ReportPrintPreview : Window
    {
        protected readonly List<DynoParameter> files;
        protected readonly DynoChart chart;
        protected readonly PlotSettings settings;
        /// <summary>
        /// Both stay zero until AssignTextbox is called. Summary rounds them, so 12.345 and 3.456
        /// print as "12.3 m" and "3.46 s".
        /// </summary>
        private float distanceShift;
        private float timeShift;

        public event EventHandler PrintClosing;

        public ReportPrintPreview(List<DynoParameter> files, DynoChart chart, PlotSettings settings)
        {
            InitializeComponent();
            this.files = files;
            this.chart = chart;
            this.settings = settings;
            // IsVisibleChanged also fires when the window hides, hence the IsVisible check.
            // Filling here takes the chart snapshot at the moment of showing, not at construction.
            IsVisibleChanged += (s, e) =>
            {
                if (IsVisible) FillPage();
            };
        }

        public void AssignTextbox(float distance, float time)
        {
            distanceShift = distance;
            timeShift = time;
        }

        protected virtual string Summary()
        {
            string text = string.Format("Distance: {0:F1} m   Time: {1:F2} s", distanceShift, timeShift);
            // Each extra line is added only when the chart's text is non-empty.
            if (chart.AnalysisRangeText.Length > 0) text += Environment.NewLine + "Analysis range: " + chart.AnalysisRangeText;
            if (chart.CursorText.Length > 0) text += Environment.NewLine + "Cursor: " + chart.CursorText;
            return text;
        }

        protected virtual List<object> Rows()
        {
            return DynoChart.GearShiftRows(files);
        }

        private void FillPage()
        {
            PrintSettings print = chart.PrintSettings;
            header.Text = string.Join(Environment.NewLine, print.LineOneText, print.LineTwoText, print.LineThreeText);
            // A missing image file leaves the logo blank instead of throwing. The path is made
            // absolute because a relative path does not make an absolute Uri.
            logo.Source = File.Exists(print.RightImagePath) ? new BitmapImage(new Uri(Path.GetFullPath(print.RightImagePath))) : null;
            charttitle.Text = settings.TitleText;
            chartimage.Source = chart.Snapshot();
            summary.Text = Summary();
            table.ItemsSource = Rows();
        }

        private void Print_Click(object sender, RoutedEventArgs e)
        {
            PrintDialog dialog = new PrintDialog();
            if (dialog.ShowDialog() == true)
            {
                dialog.PrintVisual(page, Title);
            }
            // The window closes whether the print dialog was confirmed or cancelled.
            Close();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Calling the base first lets Closing handlers run before PrintClosing is raised.
            base.OnClosing(e);
            PrintClosing?.Invoke(this, EventArgs.Empty);
        }
    }
}
