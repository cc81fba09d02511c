/*
 * Builds the stack of dyno chart panels and their title legends, and handles the range-selection
 * and axis-cursor events raised by those charts. InitAllControl is the entry point: it loads
 * format settings, lays out panels and titles, calls CreateChart, sets margins, optionally calls
 * CreateLegend, then replots any files that were already on screen and refreshes. In normal mode
 * the chart count and axis assignments come from PlotSettings; in analysis-window mode exactly
 * five charts with fixed axis assignments are built. customChartsList persists across rebuilds,
 * while legendList is replaced on each legend rebuild. The range handler copies a selection to
 * every other chart sharing the same X plot type.
 */
using Nevron.Chart;
using Nevron.Chart.Wpf;
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Markup;
using System.Threading.Tasks;
using System.Windows;

namespace ChartDyno
{
    public partial class DynoChart : NChartControl
    {
        /// <summary>
        /// Appends one CustomChart per chart slot to Panels and ties every chart to two shared
        /// guidelines, which are registered on the root panel only after all charts are targeted.
        /// </summary>
        private void CreateChart(bool analysisWindow)
        {
            // One guideline aligns the left sides and the other the top sides of all chart panels
            // created in this call.
            NSideGuideline xPanelGuideline2 = new NSideGuideline(PanelSide.Left);
            NSideGuideline xPanelGuideline = new NSideGuideline(PanelSide.Top);

            if (!analysisWindow)
            {
                // Defaults are written only when AxisPlotTypes is still null, so later rebuilds
                // keep whatever axis choices are stored there. The array has MaxChartCount
                // entries, and the loop below indexes it up to ChartCount - 1.
                if (PlotSettings.AxisPlotTypes == null)     // Init
                {
                    PlotSettings.AxisPlotTypes = new ChartDyno.AxisPlotType[PlotSettings.MaxChartCount];
                    for (int i=0;i< PlotSettings.AxisPlotTypes.Length; i++)
                    {
                        PlotSettings.AxisPlotTypes[i] = new AxisPlotType();
                        // Chart 0 plots power and torque against engine speed, chart 1 plots two
                        // air-fuel ratios against engine speed, and every further chart starts
                        // with time on X and no Y quantities.
                        switch(i)
                        {
                            case 0:
                                PlotSettings.AxisPlotTypes[i].PlotTypeX =   ChartDyno.Model.Measurement.DisplayUnit.EngineSpeed;
                                PlotSettings.AxisPlotTypes[i].PlotTypeY1 =  ChartDyno.Model.Measurement.DisplayUnit.Power;
                                PlotSettings.AxisPlotTypes[i].PlotTypeY2 =  ChartDyno.Model.Measurement.DisplayUnit.Torque;
                                break;
                            case 1:
                                PlotSettings.AxisPlotTypes[i].PlotTypeX =   ChartDyno.Model.Measurement.DisplayUnit.EngineSpeed;
                                PlotSettings.AxisPlotTypes[i].PlotTypeY1 =  ChartDyno.Model.Measurement.DisplayUnit.AirFuelRatio1;
                                PlotSettings.AxisPlotTypes[i].PlotTypeY2 =  ChartDyno.Model.Measurement.DisplayUnit.AirFuelRatio2;
                                break;
                            default:
                                PlotSettings.AxisPlotTypes[i].PlotTypeX =   ChartDyno.Model.Measurement.DisplayUnit.Time;
                                PlotSettings.AxisPlotTypes[i].PlotTypeY1 =  ChartDyno.Model.Measurement.DisplayUnit.None;
                                PlotSettings.AxisPlotTypes[i].PlotTypeY2 =  ChartDyno.Model.Measurement.DisplayUnit.None;
                                break;
                        }

                    }
                }

                // Create custom controller class
                for (int i = 0; i < PlotSettings.ChartCount; i++)
                {
                    // Chart objects are reused across rebuilds rather than recreated: a new one is
                    // appended only when the list has no chart at index i yet, otherwise the
                    // existing chart at index i is reset to normal colours. When ChartCount
                    // shrinks, surplus charts stay in the list but are not added to Panels.
                    if (customChartsList.Count <= i)
                        customChartsList.Add(new CustomChart(
                            PlotSettings.AxisColor,
                            PlotSettings.AxisColor,
                            PlotSettings.BackColor,
                            PlotSettings.BackWallColor

                            ));
                    else
                        customChartsList[i].NormalMode
                            (
                            PlotSettings.BackColor,
                            PlotSettings.BackWallColor,
                            PlotSettings.AxisColor
                            );

                    // Whether appended or reset above, the chart at index i is cleared of series
                    // and renamed, so Index always equals its list position.
                    CustomChart newChart = customChartsList[i];
                    newChart.Series.Clear();
                    newChart.Index = i;
                    newChart.Name = string.Format("Chart_{0}", i);
                    newChart.Tag = EuSettings;
                    // Each chart is told how many charts share the panel stack in this layout.
                    newChart.SetTotalChartCount(PlotSettings.ChartCount);
                    #region "Guideline"
                    xPanelGuideline.Targets.Add(newChart);
                    xPanelGuideline2.Targets.Add(newChart);
                    #endregion

                    // Set Axis plot type
                    newChart.SetAxisViewData(StandardAxis.PrimaryX, PlotSettings.AxisPlotTypes[i].PlotTypeX);
                    // The primary Y axis shows PlotTypeY1 and the secondary Y axis shows
                    // PlotTypeY2 for this chart slot.
                    newChart.SetAxisViewData(StandardAxis.PrimaryY, PlotSettings.AxisPlotTypes[i].PlotTypeY1);
                    newChart.SetAxisViewData(StandardAxis.SecondaryY, PlotSettings.AxisPlotTypes[i].PlotTypeY2);

                    #region "Panel"
                    Panels.Add(newChart);
                    #endregion
                }
            }
            else if (analysisWindow)    // Fix Plot Type
            {
                // Analysis mode ignores PlotSettings.AxisPlotTypes and fills newAxisPlottype with
                // five fixed layouts. Cases 2 to 4 assign no PlotTypeY2, so the secondary axis
                // gets the value a new AxisPlotType starts with.
                for (int i = 0; i < 5; i++)
                {
                    newAxisPlottype[i] = new AxisPlotType();
                    switch (i)
                    {
                        case 0:
                            newAxisPlottype[i].PlotTypeX = ChartDyno.Model.Measurement.DisplayUnit.EngineSpeed;
                            newAxisPlottype[i].PlotTypeY1 = ChartDyno.Model.Measurement.DisplayUnit.Power;
                            newAxisPlottype[i].PlotTypeY2 = ChartDyno.Model.Measurement.DisplayUnit.Torque;
                            break;
                        case 1:
                            newAxisPlottype[i].PlotTypeX = ChartDyno.Model.Measurement.DisplayUnit.EngineSpeed;
                            newAxisPlottype[i].PlotTypeY1 = ChartDyno.Model.Measurement.DisplayUnit.AirFuelRatio1;
                            newAxisPlottype[i].PlotTypeY2 = ChartDyno.Model.Measurement.DisplayUnit.AirFuelRatio2;
                            break;
                        case 2:
                            newAxisPlottype[i].PlotTypeX = ChartDyno.Model.Measurement.DisplayUnit.Time;
                            newAxisPlottype[i].PlotTypeY1 = ChartDyno.Model.Measurement.DisplayUnit.EngineSpeed;
                            break;
                        case 3:
                            newAxisPlottype[i].PlotTypeX = ChartDyno.Model.Measurement.DisplayUnit.Time;
                            newAxisPlottype[i].PlotTypeY1 = ChartDyno.Model.Measurement.DisplayUnit.Speed;
                            break;
                        case 4:
                            newAxisPlottype[i].PlotTypeX = ChartDyno.Model.Measurement.DisplayUnit.Time;
                            newAxisPlottype[i].PlotTypeY1 = ChartDyno.Model.Measurement.DisplayUnit.Acceleration;
                            break;
                    }
                }

                // Create custom controller class
                for (int i = 0; i < 5; i++)
                {
                    // This appends while the list holds fewer than five charts, otherwise it
                    // resets chart i. For example, with two charts already stored, passes 0, 1 and
                    // 2 each append (count reaches 5), and passes 3 and 4 reset the charts at
                    // indexes 3 and 4.
                    if (customChartsList.Count < 5)
                        customChartsList.Add(new CustomChart(
                            PlotSettings.AxisColor,
                            PlotSettings.AxisColor,
                            PlotSettings.BackColor,
                            PlotSettings.BackWallColor
                            ));
                    else
                        customChartsList[i].NormalMode(
                        PlotSettings.BackColor,
                        PlotSettings.BackWallColor,
                        PlotSettings.AxisColor
                        );

                    CustomChart newChart = customChartsList[i];
                    newChart.Series.Clear();
                    newChart.Index = i;
                    newChart.Name = string.Format("Chart_{0}", i);
                    newChart.Tag = EuSettings;
                    // The chart count is fixed at five here, matching the loop bound.
                    newChart.SetTotalChartCount(5);
                    #region "Guideline"
                    xPanelGuideline.Targets.Add(newChart);
                    xPanelGuideline2.Targets.Add(newChart);
                    #endregion

                    // Set Axis plot type
                    newChart.SetAxisViewData(StandardAxis.PrimaryX, newAxisPlottype[i].PlotTypeX);
                    newChart.SetAxisViewData(StandardAxis.PrimaryY, newAxisPlottype[i].PlotTypeY1);
                    newChart.SetAxisViewData(StandardAxis.SecondaryY, newAxisPlottype[i].PlotTypeY2);

                    #region "Panel"
                    Panels.Add(newChart);
                    #endregion
                }
            }

            #region "Guideline"
            // Both guidelines are added after the loop, once they target every chart built in this
            // call.
            Document.RootPanel.Guidelines.Add(xPanelGuideline);
            Document.RootPanel.Guidelines.Add(xPanelGuideline2);
            #endregion
        }

