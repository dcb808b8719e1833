// Stand-in for the host platform's data model: ExternalDifReadyDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ExternalDifReadyDepInfo : global::Common.DR.DependencyInfo
    {
        public ExternalDifReadyDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { _dic = _data = dataDictionary; }
    }
}
