using BriroDor.Common;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;


namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// The parameter that indicates which radio format and parameter set is chosen
    /// </summary>
    public enum MsrRadioFormatAndPSet
    {
        /// <summary>
        /// UI text for None / SCPI command text for NONE
        /// </summary>
        [ScpiName("NONE"), GuiName("NONE")]
        None = 0,

        /// <summary>
        /// Parameter Set 1 of LTE FDD
        /// </summary>
        [ScpiName("LTEFdd1"), GuiName("LTE FDD 1")]
        LteFdd1,

        /// <summary>
        /// Parameter Set 2 of LTE FDD
        /// </summary>
        [ScpiName("LTEFdd2"), GuiName("LTE FDD 2")]
        LteFdd2,

        /// <summary>
        /// Parameter Set 3 of LTE FDD
        /// </summary>
        [ScpiName("LTEFdd3"), GuiName("LTE FDD 3")]
        LteFdd3,

        /// <summary>
        /// Parameter Set 1 of WCDMA
        /// </summary>
        [ScpiName("WCDMa1"), GuiName("W-CDMA 1")]
        WCDMA1,

        /// <summary>
        /// Parameter Set 2 of WCDMA
        /// </summary>
        [ScpiName("WCDMa2"), GuiName("W-CDMA 2")]
        WCDMA2,

        /// <summary>
        /// Parameter Set 3 of WCDMA
        /// </summary>
        [ScpiName("WCDMa3"), GuiName("W-CDMA 3")]
        WCDMA3,

        /// <summary>
        /// Parameter Set 1 of GSM
        /// </summary>
        [ScpiName("GSM1"), GuiName("GSM/EDGE 1")]
        GSM1,

        /// <summary>
        /// Parameter Set 2 of GSM
        /// </summary>
        [ScpiName("GSM2"), GuiName("GSM/EDGE 2")]
        GSM2,

        /// <summary>
        /// Parameter Set 3 of GSM
        /// </summary>
        [ScpiName("GSM3"), GuiName("GSM/EDGE 3")]
        GSM3,

        /// <summary>
        /// Parameter Set 1 of CDMA
        /// </summary>
        [ScpiName("CDMA1"), GuiName("cdma2000 1")]
        Cdma2k1,

        /// <summary>
        /// Parameter Set 2 of CDMA
        /// </summary>
        [ScpiName("CDMA2"), GuiName("cdma2000 2")]
        Cdma2k2,

        /// <summary>
        /// Parameter Set 3 of CDMA
        /// </summary>
        [ScpiName("CDMA3"), GuiName("cdma2000 3")]
        Cdma2k3,

        /// <summary>
        /// Parameter Set 1 of EVDO
        /// </summary>
        [ScpiName("EVDO1"), GuiName("1xEV-DO 1")]
        Evdo1,

        /// <summary>
        /// Parameter Set 2 of EVDO
        /// </summary>
        [ScpiName("EVDO2"), GuiName("1xEV-DO 2")]
        Evdo2,

        /// <summary>
        /// Parameter Set 3 of EVDO
        /// </summary>
        [ScpiName("EVDO3"), GuiName("1xEV-DO 3")]
        Evdo3,

        /// <summary>
        /// Parameter Set 1 of LTE TDD
        /// </summary>
        [ScpiName("LTETdd1"), GuiName("LTE TDD 1")]
        LteTdd1,

        /// <summary>
        /// Parameter Set 2 of LTE TDD
        /// </summary>
        [ScpiName("LTETdd2"), GuiName("LTE TDD 2")]
        LteTdd2,

        /// <summary>
        /// Parameter Set 3 of LTE TDD
        /// </summary>
        [ScpiName("LTETdd3"), GuiName("LTE TDD 3")]
        LteTdd3,

        /// <summary>
        /// Parameter Set 1 of TD-SCDMA
        /// </summary>
        [ScpiName("TDSCdma1"), GuiName("TD-SCDMA 1")]
        TDSCDMA1,

        /// <summary>
        /// Parameter Set 2 of TD-SCDMA
        /// </summary>
        [ScpiName("TDSCdma2"), GuiName("TD-SCDMA 2")]
        TDSCDMA2,

        /// <summary>
        /// Parameter Set 3 of TD-SCDMA
        /// </summary>
        [ScpiName("TDSCdma3"), GuiName("TD-SCDMA 3")]
        TDSCDMA3
    }
}
