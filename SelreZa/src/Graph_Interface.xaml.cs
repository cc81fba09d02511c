/*
 * Code-behind for the main charting window: it wraps the `dynoplot` chart control and connects
 * ribbon buttons, galleries and text boxes to the chart's `PlotSettings`, `PrintSettings` and
 * `EuSettings`. The constructor loads the chart's saved settings and then pushes them into the
 * ribbon controls, so the UI starts out matching the persisted state. Closing the window normally
 * only minimizes it and hands control back to `formmain` through `GraphToGauge`; only
 * `CloseDariDepan` and `CloseHabisSave` really close it. Report preview windows and the device
 * updater are each created once, kept in fields, and hidden rather than closed so they can be
 * shown again. The last browsed folder, the title, the print headers and the logo path are written
 * to application settings as they change.
 */
using Nevron.Chart.Wpf;
using System.Windows;
using System;
using System.Drawing.Printing;
using SelreZa.Properties;
using System.Threading;
using ApplicationUpdater;
using System.IO;
using Newtonsoft.Json;
using System.Diagnostics.Eventing.Reader;
using System.Windows.Media;
using System.Drawing;
using System.Runtime.InteropServices;
using ChartDyno;
using ChartDyno.Model;
using System.Reflection;

namespace SelreZa
{
    /// <summary>
    /// Interaction logic for Graph_Interface.xaml
    /// </summary>
    public partial class Graph_Interface : System.Windows.Window
    {
        /// <summary>
        /// Win32 import that reads a window attribute, such as the style bits selected by
        /// `GWL_STYLE`.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        /// <summary>
        /// Win32 import that writes a window attribute; used together with `GetWindowLong` to
        /// change style bits.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        /// <summary>
        /// Win32 index that selects the window style value in `GetWindowLong` and `SetWindowLong`.
        /// </summary>
        private const int GWL_STYLE = -16;
        /// <summary>
        /// Win32 style bit for the title-bar system menu, which also carries the close button.
        /// </summary>
        private const int WS_SYSMENU = 0x00080000;
        /// <summary>
        /// Owner window; the code calls it to switch back to the gauge view, to stop or reset
        /// serial state, and so on.
        /// </summary>
        MainWindow formmain;
        TextBox_Value textbox_Title;
        PrintDetailString detail_Print;
        /// <summary>
        /// Last legend size picked in the legend gallery: 1 is Small, 2 is Medium, 3 is Large. It
        /// starts at 0 and keeps its old value when the selection matches none of these.
        /// </summary>
        int sizeLegend;
        private bool successupdate;
        /// <summary>
        /// Highlight brush for the sync-axis button while X-axis sync is on; `brushoff` is the
        /// transparent brush used while it is off.
        /// </summary>
        private System.Windows.Media.Brush brushon;
        private System.Windows.Media.Brush brushoff;
        public SerialCommHandler serialHandler = null;
        /// <summary>
        /// Single updater window, created on first use and then hidden, not closed, by
        /// `Updateform_Closing`, so the same instance is shown again later.
        /// </summary>
        private ApplicationUpdater.DeviceUpdater updateform = null;
        /// <summary>
        /// Lazily created report preview for the dyno slicer; its Closing handler hides it so it
        /// can be reused.
        /// </summary>
        private ReportPrintPreview previewSlicer=null;
        private ReportPrintCVT CVTSLICER=null;
        RatioWindow ratioAnimation = null;
        /// <summary>
        /// Set to true each time the updater window is shown.
        /// </summary>
        private bool waitForPcCommand = true;

        /// <summary>
        /// Builds the window around the owner `MainWindow` and syncs the ribbon to the chart's
        /// loaded settings.
        /// </summary>
        public Graph_Interface(MainWindow frm)
        {

            InitializeComponent();
            formmain = frm;
            brushon = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.YellowGreen);
            brushoff = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Transparent);
            // The chart-count and smoothing limits are set before `LoadSettings`, so these caps
            // are in place when the saved values are applied.
            dynoplot.DynoChart.PlotSettings.MaxChartCount = 5;
            dynoplot.DynoChart.PlotSettings.MaxSmoothValue = 10;
            // Chart settings are saved only when the window really closes. Because
            // `Window_Closing` cancels ordinary closes, this runs only after the close handler has
            // been removed.
            this.Closed += (s, e) =>
            {
                dynoplot.DynoChart.SaveSettings();
            };

            dynoplot.DynoChart.LoadSettings();

