/*
 * Lays out the DynoChart control and gives its charts their axis titles, mouse tools and menus.
 * All positions are percentages of the control: a title row on top, then one equal row per chart
 * holding the chart with a readout strip under it, and a column on the right for the legend and a
 * side readout. SetupPanel empties the panels and the readout lists, SetupTitleLabel and
 * UpdateChartMargins add them back, and PlaceCharts and PlaceLegends place everything again
 * whenever the column width changes. Each axis Tag holds the Measurement.DisplayUnit the axis
 * shows, and titles, readouts and the air-fuel reference line are read off it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Controls;
using ChartDyno.Model;
using Nevron.Chart;
using Nevron.Chart.Windows;
using Nevron.GraphicsCore;

namespace ChartDyno
{
    public partial class DynoChart
    {
        // Percentages of the control: the title row, the readout row under each chart, and the
        // column on the right that holds the legends and the readouts beside the charts.
        private const float TitleHeight = 6;
        private const float LabelHeight = 4;
        /// <summary>
        /// The two Y axes RefreshAfrReference checks; X axes never get the reference line.
        /// </summary>
        private static readonly StandardAxis[] YAxes = { StandardAxis.PrimaryY, StandardAxis.SecondaryY };
        /// <summary>
        /// Width of the right column in percent, 18 until SetPosLegend recomputes it; 0 removes the
        /// column so the charts take the full width.
        /// </summary>
        private float legendWidth = 18;
        /// <summary>
        /// Created once by SetupTitleLabel and added back to Panels after each SetupPanel clears
        /// them.
        /// </summary>
        private NLabel titleLabel;

        /// <summary>
        /// Sizes the column beside the charts for legendCount legends (its width follows
        /// SizeLegend; none without legends) and places the charts and legends again.
        /// </summary>
        public void SetPosLegend(int legendCount, int chartCount)
        {
            // Example: a SizeLegend of 2 gives 10 + 8 = 18 percent, the starting width. With no
            // legends or no charts the column is 0. Charts and legends both read this field, so
            // both are placed again.
            legendWidth = legendCount > 0 && chartCount > 0 ? 10 + 4 * PlotSettings.SizeLegend : 0;
            PlaceCharts();
            PlaceLegends();
        }

        /// <summary>
        /// Removes every plotted file and its series.
        /// </summary>
        public void Clear()
        {
            InitAllControl(false, PlotSettings.AnalysisWindow, true);
        }

        /// <summary>
        /// Shows on each axis the whole range of its data again, after zooming or panning.
        /// </summary>
        public void ResetView()
        {
            // Each chart's X axis spans all of its series; primary Y takes the series not marked
            // Secondary and secondary Y the rest, so an axis with no series keeps its old view.
            for (int i = 0; i < Charts.Count; i++)
            {
                List<SeriesParameter> series = plotedDynoParameters.SelectMany(f => f.SeriesInformation).Where(s => s.ChartIndex == i).ToList();
                FitAxis(Charts[i].Axis(StandardAxis.PrimaryX), series.SelectMany(s => s.XValues));
                FitAxis(Charts[i].Axis(StandardAxis.PrimaryY), series.Where(s => !s.Secondary).SelectMany(s => s.YValues));
                FitAxis(Charts[i].Axis(StandardAxis.SecondaryY), series.Where(s => s.Secondary).SelectMany(s => s.YValues));
            }
            base.Refresh();
        }

        /// <summary>
        /// Names the engine-speed axes and series after PlotSettings.RpmText ("ICE" or "EV").
        /// </summary>
        public void ChangeRpmName()
        {
            InitAllControl(false, PlotSettings.AnalysisWindow);
        }

        /// <summary>
        /// NaN and infinities are dropped first because a single NaN would make Min and Max NaN.
        /// With no finite value the axis keeps its current view, which also keeps Min and Max from
        /// throwing on an empty list.
        /// </summary>
        private static void FitAxis(NAxis axis, IEnumerable<float> values)
        {
            List<float> finite = values.Where(float.IsFinite).ToList();
            if (finite.Count > 0)
            {
                axis.View = new NRangeAxisView(new NRange1DD(finite.Min(), finite.Max()), true, true);
            }
        }

        private void SetupPanel()
        {
            // analysisLabel and cursorLabel are emptied together with Panels, so neither list
            // keeps labels that are no longer shown and PlaceCharts never moves stale ones.
            Panels.Clear();
            Document.RootPanel.Guidelines.Clear();
            analysisLabel.Clear();
            cursorLabel.Clear();
            BackgroundStyle.FillStyle = new NColorFillStyle(PlotSettings.BackColor);
        }

        private void SetupTitleLabel()
        {
            // Built once at the top centre, 1 percent down; afterwards only its text is refreshed.
            if (titleLabel == null)
            {
                titleLabel = new NLabel();
                titleLabel.TextStyle.FontStyle = new NFontStyle("Arial", 14, FontStyle.Bold);
                titleLabel.ContentAlignment = ContentAlignment.TopCenter;
                titleLabel.Location = new NPointL(Percent(50), Percent(1));
            }
            titleLabel.Text = PlotSettings.TitleText;
            // SetupPanel removes it from Panels, so it is added back here, but only once when this
            // runs again without a clear.
            if (!Panels.Contains(titleLabel))
            {
                Panels.Add(titleLabel);
            }
        }

        /// <summary>
        /// Titles the axes of the new charts, adds their readouts (range and cursor, under and
        /// beside each chart) and places them.
        /// </summary>
        private void UpdateChartMargins(bool analysisWindow)
        {
            // Each chart gets four readouts: an analysis and a cursor label under it and beside
            // it. They are appended to the lists, so a second call without SetupPanel first would
            // add another set.
            for (int i = 0; i < Charts.Count; i++)
            {
                TitleAxes((CustomChart)Charts[i]);
                foreach (bool isBottom in new[] { true, false })
                {
                    analysisLabel.Add(NewLabel(isBottom, i));
                    cursorLabel.Add(NewLabel(isBottom, i));
                }
            }
            // Placing comes after adding, so the new labels get their places.
            PlaceCharts();
        }

        private void UpdateLegendPosition(bool analysisWindow)
        {
            PlaceLegends();
        }

        private CustomNLabel NewLabel(bool isBottom, int chartNumber)
        {
            // Added to Panels here; the caller also puts it in analysisLabel or cursorLabel, which
            // is how PlaceCharts and the readout code find it again.
            CustomNLabel label = new CustomNLabel(isBottom, chartNumber);
            label.TextStyle.FontStyle = new NFontStyle("Arial", 8, FontStyle.Regular);
            // Turned off so the label keeps the Size PlaceCharts gives it.
            label.UseAutomaticSize = false;
            Panels.Add(label);
            return label;
        }

        private void PlaceCharts()
        {
            // Example with two charts and the 18 percent column: width is 82 and each row 47.
            // Chart 1 starts at 53 and is 43 high. Its bottom labels sit at y 96, x 2, 78 wide and
            // 4 high. Its side labels sit at y 76.5, x 83, 16 wide and 23.5 high, in the lower
            // half of the row.
            float width = 100 - legendWidth;
            for (int i = 0; i < Charts.Count; i++)
            {
                CustomChart chart = (CustomChart)Charts[i];
                float top = RowTop(chart, out float row);
                chart.Location = new NPointL(Percent(0), Percent(top));
                chart.Size = new NSizeL(Percent(width), Percent(row - LabelHeight));
                // The analysis and the cursor label of a slot share the same place;
                // ControllerRefresh shows only one kind at a time.
                foreach (CustomNLabel label in analysisLabel.Concat(cursorLabel).Where(l => l.ChartNumber == i))
                {
                    label.Location = label.IsBottom ? new NPointL(Percent(2), Percent(top + row - LabelHeight)) : new NPointL(Percent(width + 1), Percent(top + row / 2));
                    // Max keeps the side label width from going negative when the column is 0.
                    label.Size = label.IsBottom ? new NSizeL(Percent(width - 4), Percent(LabelHeight)) : new NSizeL(Percent(Math.Max(legendWidth - 2, 0)), Percent(row / 2));
                }
            }
        }

        private void PlaceLegends()
        {
            // Legends whose chart number is not among the current charts are skipped, so the index
            // into Charts stays in range.
            foreach (CustomNLegend legend in legendList.Where(l => l.ChartNumber < Charts.Count))
            {
                float top = RowTop((CustomChart)Charts[legend.ChartNumber], out float row);
                // A legend takes the upper half of its chart's row in the right column, above the
                // side readout PlaceCharts puts in the lower half.
                legend.Location = new NPointL(Percent(100 - legendWidth + 1), Percent(top));
                legend.Size = new NSizeL(Percent(Math.Max(legendWidth - 2, 0)), Percent(row / 2));
            }
        }

        private static float RowTop(CustomChart chart, out float row)
        {
            // Every chart of the layout gets an equal share of the 94 percent under the title, and
            // its Index picks the row. Example: three charts give rows of about 31.33, and the
            // third starts at 6 + 2 × 31.33 = 68.67.
            row = (100 - TitleHeight) / chart.TotalChartCount;
            return TitleHeight + chart.Index * row;
        }

        private static NLength Percent(float value)
        {
            // Lengths relative to the parent, so the whole layout scales with the control.
            return new NLength(value, NRelativeUnit.ParentPercentage);
        }

        /// <summary>
        /// A right-click menu that sets the quantities of each chart of the user's layout.
        /// </summary>
        private void InitContextMenu()
        {
            // The fixed analysis layouts are not edited.
            int count = PlotSettings.AnalysisWindow || PlotSettings.EvAnalysisWindow ? 0 : PlotSettings.ChartCount;
            ContextMenu menu = new ContextMenu();
            for (int i = 0; i < count; i++)
            {
                // plot is declared inside the loop, so each menu's lambdas change the layout entry
                // of their own chart.
                AxisPlotType plot = PlotSettings.AxisPlotTypes[i];
                MenuItem chartItem = new MenuItem { Header = "Chart " + (i + 1) };
                chartItem.Items.Add(UnitMenu("X axis", plot.PlotTypeX, false, u => plot.PlotTypeX = u));
                chartItem.Items.Add(UnitMenu("Y1 axis", plot.PlotTypeY1, true, u => plot.PlotTypeY1 = u));
                chartItem.Items.Add(UnitMenu("Y2 axis", plot.PlotTypeY2, true, u => plot.PlotTypeY2 = u));
                menu.Items.Add(chartItem);
            }
            // With no editable charts the menu is removed rather than left empty.
            ContextMenu = count > 0 ? menu : null;
        }

        private MenuItem UnitMenu(string header, Measurement.DisplayUnit current, bool noneAllowed, Action<Measurement.DisplayUnit> choose)
        {
            MenuItem menu = new MenuItem { Header = header };
            // Rpm, PS and Nm share values with EngineSpeed, Power and Torque, so Enum.GetValues
            // lists those values twice; Distinct leaves one entry each.
            foreach (Measurement.DisplayUnit unit in Enum.GetValues(typeof(Measurement.DisplayUnit)).Cast<Measurement.DisplayUnit>().Distinct())
            {
                // The X axis must show a quantity; only the Y axes may be set to None.
                if (unit == Measurement.DisplayUnit.None && !noneAllowed) continue;
                MenuItem item = new MenuItem { Header = UnitName(unit), IsChecked = unit == current };
                item.Click += (s, e) =>
                {
                    // Stores the unit in the chart's layout entry, then asks for a rebuild so the
                    // axes and titles follow it.
                    choose(unit);
                    RequestRebuild();
                };
                menu.Items.Add(item);
            }
            return menu;
        }

        /// <summary>
        /// A line at PlotSettings.AfrReference on every air-fuel ratio axis.
        /// </summary>
        private void RefreshAfrReference()
        {
            for (int i = 0; i < Charts.Count; i++)
            {
                foreach (StandardAxis y in YAxes)
                {
                    NAxis axis = Charts[i].Axis(y);
                    // Every Y axis is cleared first, so an axis that no longer shows an air-fuel
                    // ratio loses its line and repeated calls do not stack lines.
                    axis.ConstLines.Clear();
                    // Tag is an object holding a boxed DisplayUnit, so Equals compares the values
                    // where == would compare references.
                    if (Equals(axis.Tag, Measurement.DisplayUnit.AirFuelRatio1) || Equals(axis.Tag, Measurement.DisplayUnit.AirFuelRatio2))
                    {
                        NAxisConstLine line = new NAxisConstLine { Value = PlotSettings.AfrReference };
                        line.StrokeStyle.Color = Color.Red;
                        axis.ConstLines.Add(line);
                    }
                }
            }
        }

        /// <summary>
        /// Applies PlotSettings.MouseClickFunction: Analysis drags the range selection of a chart
        /// and shows the range readouts, Cursor (and CVT) moves the cursor and shows the cursor
        /// readouts, Magnify pans, Zoom zooms.
        /// </summary>
        private void ControllerRefresh()
        {
            MouseClickFunction function = PlotSettings.MouseClickFunction;
            bool analysis = function == MouseClickFunction.Analysis;
            bool cursor = function == MouseClickFunction.Cursor || function == MouseClickFunction.CVT;
            Controller.Tools.Clear();
            // Magnify gets the pan tool, Analysis and Zoom the zoom tool, and every other function
            // the cursor tool.
            Controller.Tools.Add(function == MouseClickFunction.Magnify ? new NDataPanTool() : analysis || function == MouseClickFunction.Zoom ? new NDataZoomTool() : new NDataCursorTool());
            for (int i = 0; i < Charts.Count; i++)
            {
                CustomChart chart = (CustomChart)Charts[i];
                // Selections and cursors are removed from every chart first, so only those of the
                // current function remain.
                chart.RangeSelections.Clear();
                chart.Axis(StandardAxis.PrimaryX).Cursors.Clear();
                if (analysis) chart.RangeSelections.Add(chart.customSelector);
                if (cursor) chart.Axis(StandardAxis.PrimaryX).Cursors.Add(chart.cursor);
                // Removing before adding keeps exactly one handler per chart however often this
                // runs.
                chart.customSelector.HorizontalAxisRangeChanged -= Range_HorizontalAxisRangeChanged;
                chart.customSelector.HorizontalAxisRangeChanged += Range_HorizontalAxisRangeChanged;
                chart.cursor.ValueChanged -= Cursor_ValueChanged;
                chart.cursor.ValueChanged += Cursor_ValueChanged;
            }
            analysisLabel.ForEach(l => l.Visible = analysis);
            cursorLabel.ForEach(l => l.Visible = cursor);
        }

        /// <summary>
        /// What depends on the plotted files: the axis ranges and the Filter and CVT panels.
        /// </summary>
        private void RefreshSlave()
        {
            // The axes are refitted before the panels that depend on the plotted files are shown.
            ResetView();
            ShowPlotSlicerControl();
            ShowCVTControl();
        }

        private void TitleAxes(CustomChart chart)
        {
            foreach (StandardAxis axis in new[] { StandardAxis.PrimaryX, StandardAxis.PrimaryY, StandardAxis.SecondaryY })
            {
                // Every axis Tag must hold a DisplayUnit for this unboxing cast to succeed.
                Measurement.DisplayUnit unit = (Measurement.DisplayUnit)chart.Axis(axis).Tag;
                string text = UnitText(unit);
                // Example: Power with a unit text of kW gives "Power (kW)", AirFuelRatio1 has no
                // unit text and gives "AFR 1", and None leaves the title empty.
                chart.Axis(axis).ScaleConfigurator.Title.Text = unit == Measurement.DisplayUnit.None ? "" : text.Length == 0 ? UnitName(unit) : UnitName(unit) + " (" + text + ")";
            }
        }

        private string UnitName(Measurement.DisplayUnit unit)
        {
            switch (unit)
            {
                case Measurement.DisplayUnit.EngineSpeed:
                    // The only name that depends on a setting: "EV" gives Motor Speed and any
                    // other RpmText Engine Speed. The Rpm alias has the same value and lands here
                    // too.
                    return PlotSettings.RpmText == "EV" ? "Motor Speed" : "Engine Speed";
                case Measurement.DisplayUnit.Power:
                    return "Power";
                case Measurement.DisplayUnit.Torque:
                    return "Torque";
                case Measurement.DisplayUnit.GearRatio:
                    return "Gear Ratio";
                case Measurement.DisplayUnit.AirFuelRatio1:
                    return "AFR 1";
                case Measurement.DisplayUnit.AirFuelRatio2:
                    return "AFR 2";
                case Measurement.DisplayUnit.PumpPressure:
                    return "Pump Pressure";
                case Measurement.DisplayUnit.BatteryVoltage:
                    return "Battery Voltage";
                case Measurement.DisplayUnit.EngineSpeedRatio:
                    return "Engine Speed Ratio";
                default:
                    // Time, Distance, Speed and Acceleration use their enum names as they are.
                    return unit.ToString();
            }
        }

        private string UnitText(Measurement.DisplayUnit unit)
        {
            // The unit text comes from the Description of the engineering unit held in EuSettings;
            // pump pressure is always shown in bar.
            switch (unit)
            {
                case Measurement.DisplayUnit.Time:
                    return DescriptionExtractor.GetDescription(EuSettings.TimeEu);
                case Measurement.DisplayUnit.EngineSpeed:
                    return DescriptionExtractor.GetDescription(EuSettings.EngineSpeedEu);
                case Measurement.DisplayUnit.Power:
                    return DescriptionExtractor.GetDescription(EuSettings.PowerEu);
                case Measurement.DisplayUnit.Torque:
                    return DescriptionExtractor.GetDescription(EuSettings.TorqueEu);
                case Measurement.DisplayUnit.Distance:
                    return DescriptionExtractor.GetDescription(EuSettings.LengthEu);
                case Measurement.DisplayUnit.Speed:
                    return DescriptionExtractor.GetDescription(EuSettings.SpeedEu);
                case Measurement.DisplayUnit.Acceleration:
                    return DescriptionExtractor.GetDescription(EuSettings.AccelerationEu);
                case Measurement.DisplayUnit.GearRatio:
                    return DescriptionExtractor.GetDescription(EuSettings.GearRatioEu);
                case Measurement.DisplayUnit.BatteryVoltage:
                    return DescriptionExtractor.GetDescription(EuSettings.VoltageEu);
                case Measurement.DisplayUnit.PumpPressure:
                    return "bar";
                default:
                    // Air-fuel ratios, the speed ratio and None have no unit, and TitleAxes then
                    // shows the name alone.
                    return "";
            }
        }
    }
}
