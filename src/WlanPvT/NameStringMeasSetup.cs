using System;
using System.ComponentModel;
using System.Diagnostics;

using BriroDor.Vsa;

namespace BriroDor.Measurements.WlanPvT
{ 
    /// <summary>
    /// These strings are all the names of Burst Power Measurement Setup.
    /// Each names must be unique and are not localized.
    /// </summary>
    [DesignerCategory("")]

    public class NameStringMeasSetup
    {
        /// <summary>Slot Number</summary>
        public const string SlotNum = "PvT_SlotNum";
        /// <summary>Display Margin Time</summary>
        public const string DisplayMarginTime = "PvT_DisplayMarginTime";
        /// <summary>Extra Heading Time</summary>
        public const string ExtraHeadingCaptureTime = "PvT_ExtraHeadingCaptureTime";
        /// <summary>Extra Trailing Time</summary>
        public const string ExtraTrailingCaptureTime = "PvT_ExtraTrailingCaptureTime";
        /// <summary>Burst Sync</summary>
        public const string BurstSync = "PvT_BurstSync";
        /// <summary>Burst Slope Threshold</summary>
        public const string BurstSlopeThreshold = "PvT_BurstSlopeThreshold";
        /// <summary>Burst Slope Detect Period</summary>
        public const string BurstSlopeDetectPeriod = "PvT_BurstSlopeDetectPeriod";
        /// <summary> Ramp Time Length Down </summary>
        public const string MaxRampDownTime = "PvT_MaxRampDownTime";
        /// <summary> Ramp Time Length Up </summary>
        public const string MaxRampUpTime = "PvT_MaxRampUpTime";
        /// <summary>BTS off Power</summary>
        public const string BTSOffPower = "PvT_BTSOffPower";
        /// <summary>UE off Power</summary>
        public const string UEOffPower = "PvT_UEOffPower";
        /// <summary>Burst Threshold Level</summary>
        public const string ThresholdLevel = "PvT_ThresholdLevel";
        /// <summary>Threshold Type</summary>
        public const string ThresholdType = "PvT_ThresholdType";
        /// <summary>Threshold Level State</summary>
        public const string ThresholdLvlState = "PvT_ThresholdLvlState";
        /// <summary>Abs Amp Threshold for InputBuffer</summary>
        public const string AbsAmpThresholdInputBuffer = "PvT_AbsAmpThresholdInputBuffer";  
        /// <summary>Rel Amp Threshold for InputBuffer</summary>
        public const string RelAmpThresholdInputBuffer = "PvT_RelAmpThresholdInputBuffer";
        /// <summary>Abs Amp Threshold </summary>
        public const string AbsAmpThreshold = "PVT_AbsAmpThreshold";
        /// <summary>Rel Amp Threshold </summary>
        public const string RelAmpThreshold = "PVT_RelAmpThreshold";
   	    /// <summary>Noise Floor</summary>
        public const string NoiseFloor = "PvT_NoiseFloor";
        /// <summary>HW Video Decimation Auto</summary>
        public const string HWVideoDecimationAuto = "PvT_HWVideoDecimationAuto";
        /// <summary>HW Video Decimation</summary>
        public const string HWVideoDecimation = "PvT_HWVideoDecimation";
        /// <summary>Points in Result Trace</summary>
        public const string PointsInResultTrace = "PvT_PointsInResultTrace";

/// <summary>Upper Fail Condition Array</summary>
        public const string UpperFailConditionListArray = "PvT_UpperFailConditionListArray";
        /// <summary>
        /// The _BS and _MS keys hold the base station and mobile station versions of the fail
        /// condition array next to the shared list key above. All three strings must stay distinct,
        /// because settings are stored and looked up by these exact values.
        /// </summary>
        public const string UpperFailConditionArray_BS = "PvT_UpperFailConditionArray_BS";
        /// <summary>
        /// The mobile station key differs from the base station key only by its suffix. Renaming
        /// either value means settings saved under the old string are no longer found.
        /// </summary>
        public const string UpperFailConditionArray_MS = "PvT_UpperFailConditionArray_MS";
        /// <summary>Upper Abs Start Array</summary>
        public const string UpperAbsStartListArray = "PvT_UpperAbsStartListArray";
        /// <summary>
        /// This key and the next one follow the same _BS/_MS pattern as the fail condition keys.
        /// Keep the suffixes identical across all mask arrays so both station types can be handled
        /// by one naming rule.
        /// </summary>
        public const string UpperAbsStartArray_BS = "PvT_UpperAbsStartArray_BS";
        /// <summary>
        /// The string value, not the constant name, is the stored key, so it must stay stable once
        /// settings have been saved with it.
        /// </summary>
        public const string UpperAbsStartArray_MS = "PvT_UpperAbsStartArray_MS";
        /// <summary>Upper Abs Stop Auto Array</summary>
        public const string UpperAbsStopAutoListArray = "PvT_UpperAbsStopAutoListArray";
        /// <summary>
        /// These are the station-specific keys for the upper absolute stop auto array. The auto
        /// array has its own keys, separate from the upper absolute stop array below, so the two
        /// can be set independently.
        /// </summary>
        public const string UpperAbsStopAutoArray_BS = "PvT_UpperAbsStopAutoArray_BS";
        public const string UpperAbsStopAutoArray_MS = "PvT_UpperAbsStopAutoArray_MS";
        /// <summary>Upper Abs Stop Array</summary>
        public const string UpperAbsStopListArray = "PvT_UpperAbsStopListArray";
        /// <summary>
        /// These are the station-specific keys for the upper absolute stop array. They must not
        /// collide with the stop auto keys above.
        /// </summary>
        public const string UpperAbsStopArray_BS = "PvT_UpperAbsStopArray_BS";
        public const string UpperAbsStopArray_MS = "PvT_UpperAbsStopArray_MS";
        /// <summary>Upper Rel Start Array</summary>
        public const string UpperRelStartListArray = "PvT_UpperRelStartListArray";
        /// <summary>
        /// The upper relative start keys repeat the absolute layout with Rel in place of Abs. The
        /// Abs and Rel values must stay distinct.
        /// </summary>
        public const string UpperRelStartArray_BS = "PvT_UpperRelStartArray_BS";
        public const string UpperRelStartArray_MS = "PvT_UpperRelStartArray_MS";
        /// <summary>Upper Rel Stop Auto Array</summary>
        public const string UpperRelStopAutoListArray = "PvT_UpperRelStopAutoListArray";
        /// <summary>
        /// These are the station-specific keys for the upper relative stop auto array.
        /// </summary>
        public const string UpperRelStopAutoArray_BS = "PvT_UpperRelStopAutoArray_BS";
        public const string UpperRelStopAutoArray_MS = "PvT_UpperRelStopAutoArray_MS";
        /// <summary>Upper Rel Stop Array</summary>
        public const string UpperRelStopListArray = "PvT_UpperRelStopListArray";
        /// <summary>
        /// These are the station-specific keys for the upper relative stop array.
        /// </summary>
        public const string UpperRelStopArray_BS = "PvT_UpperRelStopArray_BS";
        public const string UpperRelStopArray_MS = "PvT_UpperRelStopArray_MS";
      
