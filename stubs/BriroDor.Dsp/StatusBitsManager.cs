// Stand-in for the host platform's measurement engines and signal processing: StatusBitsManager (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class StatusBitsManager
    {
    }
}
