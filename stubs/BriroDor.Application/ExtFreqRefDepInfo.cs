// Stand-in for the host platform's services: ExtFreqRefDepInfo (BriroDor.Application).
namespace BriroDor.Application
{
    public class ExtFreqRefDepInfo
    {
        public ExtFreqRefDepInfo(global::Keysight.SA.Data.DataDictionary a0) { }
        public ExtFreqRefDepInfo() { }
    }
}
