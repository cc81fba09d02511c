/*
 * Builds a Nevron Cartesian chart with three line series coloured to match a power axis, a torque
 * axis and an rpm axis. It also drops the oldest samples as new ones arrive, and overlays point
 * series that mark and label the sample nearest a cursor on the depth axis. NevronChartInit must
 * run first, because it creates the chart, the axes and the m_Line fields that refreshinit,
 * AddCursor and the cursor handler all read. AddCursor then adds nine point series to the
 * control's first chart and attaches _mXCursor to the depth axis. MxCursorOnValueChanged is
 * written as that cursor's value-changed handler and rebuilds every marker from the line series'
 * current data. NevronControllerRefresh1 installs the interaction tools, and
 * ConfigureScaleGaugeBaru styles a standard scale with one highlighted section.
 */
using Microsoft.Win32;
using Nevron;
using Nevron.Chart;
using Nevron.Chart.Windows;
using System;
using System.Windows;
using System.Windows.Input;
using System.Drawing;
using SelreZa;
using System.Windows.Threading;
using Nevron.GraphicsCore;
using Nevron.Chart.Wpf;
using System.Windows.Controls;
using Nevron.Dom;

namespace SelreZa
{
	public partial class MainWindow : Window
	{
		/// <summary>
		/// Changes the given configurator in place: white bold labels, one minor tick between
		/// majors, a borderless semi-transparent ruler, plus one section over redRange whose ticks
		/// and labels are white. Calling it twice on the same configurator adds a second section.
		/// </summary>
		void ConfigureScaleGaugeBaru(NStandardScaleConfigurator scalerpm, NRange1DD redRange)
		{
			// The preset is applied before the custom settings so that the later assignments are
			// the ones that remain.
			scalerpm.SetPredefinedScaleStyle(PredefinedScaleStyle.Scientific);
			scalerpm.LabelStyle.TextStyle.FontStyle = new NFontStyle("Arial", 11f, System.Drawing.FontStyle.Bold);
			scalerpm.LabelStyle.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
			// Scale mode with 0 degrees keeps the labels aligned with the scale, with no extra
			// rotation.
			scalerpm.LabelStyle.Angle = new NScaleLabelAngle(ScaleLabelAngleMode.Scale, 0);
			scalerpm.MinorTickCount = 1;
			scalerpm.RulerStyle.BorderStyle.Width = new NLength(0);
			// Alpha 125 of 255 makes the SlateGray ruler roughly half transparent.
			scalerpm.RulerStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.FromArgb(125, System.Drawing.Color.SlateGray));

			NScaleSectionStyle section = new NScaleSectionStyle();
			section.Range = redRange;
			section.MajorTickFillStyle = new NColorFillStyle(System.Drawing.Color.White);
			section.MinorTickFillStyle = new NColorFillStyle(System.Drawing.Color.White);

			NTextStyle textStyle = new NTextStyle();
			// A gradient from White to White gives a solid white fill.
			textStyle.FillStyle = new NGradientFillStyle(System.Drawing.Color.White, System.Drawing.Color.White);
			textStyle.FontStyle = new NFontStyle("Arial", 11f, System.Drawing.FontStyle.Bold);
			section.LabelTextStyle = textStyle;
			scalerpm.Sections.Add(section);
		}

		/// <summary>
		/// Readable from outside, but it can only be assigned inside MainWindow's own partial
		/// parts.
		/// </summary>
		public System.Drawing.Font DefaultFont
		{
			get;
			private set;
		}

		void refreshinit(double power, double torsi, double rpm)
		{

			// Once listVoltage exceeds 100 entries, each call drops the oldest sample (value and
			// rpm) of the first two lines. Call it once per new sample to keep their length steady.
			// m_Line3 is not trimmed here.
			if (listVoltage.Count > 100)
			{
				// Values and XValues are removed together so each value stays paired with its own
				// rpm. Removing from only one list would shift every point against its X position.
				m_Line1.Values.RemoveAt(0);
				m_Line1.XValues.RemoveAt(0);
				m_Line2.Values.RemoveAt(0);
				m_Line2.XValues.RemoveAt(0);
			}
		}

