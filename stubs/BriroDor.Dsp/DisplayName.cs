// Stand-in for the host platform's measurement engines and signal processing: DisplayName (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class DisplayName
    {
        public static object Replace(string p0, string p1) { return default; }
    }
}
