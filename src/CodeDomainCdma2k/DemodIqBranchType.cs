using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// DemodIqBranchType
    /// </summary>
    public enum DemodIqBranchType
    {
        /// <summary>I branch</summary>
        [ScpiName("IPH")]
        I_PHASE = 0,
        /// <summary>Q branch</summary>
        [ScpiName("QPH")]
        Q_PHASE = 1,
        /// <summary>I and Q branches combined</summary>
        [ScpiName("IQCombined")]
        IQ_COMBINED = 2
    }
}
