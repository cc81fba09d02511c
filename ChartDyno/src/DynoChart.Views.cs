using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ChartDyno.Model;

namespace ChartDyno
{
    public partial class DynoChart
    {
        /// <summary>
        /// The Filter panel: a check box for each gear-shift segment of each plotted file; only the
        /// checked segments are plotted.
        /// </summary>
        public ScrollViewer plotSlicercontrol = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto, MinWidth = 220 };

        /// <summary>
        /// The CVT panel: engine speed and ratio of each plotted file at every 10 km/h.
        /// </summary>
        public DataGrid cvtcontrol = new DataGrid { IsReadOnly = true, MinWidth = 220 };

        public void ShowPlotSlicerControl()
        {
            StackPanel panel = new StackPanel { Margin = new Thickness(4) };
            foreach (DynoParameter file in plotedDynoParameters)
            {
                panel.Children.Add(new TextBlock { Text = file.FileName, FontWeight = FontWeights.Bold, Margin = new Thickness(0, 6, 0, 2) });
                foreach (GearShiftData gear in file.DataAnalysis.GearShiftDatas)
                {
                    CheckBox box = new CheckBox { Content = string.Format("{0}  {1}-{2} rpm  {3:F2} s", gear.Name, gear.StartRpm, gear.EndRpm, gear.EndTime), IsChecked = gear.IsSelected };
                    box.Click += (s, e) =>
                    {
                        gear.IsSelected = box.IsChecked == true;
                        Replot();
                    };
                    panel.Children.Add(box);
                }
            }
            plotSlicercontrol.Content = panel;
        }

        public void ShowCVTControl()
        {
            cvtcontrol.ItemsSource = CvtRows(plotedDynoParameters);
        }

        /// <summary>
        /// The selected segments of the files, for the Filter report.
        /// </summary>
        public static List<object> GearShiftRows(IEnumerable<DynoParameter> files)
        {
            return files.SelectMany(f => f.DataAnalysis.GearShiftDatas.Where(g => g.IsSelected).Select(g => (object)new
            {
                File = f.FileName,
                Segment = g.Name,
                StartRpm = g.StartRpm,
                EndRpm = g.EndRpm,
                DropRpm = g.DropRpm,
                TimeS = g.EndTime,
                GearRatio = g.GearRatioAverage
            })).ToList();
        }

        /// <summary>
        /// Engine speed, speed ratio and time of the files at every 10 km/h, for the CVT panel and
        /// report.
        /// </summary>
        public static List<object> CvtRows(IEnumerable<DynoParameter> files)
        {
            List<object> rows = new List<object>();
            foreach (DynoParameter file in files)
            {
                DataAnalysis analysis = file.DataAnalysis;
                for (int i = 0; i < analysis.speedkph.Count; i++)
                {
                    rows.Add(new { File = file.FileName, SpeedKmh = analysis.speedkph[i], EngineRpm = analysis.enginerpm[i], EngineSpeedRatio = analysis.enginespeedratio[i], TimeS = analysis.timeratio[i] });
                }
            }
            return rows;
        }

        /// <summary>
        /// Saves the charts as a PNG image.
        /// </summary>
        public void Export()
        {
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog { Filter = "PNG image|*.png", FileName = "chart.png" };
            if (dialog.ShowDialog() != true) return;
            using (FileStream stream = File.Create(dialog.FileName))
            {
                SaveImage(stream);
            }
        }

        public void SaveImage(Stream stream)
        {
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(Snapshot()));
            encoder.Save(stream);
        }

        /// <summary>
        /// The control as it is shown, as a bitmap.
        /// </summary>
        public BitmapSource Snapshot()
        {
            int width = Math.Max(1, (int)ActualWidth), height = Math.Max(1, (int)ActualHeight);
            DrawingVisual visual = new DrawingVisual();
            using (DrawingContext context = visual.RenderOpen())
            {
                context.DrawRectangle(new VisualBrush(this), null, new Rect(0, 0, width, height));
            }
            RenderTargetBitmap bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            return bitmap;
        }
    }
}
