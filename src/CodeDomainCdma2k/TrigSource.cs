using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainCdma2k
{
    /// <summary>
    /// Trigger source
    /// </summary>
    public enum TrigSource
    {
        /// <summary>Free run</summary>
        [ScpiName("IMM")]
        Free = 0,
        /// <summary>Line</summary>
        [ScpiName("LINE")]
        Line = 1,
        /// <summary>External rear</summary>
        [ScpiName("EXT1")]
        ExtRear = 2,
        /// <summary>External front</summary>
        [ScpiName("EXT2")]
        ExtFront = 3,
        /// <summary>Video</summary>
        [ScpiName("VIDeo")]
        Video = 4,
        /// <summary>RF burst</summary>
        [ScpiName("RFBurst")]
        RFBurst = 5,
        /// <summary>Periodic frame</summary>
        [ScpiName("FRAMe")]
        Period = 6,
        /// <summary>IF</summary>
        [ScpiName("IF")]
        IF = 7
    }
}
