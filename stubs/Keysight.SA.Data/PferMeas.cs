// Stand-in for the host platform's data model: PferMeas (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class PferMeas
    {
        public global::BriroDor.InstInterfaces.IDataDictionary DataDictionary { get; set; }
        public global::Keysight.SA.AppCommon.ScpiExtender ScpiExtender { get; set; }
        public string ScpiName { get; set; }
    }
}
