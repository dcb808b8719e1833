// Stand-in for the host platform's measurement engines and signal processing: FrequencyAccuracy (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class FrequencyAccuracy
    {
        public static int OffsetLength { get; set; }
    }
}
