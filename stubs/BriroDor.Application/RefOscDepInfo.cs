// Stand-in for the host platform's services: RefOscDepInfo (BriroDor.Application).
namespace BriroDor.Application
{
    public class RefOscDepInfo
    {
        public RefOscDepInfo(global::Keysight.SA.Data.DataDictionary a0) { }
        public RefOscDepInfo() { }
    }
}
