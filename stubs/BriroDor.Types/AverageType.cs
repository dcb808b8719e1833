// Stand-in for the host platform's data model: AverageType (BriroDor.Types). Several platform enums were merged into
// it: the swept analyzer's log-power, power (RMS) and voltage averaging go by several names, which share numbers.
namespace BriroDor.Types
{
    public enum AverageType
    {
        Off,
        Voltage,
        Log,
        Power,
        Rms,
        Scalar,
        LogPwrAvg = Log,
        Vrms = Rms,
        LogPower = Log,
        LogScale = 9,
        Average,
        RMS,
        View,
        MaxHold,
        MinHold,
        Peak,
        Lin,
        Noise,
        MaximumHold,
        LogAverageAndClear,
        Linear,
        RmsVoltage,
        LinearFeedback,
        VideoLinear,
        NoAverage,
        rms = Rms,
        log = Log,
        linear = Scalar,
        VOLTage = 28,
    }
}
