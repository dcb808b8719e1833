namespace BriroDor.Measurements.CustomOfdm
{
    /// <summary>
    /// Modulation scheme.
    /// </summary>
    public enum ModulationScheme
    {
        /// <summary>
        /// OFDM
        /// </summary>
        Ofdm,

        /// <summary>
        /// Filtered OFDM
        /// </summary>
        FOfdm,

        /// <summary>
        /// Filter bank multicarrier
        /// </summary>
        Fbmc
    }
}
