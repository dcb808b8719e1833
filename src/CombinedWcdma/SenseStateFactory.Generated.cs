/*
 * Builds the sense-side settings of a combined WCDMA measurement as a set of parameter objects and
 * gives them remote-command paths. The constructor first runs CreateDataObjects, which creates
 * each field and sets its key, default and current value, plus where needed its limits,
 * formatting, step and knob providers and save/recall type. It then runs CreateScpiNodes, which
 * passes those same fields to the base class's SetScpiCommand with their command strings.
 * Frequency limits, the default center frequency and the maximum span come from the platform
 * hashtable. Two groups of commands are attached only when a platform flag or a preamp check
 * allows it.
 */
#pragma warning disable
#region Code Generator: Keysight.SA.DataClientTools.StateFactoryCodeGenerator, Version 14.0.0.0
namespace BriroDor.Measurements.CombinedWcdma
{
	using System;
	using System.Collections;
	using Keysight.Ccl.Api.UI;
	using Keysight.SA.Data;

	/// <summary>
	/// Holds every sense parameter of the measurement as a private field. The base class is given
	/// the fixed name "SenseStateFactory", and the fields are only read after the constructor has
	/// filled them. Keys such as "Center Frequency" or "Rho Result Selection" identify each
	/// parameter, so renaming a key changes how that setting is found, not just how it is shown.
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
    public class SenseStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// Hidden acquisition-method setting. It gets a command path only when the platform enables
        /// the hardware list IQ configuration.
        /// </summary>
        IEnumParameter m_acquisitionMethod;
        /// <summary>
        /// Its limits are reused by the hopping frequency list element type, so changing them here
        /// also moves the per-entry limits of that list.
        /// </summary>
        IFrequencyParameter m_CenterFreq;
        IFrequencyParameter m_CenterFreqStep;
        IBooleanParameter m_CenterFreqStepState;
        IBooleanParameter m_rrcFilter;
        IDoubleParameter m_Alpha;
        IBooleanParameter m_IfGain;
        IBooleanParameter m_IfGainAuto;
        IEnumParameter m_IfGainLowHigh;
        ITimeParameter m_StepCaptureInterval;
        IEnumParameter m_gateSource;
        ITimeParameter m_gateRecovery;
        /// <summary>
        /// Twelve-entry list of hop frequencies, paired entry by entry with m_hoppingStateList.
        /// </summary>
        IListParameter m_hoppingFreqList;
        IListParameter m_hoppingStateList;
        IBooleanParameter m_InternalPreamp;
        IEnumParameter m_InternalPreampBand;
        IBooleanParameter m_RhoEnable;
        /// <summary>
        /// Fixed-size boolean array, twelve elements, the same count as the hopping lists. It is
        /// filled separately from the single m_RhoEnable flag.
        /// </summary>
        IBooleanParameterArray m_RhoEnableArray;
        IListParameter m_RhoResultSelection;
        /// <summary>
        /// Element-for-element copy of the default Rho result selection list, kept as a boolean
        /// array with the persistent save/recall type.
        /// </summary>
        IBooleanParameterArray m_RhoResultSelectionArray;
        ITimeParameter m_RhoCalcLength;
        ITimeParameter m_RhoCalcOffset;
        IDoubleParameter m_FrameCaptureInterval;
        IIntParameter m_MeasInterval;
        IEnumParameter m_SyncTypeBts;
        IIntParameter m_SyncSymbolRateBts;
        IIntParameter m_SyncCodeNumberBts;
        IEnumParameter m_SyncTypeMs;
        IIntParameter m_PrimaryScrambleCode;
        IEnumParameter m_SlotFormat;
        IIntParameter m_PreambleSignature;
        IBooleanParameter m_PreambleSignatureAuto;
        IIntParameter m_ScrambleCodeOffset;
        IIntParameter m_ScrambleCodeMs;
        IStringParameter m_scrambleCodeHex;
        IEnumParameter m_ScrambleCodeType;
        IEnumParameter m_TransientPeriodExclude;
        IEnumParameter m_SpectrumInversion;
        IFrequencyParameter m_ChipRate;
        IIntParameter m_PichCodeNumber;
        IEnumParameter m_TimingEstimation;
        IBooleanParameter m_MultiChannelEstimator;
        IEnumParameter m_FrequencyErrorTolerance;
        IIntParameter m_SyncStartSlot;
        IBooleanParameter m_SyncStartSlotState;
        IIntParameter m_MichCodeNumber;
        IBooleanParameter m_MichCodeNumberState;
        /// <summary>
        /// Double setting that accepts NaN and uses its own save/recall type literal instead of
        /// either local recall-type value.
        /// </summary>
        IDoubleParameter m_sampleRate;
        IBooleanParameter m_EvmqEnable;
        IBooleanParameterArray m_EvmqEnableArray;
        IListParameter m_EvmqResultSelection;
        IBooleanParameterArray m_EvmqResultSelectionArray;
        ITimeParameter m_EvmqCalcLength;
        ITimeParameter m_EvmqCalcOffset;
        IFrequencyParameter m_EvmqChipRate;
        IBooleanParameter m_AcprEnable;
        IBooleanParameterArray m_AcprEnableArray;
        IListParameter m_AcpResultSelection;
        IBooleanParameterArray m_AcpResultSelectionArray;
        ITimeParameter m_AcpCalcLength;
        ITimeParameter m_AcpCalcOffset;
        IEnumParameter m_acpMeasMethod;
        IIntParameter m_fftLength;
        /// <summary>
        /// Hidden ACP span, limited above by the platform's maximum span.
        /// </summary>
        IFrequencyParameter m_span;

        /// <summary>
        /// Initializes a new instance of the <see cref="SenseStateFactory"/> class.
        /// </summary>
		public SenseStateFactory(Hashtable platform, string scpiName) : base("SenseStateFactory")
        {
			// Order matters: CreateScpiNodes hands the fields to SetScpiCommand, and before
			// CreateDataObjects runs every field would still be null.
			CreateDataObjects(platform);
            CreateScpiNodes(platform, scpiName);
        }

