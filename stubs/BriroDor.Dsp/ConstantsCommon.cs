// Stand-in for the host platform's measurement engines and signal processing: ConstantsCommon (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class ConstantsCommon
    {
        public static double PI { get; set; }
    }
}