            // The sync-axis button background shows the current state: highlighted when sync is
            // on, transparent when it is off.
            if (dynoplot.DynoChart.PlotSettings.SyncAxisX == true)
            {
                this.SyncAxis.Background = brushon;

            }
            else if (dynoplot.DynoChart.PlotSettings.SyncAxisX == false)
            {

                this.SyncAxis.Background = brushoff;
            }

            // Shows the loaded AFR reference in its text box. This also raises
            // `afrreferencetextbox_TextChanged`, which writes the same value back.
            afrreferencetextbox.Text = dynoplot.DynoChart.PlotSettings.AfrReference.ToString();
            ChartDyno.Model.Measurement.SpeedEu speedEuSettings = dynoplot.DynoChart.EuSettings.SpeedEu;
            ChartDyno.Model.Measurement.LengthEu lengthEuSettings = dynoplot.DynoChart.EuSettings.LengthEu;
            ChartDyno.Model.Measurement.GearRatioEu rateEuSettings = dynoplot.DynoChart.EuSettings.GearRatioEu;
            ChartDyno.Model.Measurement.AccelerationEu accEuSettings = dynoplot.DynoChart.EuSettings.AccelerationEu;
            ChartDyno.Model.Measurement.PowerEu powerEuSettings = dynoplot.DynoChart.EuSettings.PowerEu;
            ChartDyno.Model.Measurement.TorqueEu torqueEuSettings = dynoplot.DynoChart.EuSettings.TorqueEu;
            ChartDyno.Model.Measurement.EngineSpeedEu espeedEuSettings = dynoplot.DynoChart.EuSettings.EngineSpeedEu;
            ChartDyno.Model.Measurement.TimeEu timeEuSettings = dynoplot.DynoChart.EuSettings.TimeEu;
            ChartDyno.Model.Measurement.EvPowerEu evpowerEuSettings = dynoplot.DynoChart.EuSettings.EvPowerEu;
            ChartDyno.Model.Measurement.VoltageEu voltageEuSettings = dynoplot.DynoChart.EuSettings.VoltageEu;
            ChartDyno.Model.Measurement.CurrentEu currentEuSettingsAC = dynoplot.DynoChart.EuSettings.CurrentEu;
            ChartDyno.Model.Measurement.CurrentEu currentEuSettingsDC = dynoplot.DynoChart.EuSettings.CurrentEu;
            // Each unit text box shows the description text of the unit picked in the chart's EU
            // settings.
            Power_Textbox.Text = ChartDyno.Model.DescriptionExtractor.GetDescription(powerEuSettings).ToString();
            Torque_Textbox.Text = ChartDyno.Model.DescriptionExtractor.GetDescription(torqueEuSettings).ToString();
            Rpm_Textbox.Text = ChartDyno.Model.DescriptionExtractor.GetDescription(espeedEuSettings).ToString();
            Time_Textbox.Text = ChartDyno.Model.DescriptionExtractor.GetDescription(timeEuSettings).ToString();
            Acceleration_Textbox.Text = ChartDyno.Model.DescriptionExtractor.GetDescription(accEuSettings).ToString();
            GearRatio_Textbox.Text = ChartDyno.Model.DescriptionExtractor.GetDescription(rateEuSettings).ToString();
            Distance_Textbox.Text = ChartDyno.Model.DescriptionExtractor.GetDescription(lengthEuSettings).ToString();
            Speed_Textbox.Text = ChartDyno.Model.DescriptionExtractor.GetDescription(speedEuSettings).ToString();
            //EV
            EV_Voltage_Textbox.Text = ChartDyno.Model.DescriptionExtractor.GetDescription(voltageEuSettings).ToString();
            EV_DC_Current_Textbox.Text = ChartDyno.Model.DescriptionExtractor.GetDescription(currentEuSettingsDC).ToString();
            EV_Power_Textbox.Text = ChartDyno.Model.DescriptionExtractor.GetDescription(evpowerEuSettings).ToString();
            EV_AC_Current_Textbox.Text = ChartDyno.Model.DescriptionExtractor.GetDescription(currentEuSettingsAC).ToString();

            // Both branches restore the file browser to the chart's last used folder.
            if (SelreZa.Properties.Settings.Default.Directory != null)
            {
                dynoplot.FileBrowser.OpenFolderPath = dynoplot.DynoChart.PlotSettings.LastPathFolder;

            }
            else
            {
                dynoplot.FileBrowser.OpenFolderPath = dynoplot.DynoChart.PlotSettings.LastPathFolder;
            }