        /// <summary>
        /// Builds one title legend per chart and links it through DisplayOnLegend. It indexes
        /// Charts[i], so it must run after CreateChart has produced at least ChartCount charts (or
        /// five in analysis mode).
        /// </summary>
        void CreateLegend(bool analysiswindow)
        {
            // Both the control's legend collection and the previous list are emptied before a
            // fresh list is built.
            Legends.Clear();
            legendList?.Clear();

            // recreate legendList since initCustomControl called over and over...
            legendList = new List<CustomNLegend>();

            if (!analysiswindow)
            {
                for (int i = 0; i < PlotSettings.ChartCount; i++)
                {
                    CustomNLegend newLegend = new CustomNLegend(LegendPosition.LEGEND_TITLE);
                    // ChartNumber ties the legend to its chart by position, matching the chart's
                    // Index.
                    newLegend.ChartNumber = i;
                    Charts[i].DisplayOnLegend = newLegend;
                    legendList.Add(newLegend);

                    #region "Panel"
                    Panels.Add(newLegend);
                    #endregion

                    newLegend.Name = string.Format("Legend_Title_{0}", i);
                }
            }
            else
            {
                // Analysis mode always has five charts, so exactly five legends are made.
                for (int i = 0; i < 5; i++)
                {
                    CustomNLegend newLegend = new CustomNLegend(LegendPosition.LEGEND_TITLE);
                    newLegend.ChartNumber = i;
                    Charts[i].DisplayOnLegend = newLegend;
                    legendList.Add(newLegend);

                    #region "Panel"
                    Panels.Add(newLegend);
                    #endregion

                    newLegend.Name = string.Format("Legend_Title_{0}", i);
                }
            }
        }

