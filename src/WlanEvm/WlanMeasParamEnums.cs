using System;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.WlanEvm;

namespace BriroDor.Measurements.WlanEvm
{
    #region Enums for the iWlanMeasParam Class
    // 802.11ac
    /// <summary>
    /// For 11ac,  Sets the User Selection,
    /// </summary>
    public enum AcUserSel
    {
        /// <summary>
        /// 11ac/ax SU mode
        /// </summary>
        [ScpiName("SU")]
        [GuiName("Single User")]
        SU = 0,
        /// <summary>
        /// 11ac MU mode
        /// </summary>
        [ScpiName("MU")]
        [GuiName("Multi User")]
        MU,
        /// <summary>
        /// 11ax SIG field mode for phase noise compensation with SIGB
        /// </summary>
        [ScpiName("SIG")]
        [GuiName("SIG Field")]
        SIG,
    }

    // For Extended Demod
    /// <summary>
    /// Freq sync setting
    /// </summary>
    public enum AcFreqSync
    {
           /// <summary>Corresponds to measurement's "Preamble"</summary>
        [ScpiName("PREamble")]
        [GuiName("Preamble")]
        Preamble = 0,
           /// <summary>Corresponds to measurement's "Preamble & Pilot"</summary>
        [ScpiName("PPILot")]
        [GuiName("Preamble & Pilot")]
        PPILot,
           /// <summary>Corresponds to measurement's "Preamble, Pilot & Data"</summary>
        [ScpiName("PPData")]
        [GuiName("Preamble, Pilot & Data")]
        PPData,
    }
    /// <summary>
    /// MIMO usage type
    /// </summary>
    public enum AcMIMOUsageType
    {
        /// <summary>Corresponds to measurement's "EVM"</summary>
        [ScpiName("EVM")]
        EVM = 0,
        /// <summary>Corresponds to measurement's "TXBFcal"</summary>
        [ScpiName("TXBFcal")]
        TXBFCal = 2,
    }
    /// <summary>
    /// What Metric to use for returning Avg Symbols
    /// </summary>
    public enum AverageType
    {
            /// <summary>Max of Streams</summary>
        [ScpiName("MAXimum")]
        Maximum = 0,
            /// <summary>Average of Streams</summary>
        [ScpiName("MEAN")]
        Mean,
    }
    /// <summary>
    /// Burst Info type
    /// </summary>
    public enum BurstInfoType
    {
        /// <summary>
        /// Members take implicit values in declaration order, so L-STF is 0 and each later entry is
        /// one higher. Inserting or reordering shifts every value after it.
        /// </summary>
        [GuiName("L-STF")]
        BurstInfoTypeLSTF,
        [GuiName("L-LTF")]
        BurstInfoTypeLLTF,
        [GuiName("L-SIG")]
        BurstInfoTypeLSIG,
        [GuiName("L-Data")]
        BurstInfoTypeLData,
        [GuiName("HT-STF")]
        BurstInfoTypeHTSTF,
        [GuiName("HT-LTF")]
        BurstInfoTypeHTLTF,
        [GuiName("HT-SIG")]
        BurstInfoTypeHTSIG,
        [GuiName("HT-Data")]
        BurstInfoTypeHTData,
        /// <summary>
        /// Unknown (8) and Total (9) sit between the HT and VHT entries, so VHT-STF is 10, not 8.
        /// New field types belong at the end to keep existing values.
        /// </summary>
        [GuiName("Unknown")]
        BurstInfoTypeUnk,
        [GuiName("Total")]
        BurstInfoTypeAll,
        [GuiName("VHT-STF")]
        BurstInfoTypeVHTSTF,
        [GuiName("VHT-LTF")]
        BurstInfoTypeVHTLTF,
        [GuiName("VHT-SIGA1")]
        BurstInfoTypeVHTSIGA1,
        [GuiName("VHT-SIGA2")]
        BurstInfoTypeVHTSIGA2,
        [GuiName("VHT-SIGB")]
        BurstInfoTypeVHTSIGB,
        [GuiName("VHT-Data")]
        BurstInfoTypeVHTData,
        /// <summary>
        /// R-LSIG and the HE entries start at 16, after VHT-Data at 15.
        /// </summary>
        [GuiName("R-LSIG")]
        BurstInfoTypeRLSIG,
        [GuiName("HE-SIGA1")]
        BurstInfoTypeHESIGA1,
        [GuiName("HE-R-SIGA1")]
        BurstInfoTypeRHESIGA1,
        [GuiName("HE-SIGA2")]
        BurstInfoTypeHESIGA2,
        [GuiName("HE-R-SIGA2")]
        BurstInfoTypeRHESIGA2,
        [GuiName("HE-SIGB")]
        BurstInfoTypeHESIGB,
        [GuiName("HE-STF")]
        BurstInfoTypeHESTF,
        [GuiName("HE-LTF")]
        BurstInfoTypeHELTF,
        [GuiName("HE-Data")]
        BurstInfoTypeHEData
    };
    /// <summary>
    /// Burst Info Required option to allow setting of non
    /// contiguous streams, but still have all options
    /// </summary>
    public enum BurstInfoSel
    {
        /// <summary>
        /// Implicit values run 0 to 3 in this order. No ScpiName or GuiName is attached, so the
        /// member order is the only mapping.
        /// </summary>
        Auto,       // All bursts detected to perform decode w/r/t Stream 0 LSIG info or HT SIG info
        Man,        // No decoding of bursts.   We rely on manual burst info to perform decode
        Decode,		// for 802.11n test calls, Find bursts in first 500 sym of Cap to perform Mixed burst decode
        AutoOne,   // Max one burst per STS, also used for SA Calls with unused info
    };
    /// <summary>
    /// 802.11af Burst Info type
    /// </summary>
    public enum BurstInfoType11af
    {
        /// <summary>
        /// The first ten members match BurstInfoType in name and value (0 to 9), so a value can be
        /// read against either enum for those entries.
        /// </summary>
        [GuiName("L-STF")]
        BurstInfoTypeLSTF,
        [GuiName("L-LTF")]
        BurstInfoTypeLLTF,
        [GuiName("L-SIG")]
        BurstInfoTypeLSIG,
        [GuiName("L-Data")]
        BurstInfoTypeLData,
        [GuiName("HT-STF")]
        BurstInfoTypeHTSTF,
        [GuiName("HT-LTF")]
        BurstInfoTypeHTLTF,
        [GuiName("HT-SIG")]
        BurstInfoTypeHTSIG,
        [GuiName("HT-Data")]
        BurstInfoTypeHTData,
        [GuiName("Unknown")]
        BurstInfoTypeUnk,
        [GuiName("Total")]
        BurstInfoTypeAll,
        /// <summary>
        /// Member names keep the VHT form while the on-screen labels read TVHT. Values 10 to 15
        /// match the VHT entries of BurstInfoType.
        /// </summary>
        [GuiName("TVHT-STF")]
        BurstInfoTypeVHTSTF,
        [GuiName("TVHT-LTF")]
        BurstInfoTypeVHTLTF,
        [GuiName("TVHT-SIGA1")]
        BurstInfoTypeVHTSIGA1,
        [GuiName("TVHT-SIGA2")]
        BurstInfoTypeVHTSIGA2,
        [GuiName("TVHT-SIGB")]
        BurstInfoTypeVHTSIGB,
        [GuiName("TVHT-Data")]
        BurstInfoTypeVHTData,
        /// <summary>
        /// HT-GF-STF takes value 16, the slot that BurstInfoType uses for R-LSIG, so values from 16
        /// up differ between the two enums.
        /// </summary>
        [GuiName("HT-GF-STF")]
        BurstInfoTypeGTSTF
    };
    //MERD - Begin MERD_802.11ah Addition
    /// <summary>
    /// 802.11ah Burst Info type
    /// </summary>
    public enum BurstInfoType11ah
    {
        /// <summary>
        /// This enum shares no field layout with the other burst info enums. STF is 0 and the
        /// values run through Total at 11 in declaration order.
        /// </summary>
        [GuiName("STF")]
        BurstInfoTypeSTF,
        [GuiName("LTF1")]
        BurstInfoTypeLTF1,
        [GuiName("SIG")]
        BurstInfoTypeSIG,
        [GuiName("LTFn")]
        BurstInfoTypeLTFn,
        [GuiName("SIGA1")]
        BurstInfoTypeSIGA1,
        [GuiName("SIGA2")]
        BurstInfoTypeSIGA2,
        [GuiName("DSTF")]
        BurstInfoTypeDSTF,
        [GuiName("DLTF")]
        BurstInfoTypeDLTF,
        [GuiName("SIGB")]
        BurstInfoTypeSIGB,
        [GuiName("Data")]
        BurstInfoTypeData,
        /// <summary>
        /// Unknown (10) and Total (11) come last here, unlike BurstInfoType, where they sit in the
        /// middle.
        /// </summary>
        [GuiName("Unknown")]
        BurstInfoTypeUnk,
        [GuiName("Total")]
        BurstInfoTypeAll
    };
    /// <summary>
    /// Common Channel Bandwidth (of this burst). Converts to MERD LtPhy CommonChannelBandwidth
    /// </summary>
    public enum CbwType
    {
        /// <summary>
        /// Cbw type is 20 MHz.   Substates/Subcarriers are highest
        /// </summary>
        [GuiName("20MHz")]
        Cbw20MHz,
        /// <summary>
        /// Cbw type is 40 MHz.   Subcarriers= 2x LTF, Subblocks= 4x L-STF
        /// </summary>
        [GuiName("40MHz")]
        Cbw40MHz,
        /// <summary>
        /// Cbw type is unknown.  
        /// </summary>
        [GuiName("Unknown")]
        Unknown,
    };
    /// <summary>
    /// Description Types
    /// </summary>
    public enum DescrType
    {
        /// <summary>corresponds to 'WlanEvm...NONE'</summary>
        [GuiName("None")]
        [ScpiName("NONE")]
        OFF = 0,
        /// <summary>corresponds to measurement's "Preamble Only"</summary>
        [GuiName("Preamble Only")]
        [ScpiName("PONLy")]
        PRE,
        /// <summary>corresponds tmeasurement's "Preamble&Header"</summary>
        [GuiName("Preamble&Header")]
        [ScpiName("PHONly")]
        PRE_HDR,
        /// <summary>corresponds to measurement's "All"</summary>
        [GuiName("All")]
        [ScpiName("ALL")]
        ON,
    }