		/// <summary>
		/// Creates and configures every parameter field in turn, using the platform hashtable for
		/// instrument limits. Some later parameters copy values from earlier ones, so the order of
		/// the blocks below is part of the logic.
		/// </summary>
		private void CreateDataObjects(Hashtable platform)
        {
			// One provider built from the downlink symbol-rate table of the WcdmaRho sense
			// factory. The same instance later serves as step provider, knob provider and entry
			// quantizer for the BTS sync symbol rate, so all three follow that table.
			ExplicitSequenceProvider symbolRateSeqProvider = new ExplicitSequenceProvider(new ExplicitSequence(BriroDor.Measurements.WcdmaRho.SenseParamFactory.symbolRateTableDownlink));
			// A single step-of-one provider shared by several integer settings, so each arrow or
			// knob step moves those values by exactly 1.
			INumericStepProvider intSeqProvider = new ConstantStepProvider(1);
			// Two save/recall type values used below: most measurement-specific settings get
			// volatileRecallType, while the center frequency and the boolean selection arrays get
			// persistRecallType. Settings assigned neither keep whatever the parameter class
			// defaults to.
			int volatileRecallType = 22;
			int persistRecallType = 0;


            // Enum over the acquisition methods, created with true like most enums here, hidden
            // from the user and defaulting to one frame.
            m_acquisitionMethod = new EnumParameter<BriroDor.MAC.CombinedWcdma.AcqMethod>(true);
			m_acquisitionMethod.CustomerVisible = false;
			m_acquisitionMethod.DefaultValue = BriroDor.MAC.CombinedWcdma.AcqMethod.OneFrame;
			m_acquisitionMethod.Key = "AcquisitionMethod";
			m_acquisitionMethod.Value = m_acquisitionMethod.DefaultValue;
			m_acquisitionMethod.SaveRecallType = volatileRecallType;
			m_CenterFreq = new FrequencyParameter();
			m_CenterFreq.Key = "Center Frequency";
			// Eleven digits of resolution with zero places, matching the "{0:A11}" format string.
			m_CenterFreq.Accuracy = AccuracyFactory.Complex(11, 0);
			m_CenterFreq.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.CenterFreq;
			m_CenterFreq.FormatString = "{0:A11}Hz";
			m_CenterFreq.FormattedValue = "10.000000000 GHz";
			// The inner limits sit 5 Hz inside the platform range; for example FreqMin 9000 and
			// FreqMax 3.6e9 give 9005 to 3.6e9 - 5. The casts unbox the stored values, so a
			// missing key throws NullReferenceException and a non-double value throws
			// InvalidCastException.
			m_CenterFreq.MaxValue = (double)platform["FreqMax"] - 5e0;
			m_CenterFreq.MinValue = (double)platform["FreqMin"] + 5e0;
			// The default center frequency also comes from the platform and must be boxed as a
			// double for the same reason.
			m_CenterFreq.DefaultValue = (double)platform["CFDefault"];
			m_CenterFreq.Value = m_CenterFreq.DefaultValue;
			m_CenterFreq.SaveRecallType = persistRecallType;
			// Step size for the center frequency, 0 Hz to 10 GHz, starting at 5 MHz.
			m_CenterFreqStep = new FrequencyParameter();
			m_CenterFreqStep.Key = "Center Frequency Step";
			m_CenterFreqStep.FormatString = "{0:A11}Hz";
			m_CenterFreqStep.FormattedValue = "10.000 MHz";
			m_CenterFreqStep.MaxValue = 1e10;
			m_CenterFreqStep.MinValue = 0e0;
			m_CenterFreqStep.DefaultValue = 5e6;
			m_CenterFreqStep.Value = 5e6;
			m_CenterFreqStep.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.CFStep;
			m_CenterFreqStep.Accuracy = AccuracyFactory.Complex(11, 0);
			// Boolean paired with the center-frequency step. It starts on and is exposed as the
			// step's AUTO command.
			m_CenterFreqStepState = new BooleanParameter();
			m_CenterFreqStepState.Key = "Center Frequency Step State";
			m_CenterFreqStepState.FormattedValue = "On";
			m_CenterFreqStepState.DefaultValue = true;
			m_CenterFreqStepState.Value = true;
			// Root-raised-cosine filter switch. It starts on, and m_Alpha holds the roll-off used
			// with it.
			m_rrcFilter = new BooleanParameter();
			m_rrcFilter.Key = "RRC Filter";
			m_rrcFilter.DefaultValue = true;
			m_rrcFilter.Value = true;
			m_rrcFilter.SaveRecallType = volatileRecallType;
			// Range 0.01 to 0.5 in steps of 0.01 for both arrow keys and knob, shown with two
			// decimals; the default is 0.22.
			m_Alpha = new DoubleParameter();
			m_Alpha.Key = "Alpha";
			m_Alpha.DisplayName = "Alpha";
			m_Alpha.MaxValue = 0.5;
			m_Alpha.MinValue = 0.01;
			m_Alpha.DefaultValue = 0.22;
			m_Alpha.Value = 0.22;
			m_Alpha.FormatString = "{0:F2}";
			m_Alpha.Accuracy = AccuracyFactory.Fixed(2);
			m_Alpha.StepProvider = new ConstantStepProvider(0.01);
			m_Alpha.RpgProvider = new ConstantStepProvider(0.01);
			m_IfGain = new BooleanParameter();
			m_IfGain.Key = "IFGain";
			m_IfGain.DefaultValue = false;
			m_IfGain.Value = false;
			m_IfGainAuto = new BooleanParameter();
			m_IfGainAuto.Key = "IFGainAuto";
			m_IfGainAuto.DefaultValue = false;
			m_IfGainAuto.Value = false;
			// Low/high/auto choice for IF gain, starting at AUTO. It is set up here but given no
			// command path in CreateScpiNodes.
			m_IfGainLowHigh = new EnumParameter<BriroDor.Types.LowHighAuto>(true);
			m_IfGainLowHigh.Key = "IfGainLowHigh";
			m_IfGainLowHigh.DefaultValue = BriroDor.Types.LowHighAuto.AUTO;
			m_IfGainLowHigh.Value = BriroDor.Types.LowHighAuto.AUTO;
			// Capture time per step, 91.023 µs to 100 ms. Arrow keys move it by 1 ms and the knob
			// by 10 µs. Only the default is set here, not Value.
			m_StepCaptureInterval = new TimeParameter();
			m_StepCaptureInterval.Key = "Step Capture Interval";
			m_StepCaptureInterval.DefaultValue = 0.005;
			m_StepCaptureInterval.DisplayName = "Step Capture Interval";
			m_StepCaptureInterval.MinValue = 9.1023E-05;
			m_StepCaptureInterval.MaxValue = 0.1;
			m_StepCaptureInterval.SaveRecallType = volatileRecallType;
			m_StepCaptureInterval.StepProvider = new ConstantStepProvider(0.001);
			m_StepCaptureInterval.RpgProvider = new ConstantStepProvider(1E-05);
			// Gate source for list acquisition, defaulting to None.
			m_gateSource = new EnumParameter<HWAccListGateSource>(true);
			m_gateSource.Key = "ListAcqGateSource";
			m_gateSource.DefaultValue = HWAccListGateSource.None;
			m_gateSource.DisplayName = "Gate Source";
			m_gateSource.Value = m_gateSource.DefaultValue;
			m_gateSource.SaveRecallType = volatileRecallType;
			// Gate recovery time between 1 µs and 10 ms, defaulting to 1 ms, with nine fixed
			// decimal places so microsecond values keep their precision.
			m_gateRecovery = new TimeParameter();
			m_gateRecovery.Accuracy = AccuracyFactory.Fixed(9);
			m_gateRecovery.Key = "ListAcqGateRecovery";
			m_gateRecovery.DefaultValue = 0.001;
			m_gateRecovery.DisplayName = "Gate Recovery Time";
			m_gateRecovery.MaxValue = 0.01;
			m_gateRecovery.MinValue = 1E-06;
			m_gateRecovery.Value = m_gateRecovery.DefaultValue;
			m_gateRecovery.StepProvider = new ConstantStepProvider(0.001);
			m_gateRecovery.RpgProvider = new ConstantStepProvider(1E-05);
			m_gateRecovery.SaveRecallType = volatileRecallType;
			// Element template for each hopping frequency. It copies the center frequency's
			// default, limits and accuracy, so it must be built after m_CenterFreq is configured.
			IFrequencyParameter hoppingFreqListElementType = new FrequencyParameter();
			hoppingFreqListElementType.DefaultValue = m_CenterFreq.DefaultValue;
			hoppingFreqListElementType.MaxValue = m_CenterFreq.MaxValue;
			hoppingFreqListElementType.MinValue = m_CenterFreq.MinValue;
			hoppingFreqListElementType.Accuracy = m_CenterFreq.Accuracy;
			m_hoppingFreqList = new ListParameter();
			m_hoppingFreqList.Key = "Hopping Frequency List";
			m_hoppingFreqList.DisplayName = "Hopping Frequency List";
			m_hoppingFreqList.ElementType = hoppingFreqListElementType;
			// Twelve entries of 1 GHz, one per allowed slot, since MaxLength is also 12. This list
			// default is independent of the element default copied from CFDefault.
			m_hoppingFreqList.DefaultValue = new ListValue(new double[] {1E+09, 1E+09, 1E+09, 1E+09, 1E+09, 1E+09, 1E+09, 1E+09, 1E+09, 1E+09, 1E+09, 1E+09});
			m_hoppingFreqList.MaxLength = 12;
			m_hoppingFreqList.Value = m_hoppingFreqList.DefaultValue;
			m_hoppingFreqList.SaveRecallType = volatileRecallType;
			IBooleanParameter hoppingStateListElementType = new BooleanParameter();
			m_hoppingStateList = new ListParameter();
			m_hoppingStateList.Key = "Hopping State List";
			m_hoppingStateList.DisplayName = "Hopping State List";
			m_hoppingStateList.ElementType = hoppingStateListElementType;
			// Only the first of the twelve hop states starts enabled, so by default a single
			// frequency entry is active.
			m_hoppingStateList.DefaultValue = new ListValue(new bool[] {true, false, false, false, false, false, false, false, false, false, false, false});
			m_hoppingStateList.MaxLength = 12;
			m_hoppingStateList.Value = m_hoppingStateList.DefaultValue;
			m_hoppingStateList.SaveRecallType = volatileRecallType;
			m_InternalPreamp = new BooleanParameter();
			m_InternalPreamp.Key = "Internal Preamp";
			// The message shown when the preamp setting is disabled comes from the common "no
			// preamp" resource.
			m_InternalPreamp.DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.CmnNoPreamp);
			m_InternalPreamp.DefaultValue = false;
			m_InternalPreamp.Value = false;
			// Created with false, unlike the other enums here, and then given exactly two members
			// by hand: LOW and FULL, with their display and command strings. LOW is the default.
			m_InternalPreampBand = new EnumParameter<BriroDor.Types.PreampBand>(false);
			m_InternalPreampBand.Key = "Internal Preamp Band";
			m_InternalPreampBand.Members.Add(new EnumMemberInfo(BriroDor.Types.PreampBand.LOW, "Low", "LOW", 1, true, true));
			m_InternalPreampBand.Members.Add(new EnumMemberInfo(BriroDor.Types.PreampBand.FULL, "Full", "FULL", 2, true, true));
			m_InternalPreampBand.DefaultValue = BriroDor.Types.PreampBand.LOW;
			m_InternalPreampBand.Value = m_InternalPreampBand.DefaultValue;
			m_RhoEnable = new BooleanParameter();
			m_RhoEnable.Key = "Rho Measurement State";
			m_RhoEnable.DefaultValue = true;
			m_RhoEnable.DisplayName = "Rho Measurement State";
			m_RhoEnable.SaveRecallType = volatileRecallType;
			// Twelve booleans, all cleared by the loop below. Size has to be set before indexing,
			// because the loop bound reads it.
			m_RhoEnableArray = new BooleanParameterArray();
			m_RhoEnableArray.Key = "RhoEnableArray";
			m_RhoEnableArray.SaveRecallType = persistRecallType;
			m_RhoEnableArray.Size = 12;
			// Index i runs 0..Size-1, so each element is written exactly once.
			for(int i = 0; i < m_RhoEnableArray.Size; i++)
            {
                m_RhoEnableArray[i].Value = false;
            }
			// Default Rho result selection: eighteen flags, the first sixteen on and the last two
			// off. The same array seeds both the list default and the boolean array below.
			bool[] rhoResultSelectionElementType = new bool[] {true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, true, false, false};
			m_RhoResultSelection = new ListParameter();
			m_RhoResultSelection.Key = "Rho Result Selection";
			m_RhoResultSelection.DisplayName = "Rho Result Selection";
			m_RhoResultSelection.ElementType = new BooleanParameter();
			m_RhoResultSelection.DefaultValue = new ListValue(rhoResultSelectionElementType);
			m_RhoResultSelection.MaxLength = 18;
			m_RhoResultSelection.Value = m_RhoResultSelection.DefaultValue;
			m_RhoResultSelection.SaveRecallType = volatileRecallType;
			m_RhoResultSelectionArray = new BooleanParameterArray();
			m_RhoResultSelectionArray.Key = "RhoResultSelectionArray";
			m_RhoResultSelectionArray.SaveRecallType = persistRecallType;
			m_RhoResultSelectionArray.Size = 18;
			// Reads rhoResultSelectionElementType[i] for every i below Size, so Size must not
			// exceed that array's length of 18 or the loop throws IndexOutOfRangeException.
			for(int i = 0; i < m_RhoResultSelectionArray.Size; i++)
            {
                m_RhoResultSelectionArray[i].Value = rhoResultSelectionElementType[i];
            }
			// Rho calculation length ranges from 3.383334 ms to 22.716667 ms and starts at the
			// minimum. Arrow keys move it by 100 µs and the knob by 1 µs.
			m_RhoCalcLength = new TimeParameter();
			m_RhoCalcLength.DefaultValue = 0.003383334;
			m_RhoCalcLength.DisplayName = "Rho Calc Length";
			m_RhoCalcLength.Key = "Rho Calc Length";
			m_RhoCalcLength.MinValue = 0.003383334;
			m_RhoCalcLength.MaxValue = 0.022716667;
			m_RhoCalcLength.RpgProvider = new ConstantStepProvider(0.000001);
			m_RhoCalcLength.SaveRecallType = volatileRecallType;
			m_RhoCalcLength.StepProvider = new ConstantStepProvider(0.0001);
			// Offset of the Rho calculation window, from 0 up to 18.838866 ms, with the same step
			// sizes as the length.
			m_RhoCalcOffset = new TimeParameter();
			m_RhoCalcOffset.DefaultValue = 0;
			m_RhoCalcOffset.DisplayName = "Rho Calc Offset";
			m_RhoCalcOffset.Key = "Rho Calc Offset";
			m_RhoCalcOffset.MinValue = 0;
			m_RhoCalcOffset.MaxValue = 0.018838866;
			m_RhoCalcOffset.RpgProvider = new ConstantStepProvider(0.000001);
			m_RhoCalcOffset.SaveRecallType = volatileRecallType;
			m_RhoCalcOffset.StepProvider = new ConstantStepProvider(0.0001);
			// Double range from 0.067 to 1, defaulting to 1. Stepping and typed-entry quantizing
			// are both handed to the WcdmaRho frame-capture-interval providers, not a constant
			// step.
			m_FrameCaptureInterval = new DoubleParameter();
			m_FrameCaptureInterval.Key = "Frame Capture Interval";
			m_FrameCaptureInterval.DisplayName = "Frame Capture Interval";
			m_FrameCaptureInterval.MaxValue = 1;
			m_FrameCaptureInterval.MinValue = 0.067;
			m_FrameCaptureInterval.DefaultValue = 1;
			m_FrameCaptureInterval.Value = 1;
			m_FrameCaptureInterval.StepProvider = new BriroDor.Measurements.WcdmaRho.FrameCaptureIntervalSequenceProvider();
			m_FrameCaptureInterval.EntryQuantizer = new BriroDor.Measurements.WcdmaRho.FrameCaptureIntervalQuantizer();
			// Integer from 2560 to 38400, defaulting to the maximum, so the default is fifteen
			// times the smallest allowed value. No command path is attached to it in
			// CreateScpiNodes.
			m_MeasInterval = new IntParameter();
			m_MeasInterval.Key = "MeasInterval";
			m_MeasInterval.MaxValue = 38400;
			m_MeasInterval.MinValue = 2560;
			m_MeasInterval.DefaultValue = 38400;
			m_MeasInterval.Value = 38400;
			m_SyncTypeBts = new EnumParameter<BriroDor.Measurements.WcdmaEnums.DemodSyncTypeBs>(true);
			m_SyncTypeBts.Key = "Sync Type for BTS";
			m_SyncTypeBts.DefaultValue = BriroDor.Measurements.WcdmaEnums.DemodSyncTypeBs.CPICH;
			m_SyncTypeBts.Value = BriroDor.Measurements.WcdmaEnums.DemodSyncTypeBs.CPICH;
			// Shown with the "sps" suffix, from 7500 to 960000 and starting at the minimum. Steps,
			// knob turns and typed entries all go through the table-based provider built at the
			// top of this method.
			m_SyncSymbolRateBts = new IntParameter();
			m_SyncSymbolRateBts.Key = "Synchronization Symbol Rate";
			m_SyncSymbolRateBts.MaxValue = 960000;
			m_SyncSymbolRateBts.MinValue = 7500;
			m_SyncSymbolRateBts.DefaultValue = 7500;
			m_SyncSymbolRateBts.Value = m_SyncSymbolRateBts.DefaultValue;
			m_SyncSymbolRateBts.FormatString = "{0:A4}";
			m_SyncSymbolRateBts.FormattedValueSuffix = "sps";
			m_SyncSymbolRateBts.StepProvider = symbolRateSeqProvider;
			m_SyncSymbolRateBts.RpgProvider = symbolRateSeqProvider;
			m_SyncSymbolRateBts.EntryQuantizer = symbolRateSeqProvider;
			// Integer code number from 0 to 511, starting at 1 and stepping by 1 through the
			// shared provider.
			m_SyncCodeNumberBts = new IntParameter();
			m_SyncCodeNumberBts.Key = "Synchronization Code Number";
			m_SyncCodeNumberBts.MaxValue = 511;
			m_SyncCodeNumberBts.MinValue = 0;
			m_SyncCodeNumberBts.DefaultValue = 1;
			m_SyncCodeNumberBts.Value = 1;
			m_SyncCodeNumberBts.FormatString = "{0:D}";
			m_SyncCodeNumberBts.StepProvider = intSeqProvider;
			m_SyncCodeNumberBts.RpgProvider = intSeqProvider;
			m_SyncTypeMs = new EnumParameter<BriroDor.Measurements.WcdmaEnums.DemodSyncTypeMs>(true);
			m_SyncTypeMs.Key = "Sync Type for MS";
			m_SyncTypeMs.DefaultValue = BriroDor.Measurements.WcdmaEnums.DemodSyncTypeMs.DPCCH;
			m_SyncTypeMs.Value = BriroDor.Measurements.WcdmaEnums.DemodSyncTypeMs.DPCCH;
			// Same 0 to 511 range as the sync code number, but it starts at 0.
			m_PrimaryScrambleCode = new IntParameter();
			m_PrimaryScrambleCode.Key = "Primary Scramble Code";
			m_PrimaryScrambleCode.MaxValue = 511;
			m_PrimaryScrambleCode.MinValue = 0;
			m_PrimaryScrambleCode.DefaultValue = 0;
			m_PrimaryScrambleCode.Value = 0;
			m_PrimaryScrambleCode.FormatString = "{0:D}";
			m_SlotFormat = new EnumParameter<BriroDor.Measurements.WcdmaEnums.SlotFormatType>(true);
			m_SlotFormat.Key = "Slot Format";
			m_SlotFormat.DefaultValue = BriroDor.Measurements.WcdmaEnums.SlotFormatType.SLOT_FORMAT0;
			m_SlotFormat.Value = BriroDor.Measurements.WcdmaEnums.SlotFormatType.SLOT_FORMAT0;
			// Signature index 0 to 15, paired with the automatic flag just below, which starts on.
			m_PreambleSignature = new IntParameter();
			m_PreambleSignature.Key = "Preamble Signature";
			m_PreambleSignature.MaxValue = 15;
			m_PreambleSignature.MinValue = 0;
			m_PreambleSignature.DefaultValue = 0;
			m_PreambleSignature.Value = 0;
			m_PreambleSignature.FormatString = "{0:D}";
			m_PreambleSignatureAuto = new BooleanParameter();
			m_PreambleSignatureAuto.Key = "Preamble Signature Auto";
			m_PreambleSignatureAuto.DefaultValue = true;
			m_PreambleSignatureAuto.Value = true;
			m_ScrambleCodeOffset = new IntParameter();
			m_ScrambleCodeOffset.Key = "Scramble Code Offset";
			m_ScrambleCodeOffset.MaxValue = 15;
			m_ScrambleCodeOffset.MinValue = 0;
			m_ScrambleCodeOffset.DefaultValue = 0;
			m_ScrambleCodeOffset.Value = 0;
			m_ScrambleCodeOffset.FormatString = "{0:D}";
			m_ScrambleCodeOffset.StepProvider = intSeqProvider;
			m_ScrambleCodeOffset.RpgProvider = intSeqProvider;
			m_ScrambleCodeMs = new IntParameter();
			m_ScrambleCodeMs.Key = "Scramble Code";
			// Upper limit 16777215 is 2^24 - 1, so any unsigned 24-bit scramble code fits.
			m_ScrambleCodeMs.MaxValue = 16777215;
			m_ScrambleCodeMs.MinValue = 0;
			m_ScrambleCodeMs.DefaultValue = 0;
			m_ScrambleCodeMs.Value = 0;
			m_ScrambleCodeMs.FormatString = "{0:D}";
			m_ScrambleCodeMs.StepProvider = intSeqProvider;
			m_ScrambleCodeMs.RpgProvider = intSeqProvider;
			// String form of the scramble code, defaulting to "0". Only its default is set, and it
			// gets no command path.
			m_scrambleCodeHex = new StringParameter();
			m_scrambleCodeHex.Key = "Scramble Code Hex";
			m_scrambleCodeHex.DefaultValue = "0";
			m_ScrambleCodeType = new EnumParameter<BriroDor.Measurements.WcdmaEnums.AlternativeScrambleCodeType>(true);
			m_ScrambleCodeType.Key = "Scramble Code Type";
			m_ScrambleCodeType.DefaultValue = BriroDor.Measurements.WcdmaEnums.AlternativeScrambleCodeType.STANDARD;
			m_ScrambleCodeType.Value = BriroDor.Measurements.WcdmaEnums.AlternativeScrambleCodeType.STANDARD;
			m_TransientPeriodExclude = new EnumParameter<BriroDor.Measurements.WcdmaEnums.TransientType>(true);
			m_TransientPeriodExclude.Key = "Transient Period Exclude";
			m_TransientPeriodExclude.DefaultValue = BriroDor.Measurements.WcdmaEnums.TransientType.Include;
			m_TransientPeriodExclude.Value = BriroDor.Measurements.WcdmaEnums.TransientType.Include;
			m_SpectrumInversion = new EnumParameter<BriroDor.Measurements.WcdmaEnums.SpectrumType>(true);
			m_SpectrumInversion.Key = "Spectrum Inversion";
			m_SpectrumInversion.DefaultValue = BriroDor.Measurements.WcdmaEnums.SpectrumType.NORMAL;
			m_SpectrumInversion.Value = BriroDor.Measurements.WcdmaEnums.SpectrumType.NORMAL;
			// Limits are exactly ±10 % around the 3.84 MHz default: 0.9 × 3840000 = 3456000 and
			// 1.1 × 3840000 = 4224000. Shown with zero decimals and stepped by 1 kHz.
			m_ChipRate = new FrequencyParameter();
			m_ChipRate.Key = "Chip Rate";
			m_ChipRate.MaxValue = 4224000;
			m_ChipRate.MinValue = 3456000;
			m_ChipRate.DefaultValue = 3840000;
			m_ChipRate.Value = 3840000;
			m_ChipRate.FormatString = "{0:A5}Hz";
			m_ChipRate.Accuracy = AccuracyFactory.Fixed(0);
			m_ChipRate.StepProvider = new ConstantStepProvider(1000);
			m_ChipRate.RpgProvider = new ConstantStepProvider(1000);
			// Code number 0 to 255, default 16, stepped by 1.
			m_PichCodeNumber = new IntParameter();
			m_PichCodeNumber.Key = "PICH Code Number";
			m_PichCodeNumber.MaxValue = 255;
			m_PichCodeNumber.MinValue = 0;
			m_PichCodeNumber.DefaultValue = 16;
			m_PichCodeNumber.Value = 16;
			m_PichCodeNumber.FormatString = "{0:D}";
			m_PichCodeNumber.StepProvider = intSeqProvider;
			m_PichCodeNumber.RpgProvider = intSeqProvider;
			m_TimingEstimation = new EnumParameter<BriroDor.Measurements.WcdmaEnums.TimingEstimationType>(true);
			m_TimingEstimation.Key = "Timing Estimation";
			m_TimingEstimation.DefaultValue = BriroDor.Measurements.WcdmaEnums.TimingEstimationType.GLOBAL;
			m_TimingEstimation.Value = BriroDor.Measurements.WcdmaEnums.TimingEstimationType.GLOBAL;
			m_MultiChannelEstimator = new BooleanParameter();
			m_MultiChannelEstimator.Key = "Multi Channel Estimator";
			m_MultiChannelEstimator.DefaultValue = false;
			m_MultiChannelEstimator.Value = false;
			m_FrequencyErrorTolerance = new EnumParameter<BriroDor.Measurements.WcdmaEnums.FrequencyToleranceRangeType>(true);
			m_FrequencyErrorTolerance.Key = "Frequency Error Tolerance Range";
			m_FrequencyErrorTolerance.DefaultValue = BriroDor.Measurements.WcdmaEnums.FrequencyToleranceRangeType.NORMAL;
			m_FrequencyErrorTolerance.Value = BriroDor.Measurements.WcdmaEnums.FrequencyToleranceRangeType.NORMAL;
			// Slot index from 0 to 14, used together with the boolean state that follows, which
			// starts off.
			m_SyncStartSlot = new IntParameter();
			m_SyncStartSlot.Key = "Sync Start Slot";
			m_SyncStartSlot.MaxValue = 14;
			m_SyncStartSlot.MinValue = 0;
			m_SyncStartSlot.DefaultValue = 0;
			m_SyncStartSlot.Value = 0;
			m_SyncStartSlot.FormatString = "{0:D}";
			m_SyncStartSlot.RpgProvider = intSeqProvider;
			m_SyncStartSlot.StepProvider = intSeqProvider;
			m_SyncStartSlotState = new BooleanParameter();
			m_SyncStartSlotState.Key = "Sync Start Slot State";
			m_SyncStartSlotState.DefaultValue = false;
			m_SyncStartSlotState.Value = false;
			// Code number from 2 to 255 with a default of 2, so values 0 and 1 are rejected. It is
			// paired with a state flag that starts off.
			m_MichCodeNumber = new IntParameter();
			m_MichCodeNumber.Key = "MICH Code Number";
			m_MichCodeNumber.MaxValue = 255;
			m_MichCodeNumber.MinValue = 2;
			m_MichCodeNumber.DefaultValue = 2;
			m_MichCodeNumber.Value = 2;
			m_MichCodeNumber.FormatString = "{0:D}";
			m_MichCodeNumber.StepProvider = intSeqProvider;
			m_MichCodeNumber.RpgProvider = intSeqProvider;
			m_MichCodeNumberState = new BooleanParameter();
			m_MichCodeNumberState.Key = "MICH Code Number State";
			m_MichCodeNumberState.DefaultValue = false;
			m_MichCodeNumberState.Value = false;
			// Default 7.5 MHz. Because NanAllowed is true, NaN can be stored here as well.
			m_sampleRate = new DoubleParameter();
			m_sampleRate.Key = "Sample Rate";
			m_sampleRate.NanAllowed = true;
			m_sampleRate.DefaultValue = 7500000;
			m_sampleRate.Value = m_sampleRate.DefaultValue;
			m_sampleRate.SaveRecallType = 2;
			// QPSK EVM enable flag, starting off. Like the Rho and ACP flags, only its default is
			// set.
			m_EvmqEnable = new BooleanParameter();
			m_EvmqEnable.Key = "QPSK EVM Measurement State";
			m_EvmqEnable.DisplayName = "QPSK EVM Measurement State";
			m_EvmqEnable.DefaultValue = false;
			m_EvmqEnable.SaveRecallType = volatileRecallType;
			m_EvmqEnableArray = new BooleanParameterArray();
			m_EvmqEnableArray.Key = "EvmqEnableArray";
			m_EvmqEnableArray.SaveRecallType = persistRecallType;
			m_EvmqEnableArray.Size = 12;
			// All twelve EVM enable elements start false.
			for(int i = 0; i < m_EvmqEnableArray.Size; i++)
            {
                m_EvmqEnableArray[i].Value = false;
            }
			// Six result flags, all on by default, used for the list default with MaxLength 6.
			bool[] evmqResultSelectionElementType = new bool[] {true, true, true, true, true, true};
			m_EvmqResultSelection = new ListParameter();
			m_EvmqResultSelection.Key = "QPSK EVM Result Selection";
			m_EvmqResultSelection.DisplayName = "QPSK EVM Result Selection";
			m_EvmqResultSelection.ElementType = new BooleanParameter();
			m_EvmqResultSelection.DefaultValue = new ListValue(evmqResultSelectionElementType);
			m_EvmqResultSelection.MaxLength = 6;
			m_EvmqResultSelection.Value = m_EvmqResultSelection.DefaultValue;
			m_EvmqResultSelection.SaveRecallType = volatileRecallType;
			m_EvmqResultSelectionArray = new BooleanParameterArray();
			m_EvmqResultSelectionArray.Key = "EvmqResultSelectionArray";
			m_EvmqResultSelectionArray.SaveRecallType = persistRecallType;
			m_EvmqResultSelectionArray.Size = 6;
			// Writes true directly instead of reading evmqResultSelectionElementType, so the array
			// and the list default agree only while that array stays all true.
			for(int i = 0; i < m_EvmqResultSelectionArray.Size; i++)
            {
                m_EvmqResultSelectionArray[i].Value = true;
            }
			// EVM calculation length from 66.667 µs to 2.666667 ms, starting at 1.333334 ms, with
			// the same 100 µs and 1 µs steps as the Rho window.
			m_EvmqCalcLength = new TimeParameter();
			m_EvmqCalcLength.DefaultValue = 0.001333334;
			m_EvmqCalcLength.DisplayName = "QPSK EVM Calc Length";
			m_EvmqCalcLength.Key = "QPSK EVM Calc Length";
			m_EvmqCalcLength.MinValue = 6.6667E-05;
			m_EvmqCalcLength.MaxValue = 0.002666667;
			m_EvmqCalcLength.RpgProvider = new ConstantStepProvider(0.000001);
			m_EvmqCalcLength.SaveRecallType = volatileRecallType;
			m_EvmqCalcLength.StepProvider = new ConstantStepProvider(0.0001);
			m_EvmqCalcOffset = new TimeParameter();
			m_EvmqCalcOffset.DefaultValue = 0;
			m_EvmqCalcOffset.DisplayName = "QPSK EVM Calc Offset";
			m_EvmqCalcOffset.Key = "QPSK EVM Calc Offset";
			m_EvmqCalcOffset.MinValue = 0;
			m_EvmqCalcOffset.MaxValue = 0.022155533;
			m_EvmqCalcOffset.RpgProvider = new ConstantStepProvider(0.000001);
			m_EvmqCalcOffset.SaveRecallType = volatileRecallType;
			m_EvmqCalcOffset.StepProvider = new ConstantStepProvider(0.0001);
			// Separate chip rate for QPSK EVM, with the same ±10 % limits around 3.84 MHz as
			// m_ChipRate, but with a volatile save/recall type.
			m_EvmqChipRate = new FrequencyParameter();
			m_EvmqChipRate.Key = "Chip Rate (QPSK EVM)";
			m_EvmqChipRate.DisplayName = "Chip Rate (QPSK EVM)";
			m_EvmqChipRate.DefaultValue = 3840000;
			m_EvmqChipRate.MinValue = 3456000;
			m_EvmqChipRate.MaxValue = 4224000;
			m_EvmqChipRate.Accuracy = AccuracyFactory.Fixed(0);
			m_EvmqChipRate.SaveRecallType = volatileRecallType;
			m_EvmqChipRate.StepProvider = new ConstantStepProvider(1000);
			m_EvmqChipRate.RpgProvider = new ConstantStepProvider(1000);
			// ACP enable flag, starting on. Its twelve-element array below is also filled with
			// true, unlike the Rho and EVM arrays.
			m_AcprEnable = new BooleanParameter();
			m_AcprEnable.Key = "ACP Measurement State";
			m_AcprEnable.DisplayName = "ACP Measurement State";
			m_AcprEnable.DefaultValue = true;
			m_AcprEnable.SaveRecallType = volatileRecallType;
			m_AcprEnableArray = new BooleanParameterArray();
			m_AcprEnableArray.Key = "AcpEnableArray";
			m_AcprEnableArray.SaveRecallType = persistRecallType;
			m_AcprEnableArray.Size = 12;
			for(int i = 0; i < m_AcprEnableArray.Size; i++)
            {
                m_AcprEnableArray[i].Value = true;
            }
			// Nine ACP result flags, the first five on. They seed both the list default and
			// AcpResultSelectionArray.
			bool[] acpResultSelectionElementType = new bool[] {true, true, true, true, true, false, false, false, false};
			m_AcpResultSelection = new ListParameter();
			m_AcpResultSelection.Key = "ACP Result Selection";
			m_AcpResultSelection.DisplayName = "ACP Result Selection";
			m_AcpResultSelection.ElementType = new BooleanParameter();
			m_AcpResultSelection.DefaultValue = new ListValue(acpResultSelectionElementType);
			m_AcpResultSelection.MaxLength = 9;
			m_AcpResultSelection.Value = m_AcpResultSelection.DefaultValue;
			m_AcpResultSelection.SaveRecallType = volatileRecallType;
			m_AcpResultSelectionArray = new BooleanParameterArray();
			m_AcpResultSelectionArray.Key = "AcpResultSelectionArray";
			m_AcpResultSelectionArray.SaveRecallType = persistRecallType;
			m_AcpResultSelectionArray.Size = 9;
			// Copies acpResultSelectionElementType element by element, so Size 9 must not exceed
			// that array's length.
			for(int i = 0; i < m_AcpResultSelectionArray.Size; i++)
            {
                m_AcpResultSelectionArray[i].Value = acpResultSelectionElementType[i];
            }
			// ACP calculation length from 22.756 µs to 8.738134 ms. Its default of 91.023 µs
			// equals the minimum of m_StepCaptureInterval.
			m_AcpCalcLength = new TimeParameter();
			m_AcpCalcLength.DefaultValue = 9.1023E-05;
			m_AcpCalcLength.DisplayName = "ACP Calc Length";
			m_AcpCalcLength.Key = "ACP Calc Length";
			m_AcpCalcLength.MinValue = 2.2756E-05;
			m_AcpCalcLength.MaxValue = 0.008738134;
			m_AcpCalcLength.RpgProvider = new ConstantStepProvider(0.000001);
			m_AcpCalcLength.SaveRecallType = volatileRecallType;
			m_AcpCalcLength.StepProvider = new ConstantStepProvider(0.0001);
			m_AcpCalcOffset = new TimeParameter();
			m_AcpCalcOffset.DefaultValue = 0;
			m_AcpCalcOffset.DisplayName = "ACP Calc Offset";
			m_AcpCalcOffset.Key = "ACP Calc Offset";
			m_AcpCalcOffset.MinValue = 0;
			m_AcpCalcOffset.MaxValue = 0.022199444;
			m_AcpCalcOffset.RpgProvider = new ConstantStepProvider(0.000001);
			m_AcpCalcOffset.SaveRecallType = volatileRecallType;
			m_AcpCalcOffset.StepProvider = new ConstantStepProvider(0.0001);
			// Hidden ACP method choice, defaulting to IbwSpeed.
			m_acpMeasMethod = new EnumParameter<BriroDor.Measurements.CombinedWcdma.AcpMeasMethod>(true);
			m_acpMeasMethod.CustomerVisible = false;
			m_acpMeasMethod.DefaultValue = BriroDor.Measurements.CombinedWcdma.AcpMeasMethod.IbwSpeed;
			m_acpMeasMethod.Key = "AcpMeasMethod";
			m_acpMeasMethod.Value = m_acpMeasMethod.DefaultValue;
			m_acpMeasMethod.SaveRecallType = volatileRecallType;
			// FFT length from 256 (2^8) to 131072 (2^17), default 4096. The arrow-key and knob
			// providers are two separate FftLengthStepProvider instances.
			m_fftLength = new IntParameter();
			m_fftLength.DefaultValue = 4096;
			m_fftLength.DisplayName = "FFT Length";
			m_fftLength.Key = "FFT Length";
			m_fftLength.MaxValue = 131072;
			m_fftLength.MinValue = 256;
			m_fftLength.RpgProvider = new FftLengthStepProvider();
			m_fftLength.StepProvider = new FftLengthStepProvider();
			m_fftLength.Value = m_fftLength.DefaultValue;
			m_fftLength.SaveRecallType = volatileRecallType;
			// Hidden span with a fixed 13.84 MHz floor and the platform's SpanMax as ceiling.
			// SpanMax must be boxed as a double for the cast to succeed.
			m_span = new FrequencyParameter();
			m_span.CustomerVisible = false;
			m_span.DefaultValue = 24684800;
			m_span.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.Span;
			m_span.Key = "Span";
			m_span.MaxValue = (double)platform["SpanMax"];
			m_span.MinValue = 13840000;
			// The knob moves the span by 10 kHz and the arrow keys by 1 MHz.
			m_span.RpgProvider = new ConstantStepProvider(10000);
			m_span.StepProvider = new ConstantStepProvider(1000000);
			m_span.Value = m_span.DefaultValue;
			m_span.SaveRecallType = volatileRecallType;
        }

		/// <summary>
		/// Attaches a command string to the parameters that are exposed remotely. It relies on
		/// CreateDataObjects having already filled every field it passes. Square-bracketed segments
		/// follow the SCPI notation for optional keywords.
		/// </summary>
		private void CreateScpiNodes(Hashtable platform, string scpiName)
        {
            // Every measurement-specific path starts here. For example, a scpiName of "XYZ" makes
            // the Rho enable command "[:SENSe]:XYZ:RHO[:ENABle]".
            string senseCommandNodeString = "[:SENSe]:" + scpiName;

            // The hidden acquisition method gets a command only when the platform entry
            // "HWAccListIQConfigEnabled" reads true through SafeGet.
            if(Types.ExtensionMethods.SafeGet<bool>(platform, "HWAccListIQConfigEnabled"))
            {
                SetScpiCommand(m_acquisitionMethod, senseCommandNodeString + ":METHod");
            }
			// Center frequency and its step use fixed FREQuency paths that do not include
			// scpiName.
			SetScpiCommand(m_CenterFreq, "[:SENSe]:FREQuency:CENTer");
			SetScpiCommand(m_CenterFreqStep, "[:SENSe]:FREQuency:CENTer:STEP[:INCRement]");
			SetScpiCommand(m_CenterFreqStepState, "[:SENSe]:FREQuency:CENTer:STEP:AUTO");
			SetScpiCommand(m_rrcFilter, senseCommandNodeString + ":FILTer[:RRC][:STATe]");
			SetScpiCommand(m_Alpha, senseCommandNodeString + ":FILTer[:RRC]:ALPHa");
			SetScpiCommand(m_IfGain, senseCommandNodeString + ":IF:GAIN[:STATe]");
			SetScpiCommand(m_IfGainAuto, senseCommandNodeString + ":IF:GAIN:AUTO[:STATe]");
			SetScpiCommand(m_StepCaptureInterval, senseCommandNodeString + ":CAPTure[:TIME]");
			SetScpiCommand(m_gateSource, senseCommandNodeString + ":GATE:SOURce");
			SetScpiCommand(m_gateRecovery, senseCommandNodeString + ":GATE:RTIMe");
			SetScpiCommand(m_hoppingFreqList, senseCommandNodeString + ":LIST:FREQuency");
			SetScpiCommand(m_hoppingStateList, senseCommandNodeString + ":LIST:STATe");

			// Both preamp commands are attached only when IoUtils reports an internal preamp, and
			// they take their paths from the shared ScpiStrings constants.
			if(BriroDor.Utils.IoUtils.InternalPreampAvailable) {
				SetScpiCommand(m_InternalPreamp, ScpiStrings.SensPowRfGainStat);
				SetScpiCommand(m_InternalPreampBand, ScpiStrings.SensPowRfGainBand);
			}

			// Rho subtree. Besides the Rho window and result settings, it also carries all the
			// sync, scramble, slot, PICH, MICH and estimator settings, both BTS and MS.
			string pathBtsRho = senseCommandNodeString + ":RHO";
			SetScpiCommand(m_RhoEnable, pathBtsRho + "[:ENABle]");
			SetScpiCommand(m_RhoResultSelection, pathBtsRho + ":RESult");
			SetScpiCommand(m_RhoCalcLength, pathBtsRho + ":SWEep:LENGth");
			SetScpiCommand(m_RhoCalcOffset, pathBtsRho + ":SWEep:OFFSet");
			SetScpiCommand(m_SyncTypeBts, pathBtsRho + ":SYNC[:BTS]");
			SetScpiCommand(m_SyncSymbolRateBts, pathBtsRho + ":SYNC:SYMBol:SRATe");
			SetScpiCommand(m_SyncCodeNumberBts, pathBtsRho + ":SYNC:SYMBol:SPRead");
			SetScpiCommand(m_SyncTypeMs, pathBtsRho + ":SYNC:MS");
			SetScpiCommand(m_PrimaryScrambleCode, pathBtsRho + ":SYNC:SCRamble[:BTS]");
			SetScpiCommand(m_SlotFormat, pathBtsRho + ":SFORmat:MS");
			SetScpiCommand(m_PreambleSignature, pathBtsRho + ":PRACh:SIGNature");
			SetScpiCommand(m_PreambleSignatureAuto, pathBtsRho + ":PRACh:SIGNature:AUTO");
			SetScpiCommand(m_ScrambleCodeOffset, pathBtsRho + ":SYNC:SCRamble[:BTS]:OFFSet");
			SetScpiCommand(m_ScrambleCodeMs, pathBtsRho + ":SYNC:SCRamble:MS");
			SetScpiCommand(m_ScrambleCodeType, pathBtsRho + ":SYNC:SCRamble[:BTS]:TYPE");
			SetScpiCommand(m_TransientPeriodExclude, pathBtsRho + ":SWEep:TIME:TRANsient");
			SetScpiCommand(m_SpectrumInversion, pathBtsRho + ":SPECtrum");
			SetScpiCommand(m_ChipRate, pathBtsRho + ":CRATe");
			SetScpiCommand(m_PichCodeNumber, pathBtsRho + ":PICH:SPRead");
			SetScpiCommand(m_TimingEstimation, pathBtsRho + ":MCEStimator:TIMing");
			SetScpiCommand(m_MultiChannelEstimator, pathBtsRho + ":MCEStimator");
			SetScpiCommand(m_FrequencyErrorTolerance, pathBtsRho + ":FERRor:TRANge");
			SetScpiCommand(m_SyncStartSlot, pathBtsRho + ":SSLot:NUMBer");
			SetScpiCommand(m_SyncStartSlotState, pathBtsRho + ":SSLot[:STATe]");
			SetScpiCommand(m_MichCodeNumber, pathBtsRho + ":MICH:SPRead");
			SetScpiCommand(m_MichCodeNumberState, pathBtsRho + ":MICH:STATe");
			// QPSK EVM subtree under the same measurement node, holding the enable flag, result
			// list, window and its own chip rate.
			string pathBtsEvmq = senseCommandNodeString + ":EVMQpsk";
			SetScpiCommand(m_EvmqEnable, pathBtsEvmq + "[:ENABle]");
			SetScpiCommand(m_EvmqResultSelection, pathBtsEvmq + ":RESult");
			SetScpiCommand(m_EvmqCalcLength, pathBtsEvmq + ":SWEep:LENGth");
			SetScpiCommand(m_EvmqCalcOffset, pathBtsEvmq + ":SWEep:OFFSet");
			SetScpiCommand(m_EvmqChipRate, pathBtsEvmq + ":CRATe");
			// ACP subtree, holding the enable flag, result list, window, the hidden method and
			// span, and the FFT length.
			string pathBtsAcpr = senseCommandNodeString + ":ACPower";
			SetScpiCommand(m_AcprEnable, pathBtsAcpr + "[:ENABle]");
			SetScpiCommand(m_AcpResultSelection, pathBtsAcpr + ":RESult");
			SetScpiCommand(m_AcpCalcLength, pathBtsAcpr + ":SWEep:LENGth");
			SetScpiCommand(m_AcpCalcOffset, pathBtsAcpr + ":SWEep:OFFSet");
			SetScpiCommand(m_acpMeasMethod, pathBtsAcpr + ":METHod");
			SetScpiCommand(m_fftLength, pathBtsAcpr + ":FFT:LENGth");
			SetScpiCommand(m_span, pathBtsAcpr + ":FREQuency:SPAN");
        }
	}
}
#endregion
#pragma warning restore
