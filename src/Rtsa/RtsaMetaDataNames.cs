namespace BriroDor.Measurements.Rtsa
{
    /// <summary>
    /// Contains upto-date list of meta data name strings for the Rtsa measurement
    /// Reflect all of them on the RtsaMeasurement/RtsaManager
    /// 
    /// </summary>
    public static class RtsaMetaDataNames
    {
        public const string MeasType = "Measurement Type";

        public const string PvtPoint = "Pvt Number of Points";

        public const string AcquisitionTime = "Acquisition Time";

        public const string IFGain = "If Gain";

        public const string PvtXAxisUnit = "Pvt X Axis Units";

        public const string PvtDector = "Pvt Detector";

        public const string FftWindowType = "Fft Window Type";

        public const string PVT = "Pvt";

        public const string Spectrum = "Spectrum";

        public const string PvtTrace = "Pvt Trace";

        public const string SpectrumTrace = "Spectrum Trace";
    }
}
