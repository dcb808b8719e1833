// Stand-in for the host platform's VSA engine: IXYPairResultTraceHolder (BriroDor.Vsa.Interfaces).
namespace BriroDor.Vsa.Interfaces
{
    public class IXYPairResultTraceHolder
    {
        public int NumberOfPoints { get; set; }
        public int ValidNumberOfPoints { get; set; }
        public void Clear() { }
    }
}
