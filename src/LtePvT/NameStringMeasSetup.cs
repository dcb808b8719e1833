/*
 * Defines the string keys for the PvT measurement setup parameters, with no logic or state of its
 * own. In the code shown, StateFactoryMeasSetupLteAdv assigns five of these keys (IbwAutoMan,
 * AutoTimingAdjust, BTSTransientPeriod, Fast70usRMSPowerState and DebugDisableParallel) as
 * parameter Keys. The rest follow naming families: scalar settings, limit tables kept as a list
 * key plus _BS and _MS variants, custom mask points, and a few status flags. Because they are
 * const, any code that matches parameters by key depends on these exact spellings.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using BriroDor.FrameworkCore;
using BriroDor.FrameworkPresentation;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Vsa;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BoolParameters = BriroDor.Measurements.LteFdd.BoolParameters;
using ValueEnumParameters = BriroDor.Measurements.LteFdd.ValueEnumParameters;
using ValueFloatParameters = BriroDor.Measurements.LteFdd.ValueFloatParameters;
using ValueIntParameters = BriroDor.Measurements.LteFdd.ValueIntParameters;
using ValueStringParameters = BriroDor.Measurements.LteFdd.ValueStringParameters;

namespace BriroDor.Measurements.LtePvT
{
	[DesignerCategory("")]
	public class NameStringMeasSetup
	{
		/// <summary>
		/// Each key's text is "PvT_" plus the constant's own name, except where noted below.
		/// Renaming a value therefore changes the key that other code looks up.
		/// </summary>
		public const string SlotNum = "PvT_SlotNum";

		public const string DisplayMarginTime = "PvT_DisplayMarginTime";

		public const string ExtraHeadingCaptureTime = "PvT_ExtraHeadingCaptureTime";

		public const string ExtraTrailingCaptureTime = "PvT_ExtraTrailingCaptureTime";

		public const string BurstSync = "PvT_BurstSync";

		public const string BurstSlopeThreshold = "PvT_BurstSlopeThreshold";

		public const string BurstSlopeDetectPeriod = "PvT_BurstSlopeDetectPeriod";

		public const string MaxRampDownTime = "PvT_MaxRampDownTime";

		public const string MaxRampUpTime = "PvT_MaxRampUpTime";

		/// <summary>
		/// BTSOffPower and UEOffPower are two separate off-power keys, so code that sets one does
		/// not touch the other.
		/// </summary>
		public const string BTSOffPower = "PvT_BTSOffPower";

		public const string UEOffPower = "PvT_UEOffPower";

		public const string ThresholdLevel = "PvT_ThresholdLevel";

		public const string ThresholdType = "PvT_ThresholdType";

		public const string ThresholdLvlState = "PvT_ThresholdLvlState";

		/// <summary>
		/// The input-buffer keys are separate from the AbsAmpThreshold and RelAmpThreshold keys
		/// that follow, so each threshold has both a buffer entry and a value entry.
		/// </summary>
		public const string AbsAmpThresholdInputBuffer = "PvT_AbsAmpThresholdInputBuffer";

		public const string RelAmpThresholdInputBuffer = "PvT_RelAmpThresholdInputBuffer";

		/// <summary>
		/// These two keys use the prefix "PVT_" in upper case, unlike the "PvT_" keys around them.
		/// Code that builds or filters keys by prefix must not assume a single spelling.
		/// </summary>
		public const string AbsAmpThreshold = "PVT_AbsAmpThreshold";

		public const string RelAmpThreshold = "PVT_RelAmpThreshold";

		public const string NoiseFloor = "PvT_NoiseFloor";

		public const string HWVideoDecimationAuto = "PvT_HWVideoDecimationAuto";

		public const string HWVideoDecimation = "PvT_HWVideoDecimation";

		public const string PointsInResultTrace = "PvT_PointsInResultTrace";

		/// <summary>
		/// From here to LowerRelStopArray_MS, each limit item has three keys: a ListArray key plus
		/// _BS and _MS variants. The Upper set and the Lower set each cover FailCondition,
		/// AbsStart, AbsStopAuto, AbsStop, RelStart, RelStopAuto and RelStop, seven items per side.
		/// </summary>
		public const string UpperFailConditionListArray = "PvT_UpperFailConditionListArray";

		public const string UpperFailConditionArray_BS = "PvT_UpperFailConditionArray_BS";

		public const string UpperFailConditionArray_MS = "PvT_UpperFailConditionArray_MS";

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
		/// The Lower keys mirror the Upper keys one for one. Adding an item to one side without the
		/// other leaves the two sets unmatched.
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

		/// <summary>
		/// Slot state follows the same three-key pattern as the limit tables but has no Upper or
		/// Lower split.
		/// </summary>
		public const string SlotStateListArray = "PvT_SlotStateListArray";

		public const string SlotStateArray_BS = "PvT_SlotStateArray_BS";

		public const string SlotStateArray_MS = "PvT_SlotStateArray_MS";

		/// <summary>
		/// The custom mask keys come as a lower set and an upper set, each with Abs, Rel, Time and
		/// Point entries, four per side.
		/// </summary>
		public const string MaskSelection = "PvT_MaskSelection";

		public const string CustLowMaskAbs = "PvT_CustLowMaskAbs";

		public const string CustLowMaskRel = "PvT_CustLowMaskRel";

		public const string CustLowMaskTime = "PvT_CustLowMaskTime";

		public const string CustLowMaskPoint = "PvT_CustLowMaskPoint";

		public const string CustUpMaskAbs = "PvT_CustUpMaskAbs";

		public const string CustUpMaskRel = "PvT_CustUpMaskRel";

		public const string CustUpMaskTime = "PvT_CustUpMaskTime";

		public const string CustUpMaskPoint = "PvT_CustUpMaskPoint";

		/// <summary>
		/// These two keys have no underscore after "PVT", and their text does not match the
		/// constant names. Search for them by value, not by the usual "PvT_" form.
		/// </summary>
		public const string NoisePowAcqNeeded = "PVTNoisePowerAcquisitionNeeded";

		public const string PredictedDANLAcqNeeded = "PVTPredictedDANLAcqNeeded";

		public const string UpStartLevel = "PvT_UpStartLevel";

		public const string UpEndLevel = "PvT_UpEndLevel";

		public const string DownStartLevel = "PvT_DownStartLevel";

		public const string DownEndLevel = "PvT_DownEndLevel";

		public const string RampTimeLength = "PvT_RampTimeLength";

		public const string BTSTransientPeriod = "PvT_BTSTransientPeriod";

		public const string AutoTimingAdjust = "PvT_AutoTimingAdjust";

		/// <summary>
		/// The key text "PvT_IbwAutoMan" is assigned to a field named _spanAutoMan in
		/// StateFactoryMeasSetupLteAdv, so the key and the field name differ.
		/// </summary>
		public const string IbwAutoMan = "PvT_IbwAutoMan";

		public const string AllOffPowerState = "PvT_AllOffPowerState";

		public const string Fast70usRMSPowerState = "PvT_Fast70usRMSPowerState";

		/// <summary>
		/// In StateFactoryMeasSetupLteAdv this key's parameter uses SaveRecallType.None, unlike
		/// every other parameter that factory creates.
		/// </summary>
		public const string DebugDisableParallel = "PvT_DebugDisableParallel";
	}
}
