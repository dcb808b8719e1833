/*
 * Holds the key strings for the PvT measurement setup as public constants, so other code can name
 * each setting through a compile-time member instead of repeating the text. The class has no
 * fields, state or methods. Its keys run from capture and display timing, through burst detection,
 * thresholds and references, to mask, region and limit tables. Because these are const, their text
 * is copied into each calling assembly when it compiles, so changing a value here also means
 * rebuilding those callers.
 */
using BriroDor.Vsa;
using BriroDor.Vsa.Measurement;
using System.ComponentModel;

namespace BriroDor.Measurements.PvT1xev
{
    /// <summary>
    /// This attribute is metadata for design-time tooling only and does not change how the
    /// constants behave at run time.
    /// </summary>
    [DesignerCategory("")]
    public class NameStringMeasSetup
    {
        /// <summary>
        /// Most key texts are the prefix PvT_ followed by the member name, but not all, so always
        /// look up the literal value rather than building it from the member name.
        /// </summary>
        public const string CaptureNumFrames = "PvT_CaptureNumFrames";
        public const string DisplayMarginTime = "PvT_DisplayMarginTime";
        public const string ExtraHeadingCaptureTime = "PvT_ExtraHeadingCaptureTime";
        public const string ExtraTrailingCaptureTime = "PvT_ExtraTrailingCaptureTime";
        /// <summary>
        /// The member is named PvtRadioDevice, but its text is PvT_RadioDevice, without a second
        /// Pvt.
        /// </summary>
        public const string PvtRadioDevice = "PvT_RadioDevice";//PvT
        public const string BurstSync = "PvT_BurstSync";
        public const string BurstWidthInSymbol = "PvT_BurstWidthInSymbol";
        public const string SymbolLengthTime = "PvT_SymbolLengthTime";
        /// <summary>
        /// ThresholdType and ThresholdLvl are separate keys, so a stored setup can hold a level
        /// without its type and the reverse.
        /// </summary>
        public const string ThresholdType = "PvT_ThresholdType";
        public const string ThresholdLvl = "PvT_ThresholdLvl";
        /// <summary>
        /// The absolute and relative amplitude buffers use separate keys, so both can be stored at
        /// the same time.
        /// </summary>
        public const string AbsAmpThresholdInputBuffer = "PvT_AbsAmpThresholdInputBuffer";
        public const string RelAmpThresholdInputBuffer = "PvT_RelAmpThresholdInputBuffer";
        public const string BurstSlopeThreshold = "PvT_BurstSlopeThreshold";
        public const string BurstSlopeDetectPeriod = "PvT_BurstSlopeDetectPeriod";
        /// <summary>
        /// Idle slot threshold and filtering are the only idle-slot keys before the reference keys;
        /// the idle interval tables come later, under the PVT_ spelling.
        /// </summary>
        public const string IdleSlotThreshold = "PvT_IdleSlotThreshold";
        public const string IdleSlotFiltering = "PvT_IdleSlotFiltering";
        public const string NoiseFloor = "PvT_NoiseFloor";
        /// <summary>
        /// The power and time reference keys name arrays, while the time offset and time keys name
        /// single entries.
        /// </summary>
        public const string PowerRefArray = "PvT_PowerRefArray";
        public const string TimeRefArray = "PvT_TimeRefArray";
        public const string TimeRefOffset = "PvT_TimeRefOffset";
        public const string TimeRefTime = "PvT_TimeRefTime";
        /// <summary>
        /// From here through IdleSlotIntervalListArray, the prefix is spelled PVT_ in capitals, not
        /// PvT_. A case-sensitive string comparison treats the two spellings as different keys, so
        /// keep the exact casing when matching stored keys.
        /// </summary>
        public const string HWVideoDecimationAuto = "PVT_HWVideoDecimationAuto";
        public const string HWVideoDecimation = "PVT_HWVideoDecimation";
        /// <summary>
        /// The member is named PvtAverageCounter, but its text is PVT_AverageCounter, without the
        /// Pvt part.
        /// </summary>
        public const string PvtAverageCounter = "PVT_AverageCounter";
        public const string PointsInResultTrace = "PVT_PointsInResultTrace";
        /// <summary>
        /// Each mask has a MaskState key and a mask key beside it, one pair for the upper mask and
        /// one for the lower.
        /// </summary>
        public const string ActiveSlotUpperMaskState = "PVT_ActiveSlotUpperMaskState";
        public const string ActiveSlotUpperMask = "PVT_ActiveSlotUpperMask";
        public const string ActiveSlotLowerMaskState = "PVT_ActiveSlotLowerMaskState";
        public const string ActiveSlotLowerMask = "PVT_ActiveSlotLowerMask";
        /// <summary>
        /// The slot interval has both an interval key and separate start and stop time keys.
        /// </summary>
        public const string ActiveSlotInterval = "PVT_ActiveSlotInterval";
        public const string ActiveSlotStartTime = "PVT_ActiveSlotStartTime";
        public const string ActiveSlotStopTime = "PVT_ActiveSlotStopTime";
        /// <summary>
        /// These two keys come as a plain array and a list array, without the _BS and _MS forms
        /// used below.
        /// </summary>
        public const string IdleSlotIntervalArray = "PVT_IdleSlotIntervalArray";
        public const string IdleSlotIntervalListArray = "PVT_IdleSlotIntervalListArray";
        /// <summary>
        /// The prefix returns to PvT_ here and stays that way to the end of the class.
        /// </summary>
        public const string RegionSelection = "PvT_RegionSelection";
        /// <summary>
        /// From here on, every table has three keys: a ListArray key and two array keys ending in
        /// _BS and _MS. Adding a table needs all three to keep this pattern.
        /// </summary>
        public const string UpperRegionStateListArray = "PvT_UpperRegionStateListArray";
        public const string UpperRegionStateArray_BS = "PvT_UpperRegionStateArray_BS";
        public const string UpperRegionStateArray_MS = "PvT_UpperRegionStateArray_MS";
        public const string LowerRegionStateListArray = "PvT_LowerRegionStateListArray";
        public const string LowerRegionStateArray_BS = "PvT_LowerRegionStateArray_BS";
        public const string LowerRegionStateArray_MS = "PvT_LowerRegionStateArray_MS";
        /// <summary>
        /// The start and stop time tables are shared by the upper and lower regions, and their keys
        /// carry no Upper or Lower part.
        /// </summary>
        public const string StartTimeListArray = "PvT_StartTimeListArray";
        public const string StartTimeArray_BS = "PvT_StartTimeArray_BS";
        public const string StartTimeArray_MS = "PvT_StartTimeArray_MS";
        public const string StopTimeListArray = "PvT_StopTimeListArray";
        public const string StopTimeArray_BS = "PvT_StopTimeArray_BS";
        public const string StopTimeArray_MS = "PvT_StopTimeArray_MS";
        public const string UpperFailConditionListArray = "PvT_UpperFailConditionListArray";
        public const string UpperFailConditionArray_BS = "PvT_UpperFailConditionArray_BS";
        public const string UpperFailConditionArray_MS = "PvT_UpperFailConditionArray_MS";
        /// <summary>
        /// For both Abs and Rel limits there are three kinds of key: Start, StopAuto and Stop, each
        /// in the three-key form.
        /// </summary>
        public const string UpperAbsStartListArray = "PvT_UpperAbsStartListArray";
        public const string UpperAbsStartArray_BS = "PvT_UpperAbsStartArray_BS";
        public const string UpperAbsStartArray_MS = "PvT_UpperAbsStartArray_MS";
        public const string UpperAbsStopAutoListArray = "PvT_UpperAbsStopAutoListArray";
        public const string UpperAbsStopAutoArray_BS = "PvT_UpperAbsStopAutoArray_BS";
        public const string UpperAbsStopAutoArray_MS = "PvT_UpperAbsStopAutoArray_MS";
        public const string UpperAbsStopListArray = "PvT_UpperAbsStopListArray";
        public const string UpperAbsStopArray_BS = "PvT_UpperAbsStopArray_BS";
        public const string UpperAbsStopArray_MS = "PvT_UpperAbsStopArray_MS";
        public const string UpperRelStartListArray = "PvT_UpperRelStartListArray";
        public const string UpperRelStartArray_BS = "PvT_UpperRelStartArray_BS";
        public const string UpperRelStartArray_MS = "PvT_UpperRelStartArray_MS";
        public const string UpperRelStopAutoListArray = "PvT_UpperRelStopAutoListArray";
        public const string UpperRelStopAutoArray_BS = "PvT_UpperRelStopAutoArray_BS";
        public const string UpperRelStopAutoArray_MS = "PvT_UpperRelStopAutoArray_MS";
        public const string UpperRelStopListArray = "PvT_UpperRelStopListArray";
        public const string UpperRelStopArray_BS = "PvT_UpperRelStopArray_BS";
        public const string UpperRelStopArray_MS = "PvT_UpperRelStopArray_MS";
        /// <summary>
        /// The lower limit keys repeat the upper block one-for-one, with Lower in place of Upper,
        /// in the same order.
        /// </summary>
        public const string LowerFailConditionListArray = "PvT_LowerFailConditionListArray";
        public const string LowerFailConditionArray_BS = "PvT_LowerFailConditionArray_BS";
        public const string LowerFailConditionArray_MS = "PvT_LowerFailConditionArray_MS";
        public const string LowerAbsStartListArray = "PvT_LowerAbsStartListArray";
        public const string LowerAbsStartArray_BS = "PvT_LowerAbsStartArray_BS";
        public const string LowerAbsStartArray_MS = "PvT_LowerAbsStartArray_MS";
        public const string LowerAbsStopAutoListArray = "PvT_LowerAbsStopAutoListArray";
        public const string LowerAbsStopAutoArray_BS = "PvT_LowerAbsStopAutoArray_BS";
        public const string LowerAbsStopAutoArray_MS = "PvT_LowerAbsStopAutoArray_MS";
        public const string LowerAbsStopListArray = "PvT_LowerAbsStopListArray";
        public const string LowerAbsStopArray_BS = "PvT_LowerAbsStopArray_BS";
        public const string LowerAbsStopArray_MS = "PvT_LowerAbsStopArray_MS";
        public const string LowerRelStartListArray = "PvT_LowerRelStartListArray";
        public const string LowerRelStartArray_BS = "PvT_LowerRelStartArray_BS";
        public const string LowerRelStartArray_MS = "PvT_LowerRelStartArray_MS";
        public const string LowerRelStopAutoListArray = "PvT_LowerRelStopAutoListArray";
        public const string LowerRelStopAutoArray_BS = "PvT_LowerRelStopAutoArray_BS";
        public const string LowerRelStopAutoArray_MS = "PvT_LowerRelStopAutoArray_MS";
        public const string LowerRelStopListArray = "PvT_LowerRelStopListArray";
        public const string LowerRelStopArray_BS = "PvT_LowerRelStopArray_BS";
        public const string LowerRelStopArray_MS = "PvT_LowerRelStopArray_MS";
    }//end Class
}//end Name Space
