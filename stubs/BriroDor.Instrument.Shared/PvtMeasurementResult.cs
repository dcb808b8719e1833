// Stand-in for the host platform's physics and hardware layer: PvtMeasurementResult (BriroDor.Instrument.Shared), the numbers of the power-versus-time results an acquisition step hands back.
namespace BriroDor.Instrument.Shared
{
    public enum PvtMeasurementResult
    {
        BurstSignalArray,
        LowerMargin,
        LowerMarginTime,
        UpperLimitArray,
        UpperMargin,
        UpperMarginTime,
        UsefulLowerMargin,
        UsefulLowerMarginTime,
        UsefulUpperMargin,
        UsefulUpperMarginTime,
    }
}
