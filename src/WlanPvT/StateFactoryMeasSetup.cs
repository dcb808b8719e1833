/*
 * Creates and configures the setup parameters for the PvT measurement. These cover display and
 * capture margins, ramp and burst timing, ramp threshold levels, trace length, mask choice, custom
 * upper and lower mask lists, the limit-fail mode and an enhancement switch. The constructor runs
 * three steps in a fixed order. Initialize allocates every parameter object and sets its
 * presentation, stepping, save/recall type and SCPI commands; BindKey then assigns lookup keys;
 * SetMinMaxDefValue sets defaults, current values and ranges. The later steps write to objects
 * that only the first step creates, so swapping the order would dereference null fields.
 */
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.PlatformDatabase;
using Keysight.Ccl.Api.UI;
using System.Diagnostics;
using BriroDor.Application.ResourceCatalog;

using BriroDor.Common;
using BriroDor.FrameworkPresentation;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.GpsaEngine;

namespace BriroDor.Measurements.WlanPvT
{
    /// <summary>
    /// Derives from StateFactoryBase, which the constructor hands a fixed factory name; each field
    /// below is filled only by the constructor's three steps and never replaced afterwards in the
    /// code shown.
    /// </summary>
    [DesignerCategory("")] // prevent this class from being shown in windows forms Designer
    public class StateFactoryMeasSetup : BriroDor.Application.StateFactoryBase
    {
        #region  Member
		/// <summary>
		/// Display margin and the two extra capture times are set not customer-visible, have empty
		/// display names and are registered with no SCPI command.
		/// </summary>
		private ITimeParameter m_DisplayMarginTime;
		private ITimeParameter m_ExtraHeadingCaptureTime;
		private ITimeParameter m_ExtraTrailingCaptureTime;
		private ITimeParameter m_MaxRampUpTime;
		private ITimeParameter m_MaxRampDownTime;
		private ITimeParameter m_BurstTime;
		private ITimeParameter m_RampTimeLength;
		/// <summary>
		/// Relative amplitudes in dB. The ramp-up pair defaults from -20 to -0.915 and the
		/// ramp-down pair mirrors it, from -0.915 back to -20.
		/// </summary>
		private IRelativeAmplitudeParameter m_UpStartLevel;
		private IRelativeAmplitudeParameter m_UpEndLevel;
		private IRelativeAmplitudeParameter m_DownStartLevel;
		private IRelativeAmplitudeParameter m_DownEndLevel;
		/// <summary>
		/// Trace length in points, default 2000 and limited to 50..20000 by SetMinMaxDefValue;
		/// unlike the other customer-visible fields, no SCPI command is registered for it.
		/// </summary>
		private IIntParameter m_PointsInResultTrace;
		private IEnumParameter m_MaskSelection;
		/// <summary>
		/// Each custom mask is described by three parallel lists (absolute, relative, time) plus a
		/// point count. The defaults give every list four entries and the count a default of 4, so
		/// they agree; the upper-mask fields use the same layout.
		/// </summary>
		private IListParameter m_CustLowMaskAbs;
		private IListParameter m_CustLowMaskRel;
		private IListParameter m_CustLowMaskTime;
		private IIntParameter m_CustLowMaskPoint;
		private IListParameter m_CustUpMaskAbs;
		private IListParameter m_CustUpMaskRel;
		private IListParameter m_CustUpMaskTime;
		private IIntParameter m_CustUpMaskPoint;
		/// <summary>
		/// These two get their key, default and current value inside Initialize rather than in
		/// BindKey and SetMinMaxDefValue.
		/// </summary>
		private IEnumParameter m_LimitFail;
		private IBooleanParameter m_PvtEnhancement;
		#endregion

		#region Constructor
		public StateFactoryMeasSetup(BriroDor.InstInterfaces.IDataDictionary data) : base("MeasSetupParamsStateFactory")
		{
			Initialize(data);
			BindKey();
			SetMinMaxDefValue();
		}
		#endregion

