using System;
using BriroDor.Common;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;


namespace BriroDor.Measurements.Msr
{
    /// <summary>
    /// Type that represent Radio Format
    /// </summary>
    public enum MsrRadioFormat
    {
        /// <summary>
        /// UI text for None / SCPI command text for NONE
        /// </summary>
        [ScpiName("NONE"), GuiName("NONE")]
        None = 0,

        /// <summary>
        /// UI text for LTE / SCPI command text for LTEFdd
        /// </summary>
        [ScpiName("LTEFdd"), GuiName("LTE FDD")]
        LteFdd = 1,

        /// <summary>
        /// UI text for WCDMA / SCPI command text for WCDMa
        /// </summary>
        [ScpiName("WCDMa"), GuiName("W-CDMA")]
        WCDMA = 2,

        /// <summary>
        /// UI text for GSM / SCPI command text for GSM
        /// </summary>
        [ScpiName("GSM"), GuiName("GSM/EDGE")]
        GSM = 3,

        /// <summary>
        /// UI text for cdma2000 / SCPI command text for CDMA
        /// </summary>
        [ScpiName("CDMA"), GuiName("cdma2000")]
        Cdma2k = 4,

        /// <summary>
        /// UI text for 1xEV-DO / SCPI command text for EVDO
        /// </summary>
        [ScpiName("EVDO"), GuiName("1xEV-DO")]
        Evdo = 5,

        /// <summary>
        /// UI text for LTE TDD / SCPI command text for LTETdd
        /// </summary>
        [ScpiName("LTETdd"), GuiName("LTE TDD")]
        LteTdd = 6,

        /// <summary>
        /// UI text for TD-SCDMA / SCPI command text for TDSCdma
        /// </summary>
        [ScpiName("TDSCdma"), GuiName("TD-SCDMA")]
        TDSCDMA = 7
    }
}