		void NevronChartInit()
        {

			// AddCursor reaches this chart as Charts[0], so its markers land here only if this is
			// the control's first chart.
			chart = new NCartesianChart();
			nChartControl2.Panels.Add(chart);
			// Margins are percentages of the parent panel. The last one is 8 percent, four times
			// the 2 percent on each side.
			chart.Margins = new NMarginsL(new NLength(2.0f, NRelativeUnit.ParentPercentage),
				new NLength(3.0f, NRelativeUnit.ParentPercentage),
				new NLength(2.0f, NRelativeUnit.ParentPercentage),
				new NLength(8.0f, NRelativeUnit.ParentPercentage));
			chart.BoundsMode = BoundsMode.Stretch;
			chart.DockMode = PanelDockMode.Fill;

			chart.Wall(ChartWallType.Back).FillStyle = new NColorFillStyle(System.Drawing.Color.Black);
			chart.Wall(ChartWallType.Back).FillStyle = new NColorFillStyle(System.Drawing.Color.Black);
			NStyleSheet.CreatePredefinedStyleSheet(PredefinedStyleSheet.WordPad);

			// axis3 below is this same depth axis, so it is later made visible and this 0–100 view
			// is replaced by 0–16000; the later assignments win.
			chart.Axis(StandardAxis.Depth).View = new NRangeAxisView(new NRange1DD(0, 100), true, true);
			chart.Axis(StandardAxis.Depth).Visible = false;

			axis1 = chart.Axis(StandardAxis.PrimaryX);
			axis2 = chart.Axis(StandardAxis.PrimaryY);
			axis2.Visible = true;
			axis3 = chart.Axis(StandardAxis.Depth);
			axis3.Visible = true;

			System.Drawing.Color color1 = System.Drawing.Color.Cyan;
			System.Drawing.Color color2 = System.Drawing.Color.Yellow;
			System.Drawing.Color color3 = System.Drawing.Color.White;

			NLinearScaleConfigurator scaleConfigurator;

			scaleConfigurator = new NLinearScaleConfigurator();
			axis1.ScaleConfigurator = scaleConfigurator;
			axis1.ScaleConfigurator.Title.Text = "POWER(HP)";
			axis1.ScaleConfigurator.Title.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
			axis1.ScaleConfigurator.Title.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.Cyan);
			scaleConfigurator.RulerStyle.FillStyle = new NColorFillStyle(color1);
			scaleConfigurator.RulerStyle.BorderStyle.Color = color1;
			scaleConfigurator.InnerMajorTickStyle.LineStyle.Color = color1;
			scaleConfigurator.OuterMajorTickStyle.LineStyle.Color = color1;
			// Only the power axis turns on major grid lines, drawn in dark gray on the back and
			// left walls.
			scaleConfigurator.MajorGridStyle.ShowAtWalls = new ChartWallType[] { ChartWallType.Back, ChartWallType.Left };
			scaleConfigurator.LabelStyle.TextStyle.FillStyle = new NColorFillStyle(color1);
			scaleConfigurator.MajorGridStyle.LineStyle.Color = System.Drawing.Color.DarkGray;

