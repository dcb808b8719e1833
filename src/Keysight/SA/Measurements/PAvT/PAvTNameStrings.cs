namespace Keysight.SA.Measurements.PAvT
{
    /// <summary>
    /// A list of strings for parameter naming.
    /// </summary>
    public static class PAvTNameStrings
    {
        /// <summary>Name of the points parameter.</summary>
        public const string Points = "PAvTPoints";
        /// <summary>Name of the frequency error parameter.</summary>
        public const string FrequencyError = "PAvTFrequencyError";
        /// <summary>Name of the auto calculate frequency error parameter.</summary>
        public const string AutoCalcFrequencyError = "PAvTAutoCalcFrequencyError";
        /// <summary><see cref="PAvTMeasType"/></summary>
        public const string MeasType = "PAvTMeasType";
        /// <summary><see cref="DoMeasFreqErrorAction"/></summary>
        public const string DoMeasFreqErrorAction = "DoMeasFreqErrorAction";
        /// <summary><see cref="FreqShift"/></summary>
        public const string FreqShift = "FreqShift";
        /// <summary><see cref="TimeResults"/></summary>
        public const string TimeResults = "TimeResults";
        /// <summary><see cref="AmplitudeResults"/></summary>
        public const string AmplitudeResults = "AmplitudeResults";
        /// <summary><see cref="PhaseResults"/></summary>
        public const string PhaseResults = "PhaseResults";
        /// <summary><see cref="InitPhase"/></summary>
        public const string InitPhase = "InitPhase";
        /// <summary><see cref="InitAmplitude"/></summary>
        public const string InitAmplitude = "InitAmplitude";
    }
}
