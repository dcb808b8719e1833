// Stand-in for the host platform's services: CorrectionOnDepInfo (Agilent.TMFrameworkInternal.DataAnalysis).
namespace Agilent.TMFrameworkInternal.DataAnalysis
{
    public class CorrectionOnDepInfo : global::Common.DR.DependencyInfo
    {
        public CorrectionOnDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { _data = _dic = dataDictionary; }
        public CorrectionOnDepInfo() { }
    }
}
