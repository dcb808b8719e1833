/*
 * Builds the parameter objects behind a measurement-setup state: averaging controls, slot offsets,
 * two sets of limit values (ST0_1 and ST2_3), sync and long-code settings, per-channel on/off
 * switches and demodulation options. The constructor looks up four averaging parameters by key in
 * the shared IDataDictionary. It reuses an entry when one exists and creates a keyed replacement
 * when it does not, then calls doInitialization. That method sets ranges, defaults, formats, step
 * sizes and save/recall type on those four and on the private parameters it creates itself. It
 * hands most of them to the base class with a RHO:MS command path and, for many, a TRHO alias.
 */
using BriroDor.Data;
namespace BriroDor.Measurements.RLRhoCdma1xev {
	//Begin Automatic Code
	#pragma warning disable 429, 162, 164
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Xml.Serialization;

	using Keysight.Ccl.Api;
	using Keysight.Ccl.Api.UI;
	using Keysight.Ccl.Api.UI.Scpi;
	using Keysight.Ccl;

	using BriroDor.Application;
	using BriroDor.GpsaTypes;
	using BriroDor.InstInterfaces;
	using BriroDor.Licensing;
	using BriroDor.Types;
	using BriroDor.Utils;
	using Keysight.SA.Data;
	using Keysight.SA.Hooks;
	using Keysight.NativeMemory.Arrays;
	
	using Keysight.SA.Application;

	using Keysight.Dca.Hooks;
	#pragma warning restore 429, 162, 164
	//End Automatic Code

	using BriroDor.InstInterfaces;
	using BriroDor.Application;
	using BriroDor.Graph.DrawEngine.Wpf;

	/// <summary>
	/// Factory used to create states for 
	/// "RL/Rho cdma1xev" measurement setup state.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
	public class StateFactory_RLRhoCdma1xev_Meas_MeasSetup : global::BriroDor.Application.StateFactoryBase {
		//Begin Automatic Declarations
		protected IIntParameter m_averageCounter;
		/// <summary>
		/// Taken from the dictionary entry "Average Number" when present, otherwise created by the
		/// constructor. In either case doInitialization later sets its range to 1..10000 and its
		/// value to the default 10, replacing whatever value a reused instance held.
		/// </summary>
		private IIntParameter m_AvgNumber;
		/// <summary>
		/// Boolean averaging switch stored under the dictionary key "Average State". Like the other
		/// dictionary-backed fields, it is reset to its default (true) by doInitialization.
		/// </summary>
		private IBooleanParameter m_AvgNumberState;
		/// <summary>
		/// Averaging mode, typed as IExpRepeatParameter. It is the last of the four fields the
		/// constructor fills, and its values come from ExpRepeatParameter.ExpRepeat.
		/// </summary>
		private IExpRepeatParameter m_AvgMode;
		/// <summary>
		/// Unlike the four fields above it, this and every field below are never read from the
		/// dictionary. Each is created inside doInitialization, so it is null until that method has
		/// run.
		/// </summary>
		private IEnumParameter m_AvgSlots;
		/// <summary>
		/// Slot offset in 0..0.5, registered with a CALCulate path. m_MeasOffsetLastLook below has
		/// the same limits but its own key.
		/// </summary>
		private IDoubleParameter m_MeasOffset;
		private IDoubleParameter m_MeasOffsetLastLook;
		/// <summary>
		/// ST0_1 limit group: the limits from here through m_DataChanGainST01 are bound to command
		/// paths ending in the optional [:SUB0] node.
		/// </summary>
		private IDoubleParameter m_RMSEVMST01;
		private IDoubleParameter m_PeakEvmST01;
		private IDoubleParameter m_RhoST01;
		private IRelativeAmplitudeParameter m_PeakCDEST01;
		private IFrequencyParameter m_FreqErrorST01;
		private ITimeParameter m_PilotOffsetST01;
		private IRelativeAmplitudeParameter m_InactiveCDPST01;
		/// <summary>
		/// Has no ST2_3 counterpart; the ST2_3 group instead has m_RRIChanGainST23,
		/// m_DSCChanGainST23, m_T2PTotalST23 and m_AuxPilotGainST23.
		/// </summary>
		private IRelativeAmplitudeParameter m_RRIPltPwrToleranceST01;
		private IRelativeAmplitudeParameter m_ActiveCDPToleranceST01;
		private IRelativeAmplitudeParameter m_DRCChanGainST01;
		private IRelativeAmplitudeParameter m_ACKChanGainST01;
		private IRelativeAmplitudeParameter m_DataChanGainST01;
		/// <summary>
		/// ST2_3 limit group: the fields from here through m_AuxPilotGainST23 are bound to command
		/// paths ending in a mandatory :SUB2 node.
		/// </summary>
		private IDoubleParameter m_RMSEVMST23;
		private IDoubleParameter m_PeakEvmST23;
		private IDoubleParameter m_RhoST23;
		private IRelativeAmplitudeParameter m_PeakCDEST23;
		private IFrequencyParameter m_FreqErrorST23;
		private ITimeParameter m_PilotOffsetST23;
		private IRelativeAmplitudeParameter m_InactiveCDPST23;
		private IRelativeAmplitudeParameter m_ActiveCDPToleranceST23;
		private IRelativeAmplitudeParameter m_DRCChanGainST23;
		private IRelativeAmplitudeParameter m_RRIChanGainST23;
		private IRelativeAmplitudeParameter m_ACKChanGainST23;
		private IRelativeAmplitudeParameter m_DSCChanGainST23;
		private IRelativeAmplitudeParameter m_T2PTotalST23;
		private IRelativeAmplitudeParameter m_AuxPilotGainST23;
		/// <summary>
		/// Sync settings: the sync source enum, two long-code mask values, the active-code mode,
		/// and the sync start slot with its enabling flag.
		/// </summary>
		private IEnumParameter m_SyncType;
		private IDoubleParameter m_ILongCodeMask;
		private IDoubleParameter m_QLongCodeMask;
		private IEnumParameter m_ActiveCodeChan;
		private IIntParameter m_SyncStartSlt;
		private IBooleanParameter m_SyncStartSltState;
		/// <summary>
		/// Fixed at exactly 1 slot, because its minimum, maximum and default are all 1.
		/// </summary>
		private IIntParameter m_CaptureIntvl;
		/// <summary>
		/// Per-channel on/off switches, each bound to a path under :ACODe. All default to On.
		/// </summary>
		private IOnOffParameter m_PilotRRIChan;
		private IOnOffParameter m_DRCChan;
		private IOnOffParameter m_ACKChan;
		private IOnOffParameter m_DataChan;
		private IOnOffParameter m_RRIChan;
		private IOnOffParameter m_ACKDSCChan;
		private IOnOffParameter m_AuxPilotChan;
		/// <summary>
		/// Six-way selector for the ST2_3 data channel, bound to :ACODe:DATA:SUB2.
		/// </summary>
		private IEnumParameter m_DataChanST23;
		private IEnumParameter m_Spectrum;
		private IBooleanParameter m_EVMResultIQOffset;
		private IRelativeAmplitudeParameter m_ActiveSetTh;
		private IBooleanParameter m_ActiveSetThState;
		/// <summary>
		/// Demodulation and estimator options follow: chip rate, filter alpha, the two IF gain
		/// flags, the multi-channel estimator and its timing mode, and the frequency error
		/// tolerance range.
		/// </summary>
		private IFrequencyParameter m_ChipRate;
		private IDoubleParameter m_FilterAlpha;
		private IBooleanParameter m_IFGainAutoMan;
		private IBooleanParameter m_IFGainState;
		private IOnOffParameter m_MultiChannelEstimator;
		private IEnumParameter m_TimingEstimation;
		private IEnumParameter m_FreqErrorTolRange;
		//End Automatic Declarations
		public StateFactory_RLRhoCdma1xev_Meas_MeasSetup(IDataDictionary data) {

			// Presence is tested with the same key string later passed to SafeGet. An existing
			// entry is therefore reused as is, and this factory shares that object with anything
			// else holding it. When the key is absent, a new IntParameter is keyed with that
			// string; this constructor does not add it to the dictionary.
			if (data.Contains("Average Counter"))
				{
					m_averageCounter = data.SafeGet<IIntParameter>("Average Counter");
				} else {
					m_averageCounter = new IntParameter();
					m_averageCounter.Key = "Average Counter";
				}
			// Same reuse-or-create pattern as above. Only these four parameters go through the
			// dictionary; every other field is built unconditionally in doInitialization.
			if (data.Contains("Average Number"))
				{
					m_AvgNumber = data.SafeGet<IIntParameter>("Average Number");
				} else {
					m_AvgNumber = new IntParameter();
					m_AvgNumber.Key = "Average Number";
				}
			// The boolean switch for averaging is looked up under "Average State", and the
			// fallback is a BooleanParameter keyed the same way.
			if (data.Contains("Average State"))
				{
					m_AvgNumberState = data.SafeGet<IBooleanParameter>("Average State");
				} else {
					m_AvgNumberState = new BooleanParameter();
					m_AvgNumberState.Key = "Average State";
				}
			// The fallback creates an ExpRepeatParameter, the concrete type whose ExpRepeat enum
			// doInitialization assigns as default and value.
			if (data.Contains("Average Mode"))
				{
					m_AvgMode = data.SafeGet<IExpRepeatParameter>("Average Mode");
				} else {
					m_AvgMode = new ExpRepeatParameter();
					m_AvgMode.Key = "Average Mode";
				}
			// Must come after the four branches above. doInitialization dereferences all four
			// fields, and every other field is created only inside it, so none of this factory's
			// parameters is usable until this call returns.
			doInitialization();
		}

