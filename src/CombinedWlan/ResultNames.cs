/*
 * Holds the string keys under which combined WLAN results are stored and read back. Most of them
 * alias NameStrings constants so both sides share one spelling. DetectedPeakPowerLevelRFBurstRel
 * and ResultTraceArray are the only keys spelled out here.
 */
namespace BriroDor.Measurements.CombinedWlan
{
    /// <summary>
    /// Keys of the results that the result state factory stores and the results generator fills.
    /// </summary>
    public class ResultNames
    {
        public const string DetectedPeakPowerLevelRFBurstRel = "DetectedPeakPowerLevelRFBurstRel";
        public const string ResultTraceArray = "ResultTraceArray";
        public const string ResultTraceArrayFloat = NameStrings.ResultTraceArrayFloat;
        public const string PassFail = NameStrings.PassFail;
        public const string ActualSampleInterval = NameStrings.ActualSampleInterval;
        public const string SampleInterval = NameStrings.ActualIFBW;
        public const string ActualNumOfSamples = NameStrings.ActualNumOfSamples;
        public const string ActualAcqTime = NameStrings.ActualAcqTime;
        public const string NumOfOffset = NameStrings.NumOfOffset;
        public const string NumOfRealOffset = NameStrings.NumOfRealOffset;
    }
}
