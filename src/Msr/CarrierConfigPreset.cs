using System;
using System.Diagnostics.CodeAnalysis;
using BriroDor.Common;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Msr
{
	/// <summary>
	/// Type that represent the carrier configuration for preset
	/// </summary>
    public enum CarrierConfigPreset
    {
        /// <summary>
        /// SCPI command text for TC1AFDD
        /// </summary>
        [ScpiName("TC1AFDD"), GuiName("TC1a (FDD)")]
        TC1AFdd = 0,

        /// <summary>
        /// SCPI command text for TC2FDD
        /// </summary>
        [ScpiName("TC2FDD"), GuiName("TC2 (FDD)")]
        TC2Fdd = 1,

        /// <summary>
        /// SCPI command text for TC3AFDD
        /// </summary>
        [ScpiName("TC3AFDD"), GuiName("TC3a (FDD)")]
        TC3AFdd = 2,

        /// <summary>
        /// SCPI command text for TC4AFDD
        /// </summary>
        [ScpiName("TC4AFDD"), GuiName("TC4a (FDD)")]
        TC4AFdd = 3,

        /// <summary>
        /// SCPI command text for TC4BFDD
        /// </summary>
        [ScpiName("TC4BFDD"), GuiName("TC4b (FDD)")]
        TC4BFdd = 4,

        /// <summary>
        /// SCPI command text for TC4CFDD
        /// </summary>
        [ScpiName("TC4CFDD"), GuiName("TC4c (FDD)")]
        TC4CFdd = 5,

        /// <summary>
        /// SCPI command text for TC4DFDD
        /// </summary>
        [ScpiName("TC4DFDD"), GuiName("TC4d (FDD)")]
        TC4DFdd = 6,

        /// <summary>
        /// SCPI command text for TC4EFDD
        /// </summary>
        [ScpiName("TC4EFDD"), GuiName("TC4e (FDD)")]
        TC4EFdd = 7,

        /// <summary>
        /// SCPI command text for LTEFdd
        /// </summary>
        [ScpiName("LTEFdd"), GuiName("LTE FDD")]
        LTEFdd = 8,

        /// <summary>
        /// SCPI command text for WCDMa
        /// </summary>
        [ScpiName("WCDMa"), GuiName("W-CDMA")]
        WCDMa = 9,

        /// <summary>
        /// SCPI command text for GSM
        /// </summary>
        [ScpiName("GSM"), GuiName("GSM/EDGE")]
        GSM = 10,

        /// <summary>
        /// SCPI command text for CDMA
        /// </summary>
        [ScpiName("CDMA"), GuiName("cdma2000")]
        Cdma2k = 11,

        /// <summary>
        /// SCPI command text for EVDO
        /// </summary>
        [ScpiName("EVDO"), GuiName("1xEV-DO")]
        Evdo = 12,

        /// <summary>
        /// SCPI command text for NONE
        /// </summary>
        [ScpiName("NONE"), GuiName("NONE")]
        NONE = 13,

        /// <summary>
        /// SCPI command text for TC4AFDDTC
        /// </summary>
        [ScpiName("TC4AFDDTC"), GuiName("TC4a (FDD)\nTwo Carriers")]
        TC4AFddTwoCarriers = 14,

        /// <summary>
        /// SCPI command text for TC4BFDDTC
        /// </summary>
        [ScpiName("TC4BFDDTC"), GuiName("TC4b (FDD)\nTwo Carriers")]
        TC4BFddTwoCarriers = 15,

        /// <summary>
        /// SCPI command text for TC4CFDDTC
        /// </summary>
        [ScpiName("TC4CFDDTC"), GuiName("TC4c (FDD)\nTwo Carriers")]
        TC4CFddTwoCarriers = 16,

        /// <summary>
        /// SCPI command text for NTC1AFDD
        /// </summary>
        [ScpiName("NTC1AFDD"), GuiName("NTC1a (FDD)")]
        NTC1AFdd = 17,

        /// <summary>
        /// SCPI command text for NTC2FDD
        /// </summary>
        [ScpiName("NTC2FDD"), GuiName("NTC2 (FDD)")]
        NTC2Fdd = 18,

        /// <summary>
        /// SCPI command text for NTC3AFDD
        /// </summary>
        [ScpiName("NTC3AFDD"), GuiName("NTC3a (FDD)")]
        NTC3AFdd = 19,

        /// <summary>
        /// SCPI command text for NTC4AFDD
        /// </summary>
        [ScpiName("NTC4AFDD"), GuiName("NTC4a (FDD)")]
        NTC4AFdd = 20,

        /// <summary>
        /// SCPI command text for NTC4BFDD
        /// </summary>
        [ScpiName("NTC4BFDD"), GuiName("NTC4b (FDD)")]
        NTC4BFdd = 21,

        /// <summary>
        /// SCPI command text for NTC4CFDD
        /// </summary>
        [ScpiName("NTC4CFDD"), GuiName("NTC4c (FDD)")]
        NTC4CFdd = 22,
    }
}