    /// <summary>
    /// Type of training for channel equalization
    /// </summary>
    public enum EqTraininType
    {
        /// <summary>corresponds to measurement's "Ch Est Seq Only"</summary>
        [ScpiName("SEQuence")]
        [GuiName("Ch Est Seq Only")]
        CHAN_EST = 0,

        /// <summary>corresponds to measurement's "Ch Est Seq & Data"</summary>
        [ScpiName("SDATa")]
        [GuiName("Ch Est Seq & Data")]
        CHAN_DATA_EST,
    }
    /// <summary>
    /// Evm Views
    /// </summary>
    public enum EvmVsSymbolViewType
    {
         /// <summary>Corresponds to measuremet's "Selected Stream" (legacy and one stream in extended mode ), ... instances index the stream traces</summary>
         Stream=0,
         ///<summary>Corresponds to measurement "Selected Channel",... instances index the subcarrier traces</summary>
         Channel=1,
        Symbol,
    }
    /// <summary>
    /// Forward error correction code type
    /// </summary>
    public enum FECCode
    {
        /// <summary>
        /// Implicit values are BCC 0, LDPC 1 and Unknown 2.
        /// </summary>
        [GuiName("BCC")]
        BCC,
        [GuiName("LDPC")]
        LDPC,
        [GuiName("Unknown")]
        Unknown
    };
    /// <summary>
    /// HT-SIG Header Status
    /// </summary>
    public enum HdrState11nHTSig  //HT_SIG
    {
        /// <summary>
        /// None and Unknown take implicit values 0 and 1, which stay in line with the explicit 2 to
        /// 5 that follow. An entry placed before them would collide with those values.
        /// </summary>
        [GuiName("None")]
        HdrStatNone,    // The Header has not yet been decoded
        [GuiName("Unknown")]
        HdrStatUnk,    // The Header could not be decoded
        /// <summary>
        /// NotFound and ErrBits carry no GuiName, unlike the other states.
        /// </summary>
        HdrStatNotFound = 2,    // Non-HT Header was found in burst
        HdrStatErrBits = 3, // HT Header was found but there are erroneous bits
        /// <summary>
        /// The member name says CRC, and here the label also reads CRC. The L-SIG enum uses the
        /// same member names with parity labels.
        /// </summary>
        [GuiName("CRCFail")]
        HdrStatErrCRC = 4, // HT Header decoded but with CRC error
        [GuiName("CRCPassed")]
        HdrStatOK = 5,   // HT Header decoded, CRC passed
    }

