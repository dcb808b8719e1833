namespace BriroDor.WimaxOfdma
{
    /// <summary>
    /// Parameter names for the automatically detected OFDMA map.
    /// </summary>
    public class AutoMapParamNames
    {
        /// <summary>
        /// Map Frame Count
        /// </summary>
        public const string MapFrameCount        = "AutoDemodOfdmaMap_Count";
        /// <summary>
        /// Map Name.
        /// </summary>
        public const string MapName              = "AutoDemodOfdmaMap_Name";
        /// <summary>
        /// Map Need Detect
        /// </summary>
        public const string MapNeedAutoDetect    = "AutoDemodOfdmaMap_AutoDetect";

        /// <summary>
        /// MapDlZoneCount
        /// </summary>
        public const string MapDlZoneCount           = "AutoDemodOfdmaMap_DL_ZoneCount";
        /// <summary>
        /// MapUlZoneCount
        /// </summary>
        public const string MapUlZoneCount           = "AutoDemodOfdmaMap_UL_ZoneCount";
        /// <summary>
        /// MapDlBurstCount
        /// </summary>
        public const string MapDlBurstCount          = "AutoDemodOfdmaMap_DL_BurstCount";
        /// <summary>
        /// MapDlZoneActive
        /// </summary>
        public const string MapDlZoneActive          = "AutoDemodOfdmaMap_DL_ZoneActive";
        /// <summary>
        /// MapDlAmcType	
        /// </summary>
        public const string MapDlAmcType            = "AutoDemodOfdmaMap_DL_AmcType";
        /// <summary>
        /// MapDlIdCell	
        /// </summary>
        public const string MapDlIdCell             = "AutoDemodOfdmaMap_DL_IDCell";
        /// <summary>
        /// MapDlIdCellCouple
        /// </summary>
        public const string MapDlIdCellCouple       = "AutoDemodOfdmaMap_DL_IDCellCouple";
        /// <summary>
        /// MapDlZoneLen	
        /// </summary>
        public const string MapDlZoneLen            = "AutoDemodOfdmaMap_DL_Len";
        /// <summary>
        /// MapDlLocked	
        /// </summary>
        public const string MapDlLocked             = "AutoDemodOfdmaMap_DL_Locked";
        /// <summary>
        /// MapDlZoneName	
        /// </summary>
        public const string MapDlZoneName           = "AutoDemodOfdmaMap_DL_ZoneName";
        /// <summary>
        /// MapDlPrbsId
        /// </summary>
        public const string MapDlPrbsId             = "AutoDemodOfdmaMap_DL_PrbsID";
        /// <summary>
        /// MapDlZoneSymbolOffset
        /// </summary>
        public const string MapDlZoneSymbolOffset   = "AutoDemodOfdmaMap_DL_SymOffset";
        /// <summary>
        /// MapDlUseAllSc
        /// </summary>
        public const string MapDlUseAllSc           = "AutoDemodOfdmaMap_DL_UseAllSC";
        /// <summary>
        /// MapDlWrapType
        /// </summary>
        public const string MapDlWrapType           = "AutoDemodOfdmaMap_DL_WrapType";
        /// <summary>
        /// MapDlZoneType
        /// </summary>
        public const string MapDlZoneType           = "AutoDemodOfdmaMap_DL_ZoneType";
        /// <summary>
        /// MapDlDedicatedPilot
        /// </summary>
        public const string MapDlDedicatedPilot     = "AutoDemodOfdmaMap_DL_DedicPilots";
        /// <summary>
        /// MapDlStcType
        /// </summary>
        public const string MapDlStcType            = "AutoDemodOfdmaMap_DL_StcType";
        /// <summary>
        /// MapDlStcMatrix
        /// </summary>
        public const string MapDlStcMatrix          = "AutoDemodOfdmaMap_DL_StcMatrix";

        /// <summary>
        /// Burst-related
        /// </summary>
        public const string MapDlBurstActive         = "AutoDemodOfdmaMap_DL_BurstActive";
        /// <summary>
        /// MapDlAllocType
        /// </summary>
        public const string MapDlAllocType           = "AutoDemodOfdmaMap_DL_AllocType";
        /// <summary>
        /// MapDlBoost
        /// </summary>
        public const string MapDlBoost               = "AutoDemodOfdmaMap_DL_Boost";
        /// <summary>
        /// MapDlBurstType
        /// </summary>
        public const string MapDlBurstType           = "AutoDemodOfdmaMap_DL_BurstType";
        /// <summary>
        /// MapDlColorIndex
        /// </summary>
        public const string MapDlColorIndex          = "AutoDemodOfdmaMap_DL_ColorIndex";
        /// <summary>
        /// MapDlModType
        /// </summary>
        public const string MapDlModType             = "AutoDemodOfdmaMap_DL_ModType";
        /// <summary>
        /// MapDlModTypeWithRate
        /// </summary>
        public const string MapDlModTypeWithRate     = "AutoDemodOfdmaMap_DL_ModTypeWithRate";
        /// <summary>
        /// MapDlBurstName
        /// </summary>
        public const string MapDlBurstName           = "AutoDemodOfdmaMap_DL_BurstName";
        /// <summary>
        /// MapDlSubchannelOffset
        /// </summary>
        public const string MapDlSubchannelOffset    = "AutoDemodOfdmaMap_DL_SubchannelOffset";
        /// <summary>
        /// MapDlSubchannelInterval
        /// </summary>
        public const string MapDlSubchannelInterval  = "AutoDemodOfdmaMap_DL_SubchannelInterval";
        /// <summary>
        /// MapDlSymbolOffset
        /// </summary>
        public const string MapDlSymbolOffset        = "AutoDemodOfdmaMap_DL_SymbolOffset";
        /// <summary>
        /// MapDlSymbolInterval
        /// </summary>
        public const string MapDlSymbolInterval      = "AutoDemodOfdmaMap_DL_SymbolInterval";

        /// <summary>
        /// MapUlBurstCount
        /// </summary>
        public const string MapUlBurstCount          = "AutoDemodOfdmaMap_UL_BurstCount"; 
	    /// <summary>
        /// MapUlZoneActive
        /// </summary>
	    public const string MapUlZoneActive          = "AutoDemodOfdmaMap_UL_ZoneActive";
        /// <summary>
        /// MapUlAmcType
        /// </summary>
	    public const string MapUlAmcType             = "AutoDemodOfdmaMap_UL_AmcType";
        /// <summary>
        /// MapUlGap
        /// </summary>
        public const string MapUlGap                 = "AutoDemodOfdmaMap_UL_Gap";
        /// <summary>
        /// MapUlIdCell
        /// </summary>
        public const string MapUlIdCell              = "AutoDemodOfdmaMap_UL_IDCell";
        /// <summary>
        /// MapUlZoneLen
        /// </summary>
        public const string MapUlZoneLen             = "AutoDemodOfdmaMap_UL_Len";
        /// <summary>
        /// MapUlLocked
        /// </summary>
        public const string MapUlLocked              = "AutoDemodOfdmaMap_UL_Locked";
        /// <summary>
        /// MapUlZoneName
        /// </summary>
        public const string MapUlZoneName            = "AutoDemodOfdmaMap_UL_ZoneName";	
        /// <summary>
        /// MapUlPrbsId
        /// </summary>
        public const string MapUlPrbsId              = "AutoDemodOfdmaMap_UL_PrbsID";
        /// <summary>
        /// MapUlZoneSymbolOffset
        /// </summary>
        public const string MapUlZoneSymbolOffset    = "AutoDemodOfdmaMap_UL_SymOffset";
        /// <summary>
        /// MapUlWrapType
        /// </summary>
        public const string MapUlWrapType            = "AutoDemodOfdmaMap_UL_WrapType";
        /// <summary>
        /// MapUlZoneType
        /// </summary>
        public const string MapUlZoneType            = "AutoDemodOfdmaMap_UL_ZoneType";
        /// <summary>
        /// MapUlUseSubchRotate
        /// </summary>
        public const string MapUlUseSubchRotate      = "AutoDemodOfdmaMap_UL_UseSubchRotate";

        /// <summary>
        /// Burst-related
        /// </summary>
        public const string MapUlBurstActive         = "AutoDemodOfdmaMap_UL_BurstActive";
        /// <summary>
        /// MapUlAllocType
        /// </summary>
        public const string MapUlAllocType           = "AutoDemodOfdmaMap_UL_AllocType";
        /// <summary>
        /// MapUlBoost
        /// </summary>
        public const string MapUlBoost               = "AutoDemodOfdmaMap_UL_Boost";
        /// <summary>
        /// MapUlBurstType
        /// </summary>
        public const string MapUlBurstType           = "AutoDemodOfdmaMap_UL_BurstType";
        /// <summary>
        /// MapUlColorIndex
        /// </summary>
        public const string MapUlColorIndex          = "AutoDemodOfdmaMap_UL_ColorIndex";
        /// <summary>
        /// MapUlModType
        /// </summary>
        public const string MapUlModType             = "AutoDemodOfdmaMap_UL_ModType";
        /// <summary>
        /// MapUlModTypeWithRate
        /// </summary>
        public const string MapUlModTypeWithRate     = "AutoDemodOfdmaMap_UL_ModTypeWithRate";
        /// <summary>
        /// MapUlBurstName
        /// </summary>
        public const string MapUlBurstName           = "AutoDemodOfdmaMap_UL_BurstName";
        /// <summary>
        /// MapUlSubchannelOffset
        /// </summary>
        public const string MapUlSubchannelOffset    = "AutoDemodOfdmaMap_UL_SubchannelOffset";
        /// <summary>
        /// MapUlSubchannelInterval
        /// </summary>
        public const string MapUlSubchannelInterval  = "AutoDemodOfdmaMap_UL_SubchannelInterval";
        /// <summary>
        /// MapUlSymbolOffset
        /// </summary>
        public const string MapUlSymbolOffset        = "AutoDemodOfdmaMap_UL_SymbolOffset";
        /// <summary>
        /// MapUlSymbolInterval
        /// </summary>
        public const string MapUlSymbolInterval      = "AutoDemodOfdmaMap_UL_SymbolInterval";
        /// <summary>
        /// MapUlStcMode
        /// </summary>
        public const string MapUlStcMode             = "AutoDemodOfdmaMap_UL_StcMode";
        /// <summary>
        /// MapUlPilotPattern
        /// </summary>
        public const string MapUlPilotPattern        = "AutoDemodOfdmaMap_UL_PilotPattern";

    }
}
