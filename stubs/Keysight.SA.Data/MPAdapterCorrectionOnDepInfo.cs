// Stand-in for the host platform's data model: MPAdapterCorrectionOnDepInfo (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class MPAdapterCorrectionOnDepInfo : global::Common.DR.DependencyInfo
    {
        public MPAdapterCorrectionOnDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { _dic = _data = dataDictionary; }
    }
}
