// Stand-in for the host platform's data model: ExternalDifReadyDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ExternalDifReadyDepInfo
    {
        public ExternalDifReadyDepInfo(global::BriroDor.InstInterfaces.IDataDictionary p0) { }
    }
}
