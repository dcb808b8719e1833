using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Analog TV spectrum mask types
    /// </summary>
    public enum enumSpecMask
    {
        /// <summary>L SECAM / NICAM</summary>
        [ScpiName("LSNI")]
        LSecam_Nicam = 1,

        /// <summary>G PAL / NICAM</summary>
        [ScpiName("GPNI")]
        GPal_Nicam = 2,

        /// <summary>I PAL / NICAM</summary>
        [ScpiName("IPNI")]
        IPal_Nicam = 3,

        /// <summary>G PAL / A2</summary>
        [ScpiName("GPA2")]
        GPal_A2 = 4,

        /// <summary>K SECAM / K PAL</summary>
        [ScpiName("KSKP")]
        KSecam_KPal = 5
    }

    /// <summary>
    /// DTMB spectrum mask types
    /// </summary>
    public enum enumDTMBSpecMask
    {
        /// <summary>Non-critical case</summary>
        NonCriticalCase = 1
    }
}
