namespace ChartDyno.Model
{
    /// <summary>
    /// A segment of a run (the whole run, or one gear) between two sample indexes; only the
    /// samples of selected segments are plotted.
    /// </summary>
    public class GearShiftData
    {
        public string Name { get; set; }
        public int StartIndex { get; set; }
        public int EndIndex { get; set; }
        public float StartTime { get; set; }
        public float EndTime { get; set; }
        public int StartRpm { get; set; }
        public int EndRpm { get; set; }
        public int DropRpm { get; set; }
        public float GearRatioVariance { get; set; }
        public float GearRatioAverage { get; set; }
        public bool IsSelected { get; set; }
        public DataAnalysis Parent { get; set; }
    }
}
