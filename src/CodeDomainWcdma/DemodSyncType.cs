using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// Base station sync type
    /// </summary>
    public enum DemodSyncTypeBs
    {
        /// <summary>CPICH</summary>
        [ScpiName("CPICh")]
        CPICH = 0,
        /// <summary>SCH</summary>
        [ScpiName("SCH")]
        SCH = 1,
        /// <summary>Symbol based</summary>
        [ScpiName("SYMBol")]
        SYMBOL_BASED = 2,
        /// <summary>CPICH antenna 2</summary>
        [ScpiName("A2CPich")]
        CPICH_A2 = 3,
        /// <summary>TSTD SCH antenna 1</summary>
        [ScpiName("A1SCh")]
        TSTD_SCH_A1 = 4,
        /// <summary>TSTD SCH antenna 2</summary>
        [ScpiName("A2SCh")]
        TSTD_SCH_A2 = 5
    }

    /// <summary>
    /// Mobile station sync type
    /// </summary>
    public enum DemodSyncTypeMs
    {
        /// <summary>DPCCH</summary>
        [ScpiName("DPCCh")]
        DPCCH = 0,
        /// <summary>PRACH message</summary>
        [ScpiName("PMESsage")]
        PRACH_MESSAGE = 1,
        /// <summary>E-DPCCH</summary>
        [ScpiName("EDPCch")]
        EDPCCH = 2
    }
}
