/*
 * Shows a live drag-run dashboard made of two radial gauges with digital readouts, a row of
 * numeric displays and a chart of power and torque against RPM. The values come from another
 * window, which pushes them in through SetValueDariDepan. The constructor builds the Nevron panels
 * and then starts a 10 ms sampling timer; each tick copies the latest pushed fields to every
 * display and refills the chart series. A run begins with Start_Drag or key S, which starts a
 * one-second countdown; at zero the hijau elements replace the merah ones, the stopwatch starts,
 * and a 200 ms poll compares Distance with DragTarget. When the target is reached the poll calls
 * formmain.StopDrag and Stop_Drag, which stop both run timers, reset the stopwatch and timerawal,
 * and show the merah elements again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Nevron;
using Nevron.Chart;
using Nevron.GraphicsCore;
using FontStyle = System.Drawing.FontStyle;

namespace SelreZa
{
    public partial class DragWindow : Window
    {
        /// <summary>
        /// Window passed to the constructor. Timestop_Tick calls its StopDrag when the run's
        /// distance target is reached, and skips the finish steps while it is null.
        /// </summary>
        private MainWindow formmain;
        /// <summary>
        /// One-second countdown timer. Each tick decrements timerawal, and at zero it starts the
        /// stopwatch and timestop. Start_Drag and key S start it; it stops itself at zero, and
        /// Stop_Drag also stops it.
        /// </summary>
        private System.Windows.Forms.Timer timermundur;
        /// <summary>
        /// 10 ms timer started by SetTimerMundur during construction. Each tick pushes the latest
        /// fields to the gauges, readouts and chart. Neither Stop_Drag nor key O stops it, so
        /// readings stay live between runs.
        /// </summary>
        private System.Windows.Forms.Timer timesampling;
        /// <summary>
        /// 200 ms finish poll. It starts only when the countdown reaches zero and ends the run once
        /// Distance reaches DragTarget.
        /// </summary>
        private System.Windows.Forms.Timer timestop;
        private System.Windows.Forms.Timer timerefresh;

        /// <summary>
        /// Value shown on the countdown label. It takes timerawal before each decrement, so it runs
        /// 10, 9, ..., 0.
        /// </summary>
        private int getreadytostart = 0;
        /// <summary>
        /// Lets the finish steps in Timestop_Tick run once per run. Timestop_Tick sets it; the
        /// constructor, Start_Drag and key S clear it.
        /// </summary>
        private bool IsFinishDrag = false;
        /// <summary>
        /// Latest readings stored by SetValueDariDepan and read by the 10 ms sampling tick.
        /// maximumvalueLive backs MaximumValueLive, which is the top of the power and torque axes
        /// before the 5 unit margin is added.
        /// </summary>
        private double maximumvalueLive, Afr, Rpm, Speed, Distance, Voltage, Fuel, Oil;
        /// <summary>
        /// Hold the caller's list objects as assigned in SetValueDariDepan. Point i of each chart
        /// line pairs PowerPlot[i] or TorsiPlot[i] with RpmPlot[i], so the three lists are read in
        /// step.
        /// </summary>
        private List<float> PowerPlot, TorsiPlot, RpmPlot;
        /// <summary>
        /// maxPower only decides the axis range, and only values in (0, 100] reach
        /// MaximumValueLive. Power and Torsi go to their readouts unscaled.
        /// </summary>
        private float maxPower, Power, Torsi;
        /// <summary>
        /// Raw target compared with raw Distance in Timestop_Tick. The countdown tick sets it to 0
        /// every second, and the next SetValueDariDepan call writes its target argument here again.
        /// </summary>
        private int DragTarget;
        /// <summary>
        /// m_Line1 plots power and m_Line2 plots torque, both against RPM, in the chart inside
        /// nChartControl2.
        /// </summary>
        private NLineSeries m_Line1, m_Line2, m_Line3,m_Line4;
        /// <summary>
        /// axis1 is PrimaryY (power, left), axis2 is SecondaryY (torque, right) and axis3 is
        /// PrimaryX (RPM, top, 0 to 16000).
        /// </summary>
        private NAxis axis1, axis2, axis3,axis4;
        private NCartesianChart chart;
        /// <summary>
        /// Seven-segment readouts. Power, torque, AFR, battery, fuel and oil sit in nChartControl3.
        /// RPM and distance are child panels of GaugeRpm, and speed is a child panel of GaugeSpeed.
        /// </summary>
        private NNumericDisplayPanel AngkaDigitalRpm, AngkaDigitalPower, AngkaDigitalDistance, AngkaDigitalOil,
            AngkaDigitalFuel, AngkaDigitalAfr, AngkaDigitalSpeed, AngkaDigitalBatt, AngkaDigitalTorsi;
        private NRadialGaugePanel GaugeRpm, GaugeSpeed;
        private NRangeIndicator IndicatorRpm, IndicatorSpeed;
        /// <summary>
        /// NeedleRpm gets Rpm / 1000 on a 0 to 16 axis. NeedleSpeed gets Speed unscaled on a 0 to
        /// 180 axis.
        /// </summary>
        private NNeedleValueIndicator NeedleRpm, NeedleSpeed;
        /// <summary>
        /// Runs from the end of the countdown until Stop_Drag or key O stops and zeroes it. Every
        /// sampling tick writes its elapsed time to the stopwatch label.
        /// </summary>
        private Stopwatch _timerStopwatch_ = new Stopwatch();
        /// <summary>
        /// Countdown start value. It is decremented after each read and sits at -1 once the label
        /// shows 0. Stop_Drag or key O must set it back to 10, or a later countdown cannot reach
        /// zero again.
        /// </summary>
        private int timerawal = 10;
        
        
        public DragWindow(MainWindow form, int jaraktarget)
        {
            formmain = form;
            if (timermundur != null)
            {
                timermundur.Stop();
            }
            if (timesampling != null)
            {
                timesampling.Stop();
            }
            if (timestop != null)
            {
                timestop.Stop();
            }
            // InitializeComponent creates the XAML elements, including nChartControl1 to 3 and the
            // labels, so it must come before every Nevron setup call.
            InitializeComponent();
            // NevronInit clears each control's panel list, so it must run before the init methods
            // that add panels. Run after them, it would remove the gauges, readouts and chart.
            NevronInit();
            NevronChartInit();
            AngkaInitDigital();
            GaugeInit();
            // SetTimerMundur starts the 10 ms sampling timer, whose tick writes to the needles,
            // readouts and series. It therefore comes after all of them are built.
            SetTimerMundur();

            // This zero shows only until the next sampling tick replaces it with Distance / 100.
            AngkaDigitalDistance.Value = 0;
            IsFinishDrag = false;
            // The target label shows the raw value, while the distance readout shows the raw
            // distance divided by 100.
            jarakTarget.Content = jaraktarget;
            nChartControl1?.Refresh();
        }

        public void JarakTargetChanges(int jaraktarget)
        {
            // This is integer division, so a target of 250 shows 2 and 99 shows 0. The next
            // sampling tick overwrites the readout with Distance / 100.
            AngkaDigitalDistance.Value = jaraktarget / 100;
            nChartControl1?.Refresh();
            jarakTarget.Content = jaraktarget;
        }

        /// <summary>
        /// Gives the three Nevron controls the same look: no frame and a vertical green-to-black
        /// gradient. Each control's panel list is emptied here and filled again by the later init
        /// methods.
        /// </summary>
        private void NevronInit()
        {
            nChartControl1.BackgroundStyle.FrameStyle.Visible = false; // Tangani undocked control
            nChartControl1.Panels.Clear();    // Tangani undocked control
            // Ganti gradient hijau-hitam
            nChartControl1.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.Vertical, GradientVariant.Variant1, System.Drawing.Color.Green, System.Drawing.Color.Black);

            nChartControl2.BackgroundStyle.FrameStyle.Visible = false; // Tangani undocked control
            nChartControl2.Panels.Clear();    // Tangani undocked control
            // Ganti gradient hijau-hitam
            nChartControl2.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.Vertical, GradientVariant.Variant1, System.Drawing.Color.Green, System.Drawing.Color.Black);

            nChartControl3.BackgroundStyle.FrameStyle.Visible = false; // Tangani undocked control
            nChartControl3.Panels.Clear();    // Tangani undocked control
            // Ganti gradient hijau-hitam
            nChartControl3.BackgroundStyle.FillStyle = new NGradientFillStyle(GradientStyle.Vertical, GradientVariant.Variant1, System.Drawing.Color.Green, System.Drawing.Color.Black);
        }

        /// <summary>
        /// Creates each timer once. The null checks keep an existing timer and its Tick handler, so
        /// a handler is never attached twice. Only the sampling timer starts here; the countdown
        /// waits for Start_Drag or key S, and timestop waits for the countdown's end.
        /// </summary>
        private void SetTimerMundur()
        {
            if (timermundur == null)
            {
                timermundur = new System.Windows.Forms.Timer { Interval = 1000 };
                timermundur.Tick += Timermundur_Tick;
            }

            if (timesampling == null)
            {
                timesampling = new System.Windows.Forms.Timer { Interval = 10 };
                timesampling.Tick += Timesampling_Tick;
                // Dispatcher.Invoke runs the start on the window's dispatcher thread and waits for
                // it to finish.
                this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    timesampling.Start();
                }));
            }

            if (timestop == null)
            {
                timestop = new System.Windows.Forms.Timer { Interval = 200 };
                timestop.Tick += Timestop_Tick;
            }
        }

        private void Timestop_Tick(object sender, EventArgs e)
        {
            // Polled every 200 ms once the lights go green. IsFinishDrag makes the finish steps
            // run once per run. It is cleared by Start_Drag and by key S, so each new run is
            // ended here.
            if (Distance >= DragTarget)
            {
                if (!IsFinishDrag)
                {
                    // With no formmain, nothing is done and the poll keeps firing every 200 ms.
                    if (formmain != null)
                    {
                        // The flag is set before the calls out, so any tick that arrives while
                        // they run skips this block.
                        IsFinishDrag = true;
                        formmain.StopDrag();
                        // timestop is stopped here and again inside Stop_Drag; stopping a timer
                        // that is already stopped has no effect.
                        timestop.Stop();
                        Stop_Drag();
                    }
                }
            }
        }

        /// <summary>
        /// Runs every 10 ms for the life of the window. It copies the fields last stored by
        /// SetValueDariDepan to the needles and readouts, rebuilds both chart lines, and queues a
        /// repaint of all three controls. It never reads the data source itself, so the display
        /// shows whatever was pushed most recently.
        /// </summary>
        private void Timesampling_Tick(object sender, EventArgs e)
        {
            // Parallel.Invoke returns only after DashboardDisplayHandler has finished, so the
            // stopwatch label is written before the rest of the tick runs.
            Parallel.Invoke(() => DashboardDisplayHandler());

            // A zero, negative or above-100 peak leaves the axes as they were; a peak of 120, for
            // example, keeps the previous top.
            if (maxPower > 0 && maxPower <= 100)
            {
                MaximumValueLive = maxPower; // set Y axis viewrange untuk tampilkan grafik;
            }
           
            AngkaDigitalAfr.Value = Afr;
            AngkaDigitalBatt.Value = Voltage;
            // Distance is kept raw for the finish check and only divided for display, so a
            // Distance of 40000 shows 400.
            AngkaDigitalDistance.Value = Distance / 100;
            AngkaDigitalFuel.Value = Fuel;
            AngkaDigitalOil.Value = Oil;
            AngkaDigitalPower.Value = Power;
            AngkaDigitalTorsi.Value = Torsi;
            // The digital readouts divide by 100. Rpm 8500 shows 85 and Speed 12000 shows 120.
            AngkaDigitalRpm.Value = Rpm / 100;
            AngkaDigitalSpeed.Value = Speed / 100;

            // Dividing by 1000 fits the 0 to 16 gauge axis, so 8500 rpm points at 8.5. NeedleSpeed
            // takes Speed unscaled against its 0 to 180 axis.
            NeedleRpm.Value = Rpm / 1000;
            NeedleSpeed.Value = Speed;

            // SetValueDariDepan sets all three lists in one call, so this check on PowerPlot
            // stands for all three. Before the first call, the series keep whatever they hold.
            if (PowerPlot != null)
            {
                // The lists hold the whole run so far, so the series are refilled, not appended to.
                m_Line1.Values.Clear();
                m_Line1.XValues.Clear();
                m_Line2.Values.Clear();
                m_Line2.XValues.Clear();
                // Power is Y and RPM is X, so index i of PowerPlot and RpmPlot form one point. The
                // same RpmPlot also gives the X values of the torque line.
                m_Line1.Values.AddRange(PowerPlot);
                m_Line1.XValues.AddRange(RpmPlot);
                m_Line2.Values.AddRange(TorsiPlot);
                m_Line2.XValues.AddRange(RpmPlot);
            }
            
            // BeginInvoke queues the repaint of the three controls on the dispatcher and returns
            // at once, so the tick does not wait for drawing.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if(nChartControl2 != null)
                {
                    nChartControl2.Refresh();
                }

                nChartControl1.Refresh();
                nChartControl3.Refresh();
            }));
        }

        /// <summary>
        /// Top of the power and torque axes before the 5 unit margin. The setter skips an unchanged
        /// value, so SetChartAxis, which builds new axis views, runs only when the peak changes.
        /// </summary>
        public double MaximumValueLive
        {
            get
            {
                return maximumvalueLive;
            }
            set
            {
                // Checks the stored value, not the incoming one; once the stored value is
                // negative, no further value is taken.
                if (maximumvalueLive < 0)
                    return;

                // An unchanged peak, such as 62.4 on every tick while power holds, returns here
                // without rebuilding the axis views.
                if (maximumvalueLive == value)
                    return;

                maximumvalueLive = value;
                SetChartAxis();
            }
        }

        /// <summary>
        /// Called only from the MaximumValueLive setter, so both axis views are replaced together
        /// and only when the peak changes.
        /// </summary>
        private void SetChartAxis()
        {
            // The power axis (PrimaryY) and axis2 (SecondaryY) get the same range, peak plus 5.
            // Example: 0 to 67.4 for a 62.4 peak.
            axis1.View = new NRangeAxisView(new NRange1DD(0, maximumvalueLive + 5), true, true);
            axis2.View = new NRangeAxisView(new NRange1DD(0, maximumvalueLive + 5), true, true);
        }

        /// <summary>
        /// Entry point for the latest readings from outside the window. It only stores them, and
        /// the 10 ms sampling tick does all display work. Several calls between two ticks leave
        /// only the newest values on screen.
        /// </summary>
        public void SetValueDariDepan(double afr,
            double rpm, double speed, double distance, float power, float torsi, double voltage, double fuel, double oil,
            float maxpower, List<float> powerplot, List<float> torsiplot, List<float> rpmplot,int target)
        {
            try
            {
                Afr = afr;
                Rpm = rpm;
                Speed = speed;
                Distance = distance;
                Power = power;
                Torsi = torsi;
                Voltage = voltage;
                Fuel = fuel;
                Oil = oil;
                maxPower = maxpower;
                // The lists are kept by reference, so items the caller adds later appear on the
                // next sampling tick without another call.
                PowerPlot = powerplot;
                TorsiPlot = torsiplot;
                RpmPlot = rpmplot;
                // Replaces the 0 the countdown tick writes. Timestop_Tick compares Distance with
                // it in the same raw units.
                DragTarget = target;

            }
            catch
            {
                 // Ignore
            }
        }

        private void Timermundur_Tick(object sender, EventArgs e)
        {
            // Zeroed every second of the countdown; SetValueDariDepan sets it again on its next
            // call.
            DragTarget = 0;
            // Clears the power and torque lines during the countdown. The sampling tick refills
            // them from PowerPlot whenever it is set, so the clear holds only while no lists have
            // been pushed.
            m_Line1.Values.Clear();
            m_Line1.XValues.Clear();
            m_Line2.Values.Clear();
            m_Line2.XValues.Clear();
            nChartControl2.Refresh();
            // This is a post-decrement, so the label gets the value before the step. Starting from
            // 10, the ticks show 10, 9, ..., 0, zero arrives on the eleventh tick, and timerawal
            // is left at -1.
            getreadytostart = timerawal--;
            labelhitungmundur.Content = getreadytostart;

            // At zero the merah elements are hidden, the hijau ones are shown and the countdown
            // stops. The stopwatch and the 200 ms finish poll then start together, so timing and
            // the distance check begin at the same moment.
            if (getreadytostart == 0)
            {
                merah1.Visibility = Visibility.Hidden;
                merah2.Visibility = Visibility.Hidden;
                merah3.Visibility = Visibility.Hidden;
                merah4.Visibility = Visibility.Hidden;
                merah5.Visibility = Visibility.Hidden;
                merah6.Visibility = Visibility.Hidden;
                merah7.Visibility = Visibility.Hidden;
                hijau1.Visibility = Visibility.Visible;
                hijau2.Visibility = Visibility.Visible;
                hijau3.Visibility = Visibility.Visible;
                hijau4.Visibility = Visibility.Visible;
                hijau5.Visibility = Visibility.Visible;
                hijau6.Visibility = Visibility.Visible;
                hijau7.Visibility = Visibility.Visible;
                timermundur.Stop();
                this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    _timerStopwatch_.Start();
                    timestop.Start();
                }));
            }
        }

        /// <summary>
        /// Formats the stopwatch as minutes, seconds and milliseconds, so 65.25 s elapsed shows
        /// 01:05:250. After Stop_Drag or key O zeroes the stopwatch, the label shows 00:00:000.
        /// </summary>
        private void DashboardDisplayHandler()
        {
            stopwatch.Content = _timerStopwatch_.Elapsed.ToString(@"mm\:ss\:fff");
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Key S starts the countdown and clears IsFinishDrag. Unlike Start_Drag, it does not
            // clear the distance display.
            if (e.Key == Key.S)
            {
                IsFinishDrag = false;
                this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    timermundur.Start();
                }));
            }
            // Key O puts the stopwatch, timerawal and the merah and hijau elements back to their
            // pre-run state, as Stop_Drag does. It leaves timermundur and timestop running if they
            // are.
            if (e.Key == Key.O)
            {
                this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    _timerStopwatch_.Stop();
                    _timerStopwatch_.Reset();
                    timerawal = 10;
                    merah1.Visibility = Visibility.Visible;
                    merah2.Visibility = Visibility.Visible;
                    merah3.Visibility = Visibility.Visible;
                    merah4.Visibility = Visibility.Visible;
                    merah5.Visibility = Visibility.Visible;
                    merah6.Visibility = Visibility.Visible;
                    merah7.Visibility = Visibility.Visible;
                    hijau1.Visibility = Visibility.Hidden;
                    hijau2.Visibility = Visibility.Hidden;
                    hijau3.Visibility = Visibility.Hidden;
                    hijau4.Visibility = Visibility.Hidden;
                    hijau5.Visibility = Visibility.Hidden;
                    hijau6.Visibility = Visibility.Hidden;
                    hijau7.Visibility = Visibility.Hidden;
                }));
            }
        }

        /// <summary>
        /// Returns the window to its pre-run state. Both run timers stop, the stopwatch is stopped
        /// and zeroed, timerawal goes back to 10 so the next countdown can reach zero, and the
        /// merah elements show instead of the hijau ones. The sampling timer keeps running.
        /// </summary>
        public void Stop_Drag()
        {
            // Dispatcher.Invoke runs the whole reset on the window's dispatcher thread and waits,
            // since the reset changes window elements.
            this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                timermundur.Stop();
                timestop.Stop();
                _timerStopwatch_.Stop();
                _timerStopwatch_.Reset();
                timerawal = 10;
                merah1.Visibility = Visibility.Visible;
                merah2.Visibility = Visibility.Visible;
                merah3.Visibility = Visibility.Visible;
                merah4.Visibility = Visibility.Visible;
                merah5.Visibility = Visibility.Visible;
                merah6.Visibility = Visibility.Visible;
                merah7.Visibility = Visibility.Visible;
                hijau1.Visibility = Visibility.Hidden;
                hijau2.Visibility = Visibility.Hidden;
                hijau3.Visibility = Visibility.Hidden;
                hijau4.Visibility = Visibility.Hidden;
                hijau5.Visibility = Visibility.Hidden;
                hijau6.Visibility = Visibility.Hidden;
                hijau7.Visibility = Visibility.Hidden;
            }));
        }
        /// <summary>
        /// Begins a run: it zeroes the distance readout, clears the finish flag so Timestop_Tick
        /// can end this run, and starts the countdown. It does not reset timerawal, so it relies on
        /// the reset done by construction, Stop_Drag or key O.
        /// </summary>
        public void Start_Drag()
        {
            // This zero shows only until the next sampling tick writes Distance / 100.
            AngkaDigitalDistance.Value = 0;
            IsFinishDrag = false;
            this.Dispatcher.Invoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                timermundur.Start();
            }));
        }

        public Font DefaultFont { get; private set; }


        /// <summary>
        /// Builds the power and torque chart inside nChartControl2. A Cartesian chart fills the
        /// control, with power on the left PrimaryY axis in cyan, torque on the right SecondaryY
        /// axis in yellow, and RPM on PrimaryX docked at the top with a fixed 0 to 16000 range.
        /// </summary>
        private void NevronChartInit()
        {
            // Create chart container
            chart = new NCartesianChart();
            this.nChartControl2.Panels.Add(chart);

            // Set the container bounds
            chart.Margins = new NMarginsL(new NLength(2, NRelativeUnit.ParentPercentage), new NLength(13, NRelativeUnit.ParentPercentage), new NLength(2, NRelativeUnit.ParentPercentage), new NLength(8, NRelativeUnit.ParentPercentage));
            // The margins above are relative to the control, so the plot keeps its proportions
            // when the window is resized.
            chart.BoundsMode = BoundsMode.Stretch;
            chart.DockMode = PanelDockMode.Fill;

            // Make the back wall black
            chart.Wall(ChartWallType.Back).FillStyle = new NColorFillStyle(Color.Black);


            chart.Wall(ChartWallType.Back).FillStyle = new NColorFillStyle(Color.Black);

            NStyleSheet.CreatePredefinedStyleSheet(PredefinedStyleSheet.Dark); // Predefined Dark stylesheet

            // This SecondaryY range is replaced by SetChartAxis, as axis2's view.
            chart.Axis(StandardAxis.SecondaryY).View = new NRangeAxisView(new NRange1DD(0, 100), true, true);

            chart.Axis(StandardAxis.SecondaryY).Visible = false;
            // axis1, axis2 and axis3 keep the chart's standard axes, so SetChartAxis and the
            // styling below can change them later.
            axis1 = chart.Axis(StandardAxis.PrimaryY);
            // axis2 is the chart's SecondaryY axis. It is titled for torque, docked at the right,
            // and SetChartAxis sets its range together with the power axis.
            axis2 = chart.Axis(StandardAxis.SecondaryY);
            axis2.Visible = true;

            axis3 = chart.Axis(StandardAxis.PrimaryX);
            axis3.Visible = true;            
           

            NLinearScaleConfigurator leftScalar = new NLinearScaleConfigurator();
            System.Drawing.Color cyan = System.Drawing.Color.Cyan;
            System.Drawing.Color yellow = System.Drawing.Color.Yellow;
            System.Drawing.Color white = System.Drawing.Color.White;
            System.Drawing.Color red = System.Drawing.Color.Yellow;

            // Left scalar configurator
            axis1.ScaleConfigurator = leftScalar;
            axis1.ScaleConfigurator.Title.Text = "POWER(HP)";
            axis1.ScaleConfigurator.Title.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            axis1.ScaleConfigurator.Title.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.Cyan);
            leftScalar.RulerStyle.FillStyle = new NColorFillStyle(cyan);
            leftScalar.RulerStyle.BorderStyle.Color = cyan;
            leftScalar.InnerMajorTickStyle.LineStyle.Color = cyan;
            leftScalar.OuterMajorTickStyle.LineStyle.Color = cyan;
            // Grid lines follow the power scale only and are drawn on the back wall and the floor.
            leftScalar.MajorGridStyle.ShowAtWalls = new ChartWallType[] { ChartWallType.Back, ChartWallType.Floor };
            leftScalar.LabelStyle.TextStyle.FillStyle = new NColorFillStyle(cyan);
            leftScalar.MajorGridStyle.LineStyle.Color = System.Drawing.Color.DarkGray;

            // Right scalar configurator
            NLinearScaleConfigurator rightScalar = new NLinearScaleConfigurator();
            axis2.ScaleConfigurator = rightScalar;
            axis2.ScaleConfigurator.Title.Text = "TORQUE(ft-lbs)";
            axis2.ScaleConfigurator.Title.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            axis2.ScaleConfigurator.Title.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.Yellow);
            rightScalar.RulerStyle.FillStyle = new NColorFillStyle(yellow);
            rightScalar.RulerStyle.BorderStyle.Color = yellow;
            rightScalar.InnerMajorTickStyle.LineStyle.Color = yellow;
            rightScalar.OuterMajorTickStyle.LineStyle.Color = yellow;
            rightScalar.LabelStyle.TextStyle.FillStyle = new NColorFillStyle(yellow);

            //right scale2
            NLinearScaleConfigurator rightScalar1 = new NLinearScaleConfigurator();
            axis3.ScaleConfigurator = rightScalar1;
            axis3.ScaleConfigurator.Title.Text = "RPM";
            axis3.ScaleConfigurator.Title.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            axis3.ScaleConfigurator.Title.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
            rightScalar1.RulerStyle.FillStyle = new NColorFillStyle(white);
            rightScalar1.RulerStyle.BorderStyle.Color = white;
            rightScalar1.InnerMajorTickStyle.LineStyle.Color = white;
            rightScalar1.OuterMajorTickStyle.LineStyle.Color = white;
            rightScalar1.LabelStyle.TextStyle.FillStyle = new NColorFillStyle(white);

            // Docking at FrontLeft, FrontRight and FrontTop puts power on the left, torque on the
            // right and RPM along the top.
            axis1.Anchor = new NDockAxisAnchor(AxisDockZone.FrontLeft, true);
            axis2.Anchor = new NDockAxisAnchor(AxisDockZone.FrontRight, true);
            axis3.Anchor = new NDockAxisAnchor(AxisDockZone.FrontTop, true);
            // Fixed RPM range that matches the 0 to 16 scale, in thousands of rpm, on the RPM
            // gauge.
            axis3.View = new NRangeAxisView(new NRange1DD(0, 16000), true, true);
            
            m_Line1 = CreateLineSeries();
            m_Line1.BorderStyle.Color = cyan;
            // UseXValues makes each line plot against its XValues, which hold RPM, instead of
            // against point index.
            m_Line1.UseXValues = true;
            this.chart.Series.Add(m_Line1);

            m_Line2 = CreateLineSeries();
            m_Line2.BorderStyle.Color = yellow;
            m_Line2.UseXValues = true;
            this.chart.Series.Add(m_Line2);
            // Torque is taken off PrimaryY and drawn against SecondaryY, the axis titled for torque.
            m_Line2.DisplayOnAxis(StandardAxis.PrimaryY, false);
            m_Line2.DisplayOnAxis(StandardAxis.SecondaryY, true);

            m_Line3 = CreateLineSeries();
            m_Line3.BorderStyle.Color = white;
            this.chart.Series.Add(m_Line3);
            m_Line3.DisplayOnAxis(StandardAxis.PrimaryY, false);
            m_Line3.DisplayOnAxis(axis3.AxisId, true);
        }

        /// <summary>
        /// Shared line setup used for every series here. Data labels are off, and sampling is on
        /// with a 5 pixel sample distance for drawing long runs.
        /// </summary>
        private NLineSeries CreateLineSeries()
        {
            NLineSeries pLineSeries = new NLineSeries();
            pLineSeries.DataLabelStyle.Visible = false;
            pLineSeries.SamplingMode = SeriesSamplingMode.Enabled;
            pLineSeries.SampleDistance = new NLength(5f,NGraphicsUnit.Pixel);
            return pLineSeries;
        }

        

        /// <summary>
        /// Creates the six top-row readouts in nChartControl3 with the same styling. They differ
        /// only in horizontal position: power at 9%, torque at 25%, AFR at 42%, battery at 58%,
        /// fuel at 75% and oil at 92% of the width, all 3% from the top. The sampling tick writes
        /// their values unscaled.
        /// </summary>
        private void AngkaInitDigital()
        {
            // This one border object is assigned to all six readouts.
            NEdgeBorderStyle pNeBorder = new NEdgeBorderStyle(BorderShape.RoundedRect);
            pNeBorder.InnerBevelFillStyle = new NColorFillStyle(Color.DarkCyan);
            pNeBorder.MiddleBevelFillStyle = new NColorFillStyle(Color.Black);
            pNeBorder.OuterBevelFillStyle = new NColorFillStyle(Color.Black);
            pNeBorder.OuterBevelWidth = new NLength(0, NGraphicsUnit.Point);
            pNeBorder.MiddleBevelWidth = new NLength(0, NGraphicsUnit.Point);
            pNeBorder.InnerBevelWidth = new NLength(2, NGraphicsUnit.Point);

            AngkaDigitalOil = new NNumericDisplayPanel();
            AngkaDigitalOil.BorderStyle = pNeBorder;
            AngkaDigitalOil.Location = new NPointL(new NLength(92, NRelativeUnit.ParentPercentage), new NLength(3, NRelativeUnit.ParentPercentage));
            AngkaDigitalOil.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalOil.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalOil.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalOil.CellSize = new NSizeL(new NLength(12, NGraphicsUnit.Point), new NLength(23, NGraphicsUnit.Point));
            AngkaDigitalOil.DecimalCellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point), new NLength(20, NGraphicsUnit.Point));
            AngkaDigitalOil.ShowDecimalSeparator = true;
            AngkaDigitalOil.CellAlignment = VertAlign.Center;
            AngkaDigitalOil.BackgroundFillStyle = new NColorFillStyle(Color.Black);
            AngkaDigitalOil.LitFillStyle = new NColorFillStyle(Color.Aqua);
            AngkaDigitalOil.DecimalLitFillStyle = new NColorFillStyle(Color.White);
            AngkaDigitalOil.CellCountMode = DisplayCellCountMode.Auto; // will adjust to number of cells automatically
            AngkaDigitalOil.DisplayStyle = DisplayStyle.SevenSegmentNormal;
            // This 3 pt width replaces the 2 pt width set above. The same pair appears in every
            // readout, so the later line is the one in effect each time.
            AngkaDigitalOil.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalOil.CellCount = 6;
            // Decimal formatting is on here and the decimal separator is shown, whereas the RPM,
            // speed and distance readouts turn both off.
            AngkaDigitalOil.EnableDecimalFormatting = true;
            AngkaDigitalOil.Padding = new NMarginsL(6, 3, 6, 3);
            AngkaDigitalOil.Value = 0;
            AngkaDigitalOil.Visible = true;
            nChartControl3.Panels.Add(AngkaDigitalOil);

            AngkaDigitalFuel = new NNumericDisplayPanel();
            AngkaDigitalFuel.BorderStyle = pNeBorder;
            AngkaDigitalFuel.Location = new NPointL(new NLength(75, NRelativeUnit.ParentPercentage), new NLength(3, NRelativeUnit.ParentPercentage));
            AngkaDigitalFuel.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalFuel.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalFuel.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalFuel.CellSize = new NSizeL(new NLength(12, NGraphicsUnit.Point), new NLength(23, NGraphicsUnit.Point));
            AngkaDigitalFuel.DecimalCellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point), new NLength(20, NGraphicsUnit.Point));
            AngkaDigitalFuel.ShowDecimalSeparator = true;
            AngkaDigitalFuel.CellAlignment = VertAlign.Center;
            AngkaDigitalFuel.BackgroundFillStyle = new NColorFillStyle(Color.Black);
            AngkaDigitalFuel.LitFillStyle = new NColorFillStyle(Color.Aqua);
            AngkaDigitalFuel.DecimalLitFillStyle = new NColorFillStyle(Color.White);
            AngkaDigitalFuel.CellCountMode = DisplayCellCountMode.Auto; // will adjust to number of cells automatically
            AngkaDigitalFuel.DisplayStyle = DisplayStyle.SevenSegmentNormal;
            AngkaDigitalFuel.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalFuel.CellCount = 6;
            AngkaDigitalFuel.EnableDecimalFormatting = true;
            AngkaDigitalFuel.Padding = new NMarginsL(6, 3, 6, 3);
            AngkaDigitalFuel.Value = 0;
            AngkaDigitalFuel.Visible = true;
            nChartControl3.Panels.Add(AngkaDigitalFuel);

            AngkaDigitalAfr = new NNumericDisplayPanel();
            AngkaDigitalAfr.BorderStyle = pNeBorder;
            AngkaDigitalAfr.Location = new NPointL(new NLength(42, NRelativeUnit.ParentPercentage), new NLength(3, NRelativeUnit.ParentPercentage));
            AngkaDigitalAfr.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalAfr.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalAfr.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalAfr.CellSize = new NSizeL(new NLength(12, NGraphicsUnit.Point), new NLength(23, NGraphicsUnit.Point));
            AngkaDigitalAfr.DecimalCellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point), new NLength(20, NGraphicsUnit.Point));
            AngkaDigitalAfr.ShowDecimalSeparator = true;
            AngkaDigitalAfr.CellAlignment = VertAlign.Center;
            AngkaDigitalAfr.BackgroundFillStyle = new NColorFillStyle(Color.Black);
            AngkaDigitalAfr.LitFillStyle = new NColorFillStyle(Color.Aqua);
            AngkaDigitalAfr.DecimalLitFillStyle = new NColorFillStyle(Color.White);
            AngkaDigitalAfr.CellCountMode = DisplayCellCountMode.Auto; // will adjust to number of cells automatically
            AngkaDigitalAfr.DisplayStyle = DisplayStyle.SevenSegmentNormal;
            AngkaDigitalAfr.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalAfr.CellCount = 6;
            AngkaDigitalAfr.EnableDecimalFormatting = true;
            AngkaDigitalAfr.Padding = new NMarginsL(6, 3, 6, 3);
            AngkaDigitalAfr.Value =0;
            AngkaDigitalAfr.Visible = true;
            nChartControl3.Panels.Add(AngkaDigitalAfr);

            AngkaDigitalPower = new NNumericDisplayPanel();
            AngkaDigitalPower.BorderStyle = pNeBorder;
            AngkaDigitalPower.Location = new NPointL(new NLength(9, NRelativeUnit.ParentPercentage), new NLength(3, NRelativeUnit.ParentPercentage));
            AngkaDigitalPower.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalPower.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalPower.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalPower.CellSize = new NSizeL(new NLength(12, NGraphicsUnit.Point), new NLength(23, NGraphicsUnit.Point));
            AngkaDigitalPower.DecimalCellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point), new NLength(20, NGraphicsUnit.Point));
            AngkaDigitalPower.ShowDecimalSeparator = true;
            AngkaDigitalPower.CellAlignment = VertAlign.Center;
            AngkaDigitalPower.BackgroundFillStyle = new NColorFillStyle(Color.Black);
            AngkaDigitalPower.LitFillStyle = new NColorFillStyle(Color.Aqua);
            AngkaDigitalPower.DecimalLitFillStyle = new NColorFillStyle(Color.White);
            AngkaDigitalPower.CellCountMode = DisplayCellCountMode.Auto; // will adjust to number of cells automatically
            AngkaDigitalPower.DisplayStyle = DisplayStyle.SevenSegmentNormal;
            AngkaDigitalPower.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalPower.CellCount = 6;
            AngkaDigitalPower.EnableDecimalFormatting = true;
            AngkaDigitalPower.Padding = new NMarginsL(6, 3, 6, 3);
            AngkaDigitalPower.Value = 0;
            AngkaDigitalPower.Visible = true;
            nChartControl3.Panels.Add(AngkaDigitalPower);

            AngkaDigitalBatt = new NNumericDisplayPanel();
            AngkaDigitalBatt.BorderStyle = pNeBorder;
            AngkaDigitalBatt.Location = new NPointL(new NLength(58, NRelativeUnit.ParentPercentage), new NLength(3, NRelativeUnit.ParentPercentage));
            AngkaDigitalBatt.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalBatt.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalBatt.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalBatt.CellSize = new NSizeL(new NLength(12, NGraphicsUnit.Point), new NLength(23, NGraphicsUnit.Point));
            AngkaDigitalBatt.DecimalCellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point), new NLength(20, NGraphicsUnit.Point));
            AngkaDigitalBatt.ShowDecimalSeparator = true;
            AngkaDigitalBatt.CellAlignment = VertAlign.Center;
            AngkaDigitalBatt.BackgroundFillStyle = new NColorFillStyle(Color.Black);
            AngkaDigitalBatt.LitFillStyle = new NColorFillStyle(Color.Aqua);
            AngkaDigitalBatt.DecimalLitFillStyle = new NColorFillStyle(Color.White);
            AngkaDigitalBatt.CellCountMode = DisplayCellCountMode.Auto; // will adjust to number of cells automatically
            AngkaDigitalBatt.DisplayStyle = DisplayStyle.SevenSegmentNormal;
            AngkaDigitalBatt.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalBatt.CellCount = 6;
            AngkaDigitalBatt.EnableDecimalFormatting = true;
            AngkaDigitalBatt.Padding = new NMarginsL(6, 3, 6, 3);
            AngkaDigitalBatt.Value = 0;
            AngkaDigitalBatt.Visible = true;
            nChartControl3.Panels.Add(AngkaDigitalBatt);

            AngkaDigitalTorsi = new NNumericDisplayPanel();
            AngkaDigitalTorsi.BorderStyle = pNeBorder;
            AngkaDigitalTorsi.Location = new NPointL(new NLength(25, NRelativeUnit.ParentPercentage), new NLength(3, NRelativeUnit.ParentPercentage));
            AngkaDigitalTorsi.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalTorsi.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalTorsi.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalTorsi.CellSize = new NSizeL(new NLength(12, NGraphicsUnit.Point), new NLength(23, NGraphicsUnit.Point));
            AngkaDigitalTorsi.DecimalCellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point), new NLength(20, NGraphicsUnit.Point));
            AngkaDigitalTorsi.ShowDecimalSeparator = true;
            AngkaDigitalTorsi.CellAlignment = VertAlign.Center;
            AngkaDigitalTorsi.BackgroundFillStyle = new NColorFillStyle(Color.Black);
            AngkaDigitalTorsi.LitFillStyle = new NColorFillStyle(Color.Aqua);
            AngkaDigitalTorsi.DecimalLitFillStyle = new NColorFillStyle(Color.White);
            AngkaDigitalTorsi.CellCountMode = DisplayCellCountMode.Auto; // will adjust to number of cells automatically
            AngkaDigitalTorsi.DisplayStyle = DisplayStyle.SevenSegmentNormal;
            AngkaDigitalTorsi.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalTorsi.CellCount = 6;
            AngkaDigitalTorsi.EnableDecimalFormatting = true;
            AngkaDigitalTorsi.Padding = new NMarginsL(6, 3, 6, 3);
            AngkaDigitalTorsi.Value = 0;
            AngkaDigitalTorsi.Visible = true;
            nChartControl3.Panels.Add(AngkaDigitalTorsi);
        }

        /// <summary>
        /// Builds the two radial gauges in nChartControl1: RPM on a 0 to 16 axis and speed on a 0
        /// to 180 axis. Each sweeps 270 degrees from 135 and has a dampened needle, a digital
        /// readout and two title labels. The RPM gauge also carries the distance readout. Both
        /// gauges get the same border and glass style objects.
        /// </summary>
        private void GaugeInit()
        {
            NEdgeBorderStyle pOuterBorder = new NEdgeBorderStyle(BorderShape.Auto);
            pOuterBorder.InnerBevelFillStyle = new NColorFillStyle(Color.Red);
            pOuterBorder.MiddleBevelFillStyle = new NColorFillStyle(Color.Black);
            pOuterBorder.OuterBevelFillStyle = new NColorFillStyle(Color.Black);
            NGlassEffectStyle pGlass = new NGlassEffectStyle();
            pGlass.EdgeDepth = new NLength(2, NRelativeUnit.ParentPercentage);
            pGlass.EdgeOffset = new NLength(-2, NGraphicsUnit.Point);
            pGlass.DarkColor = Color.SpringGreen;
            pGlass.LightColor = Color.SpringGreen;
            //Set Rpm Gauge
            GaugeRpm = new NRadialGaugePanel();
            GaugeRpm.PaintEffect = pGlass;
            GaugeRpm.BorderStyle = pOuterBorder;
            GaugeRpm.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            GaugeRpm.Location = new NPointL(new NLength(20, NRelativeUnit.ParentPercentage), new NLength(50, NRelativeUnit.ParentPercentage));
            // A size of 105% of the parent, with centres at 20% and 81% across, places the two
            // gauges side by side.
            GaugeRpm.Size = new NSizeL(new NLength(105, NRelativeUnit.ParentPercentage), new NLength(105, NRelativeUnit.ParentPercentage));
            GaugeRpm.BackgroundFillStyle = new NGradientFillStyle(GradientStyle.Vertical, GradientVariant.Variant1, System.Drawing.Color.Blue, System.Drawing.Color.Black);

            NGaugeAxis pRadialAxis = GaugeRpm.Axes[0] as NGaugeAxis;
            // The axis is in thousands of rpm; the sampling tick divides Rpm by 1000 to match.
            pRadialAxis.Range = new NRange1DD(0, 16);
            NStandardScaleConfigurator pScaleConfigurator = pRadialAxis.ScaleConfigurator as NStandardScaleConfigurator;

            // The red section covers 12 to 16, the top quarter of the 0 to 16 axis.
            ConfigureScaleGaugeBaru(pScaleConfigurator, new NRange1DD(12, 16));
            // Starts at 135 degrees and sweeps 270, leaving a 90 degree gap in the dial.
            GaugeRpm.BeginAngle = 135;
            GaugeRpm.SweepAngle = 270;

            IndicatorRpm = new NRangeIndicator();
            IndicatorRpm.Value = 0;
            IndicatorRpm.FillStyle = new NGradientFillStyle(GradientStyle.DiagonalLeft, GradientVariant.Variant1, Color.Yellow, Color.Red);
            IndicatorRpm.StrokeStyle.Color = Color.DarkBlue;
            IndicatorRpm.EndWidth = new NLength(20);
            GaugeRpm.Indicators.Add(IndicatorRpm);

            NeedleRpm = new NNeedleValueIndicator();
            NeedleRpm.Value = 0;
            NeedleRpm.Shape.FillStyle = new NGradientFillStyle(GradientStyle.Cone, GradientVariant.Variant1, Color.White, Color.Red);
            NeedleRpm.Shape.StrokeStyle.Color = Color.Red;
            // With dampening on, the needle moves to each new value in steps instead of one jump.
            // RPM uses 2 steps and speed uses 1.
            NeedleRpm.DampeningInterval = 1;
            NeedleRpm.DampeningSteps = 2;
            NeedleRpm.EnableDampening = true;
            GaugeRpm.Indicators.Add(NeedleRpm);

            NEdgeBorderStyle pNeBorder = new NEdgeBorderStyle(BorderShape.RoundedRect);
            pNeBorder.InnerBevelFillStyle = new NColorFillStyle(Color.DarkCyan);
            pNeBorder.MiddleBevelFillStyle = new NColorFillStyle(Color.Black);
            pNeBorder.OuterBevelFillStyle = new NColorFillStyle(Color.Black);
            pNeBorder.OuterBevelWidth = new NLength(0, NGraphicsUnit.Point);
            pNeBorder.MiddleBevelWidth = new NLength(0, NGraphicsUnit.Point);
            pNeBorder.InnerBevelWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalRpm = new NNumericDisplayPanel();
            AngkaDigitalRpm.BorderStyle = pNeBorder;
            AngkaDigitalRpm.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(75, NRelativeUnit.ParentPercentage));
            AngkaDigitalRpm.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalRpm.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalRpm.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalRpm.CellSize = new NSizeL(new NLength(15, NGraphicsUnit.Point), new NLength(30, NGraphicsUnit.Point));
            AngkaDigitalRpm.DecimalCellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point), new NLength(20, NGraphicsUnit.Point));
            AngkaDigitalRpm.ShowDecimalSeparator = false;
            AngkaDigitalRpm.CellAlignment = VertAlign.Center;
            AngkaDigitalRpm.BackgroundFillStyle = new NColorFillStyle(Color.Black);
            AngkaDigitalRpm.LitFillStyle = new NColorFillStyle(Color.Aqua);
            AngkaDigitalRpm.CellCountMode = DisplayCellCountMode.Auto; // will adjust to number of cells automatically
            AngkaDigitalRpm.DisplayStyle = DisplayStyle.SevenSegmentNormal;
            AngkaDigitalRpm.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalRpm.CellCount = 6;
            AngkaDigitalRpm.EnableDecimalFormatting = false;
            AngkaDigitalRpm.Padding = new NMarginsL(6, 3, 6, 3);
            AngkaDigitalRpm.Value = 0;
            GaugeRpm.ChildPanels.Add(AngkaDigitalRpm);

            AngkaDigitalDistance = new NNumericDisplayPanel();
            AngkaDigitalDistance.BorderStyle = pNeBorder;
            // Sits at 79% across the RPM gauge face. It shows the raw distance divided by 100 in
            // five cells, drawn left to right with 45 units of left padding.
            AngkaDigitalDistance.Location = new NPointL(new NLength(79, NRelativeUnit.ParentPercentage), new NLength(50, NRelativeUnit.ParentPercentage));
            AngkaDigitalDistance.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalDistance.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalDistance.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalDistance.CellSize = new NSizeL(new NLength(30, NGraphicsUnit.Point), new NLength(40, NGraphicsUnit.Point));
            AngkaDigitalDistance.DecimalCellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point), new NLength(20, NGraphicsUnit.Point));
            AngkaDigitalDistance.ShowDecimalSeparator = false;
            AngkaDigitalDistance.CellAlignment = VertAlign.Top;
            AngkaDigitalDistance.BackgroundFillStyle = new NColorFillStyle(Color.Black);
            AngkaDigitalDistance.LitFillStyle = new NColorFillStyle(Color.Aqua);
            // Fixed mode keeps exactly five cells, unlike the readouts set to Auto.
            AngkaDigitalDistance.CellCountMode = DisplayCellCountMode.Fixed;
            AngkaDigitalDistance.DisplayDirection = DisplayDirection.LeftToRight;
            AngkaDigitalDistance.DisplayStyle = DisplayStyle.SevenSegmentNormal;
            AngkaDigitalDistance.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalDistance.CellCount = 5;
            AngkaDigitalDistance.EnableDecimalFormatting = false;
            AngkaDigitalDistance.Padding = new NMarginsL(45, 3, 6, 3);
            AngkaDigitalDistance.Value = 0;
            AngkaDigitalDistance.Visible = true;
            GaugeRpm.ChildPanels.Add(AngkaDigitalDistance);

            //gauge speed
            GaugeSpeed = new NRadialGaugePanel();
            GaugeSpeed.PaintEffect = pGlass;
            GaugeSpeed.BorderStyle = pOuterBorder;
            GaugeSpeed.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            GaugeSpeed.Location = new NPointL(new NLength(81, NRelativeUnit.ParentPercentage), new NLength(50, NRelativeUnit.ParentPercentage));
            GaugeSpeed.Size = new NSizeL(new NLength(105, NRelativeUnit.ParentPercentage), new NLength(105, NRelativeUnit.ParentPercentage));
            GaugeSpeed.BackgroundFillStyle = new NGradientFillStyle(GradientStyle.Vertical, GradientVariant.Variant1, System.Drawing.Color.Blue, System.Drawing.Color.Black);

            NGaugeAxis pRadialAxis1 = GaugeSpeed.Axes[0] as NGaugeAxis;
            pRadialAxis1.Range = new NRange1DD(0, 180);
            NStandardScaleConfigurator pScaleConfigurator1 = pRadialAxis1.ScaleConfigurator as NStandardScaleConfigurator;
            // The red section is the top quarter of this 0–180 scale, as 12–16 is on the RPM gauge.
            ConfigureScaleGaugeBaru(pScaleConfigurator1, new NRange1DD(135, 180));
            GaugeSpeed.BeginAngle = 135;
            GaugeSpeed.SweepAngle = 270;

            IndicatorSpeed = new NRangeIndicator();
            IndicatorSpeed.Value = 0;
            IndicatorSpeed.FillStyle = new NGradientFillStyle(GradientStyle.DiagonalLeft, GradientVariant.Variant1, Color.Yellow, Color.Red);
            IndicatorSpeed.StrokeStyle.Color = Color.DarkBlue;
            IndicatorSpeed.EndWidth = new NLength(200);

            NeedleSpeed = new NNeedleValueIndicator();
            NeedleSpeed.Value = 0;
            NeedleSpeed.Shape.FillStyle = new NGradientFillStyle(GradientStyle.Cone, GradientVariant.Variant1, Color.White, Color.Red);
            NeedleSpeed.Shape.StrokeStyle.Color = Color.Red;
            NeedleSpeed.DampeningInterval = 1;
            NeedleSpeed.DampeningSteps = 1;
            NeedleSpeed.EnableDampening = true;
            GaugeSpeed.Indicators.Add(NeedleSpeed);
            
            AngkaDigitalSpeed = new NNumericDisplayPanel();
            AngkaDigitalSpeed.BorderStyle = pNeBorder;
            AngkaDigitalSpeed.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(75, NRelativeUnit.ParentPercentage));
            AngkaDigitalSpeed.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalSpeed.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalSpeed.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalSpeed.CellSize = new NSizeL(new NLength(15, NGraphicsUnit.Point), new NLength(30, NGraphicsUnit.Point));
            AngkaDigitalSpeed.DecimalCellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point), new NLength(20, NGraphicsUnit.Point));
            AngkaDigitalSpeed.ShowDecimalSeparator = false;
            AngkaDigitalSpeed.CellAlignment = VertAlign.Center;
            AngkaDigitalSpeed.BackgroundFillStyle = new NColorFillStyle(Color.Black);
            AngkaDigitalSpeed.LitFillStyle = new NColorFillStyle(Color.Aqua);
            AngkaDigitalSpeed.CellCountMode = DisplayCellCountMode.Auto; // will adjust to number of cells automatically
            AngkaDigitalSpeed.DisplayStyle = DisplayStyle.SevenSegmentNormal;
            AngkaDigitalSpeed.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalSpeed.CellCount = 6;
            AngkaDigitalSpeed.EnableDecimalFormatting = false;
            AngkaDigitalSpeed.Padding = new NMarginsL(6, 3, 6, 3);
            AngkaDigitalSpeed.Value = 0;
            GaugeSpeed.ChildPanels.Add(AngkaDigitalSpeed);

            //label digital display
            NLabel Judul1 = new NLabel("ENGINE RPM");
            Judul1.ContentAlignment = ContentAlignment.BottomCenter;
            Judul1.TextStyle.FontStyle.Name = "Palatino Linotype";
            Judul1.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            Judul1.TextStyle.FillStyle = new NColorFillStyle(Color.White);
            Judul1.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;
            Judul1.BoundsMode = BoundsMode.Fit;
            Judul1.UseAutomaticSize = false;
            Judul1.Size = new NSizeL(new NLength(60, NRelativeUnit.ParentPercentage), new NLength(7, NRelativeUnit.ParentPercentage));
            Judul1.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(35, NRelativeUnit.ParentPercentage));
            Judul1.Cache = true;

            NLabel Judul2 = new NLabel("(rpmx1000)");
            Judul2.ContentAlignment = ContentAlignment.BottomCenter;
            Judul2.TextStyle.FontStyle.Name = "Palatino Linotype";
            Judul2.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            Judul2.TextStyle.FillStyle = new NColorFillStyle(Color.White);
            Judul2.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;
            Judul2.BoundsMode = BoundsMode.Fit;
            Judul2.UseAutomaticSize = false;
            Judul2.Size = new NSizeL(new NLength(60, NRelativeUnit.ParentPercentage), new NLength(7, NRelativeUnit.ParentPercentage));
            Judul2.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(40, NRelativeUnit.ParentPercentage));
            Judul2.Cache = true;

            NLabel Judul3 = new NLabel("SPEED");
            Judul3.ContentAlignment = ContentAlignment.BottomCenter;
            Judul3.TextStyle.FontStyle.Name = "Palatino Linotype";
            Judul3.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            Judul3.TextStyle.FillStyle = new NColorFillStyle(Color.White);
            Judul3.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;
            Judul3.BoundsMode = BoundsMode.Fit;
            Judul3.UseAutomaticSize = false;
            Judul3.Size = new NSizeL(new NLength(60, NRelativeUnit.ParentPercentage), new NLength(7, NRelativeUnit.ParentPercentage));
            Judul3.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(35, NRelativeUnit.ParentPercentage));
            Judul3.Cache = true;

            NLabel Judul4 = new NLabel("(kph)");
            Judul4.ContentAlignment = ContentAlignment.BottomCenter;
            Judul4.TextStyle.FontStyle.Name = "Palatino Linotype";
            Judul4.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            Judul4.TextStyle.FillStyle = new NColorFillStyle(Color.White);
            Judul4.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;
            Judul4.BoundsMode = BoundsMode.Fit;
            Judul4.UseAutomaticSize = false;
            Judul4.Size = new NSizeL(new NLength(60, NRelativeUnit.ParentPercentage), new NLength(7, NRelativeUnit.ParentPercentage));
            Judul4.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(40, NRelativeUnit.ParentPercentage));
            Judul4.Cache = true;

            this.GaugeRpm.ChildPanels.Add(Judul1);
            this.GaugeRpm.ChildPanels.Add(Judul2);
            this.GaugeSpeed.ChildPanels.Add(Judul3);
            this.GaugeSpeed.ChildPanels.Add(Judul4);

            // Both gauges are added only after their labels and readouts are attached as child
            // panels.
            this.nChartControl1.Panels.Add(GaugeSpeed);
            this.nChartControl1.Panels.Add(GaugeRpm);
        }

        /// <summary>
        /// Styles a gauge scale from the Gauge4 preset and adds one section over redRange. The
        /// section's ticks and labels are white, bold Arial 11, the same as the rest of the scale.
        /// It is called for both gauges, each with its own range.
        /// </summary>
        private void ConfigureScaleGaugeBaru(NStandardScaleConfigurator scalerpm, NRange1DD redRange)
        {
            scalerpm.SetPredefinedScaleStyle(PredefinedScaleStyle.Gauge4);
            scalerpm.LabelStyle.TextStyle.FontStyle = new NFontStyle("Arial", 11, System.Drawing.FontStyle.Bold);
            scalerpm.LabelStyle.TextStyle.FillStyle = new NColorFillStyle(Color.White);
            // A fixed angle of 0 keeps the labels upright instead of turned along the arc.
            scalerpm.LabelStyle.Angle = new NScaleLabelAngle(ScaleLabelAngleMode.FixedAngle, 0.0f);

            scalerpm.MinorTickCount = 1;

            scalerpm.RulerStyle.BorderStyle.Width = new NLength(0);
            // An alpha of 125 makes the ruler a half-transparent slate gray over the blue gauge
            // background.
            scalerpm.RulerStyle.FillStyle = new NColorFillStyle(Color.FromArgb(125, Color.SlateGray));

            // THE RED REGION
            NScaleSectionStyle redSection = new NScaleSectionStyle();
            redSection.Range = redRange;
            redSection.MajorTickFillStyle = new NColorFillStyle(Color.White);
            redSection.MinorTickFillStyle = new NColorFillStyle(Color.White);

            // kode customizenya
            NTextStyle sectionTextStyle = new NTextStyle();
            sectionTextStyle.FillStyle = new NGradientFillStyle(Color.White,Color.White);
            sectionTextStyle.FontStyle = new NFontStyle("Arial", 11, System.Drawing.FontStyle.Bold);
            redSection.LabelTextStyle = sectionTextStyle;

            scalerpm.Sections.Add(redSection);
        }
    }
}
