// Stand-in for the host platform's data model: TraceName (BriroDor.Data).
namespace BriroDor.Data
{
    public enum TraceName
    {
        BitStreamScalarResults,
        BitStreamMidTsc,
        ErrorVector,
        MagError,
        PhaseError,
        CorrectedIq,
        CorrectedDerotatedIq,
        BitStreamLinear,
        BitStreamEncodedBits,
        BitStreamEncodedBits2,
        BitStreamDataBits,
        BitStreamDataBits2,
        MagErrorMaximumHold,
        MagErrorMinimumHold,
        PhaseErrorMaximumHold,
        PhaseErrorMinimumHold,
        ErrorVectorMaximumHold,
        ErrorVectorMinimumHold,
        BitStreamSummaryScalarResults,
        FaultResults,
        PassFailResults,
    }
}
