/*
 * Holds the string keys for the WlanPvT results and traces. NameStringResults names scalar results
 * such as burst timing, ramp edges and power levels, and NameStringTrace names trace parameters.
 * StateFactoryTrace assigns most NameStringTrace keys to its parameters, so editing one here
 * changes the Key that parameter carries. Every value here starts with PVT_.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.WlanPvT
{
    [DesignerCategory("")]
    public class NameStringResults
    {
        public const string DisplayStartPoint = "PVT_DisplayStartPoint";
        public const string CaptureTime = "PVT_CaptureTime";
        public const string MaxPwrInLastAcqOrAutoAtten = "PVT_MaxPwrInLastAcqOrAutoAtten";
        public const string NumOfSlotsInTrace = "PVT_NumOfSlotsInTrace";
        public const string CurrentMaxPwr = "PVT_CurrentMaxPwr";
        public const string CurrentMinPwr = "PVT_CurrentMinPwr";
        public const string CurrentRefPwr = "PVT_CurrentRefPwr";
        public const string InfoBw = "PVT_InfoBwResult";
        public const string MeanPower = "PVT_MeanPower";
        public const string OffPower = "PVT_OffPower";
        public const string MaxPower = "PVT_MaxPower";
        public const string MinPower = "PVT_MinPower";
        public const string BurstWidthTime = "PVT_BurstWidthTime";
        /// <summary>
        /// From here on, constant names and key texts differ, for example TriggerDiffTime maps to
        /// PVT_TriggerDiff and RampUpTime to PVT_RampUp, so refer to keys by constant rather than
        /// by building text from the name.
        /// </summary>
        public const string TriggerDiffTime = "PVT_TriggerDiff";
        public const string RampUpTime = "PVT_RampUp";
        public const string RampDownTime = "PVT_RampDown";
        public const string TriggerTime = "PVT_TriggerTime";
        public const string BurstStart = "PVT_BurstStart";
        public const string BurstStop = "PVT_BurstStop";
        public const string RampUpStart = "PVT_RampUpStart";
        public const string RampUpStop = "PVT_RampUpStop";
        public const string RampDownStart = "PVT_RampDownStart";
        public const string RampDownStop = "PVT_RampDownStop";
        public const string PowerOnStartLevel = "PVT_PowerOnStartLevel";
        public const string PowerOnStopLevel = "PVT_PowerOnStopLevel";
        public const string PowerDownStartLevel = "PVT_PowerDownStartLevel";
        public const string PowerDownStopLevel = "PVT_PowerDownStopLevel";
    }

    [DesignerCategory("")]
    public class NameStringTrace
    {
        /// <summary>
        /// Names the whole trace array; its entries 0 to 4 carry the envelope, max hold, min hold,
        /// ramp up and ramp down keys below.
        /// </summary>
        public const string TraceList = "PVT_TraceList";
        public const string RawIQData = "PVT_RawIQData";
        public const string RfEnvelopeTrace = "PVT_RfEnvelopeTrace";
        public const string EntireRfEnvelopeTrace = "PVT_EntireRfEnvelopeTrace";
        public const string MaxHoldTrace = "PVT_MaxHoldTrace";
        public const string MinHoldTrace = "PVT_MinHoldTrace";

        public const string UpperLimitMaskTrace = "PVT_UpperLimitMaskTrace";
        public const string LowerLimitMaskTrace = "PVT_LowerLimitMaskTrace";

        /// <summary>
        /// Names an integer parameter rather than a trace, although it sits among the trace keys.
        /// </summary>
        public const string RfEnvTraceLength = "PVT_RfEnvTraceLength";

        public const string EntireMagSqrAvg = "PVT_EntireMagSqrAvg";

        public const string SlotIndexTrace = "PVT_SlotIndexTrace";
        public const string SlotAvgPwrTrace = "PVT_SlotAvgPwrTrace";
        public const string SlotWidthTrace = "PVT_SlotWidthTrace";

        public const string RampUpTrace = "PVT_RampUpTrace";
        public const string RampDownTrace = "PVT_RampDownTrace";
    }
}
