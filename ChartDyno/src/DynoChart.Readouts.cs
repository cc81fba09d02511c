/*
 * Fills the readouts that follow the mouse tools. For Analysis it writes the selected X range
 * under each chart and, beside it, the maximum and mean of each series within that range. For
 * Cursor it writes the cursor position under the chart and, beside it, each series' value there.
 * Series come from plotedDynoParameters, labels from the lists PlaceCharts places, and every
 * number goes through Format. AnalysisRangeText and CursorText keep the last range and cursor as
 * text for the report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ChartDyno.Model;
using Nevron.Chart;

namespace ChartDyno
{
    public partial class DynoChart
    {
        /// <summary>
        /// The last analysis range and cursor position, with the quantity of their X axis, for the
        /// Filter report.
        /// </summary>
        public string AnalysisRangeText { get; private set; } = "";
        public string CursorText { get; private set; } = "";

        /// <summary>
        /// The quantity of the chart's X axis, read from the DisplayUnit held in its Tag.
        /// </summary>
        private Measurement.DisplayUnit XUnit(CustomChart chart)
        {
            return (Measurement.DisplayUnit)chart.Axis(StandardAxis.PrimaryX).Tag;
        }

        private string Format(double value)
        {
            // DecimalFormat is used as the format string, so it sets the digits of every readout.
            return string.Format(DecimalFormat, value);
        }

        private void ExportSliders(CustomChart chart)
        {
            Measurement.DisplayUnit unit = XUnit(chart);
            // Begin can exceed End when the range is dragged leftwards; Min and Max order them, so
            // Begin 5000 and End 3000 give "3000 - 5000".
            double begin = Math.Min(chart.customSelector.HorizontalAxisRange.Begin, chart.customSelector.HorizontalAxisRange.End);
            double end = Math.Max(chart.customSelector.HorizontalAxisRange.Begin, chart.customSelector.HorizontalAxisRange.End);
            AnalysisRangeText = UnitName(unit) + " " + Format(begin) + " - " + Format(end) + " " + UnitText(unit);
        }

        /// <summary>
        /// Writes the range into the labels under the charts that show it.
        /// </summary>
        private void GetSliderLabels(double left, double right, IEnumerable<CustomNLabel> bottomLabels)
        {
            // Labels whose chart is not among the current charts are skipped.
            foreach (CustomNLabel label in bottomLabels.Where(l => l.ChartNumber < Charts.Count))
            {
                CustomChart chart = (CustomChart)Charts[label.ChartNumber];
                NRangeSelection range = chart.customSelector;
                // Only a chart whose ordered range equals left and right exactly gets the text,
                // for example "Engine Speed: 3000 - 5000 (delta 2000) rpm"; the labels of other
                // charts keep theirs.
                if (Math.Min(range.HorizontalAxisRange.Begin, range.HorizontalAxisRange.End) == left && Math.Max(range.HorizontalAxisRange.Begin, range.HorizontalAxisRange.End) == right)
                {
                    label.Text = string.Format("{0}: {1} - {2} (delta {3}) {4}", UnitName(XUnit(chart)), Format(left), Format(right), Format(right - left), UnitText(XUnit(chart)));
                }
            }
        }

        /// <summary>
        /// Beside the chart: the maximum and mean of each of its series within the range.
        /// </summary>
        private void LoadCurrentDataRange(CustomChart chart)
        {
            double left = Math.Min(chart.customSelector.HorizontalAxisRange.Begin, chart.customSelector.HorizontalAxisRange.End);
            double right = Math.Max(chart.customSelector.HorizontalAxisRange.Begin, chart.customSelector.HorizontalAxisRange.End);
            StringBuilder text = new StringBuilder();
            // ToList iterates a copy of the plotted files, so the loop does not run over the list
            // itself.
            foreach (DynoParameter file in plotedDynoParameters.ToList())
            {
                foreach (SeriesParameter s in file.SeriesInformation.Where(s => s.ChartIndex == chart.Index))
                {
                    // Bounds are inclusive, and points with a NaN or infinite Y are left out; a
                    // NaN X fails both comparisons. Example: X 1000, 2000, 3000 with Y 50, 60, NaN
                    // over 1500 to 3500 keeps only 60, so max and mean are both 60.
                    List<float> inRange = Enumerable.Range(0, s.XValues.Count).Where(i => s.XValues[i] >= left && s.XValues[i] <= right && float.IsFinite(s.YValues[i])).Select(i => s.YValues[i]).ToList();
                    // A series with no point in the range gets no line.
                    if (inRange.Count > 0)
                    {
                        text.AppendLine(string.Format("{0} {1}: max {2} mean {3}", file.FileName, UnitName(s.PlotType), Format(inRange.Max()), Format(inRange.Average())));
                    }
                }
            }
            CustomNLabel label = analysisLabel.FirstOrDefault(l => !l.IsBottom && l.ChartNumber == chart.Index);
            if (label != null) label.Text = text.ToString();
            base.Refresh();
        }

        /// <summary>
        /// Keeps the cursor position for the report; with Sync Axis X the cursors of the charts
        /// with the same X quantity move with it.
        /// </summary>
        private void ExportCursor(CustomChart chart)
        {
            CursorText = UnitName(XUnit(chart)) + " " + Format(chart.cursor.Value) + " " + UnitText(XUnit(chart));
            // Without Sync Axis X, only this chart's position is kept.
            if (!PlotSettings.SyncAxisX) return;
            for (int i = 0; i < Charts.Count; i++)
            {
                CustomChart other = (CustomChart)Charts[i];
                // Charts with another X quantity are left alone, since the same number means
                // something else there.
                if (other != chart && XUnit(other) == XUnit(chart)) other.cursor.Value = chart.cursor.Value;
            }
        }

        private void CursorLabelBottom(CustomNLabel label)
        {
            // Nothing is written when there is no label or its chart is not among the current
            // charts.
            if (label == null || label.ChartNumber >= Charts.Count) return;
            CustomChart chart = (CustomChart)Charts[label.ChartNumber];
            label.Text = UnitName(XUnit(chart)) + ": " + Format(chart.cursor.Value) + " " + UnitText(XUnit(chart));
        }

        /// <summary>
        /// Beside the chart: the value of each of its series at the cursor (the sample nearest it).
        /// </summary>
        private void CursorLabelRight(CustomChart chart)
        {
            double value = chart.cursor.Value;
            StringBuilder text = new StringBuilder();
            foreach (DynoParameter file in plotedDynoParameters.ToList())
            {
                foreach (SeriesParameter s in file.SeriesInformation.Where(s => s.ChartIndex == chart.Index))
                {
                    int nearest = -1;
                    for (int i = 0; i < s.XValues.Count; i++)
                    {
                        // Nearest by absolute X distance among points with finite X and Y; a tie
                        // keeps the earlier point because the test is strict. Example: X 1000 and
                        // 2000 with the cursor at 1500 pick index 0.
                        if (float.IsFinite(s.XValues[i]) && float.IsFinite(s.YValues[i]) && (nearest < 0 || Math.Abs(s.XValues[i] - value) < Math.Abs(s.XValues[nearest] - value))) nearest = i;
                    }
                    // A series with no finite point gets no line.
                    if (nearest >= 0)
                    {
                        text.AppendLine(string.Format("{0} {1}: {2} {3}", file.FileName, UnitName(s.PlotType), Format(s.YValues[nearest]), UnitText(s.PlotType)));
                    }
                }
            }
            CustomNLabel label = cursorLabel.FirstOrDefault(l => !l.IsBottom && l.ChartNumber == chart.Index);
            if (label != null) label.Text = text.ToString();
            base.Refresh();
        }
    }
}
