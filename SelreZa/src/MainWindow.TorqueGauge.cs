/*
 * Builds a half-circle torque gauge and five numeric readouts, and adds them all to
 * nChartControl1.Panels. TorqueGauge creates the gauge panel with two caption labels and a 0–16
 * axis. It styles the axis through ConfigureScaleTorque, adds a red range band, and adds a needle
 * kept in m_SpeedIndicatorTorque. DisplayNumericRpm places five dock panels by parent percentages
 * and fills each with a display panel from one of the factory methods. It keeps each display in a
 * field (NumericRpm, NumericSpeed and so on) so it can still be reached after setup.
 * ConfigureScale, ConfigureScalePower and ConfigureScaleTorque have identical bodies, and the
 * shown display factories differ only in their starting Value.
 */
using Nevron.Chart;
using Nevron.GraphicsCore;
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Threading;
using Nevron.Chart.Wpf;
using FontStyle = System.Drawing.FontStyle;

namespace SelreZa
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Styles a gauge scale with white bold Arial 11 labels, one minor tick per major interval,
        /// a borderless translucent ruler, and a red section over redRange whose ticks and labels
        /// are drawn red. The section is appended to scale.Sections, so calling this twice on the
        /// same configurator adds a second section rather than replacing the first.
        /// </summary>
        private void ConfigureScale(NStandardScaleConfigurator scale, NRange1DD redRange)
        {
            // Set the scale style
            scale.SetPredefinedScaleStyle(PredefinedScaleStyle.PresentationNoStroke);

            // These label styles apply to values outside redRange; labels inside the section take
            // the section's LabelTextStyle set below instead.
            scale.LabelStyle.TextStyle.FontStyle = new NFontStyle("Arial", 11, System.Drawing.FontStyle.Bold);
            scale.LabelStyle.TextStyle.FillStyle = new NColorFillStyle(Color.White);

            // Scale labels style
            scale.LabelStyle.Angle = new NScaleLabelAngle(ScaleLabelAngleMode.Scale, 0);

            // One minor tick splits each major interval in two.
            scale.MinorTickCount = 1;

            // Set the ruler style
            scale.RulerStyle.BorderStyle.Width = new NLength(0);

            // An alpha of 125 out of 255 gives a ruler roughly 49% opaque, so the gauge background
            // shows through.
            scale.RulerStyle.FillStyle = new NColorFillStyle(Color.FromArgb(125, Color.SlateGray));

            // Configure a scale section - the red area
            NScaleSectionStyle sectionStyle = new NScaleSectionStyle();

            // Set the section range
            sectionStyle.Range = redRange;

            // Configure the tick marks
            sectionStyle.MajorTickFillStyle = new NColorFillStyle(Color.Red);
            // Both tick kinds inside redRange are recoloured, so the warning zone stays red
            // whatever the major/minor spacing is.
            sectionStyle.MinorTickFillStyle = new NColorFillStyle(Color.Red);

            // Configure the labels
            NTextStyle textStyle = new NTextStyle();
            // A fresh NTextStyle is built here so that the red gradient affects only labels within
            // the section and leaves the scale's white LabelStyle unchanged.
            textStyle.FillStyle = new NGradientFillStyle(Color.Red, Color.DarkRed);
            textStyle.FontStyle = new NFontStyle("Arial", 11, System.Drawing.FontStyle.Bold);

            sectionStyle.LabelTextStyle = textStyle;

            // Add the section to the scale
            scale.Sections.Add(sectionStyle);
        }

        /// <summary>
        /// Same steps as ConfigureScale and ConfigureScaleTorque, in a separate copy; editing one
        /// of the three does not change the others.
        /// </summary>
        private void ConfigureScalePower(NStandardScaleConfigurator scalepower, NRange1DD redRange)
        {
            // Set the scale style
            scalepower.SetPredefinedScaleStyle(PredefinedScaleStyle.PresentationNoStroke);

            scalepower.LabelStyle.TextStyle.FontStyle = new NFontStyle("Arial", 11, System.Drawing.FontStyle.Bold);
            scalepower.LabelStyle.TextStyle.FillStyle = new NColorFillStyle(Color.White);

            // Scale labels style
            scalepower.LabelStyle.Angle = new NScaleLabelAngle(ScaleLabelAngleMode.Scale, 0);

            scalepower.MinorTickCount = 1;

            // Set the ruler style
            scalepower.RulerStyle.BorderStyle.Width = new NLength(0);

            scalepower.RulerStyle.FillStyle = new NColorFillStyle(Color.FromArgb(125, Color.SlateGray));

            // Configure a scale section - the red area
            NScaleSectionStyle sectionStyle = new NScaleSectionStyle();

            // Set the section range
            sectionStyle.Range = redRange;

            // Configure the tick marks
            sectionStyle.MajorTickFillStyle = new NColorFillStyle(Color.Red);
            sectionStyle.MinorTickFillStyle = new NColorFillStyle(Color.Red);

            // Configure the labels
            NTextStyle textStyle = new NTextStyle();
            textStyle.FillStyle = new NGradientFillStyle(Color.Red, Color.DarkRed);
            textStyle.FontStyle = new NFontStyle("Arial", 11, System.Drawing.FontStyle.Bold);

            sectionStyle.LabelTextStyle = textStyle;

            // Add the section to the scale
            scalepower.Sections.Add(sectionStyle);
        }

        /// <summary>
        /// Assembles the torque dial and registers it with the chart control; it has to run before
        /// anything reads m_SpeedIndicatorTorque, which is assigned here.
        /// </summary>
        private void TorqueGauge()
        {
            // The panel gets its glass effect, edge border and gradient background from
            // CreateAdvancedGradient before it is positioned.
            NRadialGaugePanel gaugetorque = new NRadialGaugePanel();

            gaugetorque.PaintEffect = new NGlassEffectStyle();
            gaugetorque.BorderStyle = new NEdgeBorderStyle(BorderShape.Auto);
            gaugetorque.BackgroundFillStyle = CreateAdvancedGradient();
            gaugetorque.ContentAlignment = ContentAlignment.BottomRight;

            // Sizes are percentages of the parent, so the gauge spans from 4% to 97% of the chart
            // width (4 + 93) and 73% of its height, and scales when the control is resized.
            gaugetorque.Location = new NPointL(new NLength(4, NRelativeUnit.ParentPercentage),
               new NLength(0, NRelativeUnit.ParentPercentage));
            gaugetorque.Size = new NSizeL(new NLength(93, NRelativeUnit.ParentPercentage),
               new NLength(73, NRelativeUnit.ParentPercentage));

            // The caption and the units label below it share every style setting; only the text
            // and the vertical position differ.
            NLabel nLabeltorq = new NLabel("TORQUE");
            nLabeltorq.ContentAlignment = ContentAlignment.BottomCenter;
            nLabeltorq.TextStyle.FontStyle.Name = "Palatino Linotype";
            nLabeltorq.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            nLabeltorq.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
            nLabeltorq.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;
            nLabeltorq.BoundsMode = BoundsMode.Fit;
            // Automatic sizing is turned off so that the fixed 60% by 7% box applies, and
            // BoundsMode.Fit scales the text to fit that box.
            nLabeltorq.UseAutomaticSize = false;
            nLabeltorq.Size = new NSizeL(new NLength(60, NRelativeUnit.ParentPercentage),
               new NLength(7, NRelativeUnit.ParentPercentage));
            // Both labels sit at 50% across the gauge; the units label sits 8 points lower (43 vs
            // 35), which with a 7% height leaves a 1% gap between them.
            nLabeltorq.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage),
               new NLength(35, NRelativeUnit.ParentPercentage));
           
            // Caching lets the library reuse the rendered label, which suits text that does not
            // change.
            nLabeltorq.Cache = true;

            NLabel nLabelval = new NLabel("(NM)");
            nLabelval.ContentAlignment = ContentAlignment.BottomCenter;
            nLabelval.TextStyle.FontStyle.Name = "Palatino Linotype";
            nLabelval.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
            nLabelval.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
            nLabelval.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;
            nLabelval.BoundsMode = BoundsMode.Fit;
            nLabelval.UseAutomaticSize = false;
            nLabelval.Size = new NSizeL(new NLength(60, NRelativeUnit.ParentPercentage),
               new NLength(7, NRelativeUnit.ParentPercentage));
            nLabelval.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage),
               new NLength(43, NRelativeUnit.ParentPercentage));

            nLabelval.Cache = true;

            // Both labels are children of the gauge panel, so their percentage sizes and positions
            // are measured against the gauge rather than the whole chart.
            gaugetorque.ChildPanels.Add(nLabeltorq);
            gaugetorque.ChildPanels.Add(nLabelval);

            // Get the first default gauge axis
            NGaugeAxis torque = gaugetorque.Axes[0];

            // Set the axis bounds as minimum and maximum scale values;
            torque.Range = new NRange1DD(0, 16);

            // The cast throws InvalidCastException if the axis's configurator is not an
            // NStandardScaleConfigurator.
            NStandardScaleConfigurator ConfigureTorque = (NStandardScaleConfigurator)torque.ScaleConfigurator;
            // The red section starts at 12, as does the range indicator added next. Over the 0–16
            // range swept across 180 degrees, each unit takes 11.25 degrees, so the red zone fills
            // the last 45 degrees of the arc.
            ConfigureScaleTorque(ConfigureTorque, new NRange1DD(12, 16));

            // Add a range indicator
            gaugetorque.Indicators.Add(CreateRangeIndicatorTorque(12));

            // Create a needle indicator
            m_SpeedIndicatorTorque = new NNeedleValueIndicator();

            // Set some of the indicator properties
            m_SpeedIndicatorTorque.Value = 14;              // Set the initial value
            // The initial value of 14 falls inside the red zone, 157.5 degrees (14 × 11.25) into
            // the sweep. A negative offset moves the needle to the other side of the scale from
            // where a positive offset would put it.
            m_SpeedIndicatorTorque.OffsetFromScale = new NLength(-37); // Offset the indicator from the axis

            // Configure the indicator needle style
            m_SpeedIndicatorTorque.Shape.FillStyle = new NGradientFillStyle(GradientStyle.Horizontal, GradientVariant.Variant1,
               Color.White, Color.Red);
            // A red outline over the white-to-red gradient keeps the needle edge visible against
            // the light end of its fill.
            m_SpeedIndicatorTorque.Shape.StrokeStyle.Color = Color.Red;

            // Add the needle indicator to the gauge
            gaugetorque.Indicators.Add(m_SpeedIndicatorTorque);

            // A -180 begin angle with a 180 sweep draws a half dial that ends at 0 degrees.
            // Changing the sweep changes the degrees per unit used in the numbers above.
            gaugetorque.BeginAngle = -180;
            gaugetorque.SweepAngle = 180;

            // The dial shows with the other gauges.
            nChartControl1.Panels.Add(gaugetorque);
        }

        /// <summary>
        /// Builds a red band that starts at minValue and runs to the scale's maximum, because
        /// OriginMode.ScaleMax anchors the band at the top of the axis. With minValue 12 on the
        /// 0–16 torque axis, the band covers 12 to 16.
        /// </summary>
        private NRangeIndicator CreateRangeIndicatorTorque(double minValue)
        {
            NRangeIndicator pRangeIndicator = new NRangeIndicator();

            pRangeIndicator.Value = minValue;
            pRangeIndicator.OriginMode = OriginMode.ScaleMax;
            pRangeIndicator.FillStyle = new NColorFillStyle(Color.Red);
            pRangeIndicator.StrokeStyle.Width = new NLength(0);
            // The band tapers from a width of 2 at its start to 10 at its end, so it widens toward
            // the top of the scale.
            pRangeIndicator.BeginWidth = new NLength(2);
            pRangeIndicator.EndWidth = new NLength(10);

            return pRangeIndicator;
        }

        /// <summary>
        /// This is the configurator TorqueGauge actually calls. It keeps the same appearance as the
        /// other two scale methods, and redRange decides where the red ticks and labels start and
        /// end.
        /// </summary>
        private void ConfigureScaleTorque(NStandardScaleConfigurator scaletorque, NRange1DD redRange)
        {
            // Set the scale style
            scaletorque.SetPredefinedScaleStyle(PredefinedScaleStyle.PresentationNoStroke);

            scaletorque.LabelStyle.TextStyle.FontStyle = new NFontStyle("Arial", 11, System.Drawing.FontStyle.Bold);
            scaletorque.LabelStyle.TextStyle.FillStyle = new NColorFillStyle(Color.White);

            // Scale labels style
            scaletorque.LabelStyle.Angle = new NScaleLabelAngle(ScaleLabelAngleMode.Scale, 0);

            scaletorque.MinorTickCount = 1;

            // Set the ruler style
            scaletorque.RulerStyle.BorderStyle.Width = new NLength(0);

            scaletorque.RulerStyle.FillStyle = new NColorFillStyle(Color.FromArgb(125, Color.SlateGray));

            // Configure a scale section - the red area
            NScaleSectionStyle sectionStyle = new NScaleSectionStyle();

            // Set the section range
            sectionStyle.Range = redRange;

            // Configure the tick marks
            sectionStyle.MajorTickFillStyle = new NColorFillStyle(Color.Red);
            sectionStyle.MinorTickFillStyle = new NColorFillStyle(Color.Red);

            // Configure the labels
            NTextStyle textStyle = new NTextStyle();
            textStyle.FillStyle = new NGradientFillStyle(Color.Red, Color.DarkRed);
            textStyle.FontStyle = new NFontStyle("Arial", 11, System.Drawing.FontStyle.Bold);

            sectionStyle.LabelTextStyle = textStyle;

            // Add the section to the scale
            scaletorque.Sections.Add(sectionStyle);
        }

        /// <summary>
        /// Creates five host dock panels, adds them to the chart first, then fills each with its
        /// own numeric display. The display factories run after the hosts exist, and each display
        /// is stored in a field before being attached.
        /// </summary>
        private void DisplayNumericRpm()
        {
            NDockPanel numRPM = new NDockPanel();
            numRPM.Location = new NPointL(new NLength(13, NRelativeUnit.ParentPercentage),
                          new NLength(99, NRelativeUnit.ParentPercentage));
            numRPM.Size = new NSizeL(new NLength(17, NRelativeUnit.ParentPercentage),
                                     new NLength(50, NRelativeUnit.ParentPercentage));
            numRPM.ContentAlignment = ContentAlignment.MiddleCenter;           
            // The host is added by reference, so the display attached to it at the end of the
            // method is still drawn inside it.
            nChartControl1.Panels.Add(numRPM);

            NDockPanel numSpeed = new NDockPanel();
            numSpeed.Location = new NPointL(new NLength(40, NRelativeUnit.ParentPercentage),
                              new NLength(99, NRelativeUnit.ParentPercentage));
            numSpeed.Size = new NSizeL(new NLength(15, NRelativeUnit.ParentPercentage),
                                     new NLength(50, NRelativeUnit.ParentPercentage));
            numSpeed.ContentAlignment = ContentAlignment.MiddleCenter;
            nChartControl1.Panels.Add(numSpeed);

            NDockPanel numAfr = new NDockPanel();
            numAfr.Location = new NPointL(new NLength(60, NRelativeUnit.ParentPercentage),
                              new NLength(89, NRelativeUnit.ParentPercentage));
            numAfr.Size = new NSizeL(new NLength(10, NRelativeUnit.ParentPercentage),
                                     new NLength(30, NRelativeUnit.ParentPercentage));
            // Positions and sizes are percentages of the chart control; the AFR and power hosts
            // are 10% by 30%, smaller than the RPM host's 17% by 50%, which limits how large their
            // digits can grow.
            numAfr.ContentAlignment = ContentAlignment.MiddleCenter;
            nChartControl1.Panels.Add(numAfr);

            NDockPanel numPower = new NDockPanel();
            numPower.Location = new NPointL(new NLength(84, NRelativeUnit.ParentPercentage),
                              new NLength(84, NRelativeUnit.ParentPercentage));
            numPower.Size = new NSizeL(new NLength(10, NRelativeUnit.ParentPercentage),
                                     new NLength(30, NRelativeUnit.ParentPercentage));
            numPower.ContentAlignment = ContentAlignment.MiddleCenter;
            nChartControl1.Panels.Add(numPower);

            NDockPanel numTorque = new NDockPanel();
            numTorque.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage),
                              new NLength(86, NRelativeUnit.ParentPercentage));
            numTorque.Size = new NSizeL(new NLength(32, NRelativeUnit.ParentPercentage),
                                     new NLength(34, NRelativeUnit.ParentPercentage));
            numTorque.ContentAlignment = ContentAlignment.MiddleCenter;
            nChartControl1.Panels.Add(numTorque);

            // The factories are called in the same order as the hosts were created above, and each
            // result goes to the host with the matching name.
            NumericRpm = CreateDisplayPanel();
            NumericSpeed = CreateDisplayPanelSpeed();
            NumericAfr = CreateDisplayPanelAfr();
            NumericPower = CreateDisplayPanelPower();
            NumericTorque = CreateDisplayPanelTorque();

            numRPM.ChildPanels.Add(NumericRpm);
            numSpeed.ChildPanels.Add(NumericSpeed);
            numAfr.ChildPanels.Add(NumericAfr);
            numPower.ChildPanels.Add(NumericPower);
            numTorque.ChildPanels.Add(NumericTorque);
        }

        /// <summary>
        /// Builds the RPM readout as a matrix-style display that fills its host. Its digits are lit
        /// in turquoise on black, with any decimal digits lit in red.
        /// </summary>
        private NNumericDisplayPanel CreateDisplayPanel()
        {
            NNumericDisplayPanel panel = new NNumericDisplayPanel();
            panel.UseAutomaticSize = true;
            // Fill docking makes the display take up its host dock panel, so the host's percentage
            // size sets the digit size, minus the 10-unit margins and padding.
            panel.DockMode = PanelDockMode.Fill;

            panel.Margins = new NMarginsL(10, 10, 10, 10);
            panel.Padding = new NMarginsL(10, 10, 10, 10);
            panel.BackgroundFillStyle = new NColorFillStyle(Color.Black);

            panel.LitFillStyle = new NColorFillStyle(Color.Turquoise);

            // Full transparency hides unlit segments completely, while unlit decimal segments are
            // only half transparent and stay faintly visible.
            panel.DimFillStyle.SetTransparencyPercent(100);

            panel.DecimalLitFillStyle = new NColorFillStyle(Color.Red);
            panel.DecimalDimFillStyle.SetTransparencyPercent(50);

            panel.DisplayStyle = DisplayStyle.MatrixNormal;

            panel.BorderStyle = new NEdgeBorderStyle(BorderShape.Auto);
            panel.PaintEffect = new NGelEffectStyle();
                        
            // Leading zeros are shown, and both decimal formatting and the decimal separator are
            // turned off.
            panel.ShowLeadingZeros = true;
            panel.EnableDecimalFormatting = false;
            panel.ShowDecimalSeparator = false;

            // The readout shows this value until its Value property is assigned through the
            // NumericRpm field.
            panel.Value = 145;
            return panel;
        }

        /// <summary>
        /// Same styling as CreateDisplayPanel; only the starting value of 1.35 differs, and it is
        /// shown with the decimal separator turned off.
        /// </summary>
        private NNumericDisplayPanel CreateDisplayPanelSpeed()
        {
            NNumericDisplayPanel panel = new NNumericDisplayPanel();
            panel.UseAutomaticSize = true;
            panel.DockMode = PanelDockMode.Fill;

            panel.Margins = new NMarginsL(10, 10, 10, 10);
            panel.Padding = new NMarginsL(10, 10, 10, 10);
            panel.BackgroundFillStyle = new NColorFillStyle(Color.Black);

            panel.LitFillStyle = new NColorFillStyle(Color.Turquoise);

            panel.DimFillStyle.SetTransparencyPercent(100);

            panel.DecimalLitFillStyle = new NColorFillStyle(Color.Red);
            panel.DecimalDimFillStyle.SetTransparencyPercent(50);

            panel.DisplayStyle = DisplayStyle.MatrixNormal;

            panel.BorderStyle = new NEdgeBorderStyle(BorderShape.Auto);
            panel.PaintEffect = new NGelEffectStyle();

            panel.ShowLeadingZeros = true;
            panel.EnableDecimalFormatting = false;
            panel.ShowDecimalSeparator = false;

            panel.Value = 1.35;
            return panel;
        }

        /// <summary>
        /// Same styling as the other readouts, starting at 0.13, used for the AFR host.
        /// </summary>
        private NNumericDisplayPanel CreateDisplayPanelAfr()
        {
            NNumericDisplayPanel panel = new NNumericDisplayPanel();
            panel.UseAutomaticSize = true;
            panel.DockMode = PanelDockMode.Fill;

            panel.Margins = new NMarginsL(10, 10, 10, 10);
            panel.Padding = new NMarginsL(10, 10, 10, 10);
            panel.BackgroundFillStyle = new NColorFillStyle(Color.Black);

            panel.LitFillStyle = new NColorFillStyle(Color.Turquoise);

            panel.DimFillStyle.SetTransparencyPercent(100);

            panel.DecimalLitFillStyle = new NColorFillStyle(Color.Red);
            panel.DecimalDimFillStyle.SetTransparencyPercent(50);

            panel.DisplayStyle = DisplayStyle.MatrixNormal;

            panel.BorderStyle = new NEdgeBorderStyle(BorderShape.Auto);
            panel.PaintEffect = new NGelEffectStyle();

            panel.ShowLeadingZeros = true;
            panel.EnableDecimalFormatting = false;
            panel.ShowDecimalSeparator = false;

            panel.Value = 0.13;
            return panel;
        }

        /// <summary>
        /// Same styling as the other readouts, starting at 0.25, used for the power host.
        /// </summary>
        private NNumericDisplayPanel CreateDisplayPanelPower()
        {
            NNumericDisplayPanel panel = new NNumericDisplayPanel();
            panel.UseAutomaticSize = true;
            panel.DockMode = PanelDockMode.Fill;

            panel.Margins = new NMarginsL(10, 10, 10, 10);
            panel.Padding = new NMarginsL(10, 10, 10, 10);
            panel.BackgroundFillStyle = new NColorFillStyle(Color.Black);

            panel.LitFillStyle = new NColorFillStyle(Color.Turquoise);

            panel.DimFillStyle.SetTransparencyPercent(100);

            panel.DecimalLitFillStyle = new NColorFillStyle(Color.Red);
            panel.DecimalDimFillStyle.SetTransparencyPercent(50);

            panel.DisplayStyle = DisplayStyle.MatrixNormal;

            panel.BorderStyle = new NEdgeBorderStyle(BorderShape.Auto);
            panel.PaintEffect = new NGelEffectStyle();

            panel.ShowLeadingZeros = true;
            panel.EnableDecimalFormatting = false;
            panel.ShowDecimalSeparator = false;

            panel.Value = 0.25;
            return panel;
        }
    }
}
