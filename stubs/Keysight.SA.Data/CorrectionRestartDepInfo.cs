// Stand-in for the host platform's data model: CorrectionRestartDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class CorrectionRestartDepInfo : global::Common.DR.DependencyInfo
    {
        public CorrectionRestartDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { _dic = _data = dataDictionary; }
    }
}
