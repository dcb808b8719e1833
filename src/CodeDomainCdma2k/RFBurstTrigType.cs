namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// RF burst trigger type
    /// </summary>
    public enum RFBurstTrigType
    {
        /// <summary>Absolute</summary>
        Absolute = 0,
        /// <summary>Relative</summary>
        Relative = 1
    }
}
