// Stand-in for the host platform's data model: AutoDetectProgress (BriroDor.Types).
namespace BriroDor.Types
{
    public class AutoDetectProgress
    {
        public void SafeBeginInvoke(System.Action p0) { }
        public void SetProgressMax(int p0) { }
    }
}
