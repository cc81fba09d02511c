using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using ChartDyno.Model;
using Nevron.Chart;
using Nevron.GraphicsCore;

namespace ChartDyno
{
    public partial class DynoChart
    {
        // One colour per plotted file; its secondary-axis series are drawn paler and thinner.
        private static readonly Color[] FileColors = { Color.Red, Color.Blue, Color.Green, Color.DarkOrange, Color.Purple, Color.Brown, Color.DeepPink, Color.Teal, Color.Olive, Color.Black };

        /// <summary>
        /// Plots a run file (written by CreateFormatedFile, or a legacy ".csv" run) on every chart,
        /// each axis showing its quantity; beyond PlotSettings.MaximumPlotFile the oldest run is
        /// taken off. With refresh the axis ranges, the panels and the view follow at once.
        /// </summary>
        public void PlotFile(string path, bool refresh)
        {
            try
            {
                DynoParameter file = DynoParameter.ReadFormatedFile(path) ?? new DynoParameter(path, ".csv");
                if (!file.FileValid || file.DataAnalysis == null)
                {
                    throw new InvalidDataException("not a run file");
                }
                PlotSeries(file, plotedDynoParameters.Count);
                plotedDynoParameters.Add(file);
                PlotSettings.LastPathFolder = Path.GetDirectoryName(path);
                if (plotedDynoParameters.Count > Math.Max(1, PlotSettings.MaximumPlotFile))
                {
                    plotedDynoParameters.RemoveRange(0, plotedDynoParameters.Count - Math.Max(1, PlotSettings.MaximumPlotFile));
                    Replot();
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(Path.GetFileName(path) + " cannot be plotted: " + ex.Message, "Plot");
                return;
            }

            if (refresh)
            {
                RefreshSlave();
                Refresh();
            }
        }

        /// <summary>
        /// Draws the plotted files again, e.g. after a segment was picked in the Filter panel.
        /// </summary>
        private void Replot()
        {
            for (int i = 0; i < Charts.Count; i++)
            {
                Charts[i].Series.Clear();
            }
            for (int i = 0; i < plotedDynoParameters.Count; i++)
            {
                PlotSeries(plotedDynoParameters[i], i);
            }
            ResetView();
        }

        private void PlotSeries(DynoParameter file, int fileIndex)
        {
            // All values are read before anything is drawn, so a run the analysis cannot give
            // leaves the charts as they were.
            file.DataAnalysis.SmoothValue = PlotSettings.SmoothValue;
            List<SeriesParameter> series = new List<SeriesParameter>();
            for (int i = 0; i < Charts.Count; i++)
            {
                List<float> x = file.DataAnalysis.GetData((Measurement.DisplayUnit)Charts[i].Axis(StandardAxis.PrimaryX).Tag, EuSettings);
                foreach (StandardAxis axis in YAxes)
                {
                    Measurement.DisplayUnit unit = (Measurement.DisplayUnit)Charts[i].Axis(axis).Tag;
                    if (unit != Measurement.DisplayUnit.None && x.Count > 0)
                    {
                        series.Add(new SeriesParameter { ChartIndex = i, Secondary = axis == StandardAxis.SecondaryY, PlotType = unit, XValues = x, YValues = file.DataAnalysis.GetData(unit, EuSettings) });
                    }
                }
            }

            file.SeriesInformation = series;
            Color color = FileColors[fileIndex % FileColors.Length];
            foreach (SeriesParameter s in series)
            {
                NLineSeries line = new NLineSeries();
                line.Name = file.FileName + " " + UnitName(s.PlotType);
                line.UseXValues = true;
                line.XValues.AddRange(s.XValues);
                line.Values.AddRange(s.YValues);
                line.DisplayOnAxis(StandardAxis.PrimaryY, !s.Secondary);
                line.DisplayOnAxis(StandardAxis.SecondaryY, s.Secondary);
                line.BorderStyle.Color = s.Secondary ? Color.FromArgb(150, color) : color;
                line.BorderStyle.Width = new NLength(s.Secondary ? 1 : 2);
                line.DataLabelStyle.Visible = false;
                Charts[s.ChartIndex].Series.Add(line);
            }
        }
    }
}
