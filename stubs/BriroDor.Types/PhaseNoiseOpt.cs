// Stand-in for the host platform's data model: PhaseNoiseOpt (BriroDor.Types).
namespace BriroDor.Types
{
    /// <summary>
    /// Members take values by position, Off being zero.
    /// </summary>
    public enum PhaseNoiseOpt
    {
        Off,
        FastTune,
        BestWide,
        BestCloseIn,
        opt1,
        _12,
        PN096Std,
        On,
        OptNormal,
        EEVM,
        PhaseNoiseOptimizationAuto,
        ResolutionBandwidthHigh,
        OPT_FSP,
        Option1,
        Default,
        Optimal,
        OptOff,
        NotOption,
        PhaseNoiseOptOff,
    }
}