        /// <summary>Lower Fail Condition Array</summary>
        public const string LowerFailConditionListArray = "PvT_LowerFailConditionListArray";
        /// <summary>
        /// The lower mask keys mirror the upper ones with Lower in place of Upper. Every lower key
        /// must stay distinct from its upper counterpart, because both sets share one name space.
        /// </summary>
        public const string LowerFailConditionArray_BS = "PvT_LowerFailConditionArray_BS";
        public const string LowerFailConditionArray_MS = "PvT_LowerFailConditionArray_MS";
        /// <summary>Lower Abs Start Array</summary>
        public const string LowerAbsStartListArray = "PvT_LowerAbsStartListArray";
        /// <summary>
        /// These are the station-specific keys for the lower absolute start array.
        /// </summary>
        public const string LowerAbsStartArray_BS = "PvT_LowerAbsStartArray_BS";
        public const string LowerAbsStartArray_MS = "PvT_LowerAbsStartArray_MS";
        /// <summary>Lower Abs Stop Auto Array</summary>
        public const string LowerAbsStopAutoListArray = "PvT_LowerAbsStopAutoListArray";
        /// <summary>
        /// These are the station-specific keys for the lower absolute stop auto array.
        /// </summary>
        public const string LowerAbsStopAutoArray_BS = "PvT_LowerAbsStopAutoArray_BS";
        public const string LowerAbsStopAutoArray_MS = "PvT_LowerAbsStopAutoArray_MS";
        /// <summary>Lower Abs Stop Array</summary>
        public const string LowerAbsStopListArray = "PvT_LowerAbsStopListArray";
        /// <summary>
        /// These are the station-specific keys for the lower absolute stop array.
        /// </summary>
        public const string LowerAbsStopArray_BS = "PvT_LowerAbsStopArray_BS";
        public const string LowerAbsStopArray_MS = "PvT_LowerAbsStopArray_MS";
        /// <summary>Lower Rel Start Array</summary>
        public const string LowerRelStartListArray = "PvT_LowerRelStartListArray";
        /// <summary>
        /// These are the station-specific keys for the lower relative start array.
        /// </summary>
        public const string LowerRelStartArray_BS = "PvT_LowerRelStartArray_BS";
        public const string LowerRelStartArray_MS = "PvT_LowerRelStartArray_MS";
        /// <summary>Lower Rel Stop Auto Array</summary> 
        public const string LowerRelStopAutoListArray = "PvT_LowerRelStopAutoListArray";
        /// <summary>
        /// These are the station-specific keys for the lower relative stop auto array.
        /// </summary>
        public const string LowerRelStopAutoArray_BS = "PvT_LowerRelStopAutoArray_BS";
        public const string LowerRelStopAutoArray_MS = "PvT_LowerRelStopAutoArray_MS";
        /// <summary>Lower Rel Stop Array</summary>
        public const string LowerRelStopListArray = "PvT_LowerRelStopListArray";
        /// <summary>
        /// These are the station-specific keys for the lower relative stop array.
        /// </summary>
        public const string LowerRelStopArray_BS = "PvT_LowerRelStopArray_BS";
        public const string LowerRelStopArray_MS = "PvT_LowerRelStopArray_MS";