		/// <summary>
		/// Configures each parameter in turn with one pattern: construct it (except the four from
		/// the constructor), set its limits, format and step providers, set Value from
		/// DefaultValue, then register its command paths with the base class. Every parameter here
		/// is given SaveRecallTypes.RunTimeData. Because this overwrites value and limits on the
		/// four dictionary-backed parameters as well, building this factory puts those shared
		/// objects back to the defaults set here.
		/// </summary>
		private void doInitialization() {

			// Range 0..10000 with default 1. Unlike the other three averaging parameters it gets
			// no DisplayName and no command path here, and it is the only protected field, so
			// derived classes can reach it.
			m_averageCounter.MaxValue = 10000;
			m_averageCounter.MinValue = 0;
			m_averageCounter.DefaultValue = 1;
			// Value is copied from DefaultValue only after both limits are in place. The same
			// limits-then-value order is kept for every numeric parameter below, so each starting
			// value meets its final range: 1 lies within 0..10000.
			m_averageCounter.Value = m_averageCounter.DefaultValue;
			m_averageCounter.SaveRecallType = SaveRecallTypes.RunTimeData;

			m_AvgNumber.MaxValue = 10000;
			m_AvgNumber.MinValue = 1;
			// Default 10 lies inside 1..10000. A minimum of 1 means a count of 0 is outside this
			// parameter's range, unlike m_averageCounter, which allows 0.
			m_AvgNumber.DefaultValue = 10;
			m_AvgNumber.Value = m_AvgNumber.DefaultValue;
			m_AvgNumber.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_AvgNumber.DisplayName = "Average Number";
			// By SCPI convention, bracketed nodes are optional and upper-case letters form the
			// short mnemonic. This path therefore accepts both :SENS:RHO:MS:AVER:COUN and
			// :RHO:MS:AVERAGE:COUNT. The alias registers the TRHO spelling for the same object,
			// and every registration in this method passes the same two true flags.
			base.SetScpiCommand(m_AvgNumber, "[:SENSe]:RHO:MS:AVERage:COUNt", true, true);
			base.SetScpiCommandAlias(m_AvgNumber, "[:SENSe]:TRHO:AVERage:COUNt", true, true);

			// Defaults to true, so with the default count of 10 above, averaging starts enabled.
			m_AvgNumberState.DefaultValue = true;
			m_AvgNumberState.DisabledErrorMessage = "";
			m_AvgNumberState.FormatProvider = null;
			m_AvgNumberState.WrapAround = true;
			m_AvgNumberState.Value = m_AvgNumberState.DefaultValue;
			m_AvgNumberState.SaveRecallType = SaveRecallTypes.RunTimeData;
			// [:STATe] is optional, so :RHO:MS:AVER alone also addresses this switch.
			base.SetScpiCommand(m_AvgNumberState, "[:SENSe]:RHO:MS:AVERage[:STATe]", true, true);
			base.SetScpiCommandAlias(m_AvgNumberState, "[:SENSe]:TRHO:AVERage[:STATe]", true, true);

			// DefaultValue and Value are both set to Exponential directly, rather than Value being
			// copied from DefaultValue as elsewhere; the starting value is the same either way.
			m_AvgMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Exponential;
			m_AvgMode.FormatProvider = null;
			m_AvgMode.FormatString = "";
			m_AvgMode.FormattedValue = "Repeat";
			m_AvgMode.Value = ExpRepeatParameter.ExpRepeat.Exponential;
			m_AvgMode.WrapAround = true;
			m_AvgMode.SaveRecallType = SaveRecallTypes.RunTimeData;
			// TCONtrol short form is TCON, so :RHO:MS:AVER:TCON reaches this mode.
			base.SetScpiCommand(m_AvgMode, "[:SENSe]:RHO:MS:AVERage:TCONtrol", true, true);
			base.SetScpiCommandAlias(m_AvgMode, "[:SENSe]:TRHO:AVERage:TCONtrol", true, true);

			// Members are added in index order 0, 1, 2. The third EnumMemberInfo argument (HS1,
			// HS2, FS) is a separate short token from the display text. DefaultValue is assigned
			// before any member exists, but Value is copied from it only after all three are
			// added.
			m_AvgSlots = new EnumParameter<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots>(false);
			m_AvgSlots.DefaultValue = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.FirstHalfSlot;
			m_AvgSlots.DisabledErrorMessage = "";
			m_AvgSlots.DisplayName = "Avg Slots";
			m_AvgSlots.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.FirstHalfSlot, "FirstHalfSlot", "HS1", 0, true, true));
			m_AvgSlots.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.SecondHalfSlot, "SecondHalfSlot", "HS2", 1, true, true));
			m_AvgSlots.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_AvgSlots.Fullslot, "Fullslot", "FS", 2, true, true));
			// Parameters created in this method are keyed with the "RLRhoCdma1xev_Meas_" prefix
			// plus their display text. The four dictionary-backed ones keep their unprefixed keys,
			// as do the two IF gain flags further down.
			m_AvgSlots.Key = "RLRhoCdma1xev_Meas_Avg Slots";
			m_AvgSlots.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_AvgSlots.Value = m_AvgSlots.DefaultValue;
			m_AvgSlots.WrapAround = true;
			base.SetScpiCommand(m_AvgSlots, "[:SENSe]:RHO:MS:AVERage:SLOT", true, true);
			base.SetScpiCommandAlias(m_AvgSlots, "[:SENSe]:TRHO:AVERage:SLOT", true, true);

			// Offset in slots, 0..0.5. Both RpgProvider and StepProvider move by 0.5, so from the
			// default 0 a single step reaches the maximum. FixedAccuracy(1) and the F1 format both
			// keep one decimal, as in "0.5 slots".
			m_MeasOffset = new DoubleParameter();
			m_MeasOffset.Accuracy = new FixedAccuracy( 1 );
			m_MeasOffset.DefaultValue = 0;
			m_MeasOffset.DisabledErrorMessage = "";
			m_MeasOffset.DisplayName = "Meas Offset";
			m_MeasOffset.DynamicMax = null;
			m_MeasOffset.DynamicMin = null;
			m_MeasOffset.Enabled = true;
			m_MeasOffset.EntryQuantizer = null;
			m_MeasOffset.FormatString = "{0:F1}";
			m_MeasOffset.FormattedValue = "0.0";
			m_MeasOffset.FormattedValueSuffix = "slots";
			m_MeasOffset.Key = "RLRhoCdma1xev_Meas_Meas Offset";
			m_MeasOffset.MaxValue = 0.5;
			m_MeasOffset.MinValue = 0;
			m_MeasOffset.NanAllowed = false;
			m_MeasOffset.RpgProvider = new ConstantStepProvider(5e-1);
			m_MeasOffset.RpgTicksPerRevolution = 1;
			m_MeasOffset.StepProvider = new ConstantStepProvider(5e-1);
			m_MeasOffset.StepProvider = new ConstantStepProvider(5e-1);
			m_MeasOffset.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_MeasOffset.Value = m_MeasOffset.DefaultValue;
			// This lives under the CALCulate subsystem rather than SENSe, so the :CALCulate root
			// is required and has no optional bracket.
			base.SetScpiCommand(m_MeasOffset, ":CALCulate:RHO:MS:SWEep:OFFSet", true, true);
			base.SetScpiCommandAlias(m_MeasOffset, ":CALCulate:TRHO:SWEep:OFFSet", true, true);

			// Same range, step, accuracy and format as m_MeasOffset, but under its own key. No
			// command path or alias is registered for it in this method.
			m_MeasOffsetLastLook = new DoubleParameter();
			m_MeasOffsetLastLook.Accuracy = new FixedAccuracy( 1 );
			m_MeasOffsetLastLook.DefaultValue = 0;
			m_MeasOffsetLastLook.DisabledErrorMessage = "";
			m_MeasOffsetLastLook.DisplayName = "Meas Offset Lastlook";
			m_MeasOffsetLastLook.DynamicMax = null;
			m_MeasOffsetLastLook.DynamicMin = null;
			m_MeasOffsetLastLook.Enabled = true;
			m_MeasOffsetLastLook.EntryQuantizer = null;
			m_MeasOffsetLastLook.FormatString = "{0:F1}";
			m_MeasOffsetLastLook.FormattedValue = "0.0";
			m_MeasOffsetLastLook.FormattedValueSuffix = "slots";
			m_MeasOffsetLastLook.Key = "RLRhoCdma1xev_Meas_Meas Offset LastLook";
			m_MeasOffsetLastLook.MaxValue = 5e-1;
			m_MeasOffsetLastLook.MinValue = 0;
			m_MeasOffsetLastLook.NanAllowed = false;
			m_MeasOffsetLastLook.RpgProvider = new ConstantStepProvider(5e-1);
			m_MeasOffsetLastLook.RpgTicksPerRevolution = 1;
			m_MeasOffsetLastLook.StepProvider = new ConstantStepProvider(5e-1);
			m_MeasOffsetLastLook.StepProvider = new ConstantStepProvider(5e-1);
			m_MeasOffsetLastLook.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_MeasOffsetLastLook.Value = m_MeasOffsetLastLook.DefaultValue;

			// RMS EVM limit in percent, 0..100 with default 50. Steps of 0.1 match the one-decimal
			// accuracy, giving 1000 steps across the range.
			m_RMSEVMST01 = new DoubleParameter();
			m_RMSEVMST01.Accuracy = new FixedAccuracy( 1 );
			m_RMSEVMST01.DefaultValue = 50;
			m_RMSEVMST01.DisabledErrorMessage = "";
			m_RMSEVMST01.DisplayName = "RMS EVM ST0_1";
			m_RMSEVMST01.DynamicMax = null;
			m_RMSEVMST01.DynamicMin = null;
			m_RMSEVMST01.Enabled = true;
			m_RMSEVMST01.EntryQuantizer = null;
			m_RMSEVMST01.FormatString = "{0:F1}";
			m_RMSEVMST01.FormattedValue = "50";
			m_RMSEVMST01.FormattedValueSuffix = "%";
			m_RMSEVMST01.Key = "RLRhoCdma1xev_Meas_RMS EVM ST0_1";
			m_RMSEVMST01.MaxValue = 100;
			m_RMSEVMST01.MinValue = 0;
			m_RMSEVMST01.NanAllowed = false;
			m_RMSEVMST01.RpgProvider = new ConstantStepProvider(1e-1);
			m_RMSEVMST01.RpgTicksPerRevolution = 1;
			m_RMSEVMST01.StepProvider = new ConstantStepProvider(1e-1);
			m_RMSEVMST01.StepProvider = new ConstantStepProvider(1e-1);
			m_RMSEVMST01.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_RMSEVMST01.Value = m_RMSEVMST01.DefaultValue;
			// Because [:SUB0] is optional, the plain :LIMit:RMS path also addresses this ST0_1
			// limit. The ST2_3 counterpart must name :SUB2 explicitly.
			base.SetScpiCommand(m_RMSEVMST01, ":CALCulate:RHO:MS:LIMit:RMS[:SUB0]", true, true);
			base.SetScpiCommandAlias(m_RMSEVMST01, ":CALCulate:TRHO:LIMit:RMS[:SUB0]", true, true);

			// Peak EVM limit in percent, 0..200 with default 100, twice the span of the RMS limit
			// above.
			m_PeakEvmST01 = new DoubleParameter();
			m_PeakEvmST01.Accuracy = new FixedAccuracy( 1 );
			m_PeakEvmST01.DefaultValue = 100;
			m_PeakEvmST01.DisabledErrorMessage = "";
			m_PeakEvmST01.DisplayName = "Peak Evm ST0_1";
			m_PeakEvmST01.DynamicMax = null;
			m_PeakEvmST01.DynamicMin = null;
			m_PeakEvmST01.Enabled = true;
			m_PeakEvmST01.EntryQuantizer = null;
			m_PeakEvmST01.FormatString = "{0:F1}";
			m_PeakEvmST01.FormattedValue = "100";
			m_PeakEvmST01.FormattedValueSuffix = "%";
			m_PeakEvmST01.Key = "RLRhoCdma1xev_Meas_Peak Evm ST0_1";
			m_PeakEvmST01.MaxValue = 200;
			m_PeakEvmST01.MinValue = 0;
			m_PeakEvmST01.NanAllowed = false;
			m_PeakEvmST01.RpgProvider = new ConstantStepProvider(1e-1);
			m_PeakEvmST01.RpgTicksPerRevolution = 1;
			m_PeakEvmST01.StepProvider = new ConstantStepProvider(1e-1);
			m_PeakEvmST01.StepProvider = new ConstantStepProvider(1e-1);
			m_PeakEvmST01.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_PeakEvmST01.Value = m_PeakEvmST01.DefaultValue;
			base.SetScpiCommand(m_PeakEvmST01, ":CALCulate:RHO:MS:LIMit:PEAK[:SUB0]", true, true);
			base.SetScpiCommandAlias(m_PeakEvmST01, ":CALCulate:TRHO:LIMit:PEAK[:SUB0]", true, true);

			// Rho limit in 0..1 with default 0.944. FixedAccuracy(5) and the F5 format give five
			// decimals, so 0.944 shows as "0.94400". RpgProvider steps by 0 while StepProvider
			// steps by 1, a step as wide as the whole range.
			m_RhoST01 = new DoubleParameter();
			m_RhoST01.Accuracy = new FixedAccuracy( 5 );
			m_RhoST01.DefaultValue = 0.944;
			m_RhoST01.DisabledErrorMessage = "";
			m_RhoST01.DisplayName = "Rho ST0_1";
			m_RhoST01.DynamicMax = null;
			m_RhoST01.DynamicMin = null;
			m_RhoST01.Enabled = true;
			m_RhoST01.EntryQuantizer = null;
			m_RhoST01.FormatString = "{0:F5}";
			m_RhoST01.FormattedValue = "0.94400";
			m_RhoST01.Key = "RLRhoCdma1xev_Meas_Rho ST0_1";
			m_RhoST01.MaxValue = 1;
			m_RhoST01.MinValue = 0;
			m_RhoST01.NanAllowed = false;
			m_RhoST01.RpgProvider = new ConstantStepProvider(0e+0);
			m_RhoST01.RpgTicksPerRevolution = 1;
			m_RhoST01.StepProvider = new ConstantStepProvider(1e+0);
			m_RhoST01.StepProvider = new ConstantStepProvider(1e+0);
			m_RhoST01.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_RhoST01.Value = m_RhoST01.DefaultValue;
			base.SetScpiCommand(m_RhoST01, ":CALCulate:RHO:MS:LIMit:RHO[:SUB0]", true, true);
			base.SetScpiCommandAlias(m_RhoST01, ":CALCulate:TRHO:LIMit:RHO[:SUB0]", true, true);

			// Peak code-domain error limit in dB, -100..0. The default 0 sits at the top of the
			// range, so any change from the default must be downward.
			m_PeakCDEST01 = new RelativeAmplitudeParameter();
			m_PeakCDEST01.Accuracy = new FixedAccuracy( 1 );
			m_PeakCDEST01.DefaultValue = 0;
			m_PeakCDEST01.DisabledErrorMessage = "";
			m_PeakCDEST01.DisplayName = "Peak CDE ST0_1";
			m_PeakCDEST01.DynamicMax = null;
			m_PeakCDEST01.DynamicMin = null;
			m_PeakCDEST01.Enabled = true;
			m_PeakCDEST01.EntryQuantizer = null;
			m_PeakCDEST01.FormatString = "{0:F1}dB";
			m_PeakCDEST01.FormattedValue = "0.0 dB";
			m_PeakCDEST01.Key = "RLRhoCdma1xev_Meas_Peak CDE ST0_1";
			m_PeakCDEST01.MaxValue = 0;
			m_PeakCDEST01.MinValue = -100;
			m_PeakCDEST01.NanAllowed = false;
			m_PeakCDEST01.RpgProvider = new ConstantStepProvider(1e-1);
			m_PeakCDEST01.RpgTicksPerRevolution = 1;
			m_PeakCDEST01.StepProvider = new ConstantStepProvider(1e-1);
			m_PeakCDEST01.StepProvider = new ConstantStepProvider(1e-1);
			m_PeakCDEST01.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_PeakCDEST01.Value = m_PeakCDEST01.DefaultValue;
			base.SetScpiCommand(m_PeakCDEST01, ":CALCulate:RHO:MS:LIMit:CDERror[:SUB0]", true, true);
			base.SetScpiCommandAlias(m_PeakCDEST01, ":CALCulate:TRHO:LIMit:CDERror[:SUB0]", true, true);

			// Frequency error limit in Hz, 0..10000 with default 300. RpgProvider steps by 1 Hz
			// and StepProvider by 10 Hz, so from 300 one step-key press gives 310 and one Rpg tick
			// gives 301.
			m_FreqErrorST01 = new FrequencyParameter();
			m_FreqErrorST01.Accuracy = new FixedAccuracy( 1 );
			m_FreqErrorST01.DefaultValue = 300;
			m_FreqErrorST01.DisabledErrorMessage = "";
			m_FreqErrorST01.DisplayName = "Freq Error ST0_1";
			m_FreqErrorST01.DynamicMax = null;
			m_FreqErrorST01.DynamicMin = null;
			m_FreqErrorST01.Enabled = true;
			m_FreqErrorST01.EntryQuantizer = null;
			m_FreqErrorST01.FormatString = "{0:F1}Hz";
			m_FreqErrorST01.FormattedValue = "300.0 Hz";
			m_FreqErrorST01.Key = "RLRhoCdma1xev_Meas_Freq Error ST0_1";
			m_FreqErrorST01.MaxValue = 10000;
			m_FreqErrorST01.MinValue = 0;
			m_FreqErrorST01.NanAllowed = false;
			m_FreqErrorST01.RpgProvider = new ConstantStepProvider(1e+0);
			m_FreqErrorST01.RpgTicksPerRevolution = 1;
			m_FreqErrorST01.StepProvider = new ConstantStepProvider(1e+1);
			m_FreqErrorST01.StepProvider = new ConstantStepProvider(1e+1);
			m_FreqErrorST01.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_FreqErrorST01.Value = m_FreqErrorST01.DefaultValue;
			base.SetScpiCommand(m_FreqErrorST01, ":CALCulate:RHO:MS:LIMit:FERRor[:SUB0]", true, true);
			base.SetScpiCommandAlias(m_FreqErrorST01, ":CALCulate:TRHO:LIMit:FERRor[:SUB0]", true, true);

			// Pilot offset limit as a TimeParameter in seconds, 0..0.1 with default 1e-06.
			// FixedAccuracy(8) keeps eight decimals, exactly enough to resolve the 1e-8 step, so
			// the default is 100 steps above zero. StepProvider is assigned once here.
			m_PilotOffsetST01 = new TimeParameter();
			m_PilotOffsetST01.Accuracy = new FixedAccuracy( 8 );
			m_PilotOffsetST01.DefaultValue = 1e-06;
			m_PilotOffsetST01.DisabledErrorMessage = "";
			m_PilotOffsetST01.DisplayName = "Pilot Offset ST0_1";
			m_PilotOffsetST01.DynamicMax = null;
			m_PilotOffsetST01.DynamicMin = null;
			m_PilotOffsetST01.Enabled = true;
			m_PilotOffsetST01.EntryQuantizer = null;
			m_PilotOffsetST01.FormatString = "{0:A4}s";
			m_PilotOffsetST01.FormattedValue = "0.0 s";
			m_PilotOffsetST01.Key = "RLRhoCdma1xev_Meas_Pilot Offset ST0_1";
			m_PilotOffsetST01.MaxValue = 1.0e-01;
			m_PilotOffsetST01.MinValue = 0e+00;
			m_PilotOffsetST01.NanAllowed = false;
			m_PilotOffsetST01.RpgProvider = new ConstantStepProvider(1.0e-8);
			m_PilotOffsetST01.RpgTicksPerRevolution = 1;
			m_PilotOffsetST01.StepProvider = new ConstantStepProvider(1.0e-8);
			m_PilotOffsetST01.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_PilotOffsetST01.Value = m_PilotOffsetST01.DefaultValue;
			base.SetScpiCommand(m_PilotOffsetST01, ":CALCulate:RHO:MS:LIMit:POFFset[:SUB0]", true, true);
			base.SetScpiCommandAlias(m_PilotOffsetST01, ":CALCulate:TRHO:LIMit:POFFset[:SUB0]", true, true);

			// Inactive code-domain power limit in dB, -100..0 with default -23. The F2 format
			// shows two decimals.
			m_InactiveCDPST01 = new RelativeAmplitudeParameter();
			m_InactiveCDPST01.Accuracy = new FixedAccuracy( 1 );
			m_InactiveCDPST01.DefaultValue = -23;
			m_InactiveCDPST01.DisabledErrorMessage = "";
			m_InactiveCDPST01.DisplayName = "Inactive CDP ST0_1";
			m_InactiveCDPST01.DynamicMax = null;
			m_InactiveCDPST01.DynamicMin = null;
			m_InactiveCDPST01.Enabled = true;
			m_InactiveCDPST01.EntryQuantizer = null;
			m_InactiveCDPST01.FormatString = "{0:F2}dB";
			m_InactiveCDPST01.FormattedValue = "0.00 dB";
			m_InactiveCDPST01.Key = "RLRhoCdma1xev_Meas_Inactive CDP ST0_1";
			m_InactiveCDPST01.MaxValue = 0;
			m_InactiveCDPST01.MinValue = -100;
			m_InactiveCDPST01.NanAllowed = false;
			m_InactiveCDPST01.RpgProvider = new ConstantStepProvider(1e-1);
			m_InactiveCDPST01.RpgTicksPerRevolution = 1;
			m_InactiveCDPST01.StepProvider = new ConstantStepProvider(1e-1);
			m_InactiveCDPST01.StepProvider = new ConstantStepProvider(1e-1);
			m_InactiveCDPST01.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_InactiveCDPST01.Value = m_InactiveCDPST01.DefaultValue;
			base.SetScpiCommand(m_InactiveCDPST01, ":CALCulate:RHO:MS:LIMit:ICDPower[:SUB0]", true, true);
			base.SetScpiCommandAlias(m_InactiveCDPST01, ":CALCulate:TRHO:LIMit:ICDPower[:SUB0]", true, true);

			// Tolerance in dB, 0..3 with default 0.25. With a 0.01 step the range holds 300 steps,
			// and FixedAccuracy(2) matches the F2 format, as in "0.25 dB".
			m_RRIPltPwrToleranceST01 = new RelativeAmplitudeParameter();
			m_RRIPltPwrToleranceST01.Accuracy = new FixedAccuracy( 2 );
			m_RRIPltPwrToleranceST01.DefaultValue = 0.25;
			m_RRIPltPwrToleranceST01.DisabledErrorMessage = "";
			m_RRIPltPwrToleranceST01.DisplayName = "RRI/Plt Pwr Tolerance ST0_1";
			m_RRIPltPwrToleranceST01.DynamicMax = null;
			m_RRIPltPwrToleranceST01.DynamicMin = null;
			m_RRIPltPwrToleranceST01.Enabled = true;
			m_RRIPltPwrToleranceST01.EntryQuantizer = null;
			m_RRIPltPwrToleranceST01.FormatString = "{0:F2}dB";
			m_RRIPltPwrToleranceST01.FormattedValue = "0.25 dB";
			m_RRIPltPwrToleranceST01.Key = "RLRhoCdma1xev_Meas_RRI/Plt Pwr Tolerance ST0_1";
			m_RRIPltPwrToleranceST01.MaxValue = 3;
			m_RRIPltPwrToleranceST01.MinValue = 0;
			m_RRIPltPwrToleranceST01.NanAllowed = false;
			m_RRIPltPwrToleranceST01.RpgProvider = new ConstantStepProvider(1e-2);
			m_RRIPltPwrToleranceST01.RpgTicksPerRevolution = 1;
			m_RRIPltPwrToleranceST01.StepProvider = new ConstantStepProvider(1e-2);
			m_RRIPltPwrToleranceST01.StepProvider = new ConstantStepProvider(1e-2);
			m_RRIPltPwrToleranceST01.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_RRIPltPwrToleranceST01.Value = m_RRIPltPwrToleranceST01.DefaultValue;
			base.SetScpiCommand(m_RRIPltPwrToleranceST01, ":CALCulate:RHO:MS:LIMit:RRI[:SUB0]", true, true);
			base.SetScpiCommandAlias(m_RRIPltPwrToleranceST01, ":CALCulate:TRHO:LIMit:RRI[:SUB0]", true, true);

			// Same limits, default, step and format as the RRI/pilot tolerance above, under its
			// own key and the ACDPower path.
			m_ActiveCDPToleranceST01 = new RelativeAmplitudeParameter();
			m_ActiveCDPToleranceST01.Accuracy = new FixedAccuracy( 2 );
			m_ActiveCDPToleranceST01.DefaultValue = 0.25;
			m_ActiveCDPToleranceST01.DisabledErrorMessage = "";
			m_ActiveCDPToleranceST01.DisplayName = "Active CDP Tolerance ST0_1";
			m_ActiveCDPToleranceST01.DynamicMax = null;
			m_ActiveCDPToleranceST01.DynamicMin = null;
			m_ActiveCDPToleranceST01.Enabled = true;
			m_ActiveCDPToleranceST01.EntryQuantizer = null;
			m_ActiveCDPToleranceST01.FormatString = "{0:F2}dB";
			m_ActiveCDPToleranceST01.FormattedValue = "0.25 dB";
			m_ActiveCDPToleranceST01.Key = "RLRhoCdma1xev_Meas_Active CDP Tolerance ST0_1";
			m_ActiveCDPToleranceST01.MaxValue = 3;
			m_ActiveCDPToleranceST01.MinValue = 0;
			m_ActiveCDPToleranceST01.NanAllowed = false;
			m_ActiveCDPToleranceST01.RpgProvider = new ConstantStepProvider(1e-2);
			m_ActiveCDPToleranceST01.RpgTicksPerRevolution = 1;
			m_ActiveCDPToleranceST01.StepProvider = new ConstantStepProvider(1e-2);
			m_ActiveCDPToleranceST01.StepProvider = new ConstantStepProvider(1e-2);
			m_ActiveCDPToleranceST01.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_ActiveCDPToleranceST01.Value = m_ActiveCDPToleranceST01.DefaultValue;
			base.SetScpiCommand(m_ActiveCDPToleranceST01, ":CALCulate:RHO:MS:LIMit:ACDPower[:SUB0]", true, true);
			base.SetScpiCommandAlias(m_ActiveCDPToleranceST01, ":CALCulate:TRHO:LIMit:ACDPower[:SUB0]", true, true);

			// Channel gain limit in dB, -10..10 with default 3 and a 0.01 step. m_ACKChanGainST01
			// below uses identical numbers.
			m_DRCChanGainST01 = new RelativeAmplitudeParameter();
			m_DRCChanGainST01.Accuracy = new FixedAccuracy( 2 );
			m_DRCChanGainST01.DefaultValue = 3;
			m_DRCChanGainST01.DisabledErrorMessage = "";
			m_DRCChanGainST01.DisplayName = "DRC Chan Gain ST0_1";
			m_DRCChanGainST01.DynamicMax = null;
			m_DRCChanGainST01.DynamicMin = null;
			m_DRCChanGainST01.Enabled = true;
			m_DRCChanGainST01.EntryQuantizer = null;
			m_DRCChanGainST01.FormatString = "{0:F2}dB";
			m_DRCChanGainST01.FormattedValue = "3.0 dB";
			m_DRCChanGainST01.Key = "RLRhoCdma1xev_Meas_DRC Chan Gain ST0_1";
			m_DRCChanGainST01.MaxValue = 10;
			m_DRCChanGainST01.MinValue = -10;
			m_DRCChanGainST01.NanAllowed = false;
			m_DRCChanGainST01.RpgProvider = new ConstantStepProvider(1e-2);
			m_DRCChanGainST01.RpgTicksPerRevolution = 1;
			m_DRCChanGainST01.StepProvider = new ConstantStepProvider(1e-2);
			m_DRCChanGainST01.StepProvider = new ConstantStepProvider(1e-2);
			m_DRCChanGainST01.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_DRCChanGainST01.Value = m_DRCChanGainST01.DefaultValue;
			// The extra :GAIN node separates this value from the channel switch bound to
			// :ACODe:DRC further down.
			base.SetScpiCommand(m_DRCChanGainST01, ":CALCulate:RHO:MS:LIMit:DRC:GAIN[:SUB0]", true, true);
			base.SetScpiCommandAlias(m_DRCChanGainST01, ":CALCulate:TRHO:LIMit:DRC:GAIN[:SUB0]", true, true);

			m_ACKChanGainST01 = new RelativeAmplitudeParameter();
			m_ACKChanGainST01.Accuracy = new FixedAccuracy( 2 );
			m_ACKChanGainST01.DefaultValue = 3;
			m_ACKChanGainST01.DisabledErrorMessage = "";
			m_ACKChanGainST01.DisplayName = "ACK Chan Gain ST0_1";
			m_ACKChanGainST01.DynamicMax = null;
			m_ACKChanGainST01.DynamicMin = null;
			m_ACKChanGainST01.Enabled = true;
			m_ACKChanGainST01.EntryQuantizer = null;
			m_ACKChanGainST01.FormatString = "{0:F2}dB";
			m_ACKChanGainST01.FormattedValue = "3 dB";
			m_ACKChanGainST01.Key = "RLRhoCdma1xev_Meas_ACK Chan Gain ST0_1";
			m_ACKChanGainST01.MaxValue = 10;
			m_ACKChanGainST01.MinValue = -10;
			m_ACKChanGainST01.NanAllowed = false;
			m_ACKChanGainST01.RpgProvider = new ConstantStepProvider(1e-2);
			m_ACKChanGainST01.RpgTicksPerRevolution = 1;
			m_ACKChanGainST01.StepProvider = new ConstantStepProvider(1e-2);
			m_ACKChanGainST01.StepProvider = new ConstantStepProvider(1e-2);
			m_ACKChanGainST01.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_ACKChanGainST01.Value = m_ACKChanGainST01.DefaultValue;
			base.SetScpiCommand(m_ACKChanGainST01, ":CALCulate:RHO:MS:LIMit:ACK:GAIN[:SUB0]", true, true);
			base.SetScpiCommandAlias(m_ACKChanGainST01, ":CALCulate:TRHO:LIMit:ACK:GAIN[:SUB0]", true, true);

			// Data channel gain limit in dB, 0..20 with default 3.75. This is the last member of
			// the ST0_1 group.
			m_DataChanGainST01 = new RelativeAmplitudeParameter();
			m_DataChanGainST01.Accuracy = new FixedAccuracy( 2 );
			m_DataChanGainST01.DefaultValue = 3.75;
			m_DataChanGainST01.DisabledErrorMessage = "";
			m_DataChanGainST01.DisplayName = "Data Chan Gain ST0_1";
			m_DataChanGainST01.DynamicMax = null;
			m_DataChanGainST01.DynamicMin = null;
			m_DataChanGainST01.Enabled = true;
			m_DataChanGainST01.EntryQuantizer = null;
			m_DataChanGainST01.FormatString = "{0:F2}dB";
			m_DataChanGainST01.FormattedValue = "3.75 dB";
			m_DataChanGainST01.Key = "RLRhoCdma1xev_Meas_Data Chan Gain ST0_1";
			m_DataChanGainST01.MaxValue = 20;
			m_DataChanGainST01.MinValue = 0;
			m_DataChanGainST01.NanAllowed = false;
			m_DataChanGainST01.RpgProvider = new ConstantStepProvider(1e-2);
			m_DataChanGainST01.RpgTicksPerRevolution = 1;
			m_DataChanGainST01.StepProvider = new ConstantStepProvider(1e-2);
			m_DataChanGainST01.StepProvider = new ConstantStepProvider(1e-2);
			m_DataChanGainST01.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_DataChanGainST01.Value = m_DataChanGainST01.DefaultValue;
			base.SetScpiCommand(m_DataChanGainST01, ":CALCulate:RHO:MS:LIMit:DATA:GAIN[:SUB0]", true, true);
			base.SetScpiCommandAlias(m_DataChanGainST01, ":CALCulate:TRHO:LIMit:DATA:GAIN[:SUB0]", true, true);

			// ST2_3 limits start here. RMS EVM, Peak EVM, Rho, Peak CDE, Freq Error, Pilot Offset
			// and Inactive CDP repeat the ST0_1 numbers exactly, differing only in display name,
			// key and the :SUB2 path.
			m_RMSEVMST23 = new DoubleParameter();
			m_RMSEVMST23.Accuracy = new FixedAccuracy( 1 );
			m_RMSEVMST23.DefaultValue = 50;
			m_RMSEVMST23.DisabledErrorMessage = "";
			m_RMSEVMST23.DisplayName = "RMS EVM ST2_3";
			m_RMSEVMST23.DynamicMax = null;
			m_RMSEVMST23.DynamicMin = null;
			m_RMSEVMST23.Enabled = true;
			m_RMSEVMST23.EntryQuantizer = null;
			m_RMSEVMST23.FormatString = "{0:F1}";
			m_RMSEVMST23.FormattedValue = "50";
			m_RMSEVMST23.FormattedValueSuffix = "%";
			m_RMSEVMST23.Key = "RLRhoCdma1xev_Meas_RMS EVM ST2_3";
			m_RMSEVMST23.MaxValue = 100;
			m_RMSEVMST23.MinValue = 0;
			m_RMSEVMST23.NanAllowed = false;
			m_RMSEVMST23.RpgProvider = new ConstantStepProvider(1e-1);
			m_RMSEVMST23.RpgTicksPerRevolution = 1;
			m_RMSEVMST23.StepProvider = new ConstantStepProvider(1e-1);
			m_RMSEVMST23.StepProvider = new ConstantStepProvider(1e-1);
			m_RMSEVMST23.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_RMSEVMST23.Value = m_RMSEVMST23.DefaultValue;
			// :SUB2 carries no brackets, so it must be present in the command; omitting it would
			// address the [:SUB0] ST0_1 parameter instead.
			base.SetScpiCommand(m_RMSEVMST23, ":CALCulate:RHO:MS:LIMit:RMS:SUB2", true, true);
			base.SetScpiCommandAlias(m_RMSEVMST23, ":CALCulate:TRHO:LIMit:RMS:SUB2", true, true);

			m_PeakEvmST23 = new DoubleParameter();
			m_PeakEvmST23.Accuracy = new FixedAccuracy( 1 );
			m_PeakEvmST23.DefaultValue = 100;
			m_PeakEvmST23.DisabledErrorMessage = "";
			m_PeakEvmST23.DisplayName = "Peak Evm ST2_3";
			m_PeakEvmST23.DynamicMax = null;
			m_PeakEvmST23.DynamicMin = null;
			m_PeakEvmST23.Enabled = true;
			m_PeakEvmST23.EntryQuantizer = null;
			m_PeakEvmST23.FormatString = "{0:F1}";
			m_PeakEvmST23.FormattedValue = "100";
			m_PeakEvmST23.FormattedValueSuffix = "%";
			m_PeakEvmST23.Key = "RLRhoCdma1xev_Meas_Peak Evm ST2_3";
			m_PeakEvmST23.MaxValue = 200;
			m_PeakEvmST23.MinValue = 0;
			m_PeakEvmST23.NanAllowed = false;
			m_PeakEvmST23.RpgProvider = new ConstantStepProvider(1e-1);
			m_PeakEvmST23.RpgTicksPerRevolution = 1;
			m_PeakEvmST23.StepProvider = new ConstantStepProvider(1e-1);
			m_PeakEvmST23.StepProvider = new ConstantStepProvider(1e-1);
			m_PeakEvmST23.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_PeakEvmST23.Value = m_PeakEvmST23.DefaultValue;
			base.SetScpiCommand(m_PeakEvmST23, ":CALCulate:RHO:MS:LIMit:PEAK:SUB2", true, true);
			base.SetScpiCommandAlias(m_PeakEvmST23, ":CALCulate:TRHO:LIMit:PEAK:SUB2", true, true);

			// Same five-decimal accuracy, 0..1 range and 0.944 default as m_RhoST01.
			m_RhoST23 = new DoubleParameter();
			m_RhoST23.Accuracy = new FixedAccuracy( 5 );
			m_RhoST23.DefaultValue = 0.944;
			m_RhoST23.DisabledErrorMessage = "";
			m_RhoST23.DisplayName = "Rho ST2_3";
			m_RhoST23.DynamicMax = null;
			m_RhoST23.DynamicMin = null;
			m_RhoST23.Enabled = true;
			m_RhoST23.EntryQuantizer = null;
			m_RhoST23.FormatString = "{0:F5}";
			m_RhoST23.FormattedValue = "0.94400";
			m_RhoST23.Key = "RLRhoCdma1xev_Meas_Rho ST2_3";
			m_RhoST23.MaxValue = 1;
			m_RhoST23.MinValue = 0;
			m_RhoST23.NanAllowed = false;
			m_RhoST23.RpgProvider = new ConstantStepProvider(0e+0);
			m_RhoST23.RpgTicksPerRevolution = 1;
			m_RhoST23.StepProvider = new ConstantStepProvider(1e+0);
			m_RhoST23.StepProvider = new ConstantStepProvider(1e+0);
			m_RhoST23.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_RhoST23.Value = m_RhoST23.DefaultValue;
			base.SetScpiCommand(m_RhoST23, ":CALCulate:RHO:MS:LIMit:RHO:SUB2", true, true);
			base.SetScpiCommandAlias(m_RhoST23, ":CALCulate:TRHO:LIMit:RHO:SUB2", true, true);

			m_PeakCDEST23 = new RelativeAmplitudeParameter();
			m_PeakCDEST23.Accuracy = new FixedAccuracy( 1 );
			m_PeakCDEST23.DefaultValue = 0;
			m_PeakCDEST23.DisabledErrorMessage = "";
			m_PeakCDEST23.DisplayName = "Peak CDE ST2_3";
			m_PeakCDEST23.DynamicMax = null;
			m_PeakCDEST23.DynamicMin = null;
			m_PeakCDEST23.Enabled = true;
			m_PeakCDEST23.EntryQuantizer = null;
			m_PeakCDEST23.FormatString = "{0:F1}dB";
			m_PeakCDEST23.FormattedValue = "0.0 dB";
			m_PeakCDEST23.Key = "RLRhoCdma1xev_Meas_Peak CDE ST2_3";
			m_PeakCDEST23.MaxValue = 0;
			m_PeakCDEST23.MinValue = -100;
			m_PeakCDEST23.NanAllowed = false;
			m_PeakCDEST23.RpgProvider = new ConstantStepProvider(1e-1);
			m_PeakCDEST23.RpgTicksPerRevolution = 1;
			m_PeakCDEST23.StepProvider = new ConstantStepProvider(1e-1);
			m_PeakCDEST23.StepProvider = new ConstantStepProvider(1e-1);
			m_PeakCDEST23.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_PeakCDEST23.Value = m_PeakCDEST23.DefaultValue;
			base.SetScpiCommand(m_PeakCDEST23, ":CALCulate:RHO:MS:LIMit:CDERror:SUB2", true, true);
			base.SetScpiCommandAlias(m_PeakCDEST23, ":CALCulate:TRHO:LIMit:CDERror:SUB2", true, true);

			m_FreqErrorST23 = new FrequencyParameter();
			m_FreqErrorST23.Accuracy = new FixedAccuracy( 1 );
			m_FreqErrorST23.DefaultValue = 300;
			m_FreqErrorST23.DisabledErrorMessage = "";
			m_FreqErrorST23.DisplayName = "Freq Error ST2_3";
			m_FreqErrorST23.DynamicMax = null;
			m_FreqErrorST23.DynamicMin = null;
			m_FreqErrorST23.Enabled = true;
			m_FreqErrorST23.EntryQuantizer = null;
			m_FreqErrorST23.FormatString = "{0:F1}Hz";
			m_FreqErrorST23.FormattedValue = "300.0 Hz";
			m_FreqErrorST23.Key = "RLRhoCdma1xev_Meas_Freq Error ST2_3";
			m_FreqErrorST23.MaxValue = 10000;
			m_FreqErrorST23.MinValue = 0;
			m_FreqErrorST23.NanAllowed = false;
			m_FreqErrorST23.RpgProvider = new ConstantStepProvider(1e+0);
			m_FreqErrorST23.RpgTicksPerRevolution = 1;
			m_FreqErrorST23.StepProvider = new ConstantStepProvider(1e+1);
			m_FreqErrorST23.StepProvider = new ConstantStepProvider(1e+1);
			m_FreqErrorST23.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_FreqErrorST23.Value = m_FreqErrorST23.DefaultValue;
			base.SetScpiCommand(m_FreqErrorST23, ":CALCulate:RHO:MS:LIMit:FERRor:SUB2", true, true);
			base.SetScpiCommandAlias(m_FreqErrorST23, ":CALCulate:TRHO:LIMit:FERRor:SUB2", true, true);

			// Same 0..0.1 s range, 1e-8 step and 1 µs default as m_PilotOffsetST01.
			m_PilotOffsetST23 = new TimeParameter();
			m_PilotOffsetST23.Accuracy = new FixedAccuracy( 8 );
			m_PilotOffsetST23.DefaultValue = 1e-06;
			m_PilotOffsetST23.DisabledErrorMessage = "";
			m_PilotOffsetST23.DisplayName = "Pilot Offset ST2_3";
			m_PilotOffsetST23.DynamicMax = null;
			m_PilotOffsetST23.DynamicMin = null;
			m_PilotOffsetST23.Enabled = true;
			m_PilotOffsetST23.EntryQuantizer = null;
			m_PilotOffsetST23.FormatString = "{0:A4}s";
			m_PilotOffsetST23.FormattedValue = "0.0 s";
			m_PilotOffsetST23.Key = "RLRhoCdma1xev_Meas_Pilot Offset ST2_3";
			m_PilotOffsetST23.MaxValue = 1.0e-01;
			m_PilotOffsetST23.MinValue = 0e+00;
			m_PilotOffsetST23.NanAllowed = false;
			m_PilotOffsetST23.RpgProvider = new ConstantStepProvider(1.0e-8);
			m_PilotOffsetST23.RpgTicksPerRevolution = 1;
			m_PilotOffsetST23.StepProvider = new ConstantStepProvider(1.0e-8);
			m_PilotOffsetST23.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_PilotOffsetST23.Value = m_PilotOffsetST23.DefaultValue;
			base.SetScpiCommand(m_PilotOffsetST23, ":CALCulate:RHO:MS:LIMit:POFFset:SUB2", true, true);
			base.SetScpiCommandAlias(m_PilotOffsetST23, ":CALCulate:TRHO:LIMit:POFFset:SUB2", true, true);

			m_InactiveCDPST23 = new RelativeAmplitudeParameter();
			m_InactiveCDPST23.Accuracy = new FixedAccuracy( 1 );
			m_InactiveCDPST23.DefaultValue = -23;
			m_InactiveCDPST23.DisabledErrorMessage = "";
			m_InactiveCDPST23.DisplayName = "Inactive CDP ST2_3";
			m_InactiveCDPST23.DynamicMax = null;
			m_InactiveCDPST23.DynamicMin = null;
			m_InactiveCDPST23.Enabled = true;
			m_InactiveCDPST23.EntryQuantizer = null;
			m_InactiveCDPST23.FormatString = "{0:F2}dB";
			m_InactiveCDPST23.FormattedValue = "0.00 dB";
			m_InactiveCDPST23.Key = "RLRhoCdma1xev_Meas_Inactive CDP ST2_3";
			m_InactiveCDPST23.MaxValue = 0;
			m_InactiveCDPST23.MinValue = -100;
			m_InactiveCDPST23.NanAllowed = false;
			m_InactiveCDPST23.RpgProvider = new ConstantStepProvider(1e-1);
			m_InactiveCDPST23.RpgTicksPerRevolution = 1;
			m_InactiveCDPST23.StepProvider = new ConstantStepProvider(1e-1);
			m_InactiveCDPST23.StepProvider = new ConstantStepProvider(1e-1);
			m_InactiveCDPST23.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_InactiveCDPST23.Value = m_InactiveCDPST23.DefaultValue;
			base.SetScpiCommand(m_InactiveCDPST23, ":CALCulate:RHO:MS:LIMit:ICDPower:SUB2", true, true);
			base.SetScpiCommandAlias(m_InactiveCDPST23, ":CALCulate:TRHO:LIMit:ICDPower:SUB2", true, true);

			// Same 0..3 dB range and 0.25 default as the ST0_1 tolerance.
			m_ActiveCDPToleranceST23 = new RelativeAmplitudeParameter();
			m_ActiveCDPToleranceST23.Accuracy = new FixedAccuracy( 2 );
			m_ActiveCDPToleranceST23.DefaultValue = 0.25;
			m_ActiveCDPToleranceST23.DisabledErrorMessage = "";
			m_ActiveCDPToleranceST23.DisplayName = "Active CDP Tolerance ST2_3";
			m_ActiveCDPToleranceST23.DynamicMax = null;
			m_ActiveCDPToleranceST23.DynamicMin = null;
			m_ActiveCDPToleranceST23.Enabled = true;
			m_ActiveCDPToleranceST23.EntryQuantizer = null;
			m_ActiveCDPToleranceST23.FormatString = "{0:F2}dB";
			m_ActiveCDPToleranceST23.FormattedValue = "0.25 dB";
			m_ActiveCDPToleranceST23.Key = "RLRhoCdma1xev_Meas_Active CDP Tolerance ST2_3";
			m_ActiveCDPToleranceST23.MaxValue = 3;
			m_ActiveCDPToleranceST23.MinValue = 0;
			m_ActiveCDPToleranceST23.NanAllowed = false;
			m_ActiveCDPToleranceST23.RpgProvider = new ConstantStepProvider(1e-2);
			m_ActiveCDPToleranceST23.RpgTicksPerRevolution = 1;
			m_ActiveCDPToleranceST23.StepProvider = new ConstantStepProvider(1e-2);
			m_ActiveCDPToleranceST23.StepProvider = new ConstantStepProvider(1e-2);
			m_ActiveCDPToleranceST23.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_ActiveCDPToleranceST23.Value = m_ActiveCDPToleranceST23.DefaultValue;
			// From here through m_SyncType, each parameter is registered only under its RHO:MS
			// path, with no TRHO alias.
			base.SetScpiCommand(m_ActiveCDPToleranceST23, ":CALCulate:RHO:MS:LIMit:ACDPower:SUB2", true, true);

			// DRC gain for ST2_3 uses the same -10..10 range and default 3 as its ST0_1
			// counterpart.
			m_DRCChanGainST23 = new RelativeAmplitudeParameter();
			m_DRCChanGainST23.Accuracy = new FixedAccuracy( 2 );
			m_DRCChanGainST23.DefaultValue = 3;
			m_DRCChanGainST23.DisabledErrorMessage = "";
			m_DRCChanGainST23.DisplayName = "DRC Chan Gain ST2_3";
			m_DRCChanGainST23.DynamicMax = null;
			m_DRCChanGainST23.DynamicMin = null;
			m_DRCChanGainST23.Enabled = true;
			m_DRCChanGainST23.EntryQuantizer = null;
			m_DRCChanGainST23.FormatString = "{0:F2}dB";
			m_DRCChanGainST23.FormattedValue = "3 dB";
			m_DRCChanGainST23.Key = "RLRhoCdma1xev_Meas_DRC Chan Gain ST2_3";
			m_DRCChanGainST23.MaxValue = 10;
			m_DRCChanGainST23.MinValue = -10;
			m_DRCChanGainST23.NanAllowed = false;
			m_DRCChanGainST23.RpgProvider = new ConstantStepProvider(1e-2);
			m_DRCChanGainST23.RpgTicksPerRevolution = 1;
			m_DRCChanGainST23.StepProvider = new ConstantStepProvider(1e-2);
			m_DRCChanGainST23.StepProvider = new ConstantStepProvider(1e-2);
			m_DRCChanGainST23.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_DRCChanGainST23.Value = m_DRCChanGainST23.DefaultValue;
			base.SetScpiCommand(m_DRCChanGainST23, ":CALCulate:RHO:MS:LIMit:DRC:GAIN:SUB2", true, true);

			// RRI channel gain in dB, -10..10 with default -6. It exists only in the ST2_3 group.
			m_RRIChanGainST23 = new RelativeAmplitudeParameter();
			m_RRIChanGainST23.Accuracy = new FixedAccuracy( 2 );
			m_RRIChanGainST23.DefaultValue = -6;
			m_RRIChanGainST23.DisabledErrorMessage = "";
			m_RRIChanGainST23.DisplayName = "RRI Chan Gain ST2_3";
			m_RRIChanGainST23.DynamicMax = null;
			m_RRIChanGainST23.DynamicMin = null;
			m_RRIChanGainST23.Enabled = true;
			m_RRIChanGainST23.EntryQuantizer = null;
			m_RRIChanGainST23.FormatString = "{0:F2}dB";
			m_RRIChanGainST23.FormattedValue = "6 dB";
			m_RRIChanGainST23.Key = "RLRhoCdma1xev_Meas_RRI Chan Gain ST2_3";
			m_RRIChanGainST23.MaxValue = 10;
			m_RRIChanGainST23.MinValue = -10;
			m_RRIChanGainST23.NanAllowed = false;
			m_RRIChanGainST23.RpgProvider = new ConstantStepProvider(1e-2);
			m_RRIChanGainST23.RpgTicksPerRevolution = 1;
			m_RRIChanGainST23.StepProvider = new ConstantStepProvider(1e-2);
			m_RRIChanGainST23.StepProvider = new ConstantStepProvider(1e-2);
			m_RRIChanGainST23.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_RRIChanGainST23.Value = m_RRIChanGainST23.DefaultValue;
			base.SetScpiCommand(m_RRIChanGainST23, ":CALCulate:RHO:MS:LIMit:RRI:GAIN:SUB2", true, true);

			// ACK channel gain for ST2_3, with the same -10..10 range as ST0_1 but a default of 0
			// instead of 3.
			m_ACKChanGainST23 = new RelativeAmplitudeParameter();
			m_ACKChanGainST23.Accuracy = new FixedAccuracy( 2 );
			m_ACKChanGainST23.DefaultValue = 0;
			m_ACKChanGainST23.DisabledErrorMessage = "";
			m_ACKChanGainST23.DisplayName = "ACK Chan Gain ST2_3";
			m_ACKChanGainST23.DynamicMax = null;
			m_ACKChanGainST23.DynamicMin = null;
			m_ACKChanGainST23.Enabled = true;
			m_ACKChanGainST23.EntryQuantizer = null;
			m_ACKChanGainST23.FormatString = "{0:F2}dB";
			m_ACKChanGainST23.FormattedValue = "0.0 dB";
			m_ACKChanGainST23.Key = "RLRhoCdma1xev_Meas_ACK Chan Gain ST2_3";
			m_ACKChanGainST23.MaxValue = 10;
			m_ACKChanGainST23.MinValue = -10;
			m_ACKChanGainST23.NanAllowed = false;
			m_ACKChanGainST23.RpgProvider = new ConstantStepProvider(1e-2);
			m_ACKChanGainST23.RpgTicksPerRevolution = 1;
			m_ACKChanGainST23.StepProvider = new ConstantStepProvider(1e-2);
			m_ACKChanGainST23.StepProvider = new ConstantStepProvider(1e-2);
			m_ACKChanGainST23.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_ACKChanGainST23.Value = m_ACKChanGainST23.DefaultValue;
			base.SetScpiCommand(m_ACKChanGainST23, ":CALCulate:RHO:MS:LIMit:ACK:GAIN:SUB2", true, true);

			// DSC channel gain in dB, with a wider -20..20 range than the other ST2_3 gains and a
			// default of -9.
			m_DSCChanGainST23 = new RelativeAmplitudeParameter();
			m_DSCChanGainST23.Accuracy = new FixedAccuracy( 2 );
			m_DSCChanGainST23.DefaultValue = -9;
			m_DSCChanGainST23.DisabledErrorMessage = "";
			m_DSCChanGainST23.DisplayName = "DSC Chan Gain ST2_3";
			m_DSCChanGainST23.DynamicMax = null;
			m_DSCChanGainST23.DynamicMin = null;
			m_DSCChanGainST23.Enabled = true;
			m_DSCChanGainST23.EntryQuantizer = null;
			m_DSCChanGainST23.FormatString = "{0:F2}dB";
			m_DSCChanGainST23.FormattedValue = "3.75 dB";
			m_DSCChanGainST23.Key = "RLRhoCdma1xev_Meas_DSC Chan Gain ST2_3";
			m_DSCChanGainST23.MaxValue = 20;
			m_DSCChanGainST23.MinValue = -20;
			m_DSCChanGainST23.NanAllowed = false;
			m_DSCChanGainST23.RpgProvider = new ConstantStepProvider(1e-2);
			m_DSCChanGainST23.RpgTicksPerRevolution = 1;
			m_DSCChanGainST23.StepProvider = new ConstantStepProvider(1e-2);
			m_DSCChanGainST23.StepProvider = new ConstantStepProvider(1e-2);
			m_DSCChanGainST23.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_DSCChanGainST23.Value = m_DSCChanGainST23.DefaultValue;
			base.SetScpiCommand(m_DSCChanGainST23, ":CALCulate:RHO:MS:LIMit:DSC:GAIN:SUB2", true, true);

			// Total T2P value in dB, 0..30 with default 3.75. Its path adds :TOTal:GAIN under
			// :T2P.
			m_T2PTotalST23 = new RelativeAmplitudeParameter();
			m_T2PTotalST23.Accuracy = new FixedAccuracy( 2 );
			m_T2PTotalST23.DefaultValue = 3.75;
			m_T2PTotalST23.DisabledErrorMessage = "";
			m_T2PTotalST23.DisplayName = "T2P Total ST2_3";
			m_T2PTotalST23.DynamicMax = null;
			m_T2PTotalST23.DynamicMin = null;
			m_T2PTotalST23.Enabled = true;
			m_T2PTotalST23.EntryQuantizer = null;
			m_T2PTotalST23.FormatString = "{0:F2}dB";
			m_T2PTotalST23.FormattedValue = "3.75 dB";
			m_T2PTotalST23.Key = "RLRhoCdma1xev_Meas_T2P Total ST2_3";
			m_T2PTotalST23.MaxValue = 30;
			m_T2PTotalST23.MinValue = 0;
			m_T2PTotalST23.NanAllowed = false;
			m_T2PTotalST23.RpgProvider = new ConstantStepProvider(1e-2);
			m_T2PTotalST23.RpgTicksPerRevolution = 1;
			m_T2PTotalST23.StepProvider = new ConstantStepProvider(1e-2);
			m_T2PTotalST23.StepProvider = new ConstantStepProvider(1e-2);
			m_T2PTotalST23.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_T2PTotalST23.Value = m_T2PTotalST23.DefaultValue;
			base.SetScpiCommand(m_T2PTotalST23, ":CALCulate:RHO:MS:LIMit:T2P:TOTal:GAIN:SUB2", true, true);

			// Auxiliary pilot gain in dB, 0..20 with default 2.25. This is the last ST2_3 limit.
			m_AuxPilotGainST23 = new RelativeAmplitudeParameter();
			m_AuxPilotGainST23.Accuracy = new FixedAccuracy( 2 );
			m_AuxPilotGainST23.DefaultValue = 2.25;
			m_AuxPilotGainST23.DisabledErrorMessage = "";
			m_AuxPilotGainST23.DisplayName = "Aux Pilot Gain ST2_3";
			m_AuxPilotGainST23.DynamicMax = null;
			m_AuxPilotGainST23.DynamicMin = null;
			m_AuxPilotGainST23.Enabled = true;
			m_AuxPilotGainST23.EntryQuantizer = null;
			m_AuxPilotGainST23.FormatString = "{0:F2}dB";
			m_AuxPilotGainST23.FormattedValue = "2.25 dB";
			m_AuxPilotGainST23.Key = "RLRhoCdma1xev_Meas_Aux Pilot Gain ST2_3";
			m_AuxPilotGainST23.MaxValue = 20;
			m_AuxPilotGainST23.MinValue = 0;
			m_AuxPilotGainST23.NanAllowed = false;
			m_AuxPilotGainST23.RpgProvider = new ConstantStepProvider(1e-2);
			m_AuxPilotGainST23.RpgTicksPerRevolution = 1;
			m_AuxPilotGainST23.StepProvider = new ConstantStepProvider(1e-2);
			m_AuxPilotGainST23.StepProvider = new ConstantStepProvider(1e-2);
			m_AuxPilotGainST23.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_AuxPilotGainST23.Value = m_AuxPilotGainST23.DefaultValue;
			base.SetScpiCommand(m_AuxPilotGainST23, ":CALCulate:RHO:MS:LIMit:AUXPilot:GAIN:SUB2", true, true);

			// Two-member enum with Pilot at index 0 as the default and AuxPilot at index 1. The
			// short tokens PILot and APILot are in SCPI mixed case.
			m_SyncType = new EnumParameter<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType>(false);
			m_SyncType.DefaultValue = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType.Pilot;
			m_SyncType.DisabledErrorMessage = "";
			m_SyncType.DisplayName = "Sync Type";
			m_SyncType.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType.Pilot, "Pilot", "PILot", 0, true, true));
			m_SyncType.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType.AuxPilot, "AuxPilot", "APILot", 1, true, true));
			m_SyncType.Key = "RLRhoCdma1xev_Meas_Sync Type";
			m_SyncType.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_SyncType.Value = m_SyncType.DefaultValue;
			m_SyncType.WrapAround = true;
			base.SetScpiCommand(m_SyncType, "[:SENSe]:RHO:MS:SYNC", true, true);

			// An integer held in a DoubleParameter. Fixed(0) accuracy, the F0 format and a step of
			// 1 keep it whole. The maximum 4398046511103 is below 2^53, so every integer from 0 to
			// the maximum has an exact double, and one step always lands on the next integer.
			// NanAllowed is not set here, unlike the other doubles.
			m_ILongCodeMask = new DoubleParameter();
			m_ILongCodeMask.Accuracy = AccuracyFactory.Fixed(0);
			m_ILongCodeMask.DefaultValue = 0;
			m_ILongCodeMask.DisabledErrorMessage = "";
			m_ILongCodeMask.DisplayName = "I Long Code Mask";
			m_ILongCodeMask.DynamicMax = null;
			m_ILongCodeMask.DynamicMin = null;
			m_ILongCodeMask.Enabled = true;
			m_ILongCodeMask.EntryQuantizer = null;
			m_ILongCodeMask.FormatString = "{0:F0}";
			m_ILongCodeMask.FormattedValue = "0";
			m_ILongCodeMask.Key = "RLRhoCdma1xev_Meas_I Long Code Mask";
			m_ILongCodeMask.MaxValue = 4398046511103;
			m_ILongCodeMask.MinValue = 0;
			m_ILongCodeMask.RpgProvider = new ConstantStepProvider(1e+0);
			m_ILongCodeMask.RpgTicksPerRevolution = 1;
			m_ILongCodeMask.StepProvider = new ConstantStepProvider(1e+0);
			m_ILongCodeMask.StepProvider = new ConstantStepProvider(1e+0);
			m_ILongCodeMask.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_ILongCodeMask.Value = m_ILongCodeMask.DefaultValue;
			base.SetScpiCommand(m_ILongCodeMask, "[:SENSe]:RHO:MS:SYNC:ILCMask", true, true);
			base.SetScpiCommandAlias(m_ILongCodeMask, "[:SENSe]:TRHO:SYNC:ILCMask", true, true);

			// Configured identically to m_ILongCodeMask, with its own key and the QLCMask path.
			m_QLongCodeMask = new DoubleParameter();
			m_QLongCodeMask.Accuracy = AccuracyFactory.Fixed(0);
			m_QLongCodeMask.DefaultValue = 0;
			m_QLongCodeMask.DisabledErrorMessage = "";
			m_QLongCodeMask.DisplayName = "Q Long Code Mask";
			m_QLongCodeMask.DynamicMax = null;
			m_QLongCodeMask.DynamicMin = null;
			m_QLongCodeMask.Enabled = true;
			m_QLongCodeMask.EntryQuantizer = null;
			m_QLongCodeMask.FormatString = "{0:F0}";
			m_QLongCodeMask.FormattedValue = "0";
			m_QLongCodeMask.Key = "RLRhoCdma1xev_Meas_Q Long Code Mask";
			m_QLongCodeMask.MaxValue = 4398046511103;
			m_QLongCodeMask.MinValue = 0;
			m_QLongCodeMask.RpgProvider = new ConstantStepProvider(1e+0);
			m_QLongCodeMask.RpgTicksPerRevolution = 1;
			m_QLongCodeMask.StepProvider = new ConstantStepProvider(1e+0);
			m_QLongCodeMask.StepProvider = new ConstantStepProvider(1e+0);
			m_QLongCodeMask.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_QLongCodeMask.Value = m_QLongCodeMask.DefaultValue;
			base.SetScpiCommand(m_QLongCodeMask, "[:SENSe]:RHO:MS:SYNC:QLCMask", true, true);
			base.SetScpiCommandAlias(m_QLongCodeMask, "[:SENSe]:TRHO:SYNC:QLCMask", true, true);

			// Three-member selector with Auto as the default. The per-channel switches registered
			// under the :ACODe subtree below share this parameter's :ACODe path prefix.
			m_ActiveCodeChan = new EnumParameter<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan>(false);
			m_ActiveCodeChan.DefaultValue = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan.Auto;
			m_ActiveCodeChan.DisabledErrorMessage = "";
			m_ActiveCodeChan.DisplayName = "Active Code Chan";
			m_ActiveCodeChan.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan.Auto, "Auto", "AUTO", 0, true, true));
			m_ActiveCodeChan.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan.Combination, "Combination", "COMBination", 1, true, true));
			m_ActiveCodeChan.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan.Predefined, "Predefined", "PREDefined", 2, true, true));
			m_ActiveCodeChan.Key = "RLRhoCdma1xev_Meas_Active Code Chan";
			m_ActiveCodeChan.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_ActiveCodeChan.Value = m_ActiveCodeChan.DefaultValue;
			m_ActiveCodeChan.WrapAround = true;
			base.SetScpiCommand(m_ActiveCodeChan, "[:SENSe]:RHO:MS:ACODe", true, true);
			base.SetScpiCommandAlias(m_ActiveCodeChan, "[:SENSe]:TRHO:ACODe", true, true);

			// Integer start slot, 0..15 with step 1, giving 16 values and default 0. It is paired
			// with m_SyncStartSltState below, which has its own [:STATe] path.
			m_SyncStartSlt = new IntParameter();
			m_SyncStartSlt.DefaultValue = 0;
			m_SyncStartSlt.DisabledErrorMessage = "";
			m_SyncStartSlt.DisplayName = "Sync Start Slt";
			m_SyncStartSlt.DynamicMax = null;
			m_SyncStartSlt.DynamicMin = null;
			m_SyncStartSlt.Enabled = true;
			m_SyncStartSlt.EntryQuantizer = null;
			m_SyncStartSlt.FormatString = "{0:F1}";
			m_SyncStartSlt.FormattedValue = "0";
			m_SyncStartSlt.Key = "RLRhoCdma1xev_Meas_Sync Start Slt";
			m_SyncStartSlt.MaxValue = 15;
			m_SyncStartSlt.MinValue = 0;
			m_SyncStartSlt.RpgProvider = new ConstantStepProvider(1e+0);
			m_SyncStartSlt.RpgTicksPerRevolution = 1;
			m_SyncStartSlt.StepProvider = new ConstantStepProvider(1e+0);
			m_SyncStartSlt.StepProvider = new ConstantStepProvider(1e+0);
			m_SyncStartSlt.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_SyncStartSlt.Value = m_SyncStartSlt.DefaultValue;
			base.SetScpiCommand(m_SyncStartSlt, "[:SENSe]:RHO:MS:SSLot:NUMBer", true, true);
			base.SetScpiCommandAlias(m_SyncStartSlt, "[:SENSe]:TRHO:SSLot:NUMBer", true, true);

			// Defaults to false, so the start-slot setting above starts disabled.
			m_SyncStartSltState = new BooleanParameter();
			m_SyncStartSltState.DefaultValue = false;
			m_SyncStartSltState.DisabledErrorMessage = "";
			m_SyncStartSltState.DisplayName = "Sync Start Slt State";
			m_SyncStartSltState.Key = "RLRhoCdma1xev_Meas_Sync Start Slt State";
			m_SyncStartSltState.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_SyncStartSltState.Value = m_SyncStartSltState.DefaultValue;
			m_SyncStartSltState.WrapAround = true;
			base.SetScpiCommand(m_SyncStartSltState, "[:SENSe]:RHO:MS:SSLot[:STATe]", true, true);
			base.SetScpiCommandAlias(m_SyncStartSltState, "[:SENSe]:TRHO:SSLot[:STATe]", true, true);

			// Minimum, maximum and default are all 1, and both step providers step by 0, so 1 is
			// the only value in range. No command path is registered for it.
			m_CaptureIntvl = new IntParameter();
			m_CaptureIntvl.DefaultValue = 1;
			m_CaptureIntvl.DisabledErrorMessage = "";
			m_CaptureIntvl.DisplayName = "Capture Intvl";
			m_CaptureIntvl.DynamicMax = null;
			m_CaptureIntvl.DynamicMin = null;
			m_CaptureIntvl.Enabled = true;
			m_CaptureIntvl.EntryQuantizer = null;
			m_CaptureIntvl.FormatString = "{0:F1}";
			m_CaptureIntvl.FormattedValue = "1";
			m_CaptureIntvl.FormattedValueSuffix = "slots";
			m_CaptureIntvl.Key = "RLRhoCdma1xev_Meas_Capture Intvl";
			m_CaptureIntvl.MaxValue = 1;
			m_CaptureIntvl.MinValue = 1;
			m_CaptureIntvl.RpgProvider = new ConstantStepProvider(0e+0);
			m_CaptureIntvl.RpgTicksPerRevolution = 1;
			m_CaptureIntvl.StepProvider = new ConstantStepProvider(0e+0);
			m_CaptureIntvl.StepProvider = new ConstantStepProvider(0e+0);
			m_CaptureIntvl.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_CaptureIntvl.Value = m_CaptureIntvl.DefaultValue;

			// First of seven on/off switches. Each defaults to On and is bound to a path under
			// :ACODe, with a TRHO alias.
			m_PilotRRIChan = new OnOffParameter();
			m_PilotRRIChan.DefaultValue = OnOffValue.On;
			m_PilotRRIChan.DisabledErrorMessage = "";
			m_PilotRRIChan.DisplayName = "Pilot/RRI Chan";
			m_PilotRRIChan.FormattedValue = "On";
			m_PilotRRIChan.Key = "RLRhoCdma1xev_Meas_Pilot/RRI Chan";
			m_PilotRRIChan.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_PilotRRIChan.Value = m_PilotRRIChan.DefaultValue;
			m_PilotRRIChan.WrapAround = true;
			base.SetScpiCommand(m_PilotRRIChan, "[:SENSe]:RHO:MS:ACODe:PILot", true, true);
			base.SetScpiCommandAlias(m_PilotRRIChan, "[:SENSe]:TRHO:ACODe:PILot", true, true);

			m_DRCChan = new OnOffParameter();
			m_DRCChan.DefaultValue = OnOffValue.On;
			m_DRCChan.DisabledErrorMessage = "";
			m_DRCChan.DisplayName = "DRC Chan";
			m_DRCChan.FormattedValue = "On";
			m_DRCChan.Key = "RLRhoCdma1xev_Meas_DRC Chan";
			m_DRCChan.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_DRCChan.Value = m_DRCChan.DefaultValue;
			m_DRCChan.WrapAround = true;
			base.SetScpiCommand(m_DRCChan, "[:SENSe]:RHO:MS:ACODe:DRC", true, true);
			base.SetScpiCommandAlias(m_DRCChan, "[:SENSe]:TRHO:ACODe:DRC", true, true);

			m_ACKChan = new OnOffParameter();
			m_ACKChan.DefaultValue = OnOffValue.On;
			m_ACKChan.DisabledErrorMessage = "";
			m_ACKChan.DisplayName = "ACK Chan";
			m_ACKChan.FormattedValue = "On";
			m_ACKChan.Key = "RLRhoCdma1xev_Meas_ACK Chan";
			m_ACKChan.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_ACKChan.Value = m_ACKChan.DefaultValue;
			m_ACKChan.WrapAround = true;
			base.SetScpiCommand(m_ACKChan, "[:SENSe]:RHO:MS:ACODe:ACK", true, true);
			base.SetScpiCommandAlias(m_ACKChan, "[:SENSe]:TRHO:ACODe:ACK", true, true);

			m_DataChan = new OnOffParameter();
			m_DataChan.DefaultValue = OnOffValue.On;
			m_DataChan.DisabledErrorMessage = "";
			m_DataChan.DisplayName = "Data Chan";
			m_DataChan.FormattedValue = "On";
			m_DataChan.Key = "RLRhoCdma1xev_Meas_Data Chan";
			m_DataChan.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_DataChan.Value = m_DataChan.DefaultValue;
			m_DataChan.WrapAround = true;
			base.SetScpiCommand(m_DataChan, "[:SENSe]:RHO:MS:ACODe:DATA", true, true);
			base.SetScpiCommandAlias(m_DataChan, "[:SENSe]:TRHO:ACODe:DATA", true, true);

			m_RRIChan = new OnOffParameter();
			m_RRIChan.DefaultValue = OnOffValue.On;
			m_RRIChan.DisabledErrorMessage = "";
			m_RRIChan.DisplayName = "RRI Chan";
			m_RRIChan.FormattedValue = "On";
			m_RRIChan.Key = "RLRhoCdma1xev_Meas_RRI Chan";
			m_RRIChan.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_RRIChan.Value = m_RRIChan.DefaultValue;
			m_RRIChan.WrapAround = true;
			base.SetScpiCommand(m_RRIChan, "[:SENSe]:RHO:MS:ACODe:RRI", true, true);
			base.SetScpiCommandAlias(m_RRIChan, "[:SENSe]:TRHO:ACODe:RRI", true, true);

			// The path mnemonic ACKDsc shortens to ACKD by the upper-case rule, as set out for the
			// averaging paths.
			m_ACKDSCChan = new OnOffParameter();
			m_ACKDSCChan.DefaultValue = OnOffValue.On;
			m_ACKDSCChan.DisabledErrorMessage = "";
			m_ACKDSCChan.DisplayName = "ACK/DSC Chan";
			m_ACKDSCChan.FormattedValue = "On";
			m_ACKDSCChan.Key = "RLRhoCdma1xev_Meas_ACK/DSC Chan";
			m_ACKDSCChan.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_ACKDSCChan.Value = m_ACKDSCChan.DefaultValue;
			m_ACKDSCChan.WrapAround = true;
			base.SetScpiCommand(m_ACKDSCChan, "[:SENSe]:RHO:MS:ACODe:ACKDsc", true, true);
			base.SetScpiCommandAlias(m_ACKDSCChan, "[:SENSe]:TRHO:ACODe:ACKDsc", true, true);

			m_AuxPilotChan = new OnOffParameter();
			m_AuxPilotChan.DefaultValue = OnOffValue.On;
			m_AuxPilotChan.DisabledErrorMessage = "";
			m_AuxPilotChan.DisplayName = "Aux-Pilot Chan";
			m_AuxPilotChan.FormattedValue = "On";
			m_AuxPilotChan.Key = "RLRhoCdma1xev_Meas_Aux-Pilot Chan";
			m_AuxPilotChan.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_AuxPilotChan.Value = m_AuxPilotChan.DefaultValue;
			m_AuxPilotChan.WrapAround = true;
			base.SetScpiCommand(m_AuxPilotChan, "[:SENSe]:RHO:MS:ACODe:APILot", true, true);
			base.SetScpiCommandAlias(m_AuxPilotChan, "[:SENSe]:TRHO:ACODe:APILot", true, true);

			// Six members indexed 0..5, with B4 as the default. The last member's short token
			// "OFF" is all upper case, unlike its display text "Off".
			m_DataChanST23 = new EnumParameter<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23>(false);
			m_DataChanST23.DefaultValue = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23.B4;
			m_DataChanST23.DisabledErrorMessage = "";
			m_DataChanST23.DisplayName = "Data Chan ST2_3";
			m_DataChanST23.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23.B4, "B4", "B4", 0, true, true));
			m_DataChanST23.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23.Q4, "Q4", "Q4", 1, true, true));
			m_DataChanST23.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23.Q2, "Q2", "Q2", 2, true, true));
			m_DataChanST23.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23.Q4Q2, "Q4Q2", "Q4Q2", 3, true, true));
			m_DataChanST23.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23.E4E2, "E4E2", "E4E2", 4, true, true));
			m_DataChanST23.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23.Off, "Off", "OFF", 5, true, true));
			m_DataChanST23.Key = "RLRhoCdma1xev_Meas_Data Chan ST2_3";
			m_DataChanST23.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_DataChanST23.Value = m_DataChanST23.DefaultValue;
			m_DataChanST23.WrapAround = true;
			base.SetScpiCommand(m_DataChanST23, "[:SENSe]:RHO:MS:ACODe:DATA:SUB2", true, true);
			base.SetScpiCommandAlias(m_DataChanST23, "[:SENSe]:TRHO:ACODe:DATA:SUB2", true, true);

			// Two-member enum, Normal (0) by default and Invert (1).
			m_Spectrum = new EnumParameter<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_Spectrum>(false);
			m_Spectrum.DefaultValue = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_Spectrum.Normal;
			m_Spectrum.DisabledErrorMessage = "";
			m_Spectrum.DisplayName = "Spectrum";
			m_Spectrum.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_Spectrum.Normal, "Normal", "NORMal", 0, true, true));
			m_Spectrum.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_Spectrum.Invert, "Invert", "INVert", 1, true, true));
			m_Spectrum.Key = "RLRhoCdma1xev_Meas_Spectrum";
			m_Spectrum.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_Spectrum.Value = m_Spectrum.DefaultValue;
			m_Spectrum.WrapAround = true;
			base.SetScpiCommand(m_Spectrum, "[:SENSe]:RHO:MS:SPECtrum", true, true);
			base.SetScpiCommandAlias(m_Spectrum, "[:SENSe]:TRHO:SPECtrum", true, true);

			// Boolean defaulting to true, bound to IQOFfset:INCLude under CALCulate rather than
			// SENSe.
			m_EVMResultIQOffset = new BooleanParameter();
			m_EVMResultIQOffset.DefaultValue = true;
			m_EVMResultIQOffset.DisabledErrorMessage = "";
			m_EVMResultIQOffset.DisplayName = "EVM Result I/Q Offset";
			m_EVMResultIQOffset.Key = "RLRhoCdma1xev_Meas_EVM Result I/Q Offset";
			m_EVMResultIQOffset.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_EVMResultIQOffset.Value = m_EVMResultIQOffset.DefaultValue;
			m_EVMResultIQOffset.WrapAround = true;
			base.SetScpiCommand(m_EVMResultIQOffset, ":CALCulate:RHO:MS:IQOFfset:INCLude", true, true);
			base.SetScpiCommandAlias(m_EVMResultIQOffset, ":CALCulate:TRHO:IQOFfset:INCLude", true, true);

			// Threshold in dB, -100..0 with default 0 and a 0.1 step. It is paired with
			// m_ActiveSetThState, whose path adds :AUTO to the same threshold node.
			m_ActiveSetTh = new RelativeAmplitudeParameter();
			m_ActiveSetTh.Accuracy = new FixedAccuracy( 2 );
			m_ActiveSetTh.DefaultValue = 0;
			m_ActiveSetTh.DisabledErrorMessage = "";
			m_ActiveSetTh.DisplayName = "Active Set Th";
			m_ActiveSetTh.DynamicMax = null;
			m_ActiveSetTh.DynamicMin = null;
			m_ActiveSetTh.Enabled = true;
			m_ActiveSetTh.EntryQuantizer = null;
			m_ActiveSetTh.FormatString = "{0:F2}dB";
			m_ActiveSetTh.FormattedValue = "0.0 dB";
			m_ActiveSetTh.Key = "RLRhoCdma1xev_Meas_Active Set Th";
			m_ActiveSetTh.MaxValue = 0;
			m_ActiveSetTh.MinValue = -100;
			m_ActiveSetTh.NanAllowed = false;
			m_ActiveSetTh.RpgProvider = new ConstantStepProvider(1e-1);
			m_ActiveSetTh.RpgTicksPerRevolution = 1;
			m_ActiveSetTh.StepProvider = new ConstantStepProvider(1e-1);
			m_ActiveSetTh.StepProvider = new ConstantStepProvider(1e-1);
			m_ActiveSetTh.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_ActiveSetTh.Value = m_ActiveSetTh.DefaultValue;
			base.SetScpiCommand(m_ActiveSetTh, ":CALCulate:RHO:MS:ASET:THReshold", true, true);
			base.SetScpiCommandAlias(m_ActiveSetTh, ":CALCulate:TRHO:ASET:THReshold", true, true);

			// Defaults to true and is bound to the :THReshold:AUTO path alongside the threshold
			// value above.
			m_ActiveSetThState = new BooleanParameter();
			m_ActiveSetThState.DefaultValue = true;
			m_ActiveSetThState.DisabledErrorMessage = "";
			m_ActiveSetThState.DisplayName = "Active Set Th State";
			m_ActiveSetThState.Key = "RLRhoCdma1xev_Meas_Active Set Th State";
			m_ActiveSetThState.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_ActiveSetThState.Value = m_ActiveSetThState.DefaultValue;
			m_ActiveSetThState.WrapAround = true;
			base.SetScpiCommand(m_ActiveSetThState, ":CALCulate:RHO:MS:ASET:THReshold:AUTO", true, true);
			base.SetScpiCommandAlias(m_ActiveSetThState, ":CALCulate:TRHO:ASET:THReshold:AUTO", true, true);

			// Default 1.2288e6 Hz. The limits are 0.9 and 1.1 times that default: 1.10592e6 and
			// 1.35168e6. With a 1 kHz step, 122 steps up from the default reach 1350800 Hz.
			m_ChipRate = new FrequencyParameter();
			m_ChipRate.Accuracy = new FixedAccuracy( 1 );
			m_ChipRate.DefaultValue = 1.2288e+06;
			m_ChipRate.DisabledErrorMessage = "";
			m_ChipRate.DisplayName = "Chip Rate";
			m_ChipRate.DynamicMax = null;
			m_ChipRate.DynamicMin = null;
			m_ChipRate.Enabled = true;
			m_ChipRate.EntryQuantizer = null;
			m_ChipRate.FormatString = "{0:A7}Hz";
			m_ChipRate.FormattedValue = "1228800 Hz";
			m_ChipRate.Key = "RLRhoCdma1xev_Meas_Chip Rate";
			m_ChipRate.MaxValue = 1.35168e+06;
			m_ChipRate.MinValue = 1.10592e+06;
			m_ChipRate.NanAllowed = false;
			m_ChipRate.RpgProvider = new ConstantStepProvider(1e+3);
			m_ChipRate.RpgTicksPerRevolution = 1;
			m_ChipRate.StepProvider = new ConstantStepProvider(1e+3);
			m_ChipRate.StepProvider = new ConstantStepProvider(1e+3);
			m_ChipRate.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_ChipRate.Value = m_ChipRate.DefaultValue;
			base.SetScpiCommand(m_ChipRate, "[:SENSe]:RHO:MS:CRATe", true, true);
			base.SetScpiCommandAlias(m_ChipRate, "[:SENSe]:TRHO:CRATe", true, true);

			// Range 0.05..0.2 with a 0.05 step, so the reachable values from the minimum are 0.05,
			// 0.10, 0.15 and 0.20; the default 0.15 is the third.
			m_FilterAlpha = new DoubleParameter();
			m_FilterAlpha.Accuracy = new FixedAccuracy( 2 );
			m_FilterAlpha.DefaultValue = 0.15;
			m_FilterAlpha.DisabledErrorMessage = "";
			m_FilterAlpha.DisplayName = "Filter Alpha";
			m_FilterAlpha.DynamicMax = null;
			m_FilterAlpha.DynamicMin = null;
			m_FilterAlpha.Enabled = true;
			m_FilterAlpha.EntryQuantizer = null;
			m_FilterAlpha.FormatString = "{0:F2}";
			m_FilterAlpha.FormattedValue = "0.15";
			m_FilterAlpha.Key = "RLRhoCdma1xev_Meas_Filter Alpha";
			m_FilterAlpha.MaxValue = 0.2;
			m_FilterAlpha.MinValue = 0.05;
			m_FilterAlpha.NanAllowed = false;
			m_FilterAlpha.RpgProvider = new ConstantStepProvider(5.0e-2);
			m_FilterAlpha.RpgTicksPerRevolution = 1;
			m_FilterAlpha.StepProvider = new ConstantStepProvider(5.0e-2);
			m_FilterAlpha.StepProvider = new ConstantStepProvider(5.0e-2);
			m_FilterAlpha.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_FilterAlpha.Value = m_FilterAlpha.DefaultValue;
			base.SetScpiCommand(m_FilterAlpha, "[:SENSe]:RHO:MS:ALPHa", true, true);
			base.SetScpiCommandAlias(m_FilterAlpha, "[:SENSe]:TRHO:ALPHa", true, true);

			// Keyed "IFGainAuto" without the measurement prefix. This and m_IFGainState are the
			// only parameters here that set AllowReentrantCalls and CustomerVisible.
			m_IFGainAutoMan = new BooleanParameter();
			m_IFGainAutoMan.AllowReentrantCalls = false;
			m_IFGainAutoMan.CustomerVisible = true;
			m_IFGainAutoMan.DefaultValue = false;
			m_IFGainAutoMan.DisabledErrorMessage = "";
			m_IFGainAutoMan.DisplayName = "IF GainAutoMan";
			m_IFGainAutoMan.FormattedValue = "ON";
			m_IFGainAutoMan.Key = "IFGainAuto";
			m_IFGainAutoMan.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_IFGainAutoMan.Value = m_IFGainAutoMan.DefaultValue;
			m_IFGainAutoMan.WrapAround = true;
			// Only the command registration depends on IoUtils.IFGainIsAvailable. The parameter
			// itself is built and initialized either way, so the field is never null after
			// doInitialization.
			if( IoUtils.IFGainIsAvailable )
			{
				base.SetScpiCommand(m_IFGainAutoMan, "[:SENSe]:RHO:MS:IF:GAIN:AUTO[:STATe]", true, true);
				base.SetScpiCommandAlias(m_IFGainAutoMan, "[:SENSe]:TRHO:IF:GAIN:AUTO[:STATe]", true, true);
			}

			// Keyed "IFGain". It defaults to false, and its command paths are likewise registered
			// only when IFGainIsAvailable is true.
			m_IFGainState = new BooleanParameter();
			m_IFGainState.AllowReentrantCalls = false;
			m_IFGainState.CustomerVisible = true;
			m_IFGainState.DefaultValue = false;
			m_IFGainState.DisabledErrorMessage = "";
			m_IFGainState.DisplayName = "IF GainState";
			m_IFGainState.Key = "IFGain";
			m_IFGainState.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_IFGainState.Value = m_IFGainState.DefaultValue;
			m_IFGainState.WrapAround = true;
			if( IoUtils.IFGainIsAvailable )
			{
				base.SetScpiCommand(m_IFGainState, "[:SENSe]:RHO:MS:IF:GAIN[:STATe]", true, true);
				base.SetScpiCommandAlias(m_IFGainState, "[:SENSe]:TRHO:IF:GAIN[:STATe]", true, true);
			}

			// The only on/off parameter in this method that defaults to Off.
			m_MultiChannelEstimator = new OnOffParameter();
			m_MultiChannelEstimator.DefaultValue = OnOffValue.Off;
			m_MultiChannelEstimator.DisabledErrorMessage = "";
			m_MultiChannelEstimator.DisplayName = "Multi Channel Estimator";
			m_MultiChannelEstimator.FormattedValue = "On";
			m_MultiChannelEstimator.Key = "RLRhoCdma1xev_Meas_Multi Channel Estimator";
			m_MultiChannelEstimator.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_MultiChannelEstimator.Value = m_MultiChannelEstimator.DefaultValue;
			m_MultiChannelEstimator.WrapAround = true;
			base.SetScpiCommand(m_MultiChannelEstimator, "[:SENSe]:RHO:MS:MCEStimator", true, true);
			base.SetScpiCommandAlias(m_MultiChannelEstimator, "[:SENSe]:TRHO:MCEStimator", true, true);

			// Two-member enum, Global by default and Ch_by_Ch. Its path sits under the
			// :MCEStimator node of the estimator switch above.
			m_TimingEstimation = new EnumParameter<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_TimingEstimation>(false);
			m_TimingEstimation.DefaultValue = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_TimingEstimation.Global;
			m_TimingEstimation.DisabledErrorMessage = "";
			m_TimingEstimation.DisplayName = "Timing Estimation";
			m_TimingEstimation.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_TimingEstimation.Global, "Global", "GLOBal", 0, true, true));
			m_TimingEstimation.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_TimingEstimation.Ch_by_Ch, "Ch-by-Ch", "CHANnel", 1, true, true));
			m_TimingEstimation.Key = "RLRhoCdma1xev_Meas_Timing Estimation";
			m_TimingEstimation.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_TimingEstimation.Value = m_TimingEstimation.DefaultValue;
			m_TimingEstimation.WrapAround = true;
			base.SetScpiCommand(m_TimingEstimation, "[:SENSe]:RHO:MS:MCEStimator:TIMing", true, true);
			base.SetScpiCommandAlias(m_TimingEstimation, "[:SENSe]:TRHO:MCEStimator:TIMing", true, true);

			// Members are listed Narrow, Normal, Wide at indexes 0, 1, 2. The default Normal is
			// the middle member, not the first.
			m_FreqErrorTolRange = new EnumParameter<RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange>(false);
			m_FreqErrorTolRange.DefaultValue = RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange.Normal;
			m_FreqErrorTolRange.DisabledErrorMessage = "";
			m_FreqErrorTolRange.DisplayName = "Freq Error Tol Range";
			m_FreqErrorTolRange.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange.Narrow, "Narrow", "NARRow", 0, true, true));
			m_FreqErrorTolRange.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange.Normal, "Normal", "NORMal", 1, true, true));
			m_FreqErrorTolRange.Members.Add(new EnumMemberInfo(RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange.Wide, "Wide", "WIDE", 2, true, true));
			m_FreqErrorTolRange.Key = "RLRhoCdma1xev_Meas_Freq Error Tol Range";
			m_FreqErrorTolRange.SaveRecallType = SaveRecallTypes.RunTimeData;
			m_FreqErrorTolRange.Value = m_FreqErrorTolRange.DefaultValue;
			m_FreqErrorTolRange.WrapAround = true;
			base.SetScpiCommand(m_FreqErrorTolRange, "[:SENSe]:RHO:MS:FERRor:TRANge", true, true);
			base.SetScpiCommandAlias(m_FreqErrorTolRange, "[:SENSe]:TRHO:FERRor:TRANge", true, true);
		}

	}
}
