namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// 
    /// </summary>
    public enum RFBurstTrigType
    {
        /// <summary>
        /// 
        /// </summary>
        Absolute = 0,
        /// <summary>
        /// 
        /// </summary>
        Relative = 1
    }
}
