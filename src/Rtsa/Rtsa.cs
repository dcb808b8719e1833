namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// Enums of the real-time analyzer that its classes name as Rtsa.X.
    /// </summary>
    public static class Rtsa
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

        /// <summary>
        /// Indices of the real-time analyzer's traces. Traces 1 to 6 are spectrum traces; past
        /// them, the engine's sources alternate: even indices are spectrum sources and odd ones
        /// FFT traces.
        /// </summary>
        public enum TraceType
        {
            Spectrum = 0,
            Fft = 1,
            Trace1 = 0,
            Trace2 = 1,
            Trace3 = 2,
            Trace4 = 3,
            Trace5 = 4,
            Trace6 = 5,
            Trace7 = 6,
            Trace8 = 7,
        }
    }
}
