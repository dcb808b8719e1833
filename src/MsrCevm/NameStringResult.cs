/*
 * Lists string keys for the result data of the multi-standard EVM measurement, grouped as general
 * containers, LTE items, WCDMA items and a shared entry. Each value is identical to its member
 * name.
 */
using BriroDor.Application.ResourceCatalog;

namespace BriroDor.Measurements.MsrCevm
{
    internal static class NameStringResult
    {
        /// <summary>
        /// These first three keys are not tied to any standard, unlike the grouped keys below them.
        /// </summary>
        public const string ScalarResults = "ScalarResults";
        public const string ResultIndexes = "ResultIndexes";
        public const string ErrorStatus = "ErrorStatus";

        // LTE
        public const string LteCommonA5 = "LteCommonA5";
        public const string LteFreqErr = "LteFreqErr";
        public const string LteTimeOffset = "LteTimeOffset";
        public const string FrequencyParameterA6 = "FrequencyParameterA6";
        public const string TimeParameterA6 = "TimeParameterA6"; 

        // WCDMA
        public const string WcdmaSlotRmsEvmArray = "WcdmaSlotRmsEvmArray";
        public const string WcdmaSlotFreqErrArray = "WcdmaSlotFreqErrArray";

        // Common
        public const string DoubleA6NoUnit = "DoubleA6NoUnit";

    }
}