        /// <summary>Burst Power Slot State</summary>
        public const string SlotStateListArray = "PvT_SlotStateListArray";
        /// <summary>
        /// The slot state also has a base station and a mobile station variant next to its shared
        /// list key. Its values follow the same suffix rule as the mask arrays.
        /// </summary>
        public const string SlotStateArray_BS = "PvT_SlotStateArray_BS";
        /// <summary>
        /// This mobile station slot state key must stay unique among all keys in this class.
        /// </summary>
        public const string SlotStateArray_MS = "PvT_SlotStateArray_MS";

        /// <summary>Mask Type</summary>
        public const string MaskSelection = "PvT_MaskSelection";
        /// <summary>CustLowMaskAbs</summary>
        public const string CustLowMaskAbs = "PvT_CustLowMaskAbs";
        /// <summary>CustLowMaskRel</summary>
        public const string CustLowMaskRel = "PvT_CustLowMaskRel";
        /// <summary>CustLowMaskTime</summary>
        public const string CustLowMaskTime = "PvT_CustLowMaskTime";
        /// <summary>CustLowMaskPoint</summary>
        public const string CustLowMaskPoint = "PvT_CustLowMaskPoint";
        /// <summary>CustUpMaskAbs</summary>
        public const string CustUpMaskAbs = "PvT_CustUpMaskAbs";
        /// <summary>CustUpMaskRel</summary>
        public const string CustUpMaskRel = "PvT_CustUpMaskRel";
        /// <summary>CustUpMaskTime</summary>
        public const string CustUpMaskTime = "PvT_CustUpMaskTime";
        /// <summary>CustUpMaskPoint</summary>
        public const string CustUpMaskPoint = "PvT_CustUpMaskPoint";
        /// <summary>NoisePowAcqNeeded</summary>
        public const string NoisePowAcqNeeded = "PVTNoisePowerAcquisitionNeeded";
        /// <summary>PredictedDANLAcqNeeded</summary>
        public const string PredictedDANLAcqNeeded = "PVTPredictedDANLAcqNeeded";

        /// <summary>UpStartLevel</summary>
        public const string UpStartLevel = "PvT_UpStartLevel";
        /// <summary>UpEndLevel</summary>
        public const string UpEndLevel = "PvT_UpEndLevel";
        /// <summary>DownStartLevel</summary>
        public const string DownStartLevel = "PvT_DownStartLevel";
        /// <summary>DownEndLevel</summary>
        public const string DownEndLevel = "PvT_DownEndLevel";
        /// <summary>RampTimeLength</summary>
        public const string RampTimeLength = "PvT_RampTimeLength";
        /// <summary>BurstTime</summary>
        public const string BurstTime = "PvT_BurstTime";

        /// <summary>Fail</summary>
        public const string Fail = "PvT_Fail";
        /// <summary>PvtEnhancement</summary>
        public const string PvtEnhancement = "Pvt_Enhancement";
    }
}
