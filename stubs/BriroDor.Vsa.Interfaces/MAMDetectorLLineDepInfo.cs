// Stand-in for the host platform's VSA engine: MAMDetectorLLineDepInfo (BriroDor.Vsa.Interfaces).
namespace BriroDor.Vsa.Interfaces
{
    public class MAMDetectorLLineDepInfo
    {
        public MAMDetectorLLineDepInfo() { }
        public MAMDetectorLLineDepInfo(Keysight.SA.Data.DataDictionary p0) { }
    }
}
