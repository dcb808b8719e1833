// Stand-in for the host platform's data model: AutoDemodVectors (BriroDor.Types).
namespace BriroDor.Types
{
    public enum AutoDemodVectors
    {
        AutoDemodOfdmaMap_Count,
        AutoDemodOfdmaMap_Name,
        AutoDemodOfdmaMap_DL_ZoneCount,
        AutoDemodOfdmaMap_UL_ZoneCount,
        AutoDemodOfdmaMap_DL_BurstCount,
        AutoDemodOfdmaMap_DL_ZoneActive,
        AutoDemodOfdmaMap_DL_AmcType,
        AutoDemodOfdmaMap_DL_IDCell,
        AutoDemodOfdmaMap_DL_IDCellCouple,
        AutoDemodOfdmaMap_DL_Len,
        AutoDemodOfdmaMap_DL_Locked,
        AutoDemodOfdmaMap_DL_ZoneName,
        AutoDemodOfdmaMap_DL_PrbsID,
        AutoDemodOfdmaMap_DL_SymOffset,
        AutoDemodOfdmaMap_DL_UseAllSC,
        AutoDemodOfdmaMap_DL_WrapType,
        AutoDemodOfdmaMap_DL_ZoneType,
        AutoDemodOfdmaMap_DL_DedicPilots,
        AutoDemodOfdmaMap_DL_StcType,
        AutoDemodOfdmaMap_DL_StcMatrix,
    }
}
