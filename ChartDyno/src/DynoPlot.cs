/*
 * Hosts the graph window's plot area: a fixed-width file tree beside a DynoChart, plus printing of
 * that chart. Picking a file in the tree plots it at once. The four print commands share one
 * PrintDocument. Its page handler draws three header lines and an optional logo from the current
 * chart's PrintSettings. It then draws a snapshot of the chart, scaled to fit the rest of the page
 * margins.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using TreeViewFileExplorer;
using Drawing = System.Drawing;
using Forms = System.Windows.Forms;

namespace ChartDyno
{
    /// <summary>
    /// The graph window's plot area: the file browser, whose picked run file is plotted, beside the
    /// chart; and the printing of the chart (DynoChartCurrent) with its header.
    /// </summary>
    public class DynoPlot : UserControl
    {
        /// <summary>
        /// One print document serves preview, print and both setup dialogs, so the printer and page
        /// chosen in the setup dialogs carry over to later prints and previews.
        /// </summary>
        private readonly PrintDocument printDocument = new PrintDocument();

        public DynoPlot()
        {
            // Printing starts on this window's own chart; a caller can point DynoChartCurrent at
            // another one.
            DynoChartCurrent = DynoChart;
            // Each picked file is plotted with refresh, so the axis ranges, panels and view follow
            // at once.
            FileBrowser.FileSelected += (s, path) => DynoChart.PlotFile(path, true);
            Grid grid = new Grid();
            // The browser column is fixed at 220 units wide, and the chart column takes the rest
            // of the width.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(220) });
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            Grid.SetColumn(DynoChart, 1);
            grid.Children.Add(FileBrowser.TreeView);
            grid.Children.Add(DynoChart);
            Content = grid;
            printDocument.PrintPage += PrintDocument_PrintPage;
        }

        public DynoChart DynoChart { get; } = new DynoChart();

        /// <summary>
        /// The chart that the print commands print.
        /// </summary>
        public DynoChart DynoChartCurrent { get; set; }

        public FileBrowser FileBrowser { get; } = new FileBrowser();

        public void PrintPreview()
        {
            using (Forms.PrintPreviewDialog dialog = new Forms.PrintPreviewDialog { Document = printDocument })
            {
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Prints on the printer and page chosen in Printer Setup and Page Setup.
        /// </summary>
        public void Print()
        {
            printDocument.Print();
        }

        public void PageSetup()
        {
            using (Forms.PageSetupDialog dialog = new Forms.PageSetupDialog { Document = printDocument })
            {
                dialog.ShowDialog();
            }
        }

        public void PrinterSetup()
        {
            using (Forms.PrintDialog dialog = new Forms.PrintDialog { Document = printDocument })
            {
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// The page: the three header lines on the left, the logo on the right, the chart below.
        /// </summary>
        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            PrintSettings header = DynoChartCurrent.PrintSettings;
            Drawing.Rectangle area = e.MarginBounds;
            float top = area.Top;
            using (Drawing.Font font = new Drawing.Font("Arial", 10))
            {
                foreach (string line in new[] { header.LineOneText, header.LineTwoText, header.LineThreeText })
                {
                    // A missing header line prints as empty but still takes its line height, so
                    // the lines below keep their place.
                    e.Graphics.DrawString(line ?? "", font, Drawing.Brushes.Black, area.Left, top);
                    top += font.GetHeight(e.Graphics);
                }
            }
            if (File.Exists(header.RightImagePath))
            {
                using (Drawing.Image logo = Drawing.Image.FromFile(header.RightImagePath))
                {
                    // The logo is drawn 60 units high at its own aspect ratio, so a 300 by 100
                    // image becomes 180 wide, right-aligned to the margin.
                    float height = 60, width = height * logo.Width / logo.Height;
                    e.Graphics.DrawImage(logo, area.Right - width, area.Top, width, height);
                    // The chart starts below the lower of the header text and the logo.
                    top = Math.Max(top, area.Top + height);
                }
            }
            top += 10;
            using (MemoryStream stream = new MemoryStream())
            {
                // The chart is taken as a PNG at its on-screen size and read back as a GDI+ image
                // for drawing.
                DynoChartCurrent.SaveImage(stream);
                using (Drawing.Image chart = Drawing.Image.FromStream(stream))
                {
                    // One scale for both sides fits the chart in the width and remaining height
                    // without distortion: a 1200 by 800 image in 600 wide and 500 high gives
                    // min(0.5, 0.625) = 0.5, so it prints at 600 by 400.
                    float scale = Math.Min(area.Width / (float)chart.Width, (area.Bottom - top) / chart.Height);
                    e.Graphics.DrawImage(chart, area.Left, top, chart.Width * scale, chart.Height * scale);
                }
            }
        }
    }
}
