/*
 * Runs the dyno window's sampling session, its serial connection and a status lookup against a
 * remote service. Start_Sampling sets startSampling and calls clearAll, which rebuilds the
 * DataAnalysis instance and empties every live, raw and result list. Stop_Sampling clears that
 * flag and converts the raw arrays into scaled result lists. It then asks for a save location,
 * writes a formatted file through the graph window's chart and plots it. The serial link is picked
 * on first render from USB serial devices found through WMI, or by hand through a port picker, and
 * each assignment to SerialHandler rewires events and resets authentication and ping state. The
 * leasing lookup runs on a background task and stores payment and expiry details that
 * updateDebugText shows in the info panel.
 */
using System;
using System.IO.Ports;
using System.Windows;
using System.Windows.Input;
using System.ComponentModel;
using pump_pressure_rev_1.class_lib.library_pump_press;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Management;
using SelreZa.Serial;
using SelreZa.Properties;
using SelreZa.ApplicationSetting;
using System.Threading;
using ChartDyno;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net;
using Newtonsoft.Json.Linq;


namespace SelreZa
{
    public partial class MainWindow : Window
    {
        #region Action Dyno
        /// <summary>
        /// Replaces dataAnalysis with a new instance built from the current dataparameter and
        /// motorParam, and subscribes it to NewDataAvailable. It then empties the live chart
        /// buffers, raw sample arrays and result lists so the next run starts from nothing.
        /// </summary>
        private void clearAll()
        {
            dataAnalysis = new DataAnalysis(true, dataparameter, motorParam);
            this.dataAnalysis.NewDataAvailable += DataAnalysis_NewDataAvailable;

            _powerArray_Live.Clear();
            _torsiArray_Live.Clear();
            _rpmArray_Live.Clear();
            _torsiArray_Live_avg.Clear();
            _powerArray_Live_avg.Clear();

            prox_array_live.Clear();


            // Both the Y values and the X values of the chart lines are cleared, so the Refresh at
            // the end draws an empty chart.
            m_Line1.Values.Clear();
            m_Line2.Values.Clear();
            m_Line1.XValues.Clear();
            m_Line2.XValues.Clear();
            m_Line3.Values.Clear();
            _tempList.Clear();

            variabel_v = 1;
            // CountFile counts the rows Stop_Sampling moves into the result lists and later bounds
            // the file-writing loop, so it must restart at zero with the lists.
            CountFile = 0;

            afr_1_array.Clear();
            rpm_array.Clear();
            afr_2_array.Clear();
            prox_array.Clear();

            EVvoltage_array.Clear();
            EVdccurrent_array.Clear();
            EVaccurrent_array.Clear();
            EVfrequency_array.Clear();
            time_sampling_hardware_array.Clear();
            bar_array.Clear();
            volt_array.Clear();

            _hasilSpeed.Clear();
            _hasilTorsi.Clear();
            _HasilPower.Clear();
            _ArrayRpm.Clear();
            _ArrayAfr.Clear();
            _ArrayFuel.Clear();
            _ArrayVolt.Clear();

            _EVDCcurrent.Clear();
            _EVVoltage.Clear();
            _EVACcurrent.Clear();
            _EVFrequency.Clear();

            nChartControl2.Refresh();
        }

