/*
 * Creates the full set of sense parameters for one measurement and registers each one under a SCPI
 * command path. The constructor allocates every parameter object, builds the center-frequency set
 * parameter from the platform table and wraps the downlink symbol-rate table in a sequence
 * provider. It then calls Initialize, which sets each parameter's key, range, default, formatting
 * and step behavior, and calls CreateScpiTable as its final step. The platform Hashtable is shared
 * state that supplies the RF and baseband IQ frequency limits and defaults. Some SCPI
 * registrations depend on hardware availability flags read while the table is built.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Measurements.WcdmaEnums;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.WcdmaRho
{
    #region SenseParam Factory
    /// <summary>
    /// The attribute applies to the SenseParamFactory class declared below; the XML doc comment
    /// between them does not separate it from the class.
    /// </summary>
    [DesignerCategory("")] // MS DesignerCategory attribute: tells the Parameter Editor not to display this item

    /// <summary>
    /// Class for SenseParamFactory
    /// </summary>
    public class SenseParamFactory : StateFactoryBase
    {
        #region Constructor
        /// <summary>
        /// The order matters: fields are stored first, then every parameter object is allocated,
        /// and only then does Initialize configure them, because Initialize and CreateScpiTable
        /// read every field and would throw on any that were still null.
        /// </summary>
        public SenseParamFactory(Hashtable platform, string scpiName):base("SenseParamFactory")
        {
            // This is stored before Initialize runs because CreateScpiTable, reached through
            // Initialize, prefixes every measurement-specific command path with it.
            m_ScpiName = scpiName;
            // This must be set before the center-frequency parameter is created and before
            // Initialize, since both read frequency limits and defaults from this table.
            m_Platform = platform;
            // Each parameter created here is bare, with no key, range or default, until Initialize
            // fills those in.
            m_FrameCaptureInterval = new DoubleParameter();
            m_MeasInterval = new IntParameter();
            m_SyncTypeBts = new EnumParameter<DemodSyncTypeBs>();
            m_SyncSymbolRateBts = new IntParameter();
            m_SyncCodeNumberBts = new IntParameter();
            m_SyncTypeMs = new EnumParameter<DemodSyncTypeMs>();
            m_PrimaryScrambleCode = new IntParameter();
            m_PrimaryScrambleCodeAuto = new BooleanParameter();
            m_SlotFormat = new EnumParameter<SlotFormatType>();
            m_PreambleSignature = new IntParameter();
            m_PreambleSignatureAuto = new BooleanParameter();
            m_ScrambleCodeOffset = new IntParameter();
            m_ScrambleCodeMs = new IntParameter();
            m_scrambleCodeHex = new StringParameter();
            m_ScrambleCodeType = new EnumParameter<AlternativeScrambleCodeType>();
            m_TransientPeriodExclude = new EnumParameter<TransientType>();
            m_SpectrumInversion = new EnumParameter<SpectrumType>();
            m_rrcFilter = new BooleanParameter();
            m_Alpha = new DoubleParameter();
            m_ChipRate = new FrequencyParameter();
            m_IfGain = new BooleanParameter();
            m_IfGainAuto = new BooleanParameter();
            m_IfGainLowHigh = new EnumParameter<LowHighAuto>();
            m_PichCodeNumber = new IntParameter();
            m_TimingEstimation = new EnumParameter<TimingEstimationType>();
            m_MultiChannelEstimator = new BooleanParameter();
            m_FrequencyErrorTolerance = new EnumParameter<FrequencyToleranceRangeType>();
            m_SyncStartSlot = new IntParameter();
            m_SyncStartSlotState = new BooleanParameter();
            m_syncConfig = new EnumParameter<SyncConfigType>();
            m_fineTimingFlag = new BooleanParameter();
            m_MichCodeNumber = new IntParameter();
            m_MichCodeNumberState = new BooleanParameter();
            m_SccpchSyncCodeNumber = new IntParameter();
            m_SccpchSyncSymbolRate = new IntParameter();
            m_EvmMinByIQImbalance = new BooleanParameter();
            m_IQImbalanceFreqComp = new BooleanParameter();
            m_CaptureBufferOffset = new IntParameter();
            _mEqualizerMode = new EnumParameter<MEqualizerModeType>();
            m_sampleRate = new DoubleParameter();
            m_isHomeBsEquiped = new BooleanParameter();

            /* for "Center Frequency Parameter"*/

            m_CenterFreq = InputFreqSetParameter.CreateInputFreqSetParameter(
                "[:SENSe]:FREQuency",
                ":CENTer",
                m_Platform,
                scpiName + ":CENTer");
            m_CenterFreqStep = new FrequencyParameter();
            m_CenterFreqStepState = new BooleanParameter();
            m_InternalPreamp = new BooleanParameter();
            // The member list of this enum parameter starts without Low and Full; Initialize adds
            // both by hand, each with its own display text and SCPI token.
            m_InternalPreampBand = new EnumParameter<PreampBand>(false, null);
            // This provider must exist before Initialize runs, because Initialize installs the
            // same instance as the step, knob and entry quantizer of both the BTS sync symbol rate
            // and the S-CCPCH sync symbol rate.
            m_stepProviderSymbolRateDownlink = new ExplicitSequenceProvider(new ExplicitSequence(symbolRateTableDownlink));
            // Initialize is called last, so every parameter object above already exists when it
            // sets properties on them.
            Initialize();

        }

        /// <summary>
        /// The Initialize method reads the keys FreqMax, FreqMin, CFDefault, BbiqFreqMax,
        /// BbiqFreqMin and BbiqCFDefault from this table and casts each entry to double.
        /// </summary>
        private Hashtable m_Platform;
        #endregion Constructor
        /// <summary>
        /// Member that stores the default/current Symbol Rate list of Downlink
        /// </summary>
        public static readonly double[] symbolRateTableDownlink = new[] { 7500.0, 15000.0, 30000.0, 60000.0, 120000.0, 240000.0, 480000.0, 960000.0 };

        /// <summary>
        /// Member that stores the default/current Symbol Rate list of Uplink
        /// </summary>
        public static readonly double[] symbolRateTableUplink = new[] { 15000.0, 30000.0, 60000.0, 120000.0, 240000.0, 480000.0, 960000.0, 1920000.0 };

        /// <summary>
        ///  Member that stores the current Symbol Rate list of Downlink using ExplicitSequence
        /// </summary>
        private ExplicitSequenceProvider m_stepProviderSymbolRateDownlink;

        #region Initialize
        /// <summary>
        /// For each parameter, the key, limits and default are set before Value is assigned. At the
        /// end, CreateScpiTable is called so that SCPI commands are bound only to fully configured
        /// parameters.
        /// </summary>
        private void Initialize()
        {
            //1) Parameter creation and intialization

            m_FrameCaptureInterval.Key = "Frame Capture Interval";
            // The allowed range is 0.067 to 1.0 with a default of 1.0. Stepping and typed entry go
            // through dedicated sequence and quantizer providers rather than a constant step.
            m_FrameCaptureInterval.MaxValue = 1.0;
            m_FrameCaptureInterval.MinValue = 0.067;
            m_FrameCaptureInterval.DefaultValue = 1.0;
            m_FrameCaptureInterval.Value = 1.0;
            m_FrameCaptureInterval.StepProvider = new FrameCaptureIntervalSequenceProvider();
            m_FrameCaptureInterval.EntryQuantizer = new FrameCaptureIntervalQuantizer();
            m_MeasInterval.Key = "MeasInterval";
            // The minimum is computed with integer division, 38400 / 15 = 2560, and both the
            // default and the starting value sit at the 38400 maximum.
            m_MeasInterval.MaxValue = 38400;
            m_MeasInterval.MinValue = 38400/15;
            m_MeasInterval.DefaultValue = 38400;
            m_MeasInterval.Value = 38400;
            m_SyncTypeBts.Key = "Sync Type for BTS";
            m_SyncTypeBts.DefaultValue = DemodSyncTypeBs.CPICH;
            m_SyncTypeBts.Value = DemodSyncTypeBs.CPICH;
            m_SyncSymbolRateBts.Key = "Synchronization Symbol Rate";
            // The range of 7500 to 960000 matches the first and last entries of the downlink
            // symbol-rate table, and the default is its lowest entry.
            m_SyncSymbolRateBts.MaxValue = 960000;
            m_SyncSymbolRateBts.MinValue = 7500;
            m_SyncSymbolRateBts.DefaultValue = 7500;
            m_SyncSymbolRateBts.Value = m_SyncSymbolRateBts.DefaultValue;
            m_SyncSymbolRateBts.FormatString = "{0:A4}";
            m_SyncSymbolRateBts.FormattedValueSuffix = "sps";
            // Step, knob and typed entry all share the downlink sequence provider, so adjustments
            // move through the table entries rather than by a fixed increment.
            m_SyncSymbolRateBts.StepProvider = m_stepProviderSymbolRateDownlink;
            m_SyncSymbolRateBts.RpgProvider = m_stepProviderSymbolRateDownlink;
            m_SyncSymbolRateBts.EntryQuantizer = m_stepProviderSymbolRateDownlink;
            m_SyncCodeNumberBts.Key = "Synchronization Code Number";
            // Valid code numbers run from 0 to 511 and the default is 1; the integer format prints
            // the value with no decimal places.
            m_SyncCodeNumberBts.MaxValue = 511;
            m_SyncCodeNumberBts.MinValue = 0;
            m_SyncCodeNumberBts.DefaultValue = 1;
            m_SyncCodeNumberBts.Value = 1;
            m_SyncCodeNumberBts.FormatString = "{0:D}";
            // The m_IntStepProvider field is usable here because its field initializer runs before
            // the constructor body, and so before Initialize.
            m_SyncCodeNumberBts.StepProvider = m_IntStepProvider;
            m_SyncCodeNumberBts.RpgProvider = m_IntStepProvider;
            m_SyncTypeMs.Key = "Sync Type for MS";
            m_SyncTypeMs.DefaultValue = DemodSyncTypeMs.DPCCH;
            m_SyncTypeMs.Value = DemodSyncTypeMs.DPCCH;
            m_fineTimingFlag.Key = "fineTimingFlag";
            m_fineTimingFlag.DefaultValue = false;
            m_fineTimingFlag.Value = false;
            // This flag and several others below join the ILC_MeasurementSetup save/recall group.
            // Most of the remaining parameters keep whatever group the parameter type assigns by
            // default.
            m_fineTimingFlag.SaveRecallType = SaveRecallGroup.ILC_MeasurementSetup;
            m_syncConfig.Key = "syncConfig";
            m_syncConfig.DefaultValue = SyncConfigType.HIGH_SENSE1;
            m_syncConfig.Value = m_syncConfig.DefaultValue;
            // Unlike the measurement-setup flags, this setting is saved and recalled with the
            // application state group. Its SCPI path sits under DIAGnostic rather than under the
            // measurement name.
            m_syncConfig.SaveRecallType = SaveRecallGroup.ApplicationState;
            m_PrimaryScrambleCode.Key = "Primary Scramble Code";
            m_PrimaryScrambleCode.MaxValue = 511;
            m_PrimaryScrambleCode.MinValue = 0;
            m_PrimaryScrambleCode.DefaultValue = 0;
            m_PrimaryScrambleCode.Value = 0;
            m_PrimaryScrambleCode.FormatString = "{0:D}";
            m_PrimaryScrambleCodeAuto.Key = "Primary Scramble Code Auto";
            m_PrimaryScrambleCodeAuto.DefaultValue = false;
            m_PrimaryScrambleCodeAuto.Value = false;
            m_SlotFormat.Key = "Slot Format";
            m_SlotFormat.DefaultValue = SlotFormatType.SLOT_FORMAT0;
            m_SlotFormat.Value = SlotFormatType.SLOT_FORMAT0;
            m_PreambleSignature.Key = "Preamble Signature";
            // Signatures run from 0 to 15, and auto mode starts enabled (see the Auto parameter
            // below) with the manual value defaulting to 0.
            m_PreambleSignature.MaxValue = 15;
            m_PreambleSignature.MinValue = 0;
            m_PreambleSignature.DefaultValue = 0;
            m_PreambleSignature.Value = 0;
            m_PreambleSignature.FormatString = "{0:D}";
            m_PreambleSignatureAuto.Key = "Preamble Signature Auto";
            m_PreambleSignatureAuto.DefaultValue = true;
            m_PreambleSignatureAuto.Value = true;
            m_ScrambleCodeOffset.Key = "Scramble Code Offset";
            m_ScrambleCodeOffset.MaxValue = 15;
            m_ScrambleCodeOffset.MinValue = 0;
            m_ScrambleCodeOffset.DefaultValue = 0;
            m_ScrambleCodeOffset.Value = 0;
            m_ScrambleCodeOffset.FormatString = "{0:D}";
            m_ScrambleCodeOffset.StepProvider = m_IntStepProvider;
            m_ScrambleCodeOffset.RpgProvider = m_IntStepProvider;
            m_ScrambleCodeMs.Key = "Scramble Code";
            // The maximum is the largest 24-bit value: (1 << 24) - 1 = 16777215.
            m_ScrambleCodeMs.MaxValue = ((0x1 << 24) - 1);
            m_ScrambleCodeMs.MinValue = 0;
            m_ScrambleCodeMs.DefaultValue = 0;
            m_ScrambleCodeMs.Value = 0;
            m_ScrambleCodeMs.FormatString = "{0:D}";
            m_ScrambleCodeMs.StepProvider = m_IntStepProvider;
            m_ScrambleCodeMs.RpgProvider = m_IntStepProvider;
            m_scrambleCodeHex.Key = "Scramble Code Hex";
            // Only the key and the default string are set here. This parameter gets no SCPI
            // command in CreateScpiTable.
            m_scrambleCodeHex.DefaultValue = "0";
            m_ScrambleCodeType.Key = "Scramble Code Type";
            m_ScrambleCodeType.DefaultValue = AlternativeScrambleCodeType.STANDARD;
            m_ScrambleCodeType.Value = AlternativeScrambleCodeType.STANDARD;
            m_TransientPeriodExclude.Key = "Transient Period Exclude";
            m_TransientPeriodExclude.DefaultValue = TransientType.Include;
            m_TransientPeriodExclude.Value = TransientType.Include;
            m_SpectrumInversion.Key = "Spectrum Inversion";
            m_SpectrumInversion.DefaultValue = SpectrumType.NORMAL;
            m_SpectrumInversion.Value = SpectrumType.NORMAL;
            m_rrcFilter.Key = "RRC Filter";
            m_rrcFilter.DefaultValue = true;
            m_rrcFilter.Value = true;
            m_rrcFilter.SaveRecallType = SaveRecallGroup.ILC_MeasurementSetup;
            m_Alpha.Key = "Alpha";
            // Alpha ranges over 0.01 to 0.5 with a default of 0.22. Fixed two-decimal accuracy,
            // the F2 format and a 0.01 step all agree, so stepping from 0.22 gives 0.23 or 0.21.
            m_Alpha.MaxValue = 0.5;
            m_Alpha.MinValue = 0.01;
            m_Alpha.DefaultValue = 0.22;
            m_Alpha.Value = 0.22;
            m_Alpha.FormatString = "{0:F2}";
            m_Alpha.Accuracy = AccuracyFactory.Fixed(2);
            m_Alpha.StepProvider = new ConstantStepProvider(0.01);
            m_Alpha.RpgProvider = new ConstantStepProvider(0.01);
            m_ChipRate.Key = "Chip Rate";
            // The range is computed in hertz: 3456 × 1000 = 3456000 Hz minimum, 4224 × 1000 =
            // 4224000 Hz maximum and 3840000 Hz default. Steps are 1000 Hz, so one step up from
            // the default is 3841000 Hz.
            m_ChipRate.MaxValue = 4224 * 1.0E3;
            m_ChipRate.MinValue = 3456 * 1.0E3;
            m_ChipRate.DefaultValue = 3840 * 1.0E3;
            m_ChipRate.Value = 3840 * 1.0E3;
            m_ChipRate.FormatString = "{0:A5}Hz";
            m_ChipRate.Accuracy = AccuracyFactory.Fixed(0);
            m_ChipRate.StepProvider = new ConstantStepProvider(1000.0);
            m_ChipRate.RpgProvider = new ConstantStepProvider(1000.0);
            m_IfGain.Key = "IFGain";
            m_IfGain.DefaultValue = false;
            m_IfGain.Value = false;
            m_IfGainAuto.Key = "IFGainAuto";
            m_IfGainAuto.DefaultValue = false;
            m_IfGainAuto.Value = false;
            m_IfGainLowHigh.Key = "IfGainLowHigh";
            m_IfGainLowHigh.DefaultValue = LowHighAuto.High;
            m_IfGainLowHigh.Value = LowHighAuto.High;
            m_PichCodeNumber.Key = "PICH Code Number";
            // PICH code numbers run from 0 to 255 and start at 16.
            m_PichCodeNumber.MaxValue = 255;
            m_PichCodeNumber.MinValue = 0;
            m_PichCodeNumber.DefaultValue = 16;
            m_PichCodeNumber.Value = 16;
            m_PichCodeNumber.FormatString = "{0:D}";
            m_PichCodeNumber.StepProvider = m_IntStepProvider;
            m_PichCodeNumber.RpgProvider = m_IntStepProvider;
            m_TimingEstimation.Key = "Timing Estimation";
            m_TimingEstimation.DefaultValue = TimingEstimationType.GLOBAL;
            m_TimingEstimation.Value = TimingEstimationType.GLOBAL;
            m_MultiChannelEstimator.Key = "Multi Channel Estimator";
            m_MultiChannelEstimator.DefaultValue = false;
            m_MultiChannelEstimator.Value = false;
            m_FrequencyErrorTolerance.Key = "Frequency Error Tolerance Range";
            m_FrequencyErrorTolerance.DefaultValue = FrequencyToleranceRangeType.NORMAL;
            m_FrequencyErrorTolerance.Value = FrequencyToleranceRangeType.NORMAL;
            m_SyncStartSlot.Key = "Sync Start Slot";
            // The start slot ranges over 0 to 14, which is 15 values. A separate Boolean state
            // parameter, defaulting to false, sits alongside it.
            m_SyncStartSlot.MaxValue = 14;
            m_SyncStartSlot.MinValue = 0;
            m_SyncStartSlot.DefaultValue = 0;
            m_SyncStartSlot.Value = 0;
            m_SyncStartSlot.FormatString = "{0:D}";
            m_SyncStartSlot.RpgProvider = m_IntStepProvider;
            m_SyncStartSlot.StepProvider = m_IntStepProvider;
            m_SyncStartSlotState.Key = "Sync Start Slot State";
            m_SyncStartSlotState.DefaultValue = false;
            m_SyncStartSlotState.Value = false;
            m_MichCodeNumber.Key = "MICH Code Number";
            m_MichCodeNumber.MaxValue = 255;
            // Unlike the other code numbers, the lower bound here is 2, and the default equals
            // that lower bound.
            m_MichCodeNumber.MinValue = 2;
            m_MichCodeNumber.DefaultValue = 2;
            m_MichCodeNumber.Value = 2;
            m_MichCodeNumber.FormatString = "{0:D}";
            m_MichCodeNumber.StepProvider = m_IntStepProvider;
            m_MichCodeNumber.RpgProvider = m_IntStepProvider;
            m_MichCodeNumberState.Key = "MICH Code Number State";
            m_MichCodeNumberState.DefaultValue = false;
            m_MichCodeNumberState.Value = false;
            m_SccpchSyncSymbolRate.Key = "S-CCPCH Sync Symbol Rate";
            m_SccpchSyncSymbolRate.MaxValue = 960000;
            // The minimum of 15000 excludes 7500, the first entry of the shared downlink table, so
            // the lowest value reachable here is the table's second entry.
            m_SccpchSyncSymbolRate.MinValue = 15000;
            m_SccpchSyncSymbolRate.DefaultValue = 15000;
            m_SccpchSyncSymbolRate.Value = m_SccpchSyncSymbolRate.DefaultValue;
            m_SccpchSyncSymbolRate.FormatString = "{0:A4}";
            m_SccpchSyncSymbolRate.FormattedValueSuffix = "sps";
            m_SccpchSyncSymbolRate.StepProvider = m_stepProviderSymbolRateDownlink;
            m_SccpchSyncSymbolRate.RpgProvider = m_stepProviderSymbolRateDownlink;
            m_SccpchSyncSymbolRate.EntryQuantizer = m_stepProviderSymbolRateDownlink;
            m_SccpchSyncCodeNumber.Key = "S-CCPCH Sync Code Number";
            m_SccpchSyncCodeNumber.MaxValue = 255;
            m_SccpchSyncCodeNumber.MinValue = 0;
            m_SccpchSyncCodeNumber.DefaultValue = 3;
            m_SccpchSyncCodeNumber.Value = 3;
            m_SccpchSyncCodeNumber.FormatString = "{0:D}";
            m_SccpchSyncCodeNumber.StepProvider = m_IntStepProvider;
            m_SccpchSyncCodeNumber.RpgProvider = m_IntStepProvider;
            m_EvmMinByIQImbalance.Key = "EVM Min by IQ Imbalance";
            m_EvmMinByIQImbalance.DefaultValue = false;
            m_EvmMinByIQImbalance.Value = m_EvmMinByIQImbalance.DefaultValue;
            m_EvmMinByIQImbalance.SaveRecallType = SaveRecallGroup.ILC_MeasurementSetup;
            m_IQImbalanceFreqComp.Key = "IQ Imbalance Freq Comp";
            m_IQImbalanceFreqComp.DefaultValue = false;
            m_IQImbalanceFreqComp.Value = m_IQImbalanceFreqComp.DefaultValue;
            m_IQImbalanceFreqComp.SaveRecallType = SaveRecallGroup.ILC_MeasurementSetup;
            m_CaptureBufferOffset.Key = "Capture Buffer Offset";
            // The offset ranges from 0 to 239, shown with a "slots" suffix and moved in steps of
            // 1.
            m_CaptureBufferOffset.MaxValue = 239;
            m_CaptureBufferOffset.MinValue = 0;
            m_CaptureBufferOffset.DefaultValue = 0;
            m_CaptureBufferOffset.Value = 0;
            m_CaptureBufferOffset.FormatString = "{0:D}";
            m_CaptureBufferOffset.FormattedValueSuffix = "slots";
            m_CaptureBufferOffset.StepProvider = m_IntStepProvider;
            m_CaptureBufferOffset.RpgProvider = m_IntStepProvider;
            m_CaptureBufferOffset.SaveRecallType = SaveRecallGroup.ILC_MeasurementSetup;
            _mEqualizerMode.Key = "MEqualizer Mode";
            _mEqualizerMode.DefaultValue = MEqualizerModeType.Normal;
            _mEqualizerMode.Value = _mEqualizerMode.DefaultValue;
            _mEqualizerMode.SaveRecallType = SaveRecallGroup.ILC_MeasurementSetup;
            m_sampleRate.Key = "Sample Rate";
            // This parameter accepts NaN as a value. Its default is 7500 × 1000 = 7500000.
            m_sampleRate.NanAllowed = true;
            m_sampleRate.DefaultValue = 7500 * 1E3;
            m_sampleRate.Value = m_sampleRate.DefaultValue;
            m_sampleRate.SaveRecallType = SaveRecallGroup.ApplicationState;
            m_isHomeBsEquiped.Key = "IsHomeBsEquiped";
            m_isHomeBsEquiped.DefaultValue = true;
            m_isHomeBsEquiped.Value = true;

            m_CenterFreq.Key = "Center Frequency";
            // Accuracy and display format both use 11 significant places. SaveRecallType None
            // keeps this parameter out of every save/recall group.
            m_CenterFreq.Accuracy = AccuracyFactory.Complex(11);
            m_CenterFreq.DisplayName = SoftpanelResources.CenterFreq;
            m_CenterFreq.FormatString = "{0:A11}Hz";
            m_CenterFreq.SaveRecallType = SaveRecallGroup.None;
            // setting limit separately since now there is one FreqSetParameter for both RF & BBIQ inputs
            IFrequencyParameter freqRF = m_CenterFreq.GetFreqParm(SignalInput.RF);
            {
                // The RF limits are pulled 5 inside the platform range on each side; for example,
                // FreqMin 100 and FreqMax 1000 give a range of 105 to 995. A missing key makes the
                // unboxing cast throw, as does a value boxed as a type other than double.
                freqRF.MaxValue = (double) m_Platform["FreqMax"] - 5;
                freqRF.MinValue = (double) m_Platform["FreqMin"] + 5;
                freqRF.DefaultValue = (double) m_Platform["CFDefault"];
                freqRF.Value = (double) m_Platform["CFDefault"];
            }
            // The baseband IQ input has its own frequency parameter within the same set parameter.
            // Its limits come from the Bbiq keys and are narrowed by 5 at each end in the same way
            // as the RF limits.
            IFrequencyParameter freqBBIQ = m_CenterFreq.GetFreqParm(SignalInput.Bbiq);

            {
                freqBBIQ.MaxValue = (double) m_Platform["BbiqFreqMax"] - 5;
                freqBBIQ.MinValue = (double) m_Platform["BbiqFreqMin"] + 5;
                freqBBIQ.DefaultValue = (double) m_Platform["BbiqCFDefault"];
                freqBBIQ.Value = (double) m_Platform["BbiqCFDefault"];
            }

            m_CenterFreqStep.Key = "Center Frequency Step";
            m_CenterFreqStep.FormatString = "{0:A11}Hz";
            m_CenterFreqStep.FormattedValue = "10.000 MHz";
            // The step may be anything from 0 to 1e10 and starts at 5e6.
            m_CenterFreqStep.MaxValue = 1e10;
            m_CenterFreqStep.MinValue = 0;
            m_CenterFreqStep.DefaultValue = 5e6;
            m_CenterFreqStep.Value = 5e6;
            m_CenterFreqStep.DisplayName = SoftpanelResources.CFStep;
            m_CenterFreqStep.Accuracy = AccuracyFactory.Complex(11);
            m_CenterFreqStepState.Key = "Center Frequency Step State";
            m_CenterFreqStepState.FormattedValue = "On";
            m_CenterFreqStepState.DefaultValue = true;
            m_CenterFreqStepState.Value = true;
            m_InternalPreamp.Key = "Internal Preamp";
            // The message shown when this parameter is disabled is taken from the common
            // resources.
            m_InternalPreamp.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.CommonErrFeatureNotAvailable);
            m_InternalPreamp.DefaultValue = false;
            m_InternalPreamp.Value = false;
            m_InternalPreampBand.Key = "Internal Preamp Band";
            // The two bands are added here in order, Low then Full, each with display text, a SCPI
            // token and a number; Low is the default.
            m_InternalPreampBand.Members.Add(new EnumMemberInfo(PreampBand.Low, "Low", "LOW", 1, true, true));
            m_InternalPreampBand.Members.Add(new EnumMemberInfo(PreampBand.Full, "Full", "FULL", 2, true, true));
            m_InternalPreampBand.DefaultValue = PreampBand.Low;
            m_InternalPreampBand.Value = m_InternalPreampBand.DefaultValue;

            // This call comes after every parameter is configured, so the SCPI bindings see final
            // keys and ranges.
            CreateScpiTable();
        }
        #endregion Initialize

        #region CreateScpiTable
        /// <summary>
        /// Each parameter is bound to a command string. Bracketed nodes such as [:SENSe] are
        /// optional in SCPI, so a command matches with or without them.
        /// </summary>
        private void CreateScpiTable()
        {
            // This prefix builds every measurement-specific path; for example, a scpiName of X
            // yields "[:SENSe]:X:CRATe" for the chip rate. The frequency-step, preamp and
            // DIAGnostic commands are registered without this prefix.
            string buildScpi = "[:SENSe]:" + m_ScpiName;

            // The measurement interval, scramble code hex, IF gain low/high, sample rate and home
            // BS flag never appear in this table, so none of them has a SCPI command.
            SetScpiCommand(m_FrameCaptureInterval, buildScpi + ":CAPTure:TIME[:FRAMe]");
            SetScpiCommand(m_SyncTypeBts, buildScpi + ":SYNC[:BTS]");
            SetScpiCommand(m_SyncSymbolRateBts, buildScpi + ":SYNC:SYMBol:SRATe");
            SetScpiCommand(m_SyncCodeNumberBts, buildScpi + ":SYNC:SYMBol:SPRead");
            SetScpiCommand(m_SyncTypeMs, buildScpi + ":SYNC:MS");
            SetScpiCommand(m_PrimaryScrambleCode, buildScpi + ":SYNC:SCRamble[:BTS]");
            SetScpiCommand(m_PrimaryScrambleCodeAuto, buildScpi + ":SYNC:SCRamble[:BTS]:AUTO");
            SetScpiCommand(m_SlotFormat, buildScpi + ":SFORmat:MS");
            SetScpiCommand(m_PreambleSignature, buildScpi + ":PRACh:SIGNature");
            SetScpiCommand(m_PreambleSignatureAuto, buildScpi + ":PRACh:SIGNature:AUTO");
            SetScpiCommand(m_ScrambleCodeOffset, buildScpi + ":SYNC:SCRamble[:BTS]:OFFSet");
            SetScpiCommand(m_ScrambleCodeMs, buildScpi + ":SYNC:SCRamble:MS");
            SetScpiCommand(m_ScrambleCodeType, buildScpi + ":SYNC:SCRamble[:BTS]:TYPE");
            SetScpiCommand(m_TransientPeriodExclude, buildScpi + ":SWEep:TIME:TRANsient");
            SetScpiCommand(m_SpectrumInversion, buildScpi + ":SPECtrum");
            SetScpiCommand(m_rrcFilter, buildScpi + ":FILTer[:RRC][:STATe]");
            SetScpiCommand(m_Alpha, buildScpi + ":FILTer[:RRC]:ALPHa");

            // Overlap Scpi for RIO
            SetScpiCommandAlias(m_Alpha, buildScpi + ":ALPHa");
            // The alpha parameter is reachable under two paths: its filter-based command above and
            // the shorter alias.
            SetScpiCommand(m_ChipRate, buildScpi + ":CRATe");

            // The IF gain commands are registered only when the hardware flag reports IF gain as
            // available. Otherwise the two IF gain parameters still exist but have no SCPI path.
            if(IoUtils.IFGainIsAvailable)
            {
                SetScpiCommand(m_IfGain, buildScpi + ":IF:GAIN[:STATe]");
                SetScpiCommand(m_IfGainAuto, buildScpi + ":IF:GAIN:AUTO[:STATe]");
            }

            SetScpiCommand(m_PichCodeNumber, buildScpi + ":PICH:SPRead");
            SetScpiCommand(m_TimingEstimation, buildScpi + ":MCEStimator:TIMing");
            SetScpiCommand(m_MultiChannelEstimator, buildScpi + ":MCEStimator");
            SetScpiCommand(m_FrequencyErrorTolerance, buildScpi + ":FERRor:TRANge");
            SetScpiCommand(m_fineTimingFlag, buildScpi + ":SYNC:CPICh:ESTimator");//[:SENSe]:<meastype>:SYNC:CPICh:ESTimator
            // The verbatim string holds an absolute path that does not use the measurement prefix.
            SetScpiCommand(m_syncConfig, @"DIAGnostic:RHO:SYNC:CONFig");
            SetScpiCommand(m_SyncStartSlot, buildScpi + ":SSLot:NUMBer");
            SetScpiCommand(m_SyncStartSlotState, buildScpi + ":SSLot[:STATe]");
            SetScpiCommand(m_MichCodeNumber, buildScpi + ":MICH:SPRead");
            SetScpiCommand(m_MichCodeNumberState, buildScpi + ":MICH:STATe");
            SetScpiCommand(m_SccpchSyncSymbolRate, buildScpi + ":SCCPch:SRATe");
            SetScpiCommand(m_SccpchSyncCodeNumber, buildScpi + ":SCCPch:SPRead");
            SetScpiCommand(m_EvmMinByIQImbalance, buildScpi + ":EVMMinimize:IQIMbalance");
            SetScpiCommand(m_IQImbalanceFreqComp, buildScpi + ":IQIMbalance:FCOMpen");
            SetScpiCommand(m_CaptureBufferOffset, buildScpi + ":CBUFfer:OFFSet");
            // This is the last measurement-prefixed registration; the center-frequency commands
            // that follow are created by the set parameter itself.
            SetScpiCommand(_mEqualizerMode, buildScpi + ":MEQ");

            // Create the SCPI for the Frequency Set Parameter
            m_CenterFreq.CreateScpi(_scpiExtender);

            // These step commands use fixed absolute paths under FREQuency:CENTer, independent of
            // m_ScpiName.
            SetScpiCommand(m_CenterFreqStep, "[:SENSe]:FREQuency:CENTer:STEP[:INCRement]");
            SetScpiCommand(m_CenterFreqStepState, "[:SENSe]:FREQuency:CENTer:STEP:AUTO");

            // The preamp state and band commands are registered only when an internal preamp is
            // available. Their paths come from shared SCPI string constants.
            if(IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_InternalPreamp, ScpiStrings.SensPowRfGainStat);
                SetScpiCommand(m_InternalPreampBand, ScpiStrings.SensPowRfGainBand);
            }
        }
        #endregion CreateScpiTable

        #region Members

        /// <summary>
        /// This single constant step of 1 is shared by every integer parameter that steps by one.
        /// Being readonly and initialized at declaration, it is ready before the constructor body
        /// runs.
        /// </summary>
        readonly private INumericStepProvider m_IntStepProvider = new ConstantStepProvider(1);
        #region Parameters
        /// <summary>
        /// Every field below is assigned in the constructor and given its settings in Initialize.
        /// Nearly all are then registered in CreateScpiTable.
        /// </summary>
        private DoubleParameter m_FrameCaptureInterval;
        private IntParameter m_MeasInterval;
        private EnumParameter<DemodSyncTypeBs> m_SyncTypeBts;
        private IntParameter m_SyncSymbolRateBts;
        private IntParameter m_SyncCodeNumberBts;
        private EnumParameter<DemodSyncTypeMs> m_SyncTypeMs;
        private IntParameter m_PrimaryScrambleCode;
        private BooleanParameter m_PrimaryScrambleCodeAuto;
        private EnumParameter<SlotFormatType> m_SlotFormat;
        private IntParameter m_PreambleSignature;
        private BooleanParameter m_PreambleSignatureAuto;
        private IntParameter m_ScrambleCodeOffset;
        private IntParameter m_ScrambleCodeMs;
        private StringParameter m_scrambleCodeHex;
        private EnumParameter<AlternativeScrambleCodeType> m_ScrambleCodeType;
        private EnumParameter<TransientType> m_TransientPeriodExclude;
        private EnumParameter<SpectrumType> m_SpectrumInversion;
        private DoubleParameter m_Alpha;
        private BooleanParameter m_rrcFilter;
        private FrequencyParameter m_ChipRate;
        private BooleanParameter m_IfGain;
        private BooleanParameter m_IfGainAuto;
        private EnumParameter<LowHighAuto> m_IfGainLowHigh;
        private IntParameter m_PichCodeNumber;
        private EnumParameter<TimingEstimationType> m_TimingEstimation;
        private BooleanParameter m_MultiChannelEstimator;
        private EnumParameter<FrequencyToleranceRangeType> m_FrequencyErrorTolerance;
        private IntParameter m_SyncStartSlot;
        private BooleanParameter m_SyncStartSlotState;
        private EnumParameter<SyncConfigType> m_syncConfig;
        private BooleanParameter m_fineTimingFlag;
        private IntParameter m_MichCodeNumber;
        private BooleanParameter m_MichCodeNumberState;
        private IntParameter m_SccpchSyncSymbolRate;
        private IntParameter m_SccpchSyncCodeNumber;
        private BooleanParameter m_EvmMinByIQImbalance;
        private BooleanParameter m_IQImbalanceFreqComp;
        private IntParameter m_CaptureBufferOffset;
        private EnumParameter<MEqualizerModeType> _mEqualizerMode;
        private InputFreqSetParameter m_CenterFreq;
        private FrequencyParameter m_CenterFreqStep;
        private BooleanParameter m_CenterFreqStepState;
        private BooleanParameter m_InternalPreamp;
        private EnumParameter<PreampBand> m_InternalPreampBand;
        /// <summary>
        /// These two fields are declared through interface types with default (private) access, but
        /// are still created as concrete Double and Boolean parameters in the constructor.
        /// </summary>
        IDoubleParameter m_sampleRate;
        IBooleanParameter m_isHomeBsEquiped;
        #endregion Parameters
        /// <summary>
        /// This measurement name, set from the constructor argument, is used in CreateScpiTable to
        /// build the command prefix.
        /// </summary>
        private string m_ScpiName;

        #endregion Members
    }
    #endregion SenseParameters Factory
}
