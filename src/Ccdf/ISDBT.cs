namespace BriroDor.Measurements
{
    /// <summary>
    /// The ISDB-T helpers as the CCDF variant names them: the dependency rules stand in
    /// ISDBTUtilities.
    /// </summary>
    public static class ISDBT
    {
        public class ISDBTUtilities : global::BriroDor.Measurements.ISDBTUtilities
        {
        }

        public static class DataDictionaryNames
        {
        }
    }
}
