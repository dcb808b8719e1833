// Stand-in for the host platform's measurement engines and signal processing: Led (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class Led
    {
        public static int Hold { get; set; }
    }
}
