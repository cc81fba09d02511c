/*
 * Turns ASCII lines from the dyno link into semicolon-separated fields, routes each line by its
 * first field, and converts the numbers into live readings, sensor status icons and recorded
 * samples. The receive handler decodes each queued byte list and keeps early "8001" replies for
 * authentication. It then passes the fields to ProcessDataLiveDyno, which sends them on to the
 * live-data, EV, status, setup and calibration handlers. The live-data handlers write shared
 * fields such as speedprox, rpm, afr and the EV values. They derive speed, and in one mode rpm,
 * from the prox period. While startSampling is set, they append each sample to
 * dataAnalysis.RawObserve and to parallel arrays, so a setup packet, which creates dataAnalysis,
 * has to arrive before sampling. A timer tick polls the device with "4003", ends a drag run once
 * its target distance is reached, and requests a lease recheck after a long idle count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Nevron.Chart;
using Nevron.GraphicsCore;
using ChartDyno;

namespace SelreZa
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Sets a fixed visible range on the primary Y axis (power) and on the secondary Y axis
        /// (torque). An axis whose flag is false keeps whatever view it already had, so either axis
        /// can be changed on its own.
        /// </summary>
        private void SetViewAxisY(bool power, bool torque, double minPower, double MaxPower, double minTorque, double maxTorque)
        {
            if (power)
            {
                chart.Axis(StandardAxis.PrimaryY).View = new NRangeAxisView(new NRange1DD(minPower, MaxPower), true, true);
            }
            if (torque)
            {
                chart.Axis(StandardAxis.SecondaryY).View = new NRangeAxisView(new NRange1DD(minTorque, maxTorque), true, true);
            }
        }
        /// <summary>
        /// Holds the queue's lock while draining and clearing it, so any other code that locks the
        /// same queue object waits until the whole batch has been handled.
        /// </summary>
        private void CompleteSerialClientHandler_NewDataReceived(object sender, Queue<List<byte>> e)
        {
            // Any received batch, even one that contains nothing useful, marks the link as ready.
            isWifiReady = true;
            lock (e)
            {
                foreach (var data in e)
                {
                    // Each byte list is one line. Bytes outside the ASCII range decode as '?', and
                    // trailing CR/LF is trimmed off before parsing.
                    var result = Encoding.ASCII.GetString(data.ToArray());
                    var hasil = result.Trim('\r', '\n');
                    // A line containing "8001" is captured only until the first live-data packet
                    // sets noneedAuth. The first such line fills auth_reply_challenge and the
                    // second fills auth_reply_response. Further ones are ignored while both are
                    // non-empty. The line is still split and dispatched below as well.
                    if (hasil.Contains("8001") && !noneedAuth)
                    {
                        if (auth_reply_challenge == string.Empty)
                        {
                            auth_reply_challenge = hasil;
                        }
                        else
                        {
                            if (auth_reply_response == string.Empty)
                            {
                                auth_reply_response = hasil;
                            }
                        }
                    }
                    // Empty fields are removed, so "A;;12;" becomes ["A","12"]. A blank field
                    // therefore shifts every later field down by one index, which changes what
                    // each handler reads at a fixed position.
                    string[] hasilresult = hasil.Split(';').Where(x => !string.IsNullOrEmpty(x)).ToArray();
                    // Lines with no fields are skipped, which guarantees that x[0] exists in
                    // ProcessDataLiveDyno.
                    if (hasilresult.Count() > 0)
                    {
                        ProcessDataLiveDyno(hasilresult);
                    }
                }
                // The queue is cleared only after every item has been dispatched, so each batch is
                // processed exactly once per call.
                e.Clear();
            }


        }
        /// <summary>
        /// Chooses a handler by comparing the header field x[0] with the packet-type constants. A
        /// header that matches no case is silently ignored because there is no default branch.
        /// </summary>
        private void ProcessDataLiveDyno(string[] x)
        {
            switch (x[0])
            {
                case LiveDataDyno:
                    // isSendData is true only while ProcessDataMain runs. During that window
                    // _displayTimer3_Tick skips its "4003" poll, unless leasingModel is set.
                    isSendData = true;
                    // Counts live packets. _displayTimer3_Tick copies this count into
                    // receivedLiveData once per interval and then resets it to zero.
                    receivedLiveDataCounter++;
                    ProcessDataMain(x);
                    isSendData= false;
                    break;
                case LiveEv:
                    ProcessDataMainEv(x);
                    break;
                case LiveDataStatus:
                    ProcessDataStatus(x);
                    break;
                case ParameterSetup:
                    AssignDataParameter(x);
                    break;
                case ParameterSetupLease:
                    AssignDataParameterLease(x);
                    break;
                case LiveDataBartech:
                    ProcessDataBartech(x);
                    break;
                case LiveDataIHS:
                    ProcessDataIHS(x);
                    break;
                case ACK:
                    SwitchBaudrate();
                    break;
                case EV_OK_ACK:
                    // Shows the calibration-OK form on its own thread, then closes calibrate_bar
                    // through its Invoke. The close happens only when InvokeRequired is true. Any
                    // exception, including one thrown because calibrate_bar is null or already
                    // disposed, is swallowed.
                    Thread thread = new Thread(calib_ok_form);
                    thread.Start();
					try
					{ 
						if (calibrate_bar.InvokeRequired)
						{
							calibrate_bar.Invoke(new MethodInvoker(delegate
							{
								calibrate_bar.Close();
							}));
						}
					}
					catch
					{ }
		            break;
                case EV_NG_ACK:
                        // Same sequence as the OK case, but it starts the calibration-NG form
                        // instead.
                        Thread thread2 = new Thread(calib_ng_form);
                         thread2.Start();
					try
					{ 
						if (calibrate_bar.InvokeRequired)
						{
							calibrate_bar.Invoke(new MethodInvoker(delegate
							{
								calibrate_bar.Close();
							}));
						}
					}
					catch
					{ }
		            break;
            }
        }

        private void SwitchBaudrate()
        {
        }

        /// <summary>
        /// Reads the setup packet: x[1] is the device name, x[2] the version text, x[3] the
        /// parameter string and the optional x[4] the uuid. Versi_Dyno is the second dotted number
        /// after the first space, so "FW 2.15.3" yields toStrings[1] = "2.15.3", arr[1] = "15" and
        /// Versi_Dyno = 15. A version with no space, no dot or a non-numeric part throws. That
        /// exception is swallowed, which leaves the earlier fields assigned but skips creating
        /// dataAnalysis and advancing the auth state.
        /// </summary>
        private  void AssignDataParameter(string[] x)
        {
            try
            {
                NamaDevice = x[1];
                versi = x[2];
                string[] toStrings = versi.Split(' ');
                string[] arr = toStrings[1].Split('.');
                Versi_Dyno = int.Parse(arr[1]);
                dataparameter = x[3];
                if (x.Length > 4)
                {
                    uuid = x[4];
                }
                EncryptDecrypt();
                // Clearing isConnectOk stops the periodic "4003" poll in _displayTimer3_Tick while
                // it stays false.
                isConnectOk = false;
                // Only the first setup packet received in the new_connection state shows the
                // progress popup (unless ignore_popup is set) and moves to Start_Request. Repeated
                // setup packets in any other state do not restart authentication.
                if (statusAuth == AuthenticationStatus.new_connection)
                {                
                    if(!ignore_popup)
                    CallProgressbar();
                    statusAuth = AuthenticationStatus.Start_Request;
                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// Parses exactly like AssignDataParameter and differs only in moving to
        /// Start_Request_Lease. Any change to the packet layout has to be made in both methods.
        /// </summary>
        private void AssignDataParameterLease(string[] x)
        {
            try
            {
                NamaDevice = x[1];
                versi = x[2];
                string[] toStrings = versi.Split(' ');
                string[] arr = toStrings[1].Split('.');
                Versi_Dyno = int.Parse(arr[1]);
                dataparameter = x[3];
                if (x.Length > 4)
                {
                    uuid = x[4];
                }
                EncryptDecrypt();
                isConnectOk = false;
                if (statusAuth == AuthenticationStatus.new_connection)
                {
                    if (!ignore_popup)
                        CallProgressbar();
                    statusAuth = AuthenticationStatus.Start_Request_Lease;
                }
            }
            catch
            {

            }

        }
        /// <summary>
        /// Builds a fresh DataAnalysis from the device parameter string and motorParam, replacing
        /// the previous instance and with it any samples held in its RawObserve. DataMasuk then
        /// marks that device data has been received.
        /// </summary>
        private void EncryptDecrypt()
        {
            dataAnalysis = new ChartDyno.DataAnalysis(true, this.dataparameter, this.motorParam);
            DataMasuk = true;
        }
        /// <summary>
        /// Untuk mengambil data berupa: 
        /// -status stopwatch sensor remote (caliper on/off)
        /// -status prox speed sensor 1 dan 2 (on/off)
        /// -status li-po battery 
        /// -battery voltage 
        ///  Ini digunakan untuk memonitor kondisi sensor saat proses scan berlangsung
        /// </summary>
        /// <param name="x"></param>
        private void ProcessDataStatus(string[] x)
        {
            // Count_Ping is reset before parsing, so even a malformed status packet counts as a
            // reply from the device.
            Count_Ping = 0;
            try
            {
                // Both branches read the same indexes: field 0 scaled down by 100, and the status
                // flags at 3, 4 and 9–13, plus field 18. Only packets with at least 20 fields
                // carry field 19. Shorter packets force dynoevstatus to 0, which also switches the
                // rpm calculation in the live-data handlers back to the speed-derived path.
                if (x.Length < 20)
                {
                    battery_voltage = Helper.TryGetFloat(x, 0, 0) / 100;
                    acpowerstatus = Helper.TryGetInt(x, 3, 0);
                    batterystatus = Helper.TryGetInt(x, 4, 0);
                    rpmstatus = Helper.TryGetInt(x, 9, 0);
                    speedstatus = Helper.TryGetInt(x, 10, 0);
                    remotestatus = Helper.TryGetInt(x, 11, 0);
                    afr1status = Helper.TryGetInt(x, 12, 0);
                    afr2status = Helper.TryGetInt(x, 13, 0);
                    filterrpm = Helper.TryGetInt(x, 18, 0);
                    dynoevstatus = 0;
                }
                else
                {
                    battery_voltage = Helper.TryGetFloat(x, 0, 0) / 100;
                    acpowerstatus = Helper.TryGetInt(x, 3, 0);
                    batterystatus = Helper.TryGetInt(x, 4, 0);
                    rpmstatus = Helper.TryGetInt(x, 9, 0);
                    speedstatus = Helper.TryGetInt(x, 10, 0);
                    remotestatus = Helper.TryGetInt(x, 11, 0);
                    afr1status = Helper.TryGetInt(x, 12, 0);
                    afr2status = Helper.TryGetInt(x, 13, 0);
                    filterrpm = Helper.TryGetInt(x, 18, 0);
                    dynoevstatus = Helper.TryGetInt(x, 19, 0);
                }
                // Icon updates are skipped entirely while drag mode is active.
                if (!dragmodestatus)
                {
                    ActionStatus();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The text is sent only when SerialHandler exists. Otherwise it is dropped without any
        /// error.
        /// </summary>
        public void StartDiagnostic(string text)
        {
            if (SerialHandler != null)
            {
                WriteCombination(text);
            }
            return;
        }

        /// <summary>
        /// Same guard as StartDiagnostic: with no SerialHandler the profile text is not sent.
        /// </summary>
        public void SendProfileVoltrex(string text)
        {
            if (SerialHandler != null)
            {
                WriteCombination(text);
            }
            return;
        }

        /// <summary>
        /// Each indicator is a pair of images. A status of 1 shows the "on" image and hides the
        /// "off" one, and 0 does the reverse. Any other value leaves the pair as it was.
        /// Dispatcher.Invoke runs each change synchronously on the window's thread, so the calling
        /// thread waits for every update to finish.
        /// </summary>
        private void ActionStatus()
        {
            if (acpowerstatus == 1)
            {
                LabelBat.Visible = false;
                AngkaDigitalBatt.Visible = false;

                Dispatcher.Invoke(new MethodInvoker(delegate
                {
                    picbat.Visibility = System.Windows.Visibility.Hidden;
                    piac.Visibility = System.Windows.Visibility.Visible;
                }));

            }
            else if (acpowerstatus == 0)
            {
                AngkaDigitalBatt.Visible = true;
                // The battery readout is shown and refreshed only when the AC-power flag is 0.
                // When the flag is 1 it is hidden and the AC icon replaces the battery icon.
                AngkaDigitalBatt.Value = battery_voltage;
                Dispatcher.Invoke(new MethodInvoker(delegate
                {
                    piac.Visibility = System.Windows.Visibility.Hidden;
                    picbat.Visibility = System.Windows.Visibility.Visible;
                }));
            }
            if (rpmstatus == 1)
            {
                Dispatcher.Invoke(new MethodInvoker(delegate
                {
                    picrpmoff.Visibility = System.Windows.Visibility.Hidden;
                    picrpmon.Visibility = System.Windows.Visibility.Visible;
                }));
            }
            else if (rpmstatus == 0)
            {
                Dispatcher.Invoke(new MethodInvoker(delegate
                {
                    picrpmon.Visibility = System.Windows.Visibility.Hidden;
                    picrpmoff.Visibility = System.Windows.Visibility.Visible;
                }));
            }
            if (speedstatus == 1)
            {
                Dispatcher.Invoke(new MethodInvoker(delegate
                {
                    picspdoff.Visibility = System.Windows.Visibility.Hidden;
                    picspdon.Visibility = System.Windows.Visibility.Visible;
                }));
            }
            else if (speedstatus == 0)
            {
                Dispatcher.Invoke(new MethodInvoker(delegate
                {
                    picspdon.Visibility = System.Windows.Visibility.Hidden;
                    picspdoff.Visibility = System.Windows.Visibility.Visible;
                }));
            }
            if (remotestatus == 1)
            {
                Dispatcher.Invoke(new MethodInvoker(delegate
                {
                    picremoteoff.Visibility = System.Windows.Visibility.Hidden;
                    picremoteon.Visibility = System.Windows.Visibility.Visible;
                }));
            }
            else if (remotestatus == 0)
            {
                Dispatcher.Invoke(new MethodInvoker(delegate
                {
                    picremoteon.Visibility = System.Windows.Visibility.Hidden;
                    picremoteoff.Visibility = System.Windows.Visibility.Visible;
                }));
            }
            if (afr1status == 1)
            {
                Dispatcher.Invoke(new MethodInvoker(delegate
                {
                    picafroff.Visibility = System.Windows.Visibility.Hidden;
                    picafron.Visibility = System.Windows.Visibility.Visible;
                }));
            }
            else if (afr1status == 0)
            {
                Dispatcher.Invoke(new MethodInvoker(delegate
                {
                    picafron.Visibility = System.Windows.Visibility.Hidden;
                    picafroff.Visibility = System.Windows.Visibility.Visible;
                }));
            }
            if (afr2status == 1)
            {
                Dispatcher.Invoke(new MethodInvoker(delegate
                {
                    picafr2off.Visibility = System.Windows.Visibility.Hidden;
                    picafr2on.Visibility = System.Windows.Visibility.Visible;
                }));
            }
            else if (afr2status == 0)
            {
                Dispatcher.Invoke(new MethodInvoker(delegate
                {
                    picafr2on.Visibility = System.Windows.Visibility.Hidden;
                    picafr2off.Visibility = System.Windows.Visibility.Visible;
                }));
            }
            if (dynoevstatus == 1)
            {
                Dispatcher.Invoke(new MethodInvoker(delegate
                {
                    picevoff.Visibility = System.Windows.Visibility.Hidden;
                    picevon.Visibility = System.Windows.Visibility.Visible;
                }));
            }
            else if (dynoevstatus == 0)
            {
                Dispatcher.Invoke(new MethodInvoker(delegate
                {
                    picevon.Visibility = System.Windows.Visibility.Hidden;
                    picevoff.Visibility = System.Windows.Visibility.Visible;
                }));
            }
        }
        private void ProcessDataBartech(string[] x)
        {
            
        }
        private void ProcessDataIHS(string[] x)
        {
            int param1 = 0;
            int param2 = 0;
            for (int i = 0; i < x.Length; i++)
            {
                switch (i)
                {
                    case 1:
                        int.TryParse(x[i], out param1);
                        break;
                    case 100:
                        int.TryParse(x[i], out param2);
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Accepts a new period only when none is stored yet, or when it differs from the stored
        /// one by at most 75%. With speedprox = 1000, a value of 1700 is accepted (0.7) but 1800 is
        /// rejected (0.8). A reading of 0 gives a ratio of exactly 1, so once a period is set it
        /// can never drop to zero through this method.
        /// </summary>
        private void UpdateSpeed(double speedData)
        {
            if (speedprox == 0 || Math.Abs(speedData - speedprox) / speedprox <= 0.75)
            {
                speedprox = speedData;
            }
        }
        /// <summary>
        /// Uses the same field layout and calculations as ProcessDataMain, folded into a single
        /// sampling condition. Unlike ProcessDataMain, it does not set noneedAuth.
        /// </summary>
        private void ProcessDataMainOptimized(string[] x)
        {
            // ElementAtOrDefault returns null past the end of the array, and TryParse(null) fails,
            // so both missing and non-numeric fields read as 0.
            int GetInt(int index) => int.TryParse(x.ElementAtOrDefault(index), out int result) ? result : 0;

            int speedData = GetInt(1);
            int rpmData = GetInt(2);
            int afr1Data = GetInt(3);
            int afr2Data = GetInt(4);
            int status_lampu_data = GetInt(5);
            int time_sampling_hardware_data = GetInt(6);
            int volBattry = GetInt(7);
            int resultBatVoltrex = GetInt(8);
            int profileVoltrex = GetInt(9);
            int fuelPump = GetInt(10);
            int rpmVoltrex = GetInt(11);
            int oilPump = GetInt(12);
            int irVoltrex = GetInt(14);
            int ccaVoltrex = GetInt(15);
            int EVvoltage_data = GetInt(16);
            int EVdccurrent_data = GetInt(17);
            int EVfrequency_data = GetInt(18);
            int EVaccurrent_data = GetInt(19);
            int EVvoltage_limit_data = GetInt(20);
            int EVdccurrent_limit_data = GetInt(21);
            int EVfrequency_limit_data = GetInt(22);
            int EVaccurrent_limit_data = GetInt(23);

            
            speedprox = speedData;
            // AFR fields carry hundredths, so "1470" becomes 14.70.
            afr = afr1Data / 100.0;
            afr2 = afr2Data / 100.0;
            status_lampu = status_lampu_data;
            time_sampling_hardware = time_sampling_hardware_data;
            BatteryVoltageVoltrex = volBattry;
            ProfileVoltrex = profileVoltrex;
            CCAVoltrex = ccaVoltrex;
            iRVoltrex = irVoltrex;
            ResultBatVoltrex = resultBatVoltrex;
            RpmVoltrex = rpmVoltrex;
            FuelPump = fuelPump;
            OilPump = oilPump;
            EVvoltage = EVvoltage_data;
            EVdccurrent = EVdccurrent_data;
            EVfrequency = EVfrequency_data;
            EVaccurrent = EVaccurrent_data;
            EVvoltage_limit = EVvoltage_limit_data;
            EVdccurrent_limit = EVdccurrent_limit_data;
            EVfrequency_limit = EVfrequency_limit_data;
            EVaccurrent_limit = EVaccurrent_limit_data;

            // With comboboxRpm 1, rpm is the device value times ParameterRpm. With comboboxRpm 0
            // and the EV flag set, the device is sent "4016" and rpm is left unchanged here. With
            // comboboxRpm 0 otherwise, rpm is derived from the speed period below.
            if (Properties.Settings.Default.comboboxRpm == 1)
            {
                rpm = rpmData * Properties.Settings.Default.ParameterRpm;
            }
            else if ((Properties.Settings.Default.comboboxRpm == 0) && (dynoevstatus == 1))
            {
                WriteCombination("4016\r\n");
            }

            // speedprox is a period, so a larger count means a lower speed. Doubling speedprox
            // halves both kecepatanlinearbenar and timerspeed.
            if (speedprox > 0)
            {
                kecepatanlinearbenar = pembagi_prescaler_2 / konstantabaut / speedprox;
                timerspeed = keliling * kecepatanlinearbenar * 3.6;
                if (dynoevstatus == 0 && (Properties.Settings.Default.comboboxRpm == 0))
                {
                    rpm = kecepatanlinearbenar * convertToRPM * Properties.Settings.Default.KoefRpm;
                }
            }
            else
            {
                // A zero period gives zero speed and avoids the division. rpm keeps its previous
                // value.
                timerspeed = 0;
            }

            // && binds tighter than ||. A sample is therefore recorded while sampling when either
            // comboboxRpm is not 0 and the speed is at least 2, or comboboxRpm is 0 with rpm above
            // 96 and a period between 1 and 14999.
            if ((startSampling) && ((Properties.Settings.Default.comboboxRpm != 0) && timerspeed >= 2 || (Properties.Settings.Default.comboboxRpm == 0) && (rpm > 96 && speedprox > 0 && speedprox < 15000)))
            {
                // The stopwatch starts with the first recorded sample and is never reset here.
                if (!_timerStopwatch.IsRunning)
                {
                    _timerStopwatch.Start();
                }

                // Every sample goes into RawObserve and into each parallel array once. The arrays
                // stay index-aligned only as long as every array is appended together.
                var data = new ChartDyno.DataAnalysis.RawFileData()
                {
                    Prox = (int)speedprox,
                    Rpm = (int)rpm,
                    Afr1 = (float)afr,
                    Afr2 = (float)afr2,
                    Time = time_sampling_hardware,
                    EVvoltage = (float)EVvoltage,
                    EVdccurrent = (float)EVdccurrent,
                    EVfrequency = (float)EVfrequency,
                    EVaccurrent = (float)EVaccurrent
                };
                dataAnalysis.RawObserve.Add(data);

                rpm_array.Add(rpm);
                afr_1_array.Add(afr);
                afr_2_array.Add(afr2);
                prox_array.Add(speedprox);
                bar_array.Add(FuelPump);
                volt_array.Add(BatteryVoltageVoltrex);
				time_sampling_hardware_array.Add((double)time_sampling_hardware);
                EVvoltage_array.Add(EVvoltage);
                EVdccurrent_array.Add(EVdccurrent);
                EVfrequency_array.Add(EVfrequency);
                EVaccurrent_array.Add(EVaccurrent);
            }
            // The diagnostic view receives values on every packet, whether or not sampling is
            // active.
            modediagnostic?.SetValueDiagnostic(rpm, timerspeed, BatteryVoltageVoltrex, OilPump, FuelPump, CCAVoltrex, iRVoltrex, ProfileVoltrex, ResultBatVoltrex);
        }
        /// <summary>
        /// Handles the main live-data layout of up to 23 numeric fields after the header. Missing
        /// or non-numeric fields stay 0, and any fields beyond 23 are ignored. noneedAuth is set
        /// first, so later "8001" lines are no longer stored as authentication replies.
        /// </summary>
        private void ProcessDataMain(string[] x)
        {
            noneedAuth = true;
            int param1 = 0;
            int param2 = 0;
            int param3 = 0;
            int param4 = 0;
            int param5 = 0;
            int param6 = 0;
            int param7 = 0;
            int param8 = 0;
            int param9 = 0;
            int param10 = 0;
            int param11 = 0;
            int param12 = 0;
            int param13 = 0;
            int param14 = 0;
            int param15 = 0;
            int param16 = 0;
            int param17 = 0;
            int param18 = 0;
            int param19 = 0;
            int param20 = 0;
            int param21 = 0;
            int param22 = 0;
            int param23 = 0;
            // Parsing index by index means a short packet leaves its absent fields at 0 instead of
            // throwing.
            for (int i = 0; i < x.Length; i++)
            {
                switch (i)
                {
                    case 1:
                        int.TryParse(x[i], out param1);
                        break;
                    case 2:
                        int.TryParse(x[i], out param2);
                        break;
                    case 3:
                        int.TryParse(x[i], out param3);
                        break;
                    case 4:
                        int.TryParse(x[i], out param4);
                        break;
                    case 5:
                        int.TryParse(x[i], out param5);
                        break;
                    case 6:
                        int.TryParse(x[i], out param6);
                        break;
                    case 7:
                        int.TryParse(x[i], out param7);
                        break;
                    case 8:
                        int.TryParse(x[i], out param8);
                        break;
                    case 9:
                        int.TryParse(x[i], out param9);
                        break;
                    case 10:
                        int.TryParse(x[i], out param10);
                        break;
                    case 11:
                        int.TryParse(x[i], out param11);
                        break;
                    case 12:
                        int.TryParse(x[i], out param12);
                        break;
                    case 13:
                        int.TryParse(x[i], out param13);
                        break;
                    case 14:
                        int.TryParse(x[i], out param14);
                        break;
                    case 15:
                        int.TryParse(x[i], out param15);
                        break;
                    case 16:
                        int.TryParse(x[i], out param16);
                        break;
                    case 17:
                        int.TryParse(x[i], out param17);
                        break;
                    case 18:
                        int.TryParse(x[i], out param18);
                        break;
                    case 19:
                        int.TryParse(x[i], out param19);
                        break;
                    case 20:
                        int.TryParse(x[i], out param20);
                        break;
                    case 21:
                        int.TryParse(x[i], out param21);
                        break;
                    case 22:
                        int.TryParse(x[i], out param22);
                        break;
                    case 23:
                        int.TryParse(x[i], out param23);
                        break;
                    default:
                        break;
                }
            }
            // Field 1 is taken as the raw prox period without the jump filter in UpdateSpeed.
            speedprox = param1;
            if (Properties.Settings.Default.comboboxRpm == 1)
            {
                rpm = param2 * Properties.Settings.Default.ParameterRpm;
            }
            else if ((Properties.Settings.Default.comboboxRpm == 0) && (dynoevstatus == 1))
            {
                WriteCombination("4016\r\n");
            }
            // Fields 3 and 4 are AFR in hundredths. Field 5 is the lamp status and field 6 is the
            // hardware sample time.
            afr = param3 / 100.0;
            afr2 = param4 / 100.0;
            status_lampu = param5;
            time_sampling_hardware = param6;
            // EV fields: 16 is voltage, 17 DC current, 18 frequency, 19 AC current, and 20–23 are
            // their limits in the same order.
            EVvoltage = param16;
            EVvoltage_limit = param20;
            EVdccurrent = param17;
            EVdccurrent_limit = param21;
            EVaccurrent = param19;
            EVaccurrent_limit = param23;
            EVfrequency = param18;
            EVfrequency_limit = param22;
            // Fields 7–12, 14 and 15 fill the battery-tester and pump values that go to the
            // diagnostic view and to bar_array and volt_array.
            BatteryVoltageVoltrex = param7;
            ProfileVoltrex = param9;
            CCAVoltrex = param15;
            iRVoltrex = param14;
            ResultBatVoltrex = param8;
            RpmVoltrex = param11;
            FuelPump = param10;
            OilPump = param12;

            // This speed and rpm derivation matches ProcessDataMainOptimized and
            // ProcessDataMainEv. Keep all three in step if the constants or the formula change.
            if (speedprox > 0)
            {
                kecepatanlinearbenar = pembagi_prescaler_2 / konstantabaut / speedprox;
                timerspeed = keliling * kecepatanlinearbenar * 3.6;
                if (dynoevstatus == 0 && (Properties.Settings.Default.comboboxRpm == 0))
                {
                    rpm = kecepatanlinearbenar * convertToRPM * Properties.Settings.Default.KoefRpm;
                }

            }
            else
            {
                timerspeed = 0;
            }

            // This block handles comboboxRpm other than 0. The block below handles comboboxRpm
            // equal to 0, so a packet is recorded at most once.
            if ((startSampling) && ((Properties.Settings.Default.comboboxRpm != 0) && timerspeed >= 2))
            {
                if (!_timerStopwatch.IsRunning)
                {
                    _timerStopwatch.Start();
                }

                var data = new ChartDyno.DataAnalysis.RawFileData()
                {
                    Prox = (int)speedprox,
                    Rpm = (int)rpm,
                    Afr1 = (float)afr,
                    Afr2 = (float)afr2,
                    Time = time_sampling_hardware,
							EVvoltage = (float)EVvoltage,
							EVdccurrent = (float)EVdccurrent,
							EVfrequency = (float)EVfrequency,
							EVaccurrent = (float)EVaccurrent
                };
                dataAnalysis.RawObserve.Add(data);

                rpm_array.Add(rpm);
                afr_1_array.Add(afr);
                prox_array.Add(speedprox);
                bar_array.Add(FuelPump);
                volt_array.Add(BatteryVoltageVoltrex);
                afr_2_array.Add(afr2);
                time_sampling_hardware_array.Add((double)time_sampling_hardware);
					EVvoltage_array.Add(EVvoltage);
					EVdccurrent_array.Add(EVdccurrent);
					EVfrequency_array.Add(EVfrequency);
					EVaccurrent_array.Add(EVaccurrent);
				}

			// In the speed-derived mode, rpm is not updated by this packet when dynoevstatus is 1,
			// so the test and the sample both use the last rpm value.
			if ((startSampling) && ((Properties.Settings.Default.comboboxRpm == 0)))
			{
				// Exceptions here are swallowed. For example, if no setup packet has created
				// dataAnalysis yet, adding the sample fails and that packet's sample is dropped.
				try
				{
                    if ((rpm > 96 && speedprox > 0 && speedprox < 15000))
                    {
                        if (!_timerStopwatch.IsRunning)
                        {
                            _timerStopwatch.Start();
                        }

                        var data = new ChartDyno.DataAnalysis.RawFileData()
                        {
                            Prox = (int)speedprox,
                            Rpm = (int)rpm,
                            Afr1 = (float)afr,
                            Afr2 = (float)afr2,
                            EVvoltage = (float)EVvoltage,
                            EVdccurrent = (float)EVdccurrent,
                            EVfrequency = (float)EVfrequency,
                            EVaccurrent = (float)EVaccurrent,
                            Time = time_sampling_hardware
                        };
                        dataAnalysis.RawObserve.Add(data);

                        rpm_array.Add(rpm);
                        afr_1_array.Add(afr);
                        prox_array.Add(speedprox);
                        bar_array.Add(FuelPump);
                        volt_array.Add(BatteryVoltageVoltrex);
                        afr_2_array.Add(afr2);
                        EVvoltage_array.Add(EVvoltage);
                        EVdccurrent_array.Add(EVdccurrent);
                        EVfrequency_array.Add(EVfrequency);
                        EVaccurrent_array.Add(EVaccurrent);
                        time_sampling_hardware_array.Add((double)time_sampling_hardware);

                    }
				}
				catch
				{

				}
				
			}
			// The diagnostic view is updated on every packet, whether or not sampling is on.
			if (modediagnostic != null)
			{
				modediagnostic.SetValueDiagnostic(rpm, timerspeed, BatteryVoltageVoltrex, OilPump, FuelPump, CCAVoltrex, iRVoltrex, ProfileVoltrex, ResultBatVoltrex);
			}
			
        }
        /// <summary>
        /// Handles the EV packet layout of up to 15 fields: 1 is the prox period, 3–4 AFR, 5 lamp,
        /// 6 sample time, 7 voltage, 8 DC current, 9 frequency, 10 AC current, and 11–14 their
        /// limits. It does not touch the battery-tester or pump values.
        /// </summary>
        private void ProcessDataMainEv(string[] x)
        {
            noneedAuth = true;
            int param1 = 0;
            int param2 = 0;
            int param3 = 0;
            int param4 = 0;
            int param5 = 0;
            int param6 = 0;
            int param7 = 0;
            int param8 = 0;
            int param9 = 0;
            int param10 = 0;
            int param11 = 0;
            int param12 = 0;
            int param13 = 0;
            int param14 = 0;
            int param15 = 0;
            for (int i = 0; i < x.Length; i++)
            {
                switch (i)
                {
                    case 1:
                        int.TryParse(x[i], out param1);
                        break;
                    case 2:
                        int.TryParse(x[i], out param2);
                        break;
                    case 3:
                        int.TryParse(x[i], out param3);
                        break;
                    case 4:
                        int.TryParse(x[i], out param4);
                        break;
                    case 5:
                        int.TryParse(x[i], out param5);
                        break;
                    case 6:
                        int.TryParse(x[i], out param6);
                        break;
                    case 7:
                        int.TryParse(x[i], out param7);
                        break;
                    case 8:
                        int.TryParse(x[i], out param8);
                        break;
                    case 9:
                        int.TryParse(x[i], out param9);
                        break;
                    case 10:
                        int.TryParse(x[i], out param10);
                        break;
                    case 11:
                        int.TryParse(x[i], out param11);
                        break;
                    case 12:
                        int.TryParse(x[i], out param12);
                        break;
                    case 13:
                        int.TryParse(x[i], out param13);
                        break;
                    case 14:
                        int.TryParse(x[i], out param14);
                        break;
                    case 15:
                        int.TryParse(x[i], out param15);
                        break;
                    default:
                        break;
                }
            }
            speedprox = param1;
            // rpm comes from the electrical frequency and the configured pole count. For example,
            // 50 with 4 poles gives 50*60/(4/2) = 1500.
            rpm = param9*60 / (Properties.Settings.Default.EvPoleCount / 2);
            afr = param3 / 100.0;
            afr2 = param4 / 100.0;
            status_lampu = param5;
            time_sampling_hardware = param6;
            EVvoltage = param7;
            EVvoltage_limit = param11;
            EVdccurrent = param8;
            EVdccurrent_limit = param12;
            EVaccurrent = param10;
            EVaccurrent_limit = param14;
            EVfrequency = param9;
            EVfrequency_limit = param13;

            if (speedprox > 0)
            {
                // kecepatan_linear is computed only in this handler, from the same period but with
                // the other prescaler and constant.
                kecepatan_linear = speedprox / pembagi_prescaler / konstantabaut2;
                kecepatanlinearbenar = pembagi_prescaler_2 / konstantabaut / speedprox;
                timerspeed = keliling * kecepatanlinearbenar * 3.6;
                // When the EV status flag is 0, the speed-derived rpm replaces the frequency-based
                // value computed above.
                if (dynoevstatus == 0)
                {
                    rpm = kecepatanlinearbenar * convertToRPM * Properties.Settings.Default.KoefRpm;
                }
            }
            else
            {
                timerspeed = 0;
            }

            // Unlike ProcessDataMain, this check ignores comboboxRpm and does not require
            // speedprox > 0. A zero period with rpm above 96 is still recorded.
            if ((startSampling) && (rpm > 96 && speedprox < 15000))
            {
                if (!_timerStopwatch.IsRunning)
                {
                    _timerStopwatch.Start();
                }


                var data = new ChartDyno.DataAnalysis.RawFileData()
                {
                    Prox = (int)speedprox,
                    Rpm = (int)rpm,
                    Afr1 = (float)afr,
                    Afr2 = (float)afr2,
                    EVvoltage = (float)EVvoltage,
                    EVdccurrent = (float)EVdccurrent,
                    EVfrequency = (float)EVfrequency,
                    EVaccurrent = (float)EVaccurrent,
                    Time = time_sampling_hardware
                };
                dataAnalysis.RawObserve.Add(data);

                rpm_array.Add(rpm);
                afr_1_array.Add(afr);
                prox_array.Add(speedprox);
                // FuelPump and BatteryVoltageVoltrex are not updated by EV packets, so these
                // arrays repeat the last values set by a main live-data packet.
                bar_array.Add(FuelPump);
                volt_array.Add(BatteryVoltageVoltrex);
                afr_2_array.Add(afr2);
                EVvoltage_array.Add(EVvoltage);
                EVdccurrent_array.Add(EVdccurrent);
                EVfrequency_array.Add(EVfrequency);
                EVaccurrent_array.Add(EVaccurrent);
                time_sampling_hardware_array.Add((double)time_sampling_hardware);
			}
			if (modediagnostic != null)
			{
				modediagnostic.SetValueDiagnostic(rpm, timerspeed, BatteryVoltageVoltrex, OilPump, FuelPump, CCAVoltrex, iRVoltrex, ProfileVoltrex, ResultBatVoltrex);
			}
		}
        /// <summary>
        /// Blocks the calling thread for half a second, then ends the drag run.
        /// </summary>
        public void StopDrag()
        {
            Thread.Sleep(500);
            // Clearing Start_Drag stops _displayTimer3_Tick from calling StopDrag again on later
            // ticks.
            isstop = false;
            Start_Drag = false;
            // The drag window's own finish check stops too, so the run ends once.
            dragwindow?.Stop_Drag();
            // Resets the distance display before the lamp bit is toggled and sampling is stopped.
            jarakTextbox.Text = "0";
            ToggleBit(status_lampu, start_pos_after);
            Stop_Sampling();

        }

        /// <summary>
        /// The poll, drag and countdown work runs on every second tick, when oneSec2 reaches 2 and
        /// is reset.
        /// </summary>
        void _displayTimer3_Tick(object sender, EventArgs e)
        {
            oneSec2 += 1;
            if (oneSec2 >= 2)
            {
                if (isConnectOk)
                {
                    // The "4003" poll is sent only while connected, and only if leasingModel is
                    // set or no live packet is being processed. The debug text shows the
                    // milliseconds since the previous poll and the live-packet count from the last
                    // interval.
                    if((leasingModel || !isSendData))
                    {
                        var time = _writeCombinationStopwatch.ElapsedMilliseconds;
                        _writeCombinationStopwatch.Restart();
                        WriteCombination("4003\r\n");
						debugText.Text = $"{time} {receivedLiveData}";
					}
                    // Latches the number of live packets received since the previous interval,
                    // then restarts the count.
                    receivedLiveData = receivedLiveDataCounter;
                    receivedLiveDataCounter = 0;
                }
                if(Start_Drag == true )
                {
                    // The run ends as soon as the distance reaches or passes DragTarget.
                    if(jarak >= DragTarget)
                    {
                        StopDrag();
                    }
                }
                if (hitungmundurdrag_state)
                {
                    CountDownDrag();
                }
                oneSec2 = 0;
            }

            // Idle counting runs only while not sampling. oneHrCnt grows by one every two ticks.
            // At 3600 in leasing mode, a connected device gets a lease recheck. Outside leasing
            // mode the counter is never reset and simply keeps growing.
            if(startSampling == false)
            {
                oneSec += 1;
                if (oneSec >= 2)
                {
                    oneHrCnt += 1;
                    if (oneHrCnt >= 3600)
                    {
                        if (leasingModel)
                        {
                            if (isConnectOk)
                            {
                                statusAuth = AuthenticationStatus.Start_Request_Lease_Recheck;
                                updateDebugText("request active time");
                            }
                            // The counter resets even when not connected, so the next recheck
                            // comes only after another full 3600 counts.
                            oneHrCnt = 0;
                        }
                    }
                    oneSec = 0;
                }
            }


        }
        /// <summary>
        /// Sets isconnectwifi on every tick of this timer.
        /// </summary>
        void _displayTimer4_Tick(object sender, EventArgs e)
        {
            isconnectwifi = true;
        }
        public void UpdateSignalStrength(string signal)
        {
        }
        /// <summary>
        /// Timer handler that recomputes rpm from the last prox period, but only in the
        /// speed-derived mode and when the EV flag is not 1. RpmCalib receives the linear value, or
        /// 0 when that value is below 1. Exceptions are swallowed, and State_Remote runs afterwards
        /// in every case.
        /// </summary>
        void UpdateRpm(object sender, EventArgs eventArgs)
        {
            try
            {
                if (Properties.Settings.Default.comboboxRpm == 0)
                {
                    // A zero period skips the division and reuses the previous
                    // kecepatanlinearbenar.
                    if (speedprox != 0)
                    {
                        kecepatanlinearbenar = pembagi_prescaler_2 / konstantabaut / speedprox;
                    }

                    if (RpmCalib != null && dynoevstatus != 1)
                    {
                        // An infinite KoefRpm skips the update, so rpm keeps its previous value.
                        if (Properties.Settings.Default.KoefRpm != Double.PositiveInfinity && Properties.Settings.Default.KoefRpm != Double.NegativeInfinity)
                        {
                            rpm = kecepatanlinearbenar * convertToRPM * Properties.Settings.Default.KoefRpm;
                            if (kecepatanlinearbenar < 1)
                            {
                                RpmCalib.SetRpm(0);
                            }
                            else
                            {
                                RpmCalib.SetRpm(kecepatanlinearbenar);
                            }
                            // A period below 10 forces rpm to 0 after it is computed, although
                            // RpmCalib has already been given the linear value.
                            if (speedprox < 10)
                            {
                                rpm = 0;
                            }
                        }
                    }
                }
                }
            catch
            {
            }
            State_Remote();
        }
        /// <summary>
        /// Recomputes rpm with no mode, EV-flag or KoefRpm checks, reusing the stored
        /// kecepatanlinearbenar.
        /// </summary>
        void UpdateRpm2(object sender, EventArgs eventArgs)
        {
            rpm = kecepatanlinearbenar * convertToRPM * Properties.Settings.Default.KoefRpm;
        }
        public void StartFixTimer()
        {
            Rpm_Timer.Start();
        }

        public void StartFixRpm()
        {
        }
    }
}
