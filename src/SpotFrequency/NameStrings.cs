namespace BriroDor.Measurements.SpotFrequency
{
    /// <summary>
    /// Shared keys for looking up spot-frequency data items and results. Renaming a value breaks
    /// any lookup that uses the old key.
    /// </summary>
    public class NameStrings
    {
        public NameStrings() { }

        public static readonly string InitialFrequency = "InitialFrequency";
        public static readonly string DeltaFrequency = "DeltaFrequencyTrace";
        public static readonly string CarrierPower = "CarrierPower";
        public static readonly string PhaseNoiseYRefValue = "PhaseNoiseYRefValue";   // on main trace
        public static readonly string FreqDeltaYRefValue = "FreqDeltaYRefValue";   //on delta trace
        public static readonly string PhaseNoiseScalePerDiv = "PhaseNoiseScalePerDiv";   // on main trace
        public static readonly string FreqDeltaScalePerDiv = "FreqDeltaScalePerDiv";   //on delta trace
        public static readonly string SpotOffset = "SpotOffset";
        public static readonly string RbwSpotOffsetRatio = "RbwSpotOffsetRatio";
        public static readonly string VbwRbwRatio = "VbwRbwRatio";
        public static readonly string VbwRbwRatioAuto = "VbwRbwRatioAuto";
        public static readonly string MeasType = "MeasType";
        public static readonly string ViewSelect = "ViewSelect";
        public static readonly string TableIndex = "TableIndex";
        public static readonly string AutoScalingSSB = "AutoScalingSSB";
        public static readonly string AutoScalingDeltaFreq = "AutoScalingDeltaFreq";
        
        public static readonly string Detector = "Detector";

        public static readonly string ViewNSel = "ViewNSel";
        public static readonly string ResultTrace = "ResultTrace";
        public static readonly string ResultAvgTrace = "ResultAvgTrace";
        public static readonly string ResultDeltaTrace = "ResultDeltaTrace";
        /// <summary>
        /// The field name and its key text differ. Lookups use the text "CarrierPowerTrace".
        /// </summary>
        public static readonly string ResultCarrierPowerTrace = "CarrierPowerTrace";
        public static readonly string SsbResult = "SsbResult";
        public static readonly string SsbAvgResult = "SsbAvgResult";
        public static readonly string ResultsUpdated = "ResultsUpdated";

    }
}
