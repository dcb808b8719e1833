// Stand-in for the host platform's VSA engine: VsaFileDataHdf5Class (AgtVsaAssetsLib).
namespace AgtVsaAssetsLib
{
    public class VsaFileDataHdf5Class
    {
        public void FileClose() { }
        public void FileOpen(string fileName, bool p1) { }
        public object Read(string fileName) { return default; }
        public void WriteData(int p0, System.Array p1) { }
        public void WriteKey(string p0, bool p1, short p2, int p3, bool p4) { }
    }
}
