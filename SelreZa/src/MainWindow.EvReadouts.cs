/*
 * Builds four seven-segment numeric readouts for power, battery voltage, battery current and BLDC
 * current on the chart control nChartControl1, each captioned by a text label. All four display
 * panels share one border style object and are configured identically apart from position and
 * caption. Each caption label is added as a child of its display panel, so its percentage size and
 * position are measured against that panel rather than the whole chart. The panel fields are
 * assigned inside AngkainitEV, so code that writes their Value must run after this method has been
 * called.
 */
using System;
using System.IO.Ports;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
using System.Management;
using Nevron;
using Nevron.Chart;
using Nevron.GraphicsCore;
using Microsoft.Win32;
using ApplicationUpdater;
using Button = System.Windows.Controls.Button;
using MessageBox = System.Windows.MessageBox;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;
using Point = System.Drawing.Point;
using Newtonsoft.Json;

namespace SelreZa
{
  public partial class MainWindow : Window
  {

    /// <summary>
    /// Digit cell count shared by all four readouts; because each panel uses fixed cell-count mode,
    /// changing this one constant resizes every readout together.
    /// </summary>
    private const int m_AngkaDigital_ = 8;

    /// <summary>
    /// Initialize segment numeric displays on chart
    /// </summary>
    private void AngkainitEV()
    {
      // A single border style instance is assigned to all four panels, so any later change to it
      // alters every readout's frame at once.
      var nEdgeBorderStyle = new NEdgeBorderStyle(BorderShape.RoundedRect);
      nEdgeBorderStyle.InnerBevelFillStyle = new NColorFillStyle(Color.DarkCyan);
      nEdgeBorderStyle.MiddleBevelFillStyle = new NColorFillStyle(Color.Black);
      nEdgeBorderStyle.OuterBevelFillStyle = new NColorFillStyle(Color.Black);
      // Outer and middle bevels are set to zero width, so their black fills are not drawn and only
      // the 2-point dark cyan inner bevel shows as the frame.
      nEdgeBorderStyle.OuterBevelWidth = new NLength(0f, NGraphicsUnit.Point);
      nEdgeBorderStyle.MiddleBevelWidth = new NLength(0f, NGraphicsUnit.Point);
      nEdgeBorderStyle.InnerBevelWidth = new NLength(2f, NGraphicsUnit.Point);

      #region Labels
      // All four captions use identical styling: bold white Palatino Linotype with a blurred
      // shadow, a fixed size and bottom-centre alignment.
      labelvolt = new NLabel("BATTERY VOLTAGE(Volt)");
      labelvolt.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
      labelvolt.TextStyle.FontStyle.Name = "Palatino Linotype";
      labelvolt.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
      labelvolt.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
      labelvolt.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;
      labelvolt.BoundsMode = BoundsMode.Fit;
      labelvolt.UseAutomaticSize = false;

      // Size and location are percentages of the parent display panel, not the chart. A vertical
      // location of 105% puts the caption just below the panel's bottom edge, and a width of 110%
      // lets it overhang the panel slightly.
      labelvolt.Size = new NSizeL(new NLength(110, NRelativeUnit.ParentPercentage), new NLength(55, NRelativeUnit.ParentPercentage));
      labelvolt.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(105, NRelativeUnit.ParentPercentage));
      labelvolt.Cache = true;

      labelpower = new NLabel("BLDC POWER(Watt)");
      labelpower.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
      labelpower.TextStyle.FontStyle.Name = "Palatino Linotype";
      labelpower.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
      labelpower.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
      labelpower.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;
      labelpower.BoundsMode = BoundsMode.Fit;
      labelpower.UseAutomaticSize = false;
      
      labelpower.Size = new NSizeL(new NLength(110, NRelativeUnit.ParentPercentage), new NLength(55, NRelativeUnit.ParentPercentage));
      // A vertical location of -50% places this caption above its panel. The power readout sits in
      // the top row, so its caption ends up at the top of the left column.
      labelpower.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(-50, NRelativeUnit.ParentPercentage));
      labelpower.Cache = true;

      labeldccurrent = new NLabel("BATTERY CURRENT (Ampere)");
      labeldccurrent.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
      labeldccurrent.TextStyle.FontStyle.Name = "Palatino Linotype";
      labeldccurrent.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
      labeldccurrent.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
      labeldccurrent.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;
      labeldccurrent.BoundsMode = BoundsMode.Fit;
      labeldccurrent.UseAutomaticSize = false;

