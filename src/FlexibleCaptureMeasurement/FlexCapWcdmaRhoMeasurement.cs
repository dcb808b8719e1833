/*
 * Translates Flexible Capture settings for the RHO measurement into properties of a
 * WcdmaRhoInterface used by the demodulator. Initialize caches the limit parameters from the
 * shared dictionary m_Dict and installs the RHO key conversion list. SetupToMac then copies those
 * cached limits and many other dictionary entries onto the interface, branching on whether the
 * channel structure is downlink or uplink. For downlink test models it builds 2048-entry per-code
 * modulation-format vectors, from the standard 3GPP test-model tables or from the user's custom
 * channel list. After a state recall, a handler resets the allowed ranges of the offset and
 * code-number parameters from the current capture interval and symbol rates.
 */
using System;
using BriroDor.MAC;
using BriroDor.MAC.Sequencer;
using Keysight.SA.Data;
using static BriroDor.MAC.WcdmaDemodCommon;
using BriroDor.Measurements.TestModel;
using BriroDor.Measurements.WcdmaEnums;
using BriroDor.Measurements.WcdmaRho;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Measurements.DemodMeasUtil;
using static BriroDor.MAC.WcdmaDemodCommon;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class to setup 3GPP demodulation parameters in Flexible Capture mode
    /// This class is used by RHO measurement
    /// In this class, rho specific things are fully handled
    /// </summary>
    internal class FlexCapWcdmaRhoMeasurement : FlexCapLeasedMeasurementBase
    {        
        /// <summary>
        /// Limit and CPICH parameters looked up once in Initialize and copied value-for-value to
        /// the interface in SetupToMac; they stay null until Initialize has run, so SetupToMac must
        /// not be called before it.
        /// </summary>
        private IDoubleParameter m_RmsEvmLimit;
        private IDoubleParameter m_PeakEvmLimit;
        private IDoubleParameter m_RhoLimit;
        private IRelativeAmplitudeParameter m_PeakCdeLimit;
        private IFrequencyParameter m_FrequencyErrorLimit;
        /// <summary>
        /// The CPICH reference and tolerance are held as relative amplitudes, the same parameter
        /// type as the peak CDE limit, and are passed through without conversion.
        /// </summary>
        private IRelativeAmplitudeParameter m_CpichReference;
        private IRelativeAmplitudeParameter m_CpichTolerance;
                
        /// <summary>
         /// Constructor 
         /// </summary>
        public FlexCapWcdmaRhoMeasurement(WcdmaRhoInterface rhoInterface)
             : base("RHO", rhoInterface)
        {
        }

        /// <summary>
        /// Initialize function called by base class constructor
        /// </summary>
        protected override void Initialize()
        {
            // NullCheck is used for each lookup so that a missing or renamed dictionary key is
            // caught here rather than as a null dereference later in SetupToMac.
            m_RmsEvmLimit = (IDoubleParameter)DDUtil.NullCheck(m_Dict, "RMS EVM Limit");
            m_PeakEvmLimit = (IDoubleParameter)DDUtil.NullCheck(m_Dict, "Peak EVM Limit");
            m_RhoLimit = (IDoubleParameter)DDUtil.NullCheck(m_Dict, "Rho (Composite) Limit");
            m_PeakCdeLimit = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Dict, "Peak CDE Limit");
            m_FrequencyErrorLimit = (IFrequencyParameter)DDUtil.NullCheck(m_Dict, "Frequency Error Limit");
            m_CpichReference = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Dict, "CPICH Reference Power");
            m_CpichTolerance = (IRelativeAmplitudeParameter)DDUtil.NullCheck(m_Dict, "CPICH Tolerance");

            // Installs the RHO-specific table of renamed keys on the data dictionary, so it must
            // stay in step with the key strings used throughout this class.
            DataDictionary.KeyConversionTable = KeyConversions.RhoKeyNameChangedList;

        }

        /// <summary>
        /// Setup SA-MAC parameters from Flexible Capture parameters (LCL)
        /// </summary>
        public override void SetupToMac()
        {
            // The `as` cast yields null if m_MacInterface is not a WcdmaRhoInterface, and the
            // first property assignment below would then throw a NullReferenceException.
            WcdmaRhoInterface rhoInterface = m_MacInterface as WcdmaRhoInterface;

            // RHO measurement does not have RMS EVM Tolerance

            // judge if it's wcdma downlink according to chanStruct
            bool isDownlink = RhoCommon.IsBase(m_Dict);

            // The seven limit values are copied unconditionally for both directions; only settings
            // that differ between downlink and uplink are branched below.
            rhoInterface.WcdmaRhoRmsEvmLimit = m_RmsEvmLimit.Value;
            rhoInterface.WcdmaRhoPeakEvmLimit = m_PeakEvmLimit.Value;
            rhoInterface.WcdmaRhoRhoLimit = m_RhoLimit.Value;
            rhoInterface.WcdmaRhoPeakCdeLimit = m_PeakCdeLimit.Value;
            rhoInterface.WcdmaRhoFreqErrorLimit = m_FrequencyErrorLimit.Value;
            rhoInterface.WcdmaRhoCpichReference = m_CpichReference.Value;
            rhoInterface.WcdmaRhoCpichTolerance = m_CpichTolerance.Value;

            // HSDPA Feature
            bool isHsdpaEnabled = RhoCommon.IsHsdpaEnabled(m_Dict);
            rhoInterface.WcdmaRhoEnableHSDPAFeatures = isHsdpaEnabled;

            if (isDownlink)
            {
                rhoInterface.WcdmaRhoRadioLink = "WCDMADownlink";
            }
            else
            {
                rhoInterface.WcdmaRhoRadioLink = "WCDMAUplink";
            }
            // =============== NDD Functions =====================
            DemodSyncTypeMs syncTypeMs = (DemodSyncTypeMs)DDUtil.ExtractEnumVal(m_Dict, "Sync Type for MS");

            // The PCG interval and offset are fixed at 1 and 0 for this measurement and are not
            // taken from the dictionary.
            rhoInterface.WcdmaRhoDemodAnalysisPCGInterval = 1;
            rhoInterface.WcdmaRhoDemodAnalysisPCGOffset = 0;


            if (isDownlink)
            {
                // The code level used for peak CDE depends only on direction: 8 for downlink, 2
                // for uplink.
                rhoInterface.WcdmaRhoCodeLevelForPkCDE = 8;
            }
            else
            {
                rhoInterface.WcdmaRhoCodeLevelForPkCDE = 2;
            }

            rhoInterface.WcdmaRhoSignalChipRate = (float)DDUtil.ExtractDoubleVal(m_Dict, "Chip Rate");

            SpectrumType specType = (SpectrumType)DDUtil.ExtractEnumVal(m_Dict, "Spectrum Inversion");
            // Only the INVERT spectrum type turns inversion on; every other enum value leaves it
            // off.
            rhoInterface.WcdmaRhoSpectralInversion = (specType == SpectrumType.INVERT);
            rhoInterface.WcdmaRhoSyncWithInvertedSCH = true;
            rhoInterface.WcdmaRhoUseMultiChannelEstimator = DDUtil.ExtractBoolVal(m_Dict, "Multi Channel Estimator");

            TimingEstimationType timingEstimation = (TimingEstimationType)DDUtil.ExtractEnumVal(m_Dict, "Timing Estimation");
            // Multi-channel timing compensation is enabled only when timing estimation is CHANNEL.
            rhoInterface.WcdmaRhoEnableMultiChannelTimingCompensation = (timingEstimation == TimingEstimationType.CHANNEL);

            rhoInterface.WcdmaRhoEvmIncludingIQOffset = DDUtil.ExtractBoolVal(m_Dict, "EVM Result I/Q Offset Limit");

            rhoInterface.WcdmaRhoMultiCarrierFilter = true;
            // Both spreading-code levels come from shared helpers. The minimum level also sets how
            // the active-flag and modulation-format vectors are indexed below, so it must be
            // computed before those vectors are built.
            int maxSpreadingCodeLevel = FlexCapCommonFunctions.MaxSpreadingCodeLevel(isDownlink);
            rhoInterface.WcdmaRhoMaximumCodeLevel = maxSpreadingCodeLevel;

            int minSpreadingCodeLevel = FlexCapCommonFunctions.MinSpreadingCodeLevel(isDownlink, isHsdpaEnabled);

            if (isDownlink)
            {
                // Only the property for the current direction is written; the other direction's
                // minimum level keeps whatever value the interface already held.
                rhoInterface.WcdmaRhoMinimumCodeLevelDownlink = minSpreadingCodeLevel;
            }
            else
            {
                rhoInterface.WcdmaRhoMinimumCodeLevelUplink = minSpreadingCodeLevel;
            }

            if (isDownlink)
            {
                DemodSyncTypeBs syncTypeBS = (DemodSyncTypeBs)DDUtil.ExtractEnumVal(m_Dict, "Sync Type for BTS");

                if (syncTypeBS == DemodSyncTypeBs.STTD)
                {
                    // STTD mode is on only for the STTD BTS sync type, and it is always forced off
                    // in the uplink branch.
                    rhoInterface.WcdmaRhoSttdMode = true;
                }
                else
                {
                    rhoInterface.WcdmaRhoSttdMode = false;
                }

                // Sync Mode 
                NextBopSyncModeDownlinkType syncModeDwl = FlexCapCommonFunctions.SyncTypeIdForMacDownlink(syncTypeBS);
                // The downlink sync mode chosen here also decides whether fine timing is taken
                // from the dictionary just below.
                rhoInterface.WcdmaRhoSyncModeSelectionDownlink = (int)syncModeDwl;


                // Setup fine timing  (this is Not necessary for non CPICH)
                if (syncModeDwl == NextBopSyncModeDownlinkType.CpichTiming || syncModeDwl == NextBopSyncModeDownlinkType.PrimarySch)
                {
                    // Fine timing is read only for CPICH timing or primary SCH sync; every other
                    // downlink mode, and all uplink modes, write false.
                    IBooleanParameter fineTimingFlag = m_Dict.SafeGet<IBooleanParameter>("fineTimingFlag");
                    rhoInterface.WcdmaRhoFineTimingFlag = fineTimingFlag.Value;
                }
                else
                {
                    rhoInterface.WcdmaRhoFineTimingFlag = false;
                }

                // Setup SyncConfig 
                IEnumParameter syncConfig = m_Dict.SafeGet<IEnumParameter>("syncConfig");
                // syncConfig is an enum parameter whose raw integer value is handed to the
                // interface without any mapping.
                rhoInterface.WcdmaRhoSyncConfig = (int)syncConfig.Value;


                // these settings don't have meaning for non-symbolbased          
                if (syncTypeBS == DemodSyncTypeBs.SYMBOL_BASED)
                {
                    // The symbol rate is turned into a code level by a shared utility. For
                    // non-symbol-based sync these two properties are not written, so earlier
                    // values remain on the interface.
                    int codeLevel = DemodMeasUtil.WcdmaCommonUtil.GetCodeLevel(DDUtil.ExtractIntVal(m_Dict, "Synchronization Symbol Rate"));

                    int codeNumber = DDUtil.ExtractIntVal(m_Dict, "Synchronization Code Number");

                    rhoInterface.WcdmaRhoSymbolBasedSyncCodeLevel = codeLevel;
                    rhoInterface.WcdmaRhoSymbolBasedSyncCodeIndex = codeNumber;
                }


            }
            else
            {
                // first setup SyncMode for MS
                NextBopSyncModeUplinkType syncModeUP = FlexCapCommonFunctions.SyncTypeIdForMacUplink(m_Dict, syncTypeMs);

                // The uplink sync mode helper receives the whole dictionary as well as the MS sync
                // type, so its choice can depend on other entries.
                rhoInterface.WcdmaRhoSyncModeSelectionUplink = (int)syncModeUP;

                if (syncTypeMs == DemodSyncTypeMs.EDPCCH)
                {
                    // force to set SF.
                    int codeLevel = 8;
                    // For E-DPCCH sync the code level and index are forced to 8 and 1, whatever
                    // the user has entered.
                    int codeNumber = 1;
                    rhoInterface.WcdmaRhoSymbolBasedSyncCodeLevel = codeLevel;
                    rhoInterface.WcdmaRhoSymbolBasedSyncCodeIndex = codeNumber;
                }

                rhoInterface.WcdmaRhoFineTimingFlag = false;

                if (syncTypeMs == DemodSyncTypeMs.PRACH_MESSAGE ||
                    syncTypeMs == DemodSyncTypeMs.PRACH_PREAMBLE)
                {
                    // The preamble signature is sent only for the two PRACH sync types; for other
                    // uplink types the property is left unchanged.
                    rhoInterface.WcdmaRhoPreambleSignature = FlexCapCommonFunctions.GetPrachPreambleSignature(m_Dict);
                }

                rhoInterface.WcdmaRhoSttdMode = false;
                
            }

            // Read for both directions; it matters only when the MS sync type is not PRACH
            // preamble.
            bool isSyncStartSlotMode = DDUtil.ExtractBoolVal(m_Dict, "Sync Start Slot State");

            // AnalysisMode is always 0 for prach preamble while WcdmaRhoDesiredSlotIndex is 0.
            if (syncTypeMs != DemodSyncTypeMs.PRACH_PREAMBLE)
            {
                // Example: with Sync Start Slot State on and Sync Start Slot 3, the mode is
                // slot-indicated with desired slot 3. With it off, the mode is
                // peak-delay-power-maximum and the desired slot index is not written.
                AnalysisModeEnum analysisMode = isSyncStartSlotMode ?
                                            AnalysisModeEnum.analysisSlotIndicated : AnalysisModeEnum.analysisPeakDelayPowerMaximum;
                rhoInterface.WcdmaRhoAnalysisMode = (int)analysisMode;
                
                if (isSyncStartSlotMode)
                {
                    rhoInterface.WcdmaRhoDesiredSlotIndex = DDUtil.ExtractIntVal(m_Dict, "Sync Start Slot");
                }
            }
            else
            {
                // For PRACH preamble the mode and slot index are forced to
                // peak-delay-power-maximum and 0, ignoring the sync start slot settings.
                rhoInterface.WcdmaRhoAnalysisMode = (int)AnalysisModeEnum.analysisPeakDelayPowerMaximum;
                rhoInterface.WcdmaRhoDesiredSlotIndex = 0;
            }

            // Setup RRC Filter
            rhoInterface.WcdmaRhoSkipRxFilter = !DDUtil.ExtractBoolVal(m_Dict, "RRC Filter");
            // Alpha is sent whether or not the RRC filter is on; the skip flag written just above
            // is the inverse of the RRC Filter setting.
            rhoInterface.WcdmaRhoAlpha = (float)DDUtil.ExtractDoubleVal(m_Dict, "Alpha");

            // Setup Scramble Code
            if (isDownlink)
            {
                // The downlink code number is type*8192 + primary*16 + offset. Example: enum value
                // 1, primary 10, offset 3 gives 8192 + 160 + 3 = 8355.
                int downlinkScramb = (int)DDUtil.ExtractEnumVal(m_Dict, "Scramble Code Type") * 8192 +
                    DDUtil.ExtractIntVal(m_Dict, "Primary Scramble Code") * 16 +
                    DDUtil.ExtractIntVal(m_Dict, "Scramble Code Offset");
                rhoInterface.WcdmaRhoDownlinkPrimaryScramblingCodeNumber = downlinkScramb;
            }
            else
            {
                // Uplink takes the long scrambling code number straight from the dictionary, with
                // no arithmetic.
                rhoInterface.WcdmaRhoUplinkLongScramblingCodeNumber = DDUtil.ExtractIntVal(m_Dict, "Scramble Code");
            }

            if (!isDownlink)
            {
                // The slot format is produced as text from both the MS sync type and slot format
                // entries.
                rhoInterface.WcdmaRhoSyncSlotFormat = FlexCapCommonFunctions.GetSlotFormatInText(m_Dict, 
                                                       "Sync Type for MS", "Slot Format");

                if ((DemodSyncTypeMs)DDUtil.ExtractEnumVal(m_Dict, "Sync Type for MS") 
                    ==  DemodSyncTypeMs.PRACH_MESSAGE)
                {
                    // For PRACH message the preamble signature is assigned once more here, after
                    // the slot format, with the same helper and dictionary as before.
                    rhoInterface.WcdmaRhoPreambleSignature = FlexCapCommonFunctions.GetPrachPreambleSignature(m_Dict);
                }
            }

            if(isDownlink)
            {
                // if "On" then this setting will suppress contributions of the SCH to the EVM calc. 
                rhoInterface.WcdmaRhoSuppressSCHFlag = true;
            }

            // ======================  NDD functions #2 =======================
            // Set activeId if it's downlink
            if (isDownlink)
            {
                // The downlink symbol-boundary choice sets three cases: threshold-based active ID,
                // custom user entry, or a standard test model that fills both vectors from tables.
                TestModelWcdmaBsType symbolBoundary = (TestModelWcdmaBsType)DDUtil.ExtractEnumVal(m_Dict, "Symbol Boundary BTS");

                if(symbolBoundary == TestModelWcdmaBsType.ActiveIdUserEntry )
                {
                    // Standar active id 

                    if (DDUtil.ExtractBoolVal(m_Dict, "Active Set Threshold Auto"))
                    {
                        // In the threshold case the power threshold is written only when auto is
                        // off. The modulation format is always detected automatically here.
                        rhoInterface.WcdmaRhoActiveIDMode = (int)ActiveId_Type.ACTIVE_ID_AUTO;
                    }
                    else
                    {
                        rhoInterface.WcdmaRhoActiveIDMode = (int)ActiveId_Type.ACTIVE_ID_THRESHOLD_USER;
                        rhoInterface.WcdmaRhoActiveIDPowerThresholdInDB = (float)DDUtil.ExtractDoubleVal(m_Dict, "Active Set Threshold");
                    }
                    rhoInterface.WcdmaRhoModFormatIDMode = (int)ModFormatId_Type.MOD_FORMAT_ID_AUTO;
                }




                else if (symbolBoundary == TestModelWcdmaBsType.Custom)
                {
                    // user setting
                    rhoInterface.WcdmaRhoActiveIDMode = (int)ActiveId_Type.ACTIVE_USER_ENTRY;
                    // The custom active-flag vector is built by a shared helper, while the
                    // matching modulation-format vector is built locally. Both use
                    // minSpreadingCodeLevel so their indices line up.
                    rhoInterface.WcdmaRhoActiveFlagUserEntryV = FlexCapCommonFunctions.GetCustomActiveFlagUserEntryV(m_Dict, isDownlink, minSpreadingCodeLevel);

                    rhoInterface.WcdmaRhoModFormatIDMode = (int)ModFormatId_Type.MOD_FORMAT_USER_ENTRY;
                    rhoInterface.WcdmaRhoModFormatUserEntryV = GetCustomModFormatUserEntryV(isDownlink, minSpreadingCodeLevel);
                }
                else
                {
                    // user setting
                    rhoInterface.WcdmaRhoActiveIDMode = (int)ActiveId_Type.ACTIVE_USER_ENTRY;
                    // Any other downlink value, including NoneTestModel, lands here. The
                    // standard-model builder returns an all-zero modulation vector for
                    // NoneTestModel.
                    rhoInterface.WcdmaRhoActiveFlagUserEntryV = FlexCapCommonFunctions.GetStandardActiveFlagUserEntryV(symbolBoundary, minSpreadingCodeLevel);

                    rhoInterface.WcdmaRhoModFormatIDMode = (int)ModFormatId_Type.MOD_FORMAT_USER_ENTRY;
                    rhoInterface.WcdmaRhoModFormatUserEntryV = GetStandardModFormatUserEntryV(symbolBoundary, minSpreadingCodeLevel);
                }
            }
            else
            {
                // Active Id for Uplink
                TestModelWcdmaMsType symbolBoundary = (TestModelWcdmaMsType)DDUtil.ExtractEnumVal(m_Dict, "Symbol Boundary MS");

                // Uplink has only two cases: threshold-based active ID, or custom user entry for
                // every other MS symbol-boundary value.
                if (symbolBoundary == TestModelWcdmaMsType.ActiveIdUserEntry )
                {
                    // Standar active id 

                    if (DDUtil.ExtractBoolVal(m_Dict, "Active Set Threshold Auto"))
                    {
                        rhoInterface.WcdmaRhoActiveIDMode = (int)ActiveId_Type.ACTIVE_ID_AUTO;
                    }
                    else
                    {
                        rhoInterface.WcdmaRhoActiveIDMode = (int)ActiveId_Type.ACTIVE_ID_THRESHOLD_USER;
                        rhoInterface.WcdmaRhoActiveIDPowerThresholdInDB = (float)DDUtil.ExtractDoubleVal(m_Dict, "Active Set Threshold");
                    }
                }
                else
                {
                    // user setting
                    rhoInterface.WcdmaRhoActiveIDMode = (int)ActiveId_Type.ACTIVE_USER_ENTRY;
                    // Passing isDownlink (false here) tells the shared helper that this is the
                    // uplink custom channel list.
                    rhoInterface.WcdmaRhoActiveFlagUserEntryV = FlexCapCommonFunctions.GetCustomActiveFlagUserEntryV(m_Dict, isDownlink, minSpreadingCodeLevel);
                }
               
                // Uplink never sends a user-entered modulation-format vector; detection is always
                // automatic.
                rhoInterface.WcdmaRhoModFormatIDMode = (int)ModFormatId_Type.MOD_FORMAT_ID_AUTO;
            }

            // The single DTX/Burst Detect switch selects a pair of burst settings for downlink and
            // one HS-DPCCH setting for uplink.
            bool isBurstDetect = DDUtil.ExtractBoolVal(m_Dict, "DTX/Burst Detect");

            if (isDownlink)
            {            
                if (isBurstDetect)
                {
                    rhoInterface.WcdmaRhoPowerBurst = (int)BurstDetectoinType_DPCH.PCPICH_DPCH_BURST_4;
                    // With burst detection on, the IorQ burst value is one above the PCPICH
                    // constant; with it off, it is the constant itself.
                    rhoInterface.WcdmaRhoIorQBurst = (int)BurstDetectoinType_IorQ.IORQ_BURST_PCPICH + 1;
                }
                else
                {
                    rhoInterface.WcdmaRhoPowerBurst = (int)BurstDetectoinType_DPCH.PCPICH_DPCH_BURST_5;
                    rhoInterface.WcdmaRhoIorQBurst = (int)BurstDetectoinType_IorQ.IORQ_BURST_PCPICH;
                }
            }
            else
            {
                if (isBurstDetect)
                {
                    // Uplink writes only the HS-DPCCH burst setting; the downlink power and IorQ
                    // burst properties are left untouched.
                    rhoInterface.WcdmaRhoHSDPCCHBurst = (int)BurstDetectoinType_HSDPA.HSDPCC_BURST_PCPICH_DPCH_3;
                }
                else
                {
                    rhoInterface.WcdmaRhoHSDPCCHBurst = (int)BurstDetectoinType_HSDPA.HSDPCC_BURST_PCPICH_DPCH_4;
                }
            }

            // This repeats the direction test with RhoCommon.IsBase, so the else branch is the
            // uplink case. There, slot-by-slot frequency compensation is disabled only when HSDPA
            // is enabled.
            if (RhoCommon.IsBase(m_Dict))
            {
                // this seems to be always TRUE because BTS only supports unmodulated CPICH 
                rhoInterface.WcdmaRhoDisableSlotBySlotFreqCompen = true;
            }
            else
            {
                if (!isDownlink && isHsdpaEnabled)
                {
                    rhoInterface.WcdmaRhoDisableSlotBySlotFreqCompen = true;
                }
                else
                {
                    rhoInterface.WcdmaRhoDisableSlotBySlotFreqCompen = false;
                }
            }

            // SCH projection runs only for downlink, matching the SCH suppression flag set
            // earlier.
            rhoInterface.WcdmaRhoRunSCHProjection = isDownlink;

            if (!isDownlink)
            {
                // The head-and-tail exclusion applies only to uplink and is on only when the
                // transient setting is Exclude.
                rhoInterface.WcdmaRhoCalculateEVMWithoutHeadAndTail = 
                           (TransientType)DDUtil.ExtractEnumVal(m_Dict, "Transient Period Exclude") == TransientType.Exclude;
            }

            if (!isDownlink)
            {
                FrequencyToleranceRangeType ftRange = (FrequencyToleranceRangeType)DDUtil.ExtractEnumVal(m_Dict, "Frequency Error Tolerance Range");

                bool doPreFreqEst = (ftRange == FrequencyToleranceRangeType.WIDE) ? true : false;

                // A pre-frequency estimation pass is requested only for the WIDE tolerance range,
                // and only on uplink.
                rhoInterface.WcdmaRhoDoPreFrequencyEstimationFlag = doPreFreqEst;

            }

            // The S-CCPCH code level and index are written for both directions, using the same
            // rate-to-level conversion as symbol-based sync.
            int sccpchCodeLevel = DemodMeasUtil.WcdmaCommonUtil.GetCodeLevel(DDUtil.ExtractIntVal(m_Dict, "S-CCPCH Sync Symbol Rate"));

            int sccpchCodeNumber = DDUtil.ExtractIntVal(m_Dict, "S-CCPCH Sync Code Number");

            rhoInterface.WcdmaRhoSCCPCHCodeLevel = sccpchCodeLevel;
            rhoInterface.WcdmaRhoSCCPCHCodeIndex = sccpchCodeNumber;
        }

        /// <summary>
        /// Setup min and max values for save recall
        /// </summary>
        protected override void HandleNonClippingListAfterRecallState(object sender, EventArgs e)
        {
                 // After a recall, the parameter limits are recomputed from the recalled values so
                 // that later edits are checked against the correct ranges.
                 SetMinMaxValuesForSaveRecall();
        }

        /// <summary>
        /// Setup min and max values for save recall
        /// </summary>
        private void SetMinMaxValuesForSaveRecall()
        {
            IDoubleParameter captureIntervalCur = DataDictionary.SafeGet<IDoubleParameter>("Frame Capture Interval");
            // The product is truncated toward zero by the int cast. Example: an interval of 2
            // gives maxSymbols 30, so Meas Offset may range from 0 to 29.
            int maxSymbols = (int)(captureIntervalCur.Value * 15);

            IIntParameter measOffset = DataDictionary.SafeGet<IIntParameter>("Meas Offset");
            measOffset.MaxValue = (int)(maxSymbols - 1);
            measOffset.MinValue = 0;
            // Adjust code number and symbol rate

            IIntParameter syncCodeNumber = DataDictionary.SafeGet<IIntParameter>("Synchronization Code Number");
            IIntParameter syncSymbolRate = DataDictionary.SafeGet<IIntParameter>("Synchronization Symbol Rate");
            // Each code-number parameter is bounded by the code level of its paired symbol rate,
            // so the two pairs must be read together.
            AdjustMinMaxCodeNumber(syncCodeNumber, syncSymbolRate);

            IIntParameter sccpchCodeNumber = DataDictionary.SafeGet<IIntParameter>("S-CCPCH Sync Code Number");
            IIntParameter sccpchSymbolRate = DataDictionary.SafeGet<IIntParameter>("S-CCPCH Sync Symbol Rate");
            AdjustMinMaxCodeNumber(sccpchCodeNumber, sccpchSymbolRate);

            IIntParameter maxCodeNumber = DataDictionary.SafeGet<IIntParameter>("Code Span Stop Code Number");
            // The stop code number may go up to 511 for base and 255 otherwise, but never below
            // 63.
            maxCodeNumber.MaxValue = (FlexCapCommonFunctions.IsBase(m_Dict)) ? 511 : 255;
            maxCodeNumber.MinValue = 63;
        }

        /// <summary>
        /// Adjust Min Max Code Number
        /// </summary>
        private void AdjustMinMaxCodeNumber(IIntParameter codeNumber, IIntParameter symbolRate)
        {
            // This uses the WcdmaDemodCommon conversion, whereas SetupToMac converts rates through
            // DemodMeasUtil.WcdmaCommonUtil.
            int codeLevel = WcdmaDemodCommon.GetCodeLevel(symbolRate.Value);
            
            // A code level L allows 2^L codes, numbered 0 to 2^L - 1. Example: level 7 gives a
            // maximum code number of 127.
            int maxCodeNumber = ((int)Math.Pow(2, codeLevel)) - 1;

            codeNumber.MaxValue = maxCodeNumber;
            codeNumber.MinValue = 0;
        }
        /// <summary>
        /// This method returns the mod format user entry array
        /// built from the selected standard test model
        /// </summary>
        private float[] GetStandardModFormatUserEntryV(TestModelWcdmaBsType symbolBoundary, int minCodeLevel)
        {
            // Active Channel Array varies depending on Base/Mobile is HSDPA and HSPA+ is ON or not
            int RhoMaxCodeNumberInCodeDomainView = 2048;

            // The vector has one slot per code in the 2048-code domain view. Each active code's
            // slot holds its modulation-format enum value as a float, and inactive codes stay 0.
            float[] modFormatV = new float[RhoMaxCodeNumberInCodeDomainView];
            IBooleanParameter hsdpaEnabledParam = m_Dict.SafeGet<IBooleanParameter>("Hsdpa Enable");
            IBooleanParameter hspaPlusEnabledParam = m_Dict.SafeGet<IBooleanParameter>("Hspa Plus Enable");

            int numCodeInDomain;
            TestModelConfig3GPPType testModelID;
            OvsfCodeStruct3gppDownlink[] ovsfCodeInfo;
            int activeIndex;
            TestModelEntryModSchemeType modScheme;
            NextBopModFormatType nextWcdmaModScheme;
            // Initialize Array to zero
            for (int i = 0; i < RhoMaxCodeNumberInCodeDomainView; i++)
            {
                modFormatV[i] = 0;
            }

            // Blank and custom selections return the all-zero vector; the Custom case is handled
            // by GetCustomModFormatUserEntryV in SetupToMac.
            if (symbolBoundary == TestModelWcdmaBsType.NoneTestModel ||
                symbolBoundary == TestModelWcdmaBsType.Custom)
            {
                // Blank or Custom
                return modFormatV;
            }

            testModelID = FlexCapCommonFunctions.GetStandardTestModelId(symbolBoundary);
            if (!FlexCapCommonFunctions.IsHomeBSTestModel(testModelID))
            {
                // Home BS test models use a separate table; both lookups also return how many
                // entries of ovsfCodeInfo are valid.
                ovsfCodeInfo = TestModelStandardData3gpp.ReferTestModelDownlink(testModelID, out numCodeInDomain);
            }
            else
            {
                ovsfCodeInfo = TestModelStandardData3gpp.ReferTestModelDownlinkHomeBS(testModelID, out numCodeInDomain);
            }
            for (int i = 0; i < numCodeInDomain; i++)
            {
                // The index is the level offset for the channel's symbol rate plus its code
                // number. For example, an offset of 1024 and code number 5 give index 1029. Two
                // entries that map to the same index leave the later one's format.
                activeIndex = FlexCapCommonFunctions.GetLevelOffset(ovsfCodeInfo[i].symbolRate, minCodeLevel) +
                                                                    ovsfCodeInfo[i].codeNumber;
                modScheme = ovsfCodeInfo[i].modScheme;

                // Always hsdpaEnabled as FC only has downlink HSDPA flexcap
                // if hsdpaEnabled = false; 
                if (!hsdpaEnabledParam.Value)
                {
                    // Without HSDPA every channel is treated as QPSK. With HSDPA but no HSPA+,
                    // 64QAM is lowered to 16QAM, and other schemes are kept.
                    modScheme = TestModelEntryModSchemeType.QPSK;
                }
                else if  ( !(hspaPlusEnabledParam.Value) && 
                           ( modScheme == TestModelEntryModSchemeType.QAM64) )
                {
                    modScheme = TestModelEntryModSchemeType.QAM16;
                }

                // qam16 -> QAM16
                // qam64 -> QAM64
                // qpsk -> QPSK

                nextWcdmaModScheme = GetNextBopModFormat(modScheme);

                // The enum is stored through an int cast into the float array, so the vector holds
                // whole-number format codes.
                modFormatV[activeIndex] = (int)nextWcdmaModScheme;
            }
            return modFormatV;
        }

        /// <summary>
        /// Maps test-model modulation schemes one-to-one to the interface's format enum; any value
        /// other than QPSK, QAM16 or QAM64 falls back to QPSK.
        /// </summary>
        private NextBopModFormatType GetNextBopModFormat(TestModelEntryModSchemeType modScheme)
        {
            if (modScheme == TestModelEntryModSchemeType.QPSK)
            {
                return NextBopModFormatType.QPSK;
            }
            else if (modScheme == TestModelEntryModSchemeType.QAM16)
            {
                return NextBopModFormatType.QAM16;
            }
            else if (modScheme == TestModelEntryModSchemeType.QAM64)
            {
                return NextBopModFormatType.QAM64;
            }
            else
            {
                return NextBopModFormatType.QPSK;
            }
        }
       

        /// <summary>
        /// This method returns the mod format user entry array
        /// built from the custom active channel list
        /// </summary>
        private float[] GetCustomModFormatUserEntryV(bool isBase, int minCodeLevel)
        {
            // Both HSDPA switches are fetched once before the loop and applied to every custom
            // channel.
            IBooleanParameter hsdpaEnabledParam = m_Dict.SafeGet<IBooleanParameter>("Hsdpa Enable");
            IBooleanParameter hspaPlusEnabledParam = m_Dict.SafeGet<IBooleanParameter>("Hspa Plus Enable");

            int maxCodeNumberDisplayed = 2048;
            float[] modFormatV = new float[maxCodeNumberDisplayed];

            if (!isBase)
            {
                // Non-base calls get an empty array rather than a 2048-entry one; SetupToMac calls
                // this only from the downlink branch.
                return new float[0];
            }

            // Array initialize to zero
            for (int i = 0; i < maxCodeNumberDisplayed; i++)
            {
                modFormatV[i] = 0;
            }

            // Set up each code
            int numActiveChannelInfo;

            // Get Number of Channel
            numActiveChannelInfo = DDUtil.ExtractIntVal(m_Dict, "Number Of Custom Active Channels BTS");
            // Get Symbol Rate
            TestModelEntryModSchemeType modScheme;
            NextBopModFormatType activeType;
            int symbolRate;
            int codeNumber;
            int active;


            // numActiveChannelInfo is trusted as the count of valid entries in the three parallel
            // custom-channel arrays. Entry i of each array describes the same channel.
            for (int i = 0; i < numActiveChannelInfo; i++)
            {
                symbolRate = m_Dict.SafeGet<IIntParameterArray>("Custom Active Ch List SymbolRate BTS")[i].Value;
                codeNumber = m_Dict.SafeGet<IIntParameterArray>("Custom Active Ch List CodeNumber BTS")[i].Value;
                modScheme = (TestModelEntryModSchemeType)m_Dict.SafeGet<IEnumParameterArray>("Custom Active Ch List ModScheme BTS")[i].Value;

                // Always hsdpaEnabled as FC only has downlink HSDPA flexcap
                // if hsdpaEnabled = false; 
                if (!hsdpaEnabledParam.Value)
                {
                    // Custom channels follow the same modulation downgrade rules as the standard
                    // test models.
                    modScheme = TestModelEntryModSchemeType.QPSK;
                }
                else if ((!hspaPlusEnabledParam.Value ) &&
                           (modScheme == TestModelEntryModSchemeType.QAM64))
                {
                    modScheme = TestModelEntryModSchemeType.QAM16;
                }
                // Indexing matches the standard builder and the active-flag vector, so the same
                // minCodeLevel must be used for all of them.
                active = FlexCapCommonFunctions.GetLevelOffset(symbolRate, minCodeLevel) + codeNumber;
                activeType = GetNextBopModFormat(modScheme);
               
                modFormatV[active] = (int)activeType;
            }

            return modFormatV;
        }


    }
}
