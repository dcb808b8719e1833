namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Y scaling coupling rule
    /// </summary>
    public enum YScalingCouplingRuleType
    {
        /// <summary>Min/Max</summary>
        MinMax = 0,
        /// <summary>Center at zero</summary>
        CenterZero = 1,
        /// <summary>Bottom at zero</summary>
        BottomZero = 2
    }
}
