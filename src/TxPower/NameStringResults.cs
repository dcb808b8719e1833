/*
 * Holds the string keys that name Tx Power results, so code that stores or reads a result can use
 * one shared spelling instead of a literal. Each constant's value is its own member name with the
 * prefix TXP_.
 */
namespace BriroDor.Measurements.TxPower
{
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringResults
    {
        public const string MeasMethod = "TXP_MeasMethod";
        public const string ThresholdLevel = "TXP_ThresholdLevel";
        public const string ThresholdType = "TXP_ThresholdType";
        public const string OutputPwr = "TXP_OutputPwr";
        public const string FullBurstWidth = "TXP_FullBurstWidth";
        public const string MeasuredBurstWidth = "TXP_MeasuredBurstWidth";
        public const string AboveThresholdPts = "TXP_AboveThresholdPts";
        public const string MeasuredBurstPts = "TXP_MeasuredBurstPts";
        public const string SingleTimeSlotPts = "TXP_SingleTimeSlotPts";
        /// <summary>
        /// Absolute and relative amplitude thresholds get separate keys, and each has a matching
        /// InputBuffer key below.
        /// </summary>
        public const string AbsAmpThreshold = "TXP_AbsAmpThreshold";
        public const string RelAmpThreshold = "TXP_RelAmpThreshold";
        public const string AbsAmpThresholdInputBuffer = "TXP_AbsAmpThresholdInputBuffer";
        public const string RelAmpThresholdInputBuffer = "TXP_RelAmpThresholdInputBuffer";
        public const string CurrentOutputPwr = "TXP_CurrentOutputPwr";
        public const string CurrentMaxPoint = "TXP_CurrentMaxPoint";
        public const string CurrentMinPoint = "TXP_CurrentMinPoint";
        public const string MaxPwrInLastAcqOrAutoAtten = "TXP_MaxPwrInLastAcqOrAutoAtten";
        public const string MeasureTimeSlots = "TXP_MeasureTimeSlots";
    }
}
