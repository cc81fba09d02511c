using System.Drawing;
using ChartDyno.Model;
using Nevron.Chart;
using Nevron.GraphicsCore;

namespace ChartDyno
{
    /// <summary>
    /// One chart of the stack: its place (Index of TotalChartCount), its colours, the quantity on
    /// each axis (kept in the axis Tag), the analysis range selection and the cursor.
    /// </summary>
    public class CustomChart : NCartesianChart
    {
        public int Index;
        public int TotalChartCount = 1;
        public NRangeSelection customSelector = new NRangeSelection();
        public NAxisCursor cursor = new NAxisCursor();
        private readonly Color secondaryAxisColor;

        public CustomChart(Color axis1, Color axis2, Color back, Color backWall)
        {
            secondaryAxisColor = axis2;
            customSelector.Tag = this;
            cursor.Tag = this;
            foreach (StandardAxis axis in new[] { StandardAxis.PrimaryX, StandardAxis.PrimaryY, StandardAxis.SecondaryY })
            {
                Axis(axis).ScaleConfigurator = new NLinearScaleConfigurator();
            }
            NormalMode(back, backWall, axis1);
        }

        /// <summary>
        /// The screen colours: the back wall, the floor and left walls, and the primary axes.
        /// </summary>
        public void NormalMode(Color back, Color backWall, Color axis)
        {
            Wall(ChartWallType.Back).FillStyle = new NColorFillStyle(backWall);
            Wall(ChartWallType.Floor).FillStyle = new NColorFillStyle(back);
            Wall(ChartWallType.Left).FillStyle = new NColorFillStyle(back);
            ColorAxis(StandardAxis.PrimaryX, axis);
            ColorAxis(StandardAxis.PrimaryY, axis);
            ColorAxis(StandardAxis.SecondaryY, secondaryAxisColor);
        }

        /// <summary>
        /// The number of charts stacked with this one; the layout divides the height by it.
        /// </summary>
        public void SetTotalChartCount(int count)
        {
            TotalChartCount = count;
        }

        /// <summary>
        /// The quantity an axis shows; an axis with none is hidden.
        /// </summary>
        public void SetAxisViewData(StandardAxis axis, Measurement.DisplayUnit unit)
        {
            Axis(axis).Tag = unit;
            Axis(axis).Visible = unit != Measurement.DisplayUnit.None;
        }

        private void ColorAxis(StandardAxis axis, Color color)
        {
            NStandardScaleConfigurator scale = (NStandardScaleConfigurator)Axis(axis).ScaleConfigurator;
            scale.RulerStyle.BorderStyle.Color = color;
            scale.LabelStyle.TextStyle.FillStyle = new NColorFillStyle(color);
            scale.Title.TextStyle.FillStyle = new NColorFillStyle(color);
        }
    }
}
