// Stand-in for the host platform's data model: DataCollector (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class DataCollector
    {
        public static void Collect(object p0, global::Keysight.SA.Data.DataDictionary p1, bool scpiMode, global::Keysight.SA.AppCommon.ScpiExtender scpiExtender) { }
    }
}
