/*
 * Holds, for the partial EdgeEvmMeasurement class, a fixed list of parameter key names and a set
 * of private delegate types for reading and writing limits. The list contains, character for
 * character, the keys that EdgeEvmUtilities passes to SafeGet for the NSR QAM16, QAM32 and AQPSK
 * RMS EVM limits and for AqpskScpir. The delegates come in set/get pairs, one group per BTS or MS
 * device and Normal or Extreme condition. The NSR pairs take a GsmModSchemeType and the HSR pairs
 * a GsmHsrModSchemeType. Each setter takes the limit as a double and each getter returns one.
 */
using System;
using BriroDor.Application;
using BriroDor.Types;

//------------------------------------------------------------------
//
//project:
//    MeasCore
//
//module:
//    Edge Evm Control
//
//description:
//    supporting Control for the Edge Evm measurement
//
//-------------------------------------------------------------------

namespace BriroDor.Measurements.EdgeEvm
{
    /// <summary> control for measurement Edge Evm </summary>
    public partial class EdgeEvmMeasurement : MeasurementBase
    {
        /// <summary>
        /// Static and readonly, so every instance shares one array and the field cannot be pointed
        /// at another array, though its elements can still be overwritten. Each entry is a literal
        /// key in which spacing and case are part of the name: "Center Frequency" and "Electrical
        /// Atten Bypass" contain spaces while most keys do not. Limit keys are grouped by quantity
        /// (RMS EVM, peak EVM, 95 percent EVM, IQ offset, frequency error, phase error), then by
        /// BTS or MS and Normal or Extreme. Frequency error splits BTS further into plain, Micro
        /// and Pico. RMS EVM splits by NSR or HSR and by modulation.
        /// </summary>
        private static readonly string[] m_keysInParameterArray
        = new string[]{"RadioBand", "BTSType",
                "FreqHoppingOn", "Carrier",
                "PwrCtrlLvl", "PwrCtrlLvlStateAutorange",
                "BurstAlign", "CarrierBandpassFilter",
                "CarrierBandpassFilterAuto","RFSyncDelay",
                "BurstSearchThreshold","ModScheme", 
                "ModSchemeAuto","ModSchemeHsr", 
                "ModSchemeHsrAuto","HsrPulseShapeFilter",
                "NsrPulseShapeFilter","TanAqpskAlpha",
                "AqpskScpir","AqpskAutoDet",
                "Center Frequency","ARFCN",
                "TimeSlot","TimeSlotStateOn",
                "BurstType","TSC","TSCStateAutoDet",
                "TotalAtten","Electrical Atten Bypass",
                "Electrical Atten","Electrical Atten Auto",
                "Electrical Atten State","Mechanical Atten","Mechanical Atten Auto",
                "FrontEnd Gain", "FrontEnd Gain Mode", "IFGain",
                "IFGainAuto", "Internal Preamp", "Internal Preamp Band",
                "Internal Preamp Mode","PreampHighBandGainDb","PreampLowBandGainDb",
                "TriggerSource",
                "Video Trigger Delay","Video Trigger Delay State",
                "Video Trigger Level","Video Trigger Slope",
                "Line Trigger Delay","Line Trigger Delay State",
                "Line Trigger Level","Line Trigger Slope",
                "External1 Trigger Delay","External1 Trigger Delay State",
                "External1 Trigger Level","External1 Trigger Slope",
                "External2 Trigger Delay","External2 Trigger Delay State",
                "External2 Trigger Level","External2 Trigger Slope",
                "RFBurst Trigger Delay","RFBurst Trigger Delay State",
                "RFBurst Trigger Level Abs","RFBurst Trigger Level Rel",
                "RFBurst Trigger Level Type","RFBurst Trigger Slope",
                "Periodic Timer Offset","Periodic Timer Period",
                "Periodic Timer Sync Source","Periodic Timer Trigger Delay",
                "Periodic Timer Trigger Delay State",
                "Automatic Trigger Time", "Automatic Trigger Time State",
                "Trigger Holdoff","Trigger Holdoff State","Trigger Holdoff Type",
                "Burst Sync","DroopComp",
                "PolarModAlign",
                "TestCondition","LimistTest",
                "LimitEvmRmsBtsNormal",
                "LimitEvmRmsBtsExtreme",
                "LimitEvmRmsMsNormal",
                "LimitEvmRmsMsExtreme",
                "LimitEvmRmsBtsNormalNsrQam16",
                "LimitEvmRmsBtsNormalNsrQam32",
                "LimitEvmRmsBtsNormalNsrAqpsk",
                "LimitEvmRmsBtsNormalNsrAqpskScpirHigh",
                "LimitEvmRmsBtsExtremeNsrQam16",
                "LimitEvmRmsBtsExtremeNsrQam32",
                "LimitEvmRmsBtsExtremeNsrAqpsk",
                "LimitEvmRmsBtsExtremeNsrAqpskScpirHigh",
                "LimitEvmRmsMsNormalNsrQam16",
                "LimitEvmRmsMsNormalNsrQam32",
                "LimitEvmRmsMsExtremeNsrQam16",
                "LimitEvmRmsMsExtremeNsrQam32",
                "LimitEvmRmsBtsNormalHsrQpsk",
                "LimitEvmRmsBtsNormalHsrQam16",
                "LimitEvmRmsBtsNormalHsrQam32",
                "LimitEvmRmsBtsExtremeHsrQpsk",
                "LimitEvmRmsBtsExtremeHsrQam16",
                "LimitEvmRmsBtsExtremeHsrQam32",
                "LimitEvmRmsMsNormalHsrQpsk",
                "LimitEvmRmsMsNormalHsrQam16",
                "LimitEvmRmsMsNormalHsrQam32",
                "LimitEvmRmsMsExtremeHsrQpsk",
                "LimitEvmRmsMsExtremeHsrQam16",
                "LimitEvmRmsMsExtremeHsrQam32",
                "LimitEvmPeakBtsNormal",
                "LimitEvmPeakBtsExtreme",
                "LimitEvmPeakMsNormal",
                "LimitEvmPeakMsExtreme",
                "LimitEvm95percentBtsNormal",
                "LimitEvm95percentBtsExtreme",
                "LimitEvm95percentMsNormal",
                "LimitEvm95percentMsExtreme",
                "LimitIqOffsetBtsNormal",
                "LimitIqOffsetBtsExtreme",
                "LimitIqOffsetMsNormal",
                "LimitIqOffsetMsExtreme",                    
                "LimitFreqErrBtsNormal",
                "LimitFreqErrBtsMicroNormal",
                "LimitFreqErrBtsPicoNormal",
                "LimitFreqErrBtsExtreme",
                "LimitFreqErrBtsMicroExtreme",
                "LimitFreqErrBtsPicoExtreme",
                "LimitFreqErrMsNormal",
                "LimitFreqErrMsExtreme",
                "LimitPhaseErrPeakBtsNormalGmsk",
                "LimitPhaseErrPeakBtsExtremeGmsk",
                "LimitPhaseErrPeakMsNormalGmsk",
                "LimitPhaseErrPeakMsExtremeGmsk",
                "LimitPhaseErrRmsBtsNormalGmsk",
                "LimitPhaseErrRmsBtsExtremeGmsk",
                "LimitPhaseErrRmsMsNormalGmsk",
                "LimitPhaseErrRmsMsExtremeGmsk"
        };

