namespace BriroDor.WimaxOfdma
{
    /// <summary>
    /// Parameter names for the manually configured OFDMA map.
    /// </summary>
    public class ManualMapParamNames
    {
        /// <summary>
        /// Map Frame Count
        /// </summary>
        public const string MapFrameCount        = "ManualDemodOfdmaMap_Count";
        /// <summary>
        /// Map Name
        /// </summary>
        public const string MapName              = "ManualDemodOfdmaMap_Name";
        /// <summary>
        /// Map Need Detect
        /// </summary>
        public const string MapNeedAutoDetect    = "ManualDemodOfdmaMap_AutoDetect";

        /// <summary>
        /// MapDlZoneCount
        /// </summary>
        public const string MapDlZoneCount           = "ManualDemodOfdmaMap_DL_ZoneCount";
        /// <summary>
        /// MapUlZoneCount
        /// </summary>
        public const string MapUlZoneCount           = "ManualDemodOfdmaMap_UL_ZoneCount";
        /// <summary>
        /// MapDlBurstCount
        /// </summary>
        public const string MapDlBurstCount          = "ManualDemodOfdmaMap_DL_BurstCount";
        /// <summary>
        /// MapDlZoneActive
        /// </summary>
        public const string MapDlZoneActive          = "ManualDemodOfdmaMap_DL_ZoneActive";
        /// <summary>
        /// MapDlAmcType	
        /// </summary>
        public const string MapDlAmcType            = "ManualDemodOfdmaMap_DL_AmcType";
        /// <summary>
        /// MapDlIdCell	
        /// </summary>
        public const string MapDlIdCell             = "ManualDemodOfdmaMap_DL_IDCell";
        /// <summary>
        /// MapDlIdCellCouple
        /// </summary>
        public const string MapDlIdCellCouple       = "ManualDemodOfdmaMap_DL_IDCellCouple";
        /// <summary>
        /// MapDlZoneLen	
        /// </summary>
        public const string MapDlZoneLen            = "ManualDemodOfdmaMap_DL_Len";
        /// <summary>
        /// MapDlLocked	
        /// </summary>
        public const string MapDlLocked             = "ManualDemodOfdmaMap_DL_Locked";
        /// <summary>
        /// MapDlZoneName	
        /// </summary>
        public const string MapDlZoneName           = "ManualDemodOfdmaMap_DL_ZoneName";
        /// <summary>
        /// MapDlPrbsId
        /// </summary>
        public const string MapDlPrbsId             = "ManualDemodOfdmaMap_DL_PrbsID";
        /// <summary>
        /// MapDlZoneSymbolOffset
        /// </summary>
        public const string MapDlZoneSymbolOffset   = "ManualDemodOfdmaMap_DL_SymOffset";
        /// <summary>
        /// MapDlUseAllSc
        /// </summary>
        public const string MapDlUseAllSc           = "ManualDemodOfdmaMap_DL_UseAllSC";
        /// <summary>
        /// MapDlWrapType
        /// </summary>
        public const string MapDlWrapType           = "ManualDemodOfdmaMap_DL_WrapType";
        /// <summary>
        /// MapDlZoneType
        /// </summary>
        public const string MapDlZoneType           = "ManualDemodOfdmaMap_DL_ZoneType";
        /// <summary>
        /// MapDlDedicatedPilot
        /// </summary>
        public const string MapDlDedicatedPilot     = "ManualDemodOfdmaMap_DL_DedicPilots";
        /// <summary>
        /// MapDlStcType
        /// </summary>
        public const string MapDlStcType            = "ManualDemodOfdmaMap_DL_StcType";
        /// <summary>
        /// MapDlStcMatrix
        /// </summary>
        public const string MapDlStcMatrix          = "ManualDemodOfdmaMap_DL_StcMatrix";

        /// <summary>
        /// Burst-related
        /// </summary>
        public const string MapDlBurstActive         = "ManualDemodOfdmaMap_DL_BurstActive";
        /// <summary>
        /// MapDlAllocType
        /// </summary>
        public const string MapDlAllocType           = "ManualDemodOfdmaMap_DL_AllocType";
        /// <summary>
        /// MapDlBoost
        /// </summary>
        public const string MapDlBoost               = "ManualDemodOfdmaMap_DL_Boost";
        /// <summary>
        /// MapDlBurstType
        /// </summary>
        public const string MapDlBurstType           = "ManualDemodOfdmaMap_DL_BurstType";
        /// <summary>
        /// MapDlColorIndex
        /// </summary>
        public const string MapDlColorIndex          = "ManualDemodOfdmaMap_DL_ColorIndex";
        /// <summary>
        /// MapDlModType
        /// </summary>
        public const string MapDlModType             = "ManualDemodOfdmaMap_DL_ModType";
        /// <summary>
        /// MapDlModTypeWithRate
        /// </summary>
        public const string MapDlModTypeWithRate     = "ManualDemodOfdmaMap_DL_ModTypeWithRate";
        /// <summary>
        /// MapDlBurstName
        /// </summary>
        public const string MapDlBurstName           = "ManualDemodOfdmaMap_DL_BurstName";
        /// <summary>
        /// MapDlSubchannelOffset
        /// </summary>
        public const string MapDlSubchannelOffset    = "ManualDemodOfdmaMap_DL_SubchannelOffset";
        /// <summary>
        /// MapDlSubchannelInterval
        /// </summary>
        public const string MapDlSubchannelInterval  = "ManualDemodOfdmaMap_DL_SubchannelInterval";
        /// <summary>
        /// MapDlSymbolOffset
        /// </summary>
        public const string MapDlSymbolOffset        = "ManualDemodOfdmaMap_DL_SymbolOffset";
        /// <summary>
        /// MapDlSymbolInterval
        /// </summary>
        public const string MapDlSymbolInterval      = "ManualDemodOfdmaMap_DL_SymbolInterval";

