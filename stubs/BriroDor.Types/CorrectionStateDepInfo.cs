// Stand-in for the host platform's data model: CorrectionStateDepInfo (BriroDor.Types).
namespace BriroDor.Types
{
    public class CorrectionStateDepInfo
    {
        public CorrectionStateDepInfo(global::Keysight.SA.Data.DataDictionary p0) { }
        public CorrectionStateDepInfo() { }
    }
}