        #region "Range & Labels"
        /// <summary>
        /// Handles a range-selection change. The sender's Tag holds the owning CustomChart.
        /// </summary>
        void Range_HorizontalAxisRangeChanged(object sender, EventArgs e)
        {
            NRangeSelection range = (NRangeSelection)sender;
            CustomChart parentChart = (CustomChart)range.Tag;
            // Begin and End are ordered so the drag direction does not matter. For example, Begin
            // 3000 and End 1000 give left 1000, right 3000 and delta 2000.
            double leftLimit = Math.Min(range.HorizontalAxisRange.Begin, range.HorizontalAxisRange.End);
            double rightLimit = Math.Max(range.HorizontalAxisRange.Begin, range.HorizontalAxisRange.End);
            double delta = Math.Abs(leftLimit - rightLimit);
            double middleLimit = leftLimit + delta / 2;

            // Selections narrower than 0.1 axis units are ignored entirely: no export, labels or
            // propagation.
            if (delta < 0.1) return;

            // Only the bottom analysis labels receive the slider limits.
            var labelListBottom = analysisLabel.Where(x => x.IsBottom == true);

            // Exceptions from exporting and labelling are swallowed. LoadCurrentDataRange then
            // runs on a thread-pool task, so its exceptions do not reach this catch.
            try
            {
                ExportSliders(parentChart);
                GetSliderLabels(leftLimit, rightLimit, labelListBottom);

                // Begin async awh
                Task.Factory.StartNew(() => LoadCurrentDataRange(parentChart));
            }
            catch (Exception)
            {
            }

            // The primary X axis Tag holds the chart's DisplayUnit, and it is the key for
            // propagating the selection.
            ChartDyno.Model.Measurement.DisplayUnit parentPlotType = (ChartDyno.Model.Measurement.DisplayUnit)parentChart.Axis(StandardAxis.PrimaryX).Tag;
            // Apply to other chart with same X plot type
            for (int i = 0; i < Charts.Count; i++)
            {
                // The parent is skipped by comparing its Index with the loop position, which
                // relies on Index matching the chart's place in Charts.
                if (parentChart.Index == i) continue;

                ChartDyno.Model.Measurement.DisplayUnit currentPlotType = (ChartDyno.Model.Measurement.DisplayUnit)((CustomChart)Charts[i]).Axis(StandardAxis.PrimaryX).Tag;

                // Only charts whose X axis shows the same quantity receive the parent's selection
                // range. For example, an engine-speed selection reaches other engine-speed charts
                // but not time-based ones.
                if (currentPlotType == parentPlotType)
                    ((CustomChart)Charts[i]).customSelector.HorizontalAxisRange = parentChart.customSelector.HorizontalAxisRange;
            }
        }