        /// <summary>
        /// MapUlBurstCount
        /// </summary>
        public const string MapUlBurstCount          = "ManualDemodOfdmaMap_UL_BurstCount"; 
	    /// <summary>
        /// MapUlZoneActive
        /// </summary>
	    public const string MapUlZoneActive          = "ManualDemodOfdmaMap_UL_ZoneActive";
        /// <summary>
        /// MapUlAmcType
        /// </summary>
	    public const string MapUlAmcType             = "ManualDemodOfdmaMap_UL_AmcType";
        /// <summary>
        /// MapUlGap
        /// </summary>
        public const string MapUlGap                 = "ManualDemodOfdmaMap_UL_Gap";
        /// <summary>
        /// MapUlIdCell
        /// </summary>
        public const string MapUlIdCell              = "ManualDemodOfdmaMap_UL_IDCell";
        /// <summary>
        /// MapUlZoneLen
        /// </summary>
        public const string MapUlZoneLen             = "ManualDemodOfdmaMap_UL_Len";
        /// <summary>
        /// MapUlLocked
        /// </summary>
        public const string MapUlLocked              = "ManualDemodOfdmaMap_UL_Locked";
        /// <summary>
        /// MapUlZoneName
        /// </summary>
        public const string MapUlZoneName            = "ManualDemodOfdmaMap_UL_ZoneName";	
        /// <summary>
        /// MapUlPrbsId
        /// </summary>
        public const string MapUlPrbsId              = "ManualDemodOfdmaMap_UL_PrbsID";
        /// <summary>
        /// MapUlZoneSymbolOffset
        /// </summary>
        public const string MapUlZoneSymbolOffset    = "ManualDemodOfdmaMap_UL_SymOffset";
        /// <summary>
        /// MapUlWrapType
        /// </summary>
        public const string MapUlWrapType            = "ManualDemodOfdmaMap_UL_WrapType";
        /// <summary>
        /// MapUlZoneType
        /// </summary>
        public const string MapUlZoneType            = "ManualDemodOfdmaMap_UL_ZoneType";
        /// <summary>
        /// MapUlUseSubchRotate
        /// </summary>
        public const string MapUlUseSubchRotate      = "ManualDemodOfdmaMap_UL_UseSubchRotate";

        /// <summary>
        /// Burst-related
        /// </summary>
        public const string MapUlBurstActive         = "ManualDemodOfdmaMap_UL_BurstActive";
        /// <summary>
        /// MapUlAllocType
        /// </summary>
        public const string MapUlAllocType           = "ManualDemodOfdmaMap_UL_AllocType";
        /// <summary>
        /// MapUlBoost
        /// </summary>
        public const string MapUlBoost               = "ManualDemodOfdmaMap_UL_Boost";
        /// <summary>
        /// MapUlBurstType
        /// </summary>
        public const string MapUlBurstType           = "ManualDemodOfdmaMap_UL_BurstType";
        /// <summary>
        /// MapUlColorIndex
        /// </summary>
        public const string MapUlColorIndex          = "ManualDemodOfdmaMap_UL_ColorIndex";
        /// <summary>
        /// MapUlModType
        /// </summary>
        public const string MapUlModType             = "ManualDemodOfdmaMap_UL_ModType";
        /// <summary>
        /// MapUlModTypeWithRate
        /// </summary>
        public const string MapUlModTypeWithRate     = "ManualDemodOfdmaMap_UL_ModTypeWithRate";
        /// <summary>
        /// MapUlBurstName
        /// </summary>
        public const string MapUlBurstName           = "ManualDemodOfdmaMap_UL_BurstName";
        /// <summary>
        /// MapUlSubchannelOffset
        /// </summary>
        public const string MapUlSubchannelOffset    = "ManualDemodOfdmaMap_UL_SubchannelOffset";
        /// <summary>
        /// MapUlSubchannelInterval
        /// </summary>
        public const string MapUlSubchannelInterval  = "ManualDemodOfdmaMap_UL_SubchannelInterval";
        /// <summary>
        /// MapUlSymbolOffset
        /// </summary>
        public const string MapUlSymbolOffset        = "ManualDemodOfdmaMap_UL_SymbolOffset";
        /// <summary>
        /// MapUlSymbolInterval
        /// </summary>
        public const string MapUlSymbolInterval      = "ManualDemodOfdmaMap_UL_SymbolInterval";
        /// <summary>
        /// MapUlStcMode
        /// </summary>
        public const string MapUlStcMode             = "ManualDemodOfdmaMap_UL_StcMode";
        /// <summary>
        /// MapUlPilotPattern
        /// </summary>
        public const string MapUlPilotPattern        = "ManualDemodOfdmaMap_UL_PilotPattern";

    }
}
