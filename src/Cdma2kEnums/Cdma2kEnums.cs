using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Cdma2kEnums
{

    public enum ActiveIdModeType
    {
        /// <summary>
        /// USER_ENTRY is 9, leaving 3 to 8 unused.
        /// </summary>
        FULL_AUTO = 0,          // automatic - arrangement after full blind ID
        SEMI_AUTO = 1,          // semi-automatic - reuse previously detected codes - low level info
        MANUAL_THRESHOLD = 2,   // fill with codes above a certain amplitude level
        USER_ENTRY = 9          // manual use of ActiveIdModeType.SEMI_AUTO
    }

    public enum SyncType
    {
        /// <summary>
        /// Tx_Div is 3; 1 and 2 are unused.
        /// </summary>
        [ScpiName("PICH")]
        F_PICH = 0,

        [ScpiName("DPICh")]
        Tx_Div = 3,
    }

    public enum RadioConfig
    {
        [ScpiName("CDMA2000")]
        CDMA2000 = 0,

        [ScpiName("IS95")]
        IS95 = 1,
        [ScpiName("CDMA2000")]
        RC1 = CDMA2000,
    }
}
