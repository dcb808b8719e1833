/*
 * Holds string constants that name dependency-info entries for NB-IoT settings, one per setting,
 * so other code can refer to an entry by constant instead of by literal. Every value spells out
 * exactly its own identifier, so the name and its text can stand in for each other in a lookup.
 * Because these are const fields, C# copies each value into any assembly that uses it at compile
 * time, so a changed value reaches those callers only after they are rebuilt.
 */
namespace BriroDor.Measurements
{
    static public class NBIoTNamesDepInfo
    {
        /// <summary>
        /// Of the Array-suffixed entries, all but NChanTypePerSubframeArrayDepInfo have an
        /// Auto-prefixed counterpart for the same quantity, for example NAutoUlRUTonesTypeDepInfo
        /// with NUlRUTonesTypeArrayDepInfo.
        /// </summary>
        public const string NAnalysisBoundaryDepInfo = "NAnalysisBoundaryDepInfo";
        public const string NAutoPuschSubCarrierIndFieldDepInfo = "NAutoPuschSubCarrierIndFieldDepInfo";
        public const string NAutoUlRUTonesTypeDepInfo = "NAutoUlRUTonesTypeDepInfo";
        public const string NAutoUlSubCarrierSpacingDepInfo = "NAutoUlSubCarrierSpacingDepInfo";
        public const string NAutoPuschSubCarrierOffsetDepInfo = "NAutoPuschSubCarrierOffsetDepInfo";
        public const string NPuschSubCarrierIndFieldArrayDepInfo = "NPuschSubCarrierIndFieldArrayDepInfo";
        public const string NUlRUTonesTypeArrayDepInfo = "NUlRUTonesTypeArrayDepInfo";
        public const string NUlSubCarrierSpacingArrayDepInfo = "NUlSubCarrierSpacingArrayDepInfo";
        public const string NPuschSubCarrierOffsetArrayDepInfo = "NPuschSubCarrierOffsetArrayDepInfo";
        public const string NChanTypePerSubframeArrayDepInfo = "NChanTypePerSubframeArrayDepInfo";
        public const string NPuschBaseSeqStateArrayDepInfo = "NPuschBaseSeqStateArrayDepInfo";
        public const string NPuschBaseSeqIndexArrayDepInfo = "NPuschBaseSeqIndexArrayDepInfo";
        public const string NUlUserCellIdArrayDepInfo = "NUlUserCellIdArrayDepInfo";
        public const string NAutoPuschBaseSeqStateDepInfo = "NAutoPuschBaseSeqStateDepInfo";
        public const string NAutoPuschBaseSeqIndexDepInfo = "NAutoPuschBaseSeqIndexDepInfo";
        public const string NAutoUlCellIdDepInfo = "NAutoUlCellIdDepInfo";
        public const string NAutoPuschFormatDepInfo = "NAutoPuschFormatDepInfo";
        public const string NAutoPuschT1ModTypeDepInfo = "NAutoPuschT1ModTypeDepInfo";
        public const string NPuschFormatArrayDepInfo = "NPuschFormatArrayDepInfo";
        public const string NPuschT1ModTypeArrayDepInfo = "NPuschT1ModTypeArrayDepInfo";
        public const string NAutoPuschRUCountDepInfo = "NAutoPuschRUCountDepInfo";
        public const string NPuschRUCountArrayDepInfo = "NPuschRUCountArrayDepInfo";
        /// <summary>
        /// The entries from here are mostly single, but NPuschActiveArrayDepInfo and
        /// NAutoPuschActiveDepInfo form one more Array and Auto pair.
        /// NCarrierFreqOffsetAutoCalcDepInfo contains Auto, but not as a prefix, and has no Array
        /// partner.
        /// </summary>
        public const string NReferenceCCDepInfo = "NReferenceCCDepInfo";
        public const string NEutraCrsPortsDepInfo = "NEutraCrsPortsDepInfo";
        public const string NRBOffsetInCCDepInfo = "NRBOffsetInCCDepInfo";
        public const string NCarrierFreqOffsetAutoCalcDepInfo = "NCarrierFreqOffsetAutoCalcDepInfo";
        public const string NPuschActiveArrayDepInfo = "NPuschActiveArrayDepInfo";
        public const string NAutoPuschActiveDepInfo = "NAutoPuschActiveDepInfo";
        public const string NPrachActiveDepInfo = "NPrachActiveDepInfo";
        public const string NUlSyncTypeDepInfo = "NUlSyncTypeDepInfo";
        public const string NPRACHNumSubcarriersDepInfo = "NPRACHNumSubcarriersDepInfo";
        public const string NPRACHSubcarrierOffsetDepInfo = "NPRACHSubcarrierOffsetDepInfo";
    }
}
