/*
 * Supplies one shared set of compile-time string keys for the PvT measurement setup, so that every
 * place that reads or writes a setting uses a named constant instead of retyping the literal. The
 * class holds only constant fields and no state or methods, so nothing needs to be created and
 * there is no call order to follow. C# copies const values into each consuming assembly at compile
 * time, so a changed value reaches other assemblies only after they are rebuilt. Each value is its
 * constant's name with a PvT_ prefix (three use PVT_), and no two values are equal.
 */
namespace BriroDor.Measurements.PvT
{
    using System.ComponentModel;
    
    ///<summary>
    /// A  class to add the name string to measurement setup to reduce coding error while changing them.
    ///</summary>
    [DesignerCategory("")]
    public class NameStringMeasSetup
    {
        /// <summary>
        /// The name to refer to measurement "Burst" configuration 
        /// </summary>
        public const string CaptureNumFrames = "PvT_CaptureNumFrames";
        /// <summary>
        /// The capture and margin keys follow the pattern of the one above: the stored text is the
        /// identifier with the prefix, so DisplayMarginTime maps to "PvT_DisplayMarginTime".
        /// </summary>
        public const string DisplayMarginTime="PvT_DisplayMarginTime";
        public const string ExtraHeadingCaptureTime="PvT_ExtraHeadingCaptureTime";
        public const string ExtraTrailingCaptureTime="PvT_ExtraTrailingCaptureTime";
        /// <summary>
        /// BurstSync, BurstSyncTemp and BurstSyncTempFlag share a stem but are three distinct
        /// strings, so each names its own setting.
        /// </summary>
        public const string BurstSync = "PvT_BurstSync";
        public const string BurstSyncTemp = "PvT_BurstSyncTemp";
        public const string BurstSyncTempFlag = "PvT_BurstSyncTempFlag";
        public const string TimeSlotLength = "PvT_TimeSlotLength";
        /// <summary>
        /// ApplyCustomMask through MaskRefOffset are the mask reference keys; MaskRefPowerAuto,
        /// MaskRefPowerType and MaskRefPower are separate strings and are not one entry.
        /// </summary>
        public const string ApplyCustomMask = "PvT_ApplyCustomMask";
        public const string MaskRefPowerAuto = "PvT_MaskRefPowerAuto";
        public const string MaskRefPowerType = "PvT_MaskRefPowerType";
        public const string MaskRefPower = "PvT_MaskRefPower";
        public const string MaskRefOffset = "PvT_MaskRefOffset";
        /// <summary>
        /// The four useful-part limit keys cover each pairing of Nb or Hb with Qam16 or Qam32, and
        /// the value keeps that order, so NbQam32 gives "PvT_UsefulPartRelLimitMaskForNbQam32".
        /// </summary>
        public const string UsefulPartRelLimitMaskForNbQam16 = "PvT_UsefulPartRelLimitMaskForNbQam16";
        public const string UsefulPartRelLimitMaskForNbQam32 = "PvT_UsefulPartRelLimitMaskForNbQam32";
        public const string UsefulPartRelLimitMaskForHbQam16 = "PvT_UsefulPartRelLimitMaskForHbQam16";
        public const string UsefulPartRelLimitMaskForHbQam32 = "PvT_UsefulPartRelLimitMaskForHbQam32";
        public const string SlotMarginTime="PvT_SlotMarginTime";
        public const string BurstWidthInSymbol = "PvT_BurstWidthInSymbol";
        public const string SymbolLengthTime = "PvT_SymbolLengthTime";
        /// <summary>
        /// The threshold and burst-search keys keep the absolute and relative input-buffer entries
        /// as two distinct strings, so each names its own setting.
        /// </summary>
        public const string ThresholdType = "PvT_ThresholdType";
        public const string ThresholdLvl = "PvT_ThresholdLvl";
        public const string AbsAmpThresholdInputBuffer = "PvT_AbsAmpThresholdInputBuffer";
        public const string RelAmpThresholdInputBuffer = "PvT_RelAmpThresholdInputBuffer";
        public const string BurstSlopeThreshold = "PvT_BurstSlopeThreshold";
        public const string BurstSlopeDetectPeriod = "PvT_BurstSlopeDetectPeriod";
        public const string BurstSearchAmplitudeDelta = "PvT_BurstSearchAmplitudeDelta";

