// Stand-in for the host platform's services: NameStringBP (Agilent.TMFramework.DataAnalysis.Datasets),
// the names under which the analysis engine's summary parameters and values are kept.
namespace Agilent.TMFramework.DataAnalysis.Datasets
{
    /// <summary>
    /// Each constant's value equals its own identifier, so lookups by these keys use exactly that
    /// text.
    /// </summary>
    public class NameStringBP
    {
        public static class SummaryParam
        {
            public const string lteCarrierFreqCenter = "lteCarrierFreqCenter";
            public const string lteCarrierFreqOffset = "lteCarrierFreqOffset";
            public const string lteMeasIntInSlots = "lteMeasIntInSlots";
            public const string lteMeasOffsetInSlots = "lteMeasOffsetInSlots";
            public const string lteMeasOffsetInSymbols = "lteMeasOffsetInSymbols";
            public const string lteNonAllocatedCarrier = "lteNonAllocatedCarrier";
        }
        public static class SummaryValue
        {
            public const string InBandEmissionMarginForCA = "InBandEmissionMarginForCA";
            public const string InBandEmissionPassFailForCA = "InBandEmissionPassFailForCA";
            public const string InBandEmissionRBForCA = "InBandEmissionRBForCA";
            public const string InBandEmissionSlotForCA = "InBandEmissionSlotForCA";
            public const string fofdmPreDemodStart = "fofdmPreDemodStart";
            public const string lteAnalysisStartSlotIdx = "lteAnalysisStartSlotIdx";
            public const string lteInbandEmissionsForCAFreqPerRBV = "lteInbandEmissionsForCAFreqPerRBV";
            public const string ltePowerInTimeDomain = "ltePowerInTimeDomain";
        }
    }
}
