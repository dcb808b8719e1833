// Stand-in for the host platform's measurement engines and signal processing: AverageAutoIncrement (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class AverageAutoIncrement
    {
        public static bool Value { get; set; }
    }
}
