/*
 * Drives the live dyno display. It resets the readouts and the two charts, copies each new power,
 * torque and distance result into the digital displays and into window fields, and decodes ECU
 * event frames that report a calibration result. RpmGauge builds three radial gauges (engine rpm,
 * speed, power) on nChartControl1. To do this it uses the helpers below for the panel backgrounds,
 * the red-zone indicators and the rpm scale style. It keeps each gauge's needle in a field.
 * RpmGauge needs nChartControl1 to exist before it runs, because it adds panels to it directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using static ChartDyno.DataAnalysis;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using Nevron.Chart;
using Nevron.GraphicsCore;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Reflection;
using ArrayExtention;


using System.Windows.Threading;
using System.Xml.Linq;

using Newtonsoft.Json;

using System.Net.Http;
using System.Speech.Recognition;
using System.Speech.Synthesis;
using System.Net.NetworkInformation;
using System.Management;
using TreeViewFileExplorer;
using Nevron.Chart.Wpf;
using Color = System.Drawing.Color;
using MethodInvoker = System.Windows.Forms.MethodInvoker;

namespace SelreZa
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Sets the AFR, speed and rpm readouts and their needles to zero, then empties both chart
        /// series so the next run starts from an empty plot.
        /// </summary>
        private void clearallvalue() // clear value ruang main
        {
            //tampilan
            AngkaDigitalAfr.Value = 0;
            AngkaDigitalSpeed.Value = 0;
            AngkaDigitalRpm.Value = 0;


            

            // Each needle is zeroed next to its digital number so the dial and the text agree
            // after a reset.
            NeedleAfr.Value = 0;

            NeedleAfr2.Value = 0;
            AngkaDigitalAfr2.Value = 0;

            NeedleRpm.Value = 0;
            NeedleSpeed.Value = 0;


            //grafik tengah / output
            m_Line1.XValues.Clear();
            // The X and Y lists of each line series are cleared together. A series matches X and Y
            // by index, so clearing only one list would leave unpaired points.
            m_Line1.Values.Clear();

            m_Line2.Values.Clear();
            m_Line2.XValues.Clear();

            // The null-conditional calls skip the redraw when a chart control has not been created
            // yet. Clearing the series alone does not repaint the chart.
            nChartControl2?.Refresh();
            nChartControl1?.Refresh();



        }

        /// <summary>
        /// Handles one CalculatedData result. Power and torque go to two sets of displays each and
        /// into the window fields powerLive and torsiLive. Distance is stored in jarak.
        /// </summary>
        private void DataAnalysis_NewDataAvailable(object sender, CalculatedData e)
        {
            
            AngkaDigitalPower.Value = e.Power;

              AngkaDigitalTorsi.Value = e.Torque;

                //set global variable live dyno
                powerLive = e.Power;
                // These fields hold the latest values as window state, so later code can use the
                // current reading without waiting for the next event.
                torsiLive = e.Torque;
                jarak = e.Distance;
                //------------------------------------

                
                    AngkaDigitalPower_.Value = e.Power;

                    // The distance textbox is updated only while Start_Drag is true. When it is
                    // false, jarak is still stored but nothing shows it.
                    if (Start_Drag == true)
                    {
                        // Dispatcher.Invoke runs the delegate on the window's UI thread and blocks
                        // this handler until it finishes. The textbox is therefore updated with
                        // the jarak value stored just above before the handler continues.
                        Dispatcher.Invoke(new MethodInvoker(delegate
                        {
                            jarakTextbox.Text = jarak.ToString();
                }), new object[] { });
                    
                }
                AngkaDigitalTorsi_.Value = e.Torque;
                
           


        }



        /// <summary>
        /// Decodes one event frame sent from the ECU. The frame's layout is read in order: three
        /// 16-bit header words, a length byte, an event code byte, and then the fields for that
        /// event code.
        /// </summary>
        public void ProcessDataLiveDynoEv(List<byte> data) // Data Packet From ECU to PC THis is not Broadcast
        {
            // datar8 refers to the caller's list rather than a copy, so the pops below act on
            // the same list object the caller passed in.
            datar8 = data;

            //header
            byte[] header = datar8.ToArray();
            // header is built with ToArray before any pops run, so it is a separate copy of the
            // whole frame, header included. The pops then walk past the three header words.
            datar8.popInt16();
            datar8.popInt16();
            datar8.popInt16();
            //-----------------------

            length = datar8.popInt8();
            // The event code byte selects which payload layout follows. The reads must stay in
            // this order, because each pop continues from where the previous one stopped.
            EV_Enum = datar8.popInt8();

            switch (EV_Enum)
            {
                // Event 2 carries a calibration result byte followed by a crc byte.
                case 2:
                    data1 = datar8.popInt8();
                    crc = datar8.popInt8();

                    // A result of 1 shows a success box and 2 shows a failure box. Any other value
                    // shows nothing, but EVcalibfeedback is still set.
                    if (data1 == 1)
                    {
                        System.Windows.Forms.MessageBox.Show("Calibration Succes");
                    }
                    if (data1 == 2)
                    {
                        System.Windows.Forms.MessageBox.Show("Calibration Failed");
                    }

                    // Set whatever the result value was, so the flag means a calibration reply
                    // arrived, not that calibration passed.
                    EVcalibfeedback = true;

                    break;


           


                // Any other event code is ignored after the length and code bytes have been read.
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds three gauge panels, each with its caption labels, axis range, red zone and
        /// needle, then sets each dial's arc angles.
        /// </summary>
        private void RpmGauge()
        {
           // gauge rpm
                        // Create Radial Gauges
                        NRadialGaugePanel leftRadialGaugePanel = new NRadialGaugePanel();
                        // Each panel gets its own background gradient from CreateAdvancedGradient,
                        // so the fill objects are not shared between panels.
                        NRadialGaugePanel centerRadialGaugePanel = new NRadialGaugePanel();
                        NRadialGaugePanel rightRadialGaugePanel = new NRadialGaugePanel();

                        leftRadialGaugePanel.PaintEffect = new NGlassEffectStyle();
                        leftRadialGaugePanel.BorderStyle = new NEdgeBorderStyle(BorderShape.Auto);
                        leftRadialGaugePanel.BackgroundFillStyle = CreateAdvancedGradient();
                        leftRadialGaugePanel.ContentAlignment = System.Drawing.ContentAlignment.BottomRight;
                        // Positions and sizes are percentages of the chart control. The left panel
                        // spans -17% to 43% across and the center panel spans 10% to 70%, so the
                        // two overlap between 10% and 43%. The right panel spans 69% to 99% across
                        // and 70% down.
                        leftRadialGaugePanel.Location = new NPointL(
                            new NLength(-17, NRelativeUnit.ParentPercentage),
                            new NLength(-2, NRelativeUnit.ParentPercentage));
                        leftRadialGaugePanel.Size = new NSizeL(
                            new NLength(60, NRelativeUnit.ParentPercentage),
                            new NLength(80, NRelativeUnit.ParentPercentage));

                        centerRadialGaugePanel.PaintEffect = new NGlassEffectStyle();
                        centerRadialGaugePanel.BorderStyle = new NEdgeBorderStyle(BorderShape.Auto);
                        centerRadialGaugePanel.BackgroundFillStyle = CreateAdvancedGradient();
                        centerRadialGaugePanel.ContentAlignment = System.Drawing.ContentAlignment.BottomRight;
                        centerRadialGaugePanel.Location = new NPointL(
                            new NLength(10, NRelativeUnit.ParentPercentage),
                            new NLength(-2, NRelativeUnit.ParentPercentage));
                        centerRadialGaugePanel.Size = new NSizeL(
                            new NLength(60, NRelativeUnit.ParentPercentage),
                            new NLength(80, NRelativeUnit.ParentPercentage));

                        rightRadialGaugePanel.PaintEffect = new NGlassEffectStyle();                        
                        // The right panel uses an Arc border where the others use Auto, which
                        // suits its half-circle sweep set at the end of this method.
                        rightRadialGaugePanel.BorderStyle = new NEdgeBorderStyle(BorderShape.Arc);
                        rightRadialGaugePanel.BackgroundFillStyle = CreateAdvancedGradient();
                        rightRadialGaugePanel.ContentAlignment = System.Drawing.ContentAlignment.BottomRight;
                        rightRadialGaugePanel.Location = new NPointL(
                            new NLength(69, NRelativeUnit.ParentPercentage),
                            new NLength(1, NRelativeUnit.ParentPercentage));
                        rightRadialGaugePanel.Size = new NSizeL(
                            new NLength(30, NRelativeUnit.ParentPercentage),
                            new NLength(70, NRelativeUnit.ParentPercentage));

                        // Create descriptive NLabels at the bottom of each Gauge panel
                        NLabel labelRPM = new NLabel("ENGINE RPM");
                        // Every caption label uses the same style block. Size and location are
                        // percentages of the gauge panel the label is added to, not of the whole
                        // control.
                        labelRPM.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
                        labelRPM.TextStyle.FontStyle.Name = "Palatino Linotype";
                        labelRPM.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
                        labelRPM.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
                        labelRPM.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;
                        labelRPM.BoundsMode = BoundsMode.Compatibility;
                        labelRPM.UseAutomaticSize = false;
                        labelRPM.Size = new NSizeL(
                            new NLength(60, NRelativeUnit.ParentPercentage),
                            new NLength(7, NRelativeUnit.ParentPercentage));
                        labelRPM.Location = new NPointL(
                            new NLength(50, NRelativeUnit.ParentPercentage),
                            new NLength(35, NRelativeUnit.ParentPercentage));
                        labelRPM.Cache = true;


                        // The unit caption sits at 40% down, just below its title at 35%, in the
                        // same horizontal center. The same pair of positions is reused for the
                        // speed and power captions.
                        NLabel labelRPMx1000 = new NLabel("(rpmx1000)");
                        labelRPMx1000.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
                        labelRPMx1000.TextStyle.FontStyle.Name = "Palatino Linotype";
                        labelRPMx1000.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
                        labelRPMx1000.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
                        labelRPMx1000.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;
                        labelRPMx1000.BoundsMode = BoundsMode.Compatibility;
                        labelRPMx1000.UseAutomaticSize = false;
                        labelRPMx1000.Size = new NSizeL(
                            new NLength(60, NRelativeUnit.ParentPercentage),
                            new NLength(7, NRelativeUnit.ParentPercentage));
                        labelRPMx1000.Location = new NPointL(
                            new NLength(50, NRelativeUnit.ParentPercentage),
                            new NLength(40, NRelativeUnit.ParentPercentage));
                        labelRPMx1000.Cache = true;

                        NLabel labelSpeed = new NLabel("SPEED");
                        labelSpeed.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
                        labelSpeed.TextStyle.FontStyle.Name = "Palatino Linotype";
                        labelSpeed.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
                        labelSpeed.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
                        labelSpeed.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;
                        labelSpeed.BoundsMode = BoundsMode.Compatibility;
                        labelSpeed.UseAutomaticSize = false;
                        labelSpeed.Size = new NSizeL(
                            new NLength(60, NRelativeUnit.ParentPercentage),
                            new NLength(7, NRelativeUnit.ParentPercentage));
                        labelSpeed.Location = new NPointL(
                            new NLength(50, NRelativeUnit.ParentPercentage),
                            new NLength(35, NRelativeUnit.ParentPercentage));
                        labelSpeed.Cache = true;


                        NLabel labelKph = new NLabel("(kph)");
                        labelKph.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
                        labelKph.TextStyle.FontStyle.Name = "Palatino Linotype";
                        labelKph.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
                        labelKph.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
                        labelKph.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;
                        labelKph.BoundsMode = BoundsMode.Compatibility;
                        labelKph.UseAutomaticSize = false;
                        labelKph.Size = new NSizeL(
                            new NLength(60, NRelativeUnit.ParentPercentage),
                            new NLength(7, NRelativeUnit.ParentPercentage));
                        labelKph.Location = new NPointL(
                            new NLength(50, NRelativeUnit.ParentPercentage),
                            new NLength(40, NRelativeUnit.ParentPercentage));
                        labelKph.Cache = true;

                        NLabel labelPower = new NLabel("POWER");
                        labelPower.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
                        labelPower.TextStyle.FontStyle.Name = "Palatino Linotype";
                        labelPower.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
                        labelPower.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
                        labelPower.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;
                        labelPower.BoundsMode = BoundsMode.Compatibility;
                        labelPower.UseAutomaticSize = false;
                        labelPower.Size = new NSizeL(
                            new NLength(60, NRelativeUnit.ParentPercentage),
                            new NLength(7, NRelativeUnit.ParentPercentage));
                        labelPower.Location = new NPointL(
                            new NLength(50, NRelativeUnit.ParentPercentage),
                            new NLength(35, NRelativeUnit.ParentPercentage));
                        labelPower.Cache = true;

                        NLabel labelHp = new NLabel("(HP)");
                        labelHp.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
                        labelHp.TextStyle.FontStyle.Name = "Palatino Linotype";
                        labelHp.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
                        labelHp.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
                        labelHp.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;
                        labelHp.BoundsMode = BoundsMode.Compatibility;
                        labelHp.UseAutomaticSize = false;
                        labelHp.Size = new NSizeL(
                            new NLength(60, NRelativeUnit.ParentPercentage),
                            new NLength(7, NRelativeUnit.ParentPercentage));
                        labelHp.Location = new NPointL(
                            new NLength(50, NRelativeUnit.ParentPercentage),
                            new NLength(40, NRelativeUnit.ParentPercentage));
                        labelHp.Cache = true;


                       

                        // Add the NLabels to their respective NRadialGaugePanels
                        leftRadialGaugePanel.ChildPanels.Add(labelRPM);
                        // Each title and unit pair is added to its own panel. Because their
                        // positions are panel-relative, the three pairs land at the same spot
                        // within their gauges.
                        leftRadialGaugePanel.ChildPanels.Add(labelRPMx1000);
                        centerRadialGaugePanel.ChildPanels.Add(labelSpeed);
                        centerRadialGaugePanel.ChildPanels.Add(labelKph);
                        rightRadialGaugePanel.ChildPanels.Add(labelPower);
                        rightRadialGaugePanel.ChildPanels.Add(labelHp);

                        // Add the NRadialGaugePanels to the NChartControl
                        nChartControl1.Panels.Add(leftRadialGaugePanel);
                        // The panels are added left, center, right. Where the left and center
                        // panels overlap, the later panel is likely drawn over the earlier one.
                        nChartControl1.Panels.Add(centerRadialGaugePanel);
                        nChartControl1.Panels.Add(rightRadialGaugePanel);

                        // Create and configure an Axis
                        NGaugeAxis leftAxis = leftRadialGaugePanel.Axes[0] as NGaugeAxis;
                        // The rpm scale runs from 0 to 16, matching the (rpmx1000) caption. This
                        // cast expects the panel's first axis to be a gauge axis; otherwise
                        // leftAxis would be null.
                        leftAxis.Range = new NRange1DD(0, 16);

                        NStandardScaleConfigurator scalerpm = leftAxis.ScaleConfigurator as NStandardScaleConfigurator;
                        // The red range 12 to 16 here must match the value 12 passed to
                        // CreateRangeIndicatorRpm below. The scale section colors ticks and labels
                        // over that range, while the indicator draws the red band over it.
                        ConfigureScaleRpm(scalerpm, new NRange1DD(12, 16));

                        // With OriginMode.ScaleMax, the indicator at 12 fills from 12 up to the
                        // axis maximum of 16, which is the red zone.
                        leftRadialGaugePanel.Indicators.Add(CreateRangeIndicatorRpm(12));

                        // Create a range indicator using a needle value indicator
                        // and change its appearance and position
                        m_SpeedIndicatorRpm = new NNeedleValueIndicator();
                        // Starting needle position. At 14.5 the rpm needle sits inside the 12 to
                        // 16 red zone.
                        m_SpeedIndicatorRpm.Value = 14.5;
                        // A negative offset moves the needle's base in from the scale. The same
                        // -37 is used on all three needles so they match.
                        m_SpeedIndicatorRpm.OffsetFromScale = new NLength(-37);
                        m_SpeedIndicatorRpm.Shape.FillStyle = new NGradientFillStyle(
                            GradientStyle.Horizontal, GradientVariant.Variant1,
                            Color.White, Color.Yellow);
                        m_SpeedIndicatorRpm.Shape.StrokeStyle.Color = Color.Red;

                        // Add the range indicator to the panel
                        leftRadialGaugePanel.Indicators.Add(m_SpeedIndicatorRpm);

                //geser posisi panel kiri
                leftRadialGaugePanel.BeginAngle = -240; // sudut awal radial scale
                // BeginAngle -240 with SweepAngle 300 gives a dial that ends at 60 degrees,
                // leaving a 60-degree gap at the bottom. The center gauge uses the same pair.
                leftRadialGaugePanel.SweepAngle = 300;  // sudut akhir radial scale


                //---------------------------
                NGaugeAxis centerAxis = centerRadialGaugePanel.Axes[0] as NGaugeAxis;
                // Speed scale from 0 to 160, with a red zone from 135 to the maximum.
                centerAxis.Range = new NRange1DD(0, 160);

                NStandardScaleConfigurator scaleKph = centerAxis.ScaleConfigurator as NStandardScaleConfigurator;
                // ConfigureScale gets 135 to 160, matching CreateRangeIndicator(135). Change both
                // together if the axis range changes.
                ConfigureScale(scaleKph, new NRange1DD(135, 160));

                centerRadialGaugePanel.Indicators.Add(CreateRangeIndicator(135));

                // Create a range indicator using a needle value indicator
                // and change its appearance and position
                m_SpeedIndicator = new NNeedleValueIndicator();
                // The speed needle starts exactly at 135, the red-zone boundary.
                m_SpeedIndicator.Value = 135;
                m_SpeedIndicator.OffsetFromScale = new NLength(-37);
                m_SpeedIndicator.Shape.FillStyle = new NGradientFillStyle(
                    GradientStyle.Horizontal, GradientVariant.Variant1,
                    Color.White, Color.Red);
                m_SpeedIndicator.Shape.StrokeStyle.Color = Color.Red;

                // Add the range indicator to the panel
                centerRadialGaugePanel.Indicators.Add(m_SpeedIndicator);

                centerRadialGaugePanel.BeginAngle = -240; // sudut awal radial scale
                centerRadialGaugePanel.SweepAngle = 300;  // sudut akhir radial scale


                //-------------------------------
                // right radial gauge
                NGaugeAxis rightAxis = rightRadialGaugePanel.Axes[0] as NGaugeAxis;
                // Power scale from 0 to 50, with a red zone from 45 to 50 set up by the next two
                // calls.
                rightAxis.Range = new NRange1DD(0, 50);

                NStandardScaleConfigurator scalePower = rightAxis.ScaleConfigurator as NStandardScaleConfigurator;
                // The range 45 to 50 matches CreateRangeIndicatorPower(45). Both follow the
                // pairing used on the other two gauges.
                ConfigureScalePower(scalePower, new NRange1DD(45, 50));

                rightRadialGaugePanel.Indicators.Add(CreateRangeIndicatorPower(45));

                // Create a range indicator using a needle value indicator
                // and change its appearance and position
                m_SpeedIndicatorPower = new NNeedleValueIndicator();
                // The power needle starts at 25, the midpoint of the 0 to 50 scale.
                m_SpeedIndicatorPower.Value = 25;
                m_SpeedIndicatorPower.OffsetFromScale = new NLength(-37);
                m_SpeedIndicatorPower.Shape.FillStyle = new NGradientFillStyle(
                    GradientStyle.Horizontal, GradientVariant.Variant1,
                    Color.White, Color.Red);
                m_SpeedIndicatorPower.Shape.StrokeStyle.Color = Color.Red;

                // Add the range indicator to the panel
                rightRadialGaugePanel.Indicators.Add(m_SpeedIndicatorPower);

                // BeginAngle -180 with SweepAngle 180 ends at 0 degrees, so the power dial is a
                // half circle, unlike the 300-degree rpm and speed dials.
                rightRadialGaugePanel.BeginAngle = -180; // sudut awal radial scale
                rightRadialGaugePanel.SweepAngle = 180;  // sudut akhir radial scale
        }


        /// <summary>
        /// Builds the red band for the rpm gauge. minValue is where the band starts, and
        /// OriginMode.ScaleMax extends it to the top of the axis.
        /// </summary>
        private NRangeIndicator CreateRangeIndicatorRpm(double minValue)
        {
            // Create a range indicator for the red zone of the gauge
            NRangeIndicator redZoneIndicator = new NRangeIndicator();
            redZoneIndicator.Value = minValue;
            // Anchoring the band at the scale maximum means only the start value is needed. For
            // the rpm axis, 12 gives a 12 to 16 band.
            redZoneIndicator.OriginMode = OriginMode.ScaleMax;

            // Setup the shape of the range indicator
            redZoneIndicator.FillStyle = new NColorFillStyle(Color.Red);
            redZoneIndicator.StrokeStyle.Width = new NLength(0);
            redZoneIndicator.BeginWidth = new NLength(2);
            redZoneIndicator.EndWidth = new NLength(10);

            return redZoneIndicator;
        }
        /// <summary>
        /// Same band shape as the rpm version, used for the speed gauge with a start of 135, giving
        /// 135 to 160.
        /// </summary>
        private NRangeIndicator CreateRangeIndicator(double minValue)
        {
            // Create a range indicator for the red zone of the gauge
            NRangeIndicator redZoneIndicator = new NRangeIndicator();
            redZoneIndicator.Value = minValue;
            redZoneIndicator.OriginMode = OriginMode.ScaleMax;

            // Setup the shape of the range indicator
            redZoneIndicator.FillStyle = new NColorFillStyle(Color.Red);
            redZoneIndicator.StrokeStyle.Width = new NLength(0);
            redZoneIndicator.BeginWidth = new NLength(2);
            redZoneIndicator.EndWidth = new NLength(10);

            return redZoneIndicator;
        }
        /// <summary>
        /// Same band shape again, used for the power gauge with a start of 45, giving 45 to 50.
        /// </summary>
        private NRangeIndicator CreateRangeIndicatorPower(double minValue)
        {
            // Create a range indicator for the red zone of the gauge
            NRangeIndicator redZoneIndicator = new NRangeIndicator();
            redZoneIndicator.Value = minValue;
            redZoneIndicator.OriginMode = OriginMode.ScaleMax;

            // Setup the shape of the range indicator
            redZoneIndicator.FillStyle = new NColorFillStyle(Color.Red);
            redZoneIndicator.StrokeStyle.Width = new NLength(0);
            redZoneIndicator.BeginWidth = new NLength(2);
            redZoneIndicator.EndWidth = new NLength(10);

            return redZoneIndicator;
        }

        /// <summary>
        /// Returns a new gradient each call, so every panel that calls it gets its own fill object.
        /// </summary>
        private NFillStyle CreateAdvancedGradient()
        {
            // Create and setup a gradient fill style
            NAdvancedGradientFillStyle gradient = new NAdvancedGradientFillStyle();
            // The background color fills the areas the gradient points do not cover.
            gradient.BackgroundColor = Color.FromArgb(15, 0, 255);

            // First gradient point
            NAdvancedGradientPoint point1 = new NAdvancedGradientPoint();
            // Points are given in percent of the panel, so X 20 and Y 50 sits left of center at
            // half height.
            point1.X = 20;
            point1.Y = 50;
            point1.Color = Color.FromArgb(20, 0, 20);
            point1.Intensity = 70;
            gradient.Points.Add(point1);

            // Second gradient point
            NAdvancedGradientPoint point2 = new NAdvancedGradientPoint();
            // The second point has the same position and color as the first and differs only in
            // intensity, 150 against 70.
            point2.X = 20;
            point2.Y = 50;
            point2.Color = Color.FromArgb(20, 0, 20);
            point2.Intensity = 150;
            gradient.Points.Add(point2);

            return gradient;
        }

        /// <summary>
        /// Styles the rpm gauge scale and colors the ticks and labels inside redRange red. The
        /// caller passes the same range as the red-zone indicator so the colored ticks line up with
        /// the red band.
        /// </summary>
        private void ConfigureScaleRpm(NStandardScaleConfigurator scalerpm, NRange1DD redRange)
        {
            // Setup number scale style
            scalerpm.SetPredefinedScaleStyle(PredefinedScaleStyle.Scientific);
            // The predefined style is applied first, and the font, fill, angle, tick and ruler
            // settings that follow are set on top of it.
            scalerpm.LabelStyle.TextStyle.FontStyle = new NFontStyle("Arial", 11,System.Drawing.FontStyle.Bold);
            scalerpm.LabelStyle.TextStyle.FillStyle = new NColorFillStyle(Color.White);
            scalerpm.LabelStyle.Angle = new NScaleLabelAngle(ScaleLabelAngleMode.Scale, 0);
            // One minor tick between each pair of major ticks.
            scalerpm.MinorTickCount = 1;
            scalerpm.RulerStyle.BorderStyle.Width = new NLength(0);
            // An alpha of 125 out of 255 makes the slate-gray ruler about half transparent over
            // the panel background.
            scalerpm.RulerStyle.FillStyle = new NColorFillStyle(Color.FromArgb(125, Color.SlateGray));

            // A scale section overrides tick and label styling only inside its Range. Outside 12
            // to 16 the white labels set above still apply.
            NScaleSectionStyle redZoneStyle = new NScaleSectionStyle();
            redZoneStyle.Range = redRange;
            redZoneStyle.MajorTickFillStyle = new NColorFillStyle(Color.Red);
            redZoneStyle.MinorTickFillStyle = new NColorFillStyle(Color.Red);
            NTextStyle textStyle = new NTextStyle();
            textStyle.FillStyle = new NGradientFillStyle(Color.Red, Color.DarkRed);
            textStyle.FontStyle = new NFontStyle("Arial", 11, System.Drawing.FontStyle.Bold);
            redZoneStyle.LabelTextStyle = textStyle;
            // The section is added to the configurator's Sections, so calling this method twice on
            // the same configurator would add a second, overlapping red section.
            scalerpm.Sections.Add(redZoneStyle);
        }


    }

}
