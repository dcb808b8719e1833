namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Determines the type of averaging.
    /// </summary>
    /// <remarks>
    /// This type corresponds to the VSA numeric types specified in the iq_avg_type XML 
    /// </remarks>
    public enum AverageType
    {
        /// <summary>
        /// Rms type
        /// </summary>
        Rms = 0,

        /// <summary>
        /// Time type
        /// </summary>
        Time = 1,

        /// <summary>
        /// Maximum type
        /// </summary>
        Maximum = 2
    }
}
