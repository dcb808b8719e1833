/*
 * The fields are static readonly rather than const, so code built against this class reads each
 * string at run time instead of copying it in.
 */
namespace BriroDor.Measurements.CombinedWcdma
{
    /// <summary>
    /// Named constants for retrieving parameters out of the data dictionary.
    /// </summary>
    public class NameStrings
    {
        /// <summary>
        /// Key of the IF bandwidth frequency parameter that CwcdInfoBwDepInfo sets to 25000000 or
        /// 6000000.
        /// </summary>
        public static readonly string IfBw = "RhoIfBw";
        public static readonly string TraceArray = "RhoWcdmaTraceArray";
        public static readonly string TraceSymbolWidth = "RhoWcdmaTraceSymbolWidth";
        public static readonly string SresFirstSlotNumber = "SresFirstSlotNumber";
        public static readonly string GateSourceDepInfo = "GateSourceDepInfo";
        public static readonly string GateRecoveryTimeDepInfo = "GateRecoveryTimeDepInfo";
        public static readonly string TimingEstimationDepInfo = "TimingEstimationDepInfo";
        public static readonly string MultiChannelEstimatorDepInfo = "MultiChannelEstimatorDepInfo";
        public static readonly string EvmqResultIqOffsetDepInfo = "EvmqResultIqOffsetDepInfo";
        public static readonly string EvmqChipRateDepInfo = "EvmqChipRateDepInfo";
    }
}