        /// <summary>
        /// Cursor moves are handled entirely by RefreshCursorValue.
        /// </summary>
        void Cursor_ValueChanged(object sender, EventArgs eArgs)
        {
            RefreshCursorValue(sender);
        }

        /// <summary>
        /// The cursor's Tag holds its CustomChart. The bottom cursor label is matched by chart
        /// number and is null when no label has that number.
        /// </summary>
        void RefreshCursorValue(object sender)
        {
            NAxisCursor send = (NAxisCursor)sender;
            CustomChart currentChart = (CustomChart)send.Tag;

            CustomNLabel bottom = cursorLabel.FirstOrDefault(p => p.IsBottom == true && p.ChartNumber == currentChart.Index);

            // Export and the bottom label run synchronously. CursorLabelRight runs on a background
            // task, and any failure before it starts is swallowed.
            try
            {
                ExportCursor(currentChart);
                CursorLabelBottom(bottom);

                // Start Async awh
                Task.Factory.StartNew(() => CursorLabelRight(currentChart));
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the whole control in a fixed order: format, legend positions, panels, titles,
        /// charts, margins, legends, context menu, AFR reference, replot, refresh. Legends must
        /// follow charts because CreateLegend indexes Charts.
        /// </summary>
        public void InitAllControl(bool firstOpen, bool analysisWindow, bool erasePlottedFile = false)
        {
            // Erasing clears the plotted-file list, so the replot section at the end is also
            // skipped.
            if (erasePlottedFile)
            {
                plotedDynoParameters.Clear();
            }
            #region "Load setting"
            // The doubled braces become literal braces. For example, a DecimalFormat of 2 yields
            // the format string "{0:F2}".
            DecimalFormat = string.Format("{{0:F{0}}}", PlotSettings.DecimalFormat);
            // get new Chart count
            int chartCount = plotSettings.ChartCount;
            // get new legend count
            int legendCount = Legends.Count; // before
            #endregion

            #region "Setting up"
            // Left & Right padding size location
            if (!firstOpen)
            {
                // SetPosLegend receives the legend count from before the rebuild and the new chart
                // count. It is skipped on first open.
                SetPosLegend(legendCount, chartCount);
            }
            #endregion

            // Setup panelDeckLayout base alignment
            SetupPanel();
            SetupTitleLabel();

            #region "Panel and Chart SetUp"
            // Setup graph layout
            CreateChart(analysisWindow);
            #endregion

            #region "Legend SetUp"
            // Setup legend
            UpdateChartMargins(analysisWindow);

            // Legends are built and positioned only when ShowLegend is set.
            if (PlotSettings.ShowLegend)
            {
                // Setup legend Controll
                CreateLegend(analysisWindow);
                UpdateLegendPosition(analysisWindow);
            }
            #endregion

            InitContextMenu();
            RefreshAfrReference();

            #region "Plot existed file when count "
            // File paths are copied out before the list is cleared, so each file is replotted
            // once, in its earlier order.
            if (!erasePlottedFile)
            {
                List<string> plotedFile = new List<string>();
                foreach (DynoParameter var in plotedDynoParameters)
                {
                    plotedFile.Add(var.FilePath);
                }

                // Clear what's existed on current screen
                plotedDynoParameters.Clear();

                // plot it again
                foreach (string s in plotedFile)
                {
                    // The second argument to PlotFile is false on every replot.
                    PlotFile(s, false);
                }
            }
            #endregion

            // The control is refreshed only after charts, legends and replotted data are all in
            // place.
            ControllerRefresh();
            RefreshSlave();
            Refresh();
        }
    }
}
