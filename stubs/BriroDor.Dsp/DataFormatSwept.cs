// Stand-in for the host platform's measurement engines and signal processing: DataFormatSwept (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class DataFormatSwept
    {
        public static object Real { get; set; }
    }
}
