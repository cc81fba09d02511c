namespace ChartDyno.Model
{
    /// <summary>
    /// One row of the CVT analysis.
    /// </summary>
    public class CvtAnalysisDatas
    {
        public float Name1 { get; set; }
        public float Name2 { get; set; }
        public float Name3 { get; set; }
        public float Name4 { get; set; }
    }
}
