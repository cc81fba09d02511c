using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;

namespace SelreZa
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The connection's timings: "4002" is asked again every second, the parameter record and
        /// the 8001 replies are each waited for five seconds, and a box whose status records stop
        /// for five seconds counts as lost.
        /// </summary>
        private const int ParameterRequestMs = 1000;
        private const int ConnectTimeoutMs = 5000;
        private const int PingLostMs = 5000;

        private readonly Stopwatch authWatch = new Stopwatch();
        private AuthenticationStatus authStateSeen = AuthenticationStatus.standby;
        private int parameterRequests = 0;
        private string authChallenge = string.Empty;
        private ProgressDialog connectProgress;

        /// <summary>
        /// authTimer's Tick. It walks statusAuth from a new connection through the parameter
        /// record (AssignDataParameter/AssignDataParameterLease move it on), the 8001 challenge
        /// and, for a leased box, the leasing server, to one of the Connection* outcomes, and back
        /// to standby. The state is moved on before a command is written or a box is shown: the
        /// simulated board answers inside the write, and this timer keeps ticking while a message
        /// box is open.
        /// </summary>
        private void authTimer_Tick(object sender, EventArgs e)
        {
            // Each state's wait is timed from the first tick that sees it.
            if (statusAuth != authStateSeen)
            {
                authStateSeen = statusAuth;
                authWatch.Restart();
                parameterRequests = 0;
            }
            switch (statusAuth)
            {
                case AuthenticationStatus.new_connection:
                    if (authWatch.ElapsedMilliseconds >= ConnectTimeoutMs)
                    {
                        statusAuth = AuthenticationStatus.standby;
                        ConnectionTimeout();
                    }
                    else if (authWatch.ElapsedMilliseconds >= parameterRequests * ParameterRequestMs)
                    {
                        parameterRequests++;
                        WriteCombination("4002\r\n");
                    }
                    break;
                case AuthenticationStatus.Start_Request:
                case AuthenticationStatus.Start_Request_Lease:
                    auth_reply_challenge = string.Empty;
                    auth_reply_response = string.Empty;
                    authChallenge = ChartDyno.Auth.GetChallengeString2("1");
                    statusAuth = statusAuth == AuthenticationStatus.Start_Request ? AuthenticationStatus.Wait_Reply : AuthenticationStatus.Wait_Reply_Lease;
                    WriteCombination(authChallenge);
                    break;
                case AuthenticationStatus.Wait_Reply:
                case AuthenticationStatus.Wait_Reply_Lease:
                    if (auth_reply_challenge != string.Empty && auth_reply_response != string.Empty)
                    {
                        // The box's reply to our challenge is checked; a leased box then has to be
                        // active on the leasing server as well.
                        if (!ChartDyno.Auth.CheckReplyString(authChallenge.Trim(), auth_reply_challenge))
                        {
                            statusAuth = AuthenticationStatus.standby;
                            ConnectionFailed();
                        }
                        else if (statusAuth == AuthenticationStatus.Wait_Reply)
                        {
                            statusAuth = AuthenticationStatus.standby;
                            ConnectionSuccess();
                        }
                        else
                        {
                            statusAuth = AuthenticationStatus.Wait_Lease;
                            RequestActiveTime();
                        }
                    }
                    else if (authWatch.ElapsedMilliseconds >= ConnectTimeoutMs)
                    {
                        statusAuth = AuthenticationStatus.standby;
                        ConnectionTimeout();
                    }
                    break;
                case AuthenticationStatus.Start_Request_Lease_Recheck:
                    statusAuth = AuthenticationStatus.Wait_Lease_Recheck;
                    activeStatus = false;
                    RequestActiveTime();
                    break;
                case AuthenticationStatus.Wait_Lease:
                case AuthenticationStatus.Wait_Lease_Recheck:
                    // RequestActiveTime always ends in response_ok or response_timeout. Only an
                    // answer that the lease is active lets the box be used.
                    if (response_ok && activeStatus)
                    {
                        bool firstCheck = statusAuth == AuthenticationStatus.Wait_Lease;
                        statusAuth = AuthenticationStatus.standby;
                        if (firstCheck)
                        {
                            ConnectionSuccess();
                        }
                    }
                    else if (response_ok || response_timeout)
                    {
                        statusAuth = AuthenticationStatus.standby;
                        isConnectOk = false;
                        TurnoffButton();
                        if (response_ok)
                        {
                            ConnectionLeasenonActive();
                        }
                        else
                        {
                            ConnectionTimeout();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// _TimerPing's Tick. Every status record resets Count_Ping; when none has come for
        /// PingLostMs the box has gone silent and the connection counts as lost.
        /// </summary>
        private void _TimerPing_Tick(object sender, EventArgs e)
        {
            Count_Ping++;
            if (Count_Ping * _TimerPing.Interval >= PingLostMs)
            {
                _TimerPing.Stop();
                isConnectOk = false;
                TurnoffButton();
            }
        }

        /// <summary>
        /// Shows the "connecting" progress dialog on a thread of its own, as Graph_Interface does,
        /// and returns once the dialog exists so that CloseProgressbar can reach it.
        /// </summary>
        private void CallProgressbar()
        {
            CloseProgressbar();
            ManualResetEvent created = new ManualResetEvent(false);
            Thread progress = new Thread(() =>
            {
                connectProgress = new ProgressDialog();
                connectProgress.SetIndeterminate(true);
                created.Set();
                connectProgress.ShowDialog();
            });
            progress.SetApartmentState(ApartmentState.STA);
            progress.IsBackground = true;
            progress.Start();
            created.WaitOne();
        }

        /// <summary>
        /// Closes the progress dialog through its own dispatcher; nothing happens when none is
        /// shown.
        /// </summary>
        private void CloseProgressbar()
        {
            ProgressDialog progressDialog = connectProgress;
            connectProgress = null;
            if (progressDialog != null)
            {
                progressDialog.Dispatcher.BeginInvoke(new Action(() =>
                {
                    progressDialog.Close();
                }));
            }
        }

        /// <summary>
        /// Thread body for a write with no serial handler set.
        /// </summary>
        private void serial_ng_form()
        {
            System.Windows.Forms.MessageBox.Show("Serial port is not connected." + Environment.NewLine + "Select the port with F1.", "Serial Port", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Thread body for a write that failed.
        /// </summary>
        private void serial_err_form()
        {
            System.Windows.Forms.MessageBox.Show("Serial port error." + Environment.NewLine + "Check the cable and select the port with F1.", "Serial Port", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }

        /// <summary>
        /// Thread bodies for the box's EV calibration results (EV_OK_ACK, EV_NG_ACK).
        /// </summary>
        private void calib_ok_form()
        {
            System.Windows.Forms.MessageBox.Show("Calibration Succes");
        }

        private void calib_ng_form()
        {
            System.Windows.Forms.MessageBox.Show("Calibration Failed");
        }

        /// <summary>
        /// Releases the port when the window closes. The box is told "5001;0" first, as a port
        /// change in Button_Click_5 does.
        /// </summary>
        private void cabut_usb()
        {
            try
            {
                if (serialHandler != null)
                {
                    WriteCombination("5001;0" + "\r\n");
                    Thread.Sleep(200);
                    serialHandler.Close(false);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Frees the port for the firmware updater: authentication and the 4003 poll stop, the
        /// buttons that need the box are turned off and the port is released.
        /// </summary>
        public void Exit_Serial()
        {
            statusAuth = AuthenticationStatus.standby;
            _TimerPing.Stop();
            isConnectOk = false;
            TurnoffButton();
            cabut_usb();
        }

        /// <summary>
        /// After a firmware update nothing counts as authenticated: the box has to pass the checks
        /// again on its next connection.
        /// </summary>
        public void SetAuthFalse()
        {
            statusAuth = AuthenticationStatus.standby;
            isConnectOk = false;
            noneedAuth = false;
        }
    }
}
