namespace BriroDor.Measurements.ComplexSpectrum
{
    /// <summary>
    /// Holds the text posted when a setting is limited or disabled; several dependency classes
    /// assign FeatureNotInIFPath as the DisabledErrorMessage of parameters the current IF path
    /// cannot support.
    /// </summary>
    public class CustomMessage
    {
        /// <summary>
        /// The message of acquired points restricted
        /// </summary>
        public const string AcqPointsLimit = "Acquired Points Limited";
        /// <summary>
        /// The message of Fft points restricted
        /// </summary>
        public const string FftPointsLimit = "Fft Points Limited";
        /// <summary>
        /// The message of Digital IF BW restricted due to Time Avg conditions
        /// </summary>
        public const string DifBwHwAvgLimit = "Digital IF BW clipped to satisfy Time Avg conditions";
        /// <summary>
        /// The message of Minimum points hold but RBW fixed
        /// </summary>
        public const string MinPtsRbwLimit = "MinPts/RBW limit not met";
        /// <summary>
        /// The message of RBW clipped due to Time Average capacity
        /// </summary>
        public const string TimeAvgRbwLimit = "RBW clipped due to Time Average capacity";
        /// <summary>
        /// The message of the feature is not in current IF path
        /// </summary>
        public const string FeatureNotInIFPath = "Feature not available with current IF Path";
    }
}
