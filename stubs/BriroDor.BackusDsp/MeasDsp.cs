// Stand-in for the host platform's measurement engines and signal processing: MeasDsp (BriroDor.BackusDsp).
namespace BriroDor.BackusDsp
{
    public class MeasDsp
    {
    }
}
