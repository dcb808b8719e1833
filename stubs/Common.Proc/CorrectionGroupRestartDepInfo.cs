// Stand-in for the host platform's services: CorrectionGroupRestartDepInfo (Common.Proc).
namespace Common.Proc
{
    public class CorrectionGroupRestartDepInfo
    {
        public CorrectionGroupRestartDepInfo(global::BriroDor.InstInterfaces.IDataDictionary a0) { }
        public CorrectionGroupRestartDepInfo() { }
    }
}
