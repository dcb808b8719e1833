// Stand-in for the host platform's data model: PowRfRangeOptCommandType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum PowRfRangeOptCommandType
    {
        None,
        EchoInputCalc,
        OPTIMIZE_MIN_CLIP,
        Mech,
        SingleOpt,
        Preselector,
        OPTMIN,
        Norange,
        MinMech,
        ClippingLevel,
        SNRn33dB,
        MinClip,
    }
}