      // This caption is twice the panel's width (200% versus 110%), which gives the longer
      // "BATTERY CURRENT (Ampere)" text room to fit. Like the power caption, it sits above its
      // panel.
      labeldccurrent.Size = new NSizeL(new NLength(200, NRelativeUnit.ParentPercentage), new NLength(55, NRelativeUnit.ParentPercentage));
      labeldccurrent.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(-50, NRelativeUnit.ParentPercentage));
      labeldccurrent.Cache = true;

      labelaccurrent = new NLabel("BLDC CURRENT (Ampere)");
      labelaccurrent.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
      labelaccurrent.TextStyle.FontStyle.Name = "Palatino Linotype";
      labelaccurrent.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
      labelaccurrent.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
      labelaccurrent.TextStyle.ShadowStyle.Type = ShadowType.LinearBlur;
      labelaccurrent.BoundsMode = BoundsMode.Fit;
      labelaccurrent.UseAutomaticSize = false;

      // The BLDC current caption is 200% wide and placed at 105%, below its bottom-row panel,
      // mirroring the battery voltage caption in the left column.
      labelaccurrent.Size = new NSizeL(new NLength(200, NRelativeUnit.ParentPercentage), new NLength(55, NRelativeUnit.ParentPercentage));
      labelaccurrent.Location = new NPointL(new NLength(50, NRelativeUnit.ParentPercentage), new NLength(105, NRelativeUnit.ParentPercentage));
      labelaccurrent.Cache = true;
      #endregion

      // Power readout. It sits at 36% across and 35% down the chart, forming the top of the left
      // column above the voltage readout at 57%.
      AngkaDigitalDaya_ = new NNumericDisplayPanel();
      AngkaDigitalDaya_.BorderStyle = nEdgeBorderStyle;
      AngkaDigitalDaya_.Location = new NPointL(new NLength(36, NRelativeUnit.ParentPercentage), new NLength(35, NRelativeUnit.ParentPercentage));
      AngkaDigitalDaya_.ContentAlignment = ContentAlignment.BottomCenter;
      // SegmentWidth is set again to 3 points further down, and that later assignment is the value
      // in effect.
      AngkaDigitalDaya_.SegmentWidth = new NLength(2.0f, NGraphicsUnit.Point);
      AngkaDigitalDaya_.SegmentGap = new NLength(1.0f, NGraphicsUnit.Point);
      // Integer digit cells are 12×23 points and decimal digit cells 10×20 points, so fractional
      // digits render slightly smaller.
      AngkaDigitalDaya_.CellSize = new NSizeL(new NLength(12.0f, NGraphicsUnit.Point), new NLength(23.0f, NGraphicsUnit.Point));
      AngkaDigitalDaya_.DecimalCellSize = new NSizeL(new NLength(10.0f, NGraphicsUnit.Point), new NLength(20.0f, NGraphicsUnit.Point));
      AngkaDigitalDaya_.ShowDecimalSeparator = true;
      AngkaDigitalDaya_.CellAlignment = VertAlign.Center;
      AngkaDigitalDaya_.BackgroundFillStyle = new NColorFillStyle(Color.Black);
      AngkaDigitalDaya_.LitFillStyle = new NColorFillStyle(Color.GhostWhite);
      // Ordinary lit segments are GhostWhite and decimal-cell segments are LightSalmon, which sets
      // the fractional part apart visually.
      AngkaDigitalDaya_.DecimalLitFillStyle = new NColorFillStyle(Color.LightSalmon);
      // Fixed mode together with CellCount keeps the panel at exactly m_AngkaDigital_ cells
      // regardless of the value shown.
      AngkaDigitalDaya_.CellCountMode = DisplayCellCountMode.Fixed;
      AngkaDigitalDaya_.DisplayStyle = DisplayStyle.SevenSegmentNoCorner;
      AngkaDigitalDaya_.SegmentWidth = new NLength(3.0f, NGraphicsUnit.Point);
      AngkaDigitalDaya_.CellCount = m_AngkaDigital_;
      AngkaDigitalDaya_.EnableDecimalFormatting = true;
      AngkaDigitalDaya_.Padding = new NMarginsL(6, 3, 6, 3);
      // Starting at zero means the panel shows 0 until other code writes a reading into Value.
      AngkaDigitalDaya_.Value = 0;
      AngkaDigitalDaya_.Visible = true;
      // A minus sign is shown only for negative values; positive readings get no plus sign.
      AngkaDigitalDaya_.SignMode = DisplaySignMode.OnlyNegative;
      // Adding the label as a child is what makes its ParentPercentage size and location relative
      // to this panel.
      AngkaDigitalDaya_.ChildPanels.Add(labelpower);
      // The panel joins the chart's panel collection here. Without this call it is configured but
      // never drawn.
      nChartControl1.Panels.Add(AngkaDigitalDaya_);

      // Battery voltage readout, placed below the power readout in the left column at 57% down.
      // Apart from position and caption its settings copy the power panel, so a shared style
      // change must be made in all four blocks.
      AngkaDigitalTegangan_ = new NNumericDisplayPanel();
      AngkaDigitalTegangan_.BorderStyle = nEdgeBorderStyle;
      AngkaDigitalTegangan_.Location = new NPointL(new NLength(36, NRelativeUnit.ParentPercentage), new NLength(57, NRelativeUnit.ParentPercentage));
      AngkaDigitalTegangan_.ContentAlignment = ContentAlignment.BottomCenter;
      AngkaDigitalTegangan_.SegmentWidth = new NLength(2.0f, NGraphicsUnit.Point);
      AngkaDigitalTegangan_.SegmentGap = new NLength(1.0f, NGraphicsUnit.Point);
      AngkaDigitalTegangan_.CellSize = new NSizeL(new NLength(12.0f, NGraphicsUnit.Point), new NLength(23.0f, NGraphicsUnit.Point));
      AngkaDigitalTegangan_.DecimalCellSize = new NSizeL(new NLength(10.0f, NGraphicsUnit.Point), new NLength(20.0f, NGraphicsUnit.Point));
      AngkaDigitalTegangan_.ShowDecimalSeparator = true;
      AngkaDigitalTegangan_.CellAlignment = VertAlign.Center;
      AngkaDigitalTegangan_.BackgroundFillStyle = new NColorFillStyle(Color.Black);
      AngkaDigitalTegangan_.LitFillStyle = new NColorFillStyle(Color.GhostWhite);
      AngkaDigitalTegangan_.DecimalLitFillStyle = new NColorFillStyle(Color.LightSalmon);
      AngkaDigitalTegangan_.CellCountMode = DisplayCellCountMode.Fixed;
      AngkaDigitalTegangan_.DisplayStyle = DisplayStyle.SevenSegmentNoCorner;
      // Same override as the other panels: the final segment width is 3 points, not the 2 set
      // above.
      AngkaDigitalTegangan_.SegmentWidth = new NLength(3.0f, NGraphicsUnit.Point);
      AngkaDigitalTegangan_.CellCount = m_AngkaDigital_;
      AngkaDigitalTegangan_.EnableDecimalFormatting = true;
      AngkaDigitalTegangan_.Padding = new NMarginsL(6, 3, 6, 3);
      AngkaDigitalTegangan_.Value = 0;
      AngkaDigitalTegangan_.Visible = true;
      // The caption is attached before SignMode is set, the reverse of the other blocks; these
      // property assignments do not depend on each other's order.
      AngkaDigitalTegangan_.ChildPanels.Add(labelvolt);
      AngkaDigitalTegangan_.SignMode = DisplaySignMode.OnlyNegative;
      nChartControl1.Panels.Add(AngkaDigitalTegangan_);

      // Battery current readout at 65% across and 35% down, the top of the right column, with its
      // caption placed above it.
      AngkaDigitalArusDC_ = new NNumericDisplayPanel();
      AngkaDigitalArusDC_.BorderStyle = nEdgeBorderStyle;
      AngkaDigitalArusDC_.Location = new NPointL(new NLength(65, NRelativeUnit.ParentPercentage), new NLength(35, NRelativeUnit.ParentPercentage));
      AngkaDigitalArusDC_.ContentAlignment = ContentAlignment.BottomCenter;
      AngkaDigitalArusDC_.SegmentWidth = new NLength(2.0f, NGraphicsUnit.Point);
      AngkaDigitalArusDC_.SegmentGap = new NLength(1.0f, NGraphicsUnit.Point);
      AngkaDigitalArusDC_.CellSize = new NSizeL(new NLength(12.0f, NGraphicsUnit.Point), new NLength(23.0f, NGraphicsUnit.Point));
      AngkaDigitalArusDC_.DecimalCellSize = new NSizeL(new NLength(10.0f, NGraphicsUnit.Point), new NLength(20.0f, NGraphicsUnit.Point));
      AngkaDigitalArusDC_.ShowDecimalSeparator = true;
      AngkaDigitalArusDC_.CellAlignment = VertAlign.Center;
      AngkaDigitalArusDC_.BackgroundFillStyle = new NColorFillStyle(Color.Black);
      AngkaDigitalArusDC_.LitFillStyle = new NColorFillStyle(Color.GhostWhite);
      AngkaDigitalArusDC_.DecimalLitFillStyle = new NColorFillStyle(Color.LightSalmon);
      AngkaDigitalArusDC_.CellCountMode = DisplayCellCountMode.Fixed;
      AngkaDigitalArusDC_.DisplayStyle = DisplayStyle.SevenSegmentNoCorner;
      AngkaDigitalArusDC_.SegmentWidth = new NLength(3.0f, NGraphicsUnit.Point);
      // The shared constant keeps this panel's digit count in step with the other three readouts.
      AngkaDigitalArusDC_.CellCount = m_AngkaDigital_;
      AngkaDigitalArusDC_.EnableDecimalFormatting = true;
      AngkaDigitalArusDC_.Padding = new NMarginsL(6, 3, 6, 3);
      AngkaDigitalArusDC_.Value = 0;
      AngkaDigitalArusDC_.Visible = true;
      AngkaDigitalArusDC_.SignMode = DisplaySignMode.OnlyNegative;
      AngkaDigitalArusDC_.ChildPanels.Add(labeldccurrent);
      nChartControl1.Panels.Add(AngkaDigitalArusDC_);

      // BLDC current readout at 65% across and 57% down, completing the two-by-two grid below the
      // battery current readout, with its caption placed beneath it.
      AngkaDigitalArusAC_ = new NNumericDisplayPanel();
      AngkaDigitalArusAC_.BorderStyle = nEdgeBorderStyle;
      AngkaDigitalArusAC_.Location = new NPointL(new NLength(65, NRelativeUnit.ParentPercentage), new NLength(57, NRelativeUnit.ParentPercentage));
      AngkaDigitalArusAC_.ContentAlignment = ContentAlignment.BottomCenter;
      AngkaDigitalArusAC_.SegmentWidth = new NLength(2.0f, NGraphicsUnit.Point);
      AngkaDigitalArusAC_.SegmentGap = new NLength(1.0f, NGraphicsUnit.Point);
      AngkaDigitalArusAC_.CellSize = new NSizeL(new NLength(12.0f, NGraphicsUnit.Point), new NLength(23.0f, NGraphicsUnit.Point));
      AngkaDigitalArusAC_.DecimalCellSize = new NSizeL(new NLength(10.0f, NGraphicsUnit.Point), new NLength(20.0f, NGraphicsUnit.Point));
      AngkaDigitalArusAC_.ShowDecimalSeparator = true;
      AngkaDigitalArusAC_.CellAlignment = VertAlign.Center;
      AngkaDigitalArusAC_.BackgroundFillStyle = new NColorFillStyle(Color.Black);
      AngkaDigitalArusAC_.LitFillStyle = new NColorFillStyle(Color.GhostWhite);
      AngkaDigitalArusAC_.DecimalLitFillStyle = new NColorFillStyle(Color.LightSalmon);
      AngkaDigitalArusAC_.CellCountMode = DisplayCellCountMode.Fixed;
      AngkaDigitalArusAC_.DisplayStyle = DisplayStyle.SevenSegmentNoCorner;
      AngkaDigitalArusAC_.SegmentWidth = new NLength(3.0f, NGraphicsUnit.Point);
      // Same eight fixed cells as the other readouts, taken from m_AngkaDigital_.
      AngkaDigitalArusAC_.CellCount = m_AngkaDigital_;
      AngkaDigitalArusAC_.EnableDecimalFormatting = true;
      AngkaDigitalArusAC_.Padding = new NMarginsL(6, 3, 6, 3);
      AngkaDigitalArusAC_.Value = 0;
      AngkaDigitalArusAC_.Visible = true;
      // Only negative values get a minus sign, matching the other three readouts.
      AngkaDigitalArusAC_.SignMode = DisplaySignMode.OnlyNegative;
      AngkaDigitalArusAC_.ChildPanels.Add(labelaccurrent);
      // This is the last panel added, so it comes after the other three in nChartControl1.Panels.
      nChartControl1.Panels.Add(AngkaDigitalArusAC_);
    }
  }
}
