using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.WlanDsss;

namespace BriroDor.Measurements.WlanDsss
{
    #region ENUMS for Dsss class
    /// <summary>
    /// Modulation Format
    /// </summary>
    public enum DsssDataModFmt
    {
        /// <summary>Corresponds to DSSS 1Mbps</summary>
        [ScpiName("DSSS1M")]
        Barker1 = 0,
        /// <summary>Corresponds to DSSS 2Mbps</summary>
        [ScpiName("DSSS2M")]
        Barker2,
        /// <summary>Corresponds to CCK 5.5Mbps</summary>
        [ScpiName("CCK5M5")]
        CCK5_5,
        /// <summary>Corresponds to CCK 11Mbps</summary>
        [ScpiName("CCK11M")]
        CCK11,
        /// <summary>Corresponds to PBCC 5.5Mbps </summary>
        [ScpiName("PBCC5M5")]
        PBCC5_5,
        /// <summary>Corresponds to PBCC 11Mbps</summary>
        [ScpiName("PBCC11M")]
        PBCC11,
        /// <summary>Corresponds to PBCC 22Mbps</summary>
        [ScpiName("PBCC22M")]
        PBCC22,                         // 802.11g specific
        /// <summary>Corresponds to PBCC 33Mbps</summary>
        [ScpiName("PBCC33M")]
        PBCC33          				// 802.11g specific
    }

    /// <summary>
    /// Descrambler mode
    /// </summary>
    public enum DsssDescrambleMode
    {
        /// <summary>corresponds to 'Dsss...ALL'</summary>
        [ScpiName("ALL")]
        On = 0,
        /// <summary>corresponds to 'Dsss...NONE'</summary>
        [ScpiName("NONE")]
        Off,
        /// <summary>corresponds to 'Dsss...PREamble'</summary>
        [ScpiName("PREamble")]
        Preamble,
        /// <summary>corresponds to 'Dsss...PHEader'</summary>
        [ScpiName("PHEader")]
        PreambleHdr,
    }

    /// <summary>
    /// Reference filter type for DSSS measurement
    /// </summary>
    public enum DsssRefFilter
    {
        /// <summary>corresponds to 'Dsss...RECTangular'</summary>
        [ScpiName("RECTangular")]
        Rect = 0,
        /// <summary>corresponds to 'Dsss...GAUSsian'</summary>
        [ScpiName("GAUSsian")]
        Gaussian,
        /// <summary>corresponds to 'Dsss...RCOSine'</summary>
        [ScpiName("RCOSine")]
        RaisedCos,
    }

    /// <summary>
    /// Supported Standards
    /// </summary>
    // for future expansion to support other standard based on DSSS Modulation, like 802.15.4 (Zigbee)
    public enum DsssStandards
    {
        /// <summary>802.11b</summary>
        [ScpiName("I11BGDSSS")]
        Sta80211b = 0, 
       
    }

    /// <summary>
    /// View Presets
    /// </summary>
    public enum ViewPresets
    {
       /// <summary>corresponds to the 'WlanEvm...BASic'</summary> 
        [ScpiName("BASic")]
        Basic = 0,
      /// <summary>corresponds to the 'WlanEvm...EVM'</summary> 
        [ScpiName("EVM")]
        EVM = 1,
        /// <summary>corresponds to the 'WlanEvm...POWer'</summary> 
        [ScpiName("POWer")]
        Power = 2,
        /// <summary>corresponds to the 'WlanEvm...DIAGnostic'</summary> 
        [ScpiName("DIAGnostic")]
        Diagnostic = 3,
        
    }
    #endregion
}
