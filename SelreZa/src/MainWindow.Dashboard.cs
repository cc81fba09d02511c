/*
 * Switches the dashboard into its normal display mode, polls for a USB serial adapter and builds a
 * serial handler on its COM port, refreshes charts and animates an indicator on timer ticks, and
 * sets up the Nevron charts, gauges and roller geometry. These methods share window fields.
 * switchmodecomplete marks a mode switch in progress, and dragmodestatus and startSampling decide
 * which charts each tick repaints. Finding a USB device stops _displayTimer4. NevronInit clears
 * every chart's panels before the gauge and chart setup run and the roller radii, circumference
 * and inertia are computed.
 */
using System;
using System.Drawing;
using System.Management;
using System.Threading.Tasks;
using System.Windows;
using SelreZa.Properties;
using SelreZa.Serial;
using Nevron.Chart;
using Nevron.GraphicsCore;

namespace SelreZa
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region SwitchingMode NORMAL/HIMI
        /// <summary>
        /// Applies the normal-mode look: blue gradient backgrounds, normal-mode labels and digits
        /// shown, drag and countdown elements hidden.
        /// </summary>
        private void NORMALMODE()
        {
            // Dispatcher.Invoke runs the block synchronously on the UI thread, so the caller waits
            // until every visibility change and refresh has finished.
            Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                // switchmodecomplete stays false until the layout refresh and ActionStatus at the
                // end of this block have run.
                switchmodecomplete = false;
                nChartControl1.BackgroundStyle.FrameStyle.Visible = false;
                nChartControl1.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.Vertical, GradientVariant.Variant0, Color.Blue, Color.Black);
                nChartControl2.BackgroundStyle.FrameStyle.Visible = false;
                nChartControl2.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.Vertical, GradientVariant.Variant2, Color.DarkBlue, Color.Black);
                nChartControl3.BackgroundStyle.FrameStyle.Visible = false;
                nChartControl3.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.Vertical, GradientVariant.Variant0, Color.DarkBlue, Color.Black);
                GaugeRpm.BackgroundFillStyle = new NGradientFillStyle(GradientStyle.Vertical, GradientVariant.Variant0, Color.Blue, Color.Black);
                GaugeSpeed.BackgroundFillStyle = new NGradientFillStyle(GradientStyle.Vertical, GradientVariant.Variant0, Color.Blue, Color.Black);
                dragmodestatus = false;
                labelBAT.Visibility = Visibility.Visible;
                labelafR.Visibility = Visibility.Visible;
                labelafr2.Visibility = Visibility.Visible;
                afr2label.Visibility = Visibility.Hidden;
                LABELRPM.Visibility = Visibility.Visible;
                labeLREMOTE.Visibility = Visibility.Visible;
                labelspd.Visibility = Visibility.Visible;
                labedynoev.Visibility = Visibility.Visible;
                // A comboboxAfr1 setting of 0 shows GaugeAfr and any other value shows
                // m_LinearGauge; only the chosen gauge is set visible here, and the other keeps
                // its current visibility.
                if (Settings.Default.comboboxAfr1 == 0)
                {
                    GaugeAfr.Visible = true;
                }
                else
                {
                    m_LinearGauge.Visible = true;
                }
                if (Settings.Default.comboboxAfr2 == 0)
                {
                    GaugeAfr2.Visible = true;
                }
                else
                {
                    m_LinearGauge2.Visible = true;
                }
                LabelBat.Visible = false;
                AngkaDigitalPower.Visible = true;
                AngkaDigitalTorsi.Visible = true;
                AngkaDigitalBatt.Visible = true;
                label6.Visible = true;
                label7.Visible = true;
                AngkaDigitalTegangan_.VisibilityMode = VisibilityMode.Visible;
                AngkaDigitalArusDC_.VisibilityMode = VisibilityMode.Visible;
                AngkaDigitalDaya_.VisibilityMode = VisibilityMode.Visible;
                AngkaDigitalArusAC_.VisibilityMode = VisibilityMode.Visible;
                jarakTextbox.Visibility = Visibility.Hidden;
                AngkaDigitalPower_.Visible = false;
                powerlabel.Visibility = Visibility.Collapsed;
                torsilabel.Visibility = Visibility.Collapsed;
                DistanceLabel_.Visibility = Visibility.Hidden;
                fuelpressure.Visibility = Visibility.Collapsed;
                oilpressure.Visibility = Visibility.Collapsed;
                chargingvoltage.Visibility = Visibility.Collapsed;
                afrlabel.Visibility = Visibility.Collapsed;
                labelhitungmundur.Visibility = Visibility.Hidden;
                AngkaDigitalOil.Visible = false;
                AngkaDigitalFuel_.Visible = false;
                AngkaDigitalAfr_.Visible = false;
                AngkaDigitalBatt_.Visible = false;
                AngkaDigitalTorsi_.Visible = false;
                AngkaDigitalAfr_2.Visible = false;
                merah1.Visibility = Visibility.Hidden;
                merah2.Visibility = Visibility.Hidden;
                merah3.Visibility = Visibility.Hidden;
                merah4.Visibility = Visibility.Hidden;
                merah5.Visibility = Visibility.Hidden;
                draglabel.Visibility = Visibility.Hidden;
                jarakTargetlabel.Visibility = Visibility.Hidden;
                jaraksatuanlabel.Visibility = Visibility.Hidden;
                logobrt.Visibility = Visibility.Visible;
                superdynotulisan.Visibility = Visibility.Visible;

                // The layout is updated before Refresh so that each chart repaints with the new
                // background styles; the null-conditional calls skip any chart that is not
                // created.
                nChartControl1?.UpdateLayout();
                nChartControl2?.UpdateLayout();
                nChartControl3?.UpdateLayout();
                nChartControl4?.UpdateLayout();
                nChartControl1?.Refresh();
                nChartControl2?.Refresh();
                nChartControl3?.Refresh();
                nChartControl4?.Refresh();
                ActionStatus();
                switchmodecomplete = true;

            }), null); 
        }

        /// <summary>
        /// Starts a new WinForms timer that raises _displayTimer4_Tick every 2000 ms;
        /// _displayTimer6_Tick stops it once a USB serial device is found.
        /// </summary>
        private void AutoConnectWifiTick()
        {
            _displayTimer4 = new System.Windows.Forms.Timer();
            _displayTimer4.Interval = 2000;
            _displayTimer4.Tick += _displayTimer4_Tick;
            _displayTimer4.Start();
        }

        /// <summary>
        /// Starts a 2000 ms WinForms timer whose handler searches for a USB serial adapter.
        /// </summary>
        private void CheckUSBCable()
        {
            _displayTimer6 = new System.Windows.Forms.Timer();
            _displayTimer6.Interval = 2000;
            _displayTimer6.Tick += _displayTimer6_Tick;
            _displayTimer6.Start();
        }

        /// <summary>
        /// Each tick queries WMI for Plug and Play devices described as "USB-SERIAL CH340" or
        /// containing "Silicon Labs". Every match sets IsUsbCable, stops the Wi-Fi timer and builds
        /// a serial handler on the device's COM port.
        /// </summary>
        private void _displayTimer6_Tick(object sender, EventArgs e)
        {
            try
            {
                countmatiauto++;

                ManagementObjectSearcher searcher = new ManagementObjectSearcher("root\\cimv2",
    "SELECT * FROM Win32_PnPEntity WHERE Description = \"USB-SERIAL CH340\" OR Description like \"%Silicon Labs%\"");
                // The searcher of the previous query is disposed as this one replaces it.
                cap?.Dispose();
                // The searcher is kept in cap so the next tick can dispose it.
                cap = searcher;
                using ManagementObjectCollection devices = searcher.Get();
                foreach (ManagementObject r in devices)
                {
                    IsUsbCable = true;
                    if (_displayTimer4 != null)
                    {
                        _displayTimer4.Stop();
                    }

                    // The port name is cut out of the caption, dropping the parentheses. For
                    // "USB-SERIAL CH340 (COM3)", index points at "(", the substring starts one
                    // past it and its length is d.Length - index - 2, which gives "COM3".
                    string d = r["Caption"].ToString();
                    int index = d.IndexOf("(COM");
                    _PORT = d.Substring(index + 1, d.Length - index - 2);
                    // Opens the link at _Baudrate with 8 data bits, no parity and one stop bit; if
                    // several devices match, each one replaces SerialHandler, so the last match is
                    // used.
                    ISerialComm sport = new ReliableSerialPort(_PORT, _Baudrate, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One);

                    // The handler is built with HimiMode false and marked as a serial COM
                    // connection, and noneedAuth is cleared.
                    SerialHandler = new SerialCommHandler(sport, HimiMode: false);
                    SerialHandler.connectionType = SerialCommHandler.ConnectionType.SERIALCOM;
                    noneedAuth = false;
                }
            }
            catch (Exception)
            {

            }

            // Finding a device does not stop this timer, so a new handler is built on every tick
            // that finds one. After the sixth tick, about 12 seconds, the timer stops whether or
            // not a device was found. Exceptions from the query or the caption parsing are
            // swallowed, so that tick still counts.
            if(countmatiauto > 5)
                if (_displayTimer6 != null)
                {
                    _displayTimer6.Stop();
                }
        }

        #endregion
        #region TimerTickTakAgaingChartPlot 

        /// <summary>
        /// Parallel.Invoke with a single action returns only after DashboardDisplayHandler has
        /// finished. Chart 4 is repainted only in drag mode, and chart 1 only while sampling is
        /// off.
        /// </summary>
        private void NOnTick(object sender, EventArgs eventArgs)
        {
            Parallel.Invoke(() =>
            {
                DashboardDisplayHandler();
            });

            _dataReceiveTimeout++;

            if (dragmodestatus)
            {
                nChartControl4?.Refresh();
            }

            nChartControl2?.Refresh();
            if (!startSampling)
            {
                nChartControl1?.Refresh();
            }
        }

        /// <summary>
        /// Steps the four indicators together by 0.1 from lastindicator and shows them as stacked
        /// bands. Below 12 only blue shows, 12 to 12.9 adds green, 13 to 13.9 adds yellow and 14 or
        /// more shows all four. A value between 12.9 and 13 matches no branch and keeps the
        /// previous visibility.
        /// </summary>
        private void TickCoba2(object sender, EventArgs eventArgs)
        {
            m_Indicatorbiru1.Value = lastindicator + 0.1D;
            m_Indicatorhijau1.Value = lastindicator + 0.1D;
            m_Indicatorkuning1.Value = lastindicator + 0.1D;
            m_Indicatormerah1.Value = lastindicator + 0.1D;
            if (m_Indicatorbiru1.Value < 12)
            {
                m_Indicatorhijau1.Visible = false;
                m_Indicatorkuning1.Visible = false;
                m_Indicatormerah1.Visible = false;
                m_Indicatorbiru1.Visible = true;
            }
            if (m_Indicatorhijau1.Value >= 12 && m_Indicatorhijau1.Value <= 12.9)
            {
                m_Indicatorbiru1.Visible = true;
                m_Indicatorkuning1.Visible = false;
                m_Indicatormerah1.Visible = false;
                m_Indicatorhijau1.Visible = true;
            }
            if (m_Indicatorkuning1.Value >= 13 && m_Indicatorkuning1.Value <= 13.9)
            {
                m_Indicatorhijau1.Visible = true;
                m_Indicatorbiru1.Visible = true;
                m_Indicatormerah1.Visible = false;
                m_Indicatorkuning1.Visible = true;
            }
            if (m_Indicatormerah1.Value >= 14)
            {
                m_Indicatorhijau1.Visible = true;
                m_Indicatorkuning1.Visible = true;
                m_Indicatorbiru1.Visible = true;
                m_Indicatormerah1.Visible = true;
            }
            lastindicator = m_Indicatorbiru1.Value;
            // The value wraps, so 19.9 steps to 20.0, lastindicator resets to 10, and the next
            // tick shows 10.1.
            if (m_Indicatorbiru1.Value >= 20)
            {
                lastindicator = 10;
            }
        }
        #endregion

        private void DashboardDisplayHandler()
        {
            // The elapsed time is shown as minutes:seconds:milliseconds, so 1 min 5.25 s becomes
            // "01:05:250"; the hours component is not displayed.
            label1.Content = _timerStopwatch.Elapsed.ToString(@"mm\:ss\:fff");
        }

        /// <summary>
        /// The setter rescales both live axes only when the new value differs and the stored value
        /// is non-negative. The guard tests the stored value, not the incoming one.
        /// </summary>
        public double MaximumValueLive
        {
            get { return maximumvalueLive; }
            set
            {
                if (maximumvalueLive >= 0 && maximumvalueLive != value)
                {
                    this.maximumvalueLive = value;
                    SetChartAxis();
                }
            }
        }

        private void SetChartAxis()
        {
            // Both axes span 0 to maximumvalueLive + 5, so a maximum of 100 gives a range of 0 to
            // 105.
            axis1.View = new NRangeAxisView(new NRange1DD(0, this.maximumvalueLive+5), true, true);
            axis2.View = new NRangeAxisView(new NRange1DD(0, this.maximumvalueLive+5), true, true);
        }

        /// <summary>
        /// Clears every chart's panels and sets its background, and creates the Graph_Interface
        /// only on the first call. A comboboxRpm of 1 labels the plot "EV" and runs the EV digit
        /// setup, 0 labels it "ICE", and any other value leaves the label unchanged.
        /// </summary>
        private void NevronInit()
        {
            nChartControl1.BackgroundStyle.FrameStyle.Visible = false;
            nChartControl1.Panels.Clear();
            nChartControl1.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.Vertical, GradientVariant.Variant0, Color.Blue, Color.Black);
            nChartControl2.BackgroundStyle.FrameStyle.Visible = false;
            nChartControl2.Panels.Clear();
            nChartControl2.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.Vertical, GradientVariant.Variant0, Color.Red, Color.Black);
            nChartControl3.BackgroundStyle.FrameStyle.Visible = false;
            nChartControl3.Panels.Clear();
            nChartControl3.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.Vertical, GradientVariant.Variant0, Color.Red, Color.Black);
            nChartControl4.BackgroundStyle.FrameStyle.Visible = false;
            nChartControl4.Panels.Clear();
            nChartControl4.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.Vertical, GradientVariant.Variant0, Color.Black, Color.Black);

            if (graphform == null)
            {
                graphform = new Graph_Interface(this);
            }
            if (Settings.Default.comboboxRpm == 1)
            {
                graphform.dynoplot.DynoChart.PlotSettings.RpmText = "EV";
                AngkainitEV();
            }
            else if (Settings.Default.comboboxRpm == 0)
            {
                graphform.dynoplot.DynoChart.PlotSettings.RpmText = "ICE";
            }
            ChangeColorBackground();
            GaugeDashboardRpm(); //setting dial 1
            NevronChartInit();
            //--mengatur rdt (tachometer)--
            jari_jari = diameter / 1000 / 2;
            jari_jari_2 = diameter_2 / 1000 / 2;
            jari_jari_luar = diameter_luar / 1000 / 2;
            keliling = 2 * phi * jari_jari;
            // The second circumference is computed from the outer radius, not from jari_jari_2.
            keliling_2 = 2 * phi * jari_jari_luar;
            // This is the solid-cylinder formula I = m·r²/2 on the outer radius. A weightroller of
            // 40 with a radius of 0.15 gives 20 × 0.0225 = 0.45.
            Momen_Inersia = (weightroller / 2) * jari_jari_luar * jari_jari_luar;
            AngkaInitDigital();

        }
    }
}
