/*
 * Builds the engine dashboard as Nevron radial gauges for RPM, speed, two AFR channels, voltage,
 * current and watt, plus seven-segment readouts and text labels placed inside them. Every gauge
 * gets the same glass effect and bevelled edge border objects, a 135-degree start with a
 * 270-degree sweep, a numeric axis range, and a range indicator plus needle that start at zero.
 * Gauges, axes, needles, indicators, readouts and several labels are stored in fields of the
 * window, so other code can update them after this method has built them. Readouts and labels are
 * added to a gauge's ChildPanels, and their percentage positions are measured against that gauge.
 * Only GaugeRpm, GaugeSpeed, GaugeAfr and GaugeAfr2 are added to nChartControl1 at the end, so
 * nChartControl1 must already exist when this runs.
 */
using ApplicationUpdater;
using System;
using System.Drawing;
using System.IO.Ports;
using System.Management;
using System.Windows;
using System.Windows.Threading;
using Nevron;
using Nevron.Chart;
using Nevron.Chart.Wpf;
using Nevron.GraphicsCore;

namespace SelreZa
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Runs in a single pass and overwrites every gauge field it assigns. A second call builds
        /// new objects, repoints the fields at them, and adds another four gauges to
        /// nChartControl1.Panels.
        /// </summary>
        void GaugeDashboardRpm()
        {
            // Gauge RPM
            var edgeBorderStyle = new NEdgeBorderStyle(BorderShape.Auto);
            // The same edgeBorderStyle object becomes the BorderStyle of all seven gauges. It has
            // an OrangeRed inner bevel between a black middle bevel and a black outer bevel.
            edgeBorderStyle.InnerBevelFillStyle = new NColorFillStyle(System.Drawing.Color.OrangeRed);
            edgeBorderStyle.MiddleBevelFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            edgeBorderStyle.OuterBevelFillStyle = new NColorFillStyle(System.Drawing.Color.Black);

            // Glass effect style for the gauge
            NGlassEffectStyle glassEffectStyle = new NGlassEffectStyle();
            // The edge depth is a percentage of the parent, so it grows and shrinks with each
            // gauge's size. The offset on the next line is in fixed points and does not scale.
            glassEffectStyle.EdgeDepth = new NLength(2, NRelativeUnit.ParentPercentage);
            glassEffectStyle.EdgeOffset = new NLength(-2, NGraphicsUnit.Point);
            // DarkColor and LightColor get the same colour, so the glass effect tints its dark
            // part and its light part with one colour.
            glassEffectStyle.DarkColor = Color.LightGoldenrodYellow;
            glassEffectStyle.LightColor = Color.LightGoldenrodYellow;
            

            // Create a radial gauge
            GaugeRpm = new NRadialGaugePanel();
            // The one glassEffectStyle instance is assigned to every gauge built in this method.
            GaugeRpm.PaintEffect = glassEffectStyle;
            GaugeRpm.BorderStyle = edgeBorderStyle;
            // With MiddleCenter alignment, the Location below is the gauge's centre point. It sits
            // 15 percent in from the left and halfway down the chart, with a Size of 100 percent
            // of the parent in both directions.
            GaugeRpm.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            GaugeRpm.Location = new NPointL(new NLength(15, NRelativeUnit.ParentPercentage), new NLength(50, NRelativeUnit.ParentPercentage));
            GaugeRpm.Size = new NSizeL(new NLength(100, NRelativeUnit.ParentPercentage), new NLength(100, NRelativeUnit.ParentPercentage));

            // Get the gauge axis
            GaugeRpm.BackgroundFillStyle = new NGradientFillStyle(GradientStyle.LeftDiagonal, GradientVariant.Variant1, Color.Blue, Color.Black);
            axisrpm = new Nevron.Chart.NGaugeAxis();
            // The axis field is set to the gauge's own first axis, so changes made through axisrpm
            // go to this gauge. The cast throws InvalidCastException if Axes[0] is not an
            // NGaugeAxis.
            axisrpm = (Nevron.Chart.NGaugeAxis)GaugeRpm.Axes[0];

            // Set min-max values for axis
            axisrpm.Range = new NRange1DD(0, 16);

            // Configure the axis
            NStandardScaleConfigurator scaleConfigurator;
            // The cast expects the axis to carry an NStandardScaleConfigurator. Any other
            // configurator type makes it throw InvalidCastException before the scale is styled.
            scaleConfigurator = (NStandardScaleConfigurator)axisrpm.ScaleConfigurator;
            // ConfigureScaleGaugeBaru receives this axis's configurator and a 12 to 16 range.
            // Every call in this method passes that same 12 to 16 range, whatever the gauge's own
            // axis range is.
            ConfigureScaleGaugeBaru(scaleConfigurator, new NRange1DD(12, 16));


            // Configure the layout
            GaugeRpm.BeginAngle = 135;
            GaugeRpm.SweepAngle = 270;

            // Pointer merah layer belakang
            // Add a range indicator
            IndicatorRpm = new NRangeIndicator();

            // The range indicator starts at 0, the minimum of this axis, so it shows no filled
            // band until code elsewhere raises Value.
            IndicatorRpm.Value = 0;
            IndicatorRpm.FillStyle = new NGradientFillStyle(GradientStyle.Reflect, GradientVariant.Variant1, Color.Yellow, Color.Red);
            IndicatorRpm.StrokeStyle.Color = Color.DarkBlue;
            // EndWidth is given with no unit argument. The RPM and both AFR range indicators use
            // 20, while the speed, voltage, current and watt indicators use 200.
            IndicatorRpm.EndWidth = new NLength(20);
            // The range indicator is added before the needle. The needle therefore comes second in
            // Indicators, which matches the back-layer and front-layer pointers named in the
            // comments.
            GaugeRpm.Indicators.Add(IndicatorRpm);

            // Pointer putih layer depan
            NeedleRpm = new NNeedleValueIndicator();

            // The needle starts at 0, so it points at the 135-degree start of the arc.
            NeedleRpm.Value = 0;
            NeedleRpm.Shape.FillStyle = new NGradientFillStyle(GradientStyle.BottomToTop, GradientVariant.Variant1, Color.LightGoldenrodYellow, Color.DarkOrange);
            NeedleRpm.Shape.StrokeStyle.Color = Color.DarkOrange;
            // Dampening is enabled with an interval of 1 and two steps for this needle. The speed,
            // voltage, current and watt needles use one step, and the AFR needles set no dampening
            // at all.
            NeedleRpm.DampeningInterval = 1;
            NeedleRpm.DampeningSteps = 2;
            NeedleRpm.EnableDampening = true;


            // The needle is added after IndicatorRpm. Moving this Add ahead of the range
            // indicator's Add would change their order in the collection.
            GaugeRpm.Indicators.Add(NeedleRpm);

            // One borderDisplay object is shared by every numeric readout built below. A
            // RoundedRect shape gives the readouts squared boxes, unlike the Auto shape used on
            // the round gauges.
            NEdgeBorderStyle borderDisplay = new NEdgeBorderStyle(BorderShape.RoundedRect);
            // Set fills for the bevels
            borderDisplay.InnerBevelFillStyle = new NColorFillStyle(Color.DarkCyan);
            borderDisplay.MiddleBevelFillStyle = new NColorFillStyle(Color.Black);
            borderDisplay.OuterBevelFillStyle = new NColorFillStyle(Color.Black);
            // The outer and middle bevels are set to zero width and the inner bevel to 2 points.
            // The 2-point DarkCyan inner bevel is the only ring with any width.
            borderDisplay.OuterBevelWidth = new NLength(0, NGraphicsUnit.Point);
            borderDisplay.MiddleBevelWidth = new NLength(0, NGraphicsUnit.Point);
            borderDisplay.InnerBevelWidth = new NLength(2, NGraphicsUnit.Point);

            // Create an user-defined display panel

            AngkaDigitalPower = new NNumericDisplayPanel();
            AngkaDigitalPower.BorderStyle = borderDisplay;
            // The readouts on the right of GaugeRpm form a column at 85 percent across. Each one
            // sits 15 percentage points below its label: the power label at 21 with its readout at
            // 36, torsi 42 and 57, and battery 63 and 78.
            AngkaDigitalPower.Location = new NPointL(new NLength(85, NRelativeUnit.ParentPercentage), new NLength(36, NRelativeUnit.ParentPercentage));
            // Every readout and label in this method uses BottomCenter, while the gauges use
            // MiddleCenter. Changing it moves the box relative to the Location point given just
            // above.
            AngkaDigitalPower.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalPower.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalPower.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            // Integer digits use 12 x 23 point cells, and decimal digits use smaller 10 x 20 point
            // cells on the next setting, so the fractional part prints smaller.
            AngkaDigitalPower.CellSize = new NSizeL(new NLength(12, NGraphicsUnit.Point),
                                            new NLength(23, NGraphicsUnit.Point));
            AngkaDigitalPower.DecimalCellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point),
                                            new NLength(20, NGraphicsUnit.Point));
            // The decimal separator together with EnableDecimalFormatting lets this readout show a
            // fractional part. White lights the decimal cells and Aqua lights the integer cells.
            AngkaDigitalPower.ShowDecimalSeparator = true;
            AngkaDigitalPower.CellAlignment = VertAlign.Bottom;
            AngkaDigitalPower.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalPower.DecimalLitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalPower.LitFillStyle = new NColorFillStyle(System.Drawing.Color.Aqua);
            // This readout uses Dynamic cell count mode with CellCount 6. The distance readout
            // further down instead uses Fixed mode with 5 cells.
            AngkaDigitalPower.CellCountMode = DisplayCellCountMode.Dynamic;
            AngkaDigitalPower.DisplayStyle = DisplayStyle.SevenSegment;
            AngkaDigitalPower.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalPower.CellCount = 6;
            AngkaDigitalPower.EnableDecimalFormatting = true;
            // The padding is 6 and 3 points in alternating positions around the digits. The
            // distance readout changes the first of these margins to 50.
            AngkaDigitalPower.Padding = new NMarginsL(6, 3, 6, 3);
            // Setting value
            // The readout is seeded with a boxed double, 0.0, to match its decimal formatting. The
            // whole-number readouts further down are seeded with a boxed int, 0.
            AngkaDigitalPower.Value = 0.0;

            // Add the user-defined indicator to the gauge
            GaugeRpm.ChildPanels.Add(AngkaDigitalPower);

            // The battery readout copies the power readout's settings: same border, cell sizes,
            // colours, decimal formatting and six cells.
            AngkaDigitalBatt = new NNumericDisplayPanel();
            AngkaDigitalBatt.BorderStyle = borderDisplay;
            // The battery readout is placed at 85 percent across and 78 percent down, the bottom
            // of the right-hand column, 15 points below the BATTERY VOLTAGE label's 63.
            AngkaDigitalBatt.Location = new NPointL(new NLength(85, NRelativeUnit.ParentPercentage), new NLength(78, NRelativeUnit.ParentPercentage));
            AngkaDigitalBatt.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalBatt.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalBatt.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalBatt.CellSize = new NSizeL(new NLength(12, NGraphicsUnit.Point),
                                            new NLength(23, NGraphicsUnit.Point));
            AngkaDigitalBatt.DecimalCellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point),
                                            new NLength(20, NGraphicsUnit.Point));
            AngkaDigitalBatt.ShowDecimalSeparator = true;
            AngkaDigitalBatt.CellAlignment = VertAlign.Bottom;
            AngkaDigitalBatt.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalBatt.DecimalLitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalBatt.LitFillStyle = new NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalBatt.CellCountMode = DisplayCellCountMode.Dynamic;
            AngkaDigitalBatt.DisplayStyle = DisplayStyle.SevenSegment;
            AngkaDigitalBatt.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalBatt.CellCount = 6;
            AngkaDigitalBatt.EnableDecimalFormatting = true;
            AngkaDigitalBatt.Padding = new NMarginsL(6, 3, 6, 3);
            // Setting value
            AngkaDigitalBatt.Value = 0.0;

            // The torsi readout uses the same configuration as the power readout and sits in the
            // middle of the column at 57 percent down.
            AngkaDigitalTorsi = new NNumericDisplayPanel();
            AngkaDigitalTorsi.BorderStyle = borderDisplay;
            AngkaDigitalTorsi.Location = new NPointL(new NLength(85, NRelativeUnit.ParentPercentage), new NLength(57, NRelativeUnit.ParentPercentage));
            AngkaDigitalTorsi.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalTorsi.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalTorsi.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalTorsi.CellSize = new NSizeL(new NLength(12, NGraphicsUnit.Point),
                                            new NLength(23, NGraphicsUnit.Point));
            AngkaDigitalTorsi.DecimalCellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point),
                                            new NLength(20, NGraphicsUnit.Point));
            AngkaDigitalTorsi.ShowDecimalSeparator = true;
            AngkaDigitalTorsi.CellAlignment = VertAlign.Bottom;
            AngkaDigitalTorsi.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalTorsi.DecimalLitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalTorsi.LitFillStyle = new NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalTorsi.CellCountMode = DisplayCellCountMode.Dynamic;
            AngkaDigitalTorsi.DisplayStyle = DisplayStyle.SevenSegment;
            AngkaDigitalTorsi.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalTorsi.CellCount = 6;
            AngkaDigitalTorsi.EnableDecimalFormatting = true;
            AngkaDigitalTorsi.Padding = new NMarginsL(6, 3, 6, 3);
            // Setting value
            AngkaDigitalTorsi.Value = 0.0;
            // Attaching the readout to GaugeRpm makes its 85 and 57 percent position relative to
            // the RPM gauge rather than to the whole chart.
            GaugeRpm.ChildPanels.Add(AngkaDigitalTorsi);

            // The main RPM readout has larger 15 x 30 point cells and sits centred across at 75
            // percent down, below the gauge centre.
            AngkaDigitalRpm = new NNumericDisplayPanel();
            AngkaDigitalRpm.BorderStyle = borderDisplay;
            AngkaDigitalRpm.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(75, NRelativeUnit.ParentPercentage));
            AngkaDigitalRpm.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalRpm.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalRpm.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalRpm.CellSize = new NSizeL(new NLength(15, NGraphicsUnit.Point),
                                            new NLength(30, NGraphicsUnit.Point));
            AngkaDigitalRpm.DecimalCellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point),
                                            new NLength(20, NGraphicsUnit.Point));
            // With no separator, no decimal formatting and a plain int seed, this readout shows
            // whole numbers. It lights its digits white instead of Aqua.
            AngkaDigitalRpm.ShowDecimalSeparator = false;
            AngkaDigitalRpm.CellAlignment = VertAlign.Bottom;
            AngkaDigitalRpm.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalRpm.LitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalRpm.CellCountMode = DisplayCellCountMode.Dynamic;
            AngkaDigitalRpm.DisplayStyle = DisplayStyle.SevenSegment;
            AngkaDigitalRpm.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalRpm.CellCount = 6;
            AngkaDigitalRpm.EnableDecimalFormatting = false;
            AngkaDigitalRpm.Padding = new NMarginsL(6, 3, 6, 3);
            // Setting value
            AngkaDigitalRpm.Value = 0;

            // Add the user-defined indicator to the gauge
            GaugeRpm.ChildPanels.Add(AngkaDigitalRpm);


            // Gauge Speed
            // Create a radial gauge
            GaugeSpeed = new NRadialGaugePanel();
            // The speed gauge reuses the same glass effect and edge border objects as GaugeRpm.
            GaugeSpeed.PaintEffect = glassEffectStyle;
            GaugeSpeed.BorderStyle = edgeBorderStyle;
            GaugeSpeed.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            // The speed gauge is centred at 86 percent across, roughly mirroring the RPM gauge at
            // 15 percent. It has the same full-parent size.
            GaugeSpeed.Location = new NPointL(new NLength(86, NRelativeUnit.ParentPercentage), new NLength(50, NRelativeUnit.ParentPercentage));
            GaugeSpeed.Size = new NSizeL(new NLength(100, NRelativeUnit.ParentPercentage), new NLength(100, NRelativeUnit.ParentPercentage));

            // Get the gauge axis
            GaugeSpeed.BackgroundFillStyle = new NGradientFillStyle(GradientStyle.LeftDiagonal, GradientVariant.Variant1, Color.Blue, Color.Black);
            axisSpeed = new Nevron.Chart.NGaugeAxis();
            // axisSpeed holds the speed gauge's first axis, cast the same way as axisrpm. A
            // non-NGaugeAxis axis throws InvalidCastException.
            axisSpeed = (Nevron.Chart.NGaugeAxis)GaugeSpeed.Axes[0];

            // Set min-max values for axis
            axisSpeed.Range = new NRange1DD(0, 180);

            // Configure the axis
            NStandardScaleConfigurator scaleConfigurator2;
            scaleConfigurator2 = (NStandardScaleConfigurator)axisSpeed.ScaleConfigurator;
            // The speed configurator also receives the 12 to 16 range, although the speed axis
            // itself spans 0 to 180.
            ConfigureScaleGaugeBaru(scaleConfigurator2, new NRange1DD(12, 16));


            // Configure the layout
            GaugeSpeed.BeginAngle = 135;
            // The 0 to 180 axis spread over 270 degrees gives 1.5 degrees per unit. A reading of
            // 100 lands at 135 + 150 = 285 degrees.
            GaugeSpeed.SweepAngle = 270;

            // Pointer merah layer belakang
            // Add a range indicator
            IndicatorSpeed = new NRangeIndicator();

            // The speed range indicator starts at 0 and has an EndWidth of 200.
            IndicatorSpeed.Value = 0;
            IndicatorSpeed.FillStyle = new NGradientFillStyle(GradientStyle.Reflect, GradientVariant.Variant1, Color.Yellow, Color.Red);
            IndicatorSpeed.StrokeStyle.Color = Color.DarkBlue;
            IndicatorSpeed.EndWidth = new NLength(200);

            // Pointer putih layer depan
            NeedleSpeed = new NNeedleValueIndicator();

            NeedleSpeed.Value = 0;
            NeedleSpeed.Shape.FillStyle = new NGradientFillStyle(GradientStyle.BottomToTop, GradientVariant.Variant1, Color.LightGoldenrodYellow, Color.DarkOrange);
            NeedleSpeed.Shape.StrokeStyle.Color = Color.DarkOrange;
            NeedleSpeed.DampeningInterval = 1;
            // The speed needle uses one dampening step where the RPM needle uses two.
            NeedleSpeed.DampeningSteps = 1;
            NeedleSpeed.EnableDampening = true;

            // The speed needle is added to GaugeSpeed's indicators.
            GaugeSpeed.Indicators.Add(NeedleSpeed);

            // Create an user-defined display panel
            AngkaDigitalSpeed = new NNumericDisplayPanel();
            AngkaDigitalSpeed.BorderStyle = borderDisplay;
            // The speed readout occupies the same relative spot inside GaugeSpeed as the RPM
            // readout does inside GaugeRpm: centred, at 75 percent down.
            AngkaDigitalSpeed.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(75, NRelativeUnit.ParentPercentage));
            AngkaDigitalSpeed.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalSpeed.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalSpeed.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalSpeed.CellSize = new NSizeL(new NLength(15, NGraphicsUnit.Point),
                                            new NLength(30, NGraphicsUnit.Point));
            AngkaDigitalSpeed.DecimalCellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point),
                                            new NLength(20, NGraphicsUnit.Point));
            // Like the RPM readout, the speed readout has no decimal separator or decimal
            // formatting and a white lit fill, so it shows whole numbers.
            AngkaDigitalSpeed.ShowDecimalSeparator = false;
            AngkaDigitalSpeed.CellAlignment = VertAlign.Bottom;
            AngkaDigitalSpeed.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalSpeed.LitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalSpeed.CellCountMode = DisplayCellCountMode.Dynamic;
            AngkaDigitalSpeed.DisplayStyle = DisplayStyle.SevenSegment;
            AngkaDigitalSpeed.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalSpeed.CellCount = 6;
            AngkaDigitalSpeed.EnableDecimalFormatting = false;
            AngkaDigitalSpeed.Padding = new NMarginsL(6, 3, 6, 3);
            // Setting value
            AngkaDigitalSpeed.Value = 0;

            // Add the user-defined indicator to the gauge
            GaugeSpeed.ChildPanels.Add(AngkaDigitalSpeed);

            // Gauge AFR
            // Create a radial gauge
            GaugeAfr = new NRadialGaugePanel();
            // The first AFR gauge reuses the shared styles but is sized at 65 percent of the
            // parent, smaller than the two main gauges.
            GaugeAfr.PaintEffect = glassEffectStyle;
            GaugeAfr.BorderStyle = edgeBorderStyle;
            GaugeAfr.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            // The AFR gauge is centred at 37 percent across and 53 percent down, slightly lower
            // than the 50 percent centres of the RPM and speed gauges.
            GaugeAfr.Location = new NPointL(new NLength(37, NRelativeUnit.ParentPercentage), new NLength(53, NRelativeUnit.ParentPercentage));
            GaugeAfr.Size = new NSizeL(new NLength(65, NRelativeUnit.ParentPercentage), new NLength(65, NRelativeUnit.ParentPercentage));

            // Get the gauge axis
            GaugeAfr.BackgroundFillStyle = new NGradientFillStyle(GradientStyle.LeftDiagonal, GradientVariant.Variant1, Color.Blue, Color.Black);
            axisAfr = new Nevron.Chart.NGaugeAxis();
            // axisAfr holds GaugeAfr's first axis, with the same cast rule as the other axes.
            axisAfr = (Nevron.Chart.NGaugeAxis)GaugeAfr.Axes[0];

            // Set min-max values for axis
            axisAfr.Range = new NRange1DD(10, 18);

            // Configure the axis
            NStandardScaleConfigurator scaleConfigurator3;
            scaleConfigurator3 = (NStandardScaleConfigurator)axisAfr.ScaleConfigurator;
            // The 12 to 16 range passed here falls inside this axis's own 10 to 18 range.
            ConfigureScaleGaugeBaru(scaleConfigurator3, new NRange1DD(12, 16));


            // Configure the layout
            GaugeAfr.BeginAngle = 135;
            // The 10 to 18 axis spans 8 units over 270 degrees, which is 33.75 degrees per unit. A
            // reading of 14 lands at 135 + 135 = 270 degrees, halfway along the arc.
            GaugeAfr.SweepAngle = 270;

            // Pointer merah layer belakang
            // Add a range indicator
            IndicatorAfr = new NRangeIndicator();

            IndicatorAfr.Value = 0;
            IndicatorAfr.FillStyle = new NGradientFillStyle(GradientStyle.Reflect, GradientVariant.Variant1, Color.Yellow, Color.Red);
            IndicatorAfr.StrokeStyle.Color = Color.DarkBlue;
            IndicatorAfr.EndWidth = new NLength(20);
            // The AFR range indicator goes in first, with the needle added after it.
            GaugeAfr.Indicators.Add(IndicatorAfr);

            // Pointer putih layer depan
            NeedleAfr = new NNeedleValueIndicator();

            NeedleAfr.Value = 0;
            NeedleAfr.Shape.FillStyle = new NGradientFillStyle(GradientStyle.BottomToTop, GradientVariant.Variant1, Color.LightGoldenrodYellow, Color.DarkOrange);
            NeedleAfr.Shape.StrokeStyle.Color = Color.DarkOrange;
            // The AFR needle is added with only fill and stroke set. No dampening properties are
            // configured for it.
            GaugeAfr.Indicators.Add(NeedleAfr);

            // Create an user-defined display panel

            AngkaDigitalAfr = new NNumericDisplayPanel();
            AngkaDigitalAfr.BorderStyle = borderDisplay;
            // The AFR readout sits at 65 percent down, higher than the 75 percent used on the RPM
            // and speed gauges. It shows decimals with white decimal cells and Aqua integer cells.
            AngkaDigitalAfr.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(65, NRelativeUnit.ParentPercentage));
            AngkaDigitalAfr.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalAfr.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalAfr.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalAfr.CellSize = new NSizeL(new NLength(12, NGraphicsUnit.Point),
                                            new NLength(23, NGraphicsUnit.Point));
            AngkaDigitalAfr.DecimalCellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point),
                                            new NLength(20, NGraphicsUnit.Point));
            AngkaDigitalAfr.ShowDecimalSeparator = true;
            AngkaDigitalAfr.CellAlignment = VertAlign.Bottom;
            AngkaDigitalAfr.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalAfr.DecimalLitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalAfr.LitFillStyle = new NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalAfr.CellCountMode = DisplayCellCountMode.Dynamic;
            AngkaDigitalAfr.DisplayStyle = DisplayStyle.SevenSegment;
            AngkaDigitalAfr.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalAfr.CellCount = 6;
            AngkaDigitalAfr.EnableDecimalFormatting = true;
            AngkaDigitalAfr.Padding = new NMarginsL(6, 3, 6, 3);
            // Setting value
            AngkaDigitalAfr.Value = 0.0;

            // Add the user-defined indicator to the gauge
            GaugeAfr.ChildPanels.Add(AngkaDigitalAfr);

            /*--------------------- AFR 2 -------------------------- */

            GaugeAfr2 = new NRadialGaugePanel();
            // AFR 2 reuses the shared styles and copies the first AFR gauge's setup.
            GaugeAfr2.PaintEffect = glassEffectStyle;
            GaugeAfr2.BorderStyle = edgeBorderStyle;
            GaugeAfr2.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            // Centred at 64 percent across, AFR 2 completes the left-to-right row: RPM at 15, AFR
            // at 37, AFR 2 at 64 and speed at 86, spaced 22, 27 and 22 points apart.
            GaugeAfr2.Location = new NPointL(new NLength(64, NRelativeUnit.ParentPercentage), new NLength(53, NRelativeUnit.ParentPercentage));
            GaugeAfr2.Size = new NSizeL(new NLength(65, NRelativeUnit.ParentPercentage), new NLength(65, NRelativeUnit.ParentPercentage));

            // Get the gauge axis
            GaugeAfr2.BackgroundFillStyle = new NGradientFillStyle(GradientStyle.LeftDiagonal, GradientVariant.Variant1, Color.Blue, Color.Black);
            axisAfr2 = new Nevron.Chart.NGaugeAxis();
            // axisAfr2 holds GaugeAfr2's first axis, with the same cast rule as the other axes.
            axisAfr2 = (Nevron.Chart.NGaugeAxis)GaugeAfr2.Axes[0];

            // Set min-max values for axis
            axisAfr2.Range = new NRange1DD(10, 18);

            // Configure the axis
            NStandardScaleConfigurator scaleConfigurator5;
            scaleConfigurator5 = (NStandardScaleConfigurator)axisAfr2.ScaleConfigurator;
            // The 12 to 16 range passed here falls inside this axis's own 10 to 18 range.
            ConfigureScaleGaugeBaru(scaleConfigurator5, new NRange1DD(12, 16));


            // Configure the layout
            GaugeAfr2.BeginAngle = 135;
            // With the same 10 to 18 axis and 270-degree sweep, AFR 2 maps values exactly as the
            // first AFR gauge does, at 33.75 degrees per unit.
            GaugeAfr2.SweepAngle = 270;

            // Pointer merah layer belakang
            // Add a range indicator
            IndicatorAfr2 = new NRangeIndicator();

            IndicatorAfr2.Value = 0;
            IndicatorAfr2.FillStyle = new NGradientFillStyle(GradientStyle.Reflect, GradientVariant.Variant1, Color.Yellow, Color.Red);
            IndicatorAfr2.StrokeStyle.Color = Color.DarkBlue;
            IndicatorAfr2.EndWidth = new NLength(20);
            // The AFR 2 range indicator is added ahead of its needle, with an EndWidth of 20 like
            // the first AFR gauge.
            GaugeAfr2.Indicators.Add(IndicatorAfr2);

            // Pointer putih layer depan
            NeedleAfr2 = new NNeedleValueIndicator();

            NeedleAfr2.Value = 0;
            NeedleAfr2.Shape.FillStyle = new NGradientFillStyle(GradientStyle.BottomToTop, GradientVariant.Variant1, Color.LightGoldenrodYellow, Color.DarkOrange);
            NeedleAfr2.Shape.StrokeStyle.Color = Color.DarkOrange;
            // The AFR 2 needle has no dampening settings, matching the first AFR needle.
            GaugeAfr2.Indicators.Add(NeedleAfr2);

            // Create an user-defined display panel

            AngkaDigitalAfr2 = new NNumericDisplayPanel();
            AngkaDigitalAfr2.BorderStyle = borderDisplay;
            // The AFR 2 readout is placed and formatted like the first AFR readout: centred at 65
            // percent down, with decimals shown.
            AngkaDigitalAfr2.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(65, NRelativeUnit.ParentPercentage));
            AngkaDigitalAfr2.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalAfr2.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalAfr2.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalAfr2.CellSize = new NSizeL(new NLength(12, NGraphicsUnit.Point),
                                            new NLength(23, NGraphicsUnit.Point));
            AngkaDigitalAfr2.DecimalCellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point),
                                            new NLength(20, NGraphicsUnit.Point));
            AngkaDigitalAfr2.ShowDecimalSeparator = true;
            AngkaDigitalAfr2.CellAlignment = VertAlign.Bottom;
            AngkaDigitalAfr2.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalAfr2.DecimalLitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalAfr2.LitFillStyle = new NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalAfr2.CellCountMode = DisplayCellCountMode.Dynamic;
            AngkaDigitalAfr2.DisplayStyle = DisplayStyle.SevenSegment;
            AngkaDigitalAfr2.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalAfr2.CellCount = 6;
            AngkaDigitalAfr2.EnableDecimalFormatting = true;
            AngkaDigitalAfr2.Padding = new NMarginsL(6, 3, 6, 3);
            // Setting value
            AngkaDigitalAfr2.Value = 0.0;

            // Add the user-defined indicator to the gauge
            GaugeAfr2.ChildPanels.Add(AngkaDigitalAfr2);



            // ------------------------------- Voltage ------------------------------------
            // Create a radial gauge
            GaugeVoltage = new NRadialGaugePanel();
            // The voltage gauge reuses the shared glass effect and border at 45 percent size. It
            // is centred at 35 percent across and 25 percent down, above the current gauge.
            GaugeVoltage.PaintEffect = glassEffectStyle;

            GaugeVoltage.BorderStyle = edgeBorderStyle;
            GaugeVoltage.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            GaugeVoltage.Location = new NPointL(new NLength(35, NRelativeUnit.ParentPercentage), new NLength(25, NRelativeUnit.ParentPercentage));
            GaugeVoltage.Size = new NSizeL(new NLength(45, NRelativeUnit.ParentPercentage), new NLength(45, NRelativeUnit.ParentPercentage));

            // Get the gauge axis
            GaugeVoltage.BackgroundFillStyle = new NGradientFillStyle(GradientStyle.LeftDiagonal, GradientVariant.Variant1, Color.Blue, Color.Black);
            axisVoltage = new Nevron.Chart.NGaugeAxis();
            // axisVoltage holds the voltage gauge's first axis; its range is set to 0 to 180 on
            // the following lines.
            axisVoltage = (Nevron.Chart.NGaugeAxis)GaugeVoltage.Axes[0];

            // Set min-max values for axis
            axisVoltage.Range = new NRange1DD(0, 180);

            // Configure the axis
            NStandardScaleConfigurator scaleConfigurator4;
            scaleConfigurator4 = (NStandardScaleConfigurator)axisVoltage.ScaleConfigurator;
            // The voltage configurator receives the same 12 to 16 range as every other gauge.
            ConfigureScaleGaugeBaru(scaleConfigurator4, new NRange1DD(12, 16));


            // Configure the layout
            GaugeVoltage.BeginAngle = 135;
            // With the 0 to 180 axis, the voltage gauge maps values at 1.5 degrees per unit, the
            // same as the speed gauge.
            GaugeVoltage.SweepAngle = 270;


            // Add a range indicator
            IndicatorVoltage = new NRangeIndicator();
            IndicatorVoltage.Value = 0;
            IndicatorVoltage.FillStyle = new NGradientFillStyle(GradientStyle.Reflect, GradientVariant.Variant1, Color.Yellow, Color.Red);
            IndicatorVoltage.StrokeStyle.Color = Color.DarkBlue;
            // The voltage range indicator starts at 0 with an EndWidth of 200.
            IndicatorVoltage.EndWidth = new NLength(200);

            // Add a pointer
            NeedleVoltage = new NNeedleValueIndicator();
            NeedleVoltage.Value = 0;
            // The voltage, current and watt needles use a white-to-red fill with a red stroke. The
            // four larger gauges use light-yellow-to-orange needles.
            NeedleVoltage.Shape.FillStyle = new NGradientFillStyle(GradientStyle.BottomToTop, GradientVariant.Variant1, Color.White, Color.Red);
            NeedleVoltage.Shape.StrokeStyle.Color = Color.Red;
            NeedleVoltage.DampeningInterval = 1;
            NeedleVoltage.DampeningSteps = 1;
            // The voltage needle has dampening enabled with one step.
            NeedleVoltage.EnableDampening = true;
            // The voltage needle is added to GaugeVoltage's indicators.
            GaugeVoltage.Indicators.Add(NeedleVoltage);

            // Create an user-defined display panel

            AngkaDigitalVoltage = new NNumericDisplayPanel();
            AngkaDigitalVoltage.BorderStyle = borderDisplay;
            // The small-gauge readouts sit at 67 percent down. They use compact 10 x 15 point
            // cells with 5 x 10 point decimal cells and show whole numbers without a separator.
            AngkaDigitalVoltage.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(67, NRelativeUnit.ParentPercentage));
            AngkaDigitalVoltage.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalVoltage.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalVoltage.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalVoltage.CellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point),
                                            new NLength(15, NGraphicsUnit.Point));
            AngkaDigitalVoltage.DecimalCellSize = new NSizeL(new NLength(5, NGraphicsUnit.Point),
                                            new NLength(10, NGraphicsUnit.Point));
            AngkaDigitalVoltage.ShowDecimalSeparator = false;
            AngkaDigitalVoltage.CellAlignment = VertAlign.Bottom;
            AngkaDigitalVoltage.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalVoltage.LitFillStyle = new NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalVoltage.CellCountMode = DisplayCellCountMode.Dynamic;
            AngkaDigitalVoltage.DisplayStyle = DisplayStyle.SevenSegment;
            AngkaDigitalVoltage.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalVoltage.CellCount = 6;
            AngkaDigitalVoltage.EnableDecimalFormatting = false;
            AngkaDigitalVoltage.Padding = new NMarginsL(6, 3, 6, 3);
            // Setting value
            AngkaDigitalVoltage.Value = 0;

            // Add the user-defined indicator to the gauge
            GaugeVoltage.ChildPanels.Add(AngkaDigitalVoltage);

            // Gauge ARUS /Current
            // Create a radial gauge
            GaugeCurrent = new NRadialGaugePanel();
            GaugeCurrent.PaintEffect = glassEffectStyle;
            GaugeCurrent.BorderStyle = edgeBorderStyle;
            GaugeCurrent.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            // The current gauge sits below the voltage gauge at the same 35 percent across, 75
            // percent down and 45 percent size.
            GaugeCurrent.Location = new NPointL(new NLength(35, NRelativeUnit.ParentPercentage), new NLength(75, NRelativeUnit.ParentPercentage));
            GaugeCurrent.Size = new NSizeL(new NLength(45, NRelativeUnit.ParentPercentage), new NLength(45, NRelativeUnit.ParentPercentage));

            // Get the gauge axis
            GaugeCurrent.BackgroundFillStyle = new NGradientFillStyle(GradientStyle.LeftDiagonal, GradientVariant.Variant1, Color.Blue, Color.Black);
            axisCurrent = new Nevron.Chart.NGaugeAxis();
            // axisCurrent holds the current gauge's first axis; its range is 0 to 180, like the
            // voltage and speed axes.
            axisCurrent = (Nevron.Chart.NGaugeAxis)GaugeCurrent.Axes[0];

            // Set min-max values for axis
            axisCurrent.Range = new NRange1DD(0, 180);

            // Configure the axis
            NStandardScaleConfigurator scaleConfigurator6;
            scaleConfigurator6 = (NStandardScaleConfigurator)axisCurrent.ScaleConfigurator;
            // The current configurator receives the same 12 to 16 range as every other gauge.
            ConfigureScaleGaugeBaru(scaleConfigurator6, new NRange1DD(12, 16));


            // Configure the layout
            GaugeCurrent.BeginAngle = 135;
            GaugeCurrent.SweepAngle = 270;


            // Add a range indicator
            IndicatorCurrent = new NRangeIndicator();

            // The current range indicator starts at 0 with an EndWidth of 200.
            IndicatorCurrent.Value = 0;
            IndicatorCurrent.FillStyle = new NGradientFillStyle(GradientStyle.Reflect, GradientVariant.Variant1, Color.Yellow, Color.Red);
            IndicatorCurrent.StrokeStyle.Color = Color.DarkBlue;
            IndicatorCurrent.EndWidth = new NLength(200);
            // Add a pointer
            NeedleCurrent = new NNeedleValueIndicator();

            NeedleCurrent.Value = 0;
            // The current needle gets the red-toned needle fill, with dampening set to one step on
            // the lines below.
            NeedleCurrent.Shape.FillStyle = new NGradientFillStyle(GradientStyle.BottomToTop, GradientVariant.Variant1, Color.White, Color.Red);
            NeedleCurrent.Shape.StrokeStyle.Color = Color.Red;
            NeedleCurrent.DampeningInterval = 1;
            NeedleCurrent.DampeningSteps = 1;
            NeedleCurrent.EnableDampening = true;

            GaugeCurrent.Indicators.Add(NeedleCurrent);

            // Create an user-defined display panel

            AngkaDigitalCurrent = new NNumericDisplayPanel();
            AngkaDigitalCurrent.BorderStyle = borderDisplay;
            // The current readout uses the same compact, whole-number layout at 67 percent down as
            // the voltage readout.
            AngkaDigitalCurrent.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(67, NRelativeUnit.ParentPercentage));
            AngkaDigitalCurrent.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalCurrent.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalCurrent.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalCurrent.CellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point),
                                            new NLength(15, NGraphicsUnit.Point));
            AngkaDigitalCurrent.DecimalCellSize = new NSizeL(new NLength(5, NGraphicsUnit.Point),
                                            new NLength(10, NGraphicsUnit.Point));
            AngkaDigitalCurrent.ShowDecimalSeparator = false;
            AngkaDigitalCurrent.CellAlignment = VertAlign.Bottom;
            AngkaDigitalCurrent.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalCurrent.LitFillStyle = new NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalCurrent.CellCountMode = DisplayCellCountMode.Dynamic;
            AngkaDigitalCurrent.DisplayStyle = DisplayStyle.SevenSegment;
            AngkaDigitalCurrent.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalCurrent.CellCount = 6;
            AngkaDigitalCurrent.EnableDecimalFormatting = false;
            AngkaDigitalCurrent.Padding = new NMarginsL(6, 3, 6, 3);
            // Setting value
            AngkaDigitalCurrent.Value = 0;

            // Add the user-defined indicator to the gauge
            GaugeCurrent.ChildPanels.Add(AngkaDigitalCurrent);

            // Gauge WATT
            // Create a radial gauge
            GaugeWatt = new NRadialGaugePanel();
            GaugeWatt.PaintEffect = glassEffectStyle;
            GaugeWatt.BorderStyle = edgeBorderStyle;
            GaugeWatt.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            // The watt gauge is centred at 65 percent across and 75 percent down, at the same
            // height as the current gauge and 30 points to its right.
            GaugeWatt.Location = new NPointL(new NLength(65, NRelativeUnit.ParentPercentage), new NLength(75, NRelativeUnit.ParentPercentage));
            GaugeWatt.Size = new NSizeL(new NLength(45, NRelativeUnit.ParentPercentage), new NLength(45, NRelativeUnit.ParentPercentage));

            // Get the gauge axis
            GaugeWatt.BackgroundFillStyle = new NGradientFillStyle(GradientStyle.LeftDiagonal, GradientVariant.Variant1, Color.Blue, Color.Black);
            axisWatt = new Nevron.Chart.NGaugeAxis();
            // axisWatt holds the watt gauge's first axis; its range is 0 to 180.
            axisWatt = (Nevron.Chart.NGaugeAxis)GaugeWatt.Axes[0];

            // Set min-max values for axis
            axisWatt.Range = new NRange1DD(0, 180);

            // Configure the axis
            NStandardScaleConfigurator scaleConfigurator7;
            scaleConfigurator7 = (NStandardScaleConfigurator)axisWatt.ScaleConfigurator;
            // The watt configurator receives the same 12 to 16 range as every other gauge.
            ConfigureScaleGaugeBaru(scaleConfigurator7, new NRange1DD(12, 16));


            // Configure the layout
            GaugeWatt.BeginAngle = 135;
            GaugeWatt.SweepAngle = 270;


            // Add a range indicator
            IndicatorWatt = new NRangeIndicator();

            // The watt range indicator starts at 0 with an EndWidth of 200.
            IndicatorWatt.Value = 0;
            IndicatorWatt.FillStyle = new NGradientFillStyle(GradientStyle.Reflect, GradientVariant.Variant1, Color.Yellow, Color.Red);
            IndicatorWatt.StrokeStyle.Color = Color.DarkBlue;
            IndicatorWatt.EndWidth = new NLength(200);

            // Add a pointer
            NeedleWatt = new NNeedleValueIndicator();

            NeedleWatt.Value = 0;
            // The watt needle uses the same red-toned fill and one-step dampening as the voltage
            // and current needles.
            NeedleWatt.Shape.FillStyle = new NGradientFillStyle(GradientStyle.BottomToTop, GradientVariant.Variant1, Color.White, Color.Red);
            NeedleWatt.Shape.StrokeStyle.Color = Color.Red;
            NeedleWatt.DampeningInterval = 1;
            NeedleWatt.DampeningSteps = 1;
            NeedleWatt.EnableDampening = true;

            GaugeWatt.Indicators.Add(NeedleWatt);

            // Create an user-defined display panel

            AngkaDigitalWatt = new NNumericDisplayPanel();
            AngkaDigitalWatt.BorderStyle = borderDisplay;
            // The watt readout uses the compact 10 x 15 point whole-number layout at 67 percent
            // down.
            AngkaDigitalWatt.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(67, NRelativeUnit.ParentPercentage));
            AngkaDigitalWatt.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalWatt.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalWatt.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalWatt.CellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point),
                                            new NLength(15, NGraphicsUnit.Point));
            AngkaDigitalWatt.DecimalCellSize = new NSizeL(new NLength(5, NGraphicsUnit.Point),
                                            new NLength(10, NGraphicsUnit.Point));
            AngkaDigitalWatt.ShowDecimalSeparator = false;
            AngkaDigitalWatt.CellAlignment = VertAlign.Bottom;
            AngkaDigitalWatt.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalWatt.LitFillStyle = new NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalWatt.CellCountMode = DisplayCellCountMode.Dynamic;
            AngkaDigitalWatt.DisplayStyle = DisplayStyle.SevenSegment;
            AngkaDigitalWatt.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalWatt.CellCount = 6;
            AngkaDigitalWatt.EnableDecimalFormatting = false;
            AngkaDigitalWatt.Padding = new NMarginsL(6, 3, 6, 3);
            // Setting value
            AngkaDigitalWatt.Value = 0;

            // Add the user-defined indicator to the gauge
            GaugeWatt.ChildPanels.Add(AngkaDigitalWatt);

            // The distance readout differs from the other readouts: it has larger 25 x 40 point
            // cells, top cell alignment, an East display direction and a fixed count of five
            // cells. It starts hidden.
            AngkaDigitalDistance = new NNumericDisplayPanel();
            AngkaDigitalDistance.BorderStyle = borderDisplay;
            AngkaDigitalDistance.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(57, NRelativeUnit.ParentPercentage));
            AngkaDigitalDistance.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalDistance.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalDistance.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalDistance.CellSize = new NSizeL(new NLength(25, NGraphicsUnit.Point),
                                            new NLength(40, NGraphicsUnit.Point));
            AngkaDigitalDistance.DecimalCellSize = new NSizeL(new NLength(10, NGraphicsUnit.Point),
                                            new NLength(20, NGraphicsUnit.Point));
            AngkaDigitalDistance.ShowDecimalSeparator = false;
            // The distance readout aligns its cells to the top, while every other readout here
            // aligns them to the bottom.
            AngkaDigitalDistance.CellAlignment = VertAlign.Top;
            AngkaDigitalDistance.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalDistance.LitFillStyle = new NColorFillStyle(System.Drawing.Color.Aqua);
            // Fixed mode with CellCount 5 gives this readout five cells, instead of the Dynamic
            // mode that every other readout uses.
            AngkaDigitalDistance.CellCountMode = DisplayCellCountMode.Fixed;
            AngkaDigitalDistance.DisplayDirection = DisplayDirection.East;
            AngkaDigitalDistance.DisplayStyle = DisplayStyle.SevenSegment;
            AngkaDigitalDistance.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalDistance.CellCount = 5;
            AngkaDigitalDistance.EnableDecimalFormatting = false;
            // The first margin is 50 points here instead of the 6 points used on the other
            // readouts, which widens that side of the box.
            AngkaDigitalDistance.Padding = new NMarginsL(50, 3, 6, 3);
            // Setting value
            AngkaDigitalDistance.Value = 0;
            // The distance readout is created invisible, so nothing shows until its Visible flag
            // is set to true.
            AngkaDigitalDistance.Visible = false;


            // Teks Label

            NLabel labelRpm = new NLabel("ENGINE RPM");
            // The text labels all use BottomCenter alignment, a bold Palatino Linotype font and a
            // linear blur shadow. Most of them are white.
            labelRpm.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            labelRpm.TextStyle.FontStyle.Name = "Palatino Linotype";
            labelRpm.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            labelRpm.TextStyle.FillStyle = new NColorFillStyle(Color.White);
            labelRpm.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;

            // With Fit bounds and automatic sizing turned off, the text is fitted into the Size
            // box set next instead of sizing the box from the font. Here the box is 60 percent
            // wide and 7 percent tall.
            labelRpm.BoundsMode = BoundsMode.Fit;
            labelRpm.UseAutomaticSize = false;
            labelRpm.Size = new NSizeL(new NLength(60, NRelativeUnit.ParentPercentage), new NLength(7, NRelativeUnit.ParentPercentage));
            // The title label sits at 35 percent down and the unit label below it at 40 percent.
            // Both are centred across, above the RPM readout at 75 percent.
            labelRpm.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(35, NRelativeUnit.ParentPercentage));
            labelRpm.Cache = true;


            // The unit text says rpm x1000, which matches the 0 to 16 axis: a needle at 8 reads as
            // 8000 rpm.
            NLabel labelRpmSatuan = new NLabel("(rpmx1000)");
            labelRpmSatuan.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            labelRpmSatuan.TextStyle.FontStyle.Name = "Palatino Linotype";
            labelRpmSatuan.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            labelRpmSatuan.TextStyle.FillStyle = new NColorFillStyle(Color.White);
            labelRpmSatuan.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;

            labelRpmSatuan.BoundsMode = BoundsMode.Fit;
            labelRpmSatuan.UseAutomaticSize = false;
            labelRpmSatuan.Size = new NSizeL(new NLength(60, NRelativeUnit.ParentPercentage), new NLength(7, NRelativeUnit.ParentPercentage));
            labelRpmSatuan.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(40, NRelativeUnit.ParentPercentage));
            labelRpmSatuan.Cache = true;

            // The speed title and its unit label use the same 35 and 40 percent positions inside
            // GaugeSpeed as the RPM labels use inside GaugeRpm.
            NLabel labelSpeed = new NLabel("SPEED");
            labelSpeed.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            labelSpeed.TextStyle.FontStyle.Name = "Palatino Linotype";
            labelSpeed.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            labelSpeed.TextStyle.FillStyle = new NColorFillStyle(Color.White);
            labelSpeed.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;

            labelSpeed.BoundsMode = BoundsMode.Fit;
            labelSpeed.UseAutomaticSize = false;
            labelSpeed.Size = new NSizeL(new NLength(60, NRelativeUnit.ParentPercentage), new NLength(7, NRelativeUnit.ParentPercentage));
            labelSpeed.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(35, NRelativeUnit.ParentPercentage));
            labelSpeed.Cache = true;

            NLabel labelSpeedSatuan = new NLabel("(kph)");
            labelSpeedSatuan.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            labelSpeedSatuan.TextStyle.FontStyle.Name = "Palatino Linotype";
            labelSpeedSatuan.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            labelSpeedSatuan.TextStyle.FillStyle = new NColorFillStyle(Color.White);
            labelSpeedSatuan.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;

            labelSpeedSatuan.BoundsMode = BoundsMode.Fit;
            labelSpeedSatuan.UseAutomaticSize = false;
            labelSpeedSatuan.Size = new NSizeL(new NLength(60, NRelativeUnit.ParentPercentage), new NLength(7, NRelativeUnit.ParentPercentage));
            labelSpeedSatuan.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(40, NRelativeUnit.ParentPercentage));
            labelSpeedSatuan.Cache = true;

            // Each AFR title sits at 35 percent down inside its own 65-percent gauge.
            NLabel labelAfr = new NLabel("AFR");
            labelAfr.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            labelAfr.TextStyle.FontStyle.Name = "Palatino Linotype";
            labelAfr.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            labelAfr.TextStyle.FillStyle = new NColorFillStyle(Color.White);
            labelAfr.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;

            labelAfr.BoundsMode = BoundsMode.Fit;
            labelAfr.UseAutomaticSize = false;
            labelAfr.Size = new NSizeL(new NLength(60, NRelativeUnit.ParentPercentage), new NLength(7, NRelativeUnit.ParentPercentage));
            labelAfr.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(35, NRelativeUnit.ParentPercentage));
            labelAfr.Cache = true;

            // The AFR 2 title uses the same size and position as the AFR title, inside GaugeAfr2.
            NLabel labelAfr2 = new NLabel("AFR 2");
            labelAfr2.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            labelAfr2.TextStyle.FontStyle.Name = "Palatino Linotype";
            labelAfr2.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            labelAfr2.TextStyle.FillStyle = new NColorFillStyle(Color.White);
            labelAfr2.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;

            labelAfr2.BoundsMode = BoundsMode.Fit;
            labelAfr2.UseAutomaticSize = false;
            labelAfr2.Size = new NSizeL(new NLength(60, NRelativeUnit.ParentPercentage), new NLength(7, NRelativeUnit.ParentPercentage));
            labelAfr2.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(35, NRelativeUnit.ParentPercentage));
            labelAfr2.Cache = true;

            // label6 is assigned to a field rather than a local, like the distance, fuel, torsi,
            // battery and status labels below. It therefore stays reachable after this method
            // returns.
            label6 = new NLabel("POWER(Hp)");
            label6.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            label6.TextStyle.FontStyle.Name = "Palatino Linotype";
            label6.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            label6.TextStyle.FillStyle = new NColorFillStyle(Color.White);
            label6.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;

            label6.BoundsMode = BoundsMode.Fit;
            label6.UseAutomaticSize = false;
            // The POWER label box is only 12 percent wide and 25 percent tall, so Fit bounds
            // scales the text to that narrow box. The torsi and battery labels use 110 percent
            // widths.
            label6.Size = new NSizeL(new NLength(12, NRelativeUnit.ParentPercentage), new NLength(25, NRelativeUnit.ParentPercentage));
            label6.Location = new NPointL(new NLength(85, NRelativeUnit.ParentPercentage), new NLength(21, NRelativeUnit.ParentPercentage));
            label6.Cache = true;


            // The distance target label starts hidden. Its -23 percent vertical position is
            // measured against GaugeAfr, its parent, which places it above that gauge's top edge.
            distancelabel = new NLabel("Distance Target (m)");
            distancelabel.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            distancelabel.TextStyle.FontStyle.Name = "Palatino Linotype";
            distancelabel.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            distancelabel.TextStyle.FillStyle = new NColorFillStyle(Color.White);
            distancelabel.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;

            distancelabel.BoundsMode = BoundsMode.Fit;
            distancelabel.UseAutomaticSize = false;
            distancelabel.Size = new NSizeL(new NLength(20, NRelativeUnit.ParentPercentage), new NLength(25, NRelativeUnit.ParentPercentage));
            distancelabel.Location = new NPointL(new NLength(38, NRelativeUnit.ParentPercentage), new NLength(-23, NRelativeUnit.ParentPercentage));
            distancelabel.Cache = true;
            distancelabel.Visible = false;

            // Distance Real starts hidden at 103 percent across, past the right edge of GaugeAfr
            // and level with the target label.
            distancereal = new NLabel("Distance Real (m)");
            distancereal.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            distancereal.TextStyle.FontStyle.Name = "Palatino Linotype";
            distancereal.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            distancereal.TextStyle.FillStyle = new NColorFillStyle(Color.White);
            distancereal.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;

            distancereal.BoundsMode = BoundsMode.Fit;
            distancereal.UseAutomaticSize = false;
            distancereal.Size = new NSizeL(new NLength(20, NRelativeUnit.ParentPercentage), new NLength(25, NRelativeUnit.ParentPercentage));
            distancereal.Location = new NPointL(new NLength(103, NRelativeUnit.ParentPercentage), new NLength(-23, NRelativeUnit.ParentPercentage));
            distancereal.Cache = true;
            distancereal.Visible = false;

            // The fuel pressure label is the only label with yellow text. It starts hidden near
            // the bottom of GaugeRpm, at 97 percent down.
            fuellabel = new NLabel("FUEL PRESSURE(Bar)");
            fuellabel.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            fuellabel.TextStyle.FontStyle.Name = "Palatino Linotype";
            fuellabel.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            fuellabel.TextStyle.FillStyle = new NColorFillStyle(Color.Yellow);
            fuellabel.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;

            fuellabel.BoundsMode = BoundsMode.Fit;
            fuellabel.UseAutomaticSize = false;
            fuellabel.Size = new NSizeL(new NLength(20, NRelativeUnit.ParentPercentage), new NLength(25, NRelativeUnit.ParentPercentage));
            fuellabel.Location = new NPointL(new NLength(38, NRelativeUnit.ParentPercentage), new NLength(97, NRelativeUnit.ParentPercentage));
            fuellabel.Cache = true;
            fuellabel.Visible = false;

            // The torsi label sits at 85 percent across and 42 percent down, directly above the
            // torsi readout at 57.
            label7 = new NLabel("TORSI(Ft-Lbs)");
            label7.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            label7.TextStyle.FontStyle.Name = "Palatino Linotype";
            label7.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            label7.TextStyle.FillStyle = new NColorFillStyle(Color.White);
            label7.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;

            label7.BoundsMode = BoundsMode.Fit;
            label7.UseAutomaticSize = false;
            label7.Size = new NSizeL(new NLength(110, NRelativeUnit.ParentPercentage), new NLength(25, NRelativeUnit.ParentPercentage));
            label7.Location = new NPointL(new NLength(85, NRelativeUnit.ParentPercentage), new NLength(42, NRelativeUnit.ParentPercentage));
            label7.Cache = true;

            // The battery label heads the bottom readout of the right-hand column, at 63 percent
            // down above the battery readout's 78.
            LabelBat = new NLabel("BATTERY VOLTAGE (V)");
            LabelBat.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            LabelBat.TextStyle.FontStyle.Name = "Palatino Linotype";
            LabelBat.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            LabelBat.TextStyle.FillStyle = new NColorFillStyle(Color.White);
            LabelBat.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;

            LabelBat.BoundsMode = BoundsMode.Fit;
            LabelBat.UseAutomaticSize = false;
            LabelBat.Size = new NSizeL(new NLength(110, NRelativeUnit.ParentPercentage), new NLength(25, NRelativeUnit.ParentPercentage));
            LabelBat.Location = new NPointL(new NLength(85, NRelativeUnit.ParentPercentage), new NLength(63, NRelativeUnit.ParentPercentage));

            // The status label is placed near the top-left corner of its parent, at 10 percent
            // across and 10 percent down, in a box 110 percent wide.
            StatusRpm = new NLabel("RPM STATUS");
            StatusRpm.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            StatusRpm.TextStyle.FontStyle.Name = "Palatino Linotype";
            StatusRpm.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            StatusRpm.TextStyle.FillStyle = new NColorFillStyle(Color.White);
            StatusRpm.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;

            StatusRpm.BoundsMode = BoundsMode.Fit;
            StatusRpm.UseAutomaticSize = false;
            StatusRpm.Size = new NSizeL(new NLength(110, NRelativeUnit.ParentPercentage), new NLength(25, NRelativeUnit.ParentPercentage));
            StatusRpm.Location = new NPointL(new NLength(10, NRelativeUnit.ParentPercentage), new NLength(10, NRelativeUnit.ParentPercentage));
            StatusRpm.Cache = true;

            // Add the labels to the gauges
            GaugeRpm.ChildPanels.Add(labelRpm);
            // The distance labels go into GaugeAfr, so their out-of-range positions are measured
            // against the AFR gauge.
            GaugeAfr.ChildPanels.Add(distancelabel);
            GaugeAfr.ChildPanels.Add(distancereal);
            // The RPM unit label joins the RPM title inside GaugeRpm.
            GaugeRpm.ChildPanels.Add(labelRpmSatuan);
            // The speed title and unit label are attached to GaugeSpeed.
            GaugeSpeed.ChildPanels.Add(labelSpeed);
            GaugeSpeed.ChildPanels.Add(labelSpeedSatuan);
            // The AFR titles go into their own gauges, labelAfr into GaugeAfr and labelAfr2 into
            // GaugeAfr2.
            GaugeAfr.ChildPanels.Add(labelAfr);
            GaugeAfr2.ChildPanels.Add(labelAfr2);

            // The power, torsi and fuel labels share GaugeRpm with its readouts, so their
            // 85-percent column lines up with the readouts added earlier.
            GaugeRpm.ChildPanels.Add(label6);
            GaugeRpm.ChildPanels.Add(label7);
            GaugeRpm.ChildPanels.Add(fuellabel);

            // Add the gauges to the chart control
            this.nChartControl1.Panels.Add(GaugeRpm);
            // GaugeRpm, GaugeSpeed, GaugeAfr and GaugeAfr2 are added to nChartControl1.Panels in
            // that order, and their percentage locations are relative to the chart control.
            this.nChartControl1.Panels.Add(GaugeSpeed);
            this.nChartControl1.Panels.Add(GaugeAfr);
            this.nChartControl1.Panels.Add(GaugeAfr2);

        }
    }
}
