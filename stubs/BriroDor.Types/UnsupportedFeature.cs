// Stand-in for the host platform's data model: UnsupportedFeature (BriroDor.Types).
namespace BriroDor.Types
{
    public class UnsupportedFeature
    {
        public static bool Enabled(string p0) { return default; }
    }
}
