// Stand-in for the host platform's measurement engines and signal processing: EvdoPvtBebopReturnErrors (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class EvdoPvtBebopReturnErrors
    {
    }
}
