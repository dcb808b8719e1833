namespace BriroDor.Measurements.Apd
{
    /// <summary>
    /// Automated or normal or Character
    /// </summary>                        
    public enum MeasMode
    {
        /// <summary>
        /// Normal
        /// </summary>
        Normal = 0,

        /// <summary>
        /// Autoamted
        /// </summary>
        Automated
    }
}
