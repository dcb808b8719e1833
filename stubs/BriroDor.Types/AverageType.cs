// Stand-in for the host platform's data model: AverageType (BriroDor.Types).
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
        LogPwrAvg,
        Vrms,
        LogPower,
        LogScale,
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
        rms,
        log,
        linear,
        VOLTage,
    }
}
