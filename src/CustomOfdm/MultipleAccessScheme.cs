namespace BriroDor.Measurements.CustomOfdm
{
    /// <summary>
    /// Multiple access scheme.
    /// </summary>
    public enum MultipleAccessScheme
    {
        /// <summary>
        /// None
        /// </summary>
        None,

        /// <summary>
        /// SCMA
        /// </summary>
        Scma,

        /// <summary>
        /// NOMA
        /// </summary>
        Noma,

        /// <summary>
        /// DFT spread
        /// </summary>
        Dft
    }
}
