// Stand-in for the host platform's data model: RangeAutoStepMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum RangeAutoStepMode
    {
        Even,
        UniformLogFreq,
        PPRBW,
        PPM,
        LogProportional,
        pointPerRbw,
        logPer,
        SpanRBWRatio,
        LogPercentage,
        Auto,
        LogPercent,
        Rbw,
        RBWRatio,
        PointsPerDecade,
        Log,
    }
}
