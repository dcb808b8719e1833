// Stand-in for the host platform's measurement engines and signal processing: ListSequencerBasicEvmResults (BriroDor.Dsp).
namespace BriroDor.Dsp
{
    public class ListSequencerBasicEvmResults
    {
    }
}
