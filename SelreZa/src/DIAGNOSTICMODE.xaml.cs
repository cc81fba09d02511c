/*
 * Shows live vehicle and battery diagnostics in a WPF window, using Nevron chart objects. The
 * constructor builds a multi-axis line chart and a row of radial gauge panels, then starts a 20 ms
 * timer. Another part of the program pushes raw readings through SetValueDiagnostic, which scales
 * them into shared fields. Each timer tick appends the nonzero fields to the line series, trims
 * old points once enough samples exist, and writes the battery verdict, CCA and
 * internal-resistance text to labels. Choosing a battery profile in the combo box fills the spec
 * labels and sends the profile index back through MainWindow, and the button sends a start command
 * the same way.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Nevron.Chart;
using Nevron.GraphicsCore;
using MethodInvoker = System.Windows.Forms.MethodInvoker;

namespace SelreZa
{
    /// <summary>
    /// Interaction logic for DIAGNOSTICMODE.xaml
    /// </summary>
    public partial class DIAGNOSTICMODE : Window
    {
        /// <summary>
        /// The owning main window, kept so that profile changes and the start button can send their
        /// command strings through it.
        /// </summary>
        MainWindow formmain;
        /// <summary>
        /// InitializeComponent must run before NevronInit, because NevronInit reads nChartControl1
        /// from the loaded XAML. NevronInit in turn ends by starting the update timer, so every
        /// series the tick handler touches already exists when the first tick fires.
        /// </summary>
        public DIAGNOSTICMODE(MainWindow frm)
        {
            this.formmain = frm;
            InitializeComponent();
            NevronInit();
        }

        /// <summary>
        /// Clears any panels already on the control so that the chart added by NevronChartInit is
        /// the only panel placed there in the shown code. The call order matters: NevronChartInit
        /// creates m_Line1 to m_Line6 and GaugeDashboard creates the numeric displays before
        /// OnShown starts the timer whose tick writes into them.
        /// </summary>
        private void NevronInit()
        {
            this.nChartControl1.BackgroundStyle.FrameStyle.Visible = false;
            this.nChartControl1.Panels.Clear();
            this.nChartControl1.BackgroundStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.LightSteelBlue);
            NevronChartInit();
            GaugeDashboard();
            OnShown();
        }
        /// <summary>
        /// m_Line1, m_Line2, m_Line4, m_Line5 and m_Line6 receive samples on each tick; m_Line3 is
        /// created and added to the chart but is given no values here. Each series is tied to one
        /// of the axes below by DisplayOnAxis.
        /// </summary>
        private Nevron.Chart.NLineSeries m_Line1, m_Line2, m_Line3, m_Line4, m_Line5, m_Line6;
        /// <summary>
        /// axis1 is the chart's primary Y axis and axis2, axis4, axis5 and axis6 are custom
        /// left-docked Y axes, one per plotted quantity. axis3 holds the secondary X axis
        /// reference.
        /// </summary>
        private Nevron.Chart.NAxis axis1, axis2, axis3, axis4, axis5, axis6;
        public System.Drawing.Font DefaultFont { get; private set; }
        private Nevron.Chart.NCartesianChart chart;
        /// <summary>
        /// Gains one entry on every tick where voltage or RPM is nonzero and is never cleared, so
        /// its Count works as a running sample counter that RefreshInit compares against 500 to
        /// decide when to start trimming.
        /// </summary>
        List<double> listVoltage = new List<double>();
        /// <summary>
        /// Builds one Cartesian chart where five Y scales share a single hidden X axis. Each series
        /// after the first is moved off the primary Y axis and onto its own scale, so values with
        /// very different ranges (volts, bar, km/h, thousands of RPM) can share one plot area.
        /// </summary>
        private void NevronChartInit()
        {
            chart = new Nevron.Chart.NCartesianChart();
            this.nChartControl1.Panels.Add(chart);

            //A few visual styles
            chart.Margins = new Nevron.GraphicsCore.NMarginsL(new Nevron.GraphicsCore.NLength(2, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(2, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(2, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(5, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            // Stretch together with Fill makes the chart take the whole control area, with the
            // margins above giving 2 percent on three sides and 5 percent on the last.
            chart.BoundsMode = Nevron.GraphicsCore.BoundsMode.Stretch;
            chart.DockMode = Nevron.Chart.PanelDockMode.Fill;
            chart.Wall(Nevron.Chart.ChartWallType.Back).FillStyle = new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.White);
            chart.Wall(Nevron.Chart.ChartWallType.Back).FillStyle = new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.White);

            // Apply a predefined color scheme
            Nevron.Chart.NStyleSheet.CreatePredefinedStyleSheet(Nevron.Chart.PredefinedStyleSheet.Light);

            // Get the left vertical axis
            axis1 = chart.Axis(Nevron.Chart.StandardAxis.PrimaryY);

            // Add four more vertical axes docked on the left
            axis2 = ((Nevron.Chart.NCartesianAxisCollection)chart.Axes).AddCustomAxis(Nevron.Chart.AxisOrientation.Y, Nevron.Chart.AxisDockZone.Left);
            // Custom axes are created hidden by default in Nevron, so each one is made visible
            // right after it is added.
            axis2.Visible = true;


            axis4 = ((Nevron.Chart.NCartesianAxisCollection)chart.Axes).AddCustomAxis(Nevron.Chart.AxisOrientation.Y, Nevron.Chart.AxisDockZone.Left);
            axis4.Visible = true;

            axis5 = ((Nevron.Chart.NCartesianAxisCollection)chart.Axes).AddCustomAxis(Nevron.Chart.AxisOrientation.Y, Nevron.Chart.AxisDockZone.Left);
            axis5.Visible = true;

            axis6 = ((Nevron.Chart.NCartesianAxisCollection)chart.Axes).AddCustomAxis(Nevron.Chart.AxisOrientation.Y, Nevron.Chart.AxisDockZone.Left);
            axis6.Visible = true;

            // Create the top horizontal axis
            axis3 = chart.Axis(Nevron.Chart.StandardAxis.SecondaryX);
            //Membuat axis yang tidak di tampilkan
            chart.Axis(StandardAxis.PrimaryX).View = new Nevron.Chart.NRangeAxisView(new Nevron.GraphicsCore.NRange1DD(0, 500), true, true);

            // The primary X axis is pinned to 0 to 500 and then hidden. The 500 matches the trim
            // threshold in RefreshInit, so once trimming starts the visible window holds roughly
            // the last 500 samples per series.
            chart.Axis(StandardAxis.PrimaryX).Visible = false;

            // Set axes' colors, positions, ranges and titles			
            axis1.ScaleConfigurator = new Nevron.Chart.NLinearScaleConfigurator();
            // Each axis below gets the same set of style settings (title, ruler, ticks and labels)
            // in one color, and the matching series is drawn in that color so a reader can pair
            // each line with its scale. Only axis1 also draws major grid lines on the back and
            // left walls.
            axis1.ScaleConfigurator.Title.Text = "Voltage(V)";
            axis1.ScaleConfigurator.Title.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            System.Drawing.Color axisColor1 = System.Drawing.Color.Red;
            axis1.ScaleConfigurator.Title.TextStyle.FillStyle = new Nevron.GraphicsCore.NColorFillStyle(axisColor1);
            ((Nevron.Chart.NLinearScaleConfigurator)axis1.ScaleConfigurator).RulerStyle.FillStyle = new Nevron.GraphicsCore.NColorFillStyle(axisColor1);						
			((Nevron.Chart.NLinearScaleConfigurator)axis1.ScaleConfigurator).RulerStyle.BorderStyle.Color = axisColor1;
			((Nevron.Chart.NLinearScaleConfigurator)axis1.ScaleConfigurator).InnerMajorTickStyle.LineStyle.Color = axisColor1;
			((Nevron.Chart.NLinearScaleConfigurator)axis1.ScaleConfigurator).OuterMajorTickStyle.LineStyle.Color = axisColor1;								
            ((Nevron.Chart.NLinearScaleConfigurator)axis1.ScaleConfigurator).MajorGridStyle.ShowAtWalls = new Nevron.Chart.ChartWallType[] { Nevron.Chart.ChartWallType.Back, Nevron.Chart.ChartWallType.Left };
            ((Nevron.Chart.NLinearScaleConfigurator)axis1.ScaleConfigurator).LabelStyle.TextStyle.FillStyle = new Nevron.GraphicsCore.NColorFillStyle(axisColor1);			
            ((Nevron.Chart.NLinearScaleConfigurator)axis1.ScaleConfigurator).MajorGridStyle.LineStyle.Color =System.Drawing.Color.DarkGray;
            
            // Fuel pressure scale in purple; m_Line2 is the series displayed on it.
            axis2.ScaleConfigurator = new Nevron.Chart.NLinearScaleConfigurator();
            axis2.ScaleConfigurator.Title.Text = "Fuel Pressure(Bar)";
            axis2.ScaleConfigurator.Title.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            System.Drawing.Color axisColor2 = System.Drawing.Color.Purple;
            axis2.ScaleConfigurator.Title.TextStyle.FillStyle = new Nevron.GraphicsCore.NColorFillStyle(axisColor2);
            ((Nevron.Chart.NLinearScaleConfigurator)axis2.ScaleConfigurator).RulerStyle.FillStyle = new Nevron.GraphicsCore.NColorFillStyle(axisColor2);
            ((Nevron.Chart.NLinearScaleConfigurator)axis2.ScaleConfigurator).RulerStyle.BorderStyle.Color = axisColor2;
            ((Nevron.Chart.NLinearScaleConfigurator)axis2.ScaleConfigurator).InnerMajorTickStyle.LineStyle.Color = axisColor2;
			((Nevron.Chart.NLinearScaleConfigurator)axis2.ScaleConfigurator).OuterMajorTickStyle.LineStyle.Color = axisColor2;                        
            ((Nevron.Chart.NLinearScaleConfigurator)axis2.ScaleConfigurator).LabelStyle.TextStyle.FillStyle =new Nevron.GraphicsCore.NColorFillStyle(axisColor2);

            // Oil pressure scale in blue; m_Line4 is displayed on it, though that series is drawn
            // in black.
            axis4.ScaleConfigurator = new Nevron.Chart.NLinearScaleConfigurator();
            axis4.ScaleConfigurator.Title.Text = "Oil Pressure(Bar)";
            axis4.ScaleConfigurator.Title.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            System.Drawing.Color axisColor4 = System.Drawing.Color.Blue;
            axis4.ScaleConfigurator.Title.TextStyle.FillStyle = new Nevron.GraphicsCore.NColorFillStyle(axisColor4);
			((Nevron.Chart.NLinearScaleConfigurator)axis4.ScaleConfigurator).RulerStyle.FillStyle = new Nevron.GraphicsCore.NColorFillStyle(axisColor4);			
			((Nevron.Chart.NLinearScaleConfigurator)axis4.ScaleConfigurator).RulerStyle.BorderStyle.Color = axisColor4;
			((Nevron.Chart.NLinearScaleConfigurator)axis4.ScaleConfigurator).InnerMajorTickStyle.LineStyle.Color = axisColor4;
			((Nevron.Chart.NLinearScaleConfigurator)axis4.ScaleConfigurator).OuterMajorTickStyle.LineStyle.Color = axisColor4;							
			((Nevron.Chart.NLinearScaleConfigurator)axis4.ScaleConfigurator).LabelStyle.TextStyle.FillStyle =new Nevron.GraphicsCore.NColorFillStyle(axisColor4);

            // Speed scale in green, read by m_Line5. Its 0 to 200 range set below matches the
            // speed gauge's range.
            axis5.ScaleConfigurator = new Nevron.Chart.NLinearScaleConfigurator();
            axis5.ScaleConfigurator.Title.Text = "SPEED(KPH)";
            axis5.ScaleConfigurator.Title.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            System.Drawing.Color axisColor5 = System.Drawing.Color.Green;
            axis5.ScaleConfigurator.Title.TextStyle.FillStyle = new Nevron.GraphicsCore.NColorFillStyle(axisColor5);
            ((Nevron.Chart.NLinearScaleConfigurator)axis5.ScaleConfigurator).RulerStyle.FillStyle = new Nevron.GraphicsCore.NColorFillStyle(axisColor5);
            ((Nevron.Chart.NLinearScaleConfigurator)axis5.ScaleConfigurator).RulerStyle.BorderStyle.Color = axisColor5;
            ((Nevron.Chart.NLinearScaleConfigurator)axis5.ScaleConfigurator).InnerMajorTickStyle.LineStyle.Color = axisColor5;
            ((Nevron.Chart.NLinearScaleConfigurator)axis5.ScaleConfigurator).OuterMajorTickStyle.LineStyle.Color = axisColor5;
            ((Nevron.Chart.NLinearScaleConfigurator)axis5.ScaleConfigurator).LabelStyle.TextStyle.FillStyle = new Nevron.GraphicsCore.NColorFillStyle(axisColor5);
           
            // RPM scale in black. Its view is 0 to 16 because SetValueDiagnostic divides RPM by
            // 1000, so 8000 rpm plots at 8.
            axis6.ScaleConfigurator = new Nevron.Chart.NLinearScaleConfigurator();
            axis6.ScaleConfigurator.Title.Text = "RPM";
            axis6.ScaleConfigurator.Title.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            System.Drawing.Color axisColor6 = System.Drawing.Color.Black;
            axis6.ScaleConfigurator.Title.TextStyle.FillStyle = new Nevron.GraphicsCore.NColorFillStyle(axisColor6);
            ((Nevron.Chart.NLinearScaleConfigurator)axis6.ScaleConfigurator).RulerStyle.FillStyle = new Nevron.GraphicsCore.NColorFillStyle(axisColor6);
            ((Nevron.Chart.NLinearScaleConfigurator)axis6.ScaleConfigurator).RulerStyle.BorderStyle.Color = axisColor6;
            ((Nevron.Chart.NLinearScaleConfigurator)axis6.ScaleConfigurator).InnerMajorTickStyle.LineStyle.Color = axisColor6;
            ((Nevron.Chart.NLinearScaleConfigurator)axis6.ScaleConfigurator).OuterMajorTickStyle.LineStyle.Color = axisColor6;
            ((Nevron.Chart.NLinearScaleConfigurator)axis6.ScaleConfigurator).LabelStyle.TextStyle.FillStyle = new Nevron.GraphicsCore.NColorFillStyle(axisColor6);
            
            //Docking All Axis
            axis1.Anchor = new Nevron.Chart.NDockAxisAnchor(Nevron.Chart.AxisDockZone.Left, true);
            // All five Y axes dock in the left zone, so Nevron stacks them side by side left of
            // the plot area rather than on top of each other.
            axis2.Anchor = new Nevron.Chart.NDockAxisAnchor(Nevron.Chart.AxisDockZone.Left, true);
            axis4.Anchor = new Nevron.Chart.NDockAxisAnchor(Nevron.Chart.AxisDockZone.Left, true);
            axis5.Anchor = new Nevron.Chart.NDockAxisAnchor(Nevron.Chart.AxisDockZone.Left, true);
            axis6.Anchor = new Nevron.Chart.NDockAxisAnchor(Nevron.Chart.AxisDockZone.Left, true);


         

            // Fixed views keep each scale steady while values stream in. The scales do not resize
            // to fit the data, so a value outside a range, such as 22 V on axis1 (5 to 20), is
            // drawn past the edge of the plot.
            axis1.View = new Nevron.Chart.NRangeAxisView(new Nevron.GraphicsCore.NRange1DD(5, 20), true, true); ;
            axis2.View = new Nevron.Chart.NRangeAxisView(new Nevron.GraphicsCore.NRange1DD(0, 25), true, true); ;
            axis4.View = new Nevron.Chart.NRangeAxisView(new Nevron.GraphicsCore.NRange1DD(0, 25), true, true); ;
            axis5.View = new Nevron.Chart.NRangeAxisView(new Nevron.GraphicsCore.NRange1DD(0, 200), true, true); ;
            axis6.View = new Nevron.Chart.NRangeAxisView(new Nevron.GraphicsCore.NRange1DD(0, 16), true, true); ;


            // Create 6 line series
            m_Line1 = CreateLineSeries();
            m_Line1.BorderStyle.Color = axisColor1;
            chart.Series.Add(m_Line1);

            m_Line2 = CreateLineSeries();
            m_Line2.BorderStyle.Color = axisColor2;
            chart.Series.Add(m_Line2);
            // Both calls are needed: the first adds the custom axis, the second removes the
            // default PrimaryY binding. Without the second call the series would also scale
            // against axis1's voltage range.
            m_Line2.DisplayOnAxis(axis2.AxisId, true); // Display the series on axis2
            m_Line2.DisplayOnAxis(Nevron.Chart.StandardAxis.PrimaryY, false); // Stop the series from being displayed on the primary vertical axis		

            // m_Line3 is given no DisplayOnAxis calls, so it keeps the default primary Y binding.
            m_Line3 = CreateLineSeries();
            m_Line3.BorderStyle.Color = axisColor4;
            chart.Series.Add(m_Line3);


            m_Line4 = CreateLineSeries();
            m_Line4.BorderStyle.Color = System.Drawing.Color.Black;
            chart.Series.Add(m_Line4);
            m_Line4.DisplayOnAxis(axis4.AxisId, true); // Display the series on axis4
            m_Line4.DisplayOnAxis(Nevron.Chart.StandardAxis.PrimaryY, false); // Stop the series from being displayed on the primary vertical axis		

            m_Line5 = CreateLineSeries();
            m_Line5.BorderStyle.Color = axisColor5;
            chart.Series.Add(m_Line5);
            m_Line5.DisplayOnAxis(axis5.AxisId, true); // Display the series on axis5
            m_Line5.DisplayOnAxis(Nevron.Chart.StandardAxis.PrimaryY, false); // Stop the series from being displayed on the primary vertical axis		

            m_Line6 = CreateLineSeries();
            m_Line6.BorderStyle.Color = axisColor6;
            chart.Series.Add(m_Line6);
            m_Line6.DisplayOnAxis(axis6.AxisId, true); // Display the series on axis6
            m_Line6.DisplayOnAxis(Nevron.Chart.StandardAxis.PrimaryY, false); // Stop the series from being displayed on the primary vertical axis		
        }
        /// <summary>
        /// Every series shares these settings: no data labels, and distance-based sampling. A point
        /// within 5 pixels of the last drawn point is skipped when drawing, which keeps a 20 ms
        /// sample stream from turning into a solid blob of overlapping segments.
        /// </summary>
        private Nevron.Chart.NLineSeries CreateLineSeries()
        {
            // Create a line series
            Nevron.Chart.NLineSeries series = new Nevron.Chart.NLineSeries();

            // Hide the series' data labels
            series.DataLabelStyle.Visible = false;

           
            // Sample series points by distance
            series.SamplingMode = SeriesSamplingMode.DistanceFromLastPoint;
            series.SampleDistance = new Nevron.GraphicsCore.NLength(5, Nevron.GraphicsCore.NGraphicsUnit.Pixel);

            // Return the series 
            return series;
        }
        /// <summary>
        /// Five radial gauges. Their needles, range indicators and numeric displays are held in
        /// fields declared after ConfigureScaleGaugeBaru, and all of them start at 0.
        /// </summary>
        private Nevron.Chart.NRadialGaugePanel GaugeAfr, GaugeVoltage, GaugeRPM, GaugeSpeed, GaugePressure;
        /// <summary>
        /// Builds the gauges in a row at the same height (45 percent down), placed left to right at
        /// 10, 25, 40, 55 and 70 percent for RPM, speed, voltage, AFR and pressure. Each gauge has
        /// a needle, a range bar and a 14-segment numeric display under a text caption. The
        /// pressure gauge also carries the CCA and iR numeric displays.
        /// </summary>
        private void GaugeDashboard()
        {
            // One border and one glass style object are built once and assigned to every gauge, so
            // a change to Easy or GlassStyle changes all five gauges at once.
            Nevron.GraphicsCore.NEdgeBorderStyle Easy = new Nevron.GraphicsCore.NEdgeBorderStyle(Nevron.GraphicsCore.BorderShape.Hemi);
            Easy.InnerBevelFillStyle = new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.Red);
            Easy.MiddleBevelFillStyle = new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.Black);
            Easy.OuterBevelFillStyle = new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.Black);


            Nevron.GraphicsCore.NGlassEffectStyle GlassStyle = new Nevron.GraphicsCore.NGlassEffectStyle();
            GlassStyle.EdgeDepth = new Nevron.GraphicsCore.NLength(2, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage);
            GlassStyle.EdgeOffset = new Nevron.GraphicsCore.NLength(-2, Nevron.GraphicsCore.NGraphicsUnit.Point);
            GlassStyle.DarkColor = System.Drawing.Color.SpringGreen;
            GlassStyle.LightColor = System.Drawing.Color.SpringGreen;

            // EasyRPM is the thin rectangular frame shared by every numeric display. Its outer and
            // middle bevel widths are 0, so only the 2-point inner dark-cyan bevel shows.
            Nevron.GraphicsCore.NEdgeBorderStyle EasyRPM = new Nevron.GraphicsCore.NEdgeBorderStyle(Nevron.GraphicsCore.BorderShape.Rectangle);
            EasyRPM.InnerBevelFillStyle = new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.DarkCyan);
            EasyRPM.MiddleBevelFillStyle = new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.Black);
            EasyRPM.OuterBevelFillStyle = new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.Black);
            EasyRPM.OuterBevelWidth = new Nevron.GraphicsCore.NLength(0, Nevron.GraphicsCore.NGraphicsUnit.Point);
            EasyRPM.MiddleBevelWidth = new Nevron.GraphicsCore.NLength(0, Nevron.GraphicsCore.NGraphicsUnit.Point);
            EasyRPM.InnerBevelWidth = new Nevron.GraphicsCore.NLength(2, Nevron.GraphicsCore.NGraphicsUnit.Point);

            GaugeAfr = new Nevron.Chart.NRadialGaugePanel();
            GaugeAfr.PaintEffect = GlassStyle;
            GaugeAfr.BorderStyle = Easy;
            GaugeAfr.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            GaugeAfr.Location = new Nevron.GraphicsCore.NPointL(new Nevron.GraphicsCore.NLength(55, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(45, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            GaugeAfr.Size = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(110, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(100, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            GaugeAfr.BackgroundFillStyle = new Nevron.GraphicsCore.NGradientFillStyle(Nevron.GraphicsCore.GradientStyle.VerticalCenter, Nevron.GraphicsCore.GradientVariant.Variant1, System.Drawing.Color.Blue, System.Drawing.Color.Black);
            // Axes[0] is the gauge's built-in scale. The same range is given both to the axis and
            // to ConfigureScaleGaugeBaru, so the styled scale section covers the whole dial (9 to
            // 20 here).
            Nevron.Chart.NGaugeAxis myAxisAfr = (Nevron.Chart.NGaugeAxis)GaugeAfr.Axes[0];
            myAxisAfr.Range = new Nevron.GraphicsCore.NRange1DD(9, 20);
            NStandardScaleConfigurator scalerAfr = (NStandardScaleConfigurator)myAxisAfr.ScaleConfigurator;
            ConfigureScaleGaugeBaru(scalerAfr, new Nevron.GraphicsCore.NRange1DD(9, 20));
            // The arc starts at 135 degrees and sweeps 270, so it ends at 405, which is 45
            // degrees. This leaves a 90-degree gap at the bottom of the dial, and every gauge uses
            // the same angles.
            GaugeAfr.BeginAngle = 135;
            GaugeAfr.SweepAngle = 270;

            // The range indicator fills the arc from the scale start up to Value, widening to 20
            // at its end, while the needle added next points at the same kind of value. Both begin
            // at 0.
            IndicatorAfr = new Nevron.Chart.NRangeIndicator();
            IndicatorAfr.Value = 0;
            IndicatorAfr.FillStyle = new NGradientFillStyle(GradientStyle.HorizontalCenter, GradientVariant.Variant1, System.Drawing.Color.Yellow, System.Drawing.Color.Red);
            IndicatorAfr.StrokeStyle.Color = System.Drawing.Color.DarkBlue;
            IndicatorAfr.EndWidth = new NLength(20);
            GaugeAfr.Indicators.Add(IndicatorAfr);

            NeedleAfr = new Nevron.Chart.NNeedleValueIndicator();
            NeedleAfr.Value = 0;
            NeedleAfr.Shape.FillStyle = new NGradientFillStyle(GradientStyle.Horizontal, GradientVariant.Variant1, System.Drawing.Color.White, System.Drawing.Color.Red);
            NeedleAfr.Shape.StrokeStyle.Color = System.Drawing.Color.Red;
            GaugeAfr.Indicators.Add(NeedleAfr);

            // Numeric readout placed at 50 by 65 percent of its gauge, aligned bottom-centre. It
            // has an explicit count of six 14-segment cells, and decimal formatting is on, so
            // fractional AFR values show with a separator.
            AngkaDigitalAfr = new Nevron.Chart.NNumericDisplayPanel();


            AngkaDigitalAfr.BorderStyle = EasyRPM;
            AngkaDigitalAfr.Location = new Nevron.GraphicsCore.NPointL(new Nevron.GraphicsCore.NLength(50, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(65, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            AngkaDigitalAfr.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            // SegmentWidth is assigned twice in this block; the later value of 3 points is the one
            // in effect when the panel draws.
            AngkaDigitalAfr.SegmentWidth = new Nevron.GraphicsCore.NLength(2, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalAfr.SegmentGap = new Nevron.GraphicsCore.NLength(1, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalAfr.CellSize = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(12, Nevron.GraphicsCore.NGraphicsUnit.Point), new Nevron.GraphicsCore.NLength(23, Nevron.GraphicsCore.NGraphicsUnit.Point));
            AngkaDigitalAfr.DecimalCellSize = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(10, Nevron.GraphicsCore.NGraphicsUnit.Point), new Nevron.GraphicsCore.NLength(20, Nevron.GraphicsCore.NGraphicsUnit.Point));
            AngkaDigitalAfr.ShowDecimalSeparator = true;
            AngkaDigitalAfr.CellAlignment = Nevron.VertAlign.Top;
            AngkaDigitalAfr.BackgroundFillStyle =new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalAfr.DecimalLitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalAfr.LitFillStyle =new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalAfr.CellCountMode = Nevron.Chart.DisplayCellCountMode.Explicit;
            AngkaDigitalAfr.DisplayStyle = DisplayStyle.Segment14Std;
            AngkaDigitalAfr.SegmentWidth = new Nevron.GraphicsCore.NLength(3, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalAfr.CellCount = 6;
            AngkaDigitalAfr.EnableDecimalFormatting = true;
            AngkaDigitalAfr.Padding = new Nevron.GraphicsCore.NMarginsL(6, 3, 6, 3);

            AngkaDigitalAfr.Value = 0.0;
            // Caption label with a fixed 10 by 25 percent size. With UseAutomaticSize off and
            // BoundsMode Fit, the text is scaled to fit that box instead of the box growing to fit
            // the text. Cache lets Nevron reuse the rendered label while its text stays the same.
            Nevron.Chart.NLabel keteranganRemark = new Nevron.Chart.NLabel("AFR");

            keteranganRemark.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            keteranganRemark.TextStyle.FontStyle.Name = "Palatino Linotype";
            keteranganRemark.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            keteranganRemark.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
            keteranganRemark.TextStyle.ShadowStyle.Type = Nevron.GraphicsCore.ShadowType.Right;
            keteranganRemark.BoundsMode = Nevron.GraphicsCore.BoundsMode.Fit;
            keteranganRemark.UseAutomaticSize = false;
            keteranganRemark.Size = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(10, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(25, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            keteranganRemark.Location = new Nevron.GraphicsCore.NPointL(new Nevron.GraphicsCore.NLength(50, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(25, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            keteranganRemark.Cache = true;

            // The display and caption are child panels of the gauge, so their percentage locations
            // are measured against the gauge and not against the whole chart control.
            GaugeAfr.ChildPanels.Add(AngkaDigitalAfr);
            GaugeAfr.ChildPanels.Add(keteranganRemark);

            // Voltage gauge, same build as the AFR one, with a 5 to 16 scale. Its caption sits at
            // 30 percent height instead of 25, which makes room for the longer "Voltage Battery"
            // text.
            GaugeVoltage = new Nevron.Chart.NRadialGaugePanel();
            GaugeVoltage.PaintEffect = GlassStyle;
            GaugeVoltage.BorderStyle = Easy;
            GaugeVoltage.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            GaugeVoltage.Location = new Nevron.GraphicsCore.NPointL(new Nevron.GraphicsCore.NLength(40, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(45, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            GaugeVoltage.Size = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(110, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(100, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            GaugeVoltage.BackgroundFillStyle = new Nevron.GraphicsCore.NGradientFillStyle(Nevron.GraphicsCore.GradientStyle.VerticalCenter, Nevron.GraphicsCore.GradientVariant.Variant1, System.Drawing.Color.Blue, System.Drawing.Color.Black);
            Nevron.Chart.NGaugeAxis myAxisVoltage = (Nevron.Chart.NGaugeAxis)GaugeVoltage.Axes[0];
            myAxisVoltage.Range = new Nevron.GraphicsCore.NRange1DD(5, 16);
            NStandardScaleConfigurator scalerVoltage = (NStandardScaleConfigurator)myAxisVoltage.ScaleConfigurator;
            ConfigureScaleGaugeBaru(scalerVoltage, new Nevron.GraphicsCore.NRange1DD(5, 16));
            GaugeVoltage.BeginAngle = 135;
            GaugeVoltage.SweepAngle = 270;

            IndicatorVoltage = new Nevron.Chart.NRangeIndicator();
            IndicatorVoltage.Value = 0;
            IndicatorVoltage.FillStyle = new NGradientFillStyle(GradientStyle.HorizontalCenter, GradientVariant.Variant1, System.Drawing.Color.Yellow, System.Drawing.Color.Red);
            IndicatorVoltage.StrokeStyle.Color = System.Drawing.Color.DarkBlue;
            IndicatorVoltage.EndWidth = new NLength(20);
            GaugeVoltage.Indicators.Add(IndicatorVoltage);

            NeedleVoltage = new Nevron.Chart.NNeedleValueIndicator();
            NeedleVoltage.Value = 0;
            NeedleVoltage.Shape.FillStyle = new NGradientFillStyle(GradientStyle.Horizontal, GradientVariant.Variant1, System.Drawing.Color.White, System.Drawing.Color.Red);
            NeedleVoltage.Shape.StrokeStyle.Color = System.Drawing.Color.Red;
            GaugeVoltage.Indicators.Add(NeedleVoltage);

            AngkaDigitalVoltage = new Nevron.Chart.NNumericDisplayPanel();


            AngkaDigitalVoltage.BorderStyle = EasyRPM;
            AngkaDigitalVoltage.Location = new Nevron.GraphicsCore.NPointL(new Nevron.GraphicsCore.NLength(50, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(65, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            AngkaDigitalVoltage.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalVoltage.SegmentWidth = new Nevron.GraphicsCore.NLength(2, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalVoltage.SegmentGap = new Nevron.GraphicsCore.NLength(1, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalVoltage.CellSize = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(12, Nevron.GraphicsCore.NGraphicsUnit.Point), new Nevron.GraphicsCore.NLength(23, Nevron.GraphicsCore.NGraphicsUnit.Point));
            AngkaDigitalVoltage.DecimalCellSize = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(10, Nevron.GraphicsCore.NGraphicsUnit.Point), new Nevron.GraphicsCore.NLength(20, Nevron.GraphicsCore.NGraphicsUnit.Point));
            AngkaDigitalVoltage.ShowDecimalSeparator = true;
            AngkaDigitalVoltage.CellAlignment = Nevron.VertAlign.Top;
            AngkaDigitalVoltage.BackgroundFillStyle = new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalVoltage.DecimalLitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalVoltage.LitFillStyle = new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalVoltage.CellCountMode = Nevron.Chart.DisplayCellCountMode.Explicit;
            AngkaDigitalVoltage.DisplayStyle = DisplayStyle.Segment14Std;
            AngkaDigitalVoltage.SegmentWidth = new Nevron.GraphicsCore.NLength(3, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalVoltage.CellCount = 6;
            AngkaDigitalVoltage.EnableDecimalFormatting = true;
            AngkaDigitalVoltage.Padding = new Nevron.GraphicsCore.NMarginsL(6, 3, 6, 3);

            AngkaDigitalVoltage.Value = 0.0;
            Nevron.Chart.NLabel keteranganVoltage = new Nevron.Chart.NLabel("Voltage Battery");

            keteranganVoltage.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            keteranganVoltage.TextStyle.FontStyle.Name = "Palatino Linotype";
            keteranganVoltage.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            keteranganVoltage.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
            keteranganVoltage.TextStyle.ShadowStyle.Type = Nevron.GraphicsCore.ShadowType.Right;
            keteranganVoltage.BoundsMode = Nevron.GraphicsCore.BoundsMode.Fit;
            keteranganVoltage.UseAutomaticSize = false;
            keteranganVoltage.Size = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(10, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(25, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            keteranganVoltage.Location = new Nevron.GraphicsCore.NPointL(new Nevron.GraphicsCore.NLength(50, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(30, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            keteranganVoltage.Cache = true;

            // Voltage display and caption, attached to the voltage gauge.
            GaugeVoltage.ChildPanels.Add(AngkaDigitalVoltage);
            GaugeVoltage.ChildPanels.Add(keteranganVoltage);

            //speed
            GaugeSpeed = new Nevron.Chart.NRadialGaugePanel();
            GaugeSpeed.PaintEffect = GlassStyle;
            GaugeSpeed.BorderStyle = Easy;
            GaugeSpeed.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            GaugeSpeed.Location = new Nevron.GraphicsCore.NPointL(new Nevron.GraphicsCore.NLength(25, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(45, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            GaugeSpeed.Size = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(110, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(100, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            GaugeSpeed.BackgroundFillStyle = new Nevron.GraphicsCore.NGradientFillStyle(Nevron.GraphicsCore.GradientStyle.VerticalCenter, Nevron.GraphicsCore.GradientVariant.Variant1, System.Drawing.Color.Blue, System.Drawing.Color.Black);
            Nevron.Chart.NGaugeAxis myAxisSpeed = (Nevron.Chart.NGaugeAxis)GaugeSpeed.Axes[0];
            myAxisSpeed.Range = new Nevron.GraphicsCore.NRange1DD(0, 200);
            NStandardScaleConfigurator scalerSpeed = (NStandardScaleConfigurator)myAxisSpeed.ScaleConfigurator;
            ConfigureScaleGaugeBaru(scalerSpeed, new Nevron.GraphicsCore.NRange1DD(0, 200));
            GaugeSpeed.BeginAngle = 135;
            GaugeSpeed.SweepAngle = 270;

            IndicatorSpeed = new Nevron.Chart.NRangeIndicator();
            IndicatorSpeed.Value = 0;
            IndicatorSpeed.FillStyle = new NGradientFillStyle(GradientStyle.HorizontalCenter, GradientVariant.Variant1, System.Drawing.Color.Yellow, System.Drawing.Color.Red);
            IndicatorSpeed.StrokeStyle.Color = System.Drawing.Color.DarkBlue;
            IndicatorSpeed.EndWidth = new NLength(20);
            GaugeSpeed.Indicators.Add(IndicatorSpeed);

            NeedleSpeed = new Nevron.Chart.NNeedleValueIndicator();
            NeedleSpeed.Value = 0;
            NeedleSpeed.Shape.FillStyle = new NGradientFillStyle(GradientStyle.Horizontal, GradientVariant.Variant1, System.Drawing.Color.White, System.Drawing.Color.Red);
            NeedleSpeed.Shape.StrokeStyle.Color = System.Drawing.Color.Red;
            GaugeSpeed.Indicators.Add(NeedleSpeed);

            AngkaDigitalSpeed = new Nevron.Chart.NNumericDisplayPanel();

            AngkaDigitalSpeed.BorderStyle = EasyRPM;
            AngkaDigitalSpeed.Location = new Nevron.GraphicsCore.NPointL(new Nevron.GraphicsCore.NLength(50, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(65, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            AngkaDigitalSpeed.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalSpeed.SegmentWidth = new Nevron.GraphicsCore.NLength(2, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalSpeed.SegmentGap = new Nevron.GraphicsCore.NLength(1, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalSpeed.CellSize = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(12, Nevron.GraphicsCore.NGraphicsUnit.Point), new Nevron.GraphicsCore.NLength(23, Nevron.GraphicsCore.NGraphicsUnit.Point));
            AngkaDigitalSpeed.DecimalCellSize = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(10, Nevron.GraphicsCore.NGraphicsUnit.Point), new Nevron.GraphicsCore.NLength(20, Nevron.GraphicsCore.NGraphicsUnit.Point));
            AngkaDigitalSpeed.ShowDecimalSeparator = false;
            AngkaDigitalSpeed.CellAlignment = Nevron.VertAlign.Top;
            AngkaDigitalSpeed.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalSpeed.DecimalLitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalSpeed.LitFillStyle = new NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalSpeed.CellCountMode = Nevron.Chart.DisplayCellCountMode.Explicit;
            AngkaDigitalSpeed.DisplayStyle = DisplayStyle.Segment14Std;
            AngkaDigitalSpeed.SegmentWidth = new Nevron.GraphicsCore.NLength(3, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalSpeed.CellCount = 6;
            AngkaDigitalSpeed.EnableDecimalFormatting = false;
            AngkaDigitalSpeed.Padding = new Nevron.GraphicsCore.NMarginsL(6, 3, 6, 3);

            AngkaDigitalSpeed.Value = 0.0;
            Nevron.Chart.NLabel keteranganSpeed = new Nevron.Chart.NLabel("Speed");

            keteranganSpeed.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            keteranganSpeed.TextStyle.FontStyle.Name = "Palatino Linotype";
            keteranganSpeed.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            keteranganSpeed.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
            keteranganSpeed.TextStyle.ShadowStyle.Type = Nevron.GraphicsCore.ShadowType.Right;
            keteranganSpeed.BoundsMode = Nevron.GraphicsCore.BoundsMode.Fit;
            keteranganSpeed.UseAutomaticSize = false;
            keteranganSpeed.Size = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(10, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(25, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            keteranganSpeed.Location = new Nevron.GraphicsCore.NPointL(new Nevron.GraphicsCore.NLength(50, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(25, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            keteranganSpeed.Cache = true;

            // Speed display and caption, attached to the speed gauge.
            GaugeSpeed.ChildPanels.Add(AngkaDigitalSpeed);
            GaugeSpeed.ChildPanels.Add(keteranganSpeed);

            //RPM
            GaugeRPM = new Nevron.Chart.NRadialGaugePanel();
            GaugeRPM.PaintEffect = GlassStyle;
            GaugeRPM.BorderStyle = Easy;
            GaugeRPM.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            GaugeRPM.Location = new Nevron.GraphicsCore.NPointL(new Nevron.GraphicsCore.NLength(10, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(45, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            GaugeRPM.Size = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(110, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(100, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            GaugeRPM.BackgroundFillStyle = new Nevron.GraphicsCore.NGradientFillStyle(Nevron.GraphicsCore.GradientStyle.VerticalCenter, Nevron.GraphicsCore.GradientVariant.Variant1, System.Drawing.Color.Blue, System.Drawing.Color.Black);
            Nevron.Chart.NGaugeAxis myAxisRPM = (Nevron.Chart.NGaugeAxis)GaugeRPM.Axes[0];
            myAxisRPM.Range = new Nevron.GraphicsCore.NRange1DD(0, 16000);
            NStandardScaleConfigurator scalerrpm = (NStandardScaleConfigurator)myAxisRPM.ScaleConfigurator;
            ConfigureScaleGaugeBaru(scalerrpm, new Nevron.GraphicsCore.NRange1DD(0, 16000));
            GaugeRPM.BeginAngle = 135;
            GaugeRPM.SweepAngle = 270;

            IndicatorRPM = new Nevron.Chart.NRangeIndicator();
            IndicatorRPM.Value = 0;
            IndicatorRPM.FillStyle = new NGradientFillStyle(GradientStyle.HorizontalCenter, GradientVariant.Variant1, System.Drawing.Color.Yellow, System.Drawing.Color.Red);
            IndicatorRPM.StrokeStyle.Color = System.Drawing.Color.DarkBlue;
            IndicatorRPM.EndWidth = new NLength(20);
            GaugeRPM.Indicators.Add(IndicatorRPM);

            NeedleRPM = new Nevron.Chart.NNeedleValueIndicator();
            NeedleRPM.Value = 0;
            NeedleRPM.Shape.FillStyle = new NGradientFillStyle(GradientStyle.Horizontal, GradientVariant.Variant1, System.Drawing.Color.White, System.Drawing.Color.Red);
            NeedleRPM.Shape.StrokeStyle.Color = System.Drawing.Color.Red;
            GaugeRPM.Indicators.Add(NeedleRPM);

            AngkaDigitalRPM = new Nevron.Chart.NNumericDisplayPanel();

            AngkaDigitalRPM.BorderStyle = EasyRPM;
            AngkaDigitalRPM.Location = new Nevron.GraphicsCore.NPointL(new Nevron.GraphicsCore.NLength(50, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(65, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            AngkaDigitalRPM.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalRPM.SegmentWidth = new Nevron.GraphicsCore.NLength(2, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalRPM.SegmentGap = new Nevron.GraphicsCore.NLength(1, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalRPM.CellSize = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(12, Nevron.GraphicsCore.NGraphicsUnit.Point), new Nevron.GraphicsCore.NLength(23, Nevron.GraphicsCore.NGraphicsUnit.Point));
            AngkaDigitalRPM.DecimalCellSize = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(10, Nevron.GraphicsCore.NGraphicsUnit.Point), new Nevron.GraphicsCore.NLength(20, Nevron.GraphicsCore.NGraphicsUnit.Point));
            AngkaDigitalRPM.ShowDecimalSeparator = false;
            AngkaDigitalRPM.CellAlignment = Nevron.VertAlign.Top;
            AngkaDigitalRPM.BackgroundFillStyle = new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalRPM.LitFillStyle = new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalRPM.DecimalLitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalRPM.CellCountMode = Nevron.Chart.DisplayCellCountMode.Explicit;
            AngkaDigitalRPM.DisplayStyle = DisplayStyle.Segment14Std;
            AngkaDigitalRPM.SegmentWidth = new Nevron.GraphicsCore.NLength(3, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalRPM.CellCount = 6;
            AngkaDigitalRPM.EnableDecimalFormatting = false;
            AngkaDigitalRPM.Padding = new Nevron.GraphicsCore.NMarginsL(6, 3, 6, 3);
            AngkaDigitalRPM.Value = 0.0;
            Nevron.Chart.NLabel keteranganRPM = new Nevron.Chart.NLabel("RPM");
            
            keteranganRPM.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            keteranganRPM.TextStyle.FontStyle.Name = "Palatino Linotype";
            keteranganRPM.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            keteranganRPM.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
            keteranganRPM.TextStyle.ShadowStyle.Type = Nevron.GraphicsCore.ShadowType.Right;
            keteranganRPM.BoundsMode = Nevron.GraphicsCore.BoundsMode.Fit;
            keteranganRPM.UseAutomaticSize = false;
            keteranganRPM.Size = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(10, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(25, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            keteranganRPM.Location = new Nevron.GraphicsCore.NPointL(new Nevron.GraphicsCore.NLength(50, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(25, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            keteranganRPM.Cache = true;

            // RPM display and caption, attached to the RPM gauge.
            GaugeRPM.ChildPanels.Add(AngkaDigitalRPM);
            GaugeRPM.ChildPanels.Add(keteranganRPM);

            //Pressure
            GaugePressure = new Nevron.Chart.NRadialGaugePanel();
            GaugePressure.PaintEffect = GlassStyle;
            GaugePressure.BorderStyle = Easy;
            GaugePressure.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            GaugePressure.Location = new Nevron.GraphicsCore.NPointL(new Nevron.GraphicsCore.NLength(70, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(45, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            GaugePressure.Size = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(110, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(100, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            GaugePressure.BackgroundFillStyle = new Nevron.GraphicsCore.NGradientFillStyle(Nevron.GraphicsCore.GradientStyle.VerticalCenter, Nevron.GraphicsCore.GradientVariant.Variant1, System.Drawing.Color.Blue, System.Drawing.Color.Black);
            Nevron.Chart.NGaugeAxis myAxisPressure = (Nevron.Chart.NGaugeAxis)GaugePressure.Axes[0];
            myAxisPressure.Range = new Nevron.GraphicsCore.NRange1DD(0, 5);
            NStandardScaleConfigurator scalerPressure = (NStandardScaleConfigurator)myAxisPressure.ScaleConfigurator;
            ConfigureScaleGaugeBaru(scalerPressure, new Nevron.GraphicsCore.NRange1DD(0, 5));
            GaugePressure.BeginAngle = 135;
            GaugePressure.SweepAngle = 270;

            IndicatorPressure = new Nevron.Chart.NRangeIndicator();
            IndicatorPressure.Value = 0;
            IndicatorPressure.FillStyle = new NGradientFillStyle(GradientStyle.HorizontalCenter, GradientVariant.Variant1, System.Drawing.Color.Yellow, System.Drawing.Color.Red);
            IndicatorPressure.StrokeStyle.Color = System.Drawing.Color.DarkBlue;
            IndicatorPressure.EndWidth = new NLength(20);
            GaugePressure.Indicators.Add(IndicatorPressure);

            NeedlePressure = new Nevron.Chart.NNeedleValueIndicator();
            NeedlePressure.Value = 0;
            NeedlePressure.Shape.FillStyle = new NGradientFillStyle(GradientStyle.Horizontal, GradientVariant.Variant1, System.Drawing.Color.White, System.Drawing.Color.Red);
            NeedlePressure.Shape.StrokeStyle.Color = System.Drawing.Color.Red;
            GaugePressure.Indicators.Add(NeedlePressure);

            AngkaDigitalPressure = new Nevron.Chart.NNumericDisplayPanel();

            AngkaDigitalPressure.BorderStyle = EasyRPM;
            AngkaDigitalPressure.Location = new Nevron.GraphicsCore.NPointL(new Nevron.GraphicsCore.NLength(50, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(65, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            AngkaDigitalPressure.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalPressure.SegmentWidth = new Nevron.GraphicsCore.NLength(2, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalPressure.SegmentGap = new Nevron.GraphicsCore.NLength(1, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalPressure.CellSize = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(12, Nevron.GraphicsCore.NGraphicsUnit.Point), new Nevron.GraphicsCore.NLength(23, Nevron.GraphicsCore.NGraphicsUnit.Point));
            AngkaDigitalPressure.DecimalCellSize = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(10, Nevron.GraphicsCore.NGraphicsUnit.Point), new Nevron.GraphicsCore.NLength(20, Nevron.GraphicsCore.NGraphicsUnit.Point));
            AngkaDigitalPressure.ShowDecimalSeparator = true;
            AngkaDigitalPressure.CellAlignment = Nevron.VertAlign.Top;
            AngkaDigitalPressure.BackgroundFillStyle = new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalPressure.LitFillStyle = new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalPressure.DecimalLitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalPressure.CellCountMode = Nevron.Chart.DisplayCellCountMode.Explicit;
            AngkaDigitalPressure.DisplayStyle = DisplayStyle.Segment14Std;
            AngkaDigitalPressure.SegmentWidth = new Nevron.GraphicsCore.NLength(3, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalPressure.CellCount = 6;
            AngkaDigitalPressure.EnableDecimalFormatting = true;
            AngkaDigitalPressure.Padding = new Nevron.GraphicsCore.NMarginsL(6, 3, 6, 3);

            AngkaDigitalPressure.Value = 0.0;
            Nevron.Chart.NLabel keteranganPressure = new Nevron.Chart.NLabel("Pressure");

            keteranganPressure.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            keteranganPressure.TextStyle.FontStyle.Name = "Palatino Linotype";
            keteranganPressure.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            keteranganPressure.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
            keteranganPressure.TextStyle.ShadowStyle.Type = Nevron.GraphicsCore.ShadowType.Right;
            keteranganPressure.BoundsMode = Nevron.GraphicsCore.BoundsMode.Fit;
            keteranganPressure.UseAutomaticSize = false;
            keteranganPressure.Size = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(10, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(25, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            keteranganPressure.Location = new Nevron.GraphicsCore.NPointL(new Nevron.GraphicsCore.NLength(50, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(25, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            keteranganPressure.Cache = true;

            // After its own display and caption, the pressure gauge also hosts the CCA and iR
            // readouts below, so all three share its coordinate space.
            GaugePressure.ChildPanels.Add(AngkaDigitalPressure);
            GaugePressure.ChildPanels.Add(keteranganPressure);

            //CCA
            AngkaDigitalCCA = new Nevron.Chart.NNumericDisplayPanel();

            AngkaDigitalCCA.BorderStyle = EasyRPM;
            AngkaDigitalCCA.Location = new Nevron.GraphicsCore.NPointL(new Nevron.GraphicsCore.NLength(70, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(30, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            AngkaDigitalCCA.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalCCA.SegmentWidth = new Nevron.GraphicsCore.NLength(2, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalCCA.SegmentGap = new Nevron.GraphicsCore.NLength(1, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalCCA.CellSize = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(12, Nevron.GraphicsCore.NGraphicsUnit.Point), new Nevron.GraphicsCore.NLength(23, Nevron.GraphicsCore.NGraphicsUnit.Point));
            AngkaDigitalCCA.DecimalCellSize = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(10, Nevron.GraphicsCore.NGraphicsUnit.Point), new Nevron.GraphicsCore.NLength(20, Nevron.GraphicsCore.NGraphicsUnit.Point));
            AngkaDigitalCCA.ShowDecimalSeparator = false;
            AngkaDigitalCCA.CellAlignment = Nevron.VertAlign.Top;
            AngkaDigitalCCA.BackgroundFillStyle = new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalCCA.LitFillStyle = new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalCCA.DecimalLitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalCCA.CellCountMode = Nevron.Chart.DisplayCellCountMode.Explicit;
            AngkaDigitalCCA.DisplayStyle = DisplayStyle.Segment14Std;
            AngkaDigitalCCA.SegmentWidth = new Nevron.GraphicsCore.NLength(3, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalCCA.CellCount = 6;
            AngkaDigitalCCA.EnableDecimalFormatting = false;
            AngkaDigitalCCA.Padding = new Nevron.GraphicsCore.NMarginsL(6, 3, 6, 3);

            AngkaDigitalCCA.Value = 0.0;
            Nevron.Chart.NLabel keteranganCCA = new Nevron.Chart.NLabel("CCA");

            keteranganCCA.TextStyle.FontStyle.EmSize = new NLength(22);
            keteranganCCA.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            keteranganCCA.TextStyle.FontStyle.Name = "Palatino Linotype";
            keteranganCCA.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            keteranganCCA.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
            keteranganCCA.TextStyle.ShadowStyle.Type = Nevron.GraphicsCore.ShadowType.Right;
            keteranganCCA.BoundsMode = Nevron.GraphicsCore.BoundsMode.Fit;
            keteranganCCA.UseAutomaticSize = false;
            keteranganCCA.Size = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(40, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(70, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            keteranganCCA.Location = new Nevron.GraphicsCore.NPointL(new Nevron.GraphicsCore.NLength(65, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(5, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            keteranganCCA.Cache = true;

            GaugePressure.ChildPanels.Add(AngkaDigitalCCA);
            GaugePressure.ChildPanels.Add(keteranganCCA);

            // iR readout at 70 by 60 percent, below the CCA readout, with decimal formatting on.
            // Its caption sits at 65 by 35 percent with the same enlarged font as the CCA caption.
            AngkaDigitalRin = new Nevron.Chart.NNumericDisplayPanel();

            AngkaDigitalRin.BorderStyle = EasyRPM;
            AngkaDigitalRin.Location = new Nevron.GraphicsCore.NPointL(new Nevron.GraphicsCore.NLength(70, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(60, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            AngkaDigitalRin.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalRin.SegmentWidth = new Nevron.GraphicsCore.NLength(2, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalRin.SegmentGap = new Nevron.GraphicsCore.NLength(1, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalRin.CellSize = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(12, Nevron.GraphicsCore.NGraphicsUnit.Point), new Nevron.GraphicsCore.NLength(23, Nevron.GraphicsCore.NGraphicsUnit.Point));
            AngkaDigitalRin.DecimalCellSize = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(10, Nevron.GraphicsCore.NGraphicsUnit.Point), new Nevron.GraphicsCore.NLength(20, Nevron.GraphicsCore.NGraphicsUnit.Point));
            AngkaDigitalRin.ShowDecimalSeparator = true;
            AngkaDigitalRin.CellAlignment = Nevron.VertAlign.Top;
            AngkaDigitalRin.BackgroundFillStyle = new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalRin.LitFillStyle = new Nevron.GraphicsCore.NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalRin.DecimalLitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalRin.CellCountMode = Nevron.Chart.DisplayCellCountMode.Explicit;
            AngkaDigitalRin.DisplayStyle = DisplayStyle.Segment14Std;
            AngkaDigitalRin.SegmentWidth = new Nevron.GraphicsCore.NLength(3, Nevron.GraphicsCore.NGraphicsUnit.Point);
            AngkaDigitalRin.CellCount = 6;
            AngkaDigitalRin.EnableDecimalFormatting = true;
            AngkaDigitalRin.Visible = true;
            AngkaDigitalRin.Padding = new Nevron.GraphicsCore.NMarginsL(6, 3, 6, 3);

            AngkaDigitalRin.Value = 0.0;
            Nevron.Chart.NLabel keteranganRin = new Nevron.Chart.NLabel("iR");

            keteranganRin.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            keteranganRin.TextStyle.FontStyle.Name = "Palatino Linotype";
            keteranganRin.TextStyle.FontStyle.EmSize = new NLength(22);
            keteranganRin.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            keteranganRin.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
            keteranganRin.TextStyle.ShadowStyle.Type = Nevron.GraphicsCore.ShadowType.Right;
            keteranganRin.BoundsMode = Nevron.GraphicsCore.BoundsMode.Fit;
            keteranganRin.UseAutomaticSize = false;
            keteranganRin.Size = new Nevron.GraphicsCore.NSizeL(new Nevron.GraphicsCore.NLength(40, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(70, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            keteranganRin.Location = new Nevron.GraphicsCore.NPointL(new Nevron.GraphicsCore.NLength(65, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage), new Nevron.GraphicsCore.NLength(35, Nevron.GraphicsCore.NRelativeUnit.ParentPercentage));
            keteranganRin.Cache = true;

            GaugePressure.ChildPanels.Add(AngkaDigitalRin);
            GaugePressure.ChildPanels.Add(keteranganRin);
        }
        /// <summary>
        /// Applies the alphanumeric predefined style and then white 11-point bold Arial labels
        /// placed outside the scale, one minor tick between majors, and a half-transparent slate
        /// ruler with no border. A scale section over the given range then forces white ticks and
        /// labels inside it. Since every caller passes the full dial range, the section covers the
        /// whole scale.
        /// </summary>
        private void ConfigureScaleGaugeBaru(NStandardScaleConfigurator scalerrpm, NRange1DD redRange)
        {
            scalerrpm.SetPredefinedScaleStyle(PredefinedScaleStyle.Alphanumeric);
            scalerrpm.LabelStyle.TextStyle.FontStyle = new Nevron.GraphicsCore.NFontStyle("Arial", 11, System.Drawing.FontStyle.Bold);
            scalerrpm.LabelStyle.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
            scalerrpm.LabelStyle.Angle = new NScaleLabelAngle(ScaleLabelAngleMode.OutsideScale, 0);
            scalerrpm.MinorTickCount = 1;
            scalerrpm.RulerStyle.BorderStyle.Width = new NLength(0);
            // Alpha 125 of 255 makes the ruler band about half transparent over the gauge's
            // blue-to-black background.
            scalerrpm.RulerStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.FromArgb(125, System.Drawing.Color.SlateGray));
            NScaleSectionStyle rpmSection1 = new NScaleSectionStyle();
            rpmSection1.Range = redRange;
            rpmSection1.MajorTickFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            rpmSection1.MinorTickFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            NTextStyle rpmTextStyle1 = new NTextStyle();
            rpmTextStyle1.FillStyle = new NGradientFillStyle(System.Drawing.Color.White, System.Drawing.Color.White);
            rpmTextStyle1.FontStyle = new NFontStyle("Arial", 11, System.Drawing.FontStyle.Bold);
            rpmSection1.LabelTextStyle = rpmTextStyle1;
            scalerrpm.Sections.Add(rpmSection1);
        }
        /// <summary>
        /// The indicators and numeric panels are kept in fields so that code outside GaugeDashboard
        /// can move them. Every one of them starts at 0.
        /// </summary>
        private Nevron.Chart.NRangeIndicator IndicatorAfr;
        private NNumericDisplayPanel AngkaDigitalAfr;
        private NNeedleValueIndicator NeedleAfr;
        private Nevron.Chart.NRangeIndicator IndicatorVoltage;
        private NNumericDisplayPanel AngkaDigitalVoltage;
        private NNeedleValueIndicator NeedleVoltage;
        private Nevron.Chart.NRangeIndicator IndicatorRPM;
        private NNumericDisplayPanel AngkaDigitalRPM;
        private NNeedleValueIndicator NeedleRPM;
        private Nevron.Chart.NRangeIndicator IndicatorSpeed;
        private NNumericDisplayPanel AngkaDigitalSpeed;
        private NNeedleValueIndicator NeedleSpeed;
        private Nevron.Chart.NRangeIndicator IndicatorPressure;
        private NNumericDisplayPanel AngkaDigitalPressure;
        private NNeedleValueIndicator NeedlePressure;
        private NNumericDisplayPanel AngkaDigitalCCA;
        private NNumericDisplayPanel AngkaDigitalRin;
        /// <summary>
        /// A Windows Forms timer, not a WPF DispatcherTimer. It is created and started once in
        /// OnShown and stopped and disposed only in CloseDariDepan_.
        /// </summary>
        private System.Windows.Forms.Timer TimerUpdate;
        /// <summary>
        /// The latest scaled readings. SetValueDiagnostic writes them and TimerUpdate_Tick reads
        /// them; the tick only ever sees the last values written before it runs, so values pushed
        /// between ticks are overwritten, not queued.
        /// </summary>
        private double VoltageBatt, Speed, RPM, PressureOil, PressureFuel, CCABatt, RinBatt;
        /// <summary>
        /// Profile index copied into comboBox1.SelectedIndex once, on the first tick. It is still 0
        /// if no reading has arrived by then.
        /// </summary>
        private int ProfileBatt;
        /// <summary>
        /// The battery verdict score; the tick only recognizes exact multiples of 10 from 0 to 100.
        /// </summary>
        private double ResultBatt;
        /// <summary>
        /// Stays false until the first tick has pushed ProfileBatt into the combo box. After that,
        /// the combo box is never overwritten from incoming data, so the user's own choice sticks.
        /// </summary>
        private bool ischangeIndexProfile;
        /// <summary>
        /// The null check makes repeat calls harmless: only one timer is ever created, so the tick
        /// handler is never attached twice.
        /// </summary>
        private void OnShown()
        {
            if (TimerUpdate == null)
            {
                TimerUpdate = new System.Windows.Forms.Timer();
                // 20 ms gives up to 50 ticks per second, so the 500-sample window in RefreshInit
                // covers about ten seconds if every tick adds a point.
                TimerUpdate.Interval = 20;
                TimerUpdate.Tick += TimerUpdate_Tick;
                TimerUpdate.Start();
            }
        }
        /// <summary>
        /// Runs every 20 ms. It plots the current readings, trims the series once enough samples
        /// exist, redraws the chart, and updates the verdict, profile and battery labels. Zero
        /// stands for no data: a zero reading adds no point, so a series simply stops growing while
        /// its value is 0.
        /// </summary>
        private void TimerUpdate_Tick(object sender, EventArgs e)
        {
            if (VoltageBatt != 0)
            {
                m_Line1.Values.Add(VoltageBatt);
            }
            
            if (PressureFuel != 0)
            {
                m_Line2.Values.Add(PressureFuel);
            }
            if (PressureOil != 0)
            {
                m_Line4.Values.Add(PressureOil);
            }
            if (RPM != 0)
            {
                m_Line6.Values.Add(RPM);
            }
            if (Speed != 0)
            {
                m_Line5.Values.Add(Speed);
            }
            // A sample is counted when either voltage or RPM is nonzero, even if the other is
            // zero. In that case 0 is stored in listVoltage; only the count matters to
            // RefreshInit.
            if (VoltageBatt != 0 || RPM != 0)
            {
                
                listVoltage.Add(VoltageBatt);
                RefreshInit();
            }
            // The null-conditional keeps the redraw from throwing if the chart control reference
            // is null. Series changes only show after this Refresh.
            nChartControl1?.Refresh();
            


            // Matches ResultBatt exactly, since the switch is on a double. A value such as 55 or
            // 72.5 matches no case and leaves label21 showing the previous verdict. Before any
            // reading arrives, ResultBatt is 0, so the label reads "REPLACE BATTERY"; scores of 0
            // and 10 give the same text.
            switch (ResultBatt)
            {
                case 0:
                    this.Dispatcher.Invoke(new MethodInvoker(delegate
                    {
                        label21.Text = "REPLACE BATTERY";
                    }));
                    break;
                case 10:
                    this.Dispatcher.Invoke(new MethodInvoker(delegate
                    {
                        label21.Text = "REPLACE BATTERY";
                    }));
                    break;
                case 20:
                    this.Dispatcher.Invoke(new MethodInvoker(delegate
                    {
                        label21.Text = "VERY BAD";
                    }));
                    break;
                case 30:
                    this.Dispatcher.Invoke(new MethodInvoker(delegate
                    {
                        label21.Text = "BAD";
                    }));
                    break;
                case 40:
                    this.Dispatcher.Invoke(new MethodInvoker(delegate
                    {
                        label21.Text = "POOR";
                    }));
                    break;
                case 50:
                    this.Dispatcher.Invoke(new MethodInvoker(delegate
                    {
                        label21.Text = "WEAK";
                    }));
                    break;
                case 60:
                    this.Dispatcher.Invoke(new MethodInvoker(delegate
                    {
                        label21.Text = "FAIR";
                    }));
                    break;
                case 70:
                    this.Dispatcher.Invoke(new MethodInvoker(delegate
                    {
                        label21.Text = "GOOD";
                    }));
                    break;
                case 80:
                    this.Dispatcher.Invoke(new MethodInvoker(delegate
                    {
                        label21.Text = "VERY GOOD";
                    }));
                    break;
                case 90:
                    this.Dispatcher.Invoke(new MethodInvoker(delegate
                    {
                        label21.Text = "GREAT";
                    }));
                    break;
                case 100:
                    this.Dispatcher.Invoke(new MethodInvoker(delegate
                    {
                        label21.Text = "EXCELLENT";
                    }));
                    break;
            }
            // comboBox1, label19 and label20 are WPF controls, so they are updated inside a
            // Dispatcher.Invoke like label21 above.
            this.Dispatcher.Invoke(new MethodInvoker(delegate
            {
                if(ischangeIndexProfile == false)
                {
                    // Setting SelectedIndex raises SelectionChanged, which runs
                    // ComboBox_SelectionChanged. That fills the spec labels and sends the profile
                    // string to the main window, so the first tick also echoes the profile back.
                    comboBox1.SelectedIndex = ProfileBatt;
                    ischangeIndexProfile = true;
                }
                // CCA and iR text are refreshed only while the scaled resistance is at most 1000,
                // that is, raw rin up to 100000. Above that, both labels keep their last values.
                if (RinBatt <= 1000)
                {
                    // ToString uses the current culture, so under a culture with a comma decimal
                    // separator 12.5 becomes "12,5". The Replace turns it back into "12.5".
                    label19.Text = CCABatt.ToString().Replace(",", ".");
                    label20.Text = RinBatt.ToString().Replace(",", ".");
                }
                
            }));
           
        }
        /// <summary>
        /// Closes the window for real. Window_Closing_1 must be unsubscribed first, because
        /// otherwise it would cancel the Close and only minimize. The timer is stopped and disposed
        /// before Close so no tick runs against a closed window. TimerUpdate is set in OnShown,
        /// which the constructor always calls, so it is not null here.
        /// </summary>
        public void CloseDariDepan_()
        {
            Closing -= Window_Closing_1;
            TimerUpdate.Stop();
            TimerUpdate.Dispose();
            Close();
        }
        /// <summary>
        /// Handles the ordinary close request. It cancels the close and minimizes the window
        /// instead, so the window object, its chart data and its timer stay alive until
        /// CloseDariDepan_ is called.
        /// </summary>
        private void Window_Closing_1(object sender, System.ComponentModel.CancelEventArgs e)
        {
            WindowState = WindowState.Minimized;
            e.Cancel = true;
        }
        /// <summary>
        /// Converts raw values into the units the chart and labels use. voltage and fuel are
        /// divided by 100 (1250 gives 12.5 V, 250 gives 2.5), rpm by 1000 (8000 gives 8 on the 0 to
        /// 16 axis), and rin by 100. Oil, speed, CCA, profile and result are kept as given. Nothing
        /// is drawn here; the next timer tick picks up the new values.
        /// </summary>
        public void SetValueDiagnostic(double rpm, double speed, double voltage, double oil, double fuel, double cca, double rin, int profile,double result)
        {
            try
            {
                VoltageBatt = voltage/100;
                RPM = rpm / 1000;
                PressureOil = oil;
                PressureFuel = fuel/100;
                CCABatt = cca;
                RinBatt = rin / 100;
                ProfileBatt = profile;
                ResultBatt = result;
                Speed = speed;
            }
            catch { }
        }
        /// <summary>
        /// Once listVoltage holds more than 500 entries, every later call removes the oldest value
        /// from each plotted series, so one point out per counted tick keeps them near a fixed
        /// length. Each removal is guarded by a Count check, so an empty series is skipped instead
        /// of throwing. m_Line3 is not touched here.
        /// </summary>
        private void RefreshInit()
        {
            if(listVoltage.Count > 500)
            {
                if(m_Line1.Values.Count>0)
                    m_Line1.Values.RemoveAt(0);
                if (m_Line2.Values.Count > 0)
                    m_Line2.Values.RemoveAt(0);
                if (m_Line4.Values.Count > 0)
                    m_Line4.Values.RemoveAt(0);
                if (m_Line5.Values.Count > 0)
                    m_Line5.Values.RemoveAt(0);
                if (m_Line6.Values.Count > 0)
                    m_Line6.Values.RemoveAt(0);
                nChartControl1?.Refresh();
            }
        }
        /// <summary>
        /// Fills the profile labels with fixed text for indices 0 to 19. Any other index, including
        /// -1 when nothing is selected, leaves the labels unchanged but still sends a profile
        /// string. This handler also runs when the timer tick sets SelectedIndex, so a profile
        /// arriving from data is sent back as well.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (comboBox1.SelectedIndex)
            {
                case 0:
                    this.label1.Text = "SEALED MF";
                    this.label2.Text = "-";
                    this.label4.Text = "3";
                    this.label9.Text = "15.5";
                    this.label10.Text = "15.5";
                    this.label11.Text = "161";
                    this.label12.Text = "161";
                    this.label17.Text = "AGMF";
                    break;
                case 1:
                    this.label1.Text = "SEALED MF";
                    this.label2.Text = "-";
                    this.label4.Text = "3.5";
                    this.label9.Text = "15.5";
                    this.label10.Text = "14.5";
                    this.label11.Text = "167";
                    this.label12.Text = "172";
                    this.label17.Text = "AGMF";
                    break;
                case 2:
                    this.label1.Text = "SEALED MF";
                    this.label2.Text = "-";
                    this.label4.Text = "5";
                    this.label9.Text = "14";
                    this.label10.Text = "13.5";
                    this.label11.Text = "179";
                    this.label12.Text = "185";
                    this.label17.Text = "AGMF";
                    break;
                case 3:
                    this.label1.Text = "SEALED MF";
                    this.label2.Text = "-";
                    this.label4.Text = "6";
                    this.label9.Text = "12";
                    this.label10.Text = "11.5";
                    this.label11.Text = "208";
                    this.label12.Text = "217";
                    this.label17.Text = "AGMF";
                    break;
                case 4:
                    this.label1.Text = "GEL";
                    this.label2.Text = "-";
                    this.label4.Text = "7.5";
                    this.label9.Text = "16.5";
                    this.label10.Text = "16";
                    this.label11.Text = "188";
                    this.label12.Text = "194";
                    this.label17.Text = "GEL";
                    break;
                case 5:
                    this.label1.Text = "GEL";
                    this.label2.Text = "-";
                    this.label4.Text = "4.5";
                    this.label9.Text = "15";
                    this.label10.Text = "14.5";
                    this.label11.Text = "207";
                    this.label12.Text = "214";
                    this.label17.Text = "GEL";
                    break;
                case 6:
                    this.label1.Text = "KONVENSIONAL";
                    this.label2.Text = "-";
                    this.label4.Text = "5";
                    this.label9.Text = "27";
                    this.label10.Text = "25";
                    this.label11.Text = "111";
                    this.label12.Text = "120";
                    this.label17.Text = "SLI";
                    break;
                case 7:
                    this.label1.Text = "KONVENSIONAL";
                    this.label2.Text = "-";
                    this.label4.Text = "30";
                    this.label9.Text = "12";
                    this.label10.Text = "11.5";
                    this.label11.Text = "250";
                    this.label12.Text = "261";
                    this.label17.Text = "SLI";
                    break;
                case 8:
                    this.label1.Text = "KONVENSIONAL";
                    this.label2.Text = "-";
                    this.label4.Text = "35";
                    this.label9.Text = "10";
                    this.label10.Text = "9";
                    this.label11.Text = "300";
                    this.label12.Text = "333";
                    this.label17.Text = "SLI";
                    break;
                case 9:
                    this.label1.Text = "KONVENSIONAL";
                    this.label2.Text = "-";
                    this.label4.Text = "40";
                    this.label9.Text = "8.50";
                    this.label10.Text = "8.00";
                    this.label11.Text = "353";
                    this.label12.Text = "375";
                    this.label17.Text = "SLI";
                    break;
                case 10:
                    this.label1.Text = "KONVENSIONAL";
                    this.label2.Text = "-";
                    this.label4.Text = "45";
                    this.label9.Text = "8.00";
                    this.label10.Text = "7.50";
                    this.label11.Text = "375";
                    this.label12.Text = "400";
                    this.label17.Text = "SLI";
                    break;
                case 11:
                    this.label1.Text = "KONVENSIONAL";
                    this.label2.Text = "-";
                    this.label4.Text = "50";
                    this.label9.Text = "7.50";
                    this.label10.Text = "7.00";
                    this.label11.Text = "400";
                    this.label12.Text = "429";
                    this.label17.Text = "SLI";
                    break;
                case 12:
                    this.label1.Text = "KONVENSIONAL";
                    this.label2.Text = "-";
                    this.label4.Text = "60";
                    this.label9.Text = "6.50";
                    this.label10.Text = "6.00";
                    this.label11.Text = "462";
                    this.label12.Text = "500";
                    this.label17.Text = "SLI";
                    break;
                case 13:
                    this.label1.Text = "SEALED-MF";
                    this.label2.Text = "-";
                    this.label4.Text = "60";
                    this.label9.Text = "6.59";
                    this.label10.Text = "5.99";
                    this.label11.Text = "380";
                    this.label12.Text = "418";
                    this.label17.Text = "AGMF";
                    break;
                case 14:
                    this.label1.Text = "KONVENSIONAL";
                    this.label2.Text = "-";
                    this.label4.Text = "80";
                    this.label9.Text = "5.50";
                    this.label10.Text = "5.00";
                    this.label11.Text = "546";
                    this.label12.Text = "600";
                    this.label17.Text = "SLI";
                    break;
                case 15:
                    this.label1.Text = "KONVENSIONAL";
                    this.label2.Text = "-";
                    this.label4.Text = "100";
                    this.label9.Text = "5.00";
                    this.label10.Text = "4.50";
                    this.label11.Text = "600";
                    this.label12.Text = "667";
                    this.label17.Text = "SLI";
                    break;
                case 16:
                    this.label1.Text = "KONVENSIONAL";
                    this.label2.Text = "-";
                    this.label4.Text = "120";
                    this.label9.Text = "4.50";
                    this.label10.Text = "4.00";
                    this.label11.Text = "667";
                    this.label12.Text = "750";
                    this.label17.Text = "SLI";
                    break;
                case 17:
                    this.label1.Text = "KONVENSIONAL";
                    this.label2.Text = "-";
                    this.label4.Text = "150";
                    this.label9.Text = "3.50";
                    this.label10.Text = "3.00";
                    this.label11.Text = "857";
                    this.label12.Text = "1000";
                    this.label17.Text = "SLI";
                    break;
                case 18:
                    this.label1.Text = "KONVENSIONAL";
                    this.label2.Text = "-";
                    this.label4.Text = "200";
                    this.label9.Text = "3.00";
                    this.label10.Text = "2.50";
                    this.label11.Text = "1000";
                    this.label12.Text = "1200";
                    this.label17.Text = "SLI";
                    break;
                case 19:
                    this.label1.Text = "SEALED-MF";
                    this.label2.Text = "-";
                    this.label4.Text = "100";
                    this.label9.Text = "5.00";
                    this.label10.Text = "4.00";
                    this.label11.Text = "500";
                    this.label12.Text = "625";
                    this.label17.Text = "AGMF";
                    break;
            }
            // Sends a semicolon-separated line to the main window: a fixed first field, the
            // selected index, then two zero fields, ending with CRLF. For index 3 the line is
            // "6287;3;0;0" followed by CRLF.
            string init = @"6287;" + comboBox1.SelectedIndex + @";0;0" + "\r\n";
            formmain.SendProfileVoltrex(init);
        }

        /// <summary>
        /// Sends a fixed command line ending in CRLF through the main window's StartDiagnostic;
        /// this window keeps no state about whether the diagnostic has started.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            string init = @"1016" + "\r\n";
            formmain.StartDiagnostic(init);
        }
    }
}
