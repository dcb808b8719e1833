// Stand-in for the host platform's VSA engine: VsaDataVector (TallalorVsaDataLib).
namespace TallalorVsaDataLib
{
    public class VsaDataVector
    {
        public int AllocCnt { get; set; }
        public bool Complex { get; set; }
        public object DataCopy { get; set; }
        public int Points { get; set; }
        public void DataAllocate(object p0, object p1, object p2) { }
    }
}
