namespace BriroDor.Measurements.LteAdvEvmCommon
{
    /// <summary>
    /// Keys of the mode and carrier settings that the common dependency infos read.
    /// </summary>
    public class NameStrings
    {
        public const string ModeOfOperationsArray = "ModeOfOperationsArray";
        public const string CellIdModeLocal = "CellIdModeLocal";
        public const string DemodLTEAnalysisBoundary = "DemodLTEAnalysisBoundary";
        public const string DLSyncType = "DLSyncType";
        public const string DemodLTEPilotPRS = "DemodLTEPilotPRS";
        public const string DemodLTE_UL_U_PUSCH_ModType_Array = "DemodLTE_UL_U_PUSCH_ModType_Array";
        public const string DemodLTE_UL_U_Slot_PUSCH_ModType_Array = "DemodLTE_UL_U_Slot_PUSCH_ModType_Array";
    }
}
