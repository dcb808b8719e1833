/*
 * Creates every code domain power parameter object and gives each a key, value range, default,
 * display format, save/recall mode and, for most of them, a SCPI command path. The constructor
 * builds the objects, then the symbol-rate step tables, then fills in the per-parameter settings,
 * which rely on both. The downlink symbol-rate provider is shared by three integer parameters, so
 * changing its table changes stepping and entry for all of them. The public constants hold the
 * limits and defaults that several parameters draw on. Each parameter is configured on its own,
 * and nothing here links an auto flag to the value it pairs with.
 */
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.Utility;
using BriroDor.Measurements;
using BriroDor.Measurements.WcdmaEnums;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// An empty DesignerCategory keeps Visual Studio from opening the class in a component designer
    /// when its base type is designable, so the file opens as plain code.
    /// </summary>
    [DesignerCategory("")]
    public class CdpWcdmaParameterStateFactory : BriroDor.Application.StateFactoryBase
    {
        /// <summary>
        /// The base class receives the factory name as a string. InitializeDataObjects dereferences
        /// every parameter field and m_stepProviderSymbolRateDownlink, so running it before
        /// CreateDataObjects or CreateStepProvider would throw a NullReferenceException on the
        /// first assignment. CreateStepProvider can safely read symbolRateTableDownlink and
        /// symbolRateTableUplink here because instance field initializers run before the
        /// constructor body.
        /// </summary>
        public CdpWcdmaParameterStateFactory()
            : base("CdpWcdmaParameterStateFactory")
        {
            CreateDataObjects();
            CreateStepProvider();
            InitializeDataObjects();
        }

        // private variables
        private IEnumParameter m_syncTypeBs;
        /// <summary>
        /// Every parameter field is allocated in CreateDataObjects. All of them except
        /// m_triggerStep, m_triggerStepLevel and m_isHomeBsEquiped are then configured in
        /// InitializeDataObjects; those three are configured completely at allocation time.
        /// </summary>
        private IEnumParameter m_syncTypeMs;
        private IIntParameter m_syncSymbolRate;
        private IIntParameter m_syncCodeNumber;
        private IEnumParameter m_slotFormat;
        private IIntParameter m_prachPreambleSignature;
        private IBooleanParameter m_prachPreambleSignatureAuto;
        private IIntParameter m_primaryScrambleCode;
        private IBooleanParameter m_primaryScrambleCodeAuto;
        private IIntParameter m_scrambleCodeOffset;
        private IEnumParameter m_scrambleCodeType;
        private IIntParameter m_scrambleCode;
        /// <summary>
        /// String companion of m_scrambleCode; InitializeDataObjects sets only its key and a
        /// default of "0", with no range, SCPI path or save/recall mode.
        /// </summary>
        private IStringParameter m_scrambleCodeHex;
        private IDoubleParameter m_captureIntervalScpi;
        private IDoubleParameter m_filterAlpha;
        private IBooleanParameter m_rrcFilter;
        private IFrequencyParameter m_chipRate;
        private IEnumParameter m_syncConfig;
        private IBooleanParameter m_fineTimingFlag;
        private IIntParameter m_sccpchSyncSymbolRate;
        private IIntParameter m_sccpchSyncCodeNumber;
        private IEnumParameter m_measType;
        private IIntParameter m_symbolRate;
        private IIntParameter m_codeNumber;
        private IEnumParameter m_modScheme;
        private IEnumParameter m_iqBranch;
        private IIntParameter m_measInterval;
        private IIntParameter m_measOffset;
        private IEnumParameter m_spectrum;
        private IRelativeAmplitudeParameter m_activeSetThreshold;
        private IBooleanParameter m_activeSetThresholdAuto;
        private IBooleanParameter m_dtxBurstDetect;
        /// <summary>
        /// The enum form of the IQ axis rotation is marked NoRecall and gets no SCPI command, while
        /// the double form below carries the command and is stack-recalled.
        /// </summary>
        private IEnumParameter m_txDiversityIqAxisRotationFp;
        private IDoubleParameter m_txDiversityIqAxisRotationScpi;
        private IIntParameter m_pichCodeNumber;
        private IBooleanParameter m_frequencyCompensation;
        private IBooleanParameter m_phaseCompensation;
        private IEnumParameter m_frequencyErrorToleranceRange;
        private IBooleanParameter m_schSuppression;
        private IBooleanParameter m_multiChannelEstimator;
        private IEnumParameter m_timingEstimation;
        private IIntParameter m_tDpch;
        private IBooleanParameter m_tDpchAuto;
        private IEnumParameter m_packedMode;
        private IEnumParameter m_demodBitsFormat;
        private IIntParameter m_syncStartSlot;
        private IBooleanParameter m_syncStartSlotEnable;
        private IIntParameter m_tHsDpcch;
        private IIntParameter m_michCodeNumber;
        private IBooleanParameter m_michCodeNumberEnable;
        private IEnumParameter m_uplinkDpchConfig;
        private IEnumParameter _mEqualizerMode;
        private IDoubleParameter m_sampleRate;
        /// <summary>
        /// Trigger step and step level are relative amplitudes whose defaults, 1.0 and 0.05, are
        /// set in CreateDataObjects.
        /// </summary>
        private IRelativeAmplitudeParameter m_triggerStep;
        private IRelativeAmplitudeParameter m_triggerStepLevel;
        private IBooleanParameter m_isHomeBsEquiped;

        // shared variables
        public const int DEF_CODE_LEVEL = 8;
        /// <summary>
        /// Used as the upper limit of m_codeNumber, giving a 0 to 256 range, rather than
        /// MAX_CODE_NUMBER.
        /// </summary>
        public const int DEF_SPREADING_FACTOR = 256;
        public const int DEF_SYMBOL_RATE = 15000;
        /// <summary>
        /// Equals the last entry of symbolRateTableDownlink, so the symbol-rate maximum lines up
        /// with the top step of the downlink table.
        /// </summary>
        public const int MAX_SYMBOL_RATE = 960000;
        /// <summary>
        /// Equals the last entry of symbolRateTableUplink.
        /// </summary>
        public const int MAX_SYMBOL_RATE_HSUPA = 1920000;
        /// <summary>
        /// Equals the first downlink table entry and is the lower limit of m_symbolRate and
        /// m_syncSymbolRate.
        /// </summary>
        public const int MIN_SYMBOL_RATE_BS = 7500;
        /// <summary>
        /// Equals the first uplink table entry; m_sccpchSyncSymbolRate uses it as both minimum and
        /// default.
        /// </summary>
        public const int MIN_SYMBOL_RATE_MS = 15000;
        /// <summary>
        /// Eight rates, each twice the one before, from 7500 to 960000. Stepping m_symbolRate up
        /// from its 15000 default lands on 30000, then 60000, because the table rather than a fixed
        /// increment sets the steps.
        /// </summary>
        public readonly double[] symbolRateTableDownlink = { 7500, 15000, 30000, 60000, 120000, 240000, 480000, 960000 };
        /// <summary>
        /// Same doubling pattern one entry higher, from 15000 to 1920000, so every downlink entry
        /// except 7500 also appears here.
        /// </summary>
        public readonly double[] symbolRateTableUplink = { 15000, 30000, 60000, 120000, 240000, 480000, 960000, 1920000 };
        public const int DEF_CODE_NUMBER = 0;
        /// <summary>
        /// Upper limit for the sync code number and the primary scramble code, giving both a 0 to
        /// 511 range.
        /// </summary>
        public const int MAX_CODE_NUMBER = 511;
        /// <summary>
        /// Upper limit for the PICH, MICH and S-CCPCH code numbers, giving 0 or 2 up to 255
        /// depending on each minimum.
        /// </summary>
        public const int MAX_DEF_CODE_NUMBER = 255;
        public const int MIN_CODE_NUMBER = 0;
        /// <summary>
        /// Capture interval limits; MIN and MAX match the first and last entries of the capture
        /// table built in InitializeDataObjects, and the 1.0 default is the third entry.
        /// </summary>
        public const double DEF_CAPTURE_INTERVAL = 1.0;
        public const double MAX_CAPTURE_INTERVAL = 16.0;
        public const double MIN_CAPTURE_INTERVAL = 0.067;
        public const int DEF_MEAS_INTERVAL = 1;
        /// <summary>
        /// MAX_MEAS_OFFSET is one less than MAX_MEAS_INTERVAL, so the offset range 0 to 239 and the
        /// interval range 1 to 240 each hold 240 values.
        /// </summary>
        public const int MAX_MEAS_INTERVAL = 240;
        public const int DEF_MAX_MEAS_INTERVAL = 15;
        public const int MIN_MEAS_INTERVAL = 1;
        public const int DEF_MEAS_OFFSET = 0;
        public const int MAX_MEAS_OFFSET = 239;
        /// <summary>
        /// One less than DEF_MAX_MEAS_INTERVAL. It caps m_syncStartSlot at 14, while
        /// DEF_MAX_MEAS_INTERVAL caps the preamble signature and scramble code offset at 15.
        /// </summary>
        public const int DEF_MAX_MEAS_OFFSET = 14;
        public const int MIN_MEAS_OFFSET = 0;

        /// <summary>
        /// Allocates each parameter field exactly once; apart from the final three, keys, ranges
        /// and defaults are left for InitializeDataObjects.
        /// </summary>
        private void CreateDataObjects()
        {
            // Each enum parameter is typed by the enum it holds, and all of them receive the same
            // (true, null) constructor arguments.
            m_measType = new EnumParameter<MeasResultsType>(true, null);
            m_symbolRate = new IntParameter();
            m_codeNumber = new IntParameter();
            m_modScheme = new EnumParameter<DemodModSchemeType>(true, null);
            m_iqBranch = new EnumParameter<DemodIqBranchType>(true, null);
            m_measInterval = new IntParameter();
            m_measOffset = new IntParameter();
            m_syncTypeBs = new EnumParameter<DemodSyncTypeBs>(true, null);
            m_syncTypeMs = new EnumParameter<DemodSyncTypeMs>(true, null);
            m_syncSymbolRate = new IntParameter();
            m_syncCodeNumber = new IntParameter();
            m_slotFormat = new EnumParameter<SlotFormatType>(true, null);
            m_prachPreambleSignature = new IntParameter();
            m_prachPreambleSignatureAuto = new BooleanParameter();
            m_primaryScrambleCode = new IntParameter();
            m_primaryScrambleCodeAuto = new BooleanParameter();
            m_scrambleCodeOffset = new IntParameter();
            m_scrambleCodeType = new EnumParameter<AlternativeScrambleCodeType>(true, null);
            m_scrambleCode = new IntParameter();
            m_scrambleCodeHex = new StringParameter();
            m_captureIntervalScpi = new DoubleParameter();
            m_spectrum = new EnumParameter<SpectrumType>(true, null);
            m_activeSetThreshold = new RelativeAmplitudeParameter();
            m_activeSetThresholdAuto = new BooleanParameter();
            m_dtxBurstDetect = new BooleanParameter();
            m_txDiversityIqAxisRotationFp = new EnumParameter<IqAxisRotationType>(true, null);
            m_txDiversityIqAxisRotationScpi = new DoubleParameter();
            m_filterAlpha = new DoubleParameter();
            m_rrcFilter = new BooleanParameter();
            m_chipRate = new FrequencyParameter();
            m_pichCodeNumber = new IntParameter();
            m_frequencyCompensation = new BooleanParameter();
            m_phaseCompensation = new BooleanParameter();
            m_frequencyErrorToleranceRange = new EnumParameter<FrequencyToleranceRangeType>(true, null);
            m_schSuppression = new BooleanParameter();
            m_multiChannelEstimator = new BooleanParameter();
            m_timingEstimation = new EnumParameter<TimingEstimationType>(true, null);
            m_tDpch = new IntParameter();
            m_tDpchAuto = new BooleanParameter();
            m_packedMode = new EnumParameter<DemodBitsPackModeType>(true, null);
            m_demodBitsFormat = new EnumParameter<DemodBitsFormatType>(true, null);
            m_syncConfig = new EnumParameter<SyncConfigType>(true, null);
            m_fineTimingFlag = new BooleanParameter();
            m_syncStartSlot = new IntParameter();
            m_syncStartSlotEnable = new BooleanParameter();
            m_tHsDpcch = new IntParameter();
            m_michCodeNumber = new IntParameter();
            m_michCodeNumberEnable = new BooleanParameter();
            m_uplinkDpchConfig = new EnumParameter<UplinkDpchConfigType>(true, null);
            m_sccpchSyncCodeNumber = new IntParameter();
            m_sccpchSyncSymbolRate = new IntParameter();
            _mEqualizerMode = new EnumParameter<MEqualizerModeType>(true, null);
            m_sampleRate = new DoubleParameter();
            m_triggerStep = new RelativeAmplitudeParameter();
            // Value is copied from DefaultValue so the starting value always matches the default.
            // The key is a literal string rather than a NameStrings entry.
            m_triggerStep.Key = "TriggerStep";
            m_triggerStep.DefaultValue = 1.0;
            m_triggerStep.Value = m_triggerStep.DefaultValue;

            m_triggerStepLevel = new RelativeAmplitudeParameter();
            m_triggerStepLevel.Key = "TriggerStepLevel";
            m_triggerStepLevel.DefaultValue = 0.05;
            m_triggerStepLevel.Value = m_triggerStepLevel.DefaultValue;

            // Like the two trigger-step parameters, this flag gets no SaveRecallType and no SCPI
            // command anywhere in this class.
            m_isHomeBsEquiped=new BooleanParameter();
            m_isHomeBsEquiped.Key =  "IsHomeBsEquiped";
            m_isHomeBsEquiped.DefaultValue = true;
            m_isHomeBsEquiped.Value = true;
        }

        /// <summary>
        /// Shared by m_symbolRate, m_syncSymbolRate and m_sccpchSyncSymbolRate as step, knob and
        /// entry provider.
        /// </summary>
        ExplicitSequenceProvider m_stepProviderSymbolRateDownlink;
        /// <summary>
        /// Built the same way as the downlink provider, from the uplink rate table.
        /// </summary>
        ExplicitSequenceProvider m_stepProviderSymbolRateUplink;

        /// <summary>
        /// Wraps each rate table in an ExplicitSequence and hands it to its own provider; the
        /// template local is reused for the second table.
        /// </summary>
        private void CreateStepProvider()
        {
            var template = new ExplicitSequence (symbolRateTableDownlink);
            m_stepProviderSymbolRateDownlink = new ExplicitSequenceProvider(template);
            template = new ExplicitSequence (symbolRateTableUplink);
            m_stepProviderSymbolRateUplink = new ExplicitSequenceProvider(template);
        }

        private void InitializeDataObjects()
        {
            // The message service can be absent, which is why its use further down is guarded by a
            // null check.
            BriroDor.InstInterfaces.IMessageService messageService = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();

            // Every parameter follows the same pattern: a key, a default with Value set to match,
            // a save/recall mode and a SCPI command path passed to SetScpiCommand.
            m_measType.Key = NameStrings.MeasType;
            m_measType.DefaultValue = MeasResultsType.RELATIVE;
            m_measType.Value = MeasResultsType.RELATIVE;
            m_measType.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_measType, ":CALCulate:CDPower:TYPE");

            // Range 7500 to 960000 sps with a 15000 default. Because the same downlink provider
            // drives stepping, the knob and entry, the parameter moves through the eight table
            // rates rather than in fixed increments.
            m_symbolRate.Key = NameStrings.SymbolRate;
            m_symbolRate.FormatString = "{0:A4}";
            m_symbolRate.MaxValue = MAX_SYMBOL_RATE;
            m_symbolRate.MinValue = MIN_SYMBOL_RATE_BS;
            m_symbolRate.DefaultValue = DEF_SYMBOL_RATE;
            m_symbolRate.Value = DEF_SYMBOL_RATE;
            m_symbolRate.FormattedValueSuffix = "sps";
            m_symbolRate.StepProvider = m_stepProviderSymbolRateDownlink;
            m_symbolRate.RpgProvider = m_stepProviderSymbolRateDownlink;
            m_symbolRate.EntryQuantizer = m_stepProviderSymbolRateDownlink;
            m_symbolRate.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_symbolRate, ":CALCulate:CDPower:SRATe");

            m_codeNumber.Key = NameStrings.CodeNumber;
            m_codeNumber.FormatString = "{0:D}";
            // The range is 0 to 256 because the maximum comes from DEF_SPREADING_FACTOR.
            m_codeNumber.MaxValue = DEF_SPREADING_FACTOR;
            m_codeNumber.MinValue = 0;
            m_codeNumber.DefaultValue = DEF_CODE_NUMBER;
            m_codeNumber.Value = DEF_CODE_NUMBER;
            m_codeNumber.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_codeNumber, ":CALCulate:CDPower:SPRead");

            m_modScheme.Key = NameStrings.ModScheme;
            m_modScheme.DefaultValue = DemodModSchemeType.Auto;
            m_modScheme.Value = DemodModSchemeType.Auto;
            m_modScheme.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_modScheme, ":CALCulate:CDPower:MTYPe");

            // If no message service is available, the QAM16 and QAM64 members keep whatever
            // disabled message they already had.
            if (messageService != null)
            {
                // The message is looked up once, in the UI culture current at construction, and
                // this class does not look it up again.
                string disabledMessage = messageService.GetMessageByStatusNumber(ScpiStatusNumber.ExecutionErrorSupportForThisOptionIsNot, System.Globalization.CultureInfo.CurrentUICulture);
                m_modScheme.GetEnumMemberInfo(DemodModSchemeType.QAM16).DisabledErrorMessage = disabledMessage;
                m_modScheme.GetEnumMemberInfo(DemodModSchemeType.QAM64).DisabledErrorMessage = disabledMessage;
            }

            m_iqBranch.Key = NameStrings.IqBranch;
            m_iqBranch.DefaultValue = DemodIqBranchType.Q_PHASE;
            m_iqBranch.Value = DemodIqBranchType.Q_PHASE;
            m_iqBranch.SaveRecallType = SaveRecallType.StackRecall;
            // In SCPI a bracketed node is optional, so the path is accepted both with and without
            // the trailing :MS.
            this.SetScpiCommand(m_iqBranch, ":CALCulate:CDPower:AXIS[:MS]");

            m_measInterval.Key = NameStrings.MeasInterval;
            m_measInterval.FormatString = "{0:D}";
            m_measInterval.MaxValue = MAX_MEAS_INTERVAL;
            m_measInterval.MinValue = MIN_MEAS_INTERVAL;
            m_measInterval.DefaultValue = DEF_MEAS_INTERVAL;
            m_measInterval.Value = DEF_MEAS_INTERVAL;
            m_measInterval.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_measInterval, ":CALCulate:CDPower:SWEep:TIME");

            m_measOffset.Key = NameStrings.MeasOffset;
            m_measOffset.FormatString = "{0:D}";
            m_measOffset.MaxValue = MAX_MEAS_OFFSET;
            m_measOffset.MinValue = MIN_MEAS_OFFSET;
            m_measOffset.DefaultValue = DEF_MEAS_OFFSET;
            m_measOffset.Value = DEF_MEAS_OFFSET;
            m_measOffset.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_measOffset, ":CALCulate:CDPower:SWEep:OFFSet");

            m_syncTypeBs.Key = NameStrings.SyncTypeBs;
            m_syncTypeBs.DefaultValue = DemodSyncTypeBs.CPICH;
            m_syncTypeBs.Value = DemodSyncTypeBs.CPICH;
            m_syncTypeBs.SaveRecallType = SaveRecallType.StackRecall;
            // Both the leading [:SENSe] and the trailing [:BTS] are optional nodes, so
            // ":CDPower:SYNC" alone reaches this parameter too.
            this.SetScpiCommand(m_syncTypeBs, "[:SENSe]:CDPower:SYNC[:BTS]");

            m_syncTypeMs.Key = NameStrings.SyncTypeMs;
            m_syncTypeMs.DefaultValue = DemodSyncTypeMs.DPCCH;
            m_syncTypeMs.Value = DemodSyncTypeMs.DPCCH;
            m_syncTypeMs.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_syncTypeMs, "[:SENSe]:CDPower:SYNC:MS");

            // Uses the same downlink range and provider as m_symbolRate, but its default is the
            // lowest rate, 7500, rather than 15000.
            m_syncSymbolRate.Key = NameStrings.SyncSymbolRate;
            m_syncSymbolRate.FormatString = "{0:A4}";
            m_syncSymbolRate.MaxValue = MAX_SYMBOL_RATE;
            m_syncSymbolRate.MinValue = MIN_SYMBOL_RATE_BS;
            m_syncSymbolRate.DefaultValue = MIN_SYMBOL_RATE_BS;
            m_syncSymbolRate.Value = m_syncSymbolRate.DefaultValue;
            m_syncSymbolRate.FormattedValueSuffix = "sps";
            m_syncSymbolRate.StepProvider = m_stepProviderSymbolRateDownlink;
            m_syncSymbolRate.RpgProvider = m_stepProviderSymbolRateDownlink;
            m_syncSymbolRate.EntryQuantizer = m_stepProviderSymbolRateDownlink;
            m_syncSymbolRate.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_syncSymbolRate, "[:SENSe]:CDPower:SYNC:SYMBol:SRATe");

            m_syncCodeNumber.Key = NameStrings.SyncCodeNumber;
            m_syncCodeNumber.FormatString = "{0:D}";
            m_syncCodeNumber.MaxValue = MAX_CODE_NUMBER;
            m_syncCodeNumber.MinValue = MIN_CODE_NUMBER;
            // Range 0 to 511 from MAX_CODE_NUMBER and MIN_CODE_NUMBER, with a fixed default of 1.
            m_syncCodeNumber.DefaultValue = 1;
            m_syncCodeNumber.Value = 1;
            m_syncCodeNumber.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_syncCodeNumber, "[:SENSe]:CDPower:SYNC:SYMBol:SPRead");

            m_slotFormat.Key = NameStrings.SlotFormat;
            m_slotFormat.DefaultValue = SlotFormatType.SLOT_FORMAT0;
            m_slotFormat.Value = SlotFormatType.SLOT_FORMAT0;
            m_slotFormat.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_slotFormat, "[:SENSe]:CDPower:SFORmat:MS");

            m_prachPreambleSignature.Key = NameStrings.PrachPreambleSignature;
            m_prachPreambleSignature.FormatString = "{0:D}";
            // The range comes from the measurement constants: MIN_MEAS_OFFSET gives 0 and
            // DEF_MAX_MEAS_INTERVAL gives 15, so the signature can be 0 to 15 and starts at 0.
            m_prachPreambleSignature.MaxValue = DEF_MAX_MEAS_INTERVAL;
            m_prachPreambleSignature.MinValue = MIN_MEAS_OFFSET;
            m_prachPreambleSignature.DefaultValue = MIN_MEAS_OFFSET;
            m_prachPreambleSignature.Value = MIN_MEAS_OFFSET;
            m_prachPreambleSignature.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_prachPreambleSignature, "[:SENSe]:CDPower:PRACh:SIGNature");

            m_prachPreambleSignatureAuto.Key = NameStrings.PrachPreambleSignatureAuto;
            m_prachPreambleSignatureAuto.DefaultValue = true;
            m_prachPreambleSignatureAuto.Value = true;
            m_prachPreambleSignatureAuto.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_prachPreambleSignatureAuto, "[:SENSe]:CDPower:PRACh:SIGNature:AUTO");

            m_primaryScrambleCode.Key = NameStrings.PrimaryScrambleCode;
            m_primaryScrambleCode.FormatString = "{0:D}";
            // Range 0 to 511, default 0. The separate auto flag below defaults to false, so the
            // fixed value applies at start-up.
            m_primaryScrambleCode.MaxValue = MAX_CODE_NUMBER;
            m_primaryScrambleCode.MinValue = 0;
            m_primaryScrambleCode.DefaultValue = 0;
            m_primaryScrambleCode.Value = 0;
            m_primaryScrambleCode.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_primaryScrambleCode, "[:SENSe]:CDPower:SYNC:SCRamble[:BTS]");

            m_primaryScrambleCodeAuto.Key = NameStrings.PrimaryScrambleCodeAuto;
            m_primaryScrambleCodeAuto.DefaultValue = false;
            m_primaryScrambleCodeAuto.Value = false;
            m_primaryScrambleCodeAuto.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_primaryScrambleCodeAuto, "[:SENSe]:CDPower:SYNC:SCRamble[:BTS]:AUTO");

            m_scrambleCodeOffset.Key = NameStrings.ScrambleCodeOffset;
            m_scrambleCodeOffset.FormatString = "{0:D}";
            // Also borrows DEF_MAX_MEAS_INTERVAL and MIN_MEAS_OFFSET, giving 0 to 15 with a
            // default of 0.
            m_scrambleCodeOffset.MaxValue = DEF_MAX_MEAS_INTERVAL;
            m_scrambleCodeOffset.MinValue = MIN_MEAS_OFFSET;
            m_scrambleCodeOffset.DefaultValue = MIN_MEAS_OFFSET;
            m_scrambleCodeOffset.Value = MIN_MEAS_OFFSET;
            m_scrambleCodeOffset.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_scrambleCodeOffset, "[:SENSe]:CDPower:SYNC:SCRamble[:BTS]:OFFSet");

            m_scrambleCodeType.Key = NameStrings.ScrambleCodeType;
            m_scrambleCodeType.DefaultValue = AlternativeScrambleCodeType.STANDARD;
            m_scrambleCodeType.Value = AlternativeScrambleCodeType.STANDARD;
            m_scrambleCodeType.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_scrambleCodeType, "[:SENSe]:CDPower:SYNC:SCRamble[:BTS]:TYPE");

            m_scrambleCode.Key = "Scramble Code";
            m_scrambleCode.FormatString = "{0:D}";
            // The integer scramble code allows 0 to 16777215, a much wider range than the 0 to 511
            // primary scramble code above.
            m_scrambleCode.MaxValue = 16777215;
            m_scrambleCode.MinValue = 0;
            m_scrambleCode.DefaultValue = 0; 
            m_scrambleCode.Value = 0;
            m_scrambleCode.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_scrambleCode, "[:SENSe]:CDPower:SYNC:SCRamble:MS");

            m_scrambleCodeHex.Key = "Scramble Code Hex";
            m_scrambleCodeHex.DefaultValue = "0";

            #region m_captureIntervalScpi
            // The eight allowed capture intervals. The same array feeds both the entry quantizer
            // and the step provider, so the values reached by typing and by stepping come from one
            // list.
            double[] table = { 0.067, 0.2, 1.0, 2.0, 3.0, 4.0, 8.0, 16.0 };
            var template = new ExplicitSequence(table);
            var explicitSequenceProvider = new ExplicitSequenceProvider(template);

            m_captureIntervalScpi.Key = NameStrings.CaptureIntervalScpi;
            m_captureIntervalScpi.FormatString = "{0:A3}";
            m_captureIntervalScpi.MaxValue = MAX_CAPTURE_INTERVAL;
            m_captureIntervalScpi.MinValue = MIN_CAPTURE_INTERVAL;
            m_captureIntervalScpi.DefaultValue = DEF_CAPTURE_INTERVAL;
            m_captureIntervalScpi.Value = DEF_CAPTURE_INTERVAL;
            // Entry and stepping use different provider types built from the same table. No
            // RpgProvider is assigned, unlike the symbol-rate parameters.
            m_captureIntervalScpi.EntryQuantizer = explicitSequenceProvider;
            m_captureIntervalScpi.StepProvider = new PredefinedStepProvider(table);
            m_captureIntervalScpi.SaveRecallType = SaveRecallType.StackRecall;
            // The trailing [:FRAMe] is optional, so the path also works without it.
            this.SetScpiCommand(m_captureIntervalScpi, "[:SENSe]:CDPower:CAPTure:TIME[:FRAMe]");
            #endregion

            m_spectrum.Key = NameStrings.Spectrum;
            m_spectrum.DefaultValue = SpectrumType.NORMAL;
            m_spectrum.Value = SpectrumType.NORMAL;
            m_spectrum.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_spectrum, "[:SENSe]:CDPower:SPECtrum");
            
            m_activeSetThreshold.Key = NameStrings.ActiveSetThreshold;
            // Threshold range is -100 to 0 with a default of 0. With the "{0:F1}dB" format, a
            // value of -12.34 is shown as "-12.3dB".
            m_activeSetThreshold.MaxValue = 0.0;
            m_activeSetThreshold.MinValue = -100;
            m_activeSetThreshold.DefaultValue = 0.0;
            m_activeSetThreshold.Value = 0.0;
            m_activeSetThreshold.FormatString = "{0:F1}dB";
            m_activeSetThreshold.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_activeSetThreshold, ":CALCulate:CDPower:ASET:THReshold");

            // Defaults to true, so the automatic threshold is selected at start-up and the 0 value
            // above is only a starting point for manual use.
            m_activeSetThresholdAuto.Key = NameStrings.ActiveSetThresholdAuto;
            m_activeSetThresholdAuto.DefaultValue = true;
            m_activeSetThresholdAuto.Value = true;
            m_activeSetThresholdAuto.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_activeSetThresholdAuto, ":CALCulate:CDPower:ASET:THReshold:AUTO");

            #region m_filteralpha
            // Alpha runs from 0.01 to 0.50 with a 0.22 default. Fixed(2) accuracy and 0.01 steps
            // mean one step up from 0.22 gives 0.23, and 49 steps cover the whole range.
            m_filterAlpha.Key = "Filter Alpha";
            m_filterAlpha.MaxValue = 0.50;
            m_filterAlpha.MinValue = 0.01;
            m_filterAlpha.DefaultValue = 0.22;
            m_filterAlpha.Value = 0.22;
            m_filterAlpha.FormatString = "{0:F2}";
            m_filterAlpha.Accuracy = AccuracyFactory.Fixed(2);
            m_filterAlpha.StepProvider = new ConstantStepProvider(0.01);
            m_filterAlpha.RpgProvider = new ConstantStepProvider(0.01);
            m_filterAlpha.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_filterAlpha, "[:SENSe]:CDPower:FILTer[:RRC]:ALPHa");
            // Registers a second, shorter command path for the same alpha parameter, so either
            // path reaches the one value.
            this.SetScpiCommandAlias(m_filterAlpha, "[:SENSe]:CDPower:ALPHa", true, true);
            #endregion

            m_rrcFilter.Key = "RRC Filter";
            // Here SetScpiCommand is called before the default and value are set; most other
            // parameters do it last.
            this.SetScpiCommand(m_rrcFilter, "[:SENSe]:CDPower:FILTer[:RRC][:STATe]");
            m_rrcFilter.DefaultValue = true;
            m_rrcFilter.Value = true;
            m_rrcFilter.SaveRecallType = SaveRecallType.StackRecall;

            m_chipRate.Key = NameStrings.ChipRate;
            // The limits are 10 percent either side of the 3.84e6 default: 3.84e6 × 0.9 = 3.456e6
            // and 3.84e6 × 1.1 = 4.224e6. With 1000 Hz steps, that is 384 steps from the default
            // to either limit.
            m_chipRate.MaxValue = 4.224e+006;
            m_chipRate.MinValue = 3.456e+006;
            m_chipRate.DefaultValue = 3.84E+06;
            m_chipRate.Value = 3.84E+06;
            m_chipRate.FormatString = "{0:A5}Hz";
            m_chipRate.Accuracy = AccuracyFactory.Fixed(0);
            m_chipRate.StepProvider = new ConstantStepProvider(1000d);
            m_chipRate.RpgProvider = new ConstantStepProvider(1000d);
            m_chipRate.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_chipRate, "[:SENSe]:CDPower:CRATe");

            m_pichCodeNumber.Key = NameStrings.PichCodeNumber;
            m_pichCodeNumber.MaxValue = MAX_DEF_CODE_NUMBER;
            // Range 2 to 255 from MAX_DEF_CODE_NUMBER, with a default of 16 that is not tied to
            // any constant.
            m_pichCodeNumber.MinValue = 2;
            m_pichCodeNumber.DefaultValue = 16;
            m_pichCodeNumber.Value = 16;
            m_pichCodeNumber.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_pichCodeNumber, "[:SENSe]:CDPower:PICH:SPRead");

            m_frequencyCompensation.Key = NameStrings.FrequencyCompensation;
            // Frequency compensation, phase compensation and SCH suppression all default to true,
            // while the multi-channel estimator below defaults to false.
            this.SetScpiCommand(m_frequencyCompensation, ":CALCulate:CDPower:SEVM:FCOMpen");
            m_frequencyCompensation.DefaultValue = true;
            m_frequencyCompensation.Value = true;
            m_frequencyCompensation.SaveRecallType = SaveRecallType.StackRecall;

            m_phaseCompensation.Key = NameStrings.PhaseCompensation;
            this.SetScpiCommand(m_phaseCompensation, ":CALCulate:CDPower:SEVM:PCOMpen");
            m_phaseCompensation.DefaultValue = true;
            m_phaseCompensation.Value = true;
            m_phaseCompensation.SaveRecallType = SaveRecallType.StackRecall;

            m_frequencyErrorToleranceRange.Key = NameStrings.FrequencyErrorToleranceRange;
            m_frequencyErrorToleranceRange.DefaultValue = FrequencyToleranceRangeType.NORMAL;
            m_frequencyErrorToleranceRange.Value = FrequencyToleranceRangeType.NORMAL;
            m_frequencyErrorToleranceRange.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_frequencyErrorToleranceRange, "[:SENSe]:CDPower:FERRor:TRANge");

            m_schSuppression.Key = NameStrings.SchSuppression;
            this.SetScpiCommand(m_schSuppression, ":CALCulate:CDPower:SSUPpress[:STATe]");
            m_schSuppression.DefaultValue = true;
            m_schSuppression.Value = true;
            m_schSuppression.SaveRecallType = SaveRecallType.StackRecall;

            m_multiChannelEstimator.Key = NameStrings.MultiChannelEstimator;
            this.SetScpiCommand(m_multiChannelEstimator, "[:SENSe]:CDPower:MCEStimator");
            m_multiChannelEstimator.DefaultValue = false;
            m_multiChannelEstimator.Value = false;
            m_multiChannelEstimator.SaveRecallType = SaveRecallType.StackRecall;

            // Default GLOBAL; its command path sits under the MCEStimator node used by
            // m_multiChannelEstimator.
            m_timingEstimation.Key = NameStrings.TimingEstimation;
            m_timingEstimation.DefaultValue = TimingEstimationType.GLOBAL;
            m_timingEstimation.Value = TimingEstimationType.GLOBAL;
            m_timingEstimation.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_timingEstimation, "[:SENSe]:CDPower:MCEStimator:TIMing");

            m_tDpch.Key = NameStrings.TDpch;
            m_tDpch.FormatString = "{0:D}";
            // Range 0 to 149, default 0. The auto flag below defaults to true, so the fixed value
            // applies only once auto is turned off.
            m_tDpch.MaxValue = 149;
            m_tDpch.MinValue = 0;
            m_tDpch.DefaultValue = 0;
            m_tDpch.Value = 0;
            m_tDpch.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_tDpch, ":CALCulate:CDPower:TDPCh");

            m_tDpchAuto.Key = NameStrings.TDpchAuto;
            m_tDpchAuto.DefaultValue = true;
            m_tDpchAuto.Value = true;
            m_tDpchAuto.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_tDpchAuto, ":CALCulate:CDPower:TDPCh:AUTO");

            // Defaults to false.
            m_dtxBurstDetect.Key = NameStrings.DtxBurstDetect;
            m_dtxBurstDetect.DefaultValue = false;
            m_dtxBurstDetect.Value = false;
            m_dtxBurstDetect.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_dtxBurstDetect, ":CALCulate:CDPower:DTXBurst");

            m_txDiversityIqAxisRotationFp.Key = NameStrings.TxDiversityIqAxisRotationFp;
            m_txDiversityIqAxisRotationFp.DefaultValue = IqAxisRotationType.ZERO;
            m_txDiversityIqAxisRotationFp.Value = IqAxisRotationType.ZERO;
            // NoRecall leaves this enum out of stack recall; its SCPI-facing counterpart below is
            // the one that is stored.
            m_txDiversityIqAxisRotationFp.SaveRecallType = SaveRecallType.NoRecall;

            m_txDiversityIqAxisRotationScpi.Key = NameStrings.TxDiversityIqAxisRotationScpi;
            m_txDiversityIqAxisRotationScpi.FormatString = "{0:A3}";
            // The rotation range is asymmetric, -135 to 180 with a default of 0.
            m_txDiversityIqAxisRotationScpi.MaxValue = 180;
            m_txDiversityIqAxisRotationScpi.MinValue = -135;
            m_txDiversityIqAxisRotationScpi.DefaultValue = 0.0;
            m_txDiversityIqAxisRotationScpi.Value = 0.0;
            // Setup for STATE_RECALL
            m_txDiversityIqAxisRotationScpi.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_txDiversityIqAxisRotationScpi, ":CALCulate:CDPower:IQPHase:ROTation");

            m_packedMode.Key = NameStrings.PackedMode;
            m_packedMode.DefaultValue = DemodBitsPackModeType.PACK_OFF;
            m_packedMode.Value = DemodBitsPackModeType.PACK_OFF;
            m_packedMode.SaveRecallType = SaveRecallType.StackRecall;
            // Packing defaults to PACK_OFF and the bits format below to binary.
            this.SetScpiCommand(m_packedMode, ":CALCulate:CDPower:PACKed");

            m_demodBitsFormat.Key = NameStrings.DemodBitsFormat;
            m_demodBitsFormat.DefaultValue = DemodBitsFormatType.BINARY_FORMAT;
            m_demodBitsFormat.Value = DemodBitsFormatType.BINARY_FORMAT;
            m_demodBitsFormat.SaveRecallType = SaveRecallType.StackRecall;
            // Unlike the other paths, this one is rooted at DISPlay and has no leading colon.
            this.SetScpiCommand(m_demodBitsFormat, "DISPlay:CDPower:TEXT:BFORmat");

            m_syncStartSlot.Key = NameStrings.SyncStartSlot;
            // Range 0 to 14 from DEF_MAX_MEAS_OFFSET. DefaultValue is assigned before the limits
            // here, and Value is taken from MIN_MEAS_OFFSET, which is also 0.
            m_syncStartSlot.DefaultValue = DEF_MEAS_OFFSET;
            m_syncStartSlot.MaxValue = DEF_MAX_MEAS_OFFSET;
            m_syncStartSlot.MinValue = MIN_MEAS_OFFSET;
            m_syncStartSlot.Value = MIN_MEAS_OFFSET;
            m_syncStartSlot.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_syncStartSlot, "[:SENSe]:CDPower:SSLot:NUMBer");

            // The enable flag defaults to false, so the start slot value above is not in effect at
            // start-up.
            m_syncStartSlotEnable.Key = NameStrings.SyncStartSlotEnable;
            m_syncStartSlotEnable.DefaultValue = false;
            m_syncStartSlotEnable.Value = false;
            m_syncStartSlotEnable.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_syncStartSlotEnable, "[:SENSe]:CDPower:SSLot[:STATe]");

            m_tHsDpcch.Key = NameStrings.THsDpcch;
            m_tHsDpcch.DefaultValue = 0;
            // Range 0 to 250, default 0; no display format string is set.
            m_tHsDpcch.MaxValue = 250;
            m_tHsDpcch.MinValue = 0;
            m_tHsDpcch.Value = 0;
            m_tHsDpcch.SaveRecallType = SaveRecallType.StackRecall;

            this.SetScpiCommand(m_tHsDpcch, ":CALCulate:CDPower:THSDpcch");

            m_michCodeNumber.Key = NameStrings.MichCodeNumber;
            m_michCodeNumber.MaxValue = MAX_DEF_CODE_NUMBER;
            // Range 2 to 255; the default equals the minimum, 2.
            m_michCodeNumber.MinValue = 2;
            m_michCodeNumber.DefaultValue = 2;
            m_michCodeNumber.Value = 2;
            m_michCodeNumber.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_michCodeNumber, "[:SENSe]:CDPower:MICH:SPRead");

            m_michCodeNumberEnable.Key = NameStrings.MichCodeNumberEnable;
            // The enable flag defaults to false.
            m_michCodeNumberEnable.DefaultValue = false;
            m_michCodeNumberEnable.Value = false;
            m_michCodeNumberEnable.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_michCodeNumberEnable, "[:SENSe]:CDPower:MICH:STATe");

            m_uplinkDpchConfig.Key = NameStrings.ULDpchConfig;
            // Defaults to the first uplink DPCH configuration.
            m_uplinkDpchConfig.DefaultValue = UplinkDpchConfigType.UL_DPCH_CONF1;
            m_uplinkDpchConfig.Value = UplinkDpchConfigType.UL_DPCH_CONF1;
            m_uplinkDpchConfig.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_uplinkDpchConfig, ":CALCulate:CDPower:DPCH:MS:CONFigure");

            // The key is a literal, as is the CPICH estimator command path; the default is false.
            m_fineTimingFlag.Key = "fineTimingFlag";
            this.SetScpiCommand(m_fineTimingFlag, "[:SENSe]:CDPower:SYNC:CPICh:ESTimator");
            m_fineTimingFlag.DefaultValue = false;
            m_fineTimingFlag.Value = false;
            m_fineTimingFlag.SaveRecallType = SaveRecallType.StackRecall;

            // Shares the downlink provider, whose table starts at 7500, but its own minimum and
            // default are MIN_SYMBOL_RATE_MS, 15000, so the range is 15000 to 960000.
            m_sccpchSyncSymbolRate.Key = "S-CCPCH Sync Symbol Rate";
            m_sccpchSyncSymbolRate.MaxValue = MAX_SYMBOL_RATE;
            m_sccpchSyncSymbolRate.MinValue = MIN_SYMBOL_RATE_MS;
            m_sccpchSyncSymbolRate.DefaultValue = MIN_SYMBOL_RATE_MS;
            m_sccpchSyncSymbolRate.Value = m_sccpchSyncSymbolRate.DefaultValue;
            m_sccpchSyncSymbolRate.FormatString = "{0:A4}";
            m_sccpchSyncSymbolRate.FormattedValueSuffix = "sps";
            m_sccpchSyncSymbolRate.StepProvider = m_stepProviderSymbolRateDownlink;
            m_sccpchSyncSymbolRate.RpgProvider = m_stepProviderSymbolRateDownlink;
            m_sccpchSyncSymbolRate.EntryQuantizer = m_stepProviderSymbolRateDownlink;
            m_sccpchSyncSymbolRate.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_sccpchSyncSymbolRate, "[:SENSe]:CDPower:SCCPch:SRATe");

            m_sccpchSyncCodeNumber.Key = "S-CCPCH Sync Code Number";
            // Range 0 to 255 with a default of 3 that is not tied to any constant.
            m_sccpchSyncCodeNumber.MaxValue = MAX_DEF_CODE_NUMBER;
            m_sccpchSyncCodeNumber.MinValue = 0;
            m_sccpchSyncCodeNumber.DefaultValue = 3;
            m_sccpchSyncCodeNumber.Value = 3;
            m_sccpchSyncCodeNumber.FormatString = "{0:D}";
            m_sccpchSyncCodeNumber.SaveRecallType = SaveRecallType.StackRecall;
            this.SetScpiCommand(m_sccpchSyncCodeNumber, "[:SENSe]:CDPower:SCCPch:SPRead");

            // The equalizer mode defaults to Off, and SetScpiCommand is called without the this
            // qualifier used elsewhere; the two forms are the same call.
            _mEqualizerMode.Key = "MEqualizer Mode";
            _mEqualizerMode.DefaultValue = MEqualizerModeType.Off;
            _mEqualizerMode.Value = _mEqualizerMode.DefaultValue;
            _mEqualizerMode.SaveRecallType = SaveRecallType.StackRecall;
            SetScpiCommand(_mEqualizerMode, "[:SENSe]:CDPower:MEQ");

            m_syncConfig.Key = "syncConfig";
            m_syncConfig.DefaultValue = SyncConfigType.HIGH_SENSE1;
            m_syncConfig.Value = m_syncConfig.DefaultValue;
            // Stored with SaveRecallType.State rather than StackRecall, and bound to a DIAGnostic
            // command path instead of SENSe or CALCulate.
            m_syncConfig.SaveRecallType = SaveRecallType.State;
            this.SetScpiCommand(m_syncConfig, "DIAGnostic:CDPower:SYNC:CONFig");

            m_sampleRate.Key = NameStrings.SampleRate;
            // NaN is accepted as a value. The 7.5e6 default has no range limits, and no SCPI
            // command is bound, so the parameter is only reachable through its key.
            m_sampleRate.NanAllowed = true;
            m_sampleRate.DefaultValue = 7.5e6;
            m_sampleRate.Value = m_sampleRate.DefaultValue;
            m_sampleRate.SaveRecallType = SaveRecallType.State;
        }
    }
}
