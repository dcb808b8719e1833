namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// The phase noise optimization choices that the real-time analyzer's phase noise rule
    /// swaps: without auto, the 30 to 40 MHz low phase noise choice becomes high dynamic range.
    /// </summary>
    public enum PhaseNoiseOptimization
    {
        HighDynamicRange,
        LowPhaseNoise30MHz40MHz,
    }
}