		/// <summary>
		/// Fills every field with a new parameter object, then sets visibility, display name,
		/// format, save/recall type, step providers and SCPI command plus aliases; mask list
		/// defaults are built from the shared scratch array.
		/// </summary>
		void Initialize(IDataDictionary data)
		{
			// Scratch buffer of four doubles shared by all six mask lists; it is refilled with one
			// constant before each ListValue is built from it, so no list starts from the previous
			// list's numbers.
			double[] arr = new double[4];

            //-----------------------------------------------
            //              Parameter Def;
            //-----------------------------------------------
			#region "Parameter Def;"
			m_DisplayMarginTime = new TimeParameter();
			m_ExtraHeadingCaptureTime = new TimeParameter();
			m_ExtraTrailingCaptureTime = new TimeParameter();
			m_MaxRampUpTime = new TimeParameter();
			m_MaxRampDownTime = new TimeParameter();
			m_BurstTime = new TimeParameter();
			m_RampTimeLength = new TimeParameter();
			m_UpStartLevel = new RelativeAmplitudeParameter();
			m_UpEndLevel = new RelativeAmplitudeParameter();
			m_DownStartLevel = new RelativeAmplitudeParameter();
			m_DownEndLevel = new RelativeAmplitudeParameter();
			m_PointsInResultTrace = new IntParameter();
			m_MaskSelection = new EnumParameter<MaskSelection>(true);
			m_CustLowMaskAbs = new ListParameter();
			m_CustLowMaskRel = new ListParameter();
			m_CustLowMaskTime = new ListParameter();
			m_CustLowMaskPoint = new IntParameter();
			m_CustUpMaskAbs = new ListParameter();
			m_CustUpMaskRel = new ListParameter();
			m_CustUpMaskTime = new ListParameter();
			m_CustUpMaskPoint = new IntParameter();
			m_LimitFail = new EnumParameter<Fail>(true);
			m_PvtEnhancement = new BooleanParameter();
			#endregion
            //-----------------------------------------------
            //              Copy Parameter;
            //-----------------------------------------------
			#region "Copy Parameter;"
			m_DisplayMarginTime.CustomerVisible = false;
			m_DisplayMarginTime.DisplayName = "";
			m_DisplayMarginTime.DynamicMax = null;
			m_DisplayMarginTime.DynamicMin = null;
			m_DisplayMarginTime.EntryQuantizer = null;
			m_DisplayMarginTime.FormatString = @"{0:A3}s";
			m_DisplayMarginTime.FormattedValue = "100 ns";
			m_DisplayMarginTime.NanAllowed = false;
			m_DisplayMarginTime.SaveRecallType = 22;
			m_ExtraHeadingCaptureTime.CustomerVisible = false;
			m_ExtraHeadingCaptureTime.DisplayName = "";
			m_ExtraHeadingCaptureTime.DynamicMax = null;
			m_ExtraHeadingCaptureTime.DynamicMin = null;
			m_ExtraHeadingCaptureTime.EntryQuantizer = null;
			m_ExtraHeadingCaptureTime.FormatString = @"{0:A3}s";
			m_ExtraHeadingCaptureTime.FormattedValue = "100 ns";
			m_ExtraHeadingCaptureTime.NanAllowed = false;
			m_ExtraHeadingCaptureTime.SaveRecallType = 22;
			m_ExtraTrailingCaptureTime.CustomerVisible = false;
			m_ExtraTrailingCaptureTime.DisplayName = "";
			m_ExtraTrailingCaptureTime.DynamicMax = null;
			m_ExtraTrailingCaptureTime.DynamicMin = null;
			m_ExtraTrailingCaptureTime.EntryQuantizer = null;
			m_ExtraTrailingCaptureTime.FormatString = @"{0:A3}s";
			m_ExtraTrailingCaptureTime.FormattedValue = "100 ns";
			m_ExtraTrailingCaptureTime.NanAllowed = false;
			m_ExtraTrailingCaptureTime.SaveRecallType = 22;
			// Integer parameter, so only name, format, quantizer and formatted text are set; no
			// NanAllowed or dynamic limits apply here.
			m_PointsInResultTrace.CustomerVisible = true;
			m_PointsInResultTrace.DisplayName = "Points In Trace";
			m_PointsInResultTrace.EntryQuantizer = null;
			m_PointsInResultTrace.FormatString = @"{0:D}";
			m_PointsInResultTrace.FormattedValue = "2000";
			m_PointsInResultTrace.SaveRecallType = 22;
			m_MaxRampUpTime.CustomerVisible = true;
			m_MaxRampUpTime.DisplayName = "Max Ramp Up Time";
			m_MaxRampUpTime.DynamicMax = null;
			m_MaxRampUpTime.DynamicMin = null;
			m_MaxRampUpTime.EntryQuantizer = null;
			m_MaxRampUpTime.FormatString = @"{0:A3}s";
			m_MaxRampUpTime.FormattedValue = "100 ns";
			m_MaxRampUpTime.NanAllowed = false;
			// Two constant step sizes, 1 µs for StepProvider and 0.1 µs for RpgProvider; one
			// StepProvider step from the 2 µs default gives 3 µs, still under the 10 µs maximum.
			m_MaxRampUpTime.StepProvider = new ConstantStepProvider(0.000001);
			m_MaxRampUpTime.RpgProvider = new ConstantStepProvider(1E-07);
			m_MaxRampUpTime.SaveRecallType = 22;
			// Both the primary command and the alias are registered for the same object, so either
			// SCPI spelling addresses this one limit; both flags are true here.
			SetScpiCommand(m_MaxRampUpTime, ":CALCulate:PVTime:LIMit:RUTime", true, true);
			SetScpiCommandAlias(m_MaxRampUpTime, ":CALCulate:PVTime:LIMit:URTime", true, true);
			m_MaxRampDownTime.CustomerVisible = true;
			m_MaxRampDownTime.DisplayName = "Max Ramp Down Time";
			m_MaxRampDownTime.DynamicMax = null;
			m_MaxRampDownTime.DynamicMin = null;
			m_MaxRampDownTime.EntryQuantizer = null;
			m_MaxRampDownTime.FormatString = @"{0:A3}s";
			m_MaxRampDownTime.FormattedValue = "100 ns";
			m_MaxRampDownTime.NanAllowed = false;
			m_MaxRampDownTime.StepProvider = new ConstantStepProvider(0.000001);
			m_MaxRampDownTime.RpgProvider = new ConstantStepProvider(1E-07);
			m_MaxRampDownTime.SaveRecallType = 22;
			SetScpiCommand(m_MaxRampDownTime, ":CALCulate:PVTime:LIMit:RDTime", true, true);
			SetScpiCommandAlias(m_MaxRampDownTime, ":CALCulate:PVTime:LIMit:DRTime", true, true);
			m_BurstTime.CustomerVisible = true;
			m_BurstTime.DisplayName = "Burst Time";
			m_BurstTime.DynamicMax = null;
			m_BurstTime.DynamicMin = null;
			m_BurstTime.EntryQuantizer = null;
			m_BurstTime.FormatString = @"{0:A6}s";
			m_BurstTime.FormattedValue = "100 ns";
			m_BurstTime.NanAllowed = false;
			m_BurstTime.StepProvider = new ConstantStepProvider(0.000001);
			m_BurstTime.RpgProvider = new ConstantStepProvider(1E-07);
			m_BurstTime.SaveRecallType = 22;
			// Uses the single-argument overloads: one primary command and two aliases, three SCPI
			// spellings for the one burst time.
			SetScpiCommand(m_BurstTime, "[:SENSe]:PVTime:BURSt:TIME");
			SetScpiCommandAlias(m_BurstTime, "[:SENSe]:PVTime:BURSt:WIDTh");
			SetScpiCommandAlias(m_BurstTime, "[:SENSe]:PVTime:BURSt");
			m_RampTimeLength.CustomerVisible = true;
			m_RampTimeLength.DisplayName = "Ramp Time Length";
			m_RampTimeLength.DynamicMax = null;
			m_RampTimeLength.DynamicMin = null;
			m_RampTimeLength.EntryQuantizer = null;
			m_RampTimeLength.FormatString = @"{0:A5}s";
			m_RampTimeLength.FormattedValue = "100 ns";
			m_RampTimeLength.NanAllowed = false;
			m_RampTimeLength.StepProvider = new ConstantStepProvider(0.000001);
			m_RampTimeLength.RpgProvider = new ConstantStepProvider(1E-07);
			m_RampTimeLength.SaveRecallType = 22;
			// The ramp time length takes the same 1 µs and 0.1 µs steps as the ramp limits, with
			// one alias.
			SetScpiCommand(m_RampTimeLength, "[:SENSe]:PVTime:RSLength");
			SetScpiCommandAlias(m_RampTimeLength, "[:SENSe]:PVTime:RTIMe");
			m_UpStartLevel.CustomerVisible = true;
			m_UpStartLevel.DisplayName = "Ramp Up Start Level";
			m_UpStartLevel.DynamicMax = null;
			m_UpStartLevel.DynamicMin = null;
			m_UpStartLevel.EntryQuantizer = null;
			m_UpStartLevel.FormatString = "{0:A4}dB";
			m_UpStartLevel.FormattedValue = "-20.000 dB";
			m_UpStartLevel.NanAllowed = false;
			// Level steps are 10 dB for StepProvider and 1 dB for RpgProvider; one StepProvider
			// step up from the -20 dB default gives -10 dB, inside the -120..0 dB range.
			m_UpStartLevel.StepProvider = new ConstantStepProvider(10);
			m_UpStartLevel.RpgProvider = new ConstantStepProvider(1);
			m_UpStartLevel.SaveRecallType = 22;
			// Ramp-up start and stop thresholds map to UP:STARt and UP:STOP; the ramp-down pair
			// below uses DOWN:STARt and DOWN:STOP.
			SetScpiCommand(m_UpStartLevel, "[:SENSe]:PVTime:THReshold:UP:STARt");
			m_UpEndLevel.CustomerVisible = true;
			m_UpEndLevel.DisplayName = "Ramp Up End Level";
			m_UpEndLevel.DynamicMax = null;
			m_UpEndLevel.DynamicMin = null;
			m_UpEndLevel.EntryQuantizer = null;
			m_UpEndLevel.FormatString = "{0:A4}dB";
			m_UpEndLevel.FormattedValue = "-0.915 dB";
			m_UpEndLevel.NanAllowed = false;
			m_UpEndLevel.StepProvider = new ConstantStepProvider(10);
			m_UpEndLevel.RpgProvider = new ConstantStepProvider(1);
			m_UpEndLevel.SaveRecallType = 22;
			SetScpiCommand(m_UpEndLevel, "[:SENSe]:PVTime:THReshold:UP:STOP");
			m_DownStartLevel.CustomerVisible = true;
			m_DownStartLevel.DisplayName = "Ramp Down Start Level";
			m_DownStartLevel.DynamicMax = null;
			m_DownStartLevel.DynamicMin = null;
			m_DownStartLevel.EntryQuantizer = null;
			m_DownStartLevel.FormatString = "{0:A4}dB";
			m_DownStartLevel.FormattedValue = "-0.915 dB";
			m_DownStartLevel.NanAllowed = false;
			m_DownStartLevel.StepProvider = new ConstantStepProvider(10);
			m_DownStartLevel.RpgProvider = new ConstantStepProvider(1);
			m_DownStartLevel.SaveRecallType = 22;
			SetScpiCommand(m_DownStartLevel, "[:SENSe]:PVTime:THReshold:DOWN:STARt");
			m_DownEndLevel.CustomerVisible = true;
			m_DownEndLevel.DisplayName = "Ramp Down End Level";
			m_DownEndLevel.DynamicMax = null;
			m_DownEndLevel.DynamicMin = null;
			m_DownEndLevel.EntryQuantizer = null;
			m_DownEndLevel.FormatString = "{0:A4}dB";
			m_DownEndLevel.FormattedValue = "-20.000 dB";
			m_DownEndLevel.NanAllowed = false;
			m_DownEndLevel.StepProvider = new ConstantStepProvider(10);
			m_DownEndLevel.RpgProvider = new ConstantStepProvider(1);
			m_DownEndLevel.SaveRecallType = 22;
			SetScpiCommand(m_DownEndLevel, "[:SENSe]:PVTime:THReshold:DOWN:STOP");
			m_MaskSelection.SaveRecallType = 22;
			// Mask selection gets only its save/recall type and SCPI command here; its Standard
			// default and value are set in SetMinMaxDefValue, and no display properties are
			// assigned.
			SetScpiCommand(m_MaskSelection, "[:SENSe]:PVTime:MASK:SELect", true, true);
			// Lower absolute default: four entries of -200.
			for(int i = 0; i < 4; i++)
			{
				arr[i] = -200;
			}
			m_CustLowMaskAbs.DefaultValue = new ListValue(arr);
			m_CustLowMaskAbs.SaveRecallType = 22;
			SetScpiCommand(m_CustLowMaskAbs, "[:SENSe]:PVTime:MASK:LIST:LOWer:ABSolute", true, true);
			// Lower relative default: four entries of 100.
			for(int i = 0; i < 4; i++)
			{
				arr[i] = 100;
			}
			m_CustLowMaskRel.DefaultValue = new ListValue(arr);
			m_CustLowMaskRel.SaveRecallType = 22;
			SetScpiCommand(m_CustLowMaskRel, "[:SENSe]:PVTime:MASK:LIST:LOWer:RELative", true, true);
			// Lower time default: four entries of 0.
			for(int i = 0; i < 4; i++)
			{
				arr[i] = 0;
			}
			m_CustLowMaskTime.DefaultValue = new ListValue(arr);
			m_CustLowMaskTime.SaveRecallType = 22;
			SetScpiCommand(m_CustLowMaskTime, "[:SENSe]:PVTime:MASK:LIST:LOWer:TIME", true, true);
			// Default count of 4 matches the four entries in each lower list.
			m_CustLowMaskPoint.DefaultValue = 4;
			m_CustLowMaskPoint.SaveRecallType = 22;
			// The point counts pass false as the first flag, while every other parameter
			// registered with flags passes true, true.
			SetScpiCommand(m_CustLowMaskPoint, "[:SENSe]:PVTime:MASK:LIST:LOWer:POINts", false, true);
			// The upper-mask defaults repeat the lower ones in the same order: -200 absolute, 100
			// relative, 0 time, with a count of 4.
			for(int i = 0; i < 4; i++)
			{
				arr[i] = -200;
			}
			m_CustUpMaskAbs.DefaultValue = new ListValue(arr);
			m_CustUpMaskAbs.SaveRecallType = 22;
			SetScpiCommand(m_CustUpMaskAbs, "[:SENSe]:PVTime:MASK:LIST:UPPer:ABSolute", true, true);
			for(int i = 0; i < 4; i++)
			{
				arr[i] = 100;
			}
			m_CustUpMaskRel.DefaultValue = new ListValue(arr);
			m_CustUpMaskRel.SaveRecallType = 22;
			SetScpiCommand(m_CustUpMaskRel, "[:SENSe]:PVTime:MASK:LIST:UPPer:RELative", true, true);
			for(int i = 0; i < 4; i++)
			{
				arr[i] = 0;
			}
			m_CustUpMaskTime.DefaultValue = new ListValue(arr);
			m_CustUpMaskTime.SaveRecallType = 22;
			SetScpiCommand(m_CustUpMaskTime, "[:SENSe]:PVTime:MASK:LIST:UPPer:TIME", true, true);
			m_CustUpMaskPoint.DefaultValue = 4;
			m_CustUpMaskPoint.SaveRecallType = 22;
			SetScpiCommand(m_CustUpMaskPoint, "[:SENSe]:PVTime:MASK:LIST:UPPer:POINts", false, true);
			// The same key string is written again in BindKey; both writes agree, so the duplicate
			// changes nothing.
			m_LimitFail.Key = "PvT_Fail";
			// Default is Fail.BOTH, and Value is copied from it at once, because SetMinMaxDefValue
			// does not touch this parameter.
			m_LimitFail.DefaultValue = Fail.BOTH;
			m_LimitFail.Value = m_LimitFail.DefaultValue;
			m_LimitFail.SaveRecallType = 22;
			SetScpiCommand(m_LimitFail, ":CALCulate:PVTime:FAIL", true, true);
			// The primary command sits under :CALCulate and the alias under the [:SENSe] branch;
			// both reach the same enum.
			SetScpiCommandAlias(m_LimitFail, "[:SENSe]:PVTime:LIST:FAIL", true, true);
			// This key is set only here; BindKey does not assign it, and its prefix is spelled
			// "Pvt_" rather than "PvT_". Default and value are false.
			m_PvtEnhancement.Key = "Pvt_Enhancement";
			m_PvtEnhancement.DefaultValue = false;
			m_PvtEnhancement.Value = m_PvtEnhancement.DefaultValue;
			m_PvtEnhancement.SaveRecallType = 22;
			SetScpiCommand(m_PvtEnhancement, "[:SENSe]:PVTime:ENHanced[:STATe]", true, true);
			#endregion

		}
		/// <summary>
		/// Gives every parameter except m_PvtEnhancement a "PvT_" key. It needs the objects created
		/// by Initialize, and it repeats the m_LimitFail key set there.
		/// </summary>
		void BindKey()
		{
			m_DisplayMarginTime.Key = "PvT_DisplayMarginTime";
			m_ExtraHeadingCaptureTime.Key = "PvT_ExtraHeadingCaptureTime";
			m_ExtraTrailingCaptureTime.Key = "PvT_ExtraTrailingCaptureTime";
			m_MaxRampUpTime.Key = "PvT_MaxRampUpTime";
			m_MaxRampDownTime.Key = "PvT_MaxRampDownTime";
			m_BurstTime.Key = "PvT_BurstTime";
			m_RampTimeLength.Key = "PvT_RampTimeLength";
			m_UpStartLevel.Key = "PvT_UpStartLevel";
			m_UpEndLevel.Key = "PvT_UpEndLevel";
			m_DownStartLevel.Key = "PvT_DownStartLevel";
			m_DownEndLevel.Key = "PvT_DownEndLevel";
			m_PointsInResultTrace.Key = "PvT_PointsInResultTrace";
			m_MaskSelection.Key = "PvT_MaskSelection";
			m_CustLowMaskAbs.Key = "PvT_CustLowMaskAbs";
			m_CustLowMaskRel.Key = "PvT_CustLowMaskRel";
			m_CustLowMaskTime.Key = "PvT_CustLowMaskTime";
			m_CustLowMaskPoint.Key = "PvT_CustLowMaskPoint";
			m_CustUpMaskAbs.Key = "PvT_CustUpMaskAbs";
			m_CustUpMaskRel.Key = "PvT_CustUpMaskRel";
			m_CustUpMaskTime.Key = "PvT_CustUpMaskTime";
			m_CustUpMaskPoint.Key = "PvT_CustUpMaskPoint";
			m_LimitFail.Key = "PvT_Fail";
		}
		/// <summary>
		/// For each scalar parameter it sets DefaultValue, copies it into Value, then sets MaxValue
		/// and MinValue. Each default lies inside its range, for example burst time 965.455 µs
		/// within 1 µs..20 ms. Mask lists, point counts, limit-fail and enhancement are not handled
		/// here.
		/// </summary>
		void SetMinMaxDefValue()
		{
			// Display margin defaults to 0.2 ms in 0..10 ms; heading capture to 0.3 ms in 0..10
			// ms; trailing capture to 5 ms in the wider 0..100 ms.
			m_DisplayMarginTime.DefaultValue = 0.0002;
			m_DisplayMarginTime.Value = m_DisplayMarginTime.DefaultValue;
			m_DisplayMarginTime.MaxValue = 0.01;
			m_DisplayMarginTime.MinValue = 0;
			m_ExtraHeadingCaptureTime.DefaultValue = 0.0003;
			m_ExtraHeadingCaptureTime.Value = m_ExtraHeadingCaptureTime.DefaultValue;
			m_ExtraHeadingCaptureTime.MaxValue = 0.01;
			m_ExtraHeadingCaptureTime.MinValue = 0;
			m_ExtraTrailingCaptureTime.DefaultValue = 0.005;
			m_ExtraTrailingCaptureTime.Value = m_ExtraTrailingCaptureTime.DefaultValue;
			m_ExtraTrailingCaptureTime.MaxValue = 0.1;
			m_ExtraTrailingCaptureTime.MinValue = 0;
			// The 2000-point default sits inside 50..20000.
			m_PointsInResultTrace.DefaultValue = 2000;
			m_PointsInResultTrace.Value = m_PointsInResultTrace.DefaultValue;
			m_PointsInResultTrace.MaxValue = 20000;
			m_PointsInResultTrace.MinValue = 50;
			// Only a default and value are set for the mask choice; as an enum it takes no min or
			// max.
			m_MaskSelection.DefaultValue = MaskSelection.Standard;
			m_MaskSelection.Value = m_MaskSelection.DefaultValue;
			// Both ramp limits default to 2 µs in 0.1..10 µs; the 0.1 µs minimum equals their
			// RpgProvider step.
			m_MaxRampDownTime.DefaultValue = 0.000002;
			m_MaxRampDownTime.Value = m_MaxRampDownTime.DefaultValue;
			m_MaxRampDownTime.MaxValue = 0.00001;
			m_MaxRampDownTime.MinValue = 0.0000001;
			m_MaxRampUpTime.DefaultValue = 0.000002;
			m_MaxRampUpTime.Value = m_MaxRampUpTime.DefaultValue;
			m_MaxRampUpTime.MaxValue = 0.00001;
			m_MaxRampUpTime.MinValue = 0.0000001;
			// 0.000965455 s is 965.455 µs; the range runs from 1 µs up to 20 ms.
			m_BurstTime.DefaultValue = 0.000965455;
			m_BurstTime.Value = m_BurstTime.DefaultValue;
			m_BurstTime.MaxValue = 0.02;
			m_BurstTime.MinValue = 0.000001;
			// Ramp time length defaults to 15 µs within 1..50 µs.
			m_RampTimeLength.DefaultValue = 0.000015;
			m_RampTimeLength.Value = m_RampTimeLength.DefaultValue;
			m_RampTimeLength.MaxValue = 0.00005;
			m_RampTimeLength.MinValue = 0.000001;
			// All four levels share the -120..0 dB range; with 0 dB as the maximum, every
			// threshold is at or below the reference level.
			m_UpStartLevel.DefaultValue = -20;
			m_UpStartLevel.Value = m_UpStartLevel.DefaultValue;
			m_UpStartLevel.MaxValue = 0;
			m_UpStartLevel.MinValue = -120;
			m_UpEndLevel.DefaultValue = -0.915;
			m_UpEndLevel.Value = m_UpEndLevel.DefaultValue;
			m_UpEndLevel.MaxValue = 0;
			m_UpEndLevel.MinValue = -120;
			m_DownStartLevel.DefaultValue = -0.915;
			m_DownStartLevel.Value = m_DownStartLevel.DefaultValue;
			m_DownStartLevel.MaxValue = 0;
			m_DownStartLevel.MinValue = -120;
			m_DownEndLevel.DefaultValue = -20;
			m_DownEndLevel.Value = m_DownEndLevel.DefaultValue;
			m_DownEndLevel.MaxValue = 0;
			m_DownEndLevel.MinValue = -120;
		}
		void CopyToScpiArray(IParameterArray array, SAListParameterArray<double> scpiListArray, System.Type elementType, int indexOfScpiArray)
		{
		}
	}
}
