// Stand-in for the host platform's services: FinalPEGRODepInfo (BriroDor.PlatformDatabase).
namespace BriroDor.PlatformDatabase
{
    public class FinalPEGRODepInfo
    {
        public FinalPEGRODepInfo(global::Keysight.SA.Data.DataDictionary a0) { }
        public FinalPEGRODepInfo() { }
    }
}
