// Stand-in for the host platform's data model: ExternalDifReadyDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class ExternalDifReadyDepInfo : global::Common.DR.DependencyInfo
    {
        public ExternalDifReadyDepInfo(global::BriroDor.InstInterfaces.IDataDictionary p0) { _dic = _data = p0; }
    }
}
