// Stand-in for the host platform's data model: TraceName (BriroDor.Data).
namespace BriroDor.Data
{
    // Numbered as the EDGE EVM's results code indexes its trace array (its FETCh index): the summary 1, the limit
    // faults 6, the scalar results 8, the AQPSK training sequences 24, pass/fail 25; index 0 is the raw I/Q.
    public enum TraceName
    {
        BitStreamScalarResults = 8,
        BitStreamMidTsc = 24,
        ErrorVector = 2,
        MagError = 3,
        PhaseError = 4,
        CorrectedIq = 5,
        CorrectedDerotatedIq = 7,
        BitStreamLinear = 9,
        BitStreamEncodedBits = 10,
        BitStreamEncodedBits2 = 11,
        BitStreamDataBits = 12,
        BitStreamDataBits2 = 13,
        MagErrorMaximumHold = 14,
        MagErrorMinimumHold = 15,
        PhaseErrorMaximumHold = 16,
        PhaseErrorMinimumHold = 17,
        ErrorVectorMaximumHold = 18,
        ErrorVectorMinimumHold = 19,
        BitStreamSummaryScalarResults = 1,
        FaultResults = 6,
        PassFailResults = 25,
    }
}
