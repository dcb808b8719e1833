/*
 * Configures a WCDMA loopback bit-error-rate measurement for flexible capture by copying
 * data-dictionary parameter values onto a WcdmaLoopbackBerInterface. Initialize must run first: it
 * binds the parameter fields, including the symbol-boundary entries read through
 * GetReferenceDataObjectsForTestModel, and SetupToMac dereferences those fields without null
 * checks. SetupToMac then writes the settings section by section, choosing downlink or uplink
 * properties from FlexCapCommonFunctions.IsBase. It ends by forwarding four LBER properties that
 * live only in this object. After a state recall, HandleNonClippingListAfterRecallState recomputes
 * the allowed ranges of the interval, offset, symbol-rate and code-number parameters from the
 * capture interval and the link direction.
 */
using System;
using System.Collections.Generic;

using Keysight.SA.Data;
using BriroDor.MAC;
using BriroDor.MAC.Sequencer;
using MAC = BriroDor.MAC;

using BriroDor.Measurements.CodeDomainWcdma;
using BriroDor.Measurements.WcdmaEnums;
using BriroDor.Measurements.TestModel;
using BriroDor.Utils;

using BriroDor.Measurements.DemodMeasUtil;
using WcdmaDemodCommon = BriroDor.MAC.WcdmaDemodCommon;
using MeasResultsType = BriroDor.Measurements.WcdmaEnums.MeasResultsType;
using SpectrumType = BriroDor.Measurements.WcdmaEnums.SpectrumType;
using FrequencyToleranceRangeType = BriroDor.Measurements.WcdmaEnums.FrequencyToleranceRangeType;
using TimingEstimationType = BriroDor.Measurements.WcdmaEnums.TimingEstimationType;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// The parameter fields bound in Initialize are the state shared by SetupToMac and the
    /// range-adjustment helpers.
    /// </summary>
    internal class FlexCapWcdmaLBerMeasurement : FlexCapLeasedMeasurementBase
    {
        /// <summary>
        /// Sets the length of the default reference pattern below; nothing in this class checks
        /// that a pattern supplied through the setter has this length.
        /// </summary>
        public const int MAX_NUM_OF_DTCH_BITS = 244;

        // FlexCap's LBER
        public WcdmaLoopbackBerInterface WcdmaLBerInterface { get { return m_MacInterface as WcdmaLoopbackBerInterface; } }

        /// <summary>
        /// Starts as 244 false entries because bool arrays default to false, and it stays that way
        /// until a caller assigns a pattern.
        /// </summary>
        private bool[] m_ReferenceDTCHBitsPattern = new bool[MAX_NUM_OF_DTCH_BITS];

        /// <summary>
        /// The getter and setter expose the same array instance, and SetupToMac passes that
        /// reference to the interface, so changing the returned array changes what the next
        /// SetupToMac sends.
        /// </summary>
        public bool[] ReferenceDTCHBitsPattern
        {
            get { return m_ReferenceDTCHBitsPattern; }
            set { m_ReferenceDTCHBitsPattern = value; }
        }


        /// <summary>
        /// Plain field, not tied to the data dictionary; it defaults to false and reaches the
        /// interface only at the end of SetupToMac.
        /// </summary>
        private bool m_showTFCIAndCRCFlag;
        public bool ShowTFCIAndCRCFlag
        {
            get { return m_showTFCIAndCRCFlag; }
            set { m_showTFCIAndCRCFlag = value; }
        }

        /// <summary>
        /// Defaults to true, so TFCI auto-detection is requested unless a caller clears it before
        /// SetupToMac.
        /// </summary>
        private bool m_autoDetectTFCIFlag = true;
        public bool AutoDetectTFCIFlag
        {
            get { return m_autoDetectTFCIFlag; }
            set { m_autoDetectTFCIFlag = value; }
        }

        /// <summary>
        /// Forwarded unchanged as TFCIWordInput; the starting value 3 is used until a caller
        /// assigns another.
        /// </summary>
        private int m_TFCIWordInput = 3;
        public int TFCIWordInput
        {
            get { return m_TFCIWordInput; }
            set { m_TFCIWordInput = value; }
        }

        /// <summary>
        /// Passes the two fixed names and the loopback interface to the base class; SetupToMac
        /// later reads the interface back from m_MacInterface with an as cast.
        /// </summary>
        public FlexCapWcdmaLBerMeasurement(MAC.Sequencer.WcdmaLoopbackBerInterface lBerInterface) : base("LBER", "CDP", lBerInterface) { }

        /// <summary>
        /// Binds each parameter field to its data-dictionary entry; whatever SafeBind returns is
        /// narrowed with as, so an entry of another type leaves the field null, and SetupToMac or
        /// the range update that touches it would then throw NullReferenceException.
        /// </summary>
        protected override void Initialize()
        {
            m_syncTypeBs = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.SyncTypeBs, typeof(IEnumParameter)) as IEnumParameter;
            m_syncTypeMs = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.SyncTypeMs, typeof(IEnumParameter)) as IEnumParameter;
            m_syncSymbolRate = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.SyncSymbolRate, typeof(IIntParameter)) as IIntParameter;
            m_syncCodeNumber = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.SyncCodeNumber, typeof(IIntParameter)) as IIntParameter;
            m_slotFormat = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.SlotFormat, typeof(IEnumParameter)) as IEnumParameter;
            // Looked up through DisplayNameStrings rather than NameStrings; in this class the
            // value is only used to reset symbol-rate limits after a recall.
            m_codeDomainCompositeSymbolRate = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.DisplayNameStrings.CodeDomainCompositeSymbolRate, typeof(IIntParameter)) as IIntParameter;
            m_prachPreambleSignature = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.PrachPreambleSignature, typeof(IIntParameter)) as IIntParameter;
            m_prachPreambleSignatureAuto = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.PrachPreambleSignatureAuto, typeof(IBooleanParameter)) as IBooleanParameter;
            m_primaryScrambleCode = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.PrimaryScrambleCode, typeof(IIntParameter)) as IIntParameter;
            m_primaryScrambleCodeAuto = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.PrimaryScrambleCodeAuto, typeof(IBooleanParameter)) as IBooleanParameter;
            m_scrambleCodeOffset = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.ScrambleCodeOffset, typeof(IIntParameter)) as IIntParameter;
            m_scrambleCodeType = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.ScrambleCodeType, typeof(IEnumParameter)) as IEnumParameter;
            // Bound by literal names rather than NameStrings constants, so a renamed dictionary
            // entry must be changed here as well; the integer is sent unchanged as the uplink long
            // scrambling code.
            m_scrambleCode = DicUtil.SafeBind(DataDictionary, "Scramble Code", typeof(IIntParameter)) as IIntParameter;
            m_scrambleCodeHex = DicUtil.SafeBind(DataDictionary, "Scramble Code Hex", typeof(IStringParameter)) as IStringParameter;
            m_captureIntervalScpi = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.CaptureIntervalScpi, typeof(IDoubleParameter)) as IDoubleParameter;
            // Also bound by literal names; SetupToMac sends the alpha narrowed to float and the
            // RRC flag inverted as SkipRxFilter.
            m_filterAlpha = DicUtil.SafeBind(DataDictionary, "Filter Alpha", typeof(IDoubleParameter)) as IDoubleParameter;
            m_rrcFilter = DicUtil.SafeBind(DataDictionary, "RRC Filter", typeof(IBooleanParameter)) as IBooleanParameter;
            m_chipRate = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.ChipRate, typeof(IFrequencyParameter)) as IFrequencyParameter;
            m_measType = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.MeasType, typeof(IEnumParameter)) as IEnumParameter;
            m_symbolRate = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.SymbolRate, typeof(IIntParameter)) as IIntParameter;
            m_codeNumber = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.CodeNumber, typeof(IIntParameter)) as IIntParameter;
            m_modScheme = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.ModScheme, typeof(IEnumParameter)) as IEnumParameter;
            m_iqBranch = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.IqBranch, typeof(IEnumParameter)) as IEnumParameter;
            // Interval and offset limits are not fixed here; SetMinMaxValuesForSaveRecall derives
            // them from the capture interval.
            m_measInterval = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.MeasInterval, typeof(IIntParameter)) as IIntParameter;
            m_measOffset = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.MeasOffset, typeof(IIntParameter)) as IIntParameter;
            m_spectrum = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.Spectrum, typeof(IEnumParameter)) as IEnumParameter;
            m_activeSetThreshold = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.ActiveSetThreshold, typeof(IDoubleParameter)) as IDoubleParameter;
            m_activeSetThresholdAuto = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.ActiveSetThresholdAuto, typeof(IBooleanParameter)) as IBooleanParameter;
            m_dtxBurstDetect = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.DtxBurstDetect, typeof(IBooleanParameter)) as IBooleanParameter;
            m_txDiversityIqAxisRotationFp = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.TxDiversityIqAxisRotationFp, typeof(IEnumParameter)) as IEnumParameter;
            m_txDiversityIqAxisRotationScpi = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.TxDiversityIqAxisRotationScpi, typeof(IDoubleParameter)) as IDoubleParameter;
            m_pichCodeNumber = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.PichCodeNumber, typeof(IIntParameter)) as IIntParameter;
            m_frequencyCompensation = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.FrequencyCompensation, typeof(IBooleanParameter)) as IBooleanParameter;
            m_phaseCompensation = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.PhaseCompensation, typeof(IBooleanParameter)) as IBooleanParameter;
            m_frequencyErrorToleranceRange = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.FrequencyErrorToleranceRange, typeof(IEnumParameter)) as IEnumParameter;
            m_schSuppression = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.SchSuppression, typeof(IBooleanParameter)) as IBooleanParameter;
            m_multiChannelEstimator = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.MultiChannelEstimator, typeof(IBooleanParameter)) as IBooleanParameter;
            m_timingEstimation = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.TimingEstimation, typeof(IEnumParameter)) as IEnumParameter;
            m_tDpch = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.TDpch, typeof(IIntParameter)) as IIntParameter;
            m_tDpchAuto = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.TDpchAuto, typeof(IBooleanParameter)) as IBooleanParameter;
            m_packedMode = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.PackedMode, typeof(IEnumParameter)) as IEnumParameter;
            m_demodBitsFormat = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.DemodBitsFormat, typeof(IEnumParameter)) as IEnumParameter;
            m_syncStartSlot = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.SyncStartSlot, typeof(IIntParameter)) as IIntParameter;
            m_syncStartSlotEnable = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.SyncStartSlotEnable, typeof(IBooleanParameter)) as IBooleanParameter;
            m_tHsDpcch = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.THsDpcch, typeof(IIntParameter)) as IIntParameter;
            m_michCodeNumber = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.MichCodeNumber, typeof(IIntParameter)) as IIntParameter;
            m_michCodeNumberEnable = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.MichCodeNumberEnable, typeof(IBooleanParameter)) as IBooleanParameter;
            m_uplinkDpchConfig = DicUtil.SafeBind(DataDictionary, BriroDor.Measurements.CodeDomainWcdma.NameStrings.ULDpchConfig, typeof(IEnumParameter)) as IEnumParameter;

            // Assigns the symbol-boundary and custom active channel fields; SetupToMac reads both
            // symbol-boundary fields, so they are null until this runs.
            GetReferenceDataObjectsForTestModel();  // test model specific objects
        }


        /// <summary>
        /// Copies current parameter values to the interface in fixed sections, from basics and
        /// symbol boundary through sync, filtering, scrambling, detection, demod analysis and
        /// compensation, to the LBER-specific properties. Downlink and uplink write different
        /// properties, so a property set for only one direction keeps whatever value the interface
        /// already held.
        /// </summary>
        public override void SetupToMac()
        {
            // Every assignment below goes through this reference; if m_MacInterface holds anything
            // other than a WcdmaLoopbackBerInterface, the as cast yields null.
            WcdmaLoopbackBerInterface wcdmaLBerInterface = this.m_MacInterface as WcdmaLoopbackBerInterface;

            // -- Measurement Basic
            bool isBaseCap = FlexCapCommonFunctions.IsBase(m_Dict);
            // The base/mobile decision drives nearly every later branch: base means downlink
            // analysis, otherwise uplink.
            if (isBaseCap)
            {
                wcdmaLBerInterface.RadioLink = "WCDMADownlink";
            }
            else
            {
                wcdmaLBerInterface.RadioLink = "WCDMAUplink";
            }

            bool isHSDPAEnabled = FlexCapCommonFunctions.IsHsdpaEnabled(m_Dict);
            wcdmaLBerInterface.EnableHSDPAFeatures = isHSDPAEnabled;
            // Provisional zero; the offset from m_measOffset overwrites it near the end of this
            // method.
            wcdmaLBerInterface.DemodAnalysisPCGOffset = 0;
            
            // Fixed per direction, 8 for downlink and 2 for uplink, independent of any parameter.
            int codeLevelForPkCDE = isBaseCap ? 8 : 2;
            wcdmaLBerInterface.CodeLevelForPkCDE = codeLevelForPkCDE;

            wcdmaLBerInterface.SignalChipRate = (float)m_chipRate.Value;

            MeasResultsType measResultsTypeValue = (MeasResultsType)m_measType.Value;
            wcdmaLBerInterface.MeasResultsType = measResultsTypeValue;

            SpectrumType spectrumValue = (SpectrumType)m_spectrum.Value;
            // True only for the INVERT spectrum setting, while SyncWithInvertedSCH is set true in
            // both directions.
            wcdmaLBerInterface.SpectralInversion = (spectrumValue == SpectrumType.INVERT) ? true : false;
            wcdmaLBerInterface.SyncWithInvertedSCH = true;

            // The minimum level also depends on HSDPA and goes to the downlink or the uplink
            // property, while the maximum goes to one shared property; the minimum is reused below
            // to build user-entry active flag vectors.
            int minSpreadingCodeLevel = FlexCapCommonFunctions.MinSpreadingCodeLevel(isBaseCap, isHSDPAEnabled);
            int maxSpreadingCodeLevel = FlexCapCommonFunctions.MaxSpreadingCodeLevel(isBaseCap);

            if (isBaseCap)
                wcdmaLBerInterface.MinimumCodeLevelDownlink = minSpreadingCodeLevel;
            else
                wcdmaLBerInterface.MinimumCodeLevelUplink = minSpreadingCodeLevel;

            wcdmaLBerInterface.MaximumCodeLevel = maxSpreadingCodeLevel;

            // -- Symbol Boundary
            if (isBaseCap)
            {
                // Auto_Detect lets active channels be identified automatically or against the
                // manual dB threshold, Custom builds the active flags from the custom channel
                // list, and any other value is treated as a standard test model whose flags come
                // from GetStandardActiveFlagUserEntryV.
                TestModelWcdmaBsType symbolBoundaryTpe = (TestModelWcdmaBsType)m_symbolBoundaryBs.Value;
                bool isActiveSetThresholdAuto = m_activeSetThresholdAuto.Value;
                if (symbolBoundaryTpe == TestModelWcdmaBsType.Auto_Detect)
                {
                    // The threshold is sent only in MANUAL mode; in AUTO mode
                    // ActiveIDPowerThresholdInDB keeps its earlier value.
                    if (isActiveSetThresholdAuto)
                    {
                        // AUTO
                        wcdmaLBerInterface.ActiveIDMode = (int)GpsaTypes.ActiveIDModeType.AUTO;
                    }
                    else
                    {
                        // MANUAL
                        wcdmaLBerInterface.ActiveIDMode = (int)GpsaTypes.ActiveIDModeType.MANUAL;
                        wcdmaLBerInterface.ActiveIDPowerThresholdInDB = (float)m_activeSetThreshold.Value;
                    }

                    // ModFormat Mode is always Auto
                    wcdmaLBerInterface.ModFormatIDMode = (int)MAC.Cdma2kDemodCommon.ModFormatIDModeType.AUTO;
                }
                else if (symbolBoundaryTpe == TestModelWcdmaBsType.Custom)
                {
                    // USER_ENTRY
                    wcdmaLBerInterface.ActiveIDMode = (int)GpsaTypes.ActiveIDModeType.USER_ENTRY;
                    wcdmaLBerInterface.ActiveFlagUserEntryV = FlexCapCommonFunctions.GetCustomActiveFlagUserEntryV(m_Dict, isBaseCap, minSpreadingCodeLevel);

                    wcdmaLBerInterface.ModFormatIDMode = (int)MAC.Cdma2kDemodCommon.ModFormatIDModeType.USER_ENTRY;
                    // With user-entered active flags the modulation format is also user entry, and
                    // an empty vector is supplied for it.
                    wcdmaLBerInterface.ModFormatUserEntryV = new float[0];
                }
                else
                {
                    // USER_ENTRY
                    wcdmaLBerInterface.ActiveIDMode = (int)GpsaTypes.ActiveIDModeType.USER_ENTRY;
                    wcdmaLBerInterface.ActiveFlagUserEntryV = FlexCapCommonFunctions.GetStandardActiveFlagUserEntryV(symbolBoundaryTpe, minSpreadingCodeLevel);

                    wcdmaLBerInterface.ModFormatIDMode = (int)MAC.Cdma2kDemodCommon.ModFormatIDModeType.USER_ENTRY;
                    wcdmaLBerInterface.ModFormatUserEntryV = new float[0];
                }
            }
            else
            {
                // Uplink has no standard-model branch: any value other than Auto_Detect takes its
                // active flags from the custom list, and the modulation format stays AUTO in both
                // cases.
                TestModelWcdmaMsType symbolBoundaryTpe = (TestModelWcdmaMsType)m_symbolBoundaryMs.Value;
                bool isActiveSetThresholdAuto = m_activeSetThresholdAuto.Value;

                if (symbolBoundaryTpe == TestModelWcdmaMsType.Auto_Detect)
                {
                    if (isActiveSetThresholdAuto)
                    {
                        // AUTO
                        wcdmaLBerInterface.ActiveIDMode = (int)GpsaTypes.ActiveIDModeType.AUTO;
                    }
                    else
                    {
                        // MANUAL
                        wcdmaLBerInterface.ActiveIDMode = (int)GpsaTypes.ActiveIDModeType.MANUAL;
                        wcdmaLBerInterface.ActiveIDPowerThresholdInDB = (float)m_activeSetThreshold.Value;
                    }
                }
                else
                {
                    // USER_ENTRY
                    wcdmaLBerInterface.ActiveIDMode = (int)GpsaTypes.ActiveIDModeType.USER_ENTRY;
                    wcdmaLBerInterface.ActiveFlagUserEntryV = FlexCapCommonFunctions.GetCustomActiveFlagUserEntryV(m_Dict, isBaseCap, minSpreadingCodeLevel);
                }

                // ModFormat Mode is always Auto
                wcdmaLBerInterface.ModFormatIDMode = (int)MAC.Cdma2kDemodCommon.ModFormatIDModeType.AUTO;
            }

            // -- Sync Type
            if (isBaseCap)
            {
                // The dictionary sync type is mapped to the MAC downlink sync mode; fine timing
                // comes from the fineTimingFlag entry only for symbol-based and
                // scrambling-code-based sync and is forced off otherwise.
                WcdmaDemodCommon.NextBopSyncModeDownlinkType syncType = FlexCapCommonFunctions.SyncTypeIdForMacDownlink((BriroDor.Measurements.WcdmaEnums.DemodSyncTypeBs)m_syncTypeBs.Value);
                wcdmaLBerInterface.SyncModeSelectionDownlink = (int)syncType;

                if (syncType == WcdmaDemodCommon.NextBopSyncModeDownlinkType.SymbolBasedSync ||
                    syncType == WcdmaDemodCommon.NextBopSyncModeDownlinkType.ScramblingCodeBasedSync)
                {
                    // for BS : for SymbolBased, ScrambleCodeBased
                    IBooleanParameter fineTimingFlag = DataDictionary.SafeGet<IBooleanParameter>("fineTimingFlag");
                    wcdmaLBerInterface.FineTimingFlag = fineTimingFlag.Value;
                }
                else
                {
                    // for other types
                    wcdmaLBerInterface.FineTimingFlag = false;
                }

                // syncConfig and fineTimingFlag are fetched by name on each call instead of being
                // bound in Initialize.
                IEnumParameter syncConfig = DataDictionary.SafeGet<IEnumParameter>("syncConfig");
                wcdmaLBerInterface.SyncConfig = (int)syncConfig.Value;
                // Converts the sync symbol rate to a code level with WcdmaCommonUtil.GetCodeLevel;
                // the demod analysis code below uses WcdmaDemodCommon.GetCodeLevel instead.
                wcdmaLBerInterface.SymbolBasedSyncCodeLevel = WcdmaCommonUtil.GetCodeLevel(m_syncSymbolRate.Value);
                wcdmaLBerInterface.SymbolBasedSyncCodeIndex = m_syncCodeNumber.Value;
            }
            else
            {
                // The same parameter value is read through two enum types,
                // WcdmaEnums.DemodSyncTypeMs for this mapping and CodeDomainWcdma.DemodSyncTypeMs
                // for the EDPCCH and PRACH_MESSAGE checks below, so those checks compare
                // underlying integers.
                WcdmaDemodCommon.NextBopSyncModeUplinkType syncType = FlexCapCommonFunctions.SyncTypeIdForMacUplink(m_Dict, (BriroDor.Measurements.WcdmaEnums.DemodSyncTypeMs)m_syncTypeMs.Value);
                wcdmaLBerInterface.SyncModeSelectionUplink = (int)syncType;

                if ((BriroDor.Measurements.CodeDomainWcdma.DemodSyncTypeMs)m_syncTypeMs.Value == BriroDor.Measurements.CodeDomainWcdma.DemodSyncTypeMs.EDPCCH)
                {
                    // For EDPCCH sync the symbol-based code level and index are fixed at 8 and 1,
                    // ignoring the sync symbol rate and code number parameters; other uplink sync
                    // types leave these two properties unwritten here.
                    int syncSymbolRate = 8;
                    int syncCodeNumber = 1;

                    wcdmaLBerInterface.SymbolBasedSyncCodeLevel = syncSymbolRate;
                    wcdmaLBerInterface.SymbolBasedSyncCodeIndex = syncCodeNumber;
                }

                // Uplink never uses fine timing, whatever the sync type.
                wcdmaLBerInterface.FineTimingFlag = false;

                if ((BriroDor.Measurements.CodeDomainWcdma.DemodSyncTypeMs)m_syncTypeMs.Value == BriroDor.Measurements.CodeDomainWcdma.DemodSyncTypeMs.PRACH_MESSAGE)
                {
                    // The preamble signature is sent only for PRACH message sync and is resolved
                    // by the helper from the dictionary.
                    wcdmaLBerInterface.PreambleSignature = FlexCapCommonFunctions.GetPrachPreambleSignature(m_Dict);
                }
            }

            // -- Slot by Slot Sync Enable?
            bool syncStartSlotOption = m_syncStartSlotEnable.Value;
            // Enabling the sync start slot switches to slot-by-slot analysis; the desired slot
            // index is sent only then, so in burst-by-burst mode the interface keeps its prior
            // slot index.
            WcdmaDemodCommon.AnalysisModeEnum analysisMode = syncStartSlotOption ? WcdmaDemodCommon.AnalysisModeEnum.SLOT_BY_SLOT : WcdmaDemodCommon.AnalysisModeEnum.BURST_BY_BURST;
            wcdmaLBerInterface.AnalysisMode = (int)analysisMode;

            if (syncStartSlotOption)
            {
                wcdmaLBerInterface.DesiredSlotIndex = m_syncStartSlot.Value;
            }

            // -- RRC Filter and Alpha
            wcdmaLBerInterface.SkipRxFilter = !m_rrcFilter.Value;
            wcdmaLBerInterface.Alpha = (float)m_filterAlpha.Value;



            // -- Scarmbling Code
            if (isBaseCap)
            {
                // The downlink scrambling code is packed into one number as type times 8192, plus
                // primary code times 16, plus offset: type 1, primary 2 and offset 3 give 8192 +
                // 32 + 3 = 8227. The parts stay separable only while the offset is below 16 and
                // primary times 16 stays below 8192.
                int combinedScrambleCode =
                    ((int)m_scrambleCodeType.Value * 8192) +
                    (m_primaryScrambleCode.Value * 16) +
                    (m_scrambleCodeOffset.Value);

                wcdmaLBerInterface.DownlinkPrimaryScramblingCodeNumber = combinedScrambleCode;
            }
            else
            {
                // Uplink sends the single Scramble Code parameter unchanged; type, primary code
                // and offset play no part.
                wcdmaLBerInterface.UplinkLongScramblingCodeNumber = m_scrambleCode.Value;
            }

            // -- UL Sync Slot Format
            if (!isBaseCap)
            {
                // The slot format text is built by the helper from the Ms sync type and slot
                // format entries and is sent as SyncSlotFormat for uplink only.
                string syncTypeMs = FlexCapCommonFunctions.GetSlotFormatInText(m_Dict,
                    BriroDor.Measurements.CodeDomainWcdma.NameStrings.SyncTypeMs,
                    BriroDor.Measurements.CodeDomainWcdma.NameStrings.SlotFormat);

                wcdmaLBerInterface.SyncSlotFormat = syncTypeMs;
            }

            // -- Frequency Error Tolerance Range
            FrequencyToleranceRangeType frequencyToleranceRangeType = (FrequencyToleranceRangeType)m_frequencyErrorToleranceRange.Value;
            // Only the WIDE tolerance range turns on pre-frequency estimation; every other range
            // leaves it off.
            bool wideFreqTolerance = (frequencyToleranceRangeType == FrequencyToleranceRangeType.WIDE);
            wcdmaLBerInterface.DoPreFrequencyEstimationFlag = wideFreqTolerance;

            // -- TDPCH Number in Symbols
            bool tDPCHDetectionAuto = m_tDpchAuto.Value;

            if (isBaseCap)
            {
                TDpchDetectionModeType tDpchDetectionMode;

                // FULL_AUTO leaves TDPCHUserEntryValue untouched; only the manual setting sends
                // the TDPCH value.
                if (tDPCHDetectionAuto)
                {
                    tDpchDetectionMode = TDpchDetectionModeType.FULL_AUTO;
                }
                else
                {
                    tDpchDetectionMode = TDpchDetectionModeType.USER_ENTRY;
                    wcdmaLBerInterface.TDPCHUserEntryValue = m_tDpch.Value;
                }
                wcdmaLBerInterface.TDPCHDetectionMode = (int)tDpchDetectionMode;
            }
            // For Uplink, HSDPCCH Detection Mode is always user entry
            else
            {
                // Uplink reuses the TDPCH properties for T_HS-DPCCH: the mode comes from the
                // HS-DPCCH enum cast to int, and the user entry is the T_HS-DPCCH value.
                wcdmaLBerInterface.TDPCHDetectionMode = (int)WcdmaDemodCommon.HSDPCCHDetectionModeType.USER_ENTRY;
                wcdmaLBerInterface.TDPCHUserEntryValue = m_tHsDpcch.Value;
            }

            // -- Other Downlink Spreading Codes (MICH Code Number and PICH Code Number)

            if (isBaseCap)
            {
                // Auto-> Search ON and user entry has power, auto motion
                wcdmaLBerInterface.SuppressSCHFlag = m_schSuppression.Value;
            }
            // The multi-channel estimator applies in both directions, while SCH suppression above
            // is sent only for downlink.
            wcdmaLBerInterface.UseMultiChannelEstimator = m_multiChannelEstimator.Value;

            TimingEstimationType timingEstimation = (TimingEstimationType)m_timingEstimation.Value;
            // Multi-channel timing compensation is enabled only when timing estimation is CHANNEL.
            bool isTimingEstimationChannel = (timingEstimation == TimingEstimationType.CHANNEL) ? true : false;
            wcdmaLBerInterface.EnableMultiChannelTimingCompensation = isTimingEstimationChannel;

            // -- DPCH Burst Detect


            bool dtxBurstDetect = m_dtxBurstDetect.Value;

            if (isBaseCap)
            {
                // Downlink burst detection sets both the power and the I-or-Q burst flags to 1
                // when on and to 0 when off.
                if (dtxBurstDetect)
                {
                    wcdmaLBerInterface.PowerBurst = 1;
                    wcdmaLBerInterface.IorQBurst = 1;
                }
                else
                {
                    wcdmaLBerInterface.PowerBurst = 0;
                    wcdmaLBerInterface.IorQBurst = 0;
                }
            }
            else
            {
                if (dtxBurstDetect)
                {
                    // Uplink only drives the HS-DPCCH burst flag.
                    wcdmaLBerInterface.HSDPCCHBurst = 1;
                }
                else
                {
                    wcdmaLBerInterface.HSDPCCHBurst = 0;
                }
                // we   dont have onsset power parmaeter for UL
            }
            // Both flags are set true regardless of any parameter.
            wcdmaLBerInterface.EvmIncludingIQOffset = true;
            wcdmaLBerInterface.MultiCarrierFilter = true;

            // The analysis code level comes from the symbol rate and the index from the code
            // number; SetMinMaxValuesForSaveRecall keeps the code number range tied to the same
            // symbol rate.
            int demodAnalysisCodeLevel = WcdmaDemodCommon.GetCodeLevel(m_symbolRate.Value);
            int demodAnalysisCodeIndex = m_codeNumber.Value;

            wcdmaLBerInterface.DemodAnalysisCodeLevel = demodAnalysisCodeLevel;
            wcdmaLBerInterface.DemodAnalysisCodeIndex = demodAnalysisCodeIndex;

            string demodAnalysisIQPart;

            if (!isBaseCap)
            {
                // Uplink maps the IQ branch to I_PART, Q_PART or IQ_PART, with any value other
                // than I_PHASE and Q_PHASE falling to IQ_PART; downlink always uses IQ_PART.
                DemodIqBranchType iqBranchType = (DemodIqBranchType)m_iqBranch.Value;

                if (iqBranchType == DemodIqBranchType.I_PHASE)
                {
                    demodAnalysisIQPart = "I_PART";
                }
                else if (iqBranchType == DemodIqBranchType.Q_PHASE)
                {
                    demodAnalysisIQPart = "Q_PART";
                }
                else
                {
                    demodAnalysisIQPart = "IQ_PART";
                }
            }
            else
            {
                // BS allways use IQ
                demodAnalysisIQPart = "IQ_PART";
            }

            wcdmaLBerInterface.DemodAnalysisIQPart = demodAnalysisIQPart;

            // -- Measure Interval/Offset
            int measOffset = m_measOffset.Value;
            int measInterval = m_measInterval.Value;

            // Interval and offset are counted in the units noted on their fields, and their limits
            // come from the capture interval; this offset replaces the zero written earlier.
            wcdmaLBerInterface.DemodAnalysisPCGInterval = measInterval;
            wcdmaLBerInterface.DemodAnalysisPCGOffset = measOffset;

            // -- Spectrum  not available in LBER

            // -- Base TX Diversity IQ axis Rotation
            float rotation = (float)m_txDiversityIqAxisRotationScpi.Value;
            // The rotation is taken from the SCPI double parameter, not from the front-panel enum,
            // and is sent for both directions.
            wcdmaLBerInterface.ChannelAnalysisPhaseOffset = rotation;

            // -- Frequency/Phase Compensation
            wcdmaLBerInterface.DisableFrequencyCompensation = !(m_frequencyCompensation.Value);
            // The interface takes disable flags, so both compensation enable parameters are
            // negated.
            wcdmaLBerInterface.DisablePhaseCompensation = !(m_phaseCompensation.Value);

            // UL DPCH Config
            if (!isBaseCap)
            {
                BriroDor.Measurements.CodeDomainWcdma.UplinkDpchConfigType uplinkConfigType = (BriroDor.Measurements.CodeDomainWcdma.UplinkDpchConfigType)m_uplinkDpchConfig.Value;

                // Uplink configuration is translated enum to enum, and an unrecognized value falls
                // back to UL_DPCH_CONF1.
                wcdmaLBerInterface.UplinkDpchConfigType = GetUplinkDpchConfigForMac(uplinkConfigType);
            }

            // -- PICH code number and MICH code number
            if (isBaseCap)
            {
                // The PICH and MICH indices and the MICH enable flag are downlink only.
                wcdmaLBerInterface.PichCodeIndex = m_pichCodeNumber.Value;
                wcdmaLBerInterface.MichCodeIndex = m_michCodeNumber.Value;
                wcdmaLBerInterface.MichCodeEnable = m_michCodeNumberEnable.Value;
            }

            // -- Slot by Slot Freq Compen
            if (isBaseCap)
            {
                // Slot-by-slot frequency compensation stays enabled only for uplink without HSDPA;
                // downlink and HSDPA uplink disable it.
                wcdmaLBerInterface.DisableSlotBySlotFreqCompen = true;
            }
            else if (isHSDPAEnabled)
            {
                wcdmaLBerInterface.DisableSlotBySlotFreqCompen = true;
            }
            else
            {
                wcdmaLBerInterface.DisableSlotBySlotFreqCompen = false;
            }

            // Bit packing is always disabled here.
            wcdmaLBerInterface.DemodBitsPackMode = WcdmaDemodCommon.DemodBitsPackModeType.DISABLE;


            // -- Sync Slot Format
            int codeLevel1 = WcdmaCommonUtil.GetCodeLevel(DDUtil.ExtractIntVal(m_Dict, "S-CCPCH Sync Symbol Rate"));
            // The S-CCPCH sync code level, derived from its symbol rate through
            // WcdmaCommonUtil.GetCodeLevel, and this code number are read by name and sent for
            // both directions.
            int codeIndex2 = DDUtil.ExtractIntVal(m_Dict, "S-CCPCH Sync Code Number");

            wcdmaLBerInterface.SCCPCHCodeLevel = codeLevel1;
            wcdmaLBerInterface.SCCPCHCodeIndex = codeIndex2;

            // The four LBER-specific properties are forwarded last, and the reference pattern goes
            // over as the same array reference.
            wcdmaLBerInterface.ReferenceDTCHBitsPattern = m_ReferenceDTCHBitsPattern;
            wcdmaLBerInterface.ShowTFCIAndCRCFlag = m_showTFCIAndCRCFlag;
            wcdmaLBerInterface.AutoDetectTFCIFlag = m_autoDetectTFCIFlag;
            wcdmaLBerInterface.TFCIWordInput = m_TFCIWordInput;
        }

        /// <summary>
        /// Reads the symbol-boundary and custom active channel entries through m_Dict with direct
        /// casts, unlike the as-based binding in Initialize, so an entry of another type throws
        /// InvalidCastException here instead of leaving a null field. The BTS and MS key spellings
        /// differ, for example SymbolRate versus Symbol Rate, so each must match its dictionary
        /// entry exactly.
        /// </summary>
        private void GetReferenceDataObjectsForTestModel()
        {
            // -- test model specific
            //Reference from BS
            m_symbolBoundaryBs = (IEnumParameter)m_Dict["Symbol Boundary BTS"];
            m_customActiveChListBsSymbolRate = (IIntParameterArray)m_Dict["Custom Active Ch List SymbolRate BTS"];
            m_customActiveChListBsCodeNumber = (IIntParameterArray)m_Dict["Custom Active Ch List CodeNumber BTS"];
            m_customActiveChListBsModScheme = (IEnumParameterArray)m_Dict["Custom Active Ch List ModScheme BTS"];
            m_numberOfCustomActiveChannelsBs = (IIntParameter)m_Dict["Number Of Custom Active Channels BTS"];

            //Reference from MS
            m_symbolBoundaryMs = (IEnumParameter)m_Dict["Symbol Boundary MS"];
            m_customActiveChListMsSymbolRate = (IIntParameterArray)m_Dict["Custom Active Ch List Symbol Rate MS"];
            m_customActiveChListMsCodeNumber = (IIntParameterArray)m_Dict["Custom Active Ch List Code Number MS"];
            m_customActiveChListMsIqPhase = (IEnumParameterArray)m_Dict["Custom Active Ch List IQ Phase MS"];
            m_numberOfCustomActiveChannelsMs = (IIntParameter)m_Dict["Number Of Custom Active Channels Ms"];
        }

        /// <summary>
        /// After a state recall, rebuilds the value limits from the recalled capture interval and
        /// link direction instead of relying on earlier limits.
        /// </summary>
        protected override void HandleNonClippingListAfterRecallState(object sender, EventArgs e)
        {
            SetMinMaxValuesForSaveRecall();
        }

        /// <summary>
        /// Recomputes limits in dependency order: each code number range is set after its symbol
        /// rate's range and is derived from that symbol rate's current value.
        /// </summary>
        private void SetMinMaxValuesForSaveRecall()
        {
            // update min/max value for offset and interval
            int numOfSubframes = (int)(m_captureIntervalScpi.Value * 15);//MEAS_INTV_mS/WCDMA_MIN_SF_DURATION_mS

            // numOfSubframes is the capture interval value times 15, truncated: 1 gives 15, so
            // offset 0 to 14 and interval 1 to 15, while 2.5 gives 37.5, truncated to 37, so
            // offset 0 to 36 and interval 1 to 37.
            m_measOffset.MaxValue = numOfSubframes - 1; // default 14
            m_measOffset.MinValue = 0;
            m_measInterval.MaxValue = numOfSubframes; // default 15
            m_measInterval.MinValue = 1;

            // update min/max values for symbol rate, code number (s-cpich), code number (cd composite), sync symbol rate

            // symbol rate : s-cpich symbol rate, code number, cd composite symbol ratae
            AdjustMinMaxSymbolRate(m_symbolRate);
            AdjustMinMaxCodeNumber(m_codeNumber, m_symbolRate);

            // uplink and downlink separately
            // sync symbol rate : symbol rate (sync), code number (sync)
            AdjustMinMaxSymbolRate(m_syncSymbolRate);
            // The sync symbol rate and code number get the same direction-dependent limits as the
            // analysis pair.
            AdjustMinMaxCodeNumber(m_syncCodeNumber, m_syncSymbolRate);

            // symboldate : code domain composite symbol rate
            AdjustMinMaxSymbolRate(m_codeDomainCompositeSymbolRate);

            // below symbolrate only for downlink
            IIntParameter codeNumberSCCPCH = DataDictionary.SafeGet<IIntParameter>("S-CCPCH Sync Code Number");
            // The S-CCPCH entries are fetched by name; only the code number's range is adjusted,
            // from the S-CCPCH symbol rate's current value, and that symbol rate's own limits are
            // left as they are.
            IIntParameter symbolRateSCCPCH = DataDictionary.SafeGet<IIntParameter>("S-CCPCH Sync Symbol Rate");
            AdjustMinMaxCodeNumber(codeNumberSCCPCH, symbolRateSCCPCH);
        }

        // symbol rate ( downlink and uplink )
        private void AdjustMinMaxSymbolRate(IIntParameter symbolRate)
        {
            // The direction is re-read from the dictionary on every call. Downlink allows 7500 to
            // 960000; uplink allows 15000 up to 7500 x 256 = 1920000 with HSDPA, or 7500 x 128 =
            // 960000 without it.
            if (FlexCapCommonFunctions.IsBase(m_Dict))
            {
                symbolRate.MaxValue = 960000;
                symbolRate.MinValue = 7500;
            }
            else
            {
                if (FlexCapCommonFunctions.IsHsdpaEnabled(m_Dict))
                {
                    symbolRate.MaxValue = 7500 * 256;
                }
                else
                {
                    symbolRate.MaxValue = 7500 * 128;
                }
                symbolRate.MinValue = 15000;
            }
        }

        // code number ( downlink and uplink )
        private void AdjustMinMaxCodeNumber(IIntParameter codeNumber, IIntParameter symbolRate)
        {
            // The number of codes at a level is 2 to the power of that level, so valid indices run
            // from 0 to that count minus one; a level of 7 gives 128 codes and a maximum of 127.
            int codeLevel = WcdmaDemodCommon.GetCodeLevel(symbolRate.Value);
            int maxCodeNumber = (int)(Math.Pow(2.0, codeLevel));
            codeNumber.MaxValue = maxCodeNumber - 1;
            codeNumber.MinValue = 0;
        }

        // Get Uplink DPCH Config for Mac from enum of CodeDomainWcdma
        private WcdmaDemodCommon.UplinkDpchConfigType GetUplinkDpchConfigForMac(BriroDor.Measurements.CodeDomainWcdma.UplinkDpchConfigType uplinkConfigType)
        {
            // Maps each CodeDomainWcdma uplink DPCH configuration to the MAC value of the same
            // name.
            switch (uplinkConfigType)
            {
                case BriroDor.Measurements.CodeDomainWcdma.UplinkDpchConfigType.UL_DPCH_CONF1:
                    return WcdmaDemodCommon.UplinkDpchConfigType.UL_DPCH_CONF1;
                case BriroDor.Measurements.CodeDomainWcdma.UplinkDpchConfigType.UL_DPCH_CONF2_W_DPDCH:
                    return WcdmaDemodCommon.UplinkDpchConfigType.UL_DPCH_CONF2_W_DPDCH;
                case BriroDor.Measurements.CodeDomainWcdma.UplinkDpchConfigType.UL_DPCH_CONF2_WO_DPDCH:
                    return WcdmaDemodCommon.UplinkDpchConfigType.UL_DPCH_CONF2_WO_DPDCH;
                case BriroDor.Measurements.CodeDomainWcdma.UplinkDpchConfigType.UL_DPCH_CONF3:
                    return WcdmaDemodCommon.UplinkDpchConfigType.UL_DPCH_CONF3;
                // Any other value maps to UL_DPCH_CONF1.
                default:
                    return WcdmaDemodCommon.UplinkDpchConfigType.UL_DPCH_CONF1;
            }
        }

        #region "Add Dict Parameters  for Lber"

        // -- Sync Type
        IEnumParameter m_syncTypeBs = null;
        /// <summary>
        /// Only one of the Bs and Ms sync types is consulted per SetupToMac call, chosen by the
        /// link direction.
        /// </summary>
        IEnumParameter m_syncTypeMs = null;

        IIntParameter m_syncSymbolRate = null;
        /// <summary>
        /// The sync symbol rate and code number feed the downlink symbol-based sync settings, and
        /// their limits are recalculated after a recall.
        /// </summary>
        IIntParameter m_syncCodeNumber = null;

        IEnumParameter m_slotFormat = null;

        // -- common
        IIntParameter m_codeDomainCompositeSymbolRate = null;

        // -- PRACH Preamble Signature Auto
        IIntParameter m_prachPreambleSignature = null;
        IBooleanParameter m_prachPreambleSignatureAuto = null;

        // -- Scramble Code 
        IBooleanParameter m_primaryScrambleCodeAuto = null;
        /// <summary>
        /// For downlink, SetupToMac packs the type, primary code and offset into one scrambling
        /// code number.
        /// </summary>
        IIntParameter m_primaryScrambleCode = null;
        IIntParameter m_scrambleCodeOffset = null;

        IEnumParameter m_scrambleCodeType = null;
        IIntParameter m_scrambleCode = null;
        IStringParameter m_scrambleCodeHex = null;

        // -- Capture Interval furn scrambleCode
        IDoubleParameter m_captureIntervalScpi = null;

        // -- RRC Filter, Alpha
        IDoubleParameter m_filterAlpha = null;
        IBooleanParameter m_rrcFilter = null;

        // -- Chip Rate
        IFrequencyParameter m_chipRate = null;

        // -- Symbol Boundary ( only BS ) 
        IEnumParameter m_symbolBoundaryBs = null;

        // -- active set ( only BS )
        IIntParameterArray m_customActiveChListBsSymbolRate = null;
        IIntParameterArray m_customActiveChListBsCodeNumber = null;
        IEnumParameterArray m_customActiveChListBsModScheme = null;
        IIntParameter m_numberOfCustomActiveChannelsBs = null;

        // -- symbol boundary ( only MS  )
        IEnumParameter m_symbolBoundaryMs = null;

        // -- active set ( only MS )
        IIntParameterArray m_customActiveChListMsSymbolRate = null;
        IIntParameterArray m_customActiveChListMsCodeNumber = null;
        IEnumParameterArray m_customActiveChListMsIqPhase = null;
        IIntParameter m_numberOfCustomActiveChannelsMs = null;

        // -- Meas Type
        IEnumParameter m_measType = null;

        // -- Symbol Rate & Code Number
        IIntParameter m_symbolRate = null;
        IIntParameter m_codeNumber = null;

        // -- Mod Scheme
        IEnumParameter m_modScheme = null;

        // -- IQ Branch
        IEnumParameter m_iqBranch = null;

        // -- Measure Interval/Offset
        IIntParameter m_measInterval = null; // unit : PCG
        /// <summary>
        /// Both limits are reset after a recall: the offset runs from 0 to the subframe count minus
        /// one, and the interval from 1 to the subframe count.
        /// </summary>
        IIntParameter m_measOffset = null;   // unit : PCG

        // -- Spectrum
        IEnumParameter m_spectrum = null;

        // -- Active Set Threshold Auto
        IDoubleParameter m_activeSetThreshold = null;
        /// <summary>
        /// The threshold is sent only when the auto flag is false and the symbol boundary is
        /// Auto_Detect.
        /// </summary>
        IBooleanParameter m_activeSetThresholdAuto = null;

        // -- DPCH Burst Detect
        IBooleanParameter m_dtxBurstDetect = null;

        // -- Base TX Diversity IQ axis Rotation
        IEnumParameter m_txDiversityIqAxisRotationFp = null;
        IDoubleParameter m_txDiversityIqAxisRotationScpi = null;

        // -- PICH code number and MICH code number
        IIntParameter m_pichCodeNumber = null;

        // -- Frequency/Phase Compensation
        IBooleanParameter m_frequencyCompensation = null;
        IBooleanParameter m_phaseCompensation = null;

        // -- Frequency Error Tolerance Range
        IEnumParameter m_frequencyErrorToleranceRange = null;

        // -- Suppress SCH
        IBooleanParameter m_schSuppression = null;

        // -- Multi-Channel Estimator
        IBooleanParameter m_multiChannelEstimator = null;

        // -- Timing Estimation
        IEnumParameter m_timingEstimation = null;

        // -- TDPCH in symbols 
        IIntParameter m_tDpch = null;
        /// <summary>
        /// With the auto flag set, downlink TDPCH detection is FULL_AUTO and m_tDpch is not sent.
        /// </summary>
        IBooleanParameter m_tDpchAuto = null;

        // -- uplink config
        IEnumParameter m_uplinkDpchConfig = null;

        // -- packe mode
        IEnumParameter m_packedMode = null;
        IEnumParameter m_demodBitsFormat = null;

        // -- Multi-Slot Sync 
        IIntParameter m_syncStartSlot = null;
        /// <summary>
        /// When enabled, analysis is slot by slot and m_syncStartSlot is sent as DesiredSlotIndex.
        /// </summary>
        IBooleanParameter m_syncStartSlotEnable = null;

        // -- THs-Dpcch and MICH Coda Number
        IIntParameter m_tHsDpcch = null;
        /// <summary>
        /// T_HS-DPCCH is used only for uplink, through the TDPCH user entry property, while the
        /// MICH number and enable flag are used only for downlink.
        /// </summary>
        IIntParameter m_michCodeNumber = null;
        IBooleanParameter m_michCodeNumberEnable = null;
        #endregion
    }
}