        #region Delegate
        /// <summary>
        /// Set/get pair for the BTS Normal NSR RMS EVM limit, keyed by the NSR modulation scheme.
        /// EdgeEvmUtilities.SetBtsNormalNsrRmsEvmLimit and GetBtsNormalNsrRmsEvmLimit take an extra
        /// IDataDictionary, so binding them here needs a wrapper that supplies it. For example: (m,
        /// v) =&gt; EdgeEvmUtilities.SetBtsNormalNsrRmsEvmLimit(m, v, dic).
        /// </summary>
        private delegate void SetBtsNormalNsrRmsEvmLimitDelegate(GsmModSchemeType modScheme, double limit);
        private delegate double GetBtsNormalNsrRmsEvmLimitDelegate(GsmModSchemeType modScheme);
        /// <summary>
        /// Same signature as the EVM pair but for the RMS phase error limit. A matching method can
        /// be bound to either type, but an instance of one delegate type cannot be assigned to a
        /// variable of the other.
        /// </summary>
        private delegate void SetBtsNormalNsrRmsPhaseErrLimitDelegate(GsmModSchemeType modScheme, double limit);
        private delegate double GetBtsNormalNsrRmsPhaseErrLimitDelegate(GsmModSchemeType modScheme);
        /// <summary>
        /// Peak phase error pair for BTS Normal NSR, with the same shape as the two pairs above.
        /// </summary>
        private delegate void SetBtsNormalNsrPeakPhaseErrLimitDelegate(GsmModSchemeType modScheme, double limit);
        private delegate double GetBtsNormalNsrPeakPhaseErrLimitDelegate(GsmModSchemeType modScheme);