			scaleConfigurator = new NLinearScaleConfigurator();
			axis2.ScaleConfigurator = scaleConfigurator;
			axis2.ScaleConfigurator.Title.Text = "TORQUE(ft-lbs)";
			axis2.ScaleConfigurator.Title.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
			axis2.ScaleConfigurator.Title.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.Yellow);
			scaleConfigurator.RulerStyle.FillStyle = new NColorFillStyle(color2);
			scaleConfigurator.RulerStyle.BorderStyle.Color = color2;
			scaleConfigurator.InnerMajorTickStyle.LineStyle.Color = color2;
			scaleConfigurator.OuterMajorTickStyle.LineStyle.Color = color2;
			scaleConfigurator.LabelStyle.TextStyle.FillStyle = new NColorFillStyle(color2);

			scaleConfigurator = new NLinearScaleConfigurator();
			axis3.ScaleConfigurator = scaleConfigurator;
			axis3.ScaleConfigurator.Title.Text = "RPM";
			axis3.ScaleConfigurator.Title.TextStyle.FontStyle.Style = System.Drawing.FontStyle.Bold;
			axis3.ScaleConfigurator.Title.TextStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.White);
			scaleConfigurator.RulerStyle.FillStyle = new NColorFillStyle(color3);
			scaleConfigurator.RulerStyle.BorderStyle.Color = color3;
			scaleConfigurator.InnerMajorTickStyle.LineStyle.Color = color3;
			scaleConfigurator.OuterMajorTickStyle.LineStyle.Color = color3;
			scaleConfigurator.LabelStyle.TextStyle.FillStyle = new NColorFillStyle(color3);

			// anchoring
			axis1.Anchor = new NDockAxisAnchor(AxisDockZone.FrontLeft, true);
			axis2.Anchor = new NDockAxisAnchor(AxisDockZone.FrontRight, true);
			// Docked along the front bottom, the depth axis works as the horizontal rpm scale,
			// fixed to 0–16000.
			axis3.Anchor = new NDockAxisAnchor(AxisDockZone.FrontBottom, true);
			axis3.View = new NRangeAxisView(new NRange1DD(0, 16000), true, true);

			// create the line series and add them to the chart
			m_Line1 = CreateLineSeries();
			m_Line1.BorderStyle.Color = color1;
			// With UseXValues on, each point is placed by its XValues entry (the rpm) instead of
			// by its index.
			m_Line1.UseXValues = true;
			chart.Series.Add(m_Line1);
			m_Line2 = CreateLineSeries();
			m_Line2.BorderStyle.Color = color2;
			m_Line2.UseXValues = true;
			chart.Series.Add(m_Line2);
			// Detached from PrimaryX and scaled against PrimaryY, so torque values are read on the
			// yellow right-hand axis.
			m_Line2.DisplayOnAxis(StandardAxis.PrimaryX, false);
			m_Line2.DisplayOnAxis(StandardAxis.PrimaryY, true);

			// UseXValues is not set here, so m_Line3 points are placed in insertion order, while
			// their values scale on axis3, the rpm axis.
			m_Line3 = CreateLineSeries();
			m_Line3.BorderStyle.Color = color3;
			chart.Series.Add(m_Line3);
			m_Line3.DisplayOnAxis(StandardAxis.PrimaryX, false);
			m_Line3.DisplayOnAxis(axis3.AxisId, true);
		}

		/// <summary>
		/// Each line series gets hidden data labels and sampling with a 5-pixel distance, which
		/// lets the control thin points that crowd closer than 5 pixels when drawing.
		/// </summary>
		NLineSeries CreateLineSeries()
		{
			NLineSeries line = new NLineSeries();
			line.DataLabelStyle.Visible = false;

			line.SamplingMode = SeriesSamplingMode.Enabled;
			line.SampleDistance = new NLength(5, NGraphicsUnit.Pixel);

			return line;
		}

		private void AddCursor()
		{
			// axis3 and axis4 must already hold axes and _mXCursor must already hold a cursor,
			// because this method reads their AxisId values and adds the cursor.
			NChart firstChart = nChartControl2.Charts[0];

			// Series.Add returns the base series type; the cast matches the Point type requested.
			_mPointX = (NPointSeries)firstChart.Series.Add(SeriesType.Point);
			_mPointX.UseXValues = true;
			_mPointX.DataLabelStyle.Visible = false;

			_mPointX.Size = new NLength(6);
			_mPointX.DataLabelStyle.VertAlign = VertAlign.Bottom;
			// The "0.00" format shows two decimals, so a value of 123.456 is shown as 123.46.
			_mPointX.Values.ValueFormatter = new NNumericValueFormatter("0.00");


			_mPointX1 = (NPointSeries)firstChart.Series.Add(SeriesType.Point);
			_mPointX1.UseXValues = true;
			_mPointX1.DataLabelStyle.Visible = false;
			_mPointX1.Size = new NLength(6);
			_mPointX1.DataLabelStyle.VertAlign = VertAlign.Bottom;
			_mPointX1.Values.ValueFormatter = new NNumericValueFormatter("0.00");

			_mPointX2 = (NPointSeries)firstChart.Series.Add(SeriesType.Point);
			_mPointX2.UseXValues = true;
			_mPointX2.DataLabelStyle.Visible = false;
			_mPointX2.Size = new NLength(6);
			_mPointX2.DataLabelStyle.VertAlign = VertAlign.Center;
			_mPointX2.DisplayOnAxis(axis3.AxisId, true);
			_mPointX2.DisplayOnAxis(StandardAxis.PrimaryX, false);
			_mPointX2.Values.ValueFormatter = new NNumericValueFormatter("0.00");

			_mPointY = (NPointSeries)firstChart.Series.Add(SeriesType.Point);
			_mPointY.UseXValues = true;
			_mPointY.DataLabelStyle.Visible = false;
			_mPointY.DataLabelStyle.VertAlign = VertAlign.Bottom;
			_mPointY.Size = new NLength(6);
			_mPointY.DisplayOnAxis(StandardAxis.PrimaryX, false);
			_mPointY.DisplayOnAxis(StandardAxis.PrimaryY, true);
			_mPointY.Values.ValueFormatter = new NNumericValueFormatter("0.00");

			_mPointY2 = (NPointSeries)firstChart.Series.Add(SeriesType.Point);
			_mPointY2.UseXValues = true;
			_mPointY2.DataLabelStyle.Visible = false;
			_mPointY2.DataLabelStyle.VertAlign = VertAlign.Bottom;
			_mPointY2.Size = new NLength(6);
			_mPointY2.DisplayOnAxis(axis4.AxisId, true);
			_mPointY2.DisplayOnAxis(StandardAxis.PrimaryX, false);
			_mPointY2.Values.ValueFormatter = new NNumericValueFormatter("0.00");

			// Each label series has size 0, so no marker is drawn, only its data label on a
			// coloured backplane with a zero-width arrow. Its point is offset from the matching
			// marker.
			_mPointXlabel = (NPointSeries)firstChart.Series.Add(SeriesType.Point);
			_mPointXlabel.UseXValues = true;
			_mPointXlabel.DataLabelStyle.Visible = true;
			_mPointXlabel.DataLabelStyle.ArrowStrokeStyle.Width = new NLength(0);
			_mPointXlabel.DataLabelStyle.TextStyle.BackplaneStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.DeepSkyBlue);
			_mPointXlabel.Size = new NLength(0);
			_mPointXlabel.DataLabelStyle.VertAlign = VertAlign.Bottom;
			_mPointXlabel.Values.ValueFormatter = new NNumericValueFormatter("0.00");

			_mPointX1label = (NPointSeries)firstChart.Series.Add(SeriesType.Point);
			_mPointX1label.UseXValues = true;
			_mPointX1label.DataLabelStyle.Visible = true;
			_mPointX1label.DataLabelStyle.ArrowStrokeStyle.Width = new NLength(0);
			_mPointX1label.DataLabelStyle.TextStyle.BackplaneStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.ForestGreen);
			_mPointX1label.Size = new NLength(0);
			_mPointX1label.DataLabelStyle.VertAlign = VertAlign.Center;
			_mPointX1label.Values.ValueFormatter = new NNumericValueFormatter("0.00");

			_mPointX2label = (NPointSeries)firstChart.Series.Add(SeriesType.Point);
			_mPointX2label.UseXValues = true;
			_mPointX2label.DataLabelStyle.Visible = true;
			_mPointX2label.DataLabelStyle.ArrowStrokeStyle.Width = new NLength(0);
			_mPointX2label.DataLabelStyle.TextStyle.BackplaneStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.Aqua);
			_mPointX2label.Size = new NLength(0);
			_mPointX2label.DataLabelStyle.VertAlign = VertAlign.Center;
			_mPointX2label.DisplayOnAxis(axis4.AxisId, true);
			_mPointX2label.DisplayOnAxis(StandardAxis.PrimaryX, false);
			_mPointX2label.Values.ValueFormatter = new NNumericValueFormatter("0.00");

			_mPointYlabel = (NPointSeries)firstChart.Series.Add(SeriesType.Point);
			_mPointYlabel.UseXValues = true;
			_mPointYlabel.DataLabelStyle.Visible = true;
			_mPointYlabel.DataLabelStyle.VertAlign = VertAlign.Bottom;
			_mPointYlabel.DataLabelStyle.ArrowStrokeStyle.Width = new NLength(0);
			_mPointYlabel.DataLabelStyle.TextStyle.BackplaneStyle.FillStyle = new NColorFillStyle(System.Drawing.Color.PaleVioletRed);
			_mPointYlabel.Size = new NLength(0);
			_mPointYlabel.DisplayOnAxis(StandardAxis.PrimaryX, false);
			_mPointYlabel.DisplayOnAxis(StandardAxis.PrimaryY, true);
			_mPointYlabel.Values.ValueFormatter = new NNumericValueFormatter("0.00");

			// Because the cursor sits on the depth axis, its Value is in rpm, the same units as
			// m_Line1's X values.
			firstChart.Axis(StandardAxis.Depth).Cursors.Add(_mXCursor);
		}

		private void MxCursorOnValueChanged(object sender, EventArgs eventArgs)
		{
			// get reference to sending cursor
			NAxisCursor cursor = (NAxisCursor)sender;
			// All nine series are cleared first, so each cursor move shows at most one point per
			// series. FillStyles are cleared too so the next point's index restarts at 0.
			_mPointX.Values.Clear();
			_mPointX.XValues.Clear();
			_mPointX.FillStyles.Clear();

			_mPointX1.Values.Clear();
			_mPointX1.XValues.Clear();
			_mPointX1.FillStyles.Clear();

			_mPointX2.Values.Clear();
			_mPointX2.XValues.Clear();
			_mPointX2.FillStyles.Clear();

			_mPointY.Values.Clear();
			_mPointY.XValues.Clear();
			_mPointY.FillStyles.Clear();

			_mPointY2.Values.Clear();
			_mPointY2.XValues.Clear();
			_mPointY2.FillStyles.Clear();

			_mPointXlabel.Values.Clear();
			_mPointXlabel.XValues.Clear();
			_mPointXlabel.FillStyles.Clear();

			_mPointX1label.Values.Clear();
			_mPointX1label.XValues.Clear();
			_mPointX1label.FillStyles.Clear();

			_mPointX2label.Values.Clear();
			_mPointX2label.XValues.Clear();
			_mPointX2label.FillStyles.Clear();

			_mPointYlabel.Values.Clear();
			_mPointYlabel.XValues.Clear();
			_mPointYlabel.FillStyles.Clear();
			try
			{
				// The depth-axis cursor value is an rpm; the sample shown is the one whose rpm (its
				// X value) is closest to it. With no samples the lookup throws, the empty catch
				// swallows it, and the markers stay cleared for that move.
				int index = 0;
				// Linear scan for the smallest distance, with ties keeping the earlier index
				// because the test is strict. For X values 1000, 2000 and 3000 and a cursor at
				// 2400, the distances are 1400, 400 and 600, so index is 1. At 2500, index also
				// stays 1.
				for (int i = 1; i < m_Line1.XValues.Count; i++)
				{
					if (Math.Abs(Convert.ToDouble(m_Line1.XValues[i]) - cursor.Value) < Math.Abs(Convert.ToDouble(m_Line1.XValues[index]) - cursor.Value)) index = i;
				}
				object xValue = m_Line1.Values[index];
				// The offset is one fiftieth of the depth axis paging span. For a span of 0–16000
				// it is 320, so the power label sits 320 rpm right of the cursor and the torque
				// label 320 rpm left.
				double labelOffset = (chart.Axis(StandardAxis.Depth).PagingView.EndValue - chart.Axis(StandardAxis.Depth).PagingView.BeginValue) / 50;
				_mPointX.XValues.Add(cursor.Value);
				_mPointX.Values.Add(xValue);
				// After the clear this is index 0, which colours the single power marker blue.
				_mPointX.FillStyles[_mPointX.Values.Count - 1] = new NColorFillStyle(System.Drawing.Color.Blue);
				_mPointXlabel.XValues.Add((cursor.Value) + labelOffset);
				_mPointXlabel.Values.Add(xValue);

				// If m_Line2 or m_Line3 holds fewer than index + 1 values, the throw comes after
				// the power marker and label were added. Those two stay visible while the rest
				// remain empty.
				object yValue = m_Line2.Values[index];
				_mPointY.XValues.Add(cursor.Value);
				_mPointY.Values.Add(yValue);
				_mPointY.FillStyles[_mPointY.Values.Count - 1] = new NColorFillStyle(System.Drawing.Color.Red);
				_mPointYlabel.XValues.Add((cursor.Value) - labelOffset);
				_mPointYlabel.Values.Add(yValue);

				// The same index is used on m_Line3, which is positioned by order rather than by X
				// value.
				object x2Value = m_Line3.Values[index];
				_mPointX2.XValues.Add(cursor.Value);
				_mPointX2.Values.Add(x2Value);
				_mPointX2.FillStyles[_mPointX2.Values.Count - 1] = new NColorFillStyle(System.Drawing.Color.ForestGreen);

				// The rpm value's label goes on the plus-offset side, like the power label.
				_mPointX1label.XValues.Add((cursor.Value) + labelOffset);
				_mPointX1label.Values.Add(x2Value);

				// The sender is the same cursor object, cast to its marker base type. This line
				// runs last, so the position is stored only when every lookup above succeeded.
				pointerLastPosition = ((NValueAxisMarker)sender).Value;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// A 50 ms animation interval is applied to animations started by the controller.
		/// </summary>
		void NevronControllerRefresh1()
        {
			// add a duration to all controller-introduced animations
			nChartControl2.Settings.AnimationInterval = 50;

			// clear previous instances
			nChartControl2.Controller.Tools.Clear();

			// create and add a drag cursor axis tool
			nChartControl2.Controller.Tools.Add(new MainWindow.MyCustomTool());

			// create and add a data cursor tool
			nChartControl2.Controller.Tools.Add(new NDataCursorTool());
		}
	}
}