        /// <summary>
        /// Button changes go through Dispatcher.Invoke, so this can be called off the UI thread.
        /// Sampling is locked and Stop is unlocked for the length of the run.
        /// </summary>
        private void Start_Sampling()
        {
            this.Dispatcher.Invoke(new MethodInvoker(() =>
            {
                Sampling_Button.Opacity = 1;
                Sampling_Button.IsHitTestVisible = false;
                Stop_Button.Opacity = 1;
                Stop_Button.IsHitTestVisible = true;
            }));

            // In drag mode the countdown restarts at 10, all five red lights show and all five
            // green lights hide before the drag window opens. hitungmundurdrag_state is set only
            // after the synchronous Invoke has returned.
            if (SelreZa.Properties.Settings.Default.ActiveDrag == true)
            {
                this.Dispatcher.Invoke(new MethodInvoker(() =>
                {
                    labelhitungmundur.Content = 10;
                    timerawal = 10;
                    merah1.Visibility = Visibility.Visible; merah2.Visibility = Visibility.Visible; merah3.Visibility = Visibility.Visible; merah4.Visibility = Visibility.Visible; merah5.Visibility = Visibility.Visible;
                    hijau1.Visibility = Visibility.Hidden; hijau2.Visibility = Visibility.Hidden; hijau3.Visibility = Visibility.Hidden; hijau4.Visibility = Visibility.Hidden; hijau5.Visibility = Visibility.Hidden;
                    StartDragWindow();
                }));
                hitungmundurdrag_state = true;
            }

            // The display timer is started only when it is not already enabled, so repeated starts
            // do not call Start twice.
            jarak = 0;
            Thread.Sleep(50);
            if (!_displayTimer.Enabled)
                _displayTimer.Start();

            try
            {
                // The flag is raised before clearAll. If clearAll throws partway, the exception is
                // swallowed and sampling stays flagged as running.
                startSampling = true;

                clearAll();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Releases the USB link and closes the graph and diagnostic windows if they were created.
        /// It then asks WMI for every process whose parent is this process and kills each one. A
        /// failure on one child is written to the console and the loop moves on. A failed query is
        /// also only logged, and closing is never cancelled.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
           
            cabut_usb();

            if (graphform != null)
            {
                graphform.CloseDariDepan();
            }

            if (modediagnostic != null)
            {
                modediagnostic.CloseDariDepan_();
            }
            // Get the current process ID
            int currentProcessId = Process.GetCurrentProcess().Id;

            try
            {
                // Query to find child processes of the current process
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(
                    $"SELECT * FROM Win32_Process WHERE ParentProcessId = {currentProcessId}"))
                {
                    foreach (ManagementObject child in searcher.Get())
                    {
                        // GetProcessById throws if the child has already exited, and that lands in
                        // the inner catch for this child only.
                        int childProcessId = Convert.ToInt32(child["ProcessId"]);

                        try
                        {
                            // Try to find and kill the child process
                            Process childProcess = Process.GetProcessById(childProcessId);
                            childProcess.Kill();
                            Console.WriteLine($"Killed child process: {childProcess.ProcessName} (PID: {childProcessId})");
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine($"Failed to kill child process {childProcessId}: {ex.Message}");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error searching child processes: " + ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// _shown makes AutoConnectCable run on the first render only; later renders return right
        /// after the base call.
        /// </summary>
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            if (_shown) return;
            _shown = true;
            AutoConnectCable();
        }

        /// <summary>
        /// Searches root\cimv2 for PnP devices whose description matches the two adapter patterns.
        /// Each match builds a ReliableSerialPort at _Baudrate with 8 data bits, no parity and one
        /// stop bit, and assigns it to SerialHandler. With several matches, each assignment closes
        /// the previous handler and the last one stays. When nothing matches, CheckUSBCable runs,
        /// and the Wi-Fi auto connect follows only if Auto_Conn_Check is set. Every exception is
        /// swallowed.
        /// </summary>
        private void AutoConnectCable()
        {
            try
            {
                try
                {


                    // Query to find CH340 / Silicon Labs USB serial devices
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher(
                     @"root\cimv2",
                   "SELECT * FROM Win32_PnPEntity WHERE Description = \"USB-SERIAL CH340\" OR Description like \"%Silicon Labs%\"");

                    cap = searcher;

                    foreach (ManagementObject queryObj in searcher.Get())
                    {
                        IsUsbCable = true;
                        string caption = queryObj["Caption"].ToString();

                        int startComIndex = caption.IndexOf("(COM");

                        // Get the text after "COM"
                        _PORT = caption.Substring(startComIndex + 1, caption.Length - startComIndex - 2);


                        ISerialComm _serialComm = new ReliableSerialPort((_PORT), _Baudrate, Parity.None, 8, StopBits.One);

                        SerialHandler = new SerialCommHandler(_serialComm, false);
                        SerialHandler.connectionType = SerialCommHandler.ConnectionType.SERIALCOM;
                        noneedAuth = false;
                    }
                    if (!IsUsbCable)
                    {
                        CheckUSBCable();
                        if (SelreZa.Properties.Settings.Default.Auto_Conn_Check == true)
                        {
                            AutoConnectWifiTick();
                        }
                    }

                }
                catch (Exception)
                {
                }
            }
            catch (Exception) { }
        }

        #region Getter Setter and Wifi Address
        /// <summary>
        /// Before replacing the handler, the setter detaches this window's NewConnection and
        /// NewDataReceived handlers from the old one and closes it, so the old port stops raising
        /// events here. The new handler is then wired, reconnected, and put back to standby
        /// authentication. The ping timer is also stopped with its counter at zero until
        /// ConnectionSuccess restarts it.
        /// </summary>
        public SerialCommHandler SerialHandler
        {
            get { return serialHandler; }
            set
            {
                //Release current serial handler signal
                if (serialHandler != null)
                {
                    // Close
                    serialHandler.NewConnection -= SerialHandler_NewConnection;
                    serialHandler.NewDataReceived -= CompleteSerialClientHandler_NewDataReceived;
                    serialHandler.Close(false);
                }
                serialHandler = value;
                serialHandler.NewConnection += SerialHandler_NewConnection;
                serialHandler.NewDataReceived += CompleteSerialClientHandler_NewDataReceived;
                serialHandler.Reconnect();
                statusAuth = AuthenticationStatus.standby;
                _TimerPing.Stop();
                Count_Ping = 0;
            }
        }
        public static object EVcalib_feedback { get; internal set; }

       
 
        /// <summary>
        /// The buffer is cleared only when a handler exists and its port is open; any exception
        /// from the clear is swallowed.
        /// </summary>
        public void CleanSerialBuffer()
        {
            try
            {
                if (serialHandler != null)
                {
                    if (serialHandler.IsOpen)
                    {
                        serialHandler.ClearBuffer();
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Callers append "\r\n" themselves. With no handler, a thread shows the serial setup form.
        /// With a handler whose port is closed, the text is dropped silently. If the write throws,
        /// a thread shows the serial error form instead.
        /// </summary>
        public void WriteCombination(String text)
        {
            try
            {
                if (this.serialHandler != null) //check if the serial Handler has been setup
                {
                    if (serialHandler.IsOpen) //check if serial open 
                    {
                        SerialHandler.WriteCommand(text);
                    }
                }
                else //open the settings if serial handler is null
                {
                    Thread forserial_ng = new Thread(serial_ng_form);
                    forserial_ng.Start();
                }
            }
            catch
            {
                Thread forserial_err = new Thread(serial_err_form);
                forserial_err.Start();
            }
        }
        #endregion

        #region Serial Communication Event
        /// <summary>
        /// On the UI thread, timer 6 is stopped, and timers 2, 1 and 3, the rpm timer and the auth
        /// timer are started. Sampling controls are disabled until authentication passes. Back on
        /// the caller's thread, the Wi-Fi readiness counter and the leasing fields are reset. If
        /// the port is open, statusAuth moves to new_connection so authentication starts over.
        /// </summary>
        private void SerialHandler_NewConnection(object sender, string e)
        {
            this.Dispatcher.Invoke(new MethodInvoker(() =>
            {
                if (_displayTimer6 != null)
                {
                    _displayTimer6.Stop();

                }
                _displayTimer2.Start();
                _displayTimer.Start();
                if(_displayTimer3!= null)
                {
                    _displayTimer3.Stop();
                }
                // Stopping before starting restarts timer 3 even when it was already running.
                _displayTimer3.Start();

                Rpm_Timer.Start();
                authTimer.Start();
                // A new box counts as not connected until it passes authentication itself.
                isConnectOk = false;
                TurnoffButton();



            }));
            counttimeoutwifiready = 0;
            isWifiReady = false;
            status_use = 0;
            activeStatus = false;
            paytime = "";
            exptime = "";

            if (SerialHandler.IsOpen)
            {
                noneedAuth = false;
                statusAuth = AuthenticationStatus.new_connection;
            }
        }

        /// <summary>
        /// For box version 9 or later, the same command is sent twice 500 ms apart and the handler
        /// is then switched to 115200 baud. All of this runs inside Dispatcher.Invoke, so the pause
        /// blocks the UI thread. Afterwards the controls are enabled, a top-most success message
        /// shows, and the ping timer restarts with Count_Ping at 0.
        /// </summary>
        private void ConnectionSuccess(bool showpopup = true)
        {
            this.Dispatcher.Invoke(new MethodInvoker(() =>
            {
                if (Versi_Dyno >= 9)
                {
                    WriteCombination("5001;1" + "\r\n");
                    System.Threading.Thread.Sleep(500);
                    WriteCombination("5001;1" + "\r\n");
 


                    SerialHandler.ChangeBaudRate(115200);
                }
                TurnonButton();
                CloseProgressbar();
                MessageBoxHelper.ShowTopMost("CONNECT SUCCESSFUL", "Connect Status", MessageBoxButton.OK, MessageBoxImage.Information);
                _TimerPing.Start();
                Count_Ping = 0;

            }));
        }
        /// <summary>
        /// This and the next two handlers close the progress bar and show a top-most warning.
        /// Unlike ConnectionSuccess, they do it without Dispatcher.Invoke.
        /// </summary>
        private void ConnectionFailed(bool showpopup = true)
        {
            CloseProgressbar();
            MessageBoxHelper.ShowTopMost("CONNECT FAILED", "Connect Status", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
        private void ConnectionTimeout(bool showpopup = true)
        {
            CloseProgressbar();
            MessageBoxHelper.ShowTopMost("CONNECT TIMEOUT", "Connect Status", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
        private void ConnectionLeasenonActive(bool showpopup = true)
        {
            CloseProgressbar();
            MessageBoxHelper.ShowTopMost("Status Not Active", "Connect Status", MessageBoxButton.OK, MessageBoxImage.Warning);
        }
        #endregion
        #region Button EVOKE
        /// <summary>
        /// comboboxRpm 1 is saved here; Stop_Sampling later labels the saved file "ICE" for that
        /// value. The mode command is sent only when a handler exists, and the fixed-rpm start runs
        /// only when dynoevstatus is 0.
        /// </summary>
        private void Wifi_Button_Click(object sender, RoutedEventArgs e)
        {
            SelreZa.Properties.Settings.Default.comboboxRpm = 1;
            SelreZa.Properties.Settings.Default.Save();
            Diagnostic_Button.Visibility = Visibility.Visible;
            EV_Setting_Button.Visibility = Visibility.Hidden;
            SetMode();
            if (this.serialHandler != null)
            {
                WriteCombination("4017" + "\r\n");
            }
            if (dynoevstatus == 0)
            {
                StartFixRpm();
            }
        }

        /// <summary>
        /// Both branches save comboboxRpm 0, which Stop_Sampling labels "EV". With dynoevstatus 1
        /// the mode command is sent. With 0 the fixed timer starts instead and nothing is written
        /// to the port. Any other value does nothing.
        /// </summary>
        private void ICE_Button_Click(object sender, RoutedEventArgs e)
        {
            if (dynoevstatus == 1)
            {
                Diagnostic_Button.Visibility = Visibility.Hidden;
                EV_Setting_Button.Visibility = Visibility.Visible;
                SelreZa.Properties.Settings.Default.comboboxRpm = 0;
                SelreZa.Properties.Settings.Default.Save();
                SetMode();
                if (serialHandler != null)
                {
                    WriteCombination("4016" + "\r\n");
                }
            }
            else
            {
                if (dynoevstatus == 0)
                {
                    Diagnostic_Button.Visibility = Visibility.Hidden;
                    EV_Setting_Button.Visibility = Visibility.Visible;
                    SelreZa.Properties.Settings.Default.comboboxRpm = 0;
                    SelreZa.Properties.Settings.Default.Save();
                    StartFixTimer();
                    SetMode();
                }
            }
        }

        /// <summary>
        /// A new settings window is created on every click. For dynoevstatus 0, an exception from
        /// Show is swallowed, yet OnShownRpmRef is still called on the window.
        /// </summary>
        private void EV_Setting_Button_Click(object sender, RoutedEventArgs e)
        {
            if (dynoevstatus == 1)
            {
                evpropertiesgraph = new EvProperties(this);
                evpropertiesgraph.Show();
            }
            else
            {
                if (dynoevstatus == 0)
                {
                    RpmCalib = new CalibratedRpm(this);
                    try
                    {
                        RpmCalib.Show();
                    }
                    catch
                    {

                    }
                    RpmCalib.OnShownRpmRef();
                }
            }
        }



        #endregion


        /// <summary>
        /// The flags and buttons are reset on every call. Results are built only when
        /// _timerStopwatch was running, and in that case it is stopped and reset. The 500 ms pause
        /// comes before the raw arrays are read.
        /// </summary>
        private void Stop_Sampling()
        {
            bolehRecord = false;
            startSampling = false;
            islowervaluepass = false;
            autorecordstarted = false;
            blockAutoR = false;

            Sampling_Button.Background = brushoff;

            this.Dispatcher.Invoke(new MethodInvoker(() =>
            {
                Sampling_Button.Opacity = 1;
                Sampling_Button.IsHitTestVisible = true;
                Stop_Button.Opacity = 1;
                Stop_Button.IsHitTestVisible = false;
            }));
            nChartControl2?.Refresh();

            try
            {
                if (_timerStopwatch.IsRunning)
                {
                    _timerStopwatch.Stop();
                    _timerStopwatch.Reset();

                    Thread.Sleep(500);


                    // The loop is bounded by prox_array.Count. If any other raw array is shorter,
                    // the index throws and the inner catch skips that row.
                    for (int a = 1; a < prox_array.Count; a++)  // saat menarik RPM dr list, SKIP INDEX pertama karena ada error
                    {
                        try
                        {
                            var torsi_ = afr_1_array[a];
                            var power_ = afr_2_array[a];
                            var rpm_ = rpm_array[a];
                            var speed_ = prox_array[a];
                            var speed = time_sampling_hardware_array[a];
                            var fuel = bar_array[a];
                            var volt = volt_array[a];
                            var evvoltage = EVvoltage_array[a];
                            var evdccurrent = EVdccurrent_array[a];
                            var evaccurrent = EVaccurrent_array[a];

                            // The Afr slot receives the prox_array value and the Speed slot
                            // receives time_sampling_hardware_array. Torque and Power come from
                            // afr_1_array and afr_2_array.
                            _displayVar.Torque = (float)torsi_;
                            _displayVar.Rpm = (float)rpm_;
                            _displayVar.Power = (float)power_;
                            _displayVar.Speed = (float)speed;
                            _displayVar.Afr = (float)speed_;
                            _displayVar.Fuel = (float)fuel;
                            _displayVar.Voltage = (float)volt;
                            _displayVar.EVvoltage = (float)evvoltage;
                            _displayVar.EVdccurrent = (float)evdccurrent;
                            _displayVar.EVaccurrent = (float)evaccurrent;

                            _tempList.Add(new DynoList(_displayVar.Afr, _displayVar.Rpm, _displayVar.Power, _displayVar.Torque, _displayVar.Speed, _displayVar.Fuel, _displayVar.Voltage, _displayVar.EVvoltage, _displayVar.EVdccurrent, _displayVar.EVaccurrent));
                        }
                        catch (Exception) { }
                    }

                    // Each row is scaled into the result lists. Fuel and Voltage are divided by
                    // 100 and the three EV values by 10, so a stored voltage of 1250 becomes 12.5
                    // and an EV voltage of 3456 becomes 345.6. Speed, Rpm and Afr are truncated to
                    // int, while Power and Torque keep their fractions. CountFile grows by one per
                    // row.
                    foreach (var data in _tempList)
                    {
                        _hasilArray[0] = (int)data.Rpm;
                        _hasilArray[1] = (int)data.Afr;
                        _hasilArray[2] = (int)data.Power;
                        _hasilArray[3] = (int)data.Torque;
                        _hasilArray[4] = (int)data.Speed;
                        _hasilArray[5] = (int)data.Fuel;
                        _hasilArray[6] = (int)data.Voltage;
                        _hasilArray[7] = (int)data.EVvoltage;
                        _hasilArray[8] = (int)data.EVdccurrent;
                        _hasilArray[9] = (int)data.EVaccurrent;

                        var speed_data = (int)data.Speed;
                        var rpm_data = (int)data.Rpm;
                        var power_data = data.Power;
                        var torsi_data = data.Torque;
                        var afr_data = (int)data.Afr;
                        var fuel_data = data.Fuel / 100.0;
                        var volt_data = data.Voltage / 100.0;
                        var evvoltage_data = data.EVvoltage / 10.0;
                        var evdccurrent_data = data.EVdccurrent / 10.0;
                        var evaccurrent_data = data.EVaccurrent / 10.0;

                        _hasilSpeed.Add(speed_data);
                        _hasilTorsi.Add(torsi_data);
                        _HasilPower.Add(power_data);
                        _ArrayRpm.Add(rpm_data);
                        _ArrayAfr.Add(afr_data);
                        _ArrayFuel.Add(fuel_data);
                        _ArrayVolt.Add(volt_data);
                        _EVVoltage.Add(evvoltage_data);
                        _EVDCcurrent.Add(evdccurrent_data);
                        _EVACcurrent.Add(evaccurrent_data);

                        CountFile++;
                    }

                    // ShowDialog is modal and Invoke is synchronous, so the method waits here
                    // until the save form closes. issaveOpen is set only after the form has
                    // closed.
                    this.Dispatcher.Invoke(new MethodInvoker(() =>
                    {
                        saveform = new SaveWpfForm();
                        saveform.ShowDialog();
                        issaveOpen = true;
                    }));

                    

                    if (saveform.SaveData == true)
                    {
                        string foldername;
                        using (StringWriter sw = new StringWriter())
                        {
                            // Each line holds ten values joined by delimter in the order rpm, afr,
                            // power, torque, speed, fuel, volt, EV voltage, EV DC current, EV AC
                            // current. With CountFile at 5, rows 0 to 3 are written.
                            for (int k = 0; k < CountFile - 1; k++)
                            {

                                _hasilArrayFile[0] = _ArrayRpm[k];
                                _hasilArrayFile[1] = _ArrayAfr[k];
                                _hasilArrayFile[2] = _HasilPower[k];
                                _hasilArrayFile[3] = _hasilTorsi[k];
                                _hasilArrayFile[4] = _hasilSpeed[k];
                                _hasilArrayFile[5] = _ArrayFuel[k];
                                _hasilArrayFile[6] = _ArrayVolt[k];
                                _hasilArrayFile[7] = _EVVoltage[k];
                                _hasilArrayFile[8] = _EVDCcurrent[k];
                                _hasilArrayFile[9] = _EVACcurrent[k];

                                sw.WriteLine(string.Join(delimter, _hasilArrayFile));
                            }

                            LiveSamplingdata = sw.ToString();
                        }

                        // The graph window is created when missing because its chart formats the
                        // file content.
                        if (graphform == null)
                        {
                            graphform = new Graph_Interface(this);
                        }
                        // File.CreateText overwrites any existing file at LokasiSimpan. If
                        // comboboxRpm is neither 0 nor 1, identity keeps whatever value it held
                        // before.
                        using (TextWriter m_fileTxt = File.CreateText(saveform.LokasiSimpan))
                        {
                            if (SelreZa.Properties.Settings.Default.comboboxRpm == 1)
                            {
                                identity = "ICE";
                            }
                            else if (SelreZa.Properties.Settings.Default.comboboxRpm == 0)
                            {
                                identity = "EV";
                            }
                            
                            dynoboxversion = Versi_Dyno.ToString();
                            m_fileTxt.Write(graphform.dynoplot.DynoChart.CreateFormatedFile(LiveSamplingdata, dataparameter, motorParam, identity, dynoboxversion));

                        }
                        foldername = saveform.LokasiSimpan;
                        System.Threading.Thread.Sleep(200);
                        issaveOpen = false;
                        ToggleBit(status_lampu, graph_pos_after);

                        if (SelreZa.Properties.Settings.Default.comboboxRpm == 1)
                        {
                           graphform.dynoplot.DynoChart.PlotSettings.RpmText = "ICE";
                        }
                        else if (SelreZa.Properties.Settings.Default.comboboxRpm == 0)
                        {
                         graphform.dynoplot.DynoChart.PlotSettings.RpmText ="EV";
                        }

                        graphform.dynoplot.DynoChart.ChangeRpmName();
                        // status_graph 0 shows the graph window and 1 maximizes it. The saved file
                        // is then plotted, its folder passed to OpenPath, and the window maximized
                        // either way.
                        if (status_graph == 0)
                        {
                            graphform.Show();
                        }
                        else if (status_graph == 1)
                        {
                            graphform.WindowState = WindowState.Maximized;
                        }
                        
                        graphform.dynoplot.DynoChart.PlotFile(saveform.filename_, true);
                        graphform.OpenPath(foldername);
                        graphform.WindowState = WindowState.Maximized;
                        


                    }
                }


            }
            catch (Exception) { }
        }

        /// <summary>
        /// One DIAGNOSTICMODE instance is created on first use and reused. Each click makes it
        /// visible, brings it forward and maximizes it.
        /// </summary>
        private void Diagnostic_Button_Click(object sender, RoutedEventArgs e)
        {
            if (modediagnostic == null)
                modediagnostic = new DIAGNOSTICMODE(this);
            modediagnostic.Visibility = Visibility.Visible;
            modediagnostic.Show();
            modediagnostic.Activate();
            modediagnostic.WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// The setup window is created and hooked to Modedrag_Closing only once. ShowDialog blocks
        /// until it hides, and Activate runs after that.
        /// </summary>
        private void Sprint_Button_Click(object sender, RoutedEventArgs e)
        {
            if (modedragsetup == null)
            {
                modedragsetup = new DragMode_Setup();
                modedragsetup.Closing += Modedrag_Closing;
            }
            modedragsetup.ShowDialog();
            modedragsetup.Activate();
        }

        /// <summary>
        /// Cancelling the close keeps the instance alive for the next click. SetDragActive applies
        /// the chosen setup before the window hides.
        /// </summary>
        private void Modedrag_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;

            Window win = (Window)sender;
            SetDragActive();
            win.Visibility = Visibility.Hidden;
        }


        /// <summary>
        /// SetAutoRun runs on every activation of the window while isAutoRecord is set, not just
        /// once.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            if (SelreZa.Properties.Settings.Default.isAutoRecord == true)
                SetAutoRun();
        }

        /// <summary>
        /// Lists the current port names in a combo box dialog; F1 also calls this with null event
        /// args. If a handler exists, a command goes out and the code waits 200 ms before the port
        /// changes. An empty choice leaves the connection as it was. Both branches build the same
        /// 8N1 handler at _Baudrate, but the first one closes CompleteSerialClientHandler
        /// beforehand.
        /// </summary>
        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
            string[] ports = SerialPort.GetPortNames();
            System.Windows.Forms.DialogResult result;

            InputBoxComplete.SetLanguage(InputBoxComplete.Language.English);
            result = InputBoxComplete.ShowDialog("Select Serial Port:", "Serial Port Select", InputBoxComplete.Icon.Nothing, InputBoxComplete.Buttons.OkCancel, InputBoxComplete.Type.ComboBox, ports, true, new System.Drawing.Font("Calibri", 10, System.Drawing.FontStyle.Bold));
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                if (serialHandler != null)
                {
                    WriteCombination("5001;0" + "\r\n");
                    Thread.Sleep(200);
                }
                _PORT = InputBoxComplete.ResultValue;
                if (_PORT != string.Empty)
                {
                    if (CompleteSerialClientHandler != null)
                    {
                        CompleteSerialClientHandler.Close(false);
                        ISerialComm _serialComm = new ReliableSerialPort((_PORT), _Baudrate, Parity.None, 8, StopBits.One);

                        SerialHandler = new SerialCommHandler(_serialComm, false);
                        SerialHandler.connectionType = SerialCommHandler.ConnectionType.SERIALCOM;
                        IsUsbCable = true;
                        noneedAuth = false;
                    }
                    else
                    {
                        ISerialComm _serialComm = new ReliableSerialPort((_PORT), _Baudrate, Parity.None, 8, StopBits.One);
                        SerialHandler = new SerialCommHandler(_serialComm, false);
                        SerialHandler.connectionType = SerialCommHandler.ConnectionType.SERIALCOM;
                        IsUsbCable = true;
                        noneedAuth = false;
                    }

                }
            }
        }

        #region Turnon/Turnoff EVOKE
        /// <summary>
        /// Only TurnonButton sets isConnectOk. TurnoffButton leaves that flag to its caller and
        /// keeps Diagnostic enabled.
        /// </summary>
        private void TurnonButton()
        {
            isConnectOk = true;
            Sampling_Button.IsEnabled = true;
            Stop_Button.IsEnabled = true;
            Diagnostic_Button.IsEnabled = true;
        }

        private void TurnoffButton()
        {
            Sampling_Button.IsEnabled = false;
            Stop_Button.IsEnabled = false;
            Diagnostic_Button.IsEnabled = true;
        }
        #endregion

        /// <summary>
        /// Escape hides the info panel and F12 shows the debug text. F1 opens the port picker, F2
        /// and F5 run their button handlers, and F6 or A opens settings. P, B and C run their
        /// actions regardless of modifiers. M opens rpm calibration only while LeftAlt and LeftCtrl
        /// are held, and it calls OnShownRpmRef only when speedprox is above 0.
        /// </summary>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                if (infoGrid.Visibility == Visibility.Visible)
                {
                    infoGrid.Visibility = Visibility.Collapsed;
                }
            }
            else if (e.Key == Key.F12)
            {
                debugText.Visibility = Visibility.Visible;
            }
            else if (e.Key == Key.F1)
            {
                Button_Click_5(this, null);
            }
            else if (e.Key == Key.F2)
            {
                Button_Click_6(this, null);
            }
            else if (e.Key == Key.F5)
            {
                Button_Click_9(this, null);
            }
            else if (e.Key == Key.F6)
            {
                ApplicationSettingShow();
            }
            else if (e.Key == Key.A)
            {
                ApplicationSettingShow();
            }
            else if (e.Key == Key.P)
            {
                PumpButton();
                
            }
            else if (e.Key == Key.B)
            {
                OnAfr1();
            }
            else if (e.Key == Key.C)
            {
                OnAfr2();
            }
            else if (e.Key == Key.M)
            {
                var code = Keyboard.IsKeyDown(Key.LeftAlt) && Keyboard.IsKeyDown(Key.LeftCtrl);
                if(code)
                {
                    RpmCalib = new CalibratedRpm(this);
                    RpmCalib.Show();
                    if (speedprox > 0)
                    {
                        RpmCalib.OnShownRpmRef();
                    }
                }
            }
        }
        #region Leasing Functions


        /// <summary>
        /// Returns at once and reports only through response_ok and response_timeout. The
        /// background task adds the three TLS versions to the existing protocol flags and checks
        /// connectivity with a 5 second limit. If the host is reachable it runs the API request,
        /// and response_ok then means the request returned, not that a status was stored. An
        /// unreachable host throws TimeoutException, and any exception sets response_timeout.
        /// </summary>
        private void RequestActiveTime(bool showDisplay=true)
        {
            leasingModel = true;
            response_ok = false;
            response_timeout = false;
            Task.Run(async () =>
            {
                try
                {
                    ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls |
                                       SecurityProtocolType.Tls11 |
                                       SecurityProtocolType.Tls12;
                    if (await CheckForInternetConnectionAsync(5, "https://leasing.example"))
                    {
                        await requestLeasingActiveApi(uuid, showDisplay);
                        internetdetected = true;
                        response_ok = true;    
                    }
                    else
                    {
                        internetdetected = false;
                        throw new TimeoutException("No Internet Connection after timeout.");
                    }
                    
                }
                catch (TimeoutException)
                {
                    response_timeout = true;
                }
                catch (Exception)
                {
                    response_timeout = true;
                }
                if (showDisplay)
                {
                    updateDebugText("request active time");
                }
            });
        }
        /// <summary>
        /// Built on the UI thread from the shared fields. status_use 0 reads "Not Active" and any
        /// other value reads "Active", and the date is today in yyyy-MM-dd form. Escape hides the
        /// panel again.
        /// </summary>
        private void updateDebugText(string text)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {

                txtStatus.Text = "Internet : " + (internetdetected? "Connected" : "no Internet") + Environment.NewLine +
                    "ID : " + uuid + Environment.NewLine +
                    "Status : " + (status_use == 0 ? "Not Active" : "Active") + Environment.NewLine +
                    "Date Now : " + DateTime.Now.ToString("yyyy-MM-dd") + Environment.NewLine +
                    "Last Pay : " + paytime + Environment.NewLine +
                    "Active Until : " + exptime;
                infoGrid.Visibility= Visibility.Visible;

            }));
        }
        /// <summary>
        /// The isRequesting guard drops a call made while another is running. There are up to three
        /// attempts with a 5 second client timeout each. A 429 waits 2000, then 4000, then 8000 ms
        /// before the next attempt, while other failure codes return at once. An
        /// HttpRequestException retries without waiting. Other exceptions, such as HttpClient's
        /// TaskCanceledException on timeout or a missing JSON key, leave the method.
        /// </summary>
        private async Task requestLeasingActiveApi(string uniqueid, bool showDisplay)
        {

            if (isRequesting) return; // Cegah request duplikat

            isRequesting = true;
            string url = $"https://leasing.example:1180/api/leasing/dyno/{uniqueid}";
            int retryCount = 3;
            int delayMs = 2000; // 2 detik

            for (int attempt = 1; attempt <= retryCount; attempt++)
            {
                try
                {
                    using (HttpClient client = new HttpClient() { Timeout = TimeSpan.FromSeconds(5)})
                    {
                        HttpResponseMessage response = await client.GetAsync(url);

                        if (response.IsSuccessStatusCode)
                        {
                            string jsonResponse = await response.Content.ReadAsStringAsync();
                            JObject json = JObject.Parse(jsonResponse);

                            bool success = json["success"].ToObject<bool>();
                            string message = json["message"].ToString();

                            JObject value = json["value"] as JObject;
                            // The status fields change only when "value" is a JSON object;
                            // otherwise the method returns with them unchanged.
                            if (value != null)
                            {
                                bool paid_status = value["paid_status"].ToObject<bool>();
                                string pay_date = value["pay_date"].ToString();
                                string exp_date = value["exp_date"].ToString();
                                int status = value["status"].ToObject<int>();
                                activeStatus = paid_status;
                                paytime = pay_date;
                                exptime = exp_date;
                                status_use = status;
                                if (showDisplay)
                                {
                                    this.updateDebugText("active");
                                }
                            }

                            return; // Jika berhasil, keluar dari loop
                        }
                        else if ((int)response.StatusCode == 429) // Too Many Requests
                        {
                            await Task.Delay(delayMs);
                            delayMs *= 2; // Exponential Backoff
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                catch (HttpRequestException)
                {
                }
                finally
                {
                    // This runs after every attempt, including the return paths, so the flag is
                    // clear whenever the method exits.
                    isRequesting = false;
                }
            }
        }


        /// <summary>
        /// Uses the same guard, three attempts and 429 backoff as requestLeasingActiveApi, but
        /// relies on HttpClient's default timeout. If "value" is not a JSON array, the foreach
        /// throws and the exception leaves the method.
        /// </summary>
        private async Task requestListLeasingApi()
        {
            if (isRequesting) return; // Cegah request duplikat

            isRequesting = true;
            string url = "https://leasing.example:1180/api/leasing/dyno";
            int retryCount = 3;
            int delayMs = 2000; // 2 detik

            for (int attempt = 1; attempt <= retryCount; attempt++)
            {

                try
                {
                    using (HttpClient client = new HttpClient())
                    {
                        HttpResponseMessage response = await client.GetAsync(url);

                        if (response.IsSuccessStatusCode)
                        {
                            string jsonResponse = await response.Content.ReadAsStringAsync();
                            JObject json = JObject.Parse(jsonResponse);

                            bool success = json["success"].ToObject<bool>();
                            string message = json["message"].ToString();

                            JArray valueArray = json["value"] as JArray;
                            foreach (var item in valueArray)
                            {
                                int id = item["id"].ToObject<int>();
                                string created_at = item["created_at"].ToString();
                                string kode = item["kode"].ToString();
                                string tanggal = item["tanggal"].ToString();
                                int harga = item["harga"].ToObject<int>();
                                string pelunasan = item["pelunasan"]?.ToString();
                            }
                            return; // Jika berhasil, keluar dari loop
                        }
                        else if ((int)response.StatusCode == 429) // Too Many Requests
                        {
                            await Task.Delay(delayMs);
                            delayMs *= 2; // Exponential Backoff
                        }
                        else
                        {
                            return;
                        }
                    }
                }
                catch (HttpRequestException)
                {
                }
                finally
                {
                    isRequesting = false;
                }
            }
        }

        /// <summary>
        /// Returns true only for a success status code. Any exception, including the timeout given
        /// in seconds, returns false.
        /// </summary>
        public async Task<bool> CheckForInternetConnectionAsync(int timeout = 5, string url = "http://www.google.com")
        {
            try
            {
                using (var client = new HttpClient())
                {
                    client.Timeout = TimeSpan.FromSeconds(timeout);
                    var response = await client.GetAsync(url);
                    return response.IsSuccessStatusCode;
                }
            }
            catch
            {
                return false;
            }
        }
        #endregion
        /// <summary>
        /// A new modeless window is created on each call. Making this window its Owner keeps it
        /// above the main window and closes it along with the main window.
        /// </summary>
        public void FixedRatioMenu()
        {
            RatioWindow ratiowindow = new RatioWindow();
            ratiowindow.Owner = this;
            ratiowindow.Show();
        }

        /// <summary>
        /// Stop_Sampling runs synchronously here, including the save dialog. Only after that is any
        /// auto-run timer stopped, disposed and set to null.
        /// </summary>
        private void Button_Click_8(object sender, RoutedEventArgs e)
        {
           
            Sampling_Button.Background = brushoff;
            ToggleBit(status_lampu, start_pos_after);
            isstop = false;
            Stop_Sampling();

            if (Timer_Auto != null)
            {
                Timer_Auto.Stop();
                Timer_Auto.Dispose();
                Timer_Auto = null;
            }

        }
        /// <summary>
        /// Start_Sampling runs first. Any auto-run timer is then stopped, disposed and set to null,
        /// as in the stop handler.
        /// </summary>
        private void Button_Click_7(object sender, RoutedEventArgs e)
        {
            Sampling_Button.Background = brushon;
            ToggleBit(status_lampu, start_pos_after);
            isstart = false;
            Start_Sampling();

            if (Timer_Auto != null)
            {
                Timer_Auto.Stop();
                Timer_Auto.Dispose();
                Timer_Auto = null;
            }
        }

    }
}
