/*
 * Holds the Y-axis scale settings for the CMMB EVM measurement's trace windows and registers each
 * one against a SCPI command path. The constructor calls InitializeDataObjects first, which gives
 * every parameter its key, limits, default, display format and step providers. SetScpis runs
 * second and passes each parameter with its SCPI path to SetScpiCommand from StateFactoryBase.
 * Each graph has its own group of reference value, scale per division, reference position and
 * auto-scaling parameters. Each reference value's StepProvider is built from the
 * scale-per-division parameter of the same graph.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;


namespace BriroDor.Measurements.CMMBEvmMeasurement
{
	/// <summary>
	/// An empty DesignerCategory keeps Visual Studio from opening this class in the component
	/// designer.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class YScaleParamsStateFactory : StateFactoryBase
	{
		/// <summary>
		/// Stores the data dictionary passed to the constructor.
		/// </summary>
		private IDataDictionary m_Data;

		#region Member Fields
		/// <summary>
		/// Selects between the MER and EVM scale types. Its members are added in
		/// InitializeDataObjects, not here.
		/// </summary>
		private IEnumParameter m_YScaleType = new EnumParameter<ScaleType>(false);

		/// <summary>
		/// The EVM-vs-subcarrier pair is linear and shown in percent, unlike the dB-based MER pair
		/// below.
		/// </summary>
		private IDoubleParameter m_YRefValueLinEVMVsSubcarr = new DoubleParameter();
		private IDoubleParameter m_YScaleDivLinEVMVsSubcarr = new DoubleParameter();

		/// <summary>
		/// Reference values, one per graph. Each is paired with the ScaleDiv, RefPosition and
		/// AutoScaling fields of the same suffix.
		/// </summary>
		private IRelativeAmplitudeParameter m_YRefValueLogMERVsSubcarr = new RelativeAmplitudeParameter();
		private IRelativeAmplitudeParameter m_YRefValueLogAMPVsSubcarr = new RelativeAmplitudeParameter();
		private IDoubleParameter m_YRefValueLinPhaseVsSubcarr = new DoubleParameter();
		private IDoubleParameter m_YRefValueLinGDVsSubcarr = new DoubleParameter();

		/// <summary>
		/// The amplitude-vs-time graph has its own reference, scale, position and auto-scaling set,
		/// separate from the amplitude-vs-subcarrier set.
		/// </summary>
		private IRelativeAmplitudeParameter m_YRefValueLogAMPVsTime = new RelativeAmplitudeParameter();

		private IRelativeAmplitudeParameter m_YScaleDivLogMERVsSubcarr = new RelativeAmplitudeParameter();

		private IRelativeAmplitudeParameter m_YScaleDivLogAMPVsSubcarr = new RelativeAmplitudeParameter();
		private IDoubleParameter m_YScaleDivLinPhaseVsSubcarr = new DoubleParameter();
		private IDoubleParameter m_YScaleDivLinGDVsSubcarr = new DoubleParameter();

		private IRelativeAmplitudeParameter m_YScaleDivLogAMPVsTime = new RelativeAmplitudeParameter();

		/// <summary>
		/// Reference-position enums, one per graph. Each has the same three members: Top, Center
		/// and Bottom.
		/// </summary>
		private IEnumParameter m_YRefPositionLogMERVsSubcarr = new EnumParameter<YRefPosition>(false);
		private IEnumParameter m_YRefPositionLogAMPVsSubcarr = new EnumParameter<YRefPosition>(false);
		private IEnumParameter m_YRefPositionLinPhaseVsSubcarr = new EnumParameter<YRefPosition>(false);
		private IEnumParameter m_YRefPositionLinGDVsSubcarr = new EnumParameter<YRefPosition>(false);

		private IEnumParameter m_YRefPositionLogAMPVsTime = new EnumParameter<YRefPosition>(false);

		/// <summary>
		/// Auto-scaling switches, one per graph, all defaulting to true.
		/// </summary>
		private IBooleanParameter m_YAutoScalingLogMERVsSubcarr = new BooleanParameter();
		private IBooleanParameter m_YAutoScalingLogAMPVsSubcarr = new BooleanParameter();
		private IBooleanParameter m_YAutoScalingLinPhaseVsSubcarr = new BooleanParameter();
		private IBooleanParameter m_YAutoScalingLinGDVsSubcarr = new BooleanParameter();
		private IBooleanParameter m_YAutoScalingLogAMPVsTime = new BooleanParameter();

		/// <summary>
		/// Per-graph once flags. They get keys and defaults of false in InitializeDataObjects, but
		/// SetScpis gives them no SCPI path.
		/// </summary>
		private IBooleanParameter m_MERAutoScalingOnceFlag = new BooleanParameter();
		private IBooleanParameter m_AmpCarrAutoScalingOnceFlag = new BooleanParameter();
		private IBooleanParameter m_PhaseCarrAutoScalingOnceFlag = new BooleanParameter();
		private IBooleanParameter m_GDCarrAutoScalingOnceFlag = new BooleanParameter();
		private IBooleanParameter m_AmpTimeAutoScalingOnceFlag = new BooleanParameter();

		/// <summary>
		/// Protected, so derived factories can reach these per-division values. Neither is passed
		/// to SetScpiCommand here.
		/// </summary>
		protected IRelativeAmplitudeParameter m_yScalePerDivisionMag = new RelativeAmplitudeParameter();
		protected IAmplitudeParameter m_yScalePerDivisionIQ = new AmplitudeParameter();
		#endregion


		//*****************************************************************************
		//  Constructor
		//*****************************************************************************
		public YScaleParamsStateFactory(IDataDictionary dic):base("YScaleParamsStateFactory")
		{
			m_Data = dic;

			// Must run before SetScpis so that every parameter already has its key, limits and
			// enum members when it is registered.
			InitializeDataObjects();

			SetScpis();
		}

		/// <summary>
		/// Initializes the data objects in this state.
		/// </summary>
		private void InitializeDataObjects()
		{
			// Each once flag is set in three steps: key, then DefaultValue, then a matching
			// initial Value.
			m_MERAutoScalingOnceFlag.Key = "MERAutoScaleOnceFlag";
			m_MERAutoScalingOnceFlag.DefaultValue = false;
			m_MERAutoScalingOnceFlag.Value = false;

			m_AmpCarrAutoScalingOnceFlag.Key = "AmpCarrAutoScaleOnceFlag";
			m_AmpCarrAutoScalingOnceFlag.DefaultValue = false;
			m_AmpCarrAutoScalingOnceFlag.Value = false;

			m_PhaseCarrAutoScalingOnceFlag.Key = "PhaseCarrAutoScaleOnceFlag";
			m_PhaseCarrAutoScalingOnceFlag.DefaultValue = false;
			m_PhaseCarrAutoScalingOnceFlag.Value = false;

			m_GDCarrAutoScalingOnceFlag.Key = "GDCarrAutoScaleOnceFlag";
			m_GDCarrAutoScalingOnceFlag.DefaultValue = false;
			m_GDCarrAutoScalingOnceFlag.Value = false;

			m_AmpTimeAutoScalingOnceFlag.Key = "AmpTimeAutoScaleOnceFlag";
			m_AmpTimeAutoScalingOnceFlag.DefaultValue = false;
			m_AmpTimeAutoScalingOnceFlag.Value = m_AmpTimeAutoScalingOnceFlag.DefaultValue;

			// Registered later under the TYPE command. The default is MER, so the MER parameters
			// apply until EVM is chosen.
			m_YScaleType.Key = "YScaleType";
			// The arguments are the enum value, its name, the mnemonic text and a member index.
			// MER is index 0 and EVM is index 1.
			m_YScaleType.Members.Add(new EnumMemberInfo(ScaleType.MER, ScaleType.MER.ToString(), "MER", 0));
			m_YScaleType.Members.Add(new EnumMemberInfo(ScaleType.EVM, ScaleType.EVM.ToString(), "EVM", 1));
			m_YScaleType.DefaultValue = ScaleType.MER;
			m_YScaleType.Value = ScaleType.MER;

			// SaveRecallType.ALL is used for every reference and scale value. The auto-scaling
			// flags use ALL_BUT_PRESET instead.
			m_YRefValueLinEVMVsSubcarr.SaveRecallType = SaveRecallType.ALL;
			m_YRefValueLinEVMVsSubcarr.Key = "YRefValueLinEVMVsSubcarr";
			// The EVM reference is limited to 0 through 500 percent. It cannot go negative, unlike
			// the MER reference.
			m_YRefValueLinEVMVsSubcarr.MinValue = 0.0;
			m_YRefValueLinEVMVsSubcarr.MaxValue = 500.0;
			m_YRefValueLinEVMVsSubcarr.DefaultValue = 0.0;
			m_YRefValueLinEVMVsSubcarr.Value = 0.0;
			// RpgProvider gets a constant step of 0.01, which matches the two decimals of
			// FormatString and Fixed(2).
			m_YRefValueLinEVMVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
			// The .NET F2 format shows two decimals, so 12.3 displays as "12.30" and then takes
			// the "%" suffix.
			m_YRefValueLinEVMVsSubcarr.FormatString = "{0:F2}";
			m_YRefValueLinEVMVsSubcarr.NanAllowed = true;
			// Fixed(2) accuracy matches the two decimals of FormatString.
			m_YRefValueLinEVMVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
			m_YRefValueLinEVMVsSubcarr.FormattedValueSuffix = "%";
			m_YRefValueLinEVMVsSubcarr.DisplayName = "Y Ref";

			// Scale per division for the EVM graph. Its range runs from 0.01 to 50 percent per
			// division, and it defaults to 1.0.
			m_YScaleDivLinEVMVsSubcarr.SaveRecallType = SaveRecallType.ALL;
			m_YScaleDivLinEVMVsSubcarr.Key = "YScaleDivLinEVMVsSubcarr";
			// The lower limit of 0.01 keeps scale per division above zero, and it equals the
			// RpgProvider step of 0.01.
			m_YScaleDivLinEVMVsSubcarr.MinValue = 0.01;
			m_YScaleDivLinEVMVsSubcarr.MaxValue = 50.0;
			m_YScaleDivLinEVMVsSubcarr.DefaultValue = 1.0;
			m_YScaleDivLinEVMVsSubcarr.Value = 1.0;
			m_YScaleDivLinEVMVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
			// StepProvider and RpgProvider are set separately. The ThreePPDStepProvider sets
			// StepProvider, and the constant 0.01 sets RpgProvider.
			m_YScaleDivLinEVMVsSubcarr.StepProvider = new ThreePPDStepProvider();
			m_YScaleDivLinEVMVsSubcarr.FormatString = "{0:F2}";
			m_YScaleDivLinEVMVsSubcarr.NanAllowed = true;
			m_YScaleDivLinEVMVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
			m_YScaleDivLinEVMVsSubcarr.FormattedValueSuffix = "%";
			m_YScaleDivLinEVMVsSubcarr.DisplayName = "Y Scale/Div";

			// The reference's step provider is built from the scale parameter, so the two scale
			// parameters must be created before this line. The field initializers guarantee that.
			m_YRefValueLinEVMVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLinEVMVsSubcarr);

			// The MER reference is in dB and symmetric, from -500 to 500. Its text unit comes from
			// FormatString, not from FormattedValueSuffix.
			m_YRefValueLogMERVsSubcarr.SaveRecallType = SaveRecallType.ALL;
			m_YRefValueLogMERVsSubcarr.Key = "YRefValueLogMERVsSubcarr";
			m_YRefValueLogMERVsSubcarr.MinValue = -500;
			m_YRefValueLogMERVsSubcarr.MaxValue = 500;
			m_YRefValueLogMERVsSubcarr.DefaultValue = 0.0;
			m_YRefValueLogMERVsSubcarr.Value = 0;
			m_YRefValueLogMERVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
			// "dB" is written into the format string itself, so a value of -3 displays as
			// "-3.00dB".
			m_YRefValueLogMERVsSubcarr.FormatString = "{0:F2}dB";
			m_YRefValueLogMERVsSubcarr.NanAllowed = true;
			m_YRefValueLogMERVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
			m_YRefValueLogMERVsSubcarr.DisplayName = "Y Ref";

			m_YScaleDivLogMERVsSubcarr.SaveRecallType = SaveRecallType.ALL;
			m_YScaleDivLogMERVsSubcarr.Key = "YScaleDivLogMERVsSubcarr";
			m_YScaleDivLogMERVsSubcarr.MinValue = 0.1;
			m_YScaleDivLogMERVsSubcarr.MaxValue = 40.0;
			m_YScaleDivLogMERVsSubcarr.DefaultValue = 10.0;
			m_YScaleDivLogMERVsSubcarr.Value = 10.0;
			m_YScaleDivLogMERVsSubcarr.RpgProvider = new ConstantStepProvider(0.1);
			m_YScaleDivLogMERVsSubcarr.StepProvider = new ThreePPDStepProvider();
			m_YScaleDivLogMERVsSubcarr.FormatString = "{0:F2}dB";
			m_YScaleDivLogMERVsSubcarr.NanAllowed = true;
			m_YScaleDivLogMERVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
			m_YScaleDivLogMERVsSubcarr.DisplayName = "Y Scale/Div";

			// Every reference-position enum uses the same member list. The uppercase part of each
			// mnemonic is the SCPI short form, for example CENT for CENTer.
			m_YRefPositionLogMERVsSubcarr.Key = "YRefPositionLogMERVsSubcarr";
			// Indexes 0, 1 and 2 follow the order Top, Center, Bottom. The dB-based graphs default
			// to Top.
			m_YRefPositionLogMERVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0));
			m_YRefPositionLogMERVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1));
			m_YRefPositionLogMERVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2));
			m_YRefPositionLogMERVsSubcarr.DefaultValue = YRefPosition.Top;
			m_YRefPositionLogMERVsSubcarr.Value = YRefPosition.Top;

			// The initial Value is read back from DefaultValue, so changing the default also
			// changes the starting state.
			m_YAutoScalingLogMERVsSubcarr.Key = "YAutoScalingLogMERVsSubcarr";
			m_YAutoScalingLogMERVsSubcarr.DefaultValue = true;
			m_YAutoScalingLogMERVsSubcarr.Value = m_YAutoScalingLogMERVsSubcarr.DefaultValue;
			// Auto-scaling uses ALL_BUT_PRESET, unlike the ALL used by the numeric scale values.
			m_YAutoScalingLogMERVsSubcarr.SaveRecallType = SaveRecallType.ALL_BUT_PRESET;

			// The MER reference takes its step provider from the MER scale per division, which has
			// a range of 0.1 to 40 dB.
			m_YRefValueLogMERVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogMERVsSubcarr);

			// The amplitude-vs-subcarrier reference is limited to ±100 dB, a narrower range than
			// the MER reference.
			m_YRefValueLogAMPVsSubcarr.SaveRecallType = SaveRecallType.ALL;
			m_YRefValueLogAMPVsSubcarr.Key = "YRefValueLogAMPVsSubcarr";
			m_YRefValueLogAMPVsSubcarr.MinValue = -100;
			m_YRefValueLogAMPVsSubcarr.MaxValue = 100;
			m_YRefValueLogAMPVsSubcarr.DefaultValue = 0.0;
			m_YRefValueLogAMPVsSubcarr.Value = 0;
			m_YRefValueLogAMPVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
			m_YRefValueLogAMPVsSubcarr.FormatString = "{0:F2}dB";
			m_YRefValueLogAMPVsSubcarr.NanAllowed = true;
			m_YRefValueLogAMPVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
			m_YRefValueLogAMPVsSubcarr.DisplayName = "Y Ref";

			// This scale parameter has a lower limit of 0.01 dB and an RpgProvider step of 0.01.
			// The MER scale uses 0.1 for both.
			m_YScaleDivLogAMPVsSubcarr.SaveRecallType = SaveRecallType.ALL;
			m_YScaleDivLogAMPVsSubcarr.Key = "YScaleDivLogAMPVsSubcarr";
			m_YScaleDivLogAMPVsSubcarr.MinValue = 0.01;
			m_YScaleDivLogAMPVsSubcarr.MaxValue = 40.0;
			m_YScaleDivLogAMPVsSubcarr.DefaultValue = 10.0;
			m_YScaleDivLogAMPVsSubcarr.Value = 1.0;
			m_YScaleDivLogAMPVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
			m_YScaleDivLogAMPVsSubcarr.StepProvider = new ThreePPDStepProvider();
			m_YScaleDivLogAMPVsSubcarr.FormatString = "{0:F2}dB";
			m_YScaleDivLogAMPVsSubcarr.NanAllowed = true;
			m_YScaleDivLogAMPVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
			m_YScaleDivLogAMPVsSubcarr.DisplayName = "Y Scale/Div";

			m_YRefPositionLogAMPVsSubcarr.Key = "YRefPositionLogAMPVsSubcarr";
			m_YRefPositionLogAMPVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0));
			m_YRefPositionLogAMPVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1));
			m_YRefPositionLogAMPVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2));
			m_YRefPositionLogAMPVsSubcarr.DefaultValue = YRefPosition.Top;
			m_YRefPositionLogAMPVsSubcarr.Value = YRefPosition.Top;

			m_YAutoScalingLogAMPVsSubcarr.Key = "YAutoScalingLogAMPVsSubcarr";
			m_YAutoScalingLogAMPVsSubcarr.DefaultValue = true;
			m_YAutoScalingLogAMPVsSubcarr.Value = m_YAutoScalingLogAMPVsSubcarr.DefaultValue;
			m_YAutoScalingLogAMPVsSubcarr.SaveRecallType = SaveRecallType.ALL_BUT_PRESET;

			m_YRefValueLogAMPVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogAMPVsSubcarr);

			// The phase reference spans -180 to 180 and shows a degree sign after two decimals.
			m_YRefValueLinPhaseVsSubcarr.SaveRecallType = SaveRecallType.ALL;
			m_YRefValueLinPhaseVsSubcarr.Key = "YRefValueLinPhaseVsSubcarr";
			m_YRefValueLinPhaseVsSubcarr.MinValue = -180;
			m_YRefValueLinPhaseVsSubcarr.MaxValue = 180;
			m_YRefValueLinPhaseVsSubcarr.DefaultValue = 0.0;
			m_YRefValueLinPhaseVsSubcarr.Value = 0.0;
			m_YRefValueLinPhaseVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
			m_YRefValueLinPhaseVsSubcarr.FormatString = "{0:F2}";
			m_YRefValueLinPhaseVsSubcarr.NanAllowed = true;
			m_YRefValueLinPhaseVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
			m_YRefValueLinPhaseVsSubcarr.FormattedValueSuffix = "°";
			m_YRefValueLinPhaseVsSubcarr.DisplayName = "Y Ref";

			// Phase scale uses three decimals. The minimum, the RpgProvider step and the F3 format
			// all use 0.001, and Fixed(3) matches them.
			m_YScaleDivLinPhaseVsSubcarr.SaveRecallType = SaveRecallType.ALL;
			m_YScaleDivLinPhaseVsSubcarr.Key = "YScaleDivLinPhaseVsSubcarr";
			m_YScaleDivLinPhaseVsSubcarr.MinValue = 0.001;
			m_YScaleDivLinPhaseVsSubcarr.MaxValue = 50.0;
			m_YScaleDivLinPhaseVsSubcarr.DefaultValue = 36.0;
			m_YScaleDivLinPhaseVsSubcarr.Value = 1.0;
			m_YScaleDivLinPhaseVsSubcarr.RpgProvider = new ConstantStepProvider(0.001);
			m_YScaleDivLinPhaseVsSubcarr.StepProvider = new ThreePPDStepProvider();
			// With F3, a value of 1 displays as "1.000" and then takes the "°" suffix.
			m_YScaleDivLinPhaseVsSubcarr.FormatString = "{0:F3}";
			m_YScaleDivLinPhaseVsSubcarr.NanAllowed = true;
			m_YScaleDivLinPhaseVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(3);
			m_YScaleDivLinPhaseVsSubcarr.FormattedValueSuffix = "°";
			m_YScaleDivLinPhaseVsSubcarr.DisplayName = "Y Scale/Div";

			m_YRefPositionLinPhaseVsSubcarr.Key = "YRefPositionLinPhaseVsSubcarr";
			m_YRefPositionLinPhaseVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0));
			m_YRefPositionLinPhaseVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1));
			m_YRefPositionLinPhaseVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2));
			// The phase and group-delay graphs default to Center, while the dB graphs default to
			// Top.
			m_YRefPositionLinPhaseVsSubcarr.DefaultValue = YRefPosition.Center;
			m_YRefPositionLinPhaseVsSubcarr.Value = YRefPosition.Center;

			m_YAutoScalingLinPhaseVsSubcarr.Key = "YAutoScalingLinPhaseVsSubcarr";
			m_YAutoScalingLinPhaseVsSubcarr.DefaultValue = true;
			m_YAutoScalingLinPhaseVsSubcarr.Value = m_YAutoScalingLinPhaseVsSubcarr.DefaultValue;
			m_YAutoScalingLinPhaseVsSubcarr.SaveRecallType = SaveRecallType.ALL_BUT_PRESET;

			m_YRefValueLinPhaseVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLinPhaseVsSubcarr);

			// Group-delay reference with an "ns" suffix.
			m_YRefValueLinGDVsSubcarr.SaveRecallType = SaveRecallType.ALL;
			m_YRefValueLinGDVsSubcarr.Key = "YRefValueLinGDVsSubcarr";
			// The group-delay reference is limited to ±5E6, and its scale allows up to 1E6 per
			// division.
			m_YRefValueLinGDVsSubcarr.MinValue = -5E6;
			m_YRefValueLinGDVsSubcarr.MaxValue = 5E6;
			m_YRefValueLinGDVsSubcarr.DefaultValue = 0.0;
			m_YRefValueLinGDVsSubcarr.Value = 0.0;
			m_YRefValueLinGDVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
			m_YRefValueLinGDVsSubcarr.FormatString = "{0:F2}";
			m_YRefValueLinGDVsSubcarr.NanAllowed = true;
			m_YRefValueLinGDVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
			m_YRefValueLinGDVsSubcarr.FormattedValueSuffix = "ns";
			m_YRefValueLinGDVsSubcarr.DisplayName = "Y Ref";

			// Group-delay scale per division runs from 0.01 to 1E6 and defaults to 1.0.
			m_YScaleDivLinGDVsSubcarr.SaveRecallType = SaveRecallType.ALL;
			m_YScaleDivLinGDVsSubcarr.Key = "YScaleDivLinGDVsSubcarr";
			m_YScaleDivLinGDVsSubcarr.MinValue = 0.01;
			m_YScaleDivLinGDVsSubcarr.MaxValue = 1E6;
			m_YScaleDivLinGDVsSubcarr.DefaultValue = 1.0;
			m_YScaleDivLinGDVsSubcarr.Value = 1.0;
			m_YScaleDivLinGDVsSubcarr.RpgProvider = new ConstantStepProvider(0.01);
			m_YScaleDivLinGDVsSubcarr.StepProvider = new ThreePPDStepProvider();
			m_YScaleDivLinGDVsSubcarr.FormatString = "{0:F2}";
			m_YScaleDivLinGDVsSubcarr.NanAllowed = true;
			m_YScaleDivLinGDVsSubcarr.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
			m_YScaleDivLinGDVsSubcarr.FormattedValueSuffix = "ns";
			m_YScaleDivLinGDVsSubcarr.DisplayName = "Y Scale/Div";

			m_YRefPositionLinGDVsSubcarr.Key = "YRefPositionLinGDVsSubcarr";
			m_YRefPositionLinGDVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0));
			m_YRefPositionLinGDVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1));
			m_YRefPositionLinGDVsSubcarr.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2));
			m_YRefPositionLinGDVsSubcarr.DefaultValue = YRefPosition.Center;
			m_YRefPositionLinGDVsSubcarr.Value = YRefPosition.Center;

			m_YAutoScalingLinGDVsSubcarr.Key = "YAutoScalingLinGDVsSubcarr";
			m_YAutoScalingLinGDVsSubcarr.DefaultValue = true;
			m_YAutoScalingLinGDVsSubcarr.Value = m_YAutoScalingLinGDVsSubcarr.DefaultValue;
			m_YAutoScalingLinGDVsSubcarr.SaveRecallType = SaveRecallType.ALL_BUT_PRESET;

			m_YRefValueLinGDVsSubcarr.StepProvider = new ScaleDivStepProvider(m_YScaleDivLinGDVsSubcarr);

			// The amplitude-vs-time reference allows -500 to 100 dB. It starts at its default of
			// -80 because its Value is read from DefaultValue.
			m_YRefValueLogAMPVsTime.SaveRecallType = SaveRecallType.ALL;
			m_YRefValueLogAMPVsTime.Key = "YRefValueLogAMPVsTime";
			m_YRefValueLogAMPVsTime.MinValue = -500;
			m_YRefValueLogAMPVsTime.MaxValue = 100;
			// This default differs from the 0 dB default used by the subcarrier graphs.
			m_YRefValueLogAMPVsTime.DefaultValue = -80.0;
			m_YRefValueLogAMPVsTime.Value = m_YRefValueLogAMPVsTime.DefaultValue;
			m_YRefValueLogAMPVsTime.RpgProvider = new ConstantStepProvider(0.01);
			m_YRefValueLogAMPVsTime.FormatString = "{0:F2}dB";
			m_YRefValueLogAMPVsTime.NanAllowed = true;
			m_YRefValueLogAMPVsTime.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
			m_YRefValueLogAMPVsTime.DisplayName = "Y Ref";

			m_YScaleDivLogAMPVsTime.SaveRecallType = SaveRecallType.ALL;
			m_YScaleDivLogAMPVsTime.Key = "YScaleDivLogAMPVsTime";
			// The amplitude-vs-time scale has the same limits, steps and default as the MER scale:
			// 0.1 to 40 dB and 10 dB.
			m_YScaleDivLogAMPVsTime.MinValue = 0.1;
			m_YScaleDivLogAMPVsTime.MaxValue = 40.0;
			m_YScaleDivLogAMPVsTime.DefaultValue = 10.0;
			m_YScaleDivLogAMPVsTime.Value = 10.0;
			m_YScaleDivLogAMPVsTime.RpgProvider = new ConstantStepProvider(0.1);
			m_YScaleDivLogAMPVsTime.StepProvider = new ThreePPDStepProvider();
			m_YScaleDivLogAMPVsTime.FormatString = "{0:F2}dB";
			m_YScaleDivLogAMPVsTime.NanAllowed = true;
			m_YScaleDivLogAMPVsTime.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Fixed(2);
			m_YScaleDivLogAMPVsTime.DisplayName = "Y Scale/Div";

			// This graph defaults to Top, like the other dB-based graphs.
			m_YRefPositionLogAMPVsTime.Key = "YRefPositionLogAMPVsTime";
			m_YRefPositionLogAMPVsTime.Members.Add(new EnumMemberInfo(YRefPosition.Top, YRefPosition.Top.ToString(), "TOP", 0));
			m_YRefPositionLogAMPVsTime.Members.Add(new EnumMemberInfo(YRefPosition.Center, YRefPosition.Center.ToString(), "CENTer", 1));
			m_YRefPositionLogAMPVsTime.Members.Add(new EnumMemberInfo(YRefPosition.Bottom, YRefPosition.Bottom.ToString(), "BOTTom", 2));
			m_YRefPositionLogAMPVsTime.DefaultValue = YRefPosition.Top;
			m_YRefPositionLogAMPVsTime.Value = YRefPosition.Top;

			m_YAutoScalingLogAMPVsTime.Key = "YAutoScalingLogAMPVsTime";
			m_YAutoScalingLogAMPVsTime.DefaultValue = true;
			m_YAutoScalingLogAMPVsTime.Value = m_YAutoScalingLogAMPVsTime.DefaultValue;
			m_YAutoScalingLogAMPVsTime.SaveRecallType = SaveRecallType.ALL_BUT_PRESET;

			m_YRefValueLogAMPVsTime.StepProvider = new ScaleDivStepProvider(m_YScaleDivLogAMPVsTime);

			// This RelativeAmplitudeParameter gets only a key and a default of 5.0. No limits or
			// format are set here.
			m_yScalePerDivisionMag.DefaultValue = 5.0;
			m_yScalePerDivisionMag.Value = m_yScalePerDivisionMag.DefaultValue;
			m_yScalePerDivisionMag.Key = "YScalePerDivisionMag";

			// This replaces the instance created by the field initializer before its key and unit
			// are set.
			m_yScalePerDivisionIQ = new AmplitudeParameter();
			m_yScalePerDivisionIQ.Key = "YScalePerDivisionIQ";
			// The internal unit is dBm, and the default is 0.1.
			m_yScalePerDivisionIQ.InternalUnit = AntennaAmplitudeUnit.dBm;
			m_yScalePerDivisionIQ.DefaultValue = 0.1;
			m_yScalePerDivisionIQ.Value = m_yScalePerDivisionIQ.DefaultValue;
		}

		/// <summary>
		/// Sets the SCPI commands in this state.
		/// </summary>
		private void SetScpis()
		{
			// In SCPI notation, [:SCALe] is an optional node, so the path is also accepted without
			// it.
			SetScpiCommand(m_YScaleType, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:TYPE");

			// The EVM reference and scale use an explicit :EVM node. Only these two EVM parameters
			// are registered, with no position or coupling commands.
			SetScpiCommand(m_YRefValueLinEVMVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:EVM:RLEVel");
			SetScpiCommand(m_YScaleDivLinEVMVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:EVM:PDIVision");

			// [:MER] is optional, so "...Y:RLEVel" with no MER node maps to the MER reference. EVM
			// needs "...Y:EVM:RLEVel".
			SetScpiCommand(m_YRefValueLogMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe][:MER]:RLEVel");
			SetScpiCommand(m_YScaleDivLogMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe][:MER]:PDIVision");
			// RPOSition and COUPle under VIEW2 are bound to the MER position and auto-scaling
			// parameters.
			SetScpiCommand(m_YRefPositionLogMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:RPOSition");
			SetScpiCommand(m_YAutoScalingLogMERVsSubcarr, ":DISPlay:EVM:VIEW2:WINDow1:TRACe:Y[:SCALe]:COUPle");

			// The amplitude-vs-subcarrier parameters are registered under VIEW3 here and again
			// under VIEW5 below.
			SetScpiCommand(m_YRefValueLogAMPVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:RLEVel");
			SetScpiCommand(m_YScaleDivLogAMPVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:PDIVision");
			SetScpiCommand(m_YRefPositionLogAMPVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:RPOSition");
			SetScpiCommand(m_YAutoScalingLogAMPVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow1:TRACe:Y[:SCALe]:COUPle");

			// The same parameter objects are passed for VIEW5 as for VIEW3, so both command trees
			// refer to one shared set of values.
			SetScpiCommand(m_YRefValueLogAMPVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:RLEVel");
			SetScpiCommand(m_YScaleDivLogAMPVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:PDIVision");
			SetScpiCommand(m_YRefPositionLogAMPVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:RPOSition");
			SetScpiCommand(m_YAutoScalingLogAMPVsSubcarr, ":DISPlay:EVM:VIEW5:WINDow1:TRACe:Y[:SCALe]:COUPle");


			// WINDow2 of VIEW3 holds the phase-vs-subcarrier parameters, while WINDow1 holds
			// amplitude.
			SetScpiCommand(m_YRefValueLinPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:RLEVel");
			SetScpiCommand(m_YScaleDivLinPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:PDIVision");
			SetScpiCommand(m_YRefPositionLinPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:RPOSition");
			SetScpiCommand(m_YAutoScalingLinPhaseVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow2:TRACe:Y[:SCALe]:COUPle");

			// WINDow3 of VIEW3 holds the group-delay parameters.
			SetScpiCommand(m_YRefValueLinGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:RLEVel");
			SetScpiCommand(m_YScaleDivLinGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:PDIVision");
			SetScpiCommand(m_YRefPositionLinGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:RPOSition");
			SetScpiCommand(m_YAutoScalingLinGDVsSubcarr, ":DISPlay:EVM:VIEW3:WINDow3:TRACe:Y[:SCALe]:COUPle");

			// VIEW4 WINDow1 holds the amplitude-vs-time parameters.
			SetScpiCommand(m_YRefValueLogAMPVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:RLEVel");
			SetScpiCommand(m_YScaleDivLogAMPVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:PDIVision");
			SetScpiCommand(m_YRefPositionLogAMPVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:RPOSition");
			SetScpiCommand(m_YAutoScalingLogAMPVsTime, ":DISPlay:EVM:VIEW4:WINDow1:TRACe:Y[:SCALe]:COUPle");
		}
	}
}
