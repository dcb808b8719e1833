/*
 * Holds the string keys under which the Power vs Time setup values are stored in the measurement's
 * data dictionary. They cover burst search, mask regions and reference arrays, plus active-slot
 * mask levels with their on/off states.
 */
namespace BriroDor.Measurements.PvT1xev
{
    public class NameStrings_PVT_Meas_PVTMeasSetup
    {
        public const string PVT_Meas_AverageType = "Average Type PvT";

        /// <summary>
        /// SetupMac.SetupBurstSyncType reads the enum under this key and casts it to the MAC burst
        /// sync type.
        /// </summary>
        public const string PVT_Meas_SlotType = "PvT_BurstSync";
        public const string PVT_Meas_IdleSlotFiltering = "PvT_IdleSlotFiltering";

        public const string PVT_Meas_MaskPowerReference = "PvT_PowerRefArray";
        /// <summary>
        /// SetupMac reads this key as an enum array and indexes it by the radio device value.
        /// </summary>
        public const string PVT_Meas_TimeReference = "PvT_TimeRefArray";
        public const string PVT_Meas_BurstSearchThreshold = "PvT_RelAmpThresholdInputBuffer";
        public const string PVT_Meas_Region = "PvT_RegionSelection";
        public const string PVT_Meas_OffsetStart = "PvT_StartTimeArray_BS";
        public const string PVT_Meas_OffsetStop = "PvT_StopTimeArray_BS";
        public const string PVT_Meas_RegionInterval = "PVT_IdleSlotIntervalArray";
        public const string PVT_Meas_UpperMaskRelativeAmplitudeLevels = "PvT_UpperRelStartArray_BS";
        public const string PVT_Meas_UpperMaskRelativeAmplitudeLevelsState = "PvT_UpperRegionStateArray_BS";
        public const string PVT_Meas_LowerMaskRelativeAmplitudeLevels = "PvT_LowerRelStartArray_BS";
        public const string PVT_Meas_LowerMaskRelativeAmplitudeLevelsState = "PvT_LowerRegionStateArray_BS";
        public const string PVT_Meas_BurstSearchSlopeThreshold = "PvT_BurstSlopeThreshold";
        /// <summary>
        /// SetupMac reads this key by its literal string and scales the value before writing it to
        /// the measurement, so the two strings must stay equal.
        /// </summary>
        public const string PVT_Meas_BurstSearchSlopeDetectTime = "PvT_BurstSlopeDetectPeriod";
        public const string PVT_Meas_IdleSlotThreshold = "PvT_IdleSlotThreshold";


        public const string PvT1xev_Meas_UpperActiveSlotMaskRelativeLevel = "PVT_ActiveSlotUpperMask";
        public const string PvT1xev_Meas_UpperActiveSlotMaskRelativeLevelState = "PVT_ActiveSlotUpperMaskState";
        public const string PvT1xev_Meas_LowerActiveSlotRelativeLevel = "PVT_ActiveSlotLowerMask";
        public const string PvT1xev_Meas_LowerActiveSlotRelativeLevelState = "PVT_ActiveSlotLowerMaskState";
    }
}
