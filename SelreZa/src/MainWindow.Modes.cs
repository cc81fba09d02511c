/*
 * Switches the main window between drag, ICE and EV display modes, and runs the timer that starts
 * and stops recording from live rpm or speed. SetDragActive and SetMode read the saved settings
 * and pick a mode. The drag path parses tyre and weight settings in DragActive and then lays out
 * the drag screen in HideStatus. SetMode rebuilds the charts and ends in NORMALMODE, or in
 * AngkainitEV followed by EVMODE. Each layout method runs on the dispatcher, clears
 * switchmodecomplete first and sets it again only after the charts are laid out and refreshed;
 * SetActiveAutoRecord owns Timer_Auto, whose 250 ms ticks drive SetAutomaticallySampling.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Media.Imaging;
using Nevron.Chart;
using Nevron.GraphicsCore;


namespace SelreZa
{
    public partial class MainWindow : Window
    {


        private void HideStatus()
        {
            // Built before the dispatcher call and assigned to superdynotulisan near the end of
            // the layout, replacing whatever title image SetMode had set.
            Uri imageuri = new Uri("/Image/DRAGMODE1.png", UriKind.Relative);
            // Dispatcher.Invoke runs the whole layout synchronously on the UI thread, so the
            // caller waits until the drag screen is set and switchmodecomplete is true again,
            // whichever thread it calls from.
            this.Dispatcher.Invoke(() =>
            {
                // Cleared while controls change so other code can tell a switch is in progress; it
                // is set back to true only at the end of the lambda, so an exception partway
                // through leaves it false.
                this.switchmodecomplete = false;
                // Reset stops the stopwatch and zeroes its elapsed time, so the auto-record tick
                // sees no run in progress and a drag run starts from zero.
                this._timerStopwatch.Reset();                
                this.nChartControl1.BackgroundStyle.FrameStyle.Visible = false;
                // Drag mode uses olive and dark olive green gradients fading from the centre to
                // black; VisibleStatus uses blue and EVMODE red, so the background colour shows
                // which layout is active.
                this.nChartControl1.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.FromCenter, GradientVariant.Variant1, Color.OliveDrab, Color.Black);
                this.nChartControl2.BackgroundStyle.FrameStyle.Visible = false;
                this.nChartControl2.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.FromCenter, GradientVariant.Variant1, Color.DarkOliveGreen, Color.Black);
                this.nChartControl3.BackgroundStyle.FrameStyle.Visible = false;
                this.nChartControl3.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.FromCenter, GradientVariant.Variant1, Color.DarkOliveGreen, Color.Black);
                this.GaugeRpm.BackgroundFillStyle = new NGradientFillStyle(GradientStyle.FromCenter, GradientVariant.Variant1, Color.DarkOliveGreen, Color.Black);
                this.GaugeSpeed.BackgroundFillStyle = new NGradientFillStyle(GradientStyle.FromCenter, GradientVariant.Variant1, Color.DarkOliveGreen, Color.Black);
              
                // Marks the drag layout as active; VisibleStatus, EVMODE and the ICE branch of
                // SetMode set it back to false.
                this.dragmodestatus = true;
                // The status labels and their on/off pictures are hidden in drag mode;
                // VisibleStatus and EVMODE make the labels visible again but do not change these
                // pictures.
                labelBAT.Visibility = System.Windows.Visibility.Hidden;
                labelafR.Visibility = System.Windows.Visibility.Hidden;
                labelafr2.Visibility = System.Windows.Visibility.Hidden;
                LABELRPM.Visibility = System.Windows.Visibility.Hidden;
                labeLREMOTE.Visibility = System.Windows.Visibility.Hidden;
                labelspd.Visibility = System.Windows.Visibility.Hidden;
                labedynoev.Visibility = System.Windows.Visibility.Hidden;

                picafr2off.Visibility = System.Windows.Visibility.Hidden;
                picafr2on.Visibility = System.Windows.Visibility.Hidden;
                picafroff.Visibility = System.Windows.Visibility.Hidden;
                picafron.Visibility = System.Windows.Visibility.Hidden;
                picbat.Visibility = System.Windows.Visibility.Hidden;
                piac.Visibility = System.Windows.Visibility.Hidden;
                picremoteoff.Visibility = System.Windows.Visibility.Hidden;
                picremoteon.Visibility = System.Windows.Visibility.Hidden;
                picrpmoff.Visibility = System.Windows.Visibility.Hidden;
                picrpmon.Visibility = System.Windows.Visibility.Hidden;
                picspdoff.Visibility = System.Windows.Visibility.Hidden;
                picspdon.Visibility = System.Windows.Visibility.Hidden;
                picevoff.Visibility = System.Windows.Visibility.Hidden;
                picevon.Visibility = System.Windows.Visibility.Hidden;

                // Drag readouts: powerlabel, torsilabel, the pressure, voltage and AFR labels
                // appear, while the round and linear AFR gauges and the plain digital numbers are
                // hidden in favour of the underscore-suffixed digital readouts.
                this.powerlabel.Visibility = System.Windows.Visibility.Visible;
                this.torsilabel.Visibility = System.Windows.Visibility.Visible;
                this.fuelpressure.Visibility = System.Windows.Visibility.Visible;
                this.oilpressure.Visibility = System.Windows.Visibility.Visible;
                this.chargingvoltage.Visibility = System.Windows.Visibility.Visible;
                this.afrlabel.Visibility = System.Windows.Visibility.Visible;
                this.afr2label.Visibility = System.Windows.Visibility.Visible;
                this.GaugeAfr.Visible = false;
                this.LabelBat.Visible = false;
                this.AngkaDigitalPower.Visible = false;
                this.AngkaDigitalTorsi.Visible = false;
                this.AngkaDigitalBatt.Visible = false;
                this.label6.Visible = false;
                this.label7.Visible = false;
                this.GaugeAfr2.Visible = false;
                this.m_LinearGauge.Visible = false;
                this.m_LinearGauge2.Visible = false;
                this.AngkaDigitalPower_.Visible = true;
                this.jarakTextbox.Visibility = System.Windows.Visibility.Visible;


                this.AngkaDigitalOil.Visible = true;
                this.AngkaDigitalFuel_.Visible = true;
                this.AngkaDigitalAfr_.Visible = true;
                this.AngkaDigitalAfr_2.Visible = true;
                this.AngkaDigitalBatt_.Visible = true;
                this.AngkaDigitalTorsi_.Visible = true;
                // The four EV readouts are hidden through VisibilityMode here, whereas EVMODE
                // shows them by setting Visible.
                this.AngkaDigitalTegangan_.VisibilityMode = VisibilityMode.Hidden;
                this.AngkaDigitalArusDC_.VisibilityMode = VisibilityMode.Hidden;
                this.AngkaDigitalDaya_.VisibilityMode = VisibilityMode.Hidden;
                this.AngkaDigitalArusAC_.VisibilityMode = VisibilityMode.Hidden;

                this.labelhitungmundur.Visibility = System.Windows.Visibility.Visible;
                this.DistanceLabel_.Visibility = System.Windows.Visibility.Visible;
                this.draglabel.Visibility = System.Windows.Visibility.Visible;
                this.jarakTargetlabel.Visibility = System.Windows.Visibility.Visible;
                this.jaraksatuanlabel.Visibility = System.Windows.Visibility.Visible;

                // Shows the target length that DragActive parsed from Length_Target; SetDragActive
                // calls DragActive before this method, so the value is current unless that parse
                // failed.
                this.jarakTargetlabel.Content = this.DragTarget;

             
               this.logobrt.Visibility = System.Windows.Visibility.Visible;
               this.superdynotulisan.Visibility = System.Windows.Visibility.Visible;
               this.superdynotulisan.Source = new BitmapImage(imageuri);
                // merah1 to merah5 are shown only in this layout; VisibleStatus and EVMODE hide
                // them again.
                this.merah1.Visibility = System.Windows.Visibility.Visible;
                this.merah2.Visibility = System.Windows.Visibility.Visible;
                this.merah3.Visibility = System.Windows.Visibility.Visible;
                this.merah4.Visibility = System.Windows.Visibility.Visible;
                this.merah5.Visibility = System.Windows.Visibility.Visible;

                // Find the controls marked as "Layout dirty".
                nChartControl1?.UpdateLayout();
                nChartControl2?.UpdateLayout();
                nChartControl3?.UpdateLayout();
                nChartControl4?.UpdateLayout();

                // Update controls that are marked dirty.
                this.nChartControl1?.Refresh();
                this.nChartControl2?.Refresh();
                this.nChartControl3?.Refresh();
                this.nChartControl4?.Refresh();
                // Set last, so a true value means every layout, UpdateLayout and Refresh step
                // above has run.
                switchmodecomplete = true;
            });
        }

        /// <summary>
        /// Sets the dyno plot's rpm text to ICE and turns the first chart's background blue; unlike
        /// the layout methods it is not wrapped in Dispatcher.Invoke.
        /// </summary>
        private void ChangeColorBackground()
        {
            graphform.dynoplot.DynoChart.PlotSettings.RpmText = "ICE";
            this.nChartControl1.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.FromCenter, GradientVariant.Variant1, Color.Blue, Color.Black);
        }

        /// <summary>
        /// Lays out the normal non-drag screen with blue backgrounds, restores the status labels,
        /// hides the drag items and picks the AFR displays from the saved combobox choices. Unlike
        /// HideStatus and EVMODE it neither resets the stopwatch nor restyles GaugeRpm and
        /// GaugeSpeed.
        /// </summary>
        private void VisibleStatus()
        {
            this.Dispatcher.Invoke(() =>
            {
                this.switchmodecomplete = false;
                this.nChartControl1.BackgroundStyle.FrameStyle.Visible = false;
                this.nChartControl1.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.FromCenter, GradientVariant.Variant1, Color.Blue, Color.Black);
                this.nChartControl2.BackgroundStyle.FrameStyle.Visible = false;
                this.nChartControl2.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.FromCenter, GradientVariant.Variant1, Color.Blue, Color.Black);
                this.nChartControl3.BackgroundStyle.FrameStyle.Visible = false;
                this.nChartControl3.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.FromCenter, GradientVariant.Variant1, Color.Blue, Color.Black);
                this.dragmodestatus = false;
                labelBAT.Visibility = System.Windows.Visibility.Visible;
                labelafR.Visibility = System.Windows.Visibility.Visible;
                labelafr2.Visibility = System.Windows.Visibility.Visible;
                // afr2label, which HideStatus made visible, is hidden here even though labelafr2
                // is shown.
                this.afr2label.Visibility = System.Windows.Visibility.Hidden;
                LABELRPM.Visibility = System.Windows.Visibility.Visible;
                labeLREMOTE.Visibility = System.Windows.Visibility.Visible;
                labelspd.Visibility = System.Windows.Visibility.Visible;
                labedynoev.Visibility = System.Windows.Visibility.Visible;

                // A comboboxAfr1 of 0 selects the round GaugeAfr and any other value the linear
                // gauge; only the chosen one is set visible, the other keeps the visibility it
                // already had, which HideStatus and EVMODE set to hidden.
                if (SelreZa.Properties.Settings.Default.comboboxAfr1 == 0)
                {
                    this.GaugeAfr.Visible = true;
                }
                else
                {
                    this.m_LinearGauge.Visible = true;
                }
                // The same choice for the second AFR channel, driven by comboboxAfr2.
                if (SelreZa.Properties.Settings.Default.comboboxAfr2 == 0)
                {
                    this.GaugeAfr2.Visible = true;
                }
                else
                {
                    this.m_LinearGauge2.Visible = true;
                }
                this.LabelBat.Visible = false;
                this.AngkaDigitalPower.Visible = true;
                this.AngkaDigitalTorsi.Visible = true;
                this.AngkaDigitalBatt.Visible = true;
                this.label6.Visible = true;
                this.label7.Visible = true;

                jarakTextbox.Visibility = System.Windows.Visibility.Hidden;

                this.AngkaDigitalPower_.Visible = false;

                // Collapsed also removes these labels from layout, whereas the Hidden items below
                // keep their space.
                this.powerlabel.Visibility = System.Windows.Visibility.Collapsed;
                this.torsilabel.Visibility = System.Windows.Visibility.Collapsed;

                this.DistanceLabel_.Visibility = System.Windows.Visibility.Hidden;


                this.fuelpressure.Visibility = System.Windows.Visibility.Collapsed;
                this.oilpressure.Visibility = System.Windows.Visibility.Collapsed;
                this.chargingvoltage.Visibility = System.Windows.Visibility.Collapsed;
                this.afrlabel.Visibility = System.Windows.Visibility.Collapsed;

                this.labelhitungmundur.Visibility = System.Windows.Visibility.Hidden;


                this.AngkaDigitalOil.Visible = false;
                this.AngkaDigitalFuel_.Visible = false;
                this.AngkaDigitalAfr_.Visible = false;
                this.AngkaDigitalBatt_.Visible = false;
                this.AngkaDigitalTorsi_.Visible = false;
                this.AngkaDigitalAfr_2.Visible = false;

                this.merah1.Visibility = System.Windows.Visibility.Hidden;
                this.merah2.Visibility = System.Windows.Visibility.Hidden;
                this.merah3.Visibility = System.Windows.Visibility.Hidden;
                this.merah4.Visibility = System.Windows.Visibility.Hidden;
                this.merah5.Visibility = System.Windows.Visibility.Hidden;

                this.draglabel.Visibility = System.Windows.Visibility.Hidden;
                this.jarakTargetlabel.Visibility = System.Windows.Visibility.Hidden;
                this.jaraksatuanlabel.Visibility = System.Windows.Visibility.Hidden;

                this.logobrt.Visibility = System.Windows.Visibility.Visible;
                this.superdynotulisan.Visibility = System.Windows.Visibility.Visible;

                // Find the controls marked as "Layout dirty".
                nChartControl1?.UpdateLayout();
                nChartControl2?.UpdateLayout();
                nChartControl3?.UpdateLayout();
                nChartControl4?.UpdateLayout();

                // Update controls that are marked dirty.
                this.nChartControl1?.Refresh();
                this.nChartControl2?.Refresh();
                this.nChartControl3?.Refresh();
                this.nChartControl4?.Refresh();
                // ActionStatus runs inside the dispatcher call, after the charts refresh and
                // before switchmodecomplete is set.
                ActionStatus();
                switchmodecomplete = true;
            });
        }

        /// <summary>
        /// Applies the isAutoRecord setting: when on, SetAutoRun creates the timer if none exists;
        /// when off, an existing timer is stopped, disposed and set to null so a later call can
        /// build a fresh one. Repeating a call with the same setting changes nothing.
        /// </summary>
        public void SetActiveAutoRecord()
        {
            if (SelreZa.Properties.Settings.Default.isAutoRecord)
            {
                SetAutoRun();
            }
            if (SelreZa.Properties.Settings.Default.isAutoRecord == false)
            {
                if(Timer_Auto != null)
                {
                    Timer_Auto.Stop();
                    Timer_Auto.Dispose();
                    Timer_Auto = null;
                }
            }
        }
        /// <summary>
        /// Sends the rpm filter value as "1125;" plus the value plus CR LF, for example 3000
        /// becomes "1125;3000\r\n"; nothing is sent while SerialHandler is null and the value is
        /// not range-checked here.
        /// </summary>
        public void SetFilterRpm(int value)
        {
            if(SerialHandler != null)
            {
                var command = "1125" + ";" + value.ToString() + "\r\n";
                WriteCombination(command);
            }
        }

        /// <summary>
        /// The null check keeps repeated calls from creating a second timer with a second Tick
        /// handler; a Windows Forms timer raises Tick through the message loop of the thread that
        /// created it.
        /// </summary>
        private void SetAutoRun()
        {
            if (Timer_Auto == null)
            {
                // 250 ms gives four limit checks per second.
                Timer_Auto = new System.Windows.Forms.Timer() { Interval = 250 };
                Timer_Auto.Start();
                Timer_Auto.Tick += SetAutomaticallySampling;
            }
        }
        /// <summary>
        /// Chooses drag or non-drag mode from ActiveDrag. The drag path rebuilds the charts, parses
        /// the drag settings in DragActive and only then lays out the screen in HideStatus, which
        /// displays the parsed DragTarget. The second test reads the setting again rather than
        /// using else.
        /// </summary>
        public void SetDragActive()
        {
            if (SelreZa.Properties.Settings.Default.ActiveDrag == true)
            {
                NevronInit();
                OnShown();

                // Set after NevronInit and OnShown and before SetChartAxis and SetDisplay are
                // called.
                this.MaximumValueLive = 50;
                this.SetChartAxis();
                this.SetDisplay();
                DragActive();
                HideStatus();
            }

            if (SelreZa.Properties.Settings.Default.ActiveDrag == false)
            {
                // Non-drag path: SetMode picks ICE or EV from comboboxRpm; hiding hijau1 to hijau5
                // here also covers comboboxRpm values other than 0 and 1, for which SetMode does
                // nothing.
                AfrGauge();
                SetDisplay();
                SetMode();
                hijau1.Visibility = System.Windows.Visibility.Hidden;
                hijau2.Visibility = System.Windows.Visibility.Hidden;
                hijau3.Visibility = System.Windows.Visibility.Hidden;
                hijau4.Visibility = System.Windows.Visibility.Hidden;
                hijau5.Visibility = System.Windows.Visibility.Hidden;


            }

        }
        /// <summary>
        /// A comboboxRpm of 1 enters ICE mode and 0 enters EV mode; any other value leaves the
        /// screen unchanged. Both branches rebuild the charts, set the three image sources, hide
        /// the hijau lights and clear ActiveDrag on the settings object, which this method does not
        /// save.
        /// </summary>
        public void SetMode()
        {
            //variable untuk change picture image/graphics
            if (SelreZa.Properties.Settings.Default.comboboxRpm == 1)
            {
                // The _ylw image goes to the mode being entered, icepower_ylw here and evpower_ylw
                // in the EV branch; in both branches evbutton_pic receives the ICE picture and
                // icebutton_pic the EV picture.
                Uri belmemex23Dimage = new Uri("/Image/belmemex23D.png", UriKind.Relative);
                Uri evpowerimage = new Uri("/Image/evpower.png", UriKind.Relative);
                Uri icepowerimage = new Uri("/Image/icepower_ylw.png", UriKind.Relative);

                NevronInit();
                OnShown();

                this.MaximumValueLive = 50;
                this.SetChartAxis();
                AfrGauge();
                // The dials are rebuilt for normal ICE mode, so SetDisplay applies the AFR choice.
                this.dragmodestatus = false;
                SetDisplay();
                evbutton_pic.Source = new BitmapImage(icepowerimage);
                icebutton_pic.Source = new BitmapImage(evpowerimage);
                superdynotulisan.Source = new BitmapImage(belmemex23Dimage);
                // The Diagnostic button is enabled and shown only in ICE mode, and the EV setting
                // button is shown only in EV mode.
                Diagnostic_Button.IsEnabled = true;
                Diagnostic_Button.Visibility = System.Windows.Visibility.Visible;
                EV_Setting_Button.Visibility = System.Windows.Visibility.Hidden;
                hijau1.Visibility = System.Windows.Visibility.Hidden;
                hijau2.Visibility = System.Windows.Visibility.Hidden;
                hijau3.Visibility = System.Windows.Visibility.Hidden;
                hijau4.Visibility = System.Windows.Visibility.Hidden;
                hijau5.Visibility = System.Windows.Visibility.Hidden;
                // Clearing the flag in memory makes a later SetDragActive take the non-drag path.
                SelreZa.Properties.Settings.Default.ActiveDrag = false;
                NORMALMODE();
            }
            if (SelreZa.Properties.Settings.Default.comboboxRpm == 0)
            {
                Uri brtelectricimage = new Uri("/Image/brtelectric.png", UriKind.Relative);
                Uri evpowerimage = new Uri("/Image/evpower_ylw.png", UriKind.Relative);
                Uri icepowerimage = new Uri("/Image/icepower.png", UriKind.Relative);

                NevronInit();
                OnShown();

                this.MaximumValueLive = 50;
                this.SetChartAxis();
                AfrGauge();
                SetDisplay();
                evbutton_pic.Source = new BitmapImage(icepowerimage);
                icebutton_pic.Source = new BitmapImage(evpowerimage);
                superdynotulisan.Source = new BitmapImage(brtelectricimage);
                Diagnostic_Button.IsEnabled = false;
                Diagnostic_Button.Visibility = System.Windows.Visibility.Hidden;
                EV_Setting_Button.Visibility = System.Windows.Visibility.Visible;
                hijau1.Visibility = System.Windows.Visibility.Hidden;
                hijau2.Visibility = System.Windows.Visibility.Hidden;
                hijau3.Visibility = System.Windows.Visibility.Hidden;
                hijau4.Visibility = System.Windows.Visibility.Hidden;
                hijau5.Visibility = System.Windows.Visibility.Hidden;
                SelreZa.Properties.Settings.Default.ActiveDrag = false;

                // AngkainitEV runs before EVMODE, which then shows the four EV digital readouts
                // and hides every AFR gauge.
                AngkainitEV();
                EVMODE();
            }
        }

        /// <summary>
        /// Reads the drag settings into fields and builds motorParam. The tyre diameter is
        /// (SizeBan1 × SizeBan2 / 100 × 2 + Diametervelg × 25.4) / 1000.
        /// </summary>
        private void DragActive()
        {

            // A parse failure (an empty or non-numeric setting) is shown in a message. Fields
            // assigned before the failing line keep their new values, and the rest keep whatever
            // they held before, so motorParam and DragTarget can mix old and new settings.
            try
            {
                tinggiban1 = int.Parse(SelreZa.Properties.Settings.Default.SizeBan1);
                tinggiban2 = int.Parse(SelreZa.Properties.Settings.Default.SizeBan2);
                diametervelg = int.Parse(SelreZa.Properties.Settings.Default.Diametervelg);
                // Example: SizeBan1 90, SizeBan2 80 and Diametervelg 17 give 90 × 0.8 × 2 = 144
                // plus 17 × 25.4 = 431.8, and 575.8 / 1000 = 0.5758. Dividing by 100.0 keeps 80 /
                // 100 from truncating to 0 as integer division would.
                DiameterBan = (float)(((tinggiban1 * (tinggiban2 / 100.0)) * 2 + (diametervelg * 25.4)) / 1000.0);
                weightreference = SelreZa.Properties.Settings.Default.weightreference.ToString();
                DragTarget =int.Parse(SelreZa.Properties.Settings.Default.Length_Target);
                weightorang = SelreZa.Properties.Settings.Default.weightorang;
                // A weightorang of 0 parses without error, so the catch is not reached and the
                // ratio comes out infinite or NaN.
                weightratiodrag = SelreZa.Properties.Settings.Default.weightreference/float.Parse(SelreZa.Properties.Settings.Default.weightorang);

                // Joins six values with semicolons, for the example above 90;80;17;0.5758 followed
                // by weightorang and weightreference, with numbers in the current culture's
                // format.
                motorParam =  tinggiban1+";"+ tinggiban2 + ";"+ diametervelg + ";"+ DiameterBan + ";" + weightorang + ";" + weightreference;
            }
            catch (Exception)
            {
                MessageBox.Show("The drag mode settings (tyre size, rim diameter, length target, weight) must be numbers.", "Drag Mode", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        /// <summary>
        /// Timer_Auto tick handler that starts and stops sampling from rpm or, when
        /// Status_SpeedorRpm is false, from timerspeed. A run is armed only after the value has
        /// been below the lower limit, starts on the first tick above it and stops on the first
        /// tick above the upper limit, which also disarms it. With limits 3000 and 9000: rpm 2500
        /// arms, 3200 starts sampling, 9100 stops it, and staying above 3000 does not restart until
        /// rpm falls below 3000 again. Nothing happens while serialHandler is null.
        /// </summary>
        private void SetAutomaticallySampling(object sender, EventArgs eventArgs)
        {
            if (serialHandler != null)
            {
                if(SelreZa.Properties.Settings.Default.Status_SpeedorRpm == true)
                {
                    // The limits are parsed again on every tick, so edits to the settings apply at
                    // once. While a limit is not a number, the tick does nothing.
                    if (!int.TryParse(SelreZa.Properties.Settings.Default.DashboardLowerLimit, out int lowerValue) ||
                        !int.TryParse(SelreZa.Properties.Settings.Default.DashBoardUpperLimit, out int upperValue)) return;
                    // Comparisons are strict, so a value exactly at the lower limit neither arms
                    // nor starts a run; bolehRecord is set only in this rpm branch.
                    if (rpm <lowerValue)
                    {
                        bolehRecord = true;
                        islowervaluepass = true;
                    }
                    // Checked before the start branch, so it sees the stopwatch state from before
                    // this tick's Start_Sampling.
                    if (_timerStopwatch.IsRunning && rpm > lowerValue && islowervaluepass)
                    {
                        autorecordstarted = true;
                    }
                    // While blockAutoR is true no new run starts; ToggleBit is called with the
                    // same status_lampu and start_pos_after arguments on start and again on stop.
                    if (rpm > lowerValue && !_timerStopwatch.IsRunning && islowervaluepass && blockAutoR == false)
                    {
                        Start_Sampling();
                        ToggleBit(status_lampu, start_pos_after);
                    }
                    else if (rpm > upperValue && _timerStopwatch.IsRunning)
                    {
                        // Reached only when the start branch was not taken, and it needs the
                        // stopwatch running, so a value above the upper limit with no run in
                        // progress does nothing.
                        autorecordcomplete = true;
                        ToggleBit(status_lampu, start_pos_after);
                        Stop_Sampling();

                        // Disarming means the next run needs the value to drop below the lower
                        // limit first.
                        islowervaluepass = false;
                        
                    }
                }
                else if(SelreZa.Properties.Settings.Default.Status_SpeedorRpm == false)
                {
                    if (!int.TryParse(SelreZa.Properties.Settings.Default.DashboardLowerLimit, out int lowerValue) ||
                        !int.TryParse(SelreZa.Properties.Settings.Default.DashBoardUpperLimit, out int upperValue)) return;

                    // Mirrors the rpm path using timerspeed and the same two limits, except that
                    // bolehRecord is not set.
                    if (timerspeed < lowerValue)
                    {
                        islowervaluepass = true;
                    }
                    if (_timerStopwatch.IsRunning && timerspeed > lowerValue && islowervaluepass)
                    {
                        autorecordstarted = true;
                    }
                    if (timerspeed > lowerValue && !_timerStopwatch.IsRunning && islowervaluepass && blockAutoR == false)
                    {
                        Start_Sampling();
                        ToggleBit(status_lampu, start_pos_after);
                    }
                    else if (timerspeed > upperValue && _timerStopwatch.IsRunning)
                    {
                        autorecordcomplete = true;
                        ToggleBit(status_lampu, start_pos_after);
                        Stop_Sampling();
                        islowervaluepass = false; 
                    }
                    
                }

            }
        }

        /// <summary>
        /// Lays out the EV screen on the UI thread with red backgrounds. Like HideStatus it resets
        /// the stopwatch and restyles GaugeRpm and GaugeSpeed; like VisibleStatus it restores the
        /// status labels, hides the drag items and calls ActionStatus before setting
        /// switchmodecomplete.
        /// </summary>
        private void EVMODE()
        {
            this.Dispatcher.Invoke(() =>
            {
                this.switchmodecomplete = false;
                this._timerStopwatch.Reset();
                this.nChartControl1.BackgroundStyle.FrameStyle.Visible = false;
                this.nChartControl1.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.FromCenter, GradientVariant.Variant1, Color.Red, Color.Black);
                this.nChartControl2.BackgroundStyle.FrameStyle.Visible = false;
                this.nChartControl2.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.FromCenter, GradientVariant.Variant1, Color.DarkRed, Color.Black);
                this.nChartControl3.BackgroundStyle.FrameStyle.Visible = false;
                this.nChartControl3.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.FromCenter, GradientVariant.Variant1, Color.DarkRed, Color.Black);
                this.GaugeRpm.BackgroundFillStyle = new NGradientFillStyle(GradientStyle.FromCenter, GradientVariant.Variant1, Color.DarkRed, Color.Black);
                this.GaugeSpeed.BackgroundFillStyle = new NGradientFillStyle(GradientStyle.FromCenter, GradientVariant.Variant1, Color.DarkRed, Color.Black);

                this.dragmodestatus = false;
                labelBAT.Visibility = System.Windows.Visibility.Visible;
                labelafR.Visibility = System.Windows.Visibility.Visible;
                labelafr2.Visibility = System.Windows.Visibility.Visible;
                this.afr2label.Visibility = System.Windows.Visibility.Hidden;
                LABELRPM.Visibility = System.Windows.Visibility.Visible;
                labeLREMOTE.Visibility = System.Windows.Visibility.Visible;
                labelspd.Visibility = System.Windows.Visibility.Visible;
                labedynoev.Visibility = System.Windows.Visibility.Visible;

                // All four AFR gauges are hidden regardless of comboboxAfr1 and comboboxAfr2, and
                // the EV readouts are shown in their place.
                this.GaugeAfr.Visible = false;
                this.m_LinearGauge.Visible = false;
                this.GaugeAfr2.Visible = false;
                this.m_LinearGauge2.Visible = false;
                AngkaDigitalTegangan_.Visible = true;
                AngkaDigitalArusDC_.Visible = true;
                AngkaDigitalDaya_.Visible = true;
                AngkaDigitalArusAC_.Visible = true;

                this.LabelBat.Visible = false;
                this.AngkaDigitalPower.Visible = true;
                this.AngkaDigitalTorsi.Visible = true;
                this.AngkaDigitalBatt.Visible = true;
                this.label6.Visible = true;
                this.label7.Visible = true;                
                this.jarakTextbox.Visibility = System.Windows.Visibility.Hidden;

                this.AngkaDigitalPower_.Visible = false;

                this.powerlabel.Visibility = System.Windows.Visibility.Collapsed;
                this.torsilabel.Visibility = System.Windows.Visibility.Collapsed;

                this.DistanceLabel_.Visibility = System.Windows.Visibility.Hidden;


                this.fuelpressure.Visibility = System.Windows.Visibility.Collapsed;
                this.oilpressure.Visibility = System.Windows.Visibility.Collapsed;
                this.chargingvoltage.Visibility = System.Windows.Visibility.Collapsed;
                this.afrlabel.Visibility = System.Windows.Visibility.Collapsed;

                this.labelhitungmundur.Visibility = System.Windows.Visibility.Hidden;


                this.AngkaDigitalOil.Visible = false;
                this.AngkaDigitalFuel_.Visible = false;
                this.AngkaDigitalAfr_.Visible = false;
                this.AngkaDigitalBatt_.Visible = false;
                this.AngkaDigitalTorsi_.Visible = false;
                this.AngkaDigitalAfr_2.Visible = false;

                this.merah1.Visibility = System.Windows.Visibility.Hidden;
                this.merah2.Visibility = System.Windows.Visibility.Hidden;
                this.merah3.Visibility = System.Windows.Visibility.Hidden;
                this.merah4.Visibility = System.Windows.Visibility.Hidden;
                this.merah5.Visibility = System.Windows.Visibility.Hidden;

                this.draglabel.Visibility = System.Windows.Visibility.Hidden;
                this.jarakTargetlabel.Visibility = System.Windows.Visibility.Hidden;
                this.jaraksatuanlabel.Visibility = System.Windows.Visibility.Hidden;

                this.logobrt.Visibility = System.Windows.Visibility.Visible;
                this.superdynotulisan.Visibility = System.Windows.Visibility.Visible;

                // Find the controls marked as "Layout dirty".
                nChartControl1?.UpdateLayout();
                nChartControl2?.UpdateLayout();
                nChartControl3?.UpdateLayout();
                nChartControl4?.UpdateLayout();

                // Update controls that are marked dirty.
                this.nChartControl1?.Refresh();
                this.nChartControl2?.Refresh();
                this.nChartControl3?.Refresh();
                this.nChartControl4?.Refresh();
                ActionStatus();
                // Set last, so true means the EV layout, chart refresh and ActionStatus have all
                // run.
                switchmodecomplete = true;
            });
        }

    }
}
