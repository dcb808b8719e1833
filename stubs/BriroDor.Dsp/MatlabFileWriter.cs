// Stand-in for the host platform's measurement engines and signal processing: MatlabFileWriter (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class MatlabFileWriter
    {
    }
}
