namespace ChartDyno
{
    public partial class DynoChart
    {
        /// <summary>
        /// The run file for the rows Stop_Sampling recorded; see DynoParameter.CreateFormatedFile.
        /// </summary>
        public string CreateFormatedFile(string data, string dataParameter, string motorParam, string identity, string boxVersion)
        {
            return DynoParameter.CreateFormatedFile(data, dataParameter, motorParam, identity, boxVersion);
        }
    }
}
