namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// Contains constants used in Rtsa Main and KPI code
    /// </summary>
    public static class RtsaConstants
    {
        public const string Spectrum = "Spectrum";

        public const string Pvt = "PVT";

        /// <summary>
        /// The constant is named AcquisitionType, but its text is "Acquisition Time".
        /// </summary>
        public const string AcquisitionType = "Acquisition Time";

        public const string IFGain = "IF Gain";

        public const string MeasurementType = "Measurement Type";

    }
}
