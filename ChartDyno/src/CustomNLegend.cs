using Nevron.Chart;

namespace ChartDyno
{
    /// <summary>
    /// Where a legend stands: LEGEND_TITLE is beside its chart, at the top of its row.
    /// </summary>
    public enum LegendPosition
    {
        LEGEND_TITLE
    }

    /// <summary>
    /// The legend of one chart (ChartNumber); DynoChart places it as its position says.
    /// </summary>
    public class CustomNLegend : NLegend
    {
        public int ChartNumber;

        public CustomNLegend(LegendPosition position)
        {
        }
    }

    /// <summary>
    /// A readout of one chart (ChartNumber): below it (IsBottom) or beside it, under its legend.
    /// </summary>
    public class CustomNLabel : NLabel
    {
        public bool IsBottom;
        public int ChartNumber;

        public CustomNLabel(bool isBottom, int chartNumber)
        {
            IsBottom = isBottom;
            ChartNumber = chartNumber;
        }
    }
}