        /// <summary>
        /// The noise floor and the power and time reference entries; the reference array keys end
        /// in Array, like the internal mask keys further down.
        /// </summary>
        public const string NoiseFloor = "PvT_NoiseFloor";
        public const string PowerRefArray="PvT_PowerRefArray";
        public const string TimeRefArray="PvT_TimeRefArray";
        public const string TimeRefOffset="PvT_TimeRefOffset";

	//PvT Display
        public const string HWVideoDecimationAuto="PVT_HWVideoDecimationAuto";
        public const string HWVideoDecimation="PVT_HWVideoDecimation";
        public const string PointsInResultTrace="PVT_PointsInResultTrace";

        /// <summary>
        /// RegionSelection is the only region key that has no list form and no _BS or _MS form.
        /// </summary>
        public const string RegionSelection="PvT_RegionSelection";
        /// <summary>
        /// From here through the lower relative stop keys, each quantity comes as a triple: a
        /// ListArray key plus two keys ending in _BS and _MS, for example StartTimeListArray,
        /// StartTimeArray_BS and StartTimeArray_MS. The _BS and _MS names drop the word List, and a
        /// new quantity keeps its neighbours' layout only if it follows the same three-key shape.
        /// </summary>
        public const string RegionStateListArray="PvT_RegionStateListArray";
        public const string RegionStateArray_BS="PvT_RegionStateArray_BS";
        public const string RegionStateArray_MS="PvT_RegionStateArray_MS";
        public const string StartTimeListArray="PvT_StartTimeListArray";
        public const string StartTimeArray_BS="PvT_StartTimeArray_BS";
        public const string StartTimeArray_MS="PvT_StartTimeArray_MS";
        public const string StopTimeListArray="PvT_StopTimeListArray";
        public const string StopTimeArray_BS="PvT_StopTimeArray_BS";
        public const string StopTimeArray_MS="PvT_StopTimeArray_MS";
        /// <summary>
        /// The fail-condition and limit triples cover Upper, and within it Abs and Rel. Each stop
        /// quantity also has a StopAuto triple beside it, so each side has seven triples.
        /// </summary>
        public const string UpperFailConditionListArray="PvT_UpperFailConditionListArray";
        public const string UpperFailConditionArray_BS="PvT_UpperFailConditionArray_BS";
        public const string UpperFailConditionArray_MS="PvT_UpperFailConditionArray_MS";
        public const string UpperAbsStartListArray="PvT_UpperAbsStartListArray";
        public const string UpperAbsStartArray_BS="PvT_UpperAbsStartArray_BS";
        public const string UpperAbsStartArray_MS="PvT_UpperAbsStartArray_MS";
        public const string UpperAbsStopAutoListArray="PvT_UpperAbsStopAutoListArray";
        public const string UpperAbsStopAutoArray_BS="PvT_UpperAbsStopAutoArray_BS";
        public const string UpperAbsStopAutoArray_MS="PvT_UpperAbsStopAutoArray_MS";
        public const string UpperAbsStopListArray="PvT_UpperAbsStopListArray";
        public const string UpperAbsStopArray_BS="PvT_UpperAbsStopArray_BS";
        public const string UpperAbsStopArray_MS="PvT_UpperAbsStopArray_MS";
        public const string UpperRelStartListArray="PvT_UpperRelStartListArray";
        public const string UpperRelStartArray_BS="PvT_UpperRelStartArray_BS";
        public const string UpperRelStartArray_MS="PvT_UpperRelStartArray_MS";
        public const string UpperRelStopAutoListArray="PvT_UpperRelStopAutoListArray";
        public const string UpperRelStopAutoArray_BS="PvT_UpperRelStopAutoArray_BS";
        public const string UpperRelStopAutoArray_MS="PvT_UpperRelStopAutoArray_MS";
        public const string UpperRelStopListArray="PvT_UpperRelStopListArray";
        public const string UpperRelStopArray_BS="PvT_UpperRelStopArray_BS";
        public const string UpperRelStopArray_MS="PvT_UpperRelStopArray_MS";
        /// <summary>
        /// The Lower triples mirror the Upper ones above name for name, with only Upper changed to
        /// Lower.
        /// </summary>
        public const string LowerFailConditionListArray="PvT_LowerFailConditionListArray";
        public const string LowerFailConditionArray_BS="PvT_LowerFailConditionArray_BS";
        public const string LowerFailConditionArray_MS="PvT_LowerFailConditionArray_MS";
        public const string LowerAbsStartListArray="PvT_LowerAbsStartListArray";
        public const string LowerAbsStartArray_BS="PvT_LowerAbsStartArray_BS";
        public const string LowerAbsStartArray_MS="PvT_LowerAbsStartArray_MS";
        public const string LowerAbsStopAutoListArray="PvT_LowerAbsStopAutoListArray";
        public const string LowerAbsStopAutoArray_BS="PvT_LowerAbsStopAutoArray_BS";
        public const string LowerAbsStopAutoArray_MS="PvT_LowerAbsStopAutoArray_MS";
        public const string LowerAbsStopListArray="PvT_LowerAbsStopListArray";
        public const string LowerAbsStopArray_BS="PvT_LowerAbsStopArray_BS";
        public const string LowerAbsStopArray_MS="PvT_LowerAbsStopArray_MS";
        public const string LowerRelStartListArray="PvT_LowerRelStartListArray";
        public const string LowerRelStartArray_BS="PvT_LowerRelStartArray_BS";
        public const string LowerRelStartArray_MS="PvT_LowerRelStartArray_MS";
        public const string LowerRelStopAutoListArray="PvT_LowerRelStopAutoListArray";
        public const string LowerRelStopAutoArray_BS="PvT_LowerRelStopAutoArray_BS";
        public const string LowerRelStopAutoArray_MS="PvT_LowerRelStopAutoArray_MS";
        public const string LowerRelStopListArray="PvT_LowerRelStopListArray";
        public const string LowerRelStopArray_BS="PvT_LowerRelStopArray_BS";
        public const string LowerRelStopArray_MS="PvT_LowerRelStopArray_MS";
        /// <summary>
        /// LimitTest and LimitMaskType are single keys with no _BS or _MS split.
        /// </summary>
        public const string LimitTest="PvT_LimitTest";
        public const string LimitMaskType="PvT_LimitMaskType";
        /// <summary>
        /// These three keys are internal, so only code in this assembly can name them, while their
        /// List counterparts below are public.
        /// </summary>
        internal const string LowerMaskAbsAmpArray="PvT_LowerMaskAbsAmpArray";
        internal const string LowerMaskRelAmpArray="PvT_LowerMaskRelAmpArray";
        internal const string LowerMaskTimePointsArray="PvT_LowerMaskTimePointsArray";
        public const string LowerMaskAbsAmpList="PvT_LowerMaskAbsAmpList";
        public const string LowerMaskRelAmpList="PvT_LowerMaskRelAmpList";
        public const string LowerMaskTimePointsList="PvT_LowerMaskTimePointsList";
        /// <summary>
        /// LowerMaskPoints is a single key beside the lower mask lists; UpperMaskPoints plays the
        /// same part at the end.
        /// </summary>
        public const string LowerMaskPoints="PvT_LowerMaskPoints";

        /// <summary>
        /// The upper mask keys repeat the lower layout: three internal Array keys, then public List
        /// keys and a Points key.
        /// </summary>
        internal const string UpperMaskAbsAmpArray="PvT_UpperMaskAbsAmpArray";
        internal const string UpperMaskRelAmpArray="PvT_UpperMaskRelAmpArray";
        internal const string UpperMaskTimePointsArray="PvT_UpperMaskTimePointsArray";
        public const string UpperMaskAbsAmpList="PvT_UpperMaskAbsAmpList";
        public const string UpperMaskRelAmpList="PvT_UpperMaskRelAmpList";
        /// <summary>
        /// UpperMaskRelAmpStorageList is the only Storage key, and the lower side has no matching
        /// entry, so it falls outside the Upper/Lower mirroring.
        /// </summary>
        public const string UpperMaskRelAmpStorageList="PvT_UpperMaskRelAmpStorageList";
        public const string UpperMaskTimePointsList="PvT_UpperMaskTimePointsList";
        public const string UpperMaskPoints="PvT_UpperMaskPoints";
    }
}
