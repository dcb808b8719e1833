// Stand-in for the host platform's measurement engines and signal processing: ListSequencerSpectrumFftMethod (BriroDor.Dsp.Unmanaged).
namespace BriroDor.Dsp.Unmanaged
{
    public class ListSequencerSpectrumFftMethod
    {
    }
}
