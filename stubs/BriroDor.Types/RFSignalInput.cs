// Stand-in for the host platform's data model: RFSignalInput (BriroDor.Types).
namespace BriroDor.Types
{
    public enum RFSignalInput
    {
        External,
        THIS_IS_NOT_AN_ACTUAL_MODE,
        FpMainRF,
        FpExternalIF,
        Fp50MHzCW,
        Fp4800MHzCW,
        Fp322pt5MHzComb,
        FpPreselectedMainRF,
        ExternalMixing,
        RF,
        ExtMix,
        CalCombFordBB,
        Cal4p8GHz,
        Cal50MHz,
        SigID,
        InputA,
        Auto,
        kHighBand,
    }
}