        /// <summary>
        /// HSR pairs take GsmHsrModSchemeType instead, so an NSR scheme value cannot be passed to
        /// them. Each of the four groups has only an RMS EVM pair for HSR.
        /// </summary>
        private delegate void SetBtsNormalHsrRmsEvmLimitDelegate(GsmHsrModSchemeType modScheme, double limit);
        private delegate double GetBtsNormalHsrRmsEvmLimitDelegate(GsmHsrModSchemeType modScheme);

        /// <summary>
        /// The BTS Extreme NSR block mirrors BTS Normal.
        /// EdgeEvmUtilities.SetBtsExtremeNsrRmsEvmLimit and GetBtsExtremeNsrRmsEvmLimit have
        /// matching leading parameters plus the dictionary.
        /// </summary>
        private delegate void SetBtsExtremeNsrRmsEvmLimitDelegate(GsmModSchemeType modScheme, double limit);
        private delegate double GetBtsExtremeNsrRmsEvmLimitDelegate(GsmModSchemeType modScheme);
        private delegate void SetBtsExtremeNsrRmsPhaseErrLimitDelegate(GsmModSchemeType modScheme, double limit);
        private delegate double GetBtsExtremeNsrRmsPhaseErrLimitDelegate(GsmModSchemeType modScheme);
        private delegate void SetBtsExtremeNsrPeakPhaseErrLimitDelegate(GsmModSchemeType modScheme, double limit);
        private delegate double GetBtsExtremeNsrPeakPhaseErrLimitDelegate(GsmModSchemeType modScheme);

        private delegate void SetBtsExtremeHsrRmsEvmLimitDelegate(GsmHsrModSchemeType modScheme, double limit);
        private delegate double GetBtsExtremeHsrRmsEvmLimitDelegate(GsmHsrModSchemeType modScheme);

        /// <summary>
        /// The MS Normal NSR block has the same three set/get pairs as the BTS blocks. For MS NSR
        /// RMS EVM, the key array lists only QAM16 and QAM32 limits and no AQPSK limit.
        /// </summary>
        private delegate void SetMsNormalNsrRmsEvmLimitDelegate(GsmModSchemeType modScheme, double limit);
        private delegate double GetMsNormalNsrRmsEvmLimitDelegate(GsmModSchemeType modScheme);
        private delegate void SetMsNormalNsrRmsPhaseErrLimitDelegate(GsmModSchemeType modScheme, double limit);
        private delegate double GetMsNormalNsrRmsPhaseErrLimitDelegate(GsmModSchemeType modScheme);
        private delegate void SetMsNormalNsrPeakPhaseErrLimitDelegate(GsmModSchemeType modScheme, double limit);
        private delegate double GetMsNormalNsrPeakPhaseErrLimitDelegate(GsmModSchemeType modScheme);

        private delegate void SetMsNormalHsrRmsEvmLimitDelegate(GsmHsrModSchemeType modScheme, double limit);
        private delegate double GetMsNormalHsrRmsEvmLimitDelegate(GsmHsrModSchemeType modScheme);

        /// <summary>
        /// MS Extreme NSR is the fourth and last repeat of the pattern, followed by its HSR RMS EVM
        /// pair.
        /// </summary>
        private delegate void SetMsExtremeNsrRmsEvmLimitDelegate(GsmModSchemeType modScheme, double limit);
        private delegate double GetMsExtremeNsrRmsEvmLimitDelegate(GsmModSchemeType modScheme);
        private delegate void SetMsExtremeNsrRmsPhaseErrLimitDelegate(GsmModSchemeType modScheme, double limit);
        private delegate double GetMsExtremeNsrRmsPhaseErrLimitDelegate(GsmModSchemeType modScheme);
        private delegate void SetMsExtremeNsrPeakPhaseErrLimitDelegate(GsmModSchemeType modScheme, double limit);
        private delegate double GetMsExtremeNsrPeakPhaseErrLimitDelegate(GsmModSchemeType modScheme);

        private delegate void SetMsExtremeHsrRmsEvmLimitDelegate(GsmHsrModSchemeType modScheme, double limit);
        private delegate double GetMsExtremeHsrRmsEvmLimitDelegate(GsmHsrModSchemeType modScheme);
        #endregion
    }
}