    /// <summary>
    /// L-SIG Header Status
    /// </summary>
    public enum HdrState11nLSig     //  L-SIG
    {

        /// <summary>
        /// The values mirror HdrState11nHTSig one for one (0 to 5), so the two status enums can be
        /// compared by number.
        /// </summary>
        [GuiName("None")]
        HdrStatNone,    // Have not yet tried to determine header status
        [GuiName("Unknown")]
        HdrStatUnk,    // Tried but still don't know header status
        HdrStatNotFound = 2,   // Tried but could not determine a MCS value from the header
        HdrStatErrBits = 3,    // We tried but didn't know about all the bits in header
        /// <summary>
        /// HdrStatErrCRC keeps the CRC name used by the HT-SIG status, while the label reports a
        /// parity failure.
        /// </summary>
        [GuiName("ParityWrong")]
        HdrStatErrCRC = 4,    // Tried, found a MCS value, but parity failed
        [GuiName("ParityOk")]
        HdrStatOK = 5,    // Tried, found a MCS value that works, and parity passed
    }
 
    /// <summary>
    /// IF gain state
    /// </summary>
    public enum IfGainState
    {
        /// <summary>corresponds to 'WlanEvm...OTHer'</summary>
        [ScpiName("OTHer")]
        [GuiName("Other")]
        [BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.Omitted, "Other")]
        Other = 0,
        /// <summary>corresponds to 'WlanEvm...HIGH'</summary>
        [ScpiName("HIGH")]
        [GuiName("High Gain")]
        [BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.Omitted, "HighGain")]
        High,
        /// <summary>corresponds to 'WlanEvm...LOW'</summary>
        [ScpiName("LOW")]
        [GuiName("Low Gain")]
        [BriroDor.Types.EnumGuiName(BriroDor.Types.UIUsage.Omitted, "LowGain")]
        Low,
        Auto,
    }
    /// <summary>
    /// EVM limit mode
    /// </summary>
    public enum LimitMode
    {
        /// <summary> Default per IEEE standards </summary>
        SU_ExtendedSU_MU = 0,
        /// <summary> for 802.11ac, Trigger construct in code against standards.  Can extend by "short" construct per <10-18-13_IEEE_Limits.xlsx> </summary>
        TriggerBased = 1,
        /// <summary> for 802.11ac, Trigger construct in code against standards.  Additional construct to address MCS7 for 4-10 streams </summary>
        TriggerBased_MCS7 = 2,
    }
    #endregion
}
