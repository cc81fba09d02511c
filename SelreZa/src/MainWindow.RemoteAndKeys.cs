using System.Windows;
using SelreZa.ApplicationSetting;
using SelreZa.Properties;

namespace SelreZa
{
    /// <summary>
    /// The main window's actions that the other partial files call: the box's start lamp and
    /// remote, the way back from the graph window, the drag window, the settings window and the
    /// keys.
    /// </summary>
    public partial class MainWindow : Window
    {
        private DragWindow dragwindow;
        private bool remoteStartLamp;
        private int lampStatusSent = -1;

        /// <summary>
        /// Flips one lamp bit of the box's status word and sends the word with "4008". The box
        /// keeps it and echoes it in field 5 of every 4001 frame, which becomes status_lampu.
        /// </summary>
        private void ToggleBit(int status, int bitPos)
        {
            lampStatusSent = status ^ (1 << bitPos);
            WriteCombination("4008;" + lampStatusSent + "\r\n");
        }

        /// <summary>
        /// Runs on every Rpm_Timer tick. The echo of the word ToggleBit sent is the program's own
        /// change and is only taken note of. Any other change of the start lamp (bit
        /// start_pos_after of status_lampu) while the box reports its remote (remotestatus 1) was
        /// made by the remote: it starts or stops the run as the Start and Stop buttons do, unless
        /// the run is already in that state.
        /// </summary>
        private void State_Remote()
        {
            bool lamp = ((status_lampu >> start_pos_after) & 1) == 1;
            if (status_lampu == lampStatusSent)
            {
                lampStatusSent = -1;
                remoteStartLamp = lamp;
                return;
            }
            if (lamp == remoteStartLamp)
            {
                return;
            }
            remoteStartLamp = lamp;
            if (remotestatus != 1)
            {
                return;
            }
            if (lamp && !startSampling)
            {
                Sampling_Button.Background = brushon;
                Start_Sampling();
            }
            else if (!lamp && startSampling)
            {
                Sampling_Button.Background = brushoff;
                Stop_Sampling();
            }
        }

        /// <summary>
        /// Called by the graph window once it has minimised itself. It stays shown, so the next
        /// saved run maximises it again instead of showing it.
        /// </summary>
        public void GraphToGauge()
        {
            status_graph = 1;
            Activate();
        }

        /// <summary>
        /// F2: opens the graph window without saving a run, as Stop_Sampling does after a save.
        /// </summary>
        private void Button_Click_6(object sender, RoutedEventArgs e)
        {
            if (graphform == null)
            {
                graphform = new Graph_Interface(this);
            }
            if (status_graph == 0)
            {
                graphform.Show();
            }
            graphform.WindowState = WindowState.Maximized;
            graphform.Activate();
        }

        /// <summary>
        /// F5: clears the dashboard's readouts, needles and live curves.
        /// </summary>
        private void Button_Click_9(object sender, RoutedEventArgs e)
        {
            clearallvalue();
        }

        /// <summary>
        /// F6 or A: the gauge settings; their OK saves them and calls SetDisplay.
        /// </summary>
        private void ApplicationSettingShow()
        {
            GaugeProperties gaugeproperties = new GaugeProperties(this);
            gaugeproperties.Owner = this;
            gaugeproperties.ShowDialog();
        }

        /// <summary>
        /// P: opens the diagnostic window, the view that plots the fuel and oil pump pressures,
        /// when its button is available (ICE mode).
        /// </summary>
        private void PumpButton()
        {
            if (Diagnostic_Button.IsEnabled && Diagnostic_Button.Visibility == Visibility.Visible)
            {
                Diagnostic_Button_Click(this, null);
            }
        }

        /// <summary>
        /// B: switches AFR 1 between the round dial and the bar gauge, the choice the gauge
        /// settings store in comboboxAfr1, and applies it.
        /// </summary>
        private void OnAfr1()
        {
            Settings.Default.comboboxAfr1 = Settings.Default.comboboxAfr1 == 0 ? 1 : 0;
            Settings.Default.Save();
            SetDisplay();
        }

        /// <summary>
        /// C: the same for AFR 2 (comboboxAfr2).
        /// </summary>
        private void OnAfr2()
        {
            Settings.Default.comboboxAfr2 = Settings.Default.comboboxAfr2 == 0 ? 1 : 0;
            Settings.Default.Save();
            SetDisplay();
        }

        /// <summary>
        /// A drag run is shown and timed by the drag window: it is created once (owned by this
        /// window, so it closes with it), given the target, reset and started. Its countdown turns
        /// the lights green, and it calls StopDrag once the distance fed to it reaches the target.
        /// A drag window closed by hand is no longer fed, so its countdown and finish check stop
        /// with it.
        /// </summary>
        private void StartDragWindow()
        {
            if (dragwindow == null)
            {
                dragwindow = new DragWindow(this, DragTarget);
                dragwindow.Owner = this;
                dragwindow.Closed += (s, e) =>
                {
                    ((DragWindow)s).Stop_Drag();
                    dragwindow = null;
                };
            }
            dragwindow.JarakTargetChanges(DragTarget);
            dragwindow.Show();
            dragwindow.Stop_Drag();
            dragwindow.Start_Drag();
        }

        /// <summary>
        /// The main window's drag countdown, once a second while hitungmundurdrag_state (from
        /// _displayTimer3_Tick), as the drag window's: timerawal is shown and counted down, and at
        /// 0 the lights turn green and Start_Drag lets the distance and the finish check run.
        /// </summary>
        private void CountDownDrag()
        {
            labelhitungmundur.Content = timerawal;
            if (timerawal-- == 0)
            {
                merah1.Visibility = Visibility.Hidden; merah2.Visibility = Visibility.Hidden; merah3.Visibility = Visibility.Hidden; merah4.Visibility = Visibility.Hidden; merah5.Visibility = Visibility.Hidden;
                hijau1.Visibility = Visibility.Visible; hijau2.Visibility = Visibility.Visible; hijau3.Visibility = Visibility.Visible; hijau4.Visibility = Visibility.Visible; hijau5.Visibility = Visibility.Visible;
                hitungmundurdrag_state = false;
                Start_Drag = true;
            }
        }

        /// <summary>
        /// Feeds the drag window with the live values on every dashboard tick in drag mode.
        /// </summary>
        private void UpdateDragWindow()
        {
            dragwindow?.SetValueDariDepan(afr, rpm, timerspeed, jarak, powerLive, torsiLive, BatteryVoltageVoltrex / 100.0, FuelPump, OilPump, (float)MaximumValueLive, PowerPlot, TorsiPlot, RpmPlot, DragTarget);
        }
    }
}
