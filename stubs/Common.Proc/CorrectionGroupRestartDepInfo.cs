// Stand-in for the host platform's services: CorrectionGroupRestartDepInfo (Common.Proc), the rule
// that follows the amplitude correction settings of a data dictionary.
namespace Common.Proc
{
    public class CorrectionGroupRestartDepInfo : global::Common.DR.DependencyInfo
    {
        public CorrectionGroupRestartDepInfo(global::BriroDor.InstInterfaces.IDataDictionary dataDictionary) { _data = _dic = dataDictionary; }
        public CorrectionGroupRestartDepInfo() { }
    }
}
