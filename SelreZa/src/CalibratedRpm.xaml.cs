/*
 * Calibrates a speed reading against a target the user types in. SetRpm takes an angular speed in
 * radians per second and stores it in revolutions per minute twice: once raw and once multiplied
 * by the saved KoefRpm factor. After OnShownRpmRef starts a timer, each tick copies the corrected
 * speed, divided by 100, onto a six-cell seven-segment display in the Nevron chart. OK divides the
 * typed target by the raw speed to get a new factor, saves it in the application settings, and
 * returns control to the main window through StartFixRpm. Cancel stops the timer and calls
 * StartFixTimer instead, and closing the window by any route stops the timer.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using SelreZa.Properties;
using Nevron;
using Nevron.Chart;
using Nevron.Chart.Wpf;
using Nevron.GraphicsCore;
using MessageBox = System.Windows.MessageBox;
using Timer = System.Windows.Forms.Timer;

namespace SelreZa
{
    public partial class CalibratedRpm
    {
        /// <summary>
        /// Main window that takes control back after OK, Cancel or a combo box change.
        /// </summary>
        private readonly MainWindow _formmain;
        private NRadialGaugePanel _gaugeRpm;
        private NNumericDisplayPanel _angkaDigitalRpm;
        private double _duaphi = 6.28;
        /// <summary>
        /// Converts radians per second to revolutions per minute (60 divided by 2π), so 10 rad/s
        /// becomes 95.492 rpm.
        /// </summary>
        private double _convertToRpm = 9.5492;
        /// <summary>
        /// Speed after the saved KoefRpm factor is applied; this is the value the display shows.
        /// </summary>
        private double _rpmsaatitu;
        /// <summary>
        /// Uncorrected speed in rpm, used as the base that OK divides the target by. It stays 0
        /// until SetRpm is first called, which keeps OK from saving anything.
        /// </summary>
        private double _rpmkali;
        /// <summary>
        /// Windows Forms timer, so its ticks run on the thread that created it and can update the
        /// chart directly.
        /// </summary>
        private Timer _displayTimer2;
        private int _combobox1;

        public CalibratedRpm(MainWindow mainWindow)
        {
            _formmain = mainWindow;
            InitializeComponent();
            // Restores the last saved selection and target text before the chart is built.
            comboBoxRpm.SelectedIndex = Settings.Default.comboboxRpm;
            textboxTarget.Text = Settings.Default.TargetRpm;


            this.nChartControl1.BackgroundStyle.FrameStyle.Visible = false;
            
            nChartControl1.BackgroundStyle.FillStyle = new NGradientFillStyle
            (GradientStyle.FromCenter, GradientVariant.Variant1, System.Drawing.Color.Red, System.Drawing.Color.Black);



            // Builds the numeric panel that the tick handler writes to, so it must run before
            // OnShownRpmRef starts the timer.
            NevronInit();
        }


        void NevronInit()
        {
            //// Create an edge border style
            var edgeBorderStyle = new NEdgeBorderStyle(BorderShape.Auto);
            edgeBorderStyle.InnerBevelFillStyle = new NColorFillStyle(System.Drawing.Color.Red);
            edgeBorderStyle.MiddleBevelFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            edgeBorderStyle.OuterBevelFillStyle = new NColorFillStyle(System.Drawing.Color.Black);

            var myEdgeGlassPaintEffect = new NGlassEffectStyle();
            // Set the edge properties
            myEdgeGlassPaintEffect.EdgeDepth = new NLength(2, NRelativeUnit.ParentPercentage);
            myEdgeGlassPaintEffect.EdgeOffset = new NLength(-2, NGraphicsUnit.Point);


            // Set the colors
            myEdgeGlassPaintEffect.DarkColor = System.Drawing.Color.SpringGreen;
            myEdgeGlassPaintEffect.LightColor = System.Drawing.Color.SpringGreen;


            _gaugeRpm = new NRadialGaugePanel();
            _gaugeRpm.PaintEffect = myEdgeGlassPaintEffect;
            _gaugeRpm.BorderStyle = edgeBorderStyle;
            _gaugeRpm.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            _gaugeRpm.Location = new NPointL(new NLength(15, NRelativeUnit.ParentPercentage),
                new NLength(50, NRelativeUnit.ParentPercentage));
            _gaugeRpm.Size = new NSizeL(new NLength(100, NRelativeUnit.ParentPercentage),
                new NLength(100, NRelativeUnit.ParentPercentage));

            _gaugeRpm.BackgroundFillStyle = new NGradientFillStyle
            (GradientStyle.FromCenter, GradientVariant.Variant1, System.Drawing.Color.Blue, System.Drawing.Color.Black);


            var edgeBorderStyle2 = new NEdgeBorderStyle(BorderShape.RoundedRect);
            edgeBorderStyle2.InnerBevelFillStyle = new NColorFillStyle(System.Drawing.Color.DarkCyan);
            edgeBorderStyle2.MiddleBevelFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            edgeBorderStyle2.OuterBevelFillStyle = new NColorFillStyle(System.Drawing.Color.Black);

            edgeBorderStyle2.OuterBevelWidth = new NLength(0, NGraphicsUnit.Point);
            edgeBorderStyle2.MiddleBevelWidth = new NLength(0, NGraphicsUnit.Point);
            edgeBorderStyle2.InnerBevelWidth = new NLength(4, NGraphicsUnit.Point);




            // This is the only panel added to the chart, and its Value is what NOnTick2 updates.
            _angkaDigitalRpm = new NNumericDisplayPanel();
            _angkaDigitalRpm.BorderStyle = edgeBorderStyle2;




            _angkaDigitalRpm.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage),
                new NLength(38, NRelativeUnit.ParentPercentage));
            _angkaDigitalRpm.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            _angkaDigitalRpm.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            _angkaDigitalRpm.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            _angkaDigitalRpm.CellSize = new NSizeL(new NLength(15, NGraphicsUnit.Point),
                new NLength(30, NGraphicsUnit.Point));
            _angkaDigitalRpm.DecimalCellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point),
                new NLength(20, NGraphicsUnit.Point));

            _angkaDigitalRpm.ShowDecimalSeparator = false;
            _angkaDigitalRpm.CellAlignment = VertAlign.Center;
            _angkaDigitalRpm.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);


            _angkaDigitalRpm.LitFillStyle = new NColorFillStyle(System.Drawing.Color.Aqua);
            // Fixed mode keeps six digit cells whatever the value is.
            _angkaDigitalRpm.CellCountMode = DisplayCellCountMode.Fixed;
            _angkaDigitalRpm.DisplayStyle = DisplayStyle.SevenSegmentNormal;
            // Replaces the segment width of 2 set above; the last assignment is the one that takes
            // effect.
            _angkaDigitalRpm.SegmentWidth = new NLength(3, NGraphicsUnit.Point);

            _angkaDigitalRpm.CellCount = 6;
            _angkaDigitalRpm.EnableDecimalFormatting = false;


            _angkaDigitalRpm.Padding = new NMarginsL(6, 3, 6, 3);


            // Shown until the first timer tick overwrites it.
            _angkaDigitalRpm.Value = 160;
            nChartControl1.Panels.Add(_angkaDigitalRpm);

        }


        public void SetRpm(double radpers)
        {
            // Both speeds are only stored here; the timer shows the latest one on its next tick.
            // Example: 100 rad/s gives a raw 954.92 rpm, and with KoefRpm 1.2 the corrected speed
            // is 1145.904.
            _rpmkali = radpers * _convertToRpm;
            _rpmsaatitu = radpers * _convertToRpm * Settings.Default.KoefRpm;
        }

        public void OnShownRpmRef()
        {
            // The null check stops repeated calls from creating a second timer or attaching the
            // handler twice.
            if (_displayTimer2 == null)
            {
                _displayTimer2 = new Timer
                {
                    Interval = 10
                };


                _displayTimer2.Tick += NOnTick2;
                _displayTimer2.Start();
            }
        }

        private void NOnTick2(object sender, EventArgs eventArgs)
        {
            // Scales the speed down by 100 for the display, so 1145.904 rpm is passed as 11.45904.
            _angkaDigitalRpm.Value = _rpmsaatitu / 100;

            // Repaints the chart so the new value becomes visible.
            nChartControl1?.Refresh();
        }

        private void okbutton_Click(object sender, RoutedEventArgs e)
        {
            // TryParse reads the text with the current culture's number format. Text that does not
            // parse, or no raw speed yet, saves nothing and leaves the window open.
            if (textboxTarget.Text != null && double.TryParse(textboxTarget.Text, out var target) && _rpmkali != 0)
            {
                // The factor is taken against the uncorrected speed, so a new factor replaces the
                // old one rather than multiplying onto it. Example: target 1000 against a raw
                // 954.92 gives about 1.0472.
                var koef = target / _rpmkali;
                Settings.Default.TargetRpm = textboxTarget.Text;
            
                Settings.Default.KoefRpm = koef;
                Settings.Default.Save();


                // OK returns control through StartFixRpm, whereas Cancel and the combo box use
                // StartFixTimer.
                _formmain.StartFixRpm();
                if (_displayTimer2 != null)
                {
                    // Stopping the timer before Close means no tick writes to the panel while the
                    // window shuts.
                    _displayTimer2.Stop();
                }

                MessageBox.Show("Data Saved");
                Close();
            }
        }

        private void cancelbutton_Click(object sender, RoutedEventArgs e)
        {

            if (_displayTimer2 != null)
            {
                _displayTimer2.Stop();
            }

            // Close also triggers Window_Closing, which calls Stop again; stopping a timer that is
            // already stopped has no further effect.
            Close();
            _formmain.StartFixTimer();
        }

        private void comboBoxRpm_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only index 1 enables OK; picking any other index leaves OK and _combobox1 as they
            // were.
            if (comboBoxRpm.SelectedIndex == 1)
            {
                _combobox1 = 1;
                okbutton.IsEnabled = true;
            }

            // Settings are saved and StartFixTimer is called on every selection change, whichever
            // index is chosen.
            Settings.Default.Save();
            _formmain.StartFixTimer();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Closing from the title bar stops the refresh timer too, as OK and Cancel do.
            if (_displayTimer2 != null)
            {
                _displayTimer2.Stop();
            }
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            // Maximizing is undone at once, so the window always returns to its normal size.
            if (WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Normal;
            }
        }
    }
}
