/*
 * Holds the dictionary keys for the timing data-acquisition parameters and results as constants.
 * The first three match the keys that the ResultLength, SymbolRate and PointsPerSymbol dependency
 * infos read.
 */
namespace BriroDor.Measurements.EtcTiming.StateFactories
{
    public class NameStringsDataAcq
    {

        /// <summary>
        /// Changing a value here without also changing the literal in the matching dependency info
        /// points the two at different parameters.
        /// </summary>
        public const string ResultLength = "TIM_ResultLength";
        public const string SymbolRate = "TIM_SymbolRate";
        public const string PointsPerSymbol = "TIM_PointsPerSymbol";

        public const string TimeRatio = "TIM_TimeRatio";
        public const string AmplitudeRatio = "TIM_AmplitudeRatio";
        public const string AmplitudeRatioDB = "TIM_AmplitudeRatioDB";
        public const string ModulationIndexInner = "TIM_ModulationIndexInner";
        public const string ModulationIndexOuter = "TIM_ModulationIndexOuter";
        public const string OnOffRatioInnerDB = "TIM_OnOffRatioInnerDB";
        public const string OnOffRatioOuterDB = "TIM_OnOffRatioOuterDB";
        public const string Threshold = "TIM_Threshold";
        public const string PeakPower_dBm = "TIM_PeakPower_dBm";

    }
}
