namespace BriroDor.Measurements.LtePvT
{
    /// <summary>
    /// Threshold type
    /// </summary>
    public enum eThresholdType
    {
        /// <summary>
        /// Absolute
        /// </summary>
        Absolute = 0,

        /// <summary>
        /// Relative
        /// </summary>
        Relative = 1
    }
}
