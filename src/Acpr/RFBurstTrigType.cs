namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// RF Burst trigger Type.
    /// </summary>
    public enum RFBurstTrigType
    {
        /// <summary>
        /// Trigger type Absolute
        /// <remarks>
        /// Not chosen from here, used for RFBurstTrigLevelType (internal state manager)
        /// </remarks>
        /// </summary>
        Absolute = 0, 
        
        /// <summary>
        /// Trigger type Relative
        /// </summary>
        Relative
    }
}
