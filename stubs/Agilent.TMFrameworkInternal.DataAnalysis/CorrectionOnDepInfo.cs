// Stand-in for the host platform's services: CorrectionOnDepInfo (Agilent.TMFrameworkInternal.DataAnalysis).
namespace Agilent.TMFrameworkInternal.DataAnalysis
{
    public class CorrectionOnDepInfo
    {
        public CorrectionOnDepInfo(global::BriroDor.InstInterfaces.IDataDictionary a0) { }
        public CorrectionOnDepInfo() { }
    }
}