            // A transparent tree view lets the window background show through the file browser.
            dynoplot.FileBrowser.TreeView.Background = System.Windows.Media.Brushes.Transparent;
            // The stored smooth value is shifted by one so that stored values 0 to 10 map to cases
            // 1 to 11. For example, a stored 3 becomes 4 and selects `SmoothContent_3`. Values
            // outside that range leave the gallery without a selection.
            int SmoothValue = dynoplot.DynoChart.PlotSettings.SmoothValue + 1;
            switch (SmoothValue)
            {
                case 1:

                    this.Smooth_Value_Gallery.SelectedItem = this.SmoothContent_0;
                    break;

                case 2:

                    this.Smooth_Value_Gallery.SelectedItem = this.SmoothContent_1;
                    break;

                case 3:

                    this.Smooth_Value_Gallery.SelectedItem = this.SmoothContent_2;
                    break;

                case 4:

                    this.Smooth_Value_Gallery.SelectedItem = this.SmoothContent_3;
                    break;

                case 5:

                    this.Smooth_Value_Gallery.SelectedItem = this.SmoothContent_4;
                    break;

                case 6:

                    this.Smooth_Value_Gallery.SelectedItem = this.SmoothContent_5;
                    break;

                case 7:

                    this.Smooth_Value_Gallery.SelectedItem = this.SmoothContent_6;
                    break;

                case 8:

                    this.Smooth_Value_Gallery.SelectedItem = this.SmoothContent_7;
                    break;

                case 9:

                    this.Smooth_Value_Gallery.SelectedItem = this.SmoothContent_8;
                    break;

                case 10:

                    this.Smooth_Value_Gallery.SelectedItem = this.SmoothContent_9;
                    break;

                case 11:

                    this.Smooth_Value_Gallery.SelectedItem = this.SmoothContent_10;
                    break;


            }

            // Selects the gallery item for the stored maximum run count, which is 1 to 10. Any
            // other value leaves the gallery unselected.
            switch (dynoplot.DynoChart.PlotSettings.MaximumPlotFile)
            {


                case 1:

                    this.Max_Runs_Gallery.SelectedItem = this.RunsContent_1;
                    break;

                case 2:

                    this.Max_Runs_Gallery.SelectedItem = this.RunsContent_2;
                    break;

                case 3:

                    this.Max_Runs_Gallery.SelectedItem = this.RunsContent_3;
                    break;

                case 4:

                    this.Max_Runs_Gallery.SelectedItem = this.RunsContent_4;
                    break;

                case 5:

                    this.Max_Runs_Gallery.SelectedItem = this.RunsContent_5;
                    break;

                case 6:

                    this.Max_Runs_Gallery.SelectedItem = this.RunsContent_6;
                    break;

                case 7:

                    this.Max_Runs_Gallery.SelectedItem = this.RunsContent_7;
                    break;

                case 8:

                    this.Max_Runs_Gallery.SelectedItem = this.RunsContent_8;
                    break;

                case 9:

                    this.Max_Runs_Gallery.SelectedItem = this.RunsContent_9;
                    break;

                case 10:

                    this.Max_Runs_Gallery.SelectedItem = this.RunsContent_10;
                    break;

                default:
                    break;



            }

            // Stored legend sizes 1, 2 and 3 select Legend0, Legend1 and Legend2. These are the
            // inverse of the Small, Medium and Large mapping in
            // `Legend_Value_Gallery_SelectionChanged`.
            int value = dynoplot.DynoChart.PlotSettings.SizeLegend;

            switch (value)
            {
                case 1:

                    this.Legend_Value_Gallery.SelectedItem = this.Legend0;
                    break;

                case 2:

                    this.Legend_Value_Gallery.SelectedItem = this.Legend1;
                    break;

                case 3:

                    this.Legend_Value_Gallery.SelectedItem = this.Legend2;
                    break;

            }



