/*
 * Builds the measurement-setup parameters for an analog demodulation measurement and binds them to
 * SCPI command paths. The constructor takes a shared state dictionary and a measurement node
 * string, which is compared against the MeasConstants.MeasNode values for AM, FM, PM and FM
 * stereo. It first calls CreateParameters to fill the private fields and then ConnectScpi to
 * register them, and ConnectScpi reads those fields, so the two calls must stay in that order.
 * Which parameters exist, which enum members they offer and which commands get registered depend
 * on the node, on LicenseUtils.IsOptionAFPLicensed, on ADemodUtils.IsWpfPresentation and on the
 * instrument model string.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.ComponentModel;

using Keysight.Ccl.Api.UI;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Types;

using Keysight.SA.Data;


namespace BriroDor.Measurements.ADemod
{
	/// <summary>
	/// Holds one field per setup parameter. Fields are set in CreateParameters only for the nodes
	/// that use them, so several stay null for a given node, and ConnectScpi registers each one
	/// only under node checks that match those creation checks.
	/// </summary>
	[DesignerCategory("")]
	public class MeasSetupStateFactory : StateFactoryBase
	{
		#region Fields

		/// <summary>
		/// The three filter enums are created for every node. The FM stereo node gets a shorter
		/// member list for the HP and LP filters and a different enum type for the BP filter.
		/// </summary>
		private IEnumParameter _hpFilter;
		private IEnumParameter _bpFilter;
		private IEnumParameter _lpFilter;
		private IEnumParameter _deemphasis;
		private IBooleanParameter _speakerControl;
		private IIntParameter _averHoldNumber;
		private IBooleanParameter _averState;
		/// <summary>
		/// Created only for the FM stereo node, together with _refDeviation, _monoBw and _mpxBw.
		/// </summary>
		private IDoubleParameter _blerBlockCount;
		private IFrequencyParameter _refDeviation;
		private IFrequencyParameter _monoBw;
		private IFrequencyParameter _mpxBw;
		/// <summary>
		/// A plain boolean that defaults to true for every node; ConnectScpi exposes it under the
		/// PERIodic state command.
		/// </summary>
		private IBooleanParameter _modulationType;
		private IBooleanParameter _signalingFilterState;
		private IFrequencyParameter _signalingToneFreq;
		private IFrequencyParameter _sinadBw;
		private IFrequencyParameter _lpfCutoffFreq;
		private IFrequencyParameter _hpfCutoffFreq;
		private IBooleanParameter _autoCarrierFreq;
		private IBooleanParameter _autoCarrierPhase;
		/// <summary>
		/// Created in two places with the same key and range: in the FM stereo block and in the FM
		/// block. Only one of these runs for a given node, so at most one instance exists per
		/// factory.
		/// </summary>
		private IDoubleParameter _analogOutScaleAdjFactor;
		private IDoubleParameter _carrierPowerMargin;
		/// <summary>
		/// These six trigger, continuous and average register/changed flags are created only for FM
		/// and are all marked for save and recall with the trigger dialog. None of them is passed
		/// to SetScpiCommand here.
		/// </summary>
		private IEnumParameter _triggerSourceReg;
		private IBooleanParameter _triggerSourceChanged;
		private IBooleanParameter _continueStateReg;
		private IBooleanParameter _continueStateChanged;
		private IBooleanParameter _averageStateReg;
		private IBooleanParameter _averageStateChanged;
		private IBooleanParameter _removeTrigJitterState;
		/// <summary>
		/// The reference-trace, demod-trace visibility and group-delay fields are created for AM,
		/// FM and PM. They are only bound to commands when the AFP option is licensed and the WPF
		/// presentation is active.
		/// </summary>
		private IBooleanParameter _refTraceVisible;
		private IEnumParameter _refTraceSource;
		private IBooleanParameter _demodTraceVisible;
		private IBooleanParameter _demodMaxTraceVisible;
		private IBooleanParameter _demodMinTraceVisible;
		private IBooleanParameter _demodAvgTraceVisible;
		private IBooleanParameter _clearRefTrace;
		private IBooleanParameter _isRefTraceEmpty;
		/// <summary>
		/// May hold NaN, since NanAllowed is set to true when it is created.
		/// </summary>
		private IDoubleParameter _refTraceDeviation;
		private IBooleanParameter _calcGroupDelayState;
		private IEnumParameter _calcGroupDelayTraceSource;
		private IDoubleParameter _groupDelayResult;

		#endregion //Fields

		#region Constructors

		/// <summary>
		/// Requires measNode to match the MeasConstants.MeasNode strings: the node picks the
		/// parameter set, and it is also pasted directly into every SCPI prefix.
		/// </summary>
		public MeasSetupStateFactory
		(
			IDataDictionary state,
			string measNode
		)
			: base("MeasSetupStateFactory")
		{
			// Must run first, because ConnectScpi passes the fields set here to SetScpiCommand.
			CreateParameters(state, measNode);
			// Uses the same measNode checks as CreateParameters, so a parameter is only registered
			// for a node on which it was created.
			ConnectScpi(state, measNode);
		}

		#endregion //Constructors

		#region Factory Methods
		/// <summary>
		/// Fills the fields in a fixed order. The two averaging parameters are taken from state,
		/// maxBw is derived, the node-independent parameters are created, and then the
		/// node-specific groups follow. The PM block near the end changes _autoCarrierFreq, so it
		/// relies on the FM/PM block above it having created that parameter.
		/// </summary>
		private void CreateParameters(IDataDictionary state, string measNode)
		{
			// These two are existing entries of the shared state, not new objects. State must hold
			// "Average Number" as an IIntParameter and "Average State" as an IBooleanParameter,
			// because the result of the as-cast is dereferenced on the next line.
			_averHoldNumber = state["Average Number"] as IIntParameter;
			_averHoldNumber.DefaultValue = 10;
			_averHoldNumber.Value = 10; //For SAfC SCPI test
			// The upper bound is 9999; the lower bound is left as it was in the state entry.
			_averHoldNumber.MaxValue = 9999;
			// because of F8/9/10 SW, GUI change to "Avg/Hold Number" for all ADEMOD app
			_averHoldNumber.DisplayName = "Avg/Hold Number";

			// Defaults to true, so averaging is on after a preset. Value is copied from
			// DefaultValue so the two agree from the start.
			_averState = state["Average State"] as IBooleanParameter;
			_averState.DefaultValue = true;
			_averState.Value = _averState.DefaultValue; //For SAfC SCPI test

			// The active IF database is read only to work out the widest information bandwidth,
			// which caps the frequency parameters created later.
			ActiveIFDatabase activeIFDB = state.SafeGet<ActiveIFDatabase>("ActiveIFDB");
			
			// The cap is half of maxBw. For example, a reported 255e6 is clamped to 160e6, so
			// SINAD bandwidth and both manual cutoffs top out at 80e6. A reported 40e6 is kept as
			// is and gives a 20e6 limit.
			double maxBw = InfoBwUtils.GetMaxInfoBW(activeIFDB); 
			if (maxBw > 160e6) 
				maxBw = 160e6; //160 MHz
		
			// Built for every node. Its SCPI path is the node's PERIodic state, so true selects
			// the periodic setting by default.
			_modulationType = new BooleanParameter();
			_modulationType.Key = "ModulationType";
			_modulationType.DefaultValue = true;
			_modulationType.Value = _modulationType.DefaultValue; //For SAfC SCPI test

            // Only DefaultValue is set here, unlike the neighbouring parameters. Its command path
            // is not prefixed by the node, so every node shares one speaker command.
            _speakerControl = new BooleanParameter();
            _speakerControl.Key = "SpeakerControl";
            _speakerControl.DefaultValue = false;

			// Accepts 0.01 to 100 with NaN rejected. The default and the initial value are both
			// 6.0.
			_carrierPowerMargin = new DoubleParameter();
			_carrierPowerMargin.DefaultValue = 6.0;
			_carrierPowerMargin.Key = "CarrierPowerMargin";
			_carrierPowerMargin.MaxValue = 100;
			_carrierPowerMargin.MinValue = 0.01;
			_carrierPowerMargin.NanAllowed = false;
			_carrierPowerMargin.Value = 6.0;

			//Create Enum/Boolean/etc observable states

			if (measNode != MeasConstants.MeasNode.FM_STEREO)
			{
				// The (false, null) constructor is followed by explicit Members.Add calls. The
				// first four entries (Off, 20, 50, 300 Hz) are always offered, and the last two
				// strings in each entry are the SCPI mnemonic and two flags that are true
				// throughout this file.
				_hpFilter = new EnumParameter<HPFilter>(false, null);
				_hpFilter.Members.Add(new EnumMemberInfo(HPFilter.Off, MeasResStrings.R_HPF_OFF, "OFF", true, true));
				_hpFilter.Members.Add(new EnumMemberInfo(HPFilter.Filter20Hz, MeasResStrings.R_HPF_20, "HPF20", true, true));
				_hpFilter.Members.Add(new EnumMemberInfo(HPFilter.Filter50Hz, MeasResStrings.R_HPF_50, "HPF50", true, true));
				_hpFilter.Members.Add(new EnumMemberInfo(HPFilter.Filter300Hz, MeasResStrings.R_HPF_300, "HPF300", true, true));

				// The licensed option adds a 400 Hz filter and, only under the WPF presentation, a
				// MANual entry. MANual is the one that pairs with _hpfCutoffFreq.
				if (LicenseUtils.IsOptionAFPLicensed)
				{
					_hpFilter.Members.Add(new EnumMemberInfo(HPFilter.Filter400Hz, MeasResStrings.R_HPF_400, "HPF400", true, true));
					if (ADemodUtils.IsWpfPresentation())
						_hpFilter.Members.Add(new EnumMemberInfo(HPFilter.Filter10to100kHz, MeasResStrings.R_HPF_MANUAL, "MANual", true, true));
				}

				_hpFilter.Key = "HPFilter";
				// PM defaults to the 20 Hz filter; AM and FM default to Off. For example, a
				// measNode equal to MeasConstants.MeasNode.PM leaves HPFilter at Filter20Hz after
				// preset.
				_hpFilter.DefaultValue = measNode == MeasConstants.MeasNode.PM ? HPFilter.Filter20Hz : HPFilter.Off;
				_hpFilter.Value = _hpFilter.DefaultValue; //For SAfC SCPI test
			
			}
			else    //FMStereo
			{
				// FM stereo gets the same four basic HP entries with no licensed extras, and
				// always defaults to Off.
				_hpFilter = new EnumParameter<HPFilter>(false, null);
				_hpFilter.Members.Add(new EnumMemberInfo(HPFilter.Off, MeasResStrings.R_HPF_OFF, "OFF", true, true));
				_hpFilter.Members.Add(new EnumMemberInfo(HPFilter.Filter20Hz, MeasResStrings.R_HPF_20, "HPF20", true, true));
				_hpFilter.Members.Add(new EnumMemberInfo(HPFilter.Filter50Hz, MeasResStrings.R_HPF_50, "HPF50", true, true));
				_hpFilter.Members.Add(new EnumMemberInfo(HPFilter.Filter300Hz, MeasResStrings.R_HPF_300, "HPF300", true, true));

				_hpFilter.Key = "HPFilter";
				_hpFilter.DefaultValue = HPFilter.Off;
				_hpFilter.Value = _hpFilter.DefaultValue;
			}



			if (measNode != MeasConstants.MeasNode.FM_STEREO)
			{
				// Off and CCITT are always offered. The licensed option adds six weighting and
				// CCIR members, each with its own SCPI mnemonic.
				_bpFilter = new EnumParameter<BPFilter>(false, null);
				_bpFilter.Members.Add(new EnumMemberInfo(BPFilter.Off, MeasResStrings.R_BPF_OFF, "OFF", true, true));
				_bpFilter.Members.Add(new EnumMemberInfo(BPFilter.CCITT, MeasResStrings.R_BPF_CCITT, "CCITT", true, true));
				if (LicenseUtils.IsOptionAFPLicensed)
				{
					_bpFilter.Members.Add(new EnumMemberInfo(BPFilter.AWeighting, MeasResStrings.R_BPF_A, "AWEighting", true, true));
					_bpFilter.Members.Add(new EnumMemberInfo(BPFilter.CWeighting, MeasResStrings.R_BPF_C, "CWEighting", true, true));
					_bpFilter.Members.Add(new EnumMemberInfo(BPFilter.CMessage, MeasResStrings.R_BPF_COM, "CMESsage", true, true));
					_bpFilter.Members.Add(new EnumMemberInfo(BPFilter.CCIR1K, MeasResStrings.R_BPF_CCIR1K, "CCIR1K", true, true));
					_bpFilter.Members.Add(new EnumMemberInfo(BPFilter.CCIR2K, MeasResStrings.R_BPF_CCIR2K, "CCIR2K", true, true));
					_bpFilter.Members.Add(new EnumMemberInfo(BPFilter.CCIRUnweighted, MeasResStrings.R_BPF_CCIRUN, "CUNWeighting", true, true));
					
				}
				_bpFilter.Key = "BPFilter";
				_bpFilter.DefaultValue = BPFilter.Off;
				_bpFilter.Value = BPFilter.Off; //For SAfC SCPI test
			}
			else    //FMStereo
			{
				// FM stereo uses a different enum type under the same "BPFilter" key, so code
				// reading this parameter must handle both BPFilter and BPFilter_Stereo values. No
				// members are added explicitly here.
				_bpFilter = new EnumParameter<BPFilter_Stereo>();

				_bpFilter.Key = "BPFilter";
				_bpFilter.DefaultValue = BPFilter_Stereo.OFF;
				_bpFilter.Value = BPFilter_Stereo.OFF; //For SAfC SCPI test
			}


			if (measNode != MeasConstants.MeasNode.FM_STEREO)
			{
				// Seven fixed low-pass choices from Off to 300 kHz. The license adds a 20-to-100
				// kHz entry and a MANual entry, and MANual pairs with _lpfCutoffFreq.
				_lpFilter = new EnumParameter<LPFilter>(false, null);
				_lpFilter.Members.Add(new EnumMemberInfo(LPFilter.Off, MeasResStrings.R_LPF_OFF, "OFF", true, true));
				_lpFilter.Members.Add(new EnumMemberInfo(LPFilter.Filter300Hz, MeasResStrings.R_LPF_300, "LPF300", true, true));
				_lpFilter.Members.Add(new EnumMemberInfo(LPFilter.Filter3kHz, MeasResStrings.R_LPF_3, "LPF3K", true, true));
				_lpFilter.Members.Add(new EnumMemberInfo(LPFilter.Filter15kHz, MeasResStrings.R_LPF_15, "LPF15K", true, true));
				_lpFilter.Members.Add(new EnumMemberInfo(LPFilter.Filter30kHz, MeasResStrings.R_LPF_30, "LPF30K", true, true));
				_lpFilter.Members.Add(new EnumMemberInfo(LPFilter.Filter80kHz, MeasResStrings.R_LPF_80, "LPF80K", true, true));
				_lpFilter.Members.Add(new EnumMemberInfo(LPFilter.Filter300kHz, MeasResStrings.R_LPF_300K, "LPF300K", true, true));
				if (LicenseUtils.IsOptionAFPLicensed)
				{
					// The manual entry reuses the HPF manual display string, with the same
					// "MANual" mnemonic as the HP filter.
					_lpFilter.Members.Add(new EnumMemberInfo(LPFilter.Filter20to100kHz, MeasResStrings.R_LPF_EXCEED20K, "LPF100K", true, true));
					_lpFilter.Members.Add(new EnumMemberInfo(LPFilter.Manual, MeasResStrings.R_HPF_MANUAL, "MANual", true, true));
				}
				_lpFilter.Key = "LPFilter";
				_lpFilter.DefaultValue = LPFilter.Off;
				_lpFilter.Value = LPFilter.Off; //For SAfC SCPI test
			}
			else    //FM STEREO
			{
				// Same seven members as the non-stereo branch but never the licensed extras, so FM
				// stereo cannot select a manual low-pass cutoff.
				_lpFilter = new EnumParameter<LPFilter>(false, null);
				_lpFilter.Members.Add(new EnumMemberInfo(LPFilter.Off, MeasResStrings.R_LPF_OFF, "OFF", true, true));
				_lpFilter.Members.Add(new EnumMemberInfo(LPFilter.Filter300Hz, MeasResStrings.R_LPF_300, "LPF300", true, true));
				_lpFilter.Members.Add(new EnumMemberInfo(LPFilter.Filter3kHz, MeasResStrings.R_LPF_3, "LPF3K", true, true));
				_lpFilter.Members.Add(new EnumMemberInfo(LPFilter.Filter15kHz, MeasResStrings.R_LPF_15, "LPF15K", true, true));
				_lpFilter.Members.Add(new EnumMemberInfo(LPFilter.Filter30kHz, MeasResStrings.R_LPF_30, "LPF30K", true, true));
				_lpFilter.Members.Add(new EnumMemberInfo(LPFilter.Filter80kHz, MeasResStrings.R_LPF_80, "LPF80K", true, true));
				_lpFilter.Members.Add(new EnumMemberInfo(LPFilter.Filter300kHz, MeasResStrings.R_LPF_300K, "LPF300K", true, true));

				_lpFilter.Key = "LPFilter";
				_lpFilter.DefaultValue = LPFilter.Off;
				_lpFilter.Value = LPFilter.Off;
			}

			// De-emphasis exists only for FM and FM stereo; for AM and PM the field stays null.
			// ConnectScpi only binds it for those same two nodes.
			if (measNode == MeasConstants.MeasNode.FM || measNode == MeasConstants.MeasNode.FM_STEREO)
			{
				_deemphasis = new EnumParameter<Deemphasis>();

                _deemphasis.Key = "Deemphasis";
                _deemphasis.DefaultValue = Deemphasis.OFF;
                _deemphasis.Value = Deemphasis.OFF; //For SAfC SCPI test
			}

			// The BLER count and the reference deviation, mono and MPX bandwidth parameters are
			// built only for FM stereo.
			if (measNode == MeasConstants.MeasNode.FM_STEREO)
			{
				// A double rather than an int, so the range can reach 1E+16. It runs from 1 up,
				// with a default of 1E+8 blocks.
				_blerBlockCount = new DoubleParameter();
				_blerBlockCount.Key = "BLERBlockCount";
				_blerBlockCount.DisplayName = "BLER Block Count";
				_blerBlockCount.MinValue = 1;
				_blerBlockCount.MaxValue = 1E+16;
				_blerBlockCount.DefaultValue = 1E+8;
				_blerBlockCount.Value = _blerBlockCount.DefaultValue;
				// The knob moves by 1E3 blocks and step up/down by 1E5. From the default of 1E+8,
				// one step up gives 100 100 000.
				_blerBlockCount.RpgProvider = new ConstantStepProvider(1E3);
				_blerBlockCount.StepProvider = new ConstantStepProvider(1E5); //StepUp/StepDown
				_blerBlockCount.FormatString = MeasResStrings.US_EXP4FORMAT;
				_blerBlockCount.FormattedValueSuffix = MeasResStrings.UnitStringBlocks;
			
				//addtional parameter for FM Sterero for SCPI
				_refDeviation = new FrequencyParameter();
				_refDeviation.FormatString = MeasResStrings.US_FREQ_FORMAT;
				_refDeviation.Key = "RefDeviation";
				_refDeviation.DisplayName = "Ref Deviation";
				((IFloatingPointParameter<double>)_refDeviation).Accuracy = AccuracyFactory.Complex(12, 0);
				// Reference deviation runs from 15 kHz to 150 kHz with a 75 kHz default. Knob and
				// step moves are both 1 kHz, at 48 ticks per revolution.
				_refDeviation.MinValue = 15000; 
				_refDeviation.MaxValue = 150e3;
				_refDeviation.Value = _refDeviation.DefaultValue = 75e3;
				_refDeviation.StepProvider = new ConstantStepProvider(1e3);
				_refDeviation.RpgProvider = new ConstantStepProvider(1e3);
				_refDeviation.RpgTicksPerRevolution = 48;

				//Mono bandwidth SCPI
				_monoBw = new FrequencyParameter();
				_monoBw.FormatString = MeasResStrings.US_FREQ_FORMAT;
				_monoBw.Key = "Mono Bandwidth";
				_monoBw.DisplayName = "Mono Bandwidth";
				((IFloatingPointParameter<double>)_monoBw).Accuracy = AccuracyFactory.Complex(12, 0);
				// Mono bandwidth may be set from 0 up to 16 kHz and starts at its maximum.
				_monoBw.MinValue = 0;
				_monoBw.MaxValue = 16e3;
				_monoBw.Value = _monoBw.DefaultValue = 16e3;
				_monoBw.StepProvider = new ConstantStepProvider(1e3);
				_monoBw.RpgProvider = new ConstantStepProvider(1e3);
				_monoBw.RpgTicksPerRevolution = 48;

				//Mpx Bandwidth SCPI
				_mpxBw = new FrequencyParameter();
				_mpxBw.FormatString = MeasResStrings.US_FREQ_FORMAT;
				_mpxBw.Key = "MPX Bandwidth";
				_mpxBw.DisplayName = "MPX Bandwidth";
				((IFloatingPointParameter<double>)_mpxBw).Accuracy = AccuracyFactory.Complex(12, 0);
				// MPX bandwidth ranges from 0 to 58 kHz and starts at 53 kHz, 5 kHz below its
				// maximum.
				_mpxBw.MinValue = 0;
				_mpxBw.MaxValue = 58e3;
				_mpxBw.Value = _mpxBw.DefaultValue = 53e3;
				_mpxBw.StepProvider = new ConstantStepProvider(1e3);
				_mpxBw.RpgProvider = new ConstantStepProvider(1e3);
				_mpxBw.RpgTicksPerRevolution = 48;

				//AnalogOutScaleAdjFactor SCPI
				_analogOutScaleAdjFactor = new DoubleParameter();
				// Scale factor from 0.5 to 10, shown with three decimals. Fixed(3) accuracy with a
				// 1e-3 knob step and a 0.1 step-key increment; a step up from the default 1.0
				// gives 1.1.
				_analogOutScaleAdjFactor.CustomerVisible = true;
				_analogOutScaleAdjFactor.DefaultValue = 1.0;
				_analogOutScaleAdjFactor.DisabledErrorMessage = "";
				_analogOutScaleAdjFactor.DynamicMax = null;
				_analogOutScaleAdjFactor.DynamicMin = null;
				_analogOutScaleAdjFactor.EntryQuantizer = null;
				_analogOutScaleAdjFactor.FormatString = "{0:F3}";
				_analogOutScaleAdjFactor.DisplayName = "Analog Out Scale Adj";
				_analogOutScaleAdjFactor.Key = "AnalogOutScaleAdjustFactor";
				_analogOutScaleAdjFactor.MaxValue = 10;
				_analogOutScaleAdjFactor.MinValue = 0.5;
				_analogOutScaleAdjFactor.NanAllowed = false;
				_analogOutScaleAdjFactor.Value = 1.0;
				_analogOutScaleAdjFactor.Accuracy = AccuracyFactory.Fixed(3);
				_analogOutScaleAdjFactor.RpgProvider = new LinearSequenceProvider(1.0e-03);
				_analogOutScaleAdjFactor.StepProvider = new LinearSequenceProvider(1.0e-01);


			}

			// AM, FM and PM share these frequency limits, trace-visibility flags and group-delay
			// state. Each upper cutoff uses the clamped maxBw / 2 computed above.
			if (measNode == MeasConstants.MeasNode.AM || measNode == MeasConstants.MeasNode.FM || measNode == MeasConstants.MeasNode.PM)
			{
				_sinadBw = new FrequencyParameter();
				_sinadBw.FormatString = MeasResStrings.US_FREQ_FORMAT;
				_sinadBw.Key = "SINADBandwidth";
				_sinadBw.DisplayName = MeasResStrings.US_SINAD_BW;
				((IFloatingPointParameter<double>)_sinadBw).Accuracy = AccuracyFactory.Complex(12, 0);
				_sinadBw.MinValue = 1;
				// Lower limit 1 Hz, default 12.5 kHz, upper limit half the clamped information
				// bandwidth.
				_sinadBw.MaxValue = maxBw / 2;
				_sinadBw.Value = _sinadBw.DefaultValue = 12500;
				_sinadBw.StepProvider = new ConstantStepProvider(1e3);
				_sinadBw.RpgProvider = new ConstantStepProvider(1e3);
				_sinadBw.RpgTicksPerRevolution = 48;

				_lpfCutoffFreq = new FrequencyParameter();
				_lpfCutoffFreq.FormatString = MeasResStrings.US_FREQ_FORMAT;
				_lpfCutoffFreq.Key = "LPFCutoffFrequency";
				_lpfCutoffFreq.DisplayName = MeasResStrings.US_ManualLPF_Cutoff;
				((IFloatingPointParameter<double>)_lpfCutoffFreq).Accuracy = AccuracyFactory.Complex(12, 0);
				// The manual LP cutoff starts at its 300 Hz default, with a 90 Hz floor. The step
				// key moves it by 10 kHz, the knob by 1 kHz.
				_lpfCutoffFreq.MinValue = 90;
				_lpfCutoffFreq.MaxValue = maxBw / 2;
				_lpfCutoffFreq.Value = _lpfCutoffFreq.DefaultValue = 300;
				_lpfCutoffFreq.StepProvider = new ConstantStepProvider(10e3);
				_lpfCutoffFreq.RpgProvider = new ConstantStepProvider(1e3);
				_lpfCutoffFreq.RpgTicksPerRevolution = 48;

				
				_hpfCutoffFreq = new FrequencyParameter();
				_hpfCutoffFreq.FormatString = MeasResStrings.US_FREQ_FORMAT;
				_hpfCutoffFreq.Key = "HPFCutoffFrequency";
				_hpfCutoffFreq.DisplayName = MeasResStrings.US_ManualLPF_Cutoff;
				((IFloatingPointParameter<double>)_hpfCutoffFreq).Accuracy = AccuracyFactory.Complex(12, 0);
				// Manual HP cutoff: floor 20 Hz, default 500 Hz. It uses finer moves than the LP
				// cutoff: 100 Hz per step and 10 Hz per knob increment.
				_hpfCutoffFreq.MinValue = 20;
				_hpfCutoffFreq.MaxValue = maxBw / 2;
				_hpfCutoffFreq.Value = _hpfCutoffFreq.DefaultValue = 500;
				_hpfCutoffFreq.StepProvider = new ConstantStepProvider(1e2);
				_hpfCutoffFreq.RpgProvider = new ConstantStepProvider(1e1);
				_hpfCutoffFreq.RpgTicksPerRevolution = 48;

				// Off by default. It carries a disabled message, shown when the framework reports
				// the parameter as disabled.
				_removeTrigJitterState = new BooleanParameter();
				_removeTrigJitterState.Key = "RemoveTriggerJitterState";
				_removeTrigJitterState.DefaultValue = false;
				_removeTrigJitterState.Value = false; //For SAfC SCPI test
				_removeTrigJitterState.DisabledErrorMessage = MeasResStrings.US_DEMODWAVEFORMADJUST;

				//Ref Trace related states
				_refTraceVisible = new BooleanParameter();
				// This and the trace flags below are saved with the measurement, so a recalled
				// file restores which traces were shown along with the reference trace.
				_refTraceVisible.Key = "RefTraceVisible";
				_refTraceVisible.DefaultValue = false;
				_refTraceVisible.Value = false; //For SAfC SCPI test
				_refTraceVisible.SaveRecallType = MeasRecallType.Measurement; //this is for recording ref trace into file

				// One message string is shared by the Max, Min and Avg members of both
				// trace-source enums below. It is read through Members indexing, so these enums
				// must already contain those members.
				string demodAvgDisabledMessage = MeasResStrings.US_REFTRACE_DISABLEDMESSAGE;
				_refTraceSource = new EnumParameter<DemodTrace>();
				_refTraceSource.Key = "RefTraceSource";
				_refTraceSource.DefaultValue = DemodTrace.Demod;
				_refTraceSource.Value = DemodTrace.Demod; //For SAfC SCPI test
				// Only the averaged, max and min sources get this message; Demod itself, the
				// default, has none.
				_refTraceSource.Members[DemodTrace.DemodAvg].DisabledErrorMessage = demodAvgDisabledMessage;
				_refTraceSource.Members[DemodTrace.DemodMax].DisabledErrorMessage = demodAvgDisabledMessage;
				_refTraceSource.Members[DemodTrace.DemodMin].DisabledErrorMessage = demodAvgDisabledMessage;
				_refTraceSource.SaveRecallType = MeasRecallType.Measurement; //this is for recording ref trace into file

				_demodTraceVisible = new BooleanParameter();
				_demodTraceVisible.Key = "DemodTraceVisible";
				_demodTraceVisible.DefaultValue = true;
				_demodTraceVisible.Value = true; //For SAfC SCPI test
				_demodTraceVisible.SaveRecallType = MeasRecallType.Measurement; //this is for recording ref trace into file

				_demodMaxTraceVisible = new BooleanParameter();
				_demodMaxTraceVisible.Key = "DemodMaxTraceVisible";
				_demodMaxTraceVisible.DefaultValue = true;
				_demodMaxTraceVisible.Value = true; //For SAfC SCPI test
				_demodMaxTraceVisible.SaveRecallType = MeasRecallType.Measurement; //this is for recording ref trace into file

				_demodMinTraceVisible = new BooleanParameter();
				_demodMinTraceVisible.Key = "DemodMinTraceVisible";
				_demodMinTraceVisible.DefaultValue = true;
				_demodMinTraceVisible.Value = true; //For SAfC SCPI test
				_demodMinTraceVisible.SaveRecallType = MeasRecallType.Measurement; //this is for recording ref trace into file

				_demodAvgTraceVisible = new BooleanParameter();
				_demodAvgTraceVisible.Key = "DemodAvgTraceVisible";
				_demodAvgTraceVisible.DefaultValue = true;
				_demodAvgTraceVisible.Value = true; //For SAfC SCPI test
				_demodAvgTraceVisible.SaveRecallType = MeasRecallType.Measurement; //this is for recording ref trace into file

				// A boolean saved with the measurement; it defaults to false.
				_clearRefTrace = new BooleanParameter();
				_clearRefTrace.Key = "ClearRefTrace";
				_clearRefTrace.DefaultValue = false;
				_clearRefTrace.Value = false;
				_clearRefTrace.SaveRecallType = MeasRecallType.Measurement; //this is for recording ref trace into file

				// Starts true so that a fresh or preset measurement treats the reference trace as
				// absent.
				_isRefTraceEmpty = new BooleanParameter();
				_isRefTraceEmpty.Key = "IsRefTraceEmpty";
				_isRefTraceEmpty.DefaultValue = true;
				_isRefTraceEmpty.Value = true;
				_isRefTraceEmpty.SaveRecallType = MeasRecallType.Measurement; //this is for recording ref trace into file

				// Starts at 1 and, like the group delay result below, is stored as a parameter so
				// the result is written with a saved measurement.
				_refTraceDeviation = new DoubleParameter();
				_refTraceDeviation.Key = "ResRefTraceDeviation";
				_refTraceDeviation.NanAllowed = true; //correlation error might be NaN
				_refTraceDeviation.DefaultValue = 1;
				_refTraceDeviation.Value = 1;
				_refTraceDeviation.SaveRecallType = MeasRecallType.Measurement; //this is for recording ref trace into file

				// Group delay calculation is off by default, and its trace source defaults to the
				// plain Demod trace.
				_calcGroupDelayState = new BooleanParameter();
				_calcGroupDelayState.Key = "CalcGroupDelayState";
				_calcGroupDelayState.DefaultValue = false;
				_calcGroupDelayState.Value = false;
				_calcGroupDelayState.SaveRecallType = MeasRecallType.Measurement; //this is for recording ref trace into file

				_calcGroupDelayTraceSource = new EnumParameter<DemodTrace>();
				_calcGroupDelayTraceSource.Key = "GroupDelayTraceSource";
				_calcGroupDelayTraceSource.DefaultValue = DemodTrace.Demod;
				_calcGroupDelayTraceSource.Value = DemodTrace.Demod;
				_calcGroupDelayTraceSource.Members[DemodTrace.DemodAvg].DisabledErrorMessage = demodAvgDisabledMessage;
				_calcGroupDelayTraceSource.Members[DemodTrace.DemodMax].DisabledErrorMessage = demodAvgDisabledMessage;
				_calcGroupDelayTraceSource.Members[DemodTrace.DemodMin].DisabledErrorMessage = demodAvgDisabledMessage;
				_calcGroupDelayTraceSource.SaveRecallType = MeasRecallType.Measurement; //this is for recording ref trace into file

				//This is to save r_grpDelay result in file
				_groupDelayResult = new DoubleParameter();
				// A result value kept as a parameter so it survives save and recall. It starts at
				// 0 and may be NaN.
				_groupDelayResult.Key = "ResGroupDelay";
				_groupDelayResult.NanAllowed = true; //GroupDelay might be NaN
				_groupDelayResult.DefaultValue = 0;
				_groupDelayResult.Value = 0;
				_groupDelayResult.SaveRecallType = MeasRecallType.Measurement; //this is for recording ref trace into file

			}

			// FM and PM get the carrier frequency auto flag, defaulting to off with an off-state
			// display string. PM turns it on in the block below.
			if (measNode == MeasConstants.MeasNode.FM || measNode == MeasConstants.MeasNode.PM)
			{
				_autoCarrierFreq = new BooleanParameter();
				_autoCarrierFreq.DisabledErrorMessage = "";
				_autoCarrierFreq.FormatProvider = null;
				_autoCarrierFreq.FormattedValue = MeasResStrings.R_CarrierFreq_Off;
				_autoCarrierFreq.Key = "AutoCarrierFrequency";
				_autoCarrierFreq.DefaultValue = false;
				_autoCarrierFreq.Value = false; //For SAfC SCPI test
			}

			// Runs after the FM/PM block and changes _autoCarrierFreq, so moving this block above
			// it would dereference a null field on PM. PM also adds the carrier phase auto flag,
			// which defaults to on.
			if (measNode == MeasConstants.MeasNode.PM)
			{
				_autoCarrierFreq.DefaultValue = true;
				_autoCarrierFreq.Value = true; //For SAfC SCPI test

				_autoCarrierPhase = new BooleanParameter();
				_autoCarrierPhase.DisabledErrorMessage = "";
				_autoCarrierPhase.FormatProvider = null;
				_autoCarrierPhase.FormattedValue = MeasResStrings.R_CarrierFreq_Off;
				_autoCarrierPhase.Key = "AutoCarrierPhase";
				_autoCarrierPhase.DefaultValue = true;
				_autoCarrierPhase.Value = true; //For SAfC SCPI test
			}

			// FM alone gets the signaling notch controls, the trigger and averaging register
			// flags, and its own analog output scale parameter.
			if (measNode == MeasConstants.MeasNode.FM)
			{
				_signalingFilterState = new BooleanParameter();
				_signalingFilterState.Key = "SignalingState";
				_signalingFilterState.DefaultValue = false;
				_signalingFilterState.Value = _signalingFilterState.DefaultValue;

				_signalingToneFreq = new FrequencyParameter();
				_signalingToneFreq.FormatString = MeasResStrings.US_FREQ_FORMAT;
				_signalingToneFreq.Key = "SignalingToneFreq";
				_signalingToneFreq.DisplayName = MeasResStrings.US_SIGNALING_FREQ;
				((IFloatingPointParameter<double>)_signalingToneFreq).Accuracy = AccuracyFactory.Complex(9, 1);
				// The notch tone is limited to 50 to 300 Hz and defaults to 250 Hz. The knob moves
				// one digit of a three-digit step at 24 ticks per revolution, and step keys follow
				// a logarithmic sequence.
				_signalingToneFreq.MinValue = 50;
				_signalingToneFreq.MaxValue = 300;
				_signalingToneFreq.Value = _signalingToneFreq.DefaultValue = 250;
				_signalingToneFreq.RpgProvider = new DigitStepProvider(3);
				_signalingToneFreq.RpgTicksPerRevolution = 24;
				_signalingToneFreq.StepProvider = new LegacyLogarithmicSequenceProvider(LegacyLogarithmicSequenceProvider<double>.L125);

				// Stores an Immediate trigger source and the flags below with the trigger dialog
				// recall type. None of them gets a SCPI command in ConnectScpi.
				_triggerSourceReg = new EnumParameter<TriggerSource>();
				_triggerSourceReg.Key = "TriggerSourceRegister";
				_triggerSourceReg.DefaultValue = TriggerSource.Immediate;
				_triggerSourceReg.Value = TriggerSource.Immediate; //For SAfC SCPI test
				_triggerSourceReg.SaveRecallType = MeasRecallType.TriggerDialog;
				
				// Paired with _triggerSourceReg. The continuous and average pairs that follow use
				// the same stored-value and changed-flag layout.
				_triggerSourceChanged = new BooleanParameter();
				_triggerSourceChanged.Key = "TirggerSourceChanged";
				_triggerSourceChanged.DefaultValue = false;
				_triggerSourceChanged.Value = false;
				_triggerSourceChanged.SaveRecallType = MeasRecallType.TriggerDialog;
				
				_continueStateReg = new BooleanParameter();
				_continueStateReg.Key = "ContinuousModeReg";
				_continueStateReg.DefaultValue = true;
				_continueStateReg.Value = true;
				_continueStateReg.SaveRecallType = MeasRecallType.TriggerDialog;

				_continueStateChanged = new BooleanParameter();
				_continueStateChanged.Key = "ContinuousModeChanged";
				_continueStateChanged.DefaultValue = false;
				_continueStateChanged.Value = false;
				_continueStateChanged.SaveRecallType = MeasRecallType.TriggerDialog;

				_averageStateReg = new BooleanParameter();
				_averageStateReg.Key = "AverageStateReg";
				_averageStateReg.DefaultValue = true;
				_averageStateReg.Value = true;
				_averageStateReg.SaveRecallType = MeasRecallType.TriggerDialog;
				
				_averageStateChanged = new BooleanParameter();
				_averageStateChanged.Key = "AverageStateChanged";
				_averageStateChanged.DefaultValue = false;
				_averageStateChanged.Value = false;
				_averageStateChanged.SaveRecallType = MeasRecallType.TriggerDialog;

				
				//for SCPI
                _analogOutScaleAdjFactor = new DoubleParameter();
				// Same range, format and key as the FM stereo instance. Only the display name
				// comes from the resource strings here.
				_analogOutScaleAdjFactor.CustomerVisible = true;
				_analogOutScaleAdjFactor.DefaultValue = 1.0;
				_analogOutScaleAdjFactor.DisabledErrorMessage = "";
				_analogOutScaleAdjFactor.DynamicMax = null;
				_analogOutScaleAdjFactor.DynamicMin = null;
				_analogOutScaleAdjFactor.EntryQuantizer = null;
				_analogOutScaleAdjFactor.FormatString = "{0:F3}";
				_analogOutScaleAdjFactor.DisplayName = MeasResStrings.US_AnalogOutScale_Adj;
				_analogOutScaleAdjFactor.Key = "AnalogOutScaleAdjustFactor";
				_analogOutScaleAdjFactor.MaxValue = 10;
				_analogOutScaleAdjFactor.MinValue = 0.5;
				_analogOutScaleAdjFactor.NanAllowed = false;
				_analogOutScaleAdjFactor.Value = 1.0;
				_analogOutScaleAdjFactor.Accuracy = AccuracyFactory.Fixed(3);
				_analogOutScaleAdjFactor.RpgProvider = new LinearSequenceProvider(1.0e-03);
				_analogOutScaleAdjFactor.StepProvider = new LinearSequenceProvider(1.0e-01);
                
            }
        }

		/// <summary>
		/// Registers each created parameter with a SCPI path built from measNode. A parameter is
		/// only registered under node, license, presentation and model checks that match how it was
		/// created, because unmatched nodes leave the field null.
		/// </summary>
		private void ConnectScpi(IDataDictionary state, string measNode)
		{ 

			// Square brackets mark optional SCPI nodes, so a command can be sent with or without
			// the SENSe keyword. The measNode text must therefore be a valid SCPI node name.
			string sensePrefix = "[:SENSe]:" + measNode;
			string calcPrefix = "CALCulate:" + measNode;
			string dispPrefix = "DISPlay:" + measNode;
			// Used only for the group delay commands. The carrier margin command builds the same
			// service path inline with a leading colon.
			string servicePrefix = "SERVice[:PRODuction]:" + measNode;//for private command

			// The speaker command is skipped on single limited-attenuator inputs and on models
			// matched by IsVxt.
			if (InputOutputUtility.IsSingleLimitedAttenuator(state) == false && IsVxt() == false)
			{
                SetScpiCommand(_speakerControl, "[:SENSe]" + ":SPEaker[:STATe]", true);
            }

			// The filter, averaging, modulation type and carrier margin commands are registered
			// for every node, since those parameters are created for every node.
			SetScpiCommand(_hpFilter, sensePrefix + ":HPFilter", true);
			SetScpiCommand(_bpFilter, sensePrefix + ":BPFilter", true);
			SetScpiCommand(_lpFilter, sensePrefix + ":LPFilter", true);
			SetScpiCommand(_averHoldNumber, sensePrefix + ":AVERage:COUNt", true);
			SetScpiCommand(_averState, sensePrefix + ":AVERage[:STATe]", true);
			SetScpiCommand(_modulationType, sensePrefix + ":PERIodic[:STATe]", true);
			// Goes under the service path, not under SENSe, unlike the other setup commands in
			// this block.
			SetScpiCommand(_carrierPowerMargin, ":SERVice[:PRODuction]:" + measNode + ":CARRier:POWer:MARGin", true);
			// De-emphasis is bound for FM here and again for FM stereo in the next branch. It is
			// never bound for AM or PM, whose field is null.
			if (measNode == MeasConstants.MeasNode.FM)
			{
				SetScpiCommand(_deemphasis, sensePrefix + ":DEEMphasis", true);
			}
			else if (measNode == MeasConstants.MeasNode.FM_STEREO)
			{
				SetScpiCommand(_deemphasis, sensePrefix + ":DEEMphasis", true);
				SetScpiCommand(_blerBlockCount, sensePrefix + ":BLER:COUNt", true);

				// These three paths do not depend on the license check below, so FM stereo always
				// exposes them.
				SetScpiCommand(_refDeviation, sensePrefix + ":RDEViation", true);//this applies to all mmodel
				SetScpiCommand(_monoBw, calcPrefix + ":MONo[:BANDwidth]", true);//this applies to all mmodel
				SetScpiCommand(_mpxBw, calcPrefix + ":MPX[:BANDwidth]", true);//this applies to all mmodel
				// && binds tighter than ||, so this means IsCXA_M() or (not a single limited
				// attenuator and not IsVxt). A matching model gets the command even with a limited
				// attenuator.
				if (IsCXA_M() || InputOutputUtility.IsSingleLimitedAttenuator(state) == false && IsVxt() == false)
				{
					SetScpiCommand(_analogOutScaleAdjFactor, sensePrefix + ":ANALog:OUTPut[:SCALe]:ADJust", true);
				}

			}

			// Everything below needs the AFP option. Without it, AM, FM and PM still create their
			// SINAD, cutoff and trace parameters but expose no commands for them.
			if (LicenseUtils.IsOptionAFPLicensed)
			{
				// SINAD bandwidth and the manual LP cutoff only need the license. The HP cutoff,
				// trigger jitter, trace and group delay commands also need the WPF presentation.
				if (measNode == MeasConstants.MeasNode.AM || measNode == MeasConstants.MeasNode.FM || measNode == MeasConstants.MeasNode.PM)
				{
					SetScpiCommand(_sinadBw, calcPrefix + ":SINad:BANDwidth", true);
					SetScpiCommand(_lpfCutoffFreq, sensePrefix + ":LPFilter:MANual[:FREQuency]", true);
					//Manual/Auto LPF Cutoff SCPI
					if (ADemodUtils.IsWpfPresentation())
					{
						SetScpiCommand(_hpfCutoffFreq, sensePrefix + ":HPFilter:MANual[:FREQuency]", true); //Octane HPF support
						SetScpiCommand(_removeTrigJitterState, sensePrefix + ":DWAVeform:ADJust[:STATe]", true);

                        //Ref Trace related SCPI
                        SetScpiCommand(_refTraceVisible, dispPrefix + ":RTRace[:STATe]", true);
						// The reference-trace source is bound under CALCulate, while its
						// visibility flag and the four demod-trace flags go under DISPlay.
						SetScpiCommand(_refTraceSource, calcPrefix + ":RTRace:SELect", true);

						SetScpiCommand(_demodTraceVisible, dispPrefix + ":TRACe:DEMod[:STATe]", true);
						SetScpiCommand(_demodMaxTraceVisible, dispPrefix + ":TRACe:DMAXimum[:STATe]", true);
						SetScpiCommand(_demodMinTraceVisible, dispPrefix + ":TRACe:DMINimum[:STATe]", true);
						SetScpiCommand(_demodAvgTraceVisible, dispPrefix + ":TRACe:DAVerage[:STATe]", true);
						
						//Calculate Group Delay SCPI
						SetScpiCommand(_calcGroupDelayState, servicePrefix + ":GDELay[:STATe]", true);
						SetScpiCommand(_calcGroupDelayTraceSource, servicePrefix + ":GDELay:TRACe:SELect", true);
						// Every other command here passes true as the third argument; the group
						// delay result passes false.
						SetScpiCommand(_groupDelayResult, servicePrefix + ":GDELay:RESult", false);
					
					}
				}


				// Matches the creation check for _autoCarrierFreq, which exists only on FM and PM.
				if (measNode == MeasConstants.MeasNode.FM || measNode == MeasConstants.MeasNode.PM)
				{
					SetScpiCommand(_autoCarrierFreq, sensePrefix + ":CARRier:FREQuency:AUTO", true);

				}
				// Carrier phase auto exists only on PM, so it is bound only there.
				if (measNode == MeasConstants.MeasNode.PM)
				{
					SetScpiCommand(_autoCarrierPhase, sensePrefix + ":CARRier:PHASe:AUTO", true);
				}
				if (measNode == MeasConstants.MeasNode.FM)
				{
					SetScpiCommand(_signalingFilterState, sensePrefix + ":SIGNaling:NOTCh[:STATe]", true);
					SetScpiCommand(_signalingToneFreq, sensePrefix + ":SIGNaling:NOTCh:FREQuency", true);
					
					// Same model and attenuator rule as the FM stereo branch, applied to the FM
					// instance of the scale parameter.
					if (IsCXA_M() || InputOutputUtility.IsSingleLimitedAttenuator(state) == false && IsVxt() == false)
					{
						SetScpiCommand(_analogOutScaleAdjFactor, sensePrefix + ":ANALog:OUTPut[:SCALe]:ADJust", true);
					}
				}

                
                
            }
		}
		
		/// <summary>
		/// Asks the service provider for the system application on each call and checks whether its
		/// model string starts with either of two prefixes.
		/// </summary>
		private bool IsVxt()
		{
			var db = InstrumentServiceProvider.GetService<ISystemApplication>();
			return (db.Model.StartsWith("M9420A") || db.Model.StartsWith("M9421A"));
		}

		/// <summary>
		/// Same lookup as IsVxt, matching a single model prefix.
		/// </summary>
		private bool IsCXA_M()
		{
			var db = InstrumentServiceProvider.GetService<ISystemApplication>();
			return (db.Model.StartsWith("M9290A"));
		}
		#endregion //Factory Methods
	}
}
