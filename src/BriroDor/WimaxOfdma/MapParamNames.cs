/*
 * Holds the string names of the demodulation map parameters as public constants, one identifier
 * for each name. Every value starts with "DemodOfdmaMap_", and the per-direction entries add "DL_"
 * or "UL_" after that prefix.
 */
using Agilent.Vsa.Util;

namespace BriroDor.WimaxOfdma
{
    /// <summary>
    /// Because the members are const, their values are copied into calling code at compile time, so
    /// renaming a value here needs every assembly that uses it to be rebuilt.
    /// </summary>
    public class MapParamNames
    {
        /// <summary>
        /// The first five names belong to the map as a whole and have no DL_ or UL_ part.
        /// </summary>
        public const string MapFrameCount = "DemodOfdmaMap_Count";
        public const string MapName = "DemodOfdmaMap_Name";
        public const string MapNeedAutoDetect = "DemodOfdmaMap_AutoDetect";
        public const string MapSerialized = "DemodOfdmaMap_Serialized";
        public const string RefreshMap = "DemodOfdmaMap_RefreshMap";
        /// <summary>
        /// The two zone-count names are the only ones in the upper group that have a direction
        /// part.
        /// </summary>
        public const string MapDlZoneCount = "DemodOfdmaMap_DL_ZoneCount";
        public const string MapUlZoneCount = "DemodOfdmaMap_UL_ZoneCount";

        /// <summary>
        /// The downlink group has five names with no uplink twin: IdCellCouple, UseAllSc,
        /// DedicatedPilot, StcType and StcMatrix.
        /// </summary>
        public const string MapDlBurstCount = "DemodOfdmaMap_DL_BurstCount";
        public const string MapDlZoneActive = "DemodOfdmaMap_DL_ZoneActive";
        public const string MapDlAmcType = "DemodOfdmaMap_DL_AmcType";
        public const string MapDlIdCell = "DemodOfdmaMap_DL_IDCell";
        public const string MapDlIdCellCouple = "DemodOfdmaMap_DL_IDCellCouple";
        /// <summary>
        /// The identifier says ZoneLen but the value ends in "DL_Len". Search by the value when
        /// looking for where this name is stored.
        /// </summary>
        public const string MapDlZoneLen = "DemodOfdmaMap_DL_Len";
        public const string MapDlLocked = "DemodOfdmaMap_DL_Locked";
        public const string MapDlZoneName = "DemodOfdmaMap_DL_ZoneName";
        public const string MapDlPrbsId = "DemodOfdmaMap_DL_PrbsID";
        /// <summary>
        /// Two different names are easy to mix up here: this value ends in "SymOffset", while
        /// MapDlSymbolOffset further down ends in "SymbolOffset".
        /// </summary>
        public const string MapDlZoneSymbolOffset = "DemodOfdmaMap_DL_SymOffset";
        public const string MapDlUseAllSc = "DemodOfdmaMap_DL_UseAllSC";
        public const string MapDlWrapType = "DemodOfdmaMap_DL_WrapType";
        public const string MapDlZoneType = "DemodOfdmaMap_DL_ZoneType";
        /// <summary>
        /// The value "DL_DedicPilots" is spelled differently from the identifier.
        /// </summary>
        public const string MapDlDedicatedPilot = "DemodOfdmaMap_DL_DedicPilots";
        public const string MapDlStcType = "DemodOfdmaMap_DL_StcType";
        public const string MapDlStcMatrix = "DemodOfdmaMap_DL_StcMatrix";
        public const string MapDlBurstActive = "DemodOfdmaMap_DL_BurstActive";
        public const string MapDlAllocType = "DemodOfdmaMap_DL_AllocType";
        public const string MapDlBoost = "DemodOfdmaMap_DL_Boost";
        public const string MapDlBurstType = "DemodOfdmaMap_DL_BurstType";
        public const string MapDlColorIndex = "DemodOfdmaMap_DL_ColorIndex";
        public const string MapDlModType = "DemodOfdmaMap_DL_ModType";
        public const string MapDlModTypeWithRate = "DemodOfdmaMap_DL_ModTypeWithRate";
        public const string MapDlBurstName = "DemodOfdmaMap_DL_BurstName";
        public const string MapDlSubchannelOffset = "DemodOfdmaMap_DL_SubchannelOffset";
        public const string MapDlSubchannelInterval = "DemodOfdmaMap_DL_SubchannelInterval";
        public const string MapDlSymbolOffset = "DemodOfdmaMap_DL_SymbolOffset";
        public const string MapDlSymbolInterval = "DemodOfdmaMap_DL_SymbolInterval";

        // Uplink subframes
        public const string MapUlBurstCount = "DemodOfdmaMap_UL_BurstCount";
        /// <summary>
        /// The uplink group follows the downlink order. It has four names with no downlink twin:
        /// Gap, UseSubchRotate, StcMode and PilotPattern.
        /// </summary>
        public const string MapUlZoneActive = "DemodOfdmaMap_UL_ZoneActive";
        public const string MapUlAmcType = "DemodOfdmaMap_UL_AmcType";
        public const string MapUlGap = "DemodOfdmaMap_UL_Gap";
        public const string MapUlIdCell = "DemodOfdmaMap_UL_IDCell";
        /// <summary>
        /// As in the downlink group, the value ends in "UL_Len" and not in ZoneLen.
        /// </summary>
        public const string MapUlZoneLen = "DemodOfdmaMap_UL_Len";
        public const string MapUlLocked = "DemodOfdmaMap_UL_Locked";
        public const string MapUlZoneName = "DemodOfdmaMap_UL_ZoneName";
        public const string MapUlPrbsId = "DemodOfdmaMap_UL_PrbsID";
        public const string MapUlZoneSymbolOffset = "DemodOfdmaMap_UL_SymOffset";
        public const string MapUlWrapType = "DemodOfdmaMap_UL_WrapType";
        public const string MapUlZoneType = "DemodOfdmaMap_UL_ZoneType";
        public const string MapUlUseSubchRotate = "DemodOfdmaMap_UL_UseSubchRotate";
        public const string MapUlBurstActive = "DemodOfdmaMap_UL_BurstActive";
        public const string MapUlAllocType = "DemodOfdmaMap_UL_AllocType";
        public const string MapUlBoost = "DemodOfdmaMap_UL_Boost";
        public const string MapUlBurstType = "DemodOfdmaMap_UL_BurstType";
        public const string MapUlColorIndex = "DemodOfdmaMap_UL_ColorIndex";
        public const string MapUlModType = "DemodOfdmaMap_UL_ModType";
        public const string MapUlModTypeWithRate = "DemodOfdmaMap_UL_ModTypeWithRate";
        public const string MapUlBurstName = "DemodOfdmaMap_UL_BurstName";
        public const string MapUlSubchannelOffset = "DemodOfdmaMap_UL_SubchannelOffset";
        public const string MapUlSubchannelInterval = "DemodOfdmaMap_UL_SubchannelInterval";
        public const string MapUlSymbolOffset = "DemodOfdmaMap_UL_SymbolOffset";
        public const string MapUlSymbolInterval = "DemodOfdmaMap_UL_SymbolInterval";
        public const string MapUlStcMode = "DemodOfdmaMap_UL_StcMode";
        /// <summary>
        /// Adding a name to one direction does not add its twin to the other direction, so check
        /// both groups.
        /// </summary>
        public const string MapUlPilotPattern = "DemodOfdmaMap_UL_PilotPattern";
    }
}