            // The slicer expander starts collapsed; expanding it later loads the slicer control
            // through `expander_Expanded`.
            expander.IsExpanded = false;


        }
        /// <summary>
        /// Points the file browser at the given folder, for example right after a run is saved
        /// there.
        /// </summary>
        public void OpenPath(String lokasiSave)
        {

            dynoplot.FileBrowser.OpenFolderPath = lokasiSave;
        }

        public void DragModeView()
        {

        }
        private void Unit()
        {

        }
        /// <summary>
        /// Stores the current folder, then minimizes this window and asks the owner to show the
        /// gauge view. `Window_Closing` and the Space key in `Window_KeyDown` do the same.
        /// </summary>
        private void Dashboard_Click(object sender, RoutedEventArgs e)
        {
            SelreZa.Properties.Settings.Default.Directory = dynoplot.DynoChart.PlotSettings.LastPathFolder;
            SelreZa.Properties.Settings.Default.Save();
            this.WindowState = WindowState.Minimized;
            this.formmain.GraphToGauge();
        }
        /// <summary>
        /// Opens the title dialog modally. Only when that dialog reports `SaveDataTitle` is the
        /// title saved to settings, copied to the chart and the chart redrawn.
        /// </summary>
        private void Title_Click(object sender, RoutedEventArgs e)
        {
            this.textbox_Title = new TextBox_Value();
            this.textbox_Title.ShowDialog();
            if (textbox_Title.SaveDataTitle == true)
            {
                // The title comes from the static `TextBox_Value.Title`, not from the dialog
                // instance.
                SelreZa.Properties.Settings.Default.Title = TextBox_Value.Title;
                SelreZa.Properties.Settings.Default.Save();
                dynoplot.DynoChart.PlotSettings.TitleText = SelreZa.Properties.Settings.Default.Title;
                dynoplot.DynoChart.Refresh();

            }

        }

        /// <summary>
        /// Clears the plotted data and redraws the now empty chart.
        /// </summary>
        private void Clear_Click(object sender, RoutedEventArgs e)
        {
            dynoplot.DynoChart.Clear();
            dynoplot.DynoChart.Refresh();
        }

        private void Export_Click(object sender, RoutedEventArgs e)
        {
            dynoplot.DynoChart.Export();
        }

        /// <summary>
        /// Puts the plot slicer control into the expander but leaves it collapsed, so the slicer is
        /// ready without taking up space.
        /// </summary>
        public void ClickFile()
        {
            dynoplot.DynoChart.ShowPlotSlicerControl();
            expander.Content = dynoplot.DynoChart.plotSlicercontrol;
            expander.IsExpanded = false;
        }

        /// <summary>
        /// Saves the folder and then removes `Window_Closing` before `Close`. Without that removal
        /// the handler would cancel the close and only minimize the window.
        /// </summary>
        public void CloseDariDepan()
        {
            SelreZa.Properties.Settings.Default.Directory = dynoplot.DynoChart.PlotSettings.LastPathFolder;
            SelreZa.Properties.Settings.Default.Save();
            this.Closing -= Window_Closing;
            this.Close();
        }

        /// <summary>
        /// Same as `CloseDariDepan` but without saving the folder setting. The handler is removed
        /// first so that `Close` really closes the window.
        /// </summary>
        public void CloseHabisSave()
        {

            this.Closing -= Window_Closing;
            this.Close();
        }

        private void Reset_View_Click(object sender, RoutedEventArgs e)
        {
            dynoplot.DynoChart.ResetView();
        }

        /// <summary>
        /// The five graph-layout buttons set the chart count from 1 to 5, which is the
        /// `MaxChartCount` set in the constructor.
        /// </summary>
        private void Single_Graph_Click(object sender, RoutedEventArgs e)
        {
            dynoplot.DynoChart.PlotSettings.ChartCount = 1;
        }

        private void Double_Graph_Click(object sender, RoutedEventArgs e)
        {
            dynoplot.DynoChart.PlotSettings.ChartCount = 2;
        }

        private void Triple_Graph_Click(object sender, RoutedEventArgs e)
        {
            dynoplot.DynoChart.PlotSettings.ChartCount = 3;
        }



        private void Fourth_Graph_Click(object sender, RoutedEventArgs e)
        {
            dynoplot.DynoChart.PlotSettings.ChartCount = 4;
        }

        private void Fifth_Graph_Click(object sender, RoutedEventArgs e)
        {
            dynoplot.DynoChart.PlotSettings.ChartCount = 5;
        }

        /// <summary>
        /// Dyno mode and CVT mode are exclusive: each button shows its own expander and collapses
        /// the other.
        /// </summary>
        private void Dyno_Mode_Click(object sender, RoutedEventArgs e)
        {
            expander.Visibility = Visibility.Visible;
            expander_cvt.Visibility = Visibility.Collapsed;
        }

        private void CVT_Mode_Click(object sender, RoutedEventArgs e)
        {
            expander_cvt.Visibility = Visibility.Visible;
            expander.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The mouse-mode buttons set what a click on the chart does and redraw it. The Pan button
        /// selects Magnify and the Pointer button selects CVT.
        /// </summary>
        private void Cursor_Graph_Click(object sender, RoutedEventArgs e)
        {
            dynoplot.DynoChart.PlotSettings.MouseClickFunction = MouseClickFunction.Cursor;
            dynoplot.DynoChart.Refresh();
        }

        private void Pan_Graph_Click(object sender, RoutedEventArgs e)
        {
            dynoplot.DynoChart.PlotSettings.MouseClickFunction = MouseClickFunction.Magnify;
            dynoplot.DynoChart.Refresh();
        }

        private void Pointer_Graph_Click(object sender, RoutedEventArgs e)
        {
            dynoplot.DynoChart.PlotSettings.MouseClickFunction = MouseClickFunction.CVT;
            dynoplot.DynoChart.Refresh();
        }

        private void Zoom_Graph_Click(object sender, RoutedEventArgs e)
        {
            dynoplot.DynoChart.PlotSettings.MouseClickFunction = MouseClickFunction.Zoom;
            dynoplot.DynoChart.Refresh();
        }

        /// <summary>
        /// The new gallery item's content text is parsed as the run limit, so "4" sets
        /// `MaximumPlotFile` to 4. Content that is not a number makes `int.Parse` throw.
        /// </summary>
        private void Max_Runs_Gallery_SelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {

            dynoplot.DynoChart.PlotSettings.MaximumPlotFile = int.Parse((((System.Windows.Controls.Ribbon.RibbonGalleryItem)e.NewValue).Content.ToString()));


        }

        /// <summary>
        /// Writes the selected item's content number as the smooth value. The constructor's mapping
        /// expects item N to carry N, so `SmoothContent_3` should read "3".
        /// </summary>
        private void Smooth_Value_Gallery_SelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {

            dynoplot.DynoChart.PlotSettings.SmoothValue = int.Parse((((System.Windows.Controls.Ribbon.RibbonGalleryItem)e.NewValue).Content.ToString()));

        }
        /// <summary>
        /// Turns the item's text into a legend size. Content that is not a string, or a string
        /// other than Small, Medium or Large, leaves `sizeLegend` as it was, and that value is
        /// still written to the settings.
        /// </summary>
        private void Legend_Value_Gallery_SelectionChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            string measureh = (((System.Windows.Controls.Ribbon.RibbonGalleryItem)e.NewValue).Content as String);
            if (measureh != null)
            {
                if (measureh == "Small")
                {
                    sizeLegend = 1;
                }
                else if (measureh == "Medium")
                {
                    sizeLegend = 2;
                }
                else if (measureh == "Large")
                {
                    sizeLegend = 3;
                }
            }

            dynoplot.DynoChart.PlotSettings.SizeLegend = sizeLegend;
        }

     
        private void Analysis_Graph_Click(object sender, RoutedEventArgs e)
        {
            dynoplot.DynoChart.PlotSettings.MouseClickFunction = MouseClickFunction.Analysis;
            dynoplot.DynoChart.Refresh();
        }

        /// <summary>
        /// Stops the window from closing: it saves the folder, minimizes, switches the owner to the
        /// gauge view and sets `e.Cancel`. Real closes must first unsubscribe this handler.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SelreZa.Properties.Settings.Default.Directory = dynoplot.DynoChart.PlotSettings.LastPathFolder;
            SelreZa.Properties.Settings.Default.Save();
            this.WindowState = WindowState.Minimized;
            this.formmain.GraphToGauge();
            e.Cancel = true;

        }

        /// <summary>
        /// Same minimize-and-return path as `Window_Closing`, but without saving the folder, and it
        /// also cancels the event it handles.
        /// </summary>
        private void Window_Minimized(object sender, System.ComponentModel.CancelEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
            this.formmain.GraphToGauge();
            e.Cancel = true;
        }

        /// <summary>
        /// Lets the user pick a logo file. Cancelling the dialog changes nothing. The chosen path
        /// is saved to settings and set as the print's right-hand image; errors in this step are
        /// ignored.
        /// </summary>
        private void Choose_Logo_Click(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.OpenFileDialog openfile = new System.Windows.Forms.OpenFileDialog())
            {
                openfile.RestoreDirectory = true;
                if (openfile.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                try
                {
                    SelreZa.Properties.Settings.Default.Logo_location = openfile.FileName;
                    SelreZa.Properties.Settings.Default.Save();
                    dynoplot.DynoChart.PrintSettings.RightImagePath = SelreZa.Properties.Settings.Default.Logo_location;
                }
                catch (Exception)
                {
                }
            }

        }

        /// <summary>
        /// Opens the print header dialog. Only when it reports `SavePrintSetup` are the three
        /// static header strings saved to settings and copied into the chart's three print lines.
        /// </summary>
        private void Header_Click(object sender, RoutedEventArgs e)
        {
            this.detail_Print = new PrintDetailString();
            detail_Print.ShowDialog();
            if (detail_Print.SavePrintSetup == true)
            {
                SelreZa.Properties.Settings.Default.Header_1 = PrintDetailString.Name;
                SelreZa.Properties.Settings.Default.Save();
                SelreZa.Properties.Settings.Default.Header_2 = PrintDetailString.ADDRESS;
                SelreZa.Properties.Settings.Default.Save();
                SelreZa.Properties.Settings.Default.Header_3 = PrintDetailString.PHONENUMBER;
                SelreZa.Properties.Settings.Default.Save();
                dynoplot.DynoChart.PrintSettings.LineOneText = SelreZa.Properties.Settings.Default.Header_1;
                dynoplot.DynoChart.PrintSettings.LineTwoText = SelreZa.Properties.Settings.Default.Header_2;
                dynoplot.DynoChart.PrintSettings.LineThreeText = SelreZa.Properties.Settings.Default.Header_3;
                dynoplot.DynoChart.Refresh();
            }
        }

        /// <summary>
        /// The legend position is set to (1, 1) before previewing, and also before printing in
        /// `Print_Click`, so the printout places the legend the same way each time.
        /// </summary>
        private void Print_Preview_Click(object sender, RoutedEventArgs e)
        {
            dynoplot.DynoChart.SetPosLegend(1, 1);
            dynoplot.PrintPreview();
        }

        private void Print_Click(object sender, RoutedEventArgs e)
        {
            dynoplot.DynoChart.SetPosLegend(1, 1);
            dynoplot.Print();

        }

        private void Page_Setup_Click(object sender, RoutedEventArgs e)
        {
            dynoplot.PageSetup();
        }



        /// <summary>
        /// Turns X-axis sync on or off and updates the button background to match, YellowGreen for
        /// on and transparent for off.
        /// </summary>
        private void RibbonButton_Click_1(object sender, RoutedEventArgs e)
        {
            if (dynoplot.DynoChart.PlotSettings.SyncAxisX == true)
            {

                dynoplot.DynoChart.PlotSettings.SyncAxisX = false;
                this.SyncAxis.Background = brushoff;
            }
            else if (dynoplot.DynoChart.PlotSettings.SyncAxisX == false)
            {


                this.SyncAxis.Background = brushon;
                dynoplot.DynoChart.PlotSettings.SyncAxisX = true;
            }
        }

        /// <summary>
        /// Parses the AFR reference on each edit. Empty text is ignored. A negative value shows a
        /// message and keeps the old reference. Text that cannot be parsed, such as "abc", throws
        /// inside the try and is ignored. For example "14.7" sets the reference to 14.7.
        /// </summary>
        private void afrreferencetextbox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            try
            {
                // The null check keeps the handler from reaching into the chart while `dynoplot`
                // is not set.
                if (dynoplot != null && afrreferencetextbox.Text != "")
                {


                    float value = float.Parse(afrreferencetextbox.Text);
                    if (value < 0)
                    {
                        MessageBox.Show("please enter a valid Value");

                        return;
                    }
                    dynoplot.DynoChart.PlotSettings.AfrReference = value;

                }

            }
            catch (Exception)
            {

            }


        }


        private void FilterGearShift__Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Builds a Major.Minor.Build version string from the running assembly and shows it in an
        /// About message box.
        /// </summary>
        private void RibbonApplicationMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Version appversion = Assembly.GetExecutingAssembly().GetName().Version;
            string vertext = string.Format("VERSION {0}.{1}.{2}",
                        appversion.Major, appversion.Minor,
                       appversion.Build);
                // The message box runs on its own thread, so this click handler returns right away
                // and the ribbon stays usable while the box is open.
                Thread aboutThread = new Thread(() => System.Windows.Forms.MessageBox.Show(("BELMEMEX SUPER DYNO 50 PC APPLICATION "+ vertext), "About", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk));
                aboutThread.Start();
        }

        /// <summary>
        /// Creates the dialog on the calling thread and starts a second thread that sets its mode
        /// and shows it modally. The dialog is returned at once, before it has necessarily
        /// appeared.
        /// </summary>
        private static ProgressDialog CreateProgressBar(bool indeterminate)
        {
            // Create a progress bar window
            ProgressDialog progressDialog = new ProgressDialog();

            Thread progress = new Thread(() =>
            {
                // Show the progress bar 

                progressDialog.SetIndeterminate(indeterminate);

                progressDialog.ShowDialog();
            });

            progress.Start();

            return progressDialog;
        }

        /// <summary>
        /// Closes the progress dialog. If the caller is already on the dialog's dispatcher thread,
        /// it closes directly; otherwise it queues the close with `BeginInvoke` and does not wait
        /// for it.
        /// </summary>
        private static void CloseProgressBar(ProgressDialog progressDialog, string title, string content, System.Windows.Forms.MessageBoxIcon icon = System.Windows.Forms.MessageBoxIcon.None)
        {
            if (progressDialog.Dispatcher.CheckAccess())
            {
                progressDialog.Close();
            }
            else
            {
                progressDialog.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    progressDialog.Close();
                }));
            }
        }

        /// <summary>
        /// Releases the owner's serial link before showing the updater, which then uses its own
        /// connection. The updater is created and hooked up only once; later clicks re-show the
        /// same instance. Any error is ignored.
        /// </summary>
        private void RibbonApplicationMenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                formmain.Exit_Serial();
                if (updateform == null)
                {
                    updateform = new DeviceUpdater();
                    updateform.Closing += Updateform_Closing;
                }

                updateform.Activate();
                waitForPcCommand = true;
                updateform.Show();
            }
            catch
            {

            }
        }

       /// <summary>
       /// Cancels the updater's close and hides it instead. It closes the updater's serial link,
       /// waits 350 ms, then resets the owner's auth state. The catch path does the same steps
       /// except closing the serial link.
       /// </summary>
       private void Updateform_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                e.Cancel = true;
                // The sender is cast to a Windows Forms form, so the updater is a WinForms window
                // hidden through `Visible` rather than a WPF `Visibility`.
                System.Windows.Forms.Form mainform = (System.Windows.Forms.Form)sender;
                updateform.Close_Serial();
                Thread.Sleep(350);
                formmain.SetAuthFalse();
                mainform.Visible = false;
            }
            catch
            {
                e.Cancel = true;
                System.Windows.Forms.Form mainform = (System.Windows.Forms.Form)sender;
                Thread.Sleep(350);
                formmain.SetAuthFalse();
                mainform.Visible = false;
            }
        }

        /// <summary>
        /// Removes the logo from the chart's print settings only; the saved `Logo_location` setting
        /// is left unchanged.
        /// </summary>
        private void RibbonButton_Click(object sender, RoutedEventArgs e)
        {
            dynoplot.DynoChart.PrintSettings.RightImagePath = null;
        }

        /// <summary>
        /// Pressing Space goes back to the gauge view in the same way as the Dashboard button, but
        /// without saving the folder.
        /// </summary>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
            {
                this.WindowState = WindowState.Minimized;
                this.formmain.GraphToGauge();
            }
        }

        /// <summary>
        /// Expanding the dyno expander loads the slicer control into it and shows only the filter
        /// print button.
        /// </summary>
        private void expander_Expanded(object sender, RoutedEventArgs e)
        {
            dynoplot.DynoChart.ShowPlotSlicerControl();
            expander.Content = dynoplot.DynoChart.plotSlicercontrol;
            PrintFilterButton.Visibility = Visibility.Visible;
            PrintCVTButton.Visibility = Visibility.Collapsed;

        }

        /// <summary>
        /// Creates the slicer report preview on first use and subscribes its events once. Each
        /// click passes the chart's current distance and time shift values to the preview's text
        /// boxes before showing it.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if(previewSlicer==null)
            {
                previewSlicer = new ReportPrintPreview(dynoplot.DynoChart.plotedDynoParameters, dynoplot.DynoChart, dynoplot.DynoChart.PlotSettings);
                previewSlicer.PrintClosing += PreviewSlicer_PrintClosing;
                previewSlicer.Closing += PreviewtSlicer_Closing;
            }
                

            float timeShiftvalue = dynoplot.DynoChart.TimeShiftChart;
            float distShiftvalue = dynoplot.DynoChart.DistanceShiftChart;
            previewSlicer.AssignTextbox(distShiftvalue, timeShiftvalue);


            previewSlicer.Visibility = Visibility.Visible;
            previewSlicer.Show();
        }

        /// <summary>
        /// Creates the CVT report window on first use, subscribes its events once, and then shows
        /// the same instance on each click.
        /// </summary>
        private void PrintCVTButton_Click(object sender, RoutedEventArgs e)
        {
            if (CVTSLICER == null)
            {
                CVTSLICER = new ReportPrintCVT(dynoplot.DynoChart.plotedDynoParameters, dynoplot.DynoChart, dynoplot.DynoChart.PlotSettings);
                CVTSLICER.PrintClosing += PreviewSlicerCVT_PrintClosing;
                CVTSLICER.Closing += PreviewtSlicerCVT_Closing;
            }


            CVTSLICER.Visibility = Visibility.Visible;
            CVTSLICER.Show();
        }

        /// <summary>
        /// After a slicer printout, the plot's current chart is set back to the main `DynoChart`.
        /// </summary>
        private void PreviewSlicer_PrintClosing(object sender, EventArgs e)
        {
            dynoplot.DynoChartCurrent = dynoplot.DynoChart;
        }

        /// <summary>
        /// Cancels the close and hides the preview instead, so `previewSlicer` keeps a reusable
        /// instance. The CVT report uses the same handling in `PreviewtSlicerCVT_Closing`.
        /// </summary>
        private void PreviewtSlicer_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;

            Window windowactive = sender as Window;
            windowactive.Visibility = Visibility.Hidden;
        }

        private void PreviewSlicerCVT_PrintClosing(object sender, EventArgs e)
        {
            dynoplot.DynoChartCurrent = dynoplot.DynoChart;
        }

        private void PreviewtSlicerCVT_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;

            Window windowactive = sender as Window;
            windowactive.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Collapsing the dyno expander hides its print button; the CVT button is managed by the
        /// CVT expander's handlers.
        /// </summary>
        private void expander_Collapsed(object sender, RoutedEventArgs e)
        {
            PrintFilterButton.Visibility = Visibility.Collapsed;
        }

        private void RibbonButton_Click_2(object sender, RoutedEventArgs e)
        {
            dynoplot.PrinterSetup();
        }

        /// <summary>
        /// Expanding the CVT expander loads the CVT control into it and shows only the CVT print
        /// button.
        /// </summary>
        private void expander_Expanded1(object sender, RoutedEventArgs e)
        {
            dynoplot.DynoChart.ShowCVTControl();
            expander_cvt.Content = dynoplot.DynoChart.cvtcontrol;
            PrintFilterButton.Visibility = Visibility.Collapsed;
            PrintCVTButton.Visibility = Visibility.Visible;

        }

        private void expander_Collapsed1(object sender, RoutedEventArgs e)
        {
            PrintFilterButton.Visibility = Visibility.Collapsed;
            PrintCVTButton.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Turns the analysis window on or off. Either way the chart count is set to 5 first.
        /// </summary>
        private void RibbonButton_Click_3(object sender, RoutedEventArgs e)
        {
            if (dynoplot.DynoChart.PlotSettings.AnalysisWindow == true)
            {
                dynoplot.DynoChart.PlotSettings.ChartCount = 5;
                dynoplot.DynoChart.PlotSettings.AnalysisWindow = false;
            }
            else if (dynoplot.DynoChart.PlotSettings.AnalysisWindow == false)
            {
                dynoplot.DynoChart.PlotSettings.ChartCount = 5;
                dynoplot.DynoChart.PlotSettings.AnalysisWindow = true;
            }

        }

        /// <summary>
        /// Turns the EV analysis window on or off. Either way the chart count is set to 3 first.
        /// </summary>
        private void RibbonButton_Click_4(object sender, RoutedEventArgs e)
        {
            if (dynoplot.DynoChart.PlotSettings.EvAnalysisWindow == true)
            {
                dynoplot.DynoChart.PlotSettings.ChartCount = 3;
                dynoplot.DynoChart.PlotSettings.EvAnalysisWindow = false;

            }
            else if (dynoplot.DynoChart.PlotSettings.EvAnalysisWindow == false)
            {
                dynoplot.DynoChart.PlotSettings.ChartCount = 3;
                dynoplot.DynoChart.PlotSettings.EvAnalysisWindow = true;
            }
        }

        /// <summary>
        /// The last used folder is saved on every state change, including the minimizes done by the
        /// dashboard and close paths.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            SelreZa.Properties.Settings.Default.Directory = dynoplot.DynoChart.PlotSettings.LastPathFolder;
            SelreZa.Properties.Settings.Default.Save();
        }
    }
}
