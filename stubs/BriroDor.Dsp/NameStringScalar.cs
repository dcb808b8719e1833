// Stand-in for the host platform's measurement engines and signal processing: NameStringScalar (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class NameStringScalar
    {
    }
}
