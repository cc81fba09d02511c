/*
 * Sets up a row of seven seven-segment numeric readouts on nChartControl4, apart from the dial
 * panels built on nChartControl1. Each readout is kept in its own field, so other code can write
 * its Value and turn Visible on without searching the chart's panel collection. The seven panels
 * receive the same property values except Location, which alone tells them apart on screen. The
 * shared border style is built first because every panel takes it as its BorderStyle.
 */
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Net.Http;
using System.Security.Cryptography;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xaml;
using Nevron;
using Nevron.Chart;
using Nevron.GraphicsCore;

namespace SelreZa
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Builds the seven seven-segment readouts and adds them to nChartControl4. Each call
        /// creates new panels and adds them without removing earlier ones, so calling it twice
        /// leaves two sets of readouts on the chart.
        /// </summary>
        private void AngkaInitDigital()
        {
            // This one border style instance is built once and assigned to every panel below, so
            // all readouts get the same frame from this single setup.
            NEdgeBorderStyle borderDisplay = new NEdgeBorderStyle(BorderShape.SmoothEdge);
            borderDisplay.InnerBevelFillStyle = new NColorFillStyle(System.Drawing.Color.DarkCyan);
            borderDisplay.MiddleBevelFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            borderDisplay.OuterBevelFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            // The outer and middle bevels are zero wide, so their black fills never show. The
            // visible frame is only the 2 pt DarkCyan inner bevel.
            borderDisplay.OuterBevelWidth = new NLength(0, NGraphicsUnit.Point);
            borderDisplay.MiddleBevelWidth = new NLength(0, NGraphicsUnit.Point);
            // Each readout's frame adds a 2 pt inner bevel on every side, about 4 pt more width
            // and height around the padded cells.
            borderDisplay.InnerBevelWidth = new NLength(2, NGraphicsUnit.Point);

            //AngkaDigital Oil
            AngkaDigitalOil = new NNumericDisplayPanel();
            AngkaDigitalOil.BorderStyle = borderDisplay;
            // All seven readouts share y = 3% and differ only in x, a percentage of the chart's
            // width. From left to right: Power 8, Torsi 17, AFR 25, second AFR 33, Batt 67, Fuel
            // 81, Oil 93. A new or moved panel needs its own slot, roughly 8 to 14 percent from
            // its neighbours, or adjacent readouts will overlap.
            AngkaDigitalOil.Location = new NPointL(new NLength(93, NRelativeUnit.ParentPercentage), new NLength(3, NRelativeUnit.ParentPercentage));
            // BottomCenter centres the panel horizontally on its location, so each x percentage
            // marks the middle of a readout rather than its left edge.
            AngkaDigitalOil.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalOil.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalOil.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            // Six full-size cells at 12 pt give at least 72 pt of digits across, before padding
            // and frame. These sizes are in points, not chart percentages, so the readouts keep
            // their size as the chart shrinks. On a narrow chart they then fill a larger share of
            // its width and can run into each other.
            AngkaDigitalOil.CellSize = new NSizeL(new NLength(12f, NGraphicsUnit.Point), new NLength(23f, NGraphicsUnit.Point));
            AngkaDigitalOil.DecimalCellSize = new NSizeL(new NLength(10f, NGraphicsUnit.Point), new NLength(20f, NGraphicsUnit.Point));
            // The separator and decimal formatting put the fractional digits in the smaller 10 x
            // 20 pt decimal cells, lit white rather than aqua, so the integer part stands out.
            AngkaDigitalOil.ShowDecimalSeparator = true;
            // The 20 pt decimal cells are shorter than the 23 pt digit cells, so Center keeps them
            // vertically centred in the row rather than pinned to the top or bottom.
            AngkaDigitalOil.CellAlignment = VertAlign.Center;
            AngkaDigitalOil.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            // CreateDisplayPanel makes unlit segments fully transparent, but no DimFillStyle is
            // set here. Unlit segments keep the panel's default dim fill.
            AngkaDigitalOil.LitFillStyle = new NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalOil.DecimalLitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            // Fixed mode with CellCount 6 keeps every readout six cells wide whatever the value.
            // The panel widths stay constant, so the row spacing holds as readings change.
            AngkaDigitalOil.CellCountMode = DisplayCellCountMode.Fixed;
            AngkaDigitalOil.DisplayStyle = DisplayStyle.SevenSegmentNormal;
            // At 3 pt a segment is a quarter of a 12 pt cell's width and 3/10 of a 10 pt decimal
            // cell's width.
            AngkaDigitalOil.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalOil.CellCount = 6;
            AngkaDigitalOil.EnableDecimalFormatting = true;
            // Padding is the space between the frame and the cells. With the cell sizes and the 2
            // pt bevel it fixes each readout's outer size, since the cell count does not change.
            AngkaDigitalOil.Padding = new NMarginsL(6, 3, 6, 3);
            AngkaDigitalOil.Value = 0;
            // Readouts start hidden and at 0. Other code must set Visible before they appear, and
            // they show 0 until a reading is written.
            AngkaDigitalOil.Visible = false;
            // The percentage locations above are measured against nChartControl4, the control each
            // readout is added to, not against the gauge chart.
            nChartControl4.Panels.Add(AngkaDigitalOil);

            //AngkaDigital Fuel_
            AngkaDigitalFuel_ = new NNumericDisplayPanel();
            AngkaDigitalFuel_.BorderStyle = borderDisplay;
            // Fuel is 14 points right of Battery at 67 and 12 left of Oil at 93. Oil's centre is
            // 7% from the right edge, so a readout wider than 14% of the chart width would cross
            // that edge.
            AngkaDigitalFuel_.Location = new NPointL(new NLength(81, NRelativeUnit.ParentPercentage), new NLength(3, NRelativeUnit.ParentPercentage));
            AngkaDigitalFuel_.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalFuel_.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalFuel_.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalFuel_.CellSize = new NSizeL(new NLength(12f, NGraphicsUnit.Point), new NLength(23f, NGraphicsUnit.Point));
            AngkaDigitalFuel_.DecimalCellSize = new NSizeL(new NLength(10f, NGraphicsUnit.Point), new NLength(20f, NGraphicsUnit.Point));
            AngkaDigitalFuel_.ShowDecimalSeparator = true;
            AngkaDigitalFuel_.CellAlignment = VertAlign.Center;
            AngkaDigitalFuel_.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalFuel_.LitFillStyle = new NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalFuel_.DecimalLitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalFuel_.CellCountMode = DisplayCellCountMode.Fixed;
            AngkaDigitalFuel_.DisplayStyle = DisplayStyle.SevenSegmentNormal;
            AngkaDigitalFuel_.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalFuel_.CellCount = 6;
            AngkaDigitalFuel_.EnableDecimalFormatting = true;
            AngkaDigitalFuel_.Padding = new NMarginsL(6, 3, 6, 3);
            AngkaDigitalFuel_.Value = 0;
            AngkaDigitalFuel_.Visible = false;
            nChartControl4.Panels.Add(AngkaDigitalFuel_);
            
            //AngkaDigital AFR
            AngkaDigitalAfr_ = new NNumericDisplayPanel();
            AngkaDigitalAfr_.BorderStyle = borderDisplay;
            AngkaDigitalAfr_.Location = new NPointL(new NLength(25, NRelativeUnit.ParentPercentage), new NLength(3, NRelativeUnit.ParentPercentage));
            // BottomCenter places the panel below its location, as BottomRight does for the dial.
            // The 3% y is therefore each readout's top edge, and the row extends downward from
            // there.
            AngkaDigitalAfr_.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalAfr_.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalAfr_.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalAfr_.CellSize = new NSizeL(new NLength(12f, NGraphicsUnit.Point), new NLength(23f, NGraphicsUnit.Point));
            AngkaDigitalAfr_.DecimalCellSize = new NSizeL(new NLength(10f, NGraphicsUnit.Point), new NLength(20f, NGraphicsUnit.Point));
            AngkaDigitalAfr_.ShowDecimalSeparator = true;
            AngkaDigitalAfr_.CellAlignment = VertAlign.Center;
            AngkaDigitalAfr_.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalAfr_.LitFillStyle = new NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalAfr_.DecimalLitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalAfr_.CellCountMode = DisplayCellCountMode.Fixed;
            AngkaDigitalAfr_.DisplayStyle = DisplayStyle.SevenSegmentNormal;
            AngkaDigitalAfr_.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalAfr_.CellCount = 6;
            AngkaDigitalAfr_.EnableDecimalFormatting = true;
            AngkaDigitalAfr_.Padding = new NMarginsL(6, 3, 6, 3);
            AngkaDigitalAfr_.Value = 0;
            AngkaDigitalAfr_.Visible = false;
            nChartControl4.Panels.Add(AngkaDigitalAfr_);

            //AngkaDigital AFR
            AngkaDigitalAfr_2 = new NNumericDisplayPanel();
            AngkaDigitalAfr_2.BorderStyle = borderDisplay;
            // This is the second air-fuel ratio readout, one slot (8 percent) to the right of the
            // first at 25%.
            AngkaDigitalAfr_2.Location = new NPointL(new NLength(33, NRelativeUnit.ParentPercentage), new NLength(3, NRelativeUnit.ParentPercentage));
            AngkaDigitalAfr_2.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalAfr_2.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalAfr_2.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalAfr_2.CellSize = new NSizeL(new NLength(12f, NGraphicsUnit.Point), new NLength(23f, NGraphicsUnit.Point));
            AngkaDigitalAfr_2.DecimalCellSize = new NSizeL(new NLength(10f, NGraphicsUnit.Point), new NLength(20f, NGraphicsUnit.Point));
            AngkaDigitalAfr_2.ShowDecimalSeparator = true;
            AngkaDigitalAfr_2.CellAlignment = VertAlign.Center;
            AngkaDigitalAfr_2.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalAfr_2.LitFillStyle = new NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalAfr_2.DecimalLitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalAfr_2.CellCountMode = DisplayCellCountMode.Fixed;
            AngkaDigitalAfr_2.DisplayStyle = DisplayStyle.SevenSegmentNormal;
            AngkaDigitalAfr_2.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalAfr_2.CellCount = 6;
            AngkaDigitalAfr_2.EnableDecimalFormatting = true;
            AngkaDigitalAfr_2.Padding = new NMarginsL(6, 3, 6, 3);
            AngkaDigitalAfr_2.Value = 0;
            AngkaDigitalAfr_2.Visible = false;
            nChartControl4.Panels.Add(AngkaDigitalAfr_2);

            //AngkaDigital Power_
            AngkaDigitalPower_ = new NNumericDisplayPanel();
            AngkaDigitalPower_.BorderStyle = borderDisplay;
            // Power is the leftmost readout, centred at 8%. It stays inside the chart only while
            // half its width is under 8% of the chart width, so under 16% in total.
            AngkaDigitalPower_.Location = new NPointL(new NLength(8, NRelativeUnit.ParentPercentage), new NLength(3, NRelativeUnit.ParentPercentage));
            AngkaDigitalPower_.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalPower_.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalPower_.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalPower_.CellSize = new NSizeL(new NLength(12f, NGraphicsUnit.Point), new NLength(23f, NGraphicsUnit.Point));
            AngkaDigitalPower_.DecimalCellSize = new NSizeL(new NLength(10f, NGraphicsUnit.Point), new NLength(20f, NGraphicsUnit.Point));
            AngkaDigitalPower_.ShowDecimalSeparator = true;
            AngkaDigitalPower_.CellAlignment = VertAlign.Center;
            AngkaDigitalPower_.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalPower_.LitFillStyle = new NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalPower_.DecimalLitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalPower_.CellCountMode = DisplayCellCountMode.Fixed;
            AngkaDigitalPower_.DisplayStyle = DisplayStyle.SevenSegmentNormal;
            AngkaDigitalPower_.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalPower_.CellCount = 6;
            AngkaDigitalPower_.EnableDecimalFormatting = true;
            AngkaDigitalPower_.Padding = new NMarginsL(6, 3, 6, 3);
            AngkaDigitalPower_.Value = 0;
            AngkaDigitalPower_.Visible = false;
            nChartControl4.Panels.Add(AngkaDigitalPower_);

            //AngkaDigital Baterai
            AngkaDigitalBatt_ = new NNumericDisplayPanel();
            AngkaDigitalBatt_.BorderStyle = borderDisplay;
            // Battery starts the right-hand group, which leaves the span between 33% and 67% free
            // of readouts.
            AngkaDigitalBatt_.Location = new NPointL(new NLength(67, NRelativeUnit.ParentPercentage), new NLength(3, NRelativeUnit.ParentPercentage));
            AngkaDigitalBatt_.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalBatt_.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalBatt_.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalBatt_.CellSize = new NSizeL(new NLength(12f, NGraphicsUnit.Point), new NLength(23f, NGraphicsUnit.Point));
            AngkaDigitalBatt_.DecimalCellSize = new NSizeL(new NLength(10f, NGraphicsUnit.Point), new NLength(20f, NGraphicsUnit.Point));
            AngkaDigitalBatt_.ShowDecimalSeparator = true;
            AngkaDigitalBatt_.CellAlignment = VertAlign.Center;
            AngkaDigitalBatt_.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalBatt_.LitFillStyle = new NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalBatt_.DecimalLitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalBatt_.CellCountMode = DisplayCellCountMode.Fixed;
            AngkaDigitalBatt_.DisplayStyle = DisplayStyle.SevenSegmentNormal;
            AngkaDigitalBatt_.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalBatt_.CellCount = 6;
            AngkaDigitalBatt_.EnableDecimalFormatting = true;
            AngkaDigitalBatt_.Padding = new NMarginsL(6, 3, 6, 3);
            AngkaDigitalBatt_.Value = 0;
            AngkaDigitalBatt_.Visible = false;
            nChartControl4.Panels.Add(AngkaDigitalBatt_);

            //AngkaDigital Torsi_
            AngkaDigitalTorsi_ = new NNumericDisplayPanel();
            AngkaDigitalTorsi_.BorderStyle = borderDisplay;
            // Torsi sits 9 points right of Power and 8 left of AFR, the tightest spacing in the
            // row. For these three not to touch, each must be narrower than about 8% of the chart
            // width.
            AngkaDigitalTorsi_.Location = new NPointL(new NLength(17, NRelativeUnit.ParentPercentage), new NLength(3, NRelativeUnit.ParentPercentage));
            AngkaDigitalTorsi_.ContentAlignment = System.Drawing.ContentAlignment.BottomCenter;
            AngkaDigitalTorsi_.SegmentWidth = new NLength(2, NGraphicsUnit.Point);
            AngkaDigitalTorsi_.SegmentGap = new NLength(1, NGraphicsUnit.Point);
            AngkaDigitalTorsi_.CellSize = new NSizeL(new NLength(12f, NGraphicsUnit.Point), new NLength(23f, NGraphicsUnit.Point));
            AngkaDigitalTorsi_.DecimalCellSize = new NSizeL(new NLength(10f, NGraphicsUnit.Point), new NLength(20f, NGraphicsUnit.Point));
            AngkaDigitalTorsi_.ShowDecimalSeparator = true;
            AngkaDigitalTorsi_.CellAlignment = VertAlign.Center;
            AngkaDigitalTorsi_.BackgroundFillStyle = new NColorFillStyle(System.Drawing.Color.Black);
            AngkaDigitalTorsi_.LitFillStyle = new NColorFillStyle(System.Drawing.Color.Aqua);
            AngkaDigitalTorsi_.DecimalLitFillStyle = new NColorFillStyle(System.Drawing.Color.White);
            AngkaDigitalTorsi_.CellCountMode = DisplayCellCountMode.Fixed;
            AngkaDigitalTorsi_.DisplayStyle = DisplayStyle.SevenSegmentNormal;
            AngkaDigitalTorsi_.SegmentWidth = new NLength(3, NGraphicsUnit.Point);
            AngkaDigitalTorsi_.CellCount = 6;
            AngkaDigitalTorsi_.EnableDecimalFormatting = true;
            AngkaDigitalTorsi_.Padding = new NMarginsL(6, 3, 6, 3);
            AngkaDigitalTorsi_.Value = 0;
            AngkaDigitalTorsi_.Visible = false;
            nChartControl4.Panels.Add(AngkaDigitalTorsi_);
        }
    }
}
