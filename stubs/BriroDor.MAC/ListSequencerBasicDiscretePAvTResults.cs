// Stand-in for the host platform's measurement engines and signal processing: ListSequencerBasicDiscretePAvTResults (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum ListSequencerBasicDiscretePAvTResults
    {
        BasicPowerVsTimeArray,
        SequencerResult_Time,
        SequencerResult_PvsT,
        SequencerResult_MaskUpperLimit,
        SequencerResult_MaskLowerLimit,
    }
}
