namespace BriroDor.Measurements.CustomOfdm
{
    /// <summary>
    /// Window of the windowed sinc multicarrier filter.
    /// </summary>
    public enum MulticarrierFilterWindowedSincWindow
    {
        /// <summary>
        /// Uniform
        /// </summary>
        Uniform,

        /// <summary>
        /// Hanning
        /// </summary>
        Hanning,

        /// <summary>
        /// Hamming
        /// </summary>
        Hamming
    }
}
