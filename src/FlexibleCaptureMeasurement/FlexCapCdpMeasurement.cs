/*
 * Sets up a code-domain power analysis for a flexible-capture measurement by turning
 * data-dictionary parameter values into settings on a CdpInterface demodulator. Initialize binds
 * every parameter field once, and SetupToMac later reads those fields and writes each demodulator
 * property. Most setup steps split on the link direction: base station means downlink, mobile
 * means uplink, and the mobile path also depends on whether HSDPA is enabled. Initialize must run
 * before SetupToMac, because setup dereferences the bound fields, including the test-model fields.
 * After a state recall, the allowed ranges of the interval, offset, symbol-rate and code-number
 * parameters are recomputed from the capture interval, link direction and HSDPA state.
 */
using System;
using BriroDor.MAC.Sequencer;
using Keysight.SA.Data;
using BriroDor.Measurements.CodeDomainWcdma;
using DemodBitsPackModeType = BriroDor.Measurements.CodeDomainWcdma.DemodBitsPackModeType;
using BriroDor.MAC;
using BriroDor.Utils;
using BriroDor.Measurements.TestModel;
using BriroDor.Measurements.WcdmaEnums;
using static BriroDor.MAC.WcdmaDemodCommon;
using BriroDor.Measurements.DemodMeasUtil;
using System.Collections.Generic;
using MacUplinkDpchConfigType = BriroDor.MAC.WcdmaDemodCommon.UplinkDpchConfigType;
using MeasResultsType = BriroDor.Measurements.WcdmaEnums.MeasResultsType;
using SpectrumType = BriroDor.Measurements.WcdmaEnums.SpectrumType;
using FrequencyToleranceRangeType = BriroDor.Measurements.WcdmaEnums.FrequencyToleranceRangeType;
using TimingEstimationType = BriroDor.Measurements.WcdmaEnums.TimingEstimationType;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Leased code-domain measurement registered with the base under the name "CDP". It holds typed
    /// handles to dictionary parameters, so setup and range adjustment read current values without
    /// looking each name up again.
    /// </summary>
    internal class FlexCapCdpMeasurement : FlexCapLeasedMeasurementBase
    {
        #region Member Variables
        private IEnumParameter m_syncTypeBs;
        private IEnumParameter m_syncTypeMs;
        private IIntParameter m_syncSymbolRate;
        private IIntParameter m_syncCodeNumber;
        private IIntParameter m_codeDomainCompositeSymbolRate;
        private IEnumParameter m_slotFormat;
        private IIntParameter m_prachPreambleSignature;
        private IBooleanParameter m_prachPreambleSignatureAuto;
        private IBooleanParameter m_primaryScrambleCodeAuto;
        private IIntParameter m_primaryScrambleCode;
        private IIntParameter m_scrambleCodeOffset;
        private IEnumParameter m_scrambleCodeType;
        private IIntParameter m_scrambleCode;
        private IStringParameter m_scrambleCodeHex;
        private IDoubleParameter m_captureIntervalScpi;
        private IDoubleParameter m_filterAlpha;
        private IBooleanParameter m_rrcFilter;
        private IFrequencyParameter m_chipRate;
        /// <summary>
        /// Test-model selector for the base station. It is bound by a plain indexer in
        /// GetReferenceDataObjectsForTestModel rather than by SafeBind, and its value picks the
        /// active-set branch in SetupToMac.
        /// </summary>
        private IEnumParameter m_symbolBoundaryBs;
        private IIntParameterArray m_customActiveChListBsSymbolRate;
        private IIntParameterArray m_customActiveChListBsCodeNumber;
        private IEnumParameterArray m_customActiveChListBsModScheme;
        private IIntParameter m_numberOfCustomActiveChannelsBs;
        /// <summary>
        /// Test-model selector for the mobile. Only Recommended_Normal is treated specially in
        /// SetupToMac; every other value takes the custom active-channel path.
        /// </summary>
        private IEnumParameter m_symbolBoundaryMs;
        private IIntParameterArray m_customActiveChListMsSymbolRate;
        private IIntParameterArray m_customActiveChListMsCodeNumber;
        private IEnumParameterArray m_customActiveChListMsIqPhase;
        private IIntParameter m_numberOfCustomActiveChannelsMs;
        private IEnumParameter m_measType;
        private IIntParameter m_symbolRate;
        private IIntParameter m_codeNumber;
        private IEnumParameter m_modScheme;
        private IEnumParameter m_iqBranch;
        private IIntParameter m_measInterval;
        private IIntParameter m_measOffset;
        private IEnumParameter m_spectrum;
        private IDoubleParameter m_activeSetThreshold;
        private IBooleanParameter m_activeSetThresholdAuto;
        private IBooleanParameter m_dtxBurstDetect;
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
        #endregion
        #region "Constructors"
        /// <summary>
        /// Passes the fixed measurement name "CDP" and the CDP demodulator interface to the base,
        /// which exposes that interface as m_MacInterface.
        /// </summary>
        public FlexCapCdpMeasurement(CdpInterface cdpInterface) : 
				base("CDP", cdpInterface)
                {
                }
        #endregion

        #region "FlexCapLeasedMeasurementBase Overrides"
        /// <summary>
        /// Binds each parameter field to its dictionary entry through DicUtil.SafeBind, using the
        /// expected interface type for each. Most names come from NameStrings, but a few are
        /// literal strings, and these must match the dictionary names exactly.
        /// </summary>
        protected override void Initialize()
        {           
            m_syncTypeBs = (IEnumParameter) DicUtil.SafeBind(DataDictionary, NameStrings.SyncTypeBs, typeof (IEnumParameter));
            m_syncTypeMs = (IEnumParameter) DicUtil.SafeBind(DataDictionary, NameStrings.SyncTypeMs, typeof(IEnumParameter));
            m_syncSymbolRate = (IIntParameter) DicUtil.SafeBind(DataDictionary, NameStrings.SyncSymbolRate, typeof(IIntParameter));
            m_syncCodeNumber = (IIntParameter) DicUtil.SafeBind(DataDictionary, NameStrings.SyncCodeNumber, typeof(IIntParameter));
            // This one entry is looked up under a DisplayNameStrings name instead of a NameStrings
            // name; its range is later adjusted like the other symbol rates.
            m_codeDomainCompositeSymbolRate = (IIntParameter) DicUtil.SafeBind(DataDictionary, DisplayNameStrings.CodeDomainCompositeSymbolRate, typeof(IIntParameter));
            m_slotFormat = (IEnumParameter) DicUtil.SafeBind(DataDictionary, NameStrings.SlotFormat, typeof(IEnumParameter));
            m_prachPreambleSignature = (IIntParameter) DicUtil.SafeBind(DataDictionary, NameStrings.PrachPreambleSignature, typeof(IIntParameter));
            m_prachPreambleSignatureAuto = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, NameStrings.PrachPreambleSignatureAuto, typeof(IBooleanParameter));
            m_primaryScrambleCode = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.PrimaryScrambleCode, typeof(IIntParameter));
            m_primaryScrambleCodeAuto = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, NameStrings.PrimaryScrambleCodeAuto, typeof(IBooleanParameter));
            m_scrambleCodeOffset = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.ScrambleCodeOffset, typeof(IIntParameter));
            m_scrambleCodeType = (IEnumParameter)DicUtil.SafeBind(DataDictionary, NameStrings.ScrambleCodeType, typeof(IEnumParameter));            
            // Looked up by literal name. SetupToMac feeds its integer value straight into the
            // uplink long scrambling code.
            m_scrambleCode = (IIntParameter) DicUtil.SafeBind(DataDictionary, "Scramble Code", typeof(IIntParameter));
            m_scrambleCodeHex = (IStringParameter) DicUtil.SafeBind(DataDictionary, "Scramble Code Hex", typeof(IStringParameter));
            m_captureIntervalScpi = (IDoubleParameter) DicUtil.SafeBind(DataDictionary, NameStrings.CaptureIntervalScpi, typeof (IDoubleParameter));
            m_filterAlpha = (IDoubleParameter) DicUtil.SafeBind(DataDictionary, "Filter Alpha", typeof(IDoubleParameter));            
            m_rrcFilter = (IBooleanParameter) DicUtil.SafeBind(DataDictionary, "RRC Filter", typeof(IBooleanParameter));            
            m_chipRate = (IFrequencyParameter) DicUtil.SafeBind(DataDictionary, NameStrings.ChipRate, typeof(IFrequencyParameter));            
            m_measType = (IEnumParameter) DicUtil.SafeBind(DataDictionary, NameStrings.MeasType, typeof(IEnumParameter));            
            m_symbolRate = (IIntParameter) DicUtil.SafeBind(DataDictionary, NameStrings.SymbolRate, typeof(IIntParameter));            
            m_codeNumber = (IIntParameter) DicUtil.SafeBind(DataDictionary, NameStrings.CodeNumber, typeof(IIntParameter));            
            m_modScheme = (IEnumParameter) DicUtil.SafeBind(DataDictionary, NameStrings.ModScheme, typeof(IEnumParameter));            
            m_iqBranch = (IEnumParameter) DicUtil.SafeBind(DataDictionary, NameStrings.IqBranch, typeof(IEnumParameter));            
            m_measInterval = (IIntParameter) DicUtil.SafeBind(DataDictionary, NameStrings.MeasInterval, typeof(IIntParameter));            
            m_measOffset = (IIntParameter) DicUtil.SafeBind(DataDictionary, NameStrings.MeasOffset, typeof(IIntParameter));            
            m_spectrum = (IEnumParameter) DicUtil.SafeBind(DataDictionary, NameStrings.Spectrum, typeof(IEnumParameter));
            m_activeSetThreshold = (IDoubleParameter) DicUtil.SafeBind(DataDictionary, NameStrings.ActiveSetThreshold, typeof(IDoubleParameter));
            m_activeSetThresholdAuto = (IBooleanParameter) DicUtil.SafeBind(DataDictionary, NameStrings.ActiveSetThresholdAuto, typeof(IBooleanParameter));
            m_dtxBurstDetect = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, NameStrings.DtxBurstDetect, typeof(IBooleanParameter));
            m_txDiversityIqAxisRotationFp = (IEnumParameter)DicUtil.SafeBind(DataDictionary, NameStrings.TxDiversityIqAxisRotationFp, typeof(IEnumParameter));
            m_txDiversityIqAxisRotationScpi = (IDoubleParameter)DicUtil.SafeBind(DataDictionary, NameStrings.TxDiversityIqAxisRotationScpi, typeof(IDoubleParameter));
            m_pichCodeNumber = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.PichCodeNumber, typeof(IIntParameter));
            m_frequencyCompensation = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, NameStrings.FrequencyCompensation, typeof(IBooleanParameter));
            m_phaseCompensation = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, NameStrings.PhaseCompensation, typeof(IBooleanParameter));
            m_frequencyErrorToleranceRange = (IEnumParameter)DicUtil.SafeBind(DataDictionary, NameStrings.FrequencyErrorToleranceRange, typeof(IEnumParameter));
            m_schSuppression = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SchSuppression, typeof(IBooleanParameter));
            m_multiChannelEstimator = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, NameStrings.MultiChannelEstimator, typeof(IBooleanParameter));
            m_timingEstimation = (IEnumParameter)DicUtil.SafeBind(DataDictionary, NameStrings.TimingEstimation, typeof(IEnumParameter));
            m_tDpch = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.TDpch, typeof(IIntParameter));

            m_tDpchAuto = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, NameStrings.TDpchAuto, typeof(IBooleanParameter));
            m_packedMode = (IEnumParameter)DicUtil.SafeBind(DataDictionary, NameStrings.PackedMode, typeof(IEnumParameter));
            m_demodBitsFormat = (IEnumParameter)DicUtil.SafeBind(DataDictionary, NameStrings.DemodBitsFormat, typeof(IEnumParameter));
            m_syncStartSlot = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SyncStartSlot, typeof(IIntParameter));
            m_syncStartSlotEnable = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, NameStrings.SyncStartSlotEnable, typeof(IBooleanParameter));
            m_tHsDpcch = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.THsDpcch, typeof(IIntParameter));
            m_michCodeNumber = (IIntParameter)DicUtil.SafeBind(DataDictionary, NameStrings.MichCodeNumber, typeof(IIntParameter));
            m_michCodeNumberEnable = (IBooleanParameter)DicUtil.SafeBind(DataDictionary, NameStrings.MichCodeNumberEnable, typeof(IBooleanParameter));
            m_uplinkDpchConfig = (IEnumParameter)DicUtil.SafeBind(DataDictionary, NameStrings.ULDpchConfig, typeof(IEnumParameter));

            // The test-model selectors and custom channel lists are bound last. SetupToMac casts
            // m_symbolBoundaryBs or m_symbolBoundaryMs, so this call must have completed before
            // any setup.
            GetReferenceDataObjectsForTestModel();
        }

        /// <summary>
        /// Pushes every analysis setting to the CDP demodulator in a fixed sequence: link and
        /// HSDPA, code-level limits, active-channel identification, sync, analysis window, filter,
        /// scrambling code, estimation and compensation flags, and the channel to demodulate.
        /// Properties that apply to only one link are left untouched on the other link.
        /// </summary>
        public override void SetupToMac()
        {
            
            // Precondition: m_MacInterface must be a CdpInterface. With any other type the as-cast
            // yields null, and the first property assignment throws.
            var dm2 = m_MacInterface as CdpInterface;
            // This flag drives nearly every branch below, so the base and mobile settings must be
            // kept consistent when either path changes.
            bool isBase = FlexCapCommonFunctions.IsBase(m_Dict);

            if (isBase)
            {
                dm2.RadioLink = WcdmaDemodUtil.DownlinkString;
            }
            else
            {
                dm2.RadioLink = WcdmaDemodUtil.UplinkString;
            }

            // HSDPA state also affects the minimum spreading code level, slot-by-slot frequency
            // compensation, and the mobile symbol-rate limit in AdjustMinMaxSymbolRate.
            bool hsdpaEnabled = FlexCapCommonFunctions.IsHsdpaEnabled(m_Dict);
            dm2.EnableHSDPAFeatures = hsdpaEnabled;

            // This zero is replaced further down by WcdmaDemodUtil.AnalysisPcgOffset, so the later
            // assignment is the one in effect when setup returns.
            dm2.DemodAnalysisPCGOffset = 0;

            // The peak code-domain-error code level is a fixed constant chosen by link direction,
            // not by any user parameter.
            int codeLevelForPkCDE = (isBase) ? WcdmaDemodUtil.PkCdeCodeLevelBase: WcdmaDemodUtil.PkCdeCodeLevelMobile;
            dm2.CodeLevelForPkCDE = codeLevelForPkCDE;
            
            dm2.SignalChipRate = (float) (m_chipRate.Value); 
            var measType = (MeasResultsType) m_measType.Value;
            dm2.MeasResultsType = measType;

            SpectrumType spectrumType = (SpectrumType) m_spectrum.Value;
            dm2.SpectralInversion = (spectrumType == SpectrumType.INVERT) ? false : true;
            dm2.SyncWithInvertedSCH = true;
                                                                       
            //code level are related to number of codes
            int minSpreadingCodeLevel = FlexCapCommonFunctions.MinSpreadingCodeLevel(isBase,hsdpaEnabled);
            // The maximum level depends only on the link, while the minimum also depends on HSDPA.
            // The minimum is reused below when the active-flag vectors are built, so both must be
            // computed before the active-set section.
            int maxSpreadingCodeLevel = FlexCapCommonFunctions.MaxSpreadingCodeLevel(isBase);

            // Only the minimum-level property for the current link is written; the other link's
            // property keeps whatever value it already had.
            if (isBase)
            {
                dm2.MinimumCodeLevelDownlink = minSpreadingCodeLevel;
            }
            else
            {
                dm2.MinimumCodeLevelUplink = minSpreadingCodeLevel;
            }

            dm2.MaximumCodeLevel = maxSpreadingCodeLevel;                   

            // Active set setup -------------------------
            bool autoActiveSetThreshold;
            // Locals that hold intermediate decisions before they are copied to the demodulator.
            // Each one is assigned on every path before it is read.
            AnalysisModeEnum analysisMode;
            FrequencyToleranceRangeType toleranceRange;
            bool PreFrequencyEstimationFlag;            
            bool tDpchAuto;
            bool multiChannelEstimatorFlag;
            TimingEstimationType timingType;
            bool multiChannelTimingCompensationFlag;
            bool dtxBurstDetectFlag;


            // Active-channel identification. Recommended_Normal lets the demodulator find active
            // codes automatically or by a power threshold, while the other test models hand it an
            // explicit flag vector.
            if(isBase)
            {

                TestModelWcdmaBsType bsType = (TestModelWcdmaBsType) m_symbolBoundaryBs.Value;
                autoActiveSetThreshold = m_activeSetThresholdAuto.Value;

                if (bsType == TestModelWcdmaBsType.Recommended_Normal)
                {
                    // The Auto flag wins over any threshold value. In auto mode
                    // ActiveIDPowerThresholdInDB is not written at all.
                    if (autoActiveSetThreshold)
                    {                        
                        dm2.ActiveIDMode = (int)E_ActiveCodeFlagSetupMode.AUTO;
                    }
                    else
                    {                        
                        dm2.ActiveIDMode = (int)E_ActiveCodeFlagSetupMode.USER_POWER_THRESHOLD;
                        // The double threshold is narrowed to float and passed on unchanged, so it
                        // must already be in dB.
                        dm2.ActiveIDPowerThresholdInDB = (float)(m_activeSetThreshold.Value);
                    }
                    dm2.ModFormatIDMode = (int)WcdmaDemodUtil.ModIdUser;

                }
                else if (bsType == TestModelWcdmaBsType.Custom)
                {
                    // Custom mode builds the flag vector from the dictionary's custom channel
                    // list, using the same minimum code level that was set on the demodulator
                    // above.
                    dm2.ActiveIDMode = (int)E_ActiveCodeFlagSetupMode.USER;
                    dm2.ActiveFlagUserEntryV = FlexCapCommonFunctions.GetCustomActiveFlagUserEntryV(m_Dict, isBase, minSpreadingCodeLevel);
                    dm2.ModFormatIDMode = (int)WcdmaDemodUtil.ModIdStandard;
                    // With the standard modulation-format mode, an empty user-entry array is
                    // passed rather than leaving any earlier vector in place.
                    dm2.ModFormatUserEntryV = new float[0];

                }
                else
                {   
                    // Any other base-station test model is a predefined one, and its flag vector
                    // comes from that test model type together with the minimum code level.
                    dm2.ActiveIDMode = (int) E_ActiveCodeFlagSetupMode.USER;
                    dm2.ActiveFlagUserEntryV = FlexCapCommonFunctions.GetStandardActiveFlagUserEntryV(bsType, minSpreadingCodeLevel);
                    dm2.ModFormatIDMode = (int)WcdmaDemodUtil.ModIdStandard;
                    dm2.ModFormatUserEntryV = new float[0];

                }				
            }
            else
            {
                TestModelWcdmaMsType msType = (TestModelWcdmaMsType) m_symbolBoundaryMs.Value;
                autoActiveSetThreshold = m_activeSetThresholdAuto.Value;

                if (msType == TestModelWcdmaMsType.Recommended_Normal)
                {
                    if (autoActiveSetThreshold)
                    {						

                        dm2.ActiveIDMode = (int)E_ActiveCodeFlagSetupMode.AUTO;
                    }
                    else
                    {                                                

                        dm2.ActiveIDMode = (int)E_ActiveCodeFlagSetupMode.USER_POWER_THRESHOLD;
                        dm2.ActiveIDPowerThresholdInDB = (float) (m_activeSetThreshold.Value);
                    }
                }
                else
                {
                    // Every mobile test model other than Recommended_Normal is read from the
                    // custom channel list, with no predefined-model branch as there is for the
                    // base station.
                    dm2.ActiveIDMode = (int)E_ActiveCodeFlagSetupMode.USER;
                    dm2.ActiveFlagUserEntryV = FlexCapCommonFunctions.GetCustomActiveFlagUserEntryV(m_Dict, isBase, minSpreadingCodeLevel);
                }

                // For the mobile, the modulation format is always user mode, whatever the test
                // model.
                dm2.ModFormatIDMode = (int)WcdmaDemodUtil.ModIdUser;
            }

            //Set up sync section			
            if(isBase)  //downlink DM
            {
                // Translates the base-station sync type into the demodulator's downlink sync mode
                // before any sync-dependent settings are chosen.
                NextBopSyncModeDownlinkType nextBopSyncModeType = FlexCapCommonFunctions.SyncTypeIdForMacDownlink((WcdmaEnums.DemodSyncTypeBs)m_syncTypeBs.Value);
                dm2.SyncModeSelectionDownlink = (int)nextBopSyncModeType;

                // Fine timing is taken from the dictionary only for the primary CPICH and SCH sync
                // modes; every other downlink mode forces it off.
                if (nextBopSyncModeType == NextBopSyncModeDownlinkType.Primary_CPICH_based_Sync || nextBopSyncModeType == NextBopSyncModeDownlinkType.SCH_based_Sync)
                {
                    // Looked up by literal name with SafeGet, not through a bound field, so the
                    // name has to match the dictionary entry.
                    IBooleanParameter fineTimingFlag = DataDictionary.SafeGet<IBooleanParameter>("fineTimingFlag");
                    dm2.FineTimingFlag = fineTimingFlag.Value;
                }
                else
                {
                    dm2.FineTimingFlag = false;
                }


                IEnumParameter syncConfig = DataDictionary.SafeGet<IEnumParameter>("syncConfig");
                dm2.SyncConfig = (int)syncConfig.Value;
                // The sync channel is described to the demodulator by code level and index, so the
                // user's sync symbol rate is first converted to a code level.
                dm2.SymbolBasedSyncCodeLevel = WcdmaCommonUtil.GetCodeLevel(m_syncSymbolRate.Value);
                dm2.SymbolBasedSyncCodeIndex = m_syncCodeNumber.Value;
            }
            else
            {
                // The uplink mapping also receives the whole dictionary, so the resulting mode can
                // depend on parameters other than the sync type.
                NextBopSyncModeUplinkType nextBopSyncModeType = FlexCapCommonFunctions.SyncTypeIdForMacUplink(m_Dict, (WcdmaEnums.DemodSyncTypeMs)m_syncTypeMs.Value);
                dm2.SyncModeSelectionUplink = (int)nextBopSyncModeType;
                // E-DPCCH sync uses fixed code level and index constants instead of user values.
                // For other uplink sync types the symbol-based sync code level and index are not
                // written here.
                if((CodeDomainWcdma.DemodSyncTypeMs)m_syncTypeMs.Value == CodeDomainWcdma.DemodSyncTypeMs.EDPCCH)

                {
                    int codelevel = WcdmaDemodUtil.EDpdchCodeLevel;
                    int codeIndex = WcdmaDemodUtil.EDpdchCodeIndex;
                    dm2.SymbolBasedSyncCodeLevel = codelevel;
                    dm2.SymbolBasedSyncCodeIndex = codeIndex;
                    
                }

                // Fine timing is always off on the uplink.
                dm2.FineTimingFlag = false;
             
                if((CodeDomainWcdma.DemodSyncTypeMs)m_syncTypeMs.Value == CodeDomainWcdma.DemodSyncTypeMs.PRACH_MESSAGE)
                {
                    // The preamble signature is only sent for PRACH message sync. The helper reads
                    // the signature and its Auto flag from the dictionary.
                    dm2.PreambleSignature = FlexCapCommonFunctions.GetPrachPreambleSignature(m_Dict);
                }

            }


            //skip symbol and pcg numbers
            bool startSlotEnable = m_syncStartSlotEnable.Value;
            // With a start slot enabled, analysis targets one desired slot; otherwise it runs in
            // PCG mode.
            analysisMode = (startSlotEnable) ? AnalysisModeEnum.DESIRE_SLOT : AnalysisModeEnum.PCG; 
           
           
            dm2.AnalysisMode = (int)analysisMode;

            if (startSlotEnable)
            {
                // The desired slot index is written only in DESIRE_SLOT mode.
                dm2.DesiredSlotIndex = (int)m_syncStartSlot.Value;
            }

            
            //demod sections

            //filter section
            //true is rrc on
            dm2.SkipRxFilter = !m_rrcFilter.Value; 
            // Alpha is sent even when the RRC filter is off, so the demodulator always receives
            // the parameter's current value.
            dm2.Alpha = (float) m_filterAlpha.Value;
                        
            //scrambling code section. different for BS and MS
            if(isBase)
            {
                // Packs type, primary code and offset into one number as type*8192 + primary*16 +
                // offset. For example, type 0, primary 5, offset 3 gives 0 + 80 + 3 = 83, and type
                // 1, primary 0, offset 0 gives 8192.
                int downLinkPrimaryCode = (int)m_scrambleCodeType.Value * 8192 + (int)m_primaryScrambleCode.Value * 16 + (int)m_scrambleCodeOffset.Value;
                dm2.DownlinkPrimaryScramblingCodeNumber = downLinkPrimaryCode;					
            }
            else
            {
                // The uplink takes the integer scramble code parameter directly; the hex string
                // parameter is not consulted here.
                dm2.UplinkLongScramblingCodeNumber = m_scrambleCode.Value;
            }            
          
            // SyncSlotFormat is only for MS
            if (!isBase) 
            {
                // The slot format is passed as text built from the mobile sync type and slot
                // format parameters.
                string msSyncSlotFormat = FlexCapCommonFunctions.GetSlotFormatInText(m_Dict, NameStrings.SyncTypeMs, NameStrings.SlotFormat);
                dm2.SyncSlotFormat = msSyncSlotFormat;
            }        

            toleranceRange = (FrequencyToleranceRangeType)m_frequencyErrorToleranceRange.Value;
            // Only the WIDE tolerance range enables the pre-frequency estimation; every other
            // range disables it.
            PreFrequencyEstimationFlag = toleranceRange == FrequencyToleranceRangeType.WIDE;
            dm2.DoPreFrequencyEstimationFlag = PreFrequencyEstimationFlag;

            tDpchAuto = m_tDpchAuto.Value;

            if (isBase)
            {
                TDpchDetectionModeType uplinkTpdchType;
                // In auto mode the demodulator detects the offset itself, and TDPCHUserEntryValue
                // is left as it was.
                if (tDpchAuto)
                {
                    uplinkTpdchType =  TDpchDetectionModeType.FULL_AUTO;
                }
                else
                {
                    uplinkTpdchType =  TDpchDetectionModeType.USER_ENTRY;
                    dm2.TDPCHUserEntryValue = m_tDpch.Value;
                }

                dm2.TDPCHDetectionMode = (int)uplinkTpdchType;
            }
            else
            {
                // The mobile always uses user-entry mode and reuses the same TDPCH property to
                // carry the HS-DPCCH timing value.
                dm2.TDPCHDetectionMode = (int)TDpchDetectionModeType.USER_ENTRY;
                dm2.TDPCHUserEntryValue = m_tHsDpcch.Value;
            }

            if (isBase)
            {
                // SCH suppression is only meaningful for downlink, so the mobile path leaves this
                // flag untouched.
                dm2.SuppressSCHFlag = m_schSuppression.Value;
            }

            multiChannelEstimatorFlag = m_multiChannelEstimator.Value;
            dm2.UseMultiChannelEstimator = multiChannelEstimatorFlag;

            timingType = (TimingEstimationType) m_timingEstimation.Value;
            // Multi-channel timing compensation is enabled only when timing estimation is set to
            // CHANNEL.
            multiChannelTimingCompensationFlag = (timingType == TimingEstimationType.CHANNEL); 


            dm2.EnableMultiChannelTimingCompensation = multiChannelTimingCompensationFlag;

            dtxBurstDetectFlag = m_dtxBurstDetect.Value;

            if (isBase)
            {
                // One DTX detect flag sets two burst settings on the base station, power and I/Q,
                // with the on or off constants used in pairs.
                if (dtxBurstDetectFlag)
                {
                    dm2.PowerBurst = WcdmaDemodUtil.PowerBurstOn;
                    dm2.IorQBurst = WcdmaDemodUtil.IorqBurstOn;
                }
                else
                {
                    dm2.PowerBurst = WcdmaDemodUtil.PowerBurstOff;
                    dm2.IorQBurst = WcdmaDemodUtil.IorqBurstOff;
                }
            }
            else
            {
                if (dtxBurstDetectFlag)
                {
                    // The mobile applies burst detection only to the HS-DPCCH burst setting.
                    dm2.HSDPCCHBurst = WcdmaDemodUtil.HsdpcchBurstOn;	
                }
                else
                {
                    dm2.HSDPCCHBurst =  WcdmaDemodUtil.HsdpcchBurstOff;
                }
            }

            // These two flags are fixed on for this measurement and are not tied to any dictionary
            // parameter.
            dm2.EvmIncludingIQOffset = true;
            dm2.MultiCarrierFilter = true;

            int symbolRate = (int) m_symbolRate.Value;
            int codeNumber = (int) m_codeNumber.Value;

            // The analysed channel is given to the demodulator as a code level derived from its
            // symbol rate, plus the code number used as the index at that level.
            int codeLevel = WcdmaDemodUtil.GetCodeLevel(symbolRate);
                        	
            dm2.DemodAnalysisCodeLevel = codeLevel;
            dm2.DemodAnalysisCodeIndex = codeNumber;

            if (!isBase)
            {				
				DemodIqBranchType iqBranch = (DemodIqBranchType) m_iqBranch.Value;
				if (iqBranch == DemodIqBranchType.I_PHASE)
				{
                    dm2.DemodAnalysisIQPart = WcdmaDemodUtil.iPartString;	
				}
				else if (iqBranch == DemodIqBranchType.Q_PHASE)
				{
                    dm2.DemodAnalysisIQPart = WcdmaDemodUtil.qPartString;	
				}
				else  //only I + Q is left
				{
                    dm2.DemodAnalysisIQPart = WcdmaDemodUtil.iqPartString;	
				}
            }
            else  //base station
            {
                // The base station always analyses I+Q; the IQ branch parameter is ignored.
                dm2.DemodAnalysisIQPart = WcdmaDemodUtil.iqPartString;                
            }
            

            // The analysis PCG interval and offset are fixed constants, whatever the measurement
            // interval and offset parameters hold.
            dm2.DemodAnalysisPCGInterval = WcdmaDemodUtil.AnalysisPcgInterval;
            dm2.DemodAnalysisPCGOffset = WcdmaDemodUtil.AnalysisPcgOffset;

            // Channel analysis
            float rotationAngleV = (float)m_txDiversityIqAxisRotationScpi.Value;
            // The phase offset comes from the SCPI double rotation parameter, not from the
            // front-panel enum parameter.
            dm2.ChannelAnalysisPhaseOffset = rotationAngleV;


            // The parameters say whether compensation is on, while the demodulator properties say
            // whether it is disabled, hence the negation.
            dm2.DisableFrequencyCompensation = !m_frequencyCompensation.Value;
            dm2.DisablePhaseCompensation =  !m_phaseCompensation.Value;
            if (!isBase)
            {
                CodeDomainWcdma.UplinkDpchConfigType uplinkDPCH = (CodeDomainWcdma.UplinkDpchConfigType) m_uplinkDpchConfig.Value;
                // The enum is translated through GetUplinkDpchConfigForMac, because the
                // demodulator uses its own uplink DPCH config type.
                dm2.UplinkDpchConfigType = GetUplinkDpchConfigForMac(uplinkDPCH);
            }

            if (isBase)
            {
                // PICH and MICH code settings exist only for downlink and are written only on the
                // base-station path.
                dm2.PichCodeIndex = m_pichCodeNumber.Value;
                dm2.MichCodeIndex = m_michCodeNumber.Value;
                dm2.MichCodeEnable = m_michCodeNumberEnable.Value;
            }
            

            if (isBase)
            {
                // Slot-by-slot frequency compensation stays disabled on the base station. On the
                // mobile it is disabled only when HSDPA is enabled.
                dm2.DisableSlotBySlotFreqCompen = true;
            }
            else
            {
                if (hsdpaEnabled)
                {
                    dm2.DisableSlotBySlotFreqCompen = true;
                }
                else
                {
                    dm2.DisableSlotBySlotFreqCompen = false;
                }
            }
              
            dm2.DemodBitsPackMode = DemodBitsPackModeType.DEMOD_BITS_PACK_OFF; // for FC, we always turn that off

            // Despite its name, this local holds the code level converted from the S-CCPCH sync
            // symbol rate, which is what SCCPCHCodeLevel expects. Both values are read by literal
            // dictionary names.
            int sccpchSyncSymbolRate = WcdmaCommonUtil.GetCodeLevel(DDUtil.ExtractIntVal(m_Dict, "S-CCPCH Sync Symbol Rate"));
            int sccpchSyncCodeNumber = DDUtil.ExtractIntVal(m_Dict, "S-CCPCH Sync Code Number");
            dm2.SCCPCHCodeLevel = sccpchSyncSymbolRate;
            dm2.SCCPCHCodeIndex = sccpchSyncCodeNumber;


        }

        /// <summary>
        /// Binds the test-model selectors and custom channel lists by indexing m_Dict and casting
        /// the result. Unlike SafeBind, a stored object of the wrong type throws
        /// InvalidCastException right here.
        /// </summary>
        private void GetReferenceDataObjectsForTestModel()
        {
            m_symbolBoundaryBs = (IEnumParameter)m_Dict["Symbol Boundary BTS"];
            m_customActiveChListBsSymbolRate = (IIntParameterArray)m_Dict["Custom Active Ch List SymbolRate BTS"];
            m_customActiveChListBsCodeNumber = (IIntParameterArray)m_Dict["Custom Active Ch List CodeNumber BTS"];
            m_customActiveChListBsModScheme = (IEnumParameterArray)m_Dict["Custom Active Ch List ModScheme BTS"];
            m_numberOfCustomActiveChannelsBs = (IIntParameter)m_Dict["Number Of Custom Active Channels BTS"];

            m_symbolBoundaryMs = (IEnumParameter)m_Dict["Symbol Boundary MS"];
            m_customActiveChListMsSymbolRate = (IIntParameterArray)m_Dict["Custom Active Ch List Symbol Rate MS"];
            m_customActiveChListMsCodeNumber = (IIntParameterArray)m_Dict["Custom Active Ch List Code Number MS"];
            m_customActiveChListMsIqPhase = (IEnumParameterArray)m_Dict["Custom Active Ch List IQ Phase MS"];
            m_numberOfCustomActiveChannelsMs = (IIntParameter)m_Dict["Number Of Custom Active Channels Ms"];
        }
			

        #endregion

        #region "Non Clipping Overrides"
        /// <summary>
        /// After a state recall, the range limits are recomputed, because they depend on other
        /// recalled values such as the capture interval, link direction and HSDPA state.
        /// </summary>
        protected override void HandleNonClippingListAfterRecallState(object sender, EventArgs e)
        {
            SetMinMaxValuesForSaveRecall();
            return;
        }
        #endregion

        /// <summary>
        /// Recomputes the allowed ranges for the measurement window and the code parameters. Each
        /// code-number range is derived from the current value of its paired symbol rate.
        /// </summary>
        private void SetMinMaxValuesForSaveRecall()
        {
            // The capture interval is scaled by 15 and truncated to an int. For example, 2.0 gives
            // 30, so the offset may range over 0..29 and the interval over 1..30; 0.5 gives 7.5,
            // which truncates to 7.
            var captureInterval = (int)(m_captureIntervalScpi.Value*15);
            m_measOffset.MaxValue = captureInterval-1;
            m_measOffset.MinValue = 0;

            m_measInterval.MaxValue = captureInterval;
            m_measInterval.MinValue = 1;

            // Symbol-rate limits are set before the code-number limits that read the symbol rate,
            // so the code range is computed after the rate's range has been updated.
            AdjustMinMaxSymbolRate(m_symbolRate);
            AdjustMinMaxCodeNumber(m_codeNumber, m_symbolRate);

            AdjustMinMaxSymbolRate(m_syncSymbolRate);
            AdjustMinMaxCodeNumber(m_syncCodeNumber, m_syncSymbolRate);
            // The composite symbol rate only receives rate limits; it has no paired code number.
            AdjustMinMaxSymbolRate(m_codeDomainCompositeSymbolRate);

            // The S-CCPCH pair is looked up by literal name and gets only a code-number range
            // here; its symbol rate's range is not adjusted.
            IIntParameter sccpchSyncCodeNumber = DataDictionary.SafeGet<IIntParameter>("S-CCPCH Sync Code Number");
            IIntParameter sccpchSyncSymbolRate = DataDictionary.SafeGet<IIntParameter>("S-CCPCH Sync Symbol Rate");
            AdjustMinMaxCodeNumber(sccpchSyncCodeNumber, sccpchSyncSymbolRate);



        }

        /// <summary>
        /// Sets symbol-rate limits by link. The base station allows 7500 to 960000. The mobile has
        /// a minimum of 15000 and a maximum of 1920000 with HSDPA or 960000 without.
        /// </summary>
        private void AdjustMinMaxSymbolRate(IIntParameter symbolRate)
        {
            if (FlexCapCommonFunctions.IsBase(m_Dict))
            {				
                symbolRate.MaxValue = 960000;
                symbolRate.MinValue = 7500;
            }
            else
            {
                if (FlexCapCommonFunctions.IsHsdpaEnabled(m_Dict))
                {
                    symbolRate.MaxValue = 1920000;
                }
                else
                {
                    symbolRate.MaxValue = 960000;
                }

                symbolRate.MinValue = 15000;
            }
        }

        private void AdjustMinMaxCodeNumber(IIntParameter codeNumber, IIntParameter symbolRate)
        {
            // The maximum code number is one less than the number of codes at the rate's code
            // level. For example, if GetCodeLevel returns 8, there are 2^8 = 256 codes and the
            // range is 0..255.
            int codeLevel = WcdmaDemodUtil.GetCodeLevel(symbolRate.Value);
			int numOfCodes = (int) Math.Pow(2, codeLevel);
			codeNumber.MaxValue = numOfCodes - 1;
			codeNumber.MinValue = 0;
        }


        /// <summary>
        /// Maps the measurement's uplink DPCH config to the demodulator's enum one to one for the
        /// four known values. Any other value falls back to CONF1 rather than throwing.
        /// </summary>
        private MacUplinkDpchConfigType GetUplinkDpchConfigForMac(CodeDomainWcdma.UplinkDpchConfigType uplinkConfigType)
        {
            switch (uplinkConfigType)
            {
                case CodeDomainWcdma.UplinkDpchConfigType.UL_DPCH_CONF1:
                   return MacUplinkDpchConfigType.CONF1;
                case CodeDomainWcdma.UplinkDpchConfigType.UL_DPCH_CONF2_W_DPDCH:
                    return MacUplinkDpchConfigType.CONF2W;
                case CodeDomainWcdma.UplinkDpchConfigType.UL_DPCH_CONF2_WO_DPDCH:
                    return MacUplinkDpchConfigType.CONF2WO;
                case CodeDomainWcdma.UplinkDpchConfigType.UL_DPCH_CONF3:
                    return MacUplinkDpchConfigType.CONF3;
                default: return MacUplinkDpchConfigType.CONF1;
            }


        }
    }
}
