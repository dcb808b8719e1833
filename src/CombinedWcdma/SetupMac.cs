/*
 * Copies the user's WCDMA settings from a data dictionary into a combined measurement object
 * before acquisition, and reports whether the signal is treated as base-station or mobile.
 * SetMacOnSetup is the only public entry point. It sets the output disposition, runs auto-ranging
 * and trigger setup, then, under the shared data lock, writes the radio-device, front-end,
 * hopping-list, filter and per-measurement settings before running the setup assistant. The
 * private helpers each read named dictionary entries and map user-facing enums onto the
 * measurement object's own enums, codes and mode numbers. The only state kept between calls is the
 * previous base/mobile choice, which is used to reset device-dependent tables when it changes.
 */
using System;
using BriroDor.BackusDsp;
using BriroDor.GpsaEngine;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.ListInfo;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.TestModel;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Measurements.WcdmaEnums;
using Keysight.SA.Data;
using BriroDor.Measurements.WcdmaRho;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.DemodMeasUtil;
using CaptureBufferEnums = BriroDor.MAC.CaptureBufferEnums;

namespace BriroDor.Measurements.CombinedWcdma
{
    /// <summary>
    /// Holds one combined measurement object and its dictionary for the life of the instance; each
    /// SetMacOnSetup call writes the settings it covers from the dictionary's current values.
    /// </summary>
    public class SetupMac
    {
        /// <summary>
        /// Target of every setter in this class; the same object is handed to the setup assistant
        /// built in the constructor.
        /// </summary>
        private BriroDor.MAC.CombinedWcdma m_MacMeas;
        private BriroDor.Application.IIQCaptureApplication m_ParentApplication;
        /// <summary>
        /// Source of every user setting read here, looked up by string key.
        /// </summary>
        private BriroDor.InstInterfaces.IDataDictionary m_data;
        /// <summary>
        /// Platform table read from the dictionary's "PlatformDatabase" entry; in this class it is
        /// used only for the maximum IF gain.
        /// </summary>
        private System.Collections.Hashtable m_Platform;
        /// <summary>
        /// Supplies the custom and standard active-flag and modulation-format vectors for the
        /// symbol-boundary setup.
        /// </summary>
        private TestModelWcdma m_TestModelWcdma;

        /// <summary>
        /// Starts as true, so a first setup with a mobile device counts as a device change and
        /// resets device tables, while a first setup with a base device does not.
        /// </summary>
        private bool m_IsBasePrevious = true;

        /// <summary>
        /// Built once in the constructor; its parameters are refreshed on every setup before
        /// ranging may run.
        /// </summary>
        private IAutoRanging m_autoRanging;
        /// <summary>
        /// Collects extra operations and is run at the end of each setup, after all measurement
        /// settings are written.
        /// </summary>
        private SetupAssistant m_setupAssistant;

        /// <summary>
        /// Convenience form that passes null for both shared sync engines to the full constructor.
        /// </summary>
        public SetupMac( BriroDor.Application.MeasurementBase meas, BriroDor.MAC.CombinedWcdma macMeas, 
            BriroDor.InstInterfaces.IDataDictionary data, BriroDor.Application.IIQCaptureApplication parentApp,
            TestModelWcdma testModel)
            : this(meas, macMeas, data, parentApp, null, null, testModel)
        {
        }
        /// <summary>
        /// Stores the shared objects, creates the auto-ranging helper from the dictionary and the
        /// two sync engines (null when called through the short constructor), and prepares the
        /// setup assistant with amplitude-correction handling before any setup call.
        /// </summary>
        public SetupMac(BriroDor.Application.MeasurementBase meas, BriroDor.MAC.CombinedWcdma macMeas,
            BriroDor.InstInterfaces.IDataDictionary data, BriroDor.Application.IIQCaptureApplication parentApp,
            IMacSyncEngine commonIQAcq, IMacSyncEngine commonSweepAcq, TestModelWcdma testModel)
        {
            this.m_MacMeas = macMeas;
            this.m_data = data;
            this.m_Platform = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            this.m_TestModelWcdma = testModel;

            this.m_ParentApplication = parentApp;

            this.m_autoRanging = new AutoRanging(this.m_data, commonIQAcq, commonSweepAcq);
            m_setupAssistant = new SetupAssistant( meas, m_MacMeas );
            // The assistant is initialised for amplitude correction first; the correction-apply
            // state is then set on the same handler from the measurement config.
            AmplitudeCorrectionUtilities.InitSetupAssistant(m_setupAssistant, m_MacMeas.AmpcorHandler, meas.MeasConfig, null);
            AmplitudeCorrectionUtilities.SetApplyCorrectionState(m_MacMeas.AmpcorHandler, meas.MeasConfig);

            // The RF input power range operation is added only when that ranging is available, so
            // the assistant runs it at the end of every later setup.
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }
        }

        /// <summary>
        /// Applies the current dictionary settings to the measurement object and returns Base or
        /// Mobile from the radio-device check. Auto-ranging and trigger setup run first and outside
        /// the main lock. The rest runs inside the lock, so dictionary values and measurement
        /// settings are read and written as one consistent set.
        /// </summary>
        public RadioDevice SetMacOnSetup()
        {
            //Get/set I/Q data disposition
            InputOutputUtility.SetOutputValues(m_data, this.m_MacMeas);

            //Setup Auto Attenuation
            SetupAutoAtten();

            // SetupAutoAtten has already released its own lock on this same object before its
            // ranging step ran; this block holds the lock for all remaining reads and writes.
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                // Read once under the lock and used for every device-dependent choice in this
                // setup, as well as for the return value.
                bool isBase = RhoCommon.IsBase(this.m_data);

                // Runs before the rho-specific setup, so a change of device type is applied before
                // device-specific parameters are written.
                CheckRadioDevice(isBase);

                // Set common parameters
                SetPhysicsParameters();
                // Hopping and gate settings are written on every setup, whichever measurements are
                // enabled.
                SetupFreqHoppingParameters();
                SetupRrcFilter();

                // Single measurement selection
                this.m_MacMeas.AcquisitionMethod = (BriroDor.MAC.CombinedWcdma.AcqMethod)DDUtil.ExtractEnumVal(m_data, "AcquisitionMethod");

                // The three enable states are read once. They choose which parameter groups are
                // written, and at the end they set the enable flags.
                bool rhoMeasState = DDUtil.ExtractBoolVal(this.m_data, "Rho Measurement State");
                bool qpskEvmMeasState = DDUtil.ExtractBoolVal(this.m_data, "QPSK EVM Measurement State");
                bool acpMeasState = DDUtil.ExtractBoolVal(this.m_data, "ACP Measurement State");

                // Rho measurement setup
                if (rhoMeasState)
                {
                    // When rho is on it takes precedence: the QPSK EVM group below is skipped even
                    // if that state is also true, although its enable flag is still set from its
                    // own state.
                    SetupBebopParameters(isBase);
                    m_MacMeas.RhoCalcLength = DDUtil.ExtractDoubleVal(m_data, "Rho Calc Length");
                    m_MacMeas.RhoCalcOffset = DDUtil.ExtractDoubleVal(m_data, "Rho Calc Offset");
                }
                // QPSK EVM measurement setup
                else if (qpskEvmMeasState)
                {
                    // Reached only when rho is off; writes the chip rate from the QPSK EVM entry
                    // rather than the rho "Chip Rate" entry.
                    this.m_MacMeas.SignalChipRate = (float)DDUtil.ExtractDoubleVal(this.m_data, "Chip Rate (QPSK EVM)");
                    this.m_MacMeas.EvmIncludingIQOffset = DDUtil.ExtractBoolVal(this.m_data, "EvmResultIQOffset");
                    this.m_MacMeas.EvmqCalcLength = DDUtil.ExtractDoubleVal(m_data, "QPSK EVM Calc Length");
                    this.m_MacMeas.EvmqCalcOffset = DDUtil.ExtractDoubleVal(m_data, "QPSK EVM Calc Offset");
                }

                // ACP measurement setup
                if (acpMeasState)
                {
                    // ACP setup does not depend on the rho/EVM choice and can be combined with
                    // either.
                    SetupAcpParameters();
                    this.m_MacMeas.AcpCalcLength = DDUtil.ExtractDoubleVal(m_data, "ACP Calc Length");
                    this.m_MacMeas.AcpCalcOffset = DDUtil.ExtractDoubleVal(m_data, "ACP Calc Offset");
                }

                // Enable flags are copied straight from the dictionary states. With rho and QPSK
                // EVM both on, both flags are true, but only the rho parameters were refreshed.
                this.m_MacMeas.RhoMeasEnabled = rhoMeasState;
                this.m_MacMeas.EvmqMeasEnabled = qpskEvmMeasState;
                this.m_MacMeas.AcpMeasEnabled = acpMeasState;

                // Runs last, after every measurement setting has been written, including any
                // power-range operation added in the constructor.
                m_setupAssistant.Run();

                return (isBase ? RadioDevice.Base : RadioDevice.Mobile);
            }
        }

        /// <summary>
        /// Compares the current device with the one from the previous setup. Only on a change does
        /// it refresh the HSDPA flag and radio link and ask the measurement to change device type.
        /// The stored value is updated on every call, so a second setup with the same device does
        /// nothing here.
        /// </summary>
        private void CheckRadioDevice(bool isBase)
        {
            // reset custom tables when radio device was changed
            if (isBase != m_IsBasePrevious)
            {
                this.m_MacMeas.EnableHSDPAFeatures = RhoCommon.IsHsdpaEnabled(m_data);

                // Base devices get the downlink link name and mobile devices the uplink one;
                // SetupBebopParameters writes the same pair again whenever rho is on.
                if (isBase) this.m_MacMeas.RadioLink = "WCDMADownlink";
                else this.m_MacMeas.RadioLink = "WCDMAUplink";

                // Called only after both the HSDPA flag and the link name have been written for
                // the new device.
                this.m_MacMeas.ChangeDeviceType();
            }

            m_IsBasePrevious = isBase;
        }

        /// <summary>
        /// Fills the auto-ranging parameters from the dictionary and from fixed acquisition values,
        /// lets ranging execute if it decides to, then sets the measurement's trigger parameters
        /// using a peak power level read from the dictionary afterwards.
        /// </summary>
        private void SetupAutoAtten()
        {
            // Only the four dictionary reads are locked; the lock is released before ranging runs.
            lock (Keysight.SA.Data.DataObject.SyncRoot)   
            {
                m_autoRanging.Params.CenterFrequency = m_data.SafeGetValue<double>("Center Frequency");
                m_autoRanging.Params.IfGainHigh = m_data.SafeGetValue<bool>("IFGain");
                m_autoRanging.Params.InfoBw = m_data.SafeGetValue<double>(NameStrings.IfBw);
                m_autoRanging.Params.PeakToMeanRatio = m_data.SafeGetValue<double>("Peak To Mean Ratio For Standard");
            }

            // The remaining parameters are fixed: I/Q pair acquisition, average power search, and
            // a 25 MHz IF bandwidth kept separate from the information bandwidth above. Dither and
            // partial calculation are off, and the peak-to-mean ratio is measured.
            m_autoRanging.Params.AcqDataType = AcquisitionDataType.IQPairs;
            m_autoRanging.Params.PowerSearchMode = PowerSearchModeType.modeAVG;
            m_autoRanging.Params.IfBw = 25.0e6;
            // Acquisition time is 10 ms when RF input power ranging is available and 1 ms
            // otherwise.
            m_autoRanging.Params.AcquisitionTime = IoUtils.RFInputPowerRangingAvailable ? 0.01 : 1.0e-3;
            m_autoRanging.Params.IsDitherOn = false;
            m_autoRanging.Params.IsPartialCalc = false;
            m_autoRanging.Params.PeakToMeanMode = PeakToMeanType.Measured;
            m_autoRanging.ExecuteIfNeeded();

            // Read only after the ranging step, then passed with the measurement and dictionary to
            // the trigger setup.
            var peakPowerLevel = m_data.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            TriggerUtils.SetMacParameters(this.m_MacMeas,this.m_data,peakPowerLevel);
        }

        /// <summary>
        /// Writes the front-end settings shared by all measurements: pre-filter, IF filter and
        /// gain, center frequency, attenuation, preamp, corrections, microwave path switches and LO
        /// mode.
        /// </summary>
        private void SetPhysicsParameters()
        {
            // Common stuff
            m_MacMeas.PreFilterBW = 10e6; 
            m_MacMeas.PreFilterEnable = BriroDor.MAC.PhysicsEnums.PreFilterEnable.Invalid;

            // Filter Control            
            m_MacMeas.IFBW = DDUtil.ExtractDoubleVal(m_data, NameStrings.IfBw);
            // The IF filter shape is always Normal; only its bandwidth comes from the dictionary.
            m_MacMeas.FilterShape = BriroDor.MAC.PhysicsEnums.RBWType.Normal;

            // IF Gain
            if (DDUtil.ExtractBoolVal(m_data, "IFGain"))
            {
                // IF gain on uses the platform's maximum IF gain in dB; IF gain off gives 0 dB.
                m_MacMeas.IFGain = m_Platform.SafeGet<double>("MaxIfGainInDb");
            }
            else
            {
                m_MacMeas.IFGain = 0.0;
            }

            // Frequency
            m_MacMeas.CenterFrequency = DDUtil.ExtractDoubleVal(m_data, "Center Frequency");

            // Electrical Attenuation
            m_MacMeas.ElecAttenuation = DDUtil.ExtractDoubleVal(m_data, "Electrical Atten");
            m_MacMeas.ElecAttBypass = DDUtil.ExtractBoolVal(m_data, "Electrical Atten Bypass");

            // Mechanical Attenuation
            m_MacMeas.MechAttenuation = DDUtil.ExtractDoubleVal(m_data, "Mechanical Atten");
            m_MacMeas.Preamp = DDUtil.ExtractBoolVal(m_data, "Internal Preamp");

            // Other Corrections
            m_MacMeas.PreSelectorOffset = DDUtil.ExtractDoubleVal(m_data, "Preselector Adjust");
            // The external gain setting is negated into an attenuation, so 10 dB of external gain
            // becomes -10 dB of external attenuation.
            m_MacMeas.ExternalAtten = -1.0 * m_data.SafeGetValue<double>("ExtGainDb");

            // Preselector use and low-band switch bypass are derived from the dictionary by the
            // microwave path utility rather than read as plain entries.
            m_MacMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(this.m_data);

            m_MacMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(this.m_data);

            // The LO mode is chosen for demodulation measurements, with the normal phase-noise
            // option as input.
            m_MacMeas.LOMode = LOModeUtilities.LOModeForDemodMeas(this.m_data,PhaseNoiseOpt.OptNormal);
        }

        /// <summary>
        /// The RRC filter state is stored inverted: filter on sets SkipRxFilter to false, and
        /// filter off sets it to true. Alpha is narrowed to float.
        /// </summary>
        private void SetupRrcFilter()
        {
            this.m_MacMeas.SkipRxFilter = !DDUtil.ExtractBoolVal(this.m_data, "RRC Filter");
            this.m_MacMeas.Alpha = (float)DDUtil.ExtractDoubleVal(this.m_data, "Alpha");
        }

        /// <summary>
        /// Writes the demodulation settings for the rho measurement, branching throughout on base
        /// versus mobile. It covers sync mode, code levels, scrambling code, symbol-boundary test
        /// model tables, burst detection and frequency compensation. The minimum spreading code
        /// level computed early is reused both for the device-specific minimum and for the test
        /// model vectors.
        /// </summary>
        private void SetupBebopParameters(bool isBase)
        {
            bool bHSDPA = RhoCommon.IsHsdpaEnabled(m_data);

            // Written on every rho setup, not only when the device changes as in CheckRadioDevice.
            this.m_MacMeas.EnableHSDPAFeatures = bHSDPA;

            if (isBase) this.m_MacMeas.RadioLink = "WCDMADownlink";
            else this.m_MacMeas.RadioLink = "WCDMAUplink";

            this.m_MacMeas.DemodFlowMode = BriroDor.MAC.RhoWcdmaMac.DemodFlowModeType.PhysicsExample;

            // Peak code domain error uses code level 8 for base and 2 for mobile.
            this.m_MacMeas.CodeLevelForPkCDE = (isBase ? 8 : 2);

            this.m_MacMeas.SignalChipRate = (float)DDUtil.ExtractDoubleVal(m_data, "Chip Rate");
            this.m_MacMeas.EvmIncludingIQOffset = DDUtil.ExtractBoolVal(m_data, "EVM Result I/Q Offset Limit");

            SpectrumType spectrumInversion = (SpectrumType)DDUtil.ExtractEnumVal(m_data, "Spectrum Inversion");
            // Only the INVERT setting turns spectral inversion on; any other value leaves it off.
            // Sync with inverted SCH is always enabled.
            this.m_MacMeas.SpectralInversion = (spectrumInversion == SpectrumType.INVERT);
            this.m_MacMeas.SyncWithInvertedSCH = true;

            this.m_MacMeas.UseMultiChannelEstimator = DDUtil.ExtractBoolVal(m_data, "Multi Channel Estimator");
            TimingEstimationType timing = (TimingEstimationType)DDUtil.ExtractEnumVal(this.m_data, "Timing Estimation");
            // Multi-channel timing compensation is on only for the CHANNEL timing estimation
            // choice.
            this.m_MacMeas.EnableMultiChannelTimingCompensation = (timing == TimingEstimationType.CHANNEL);
            this.m_MacMeas.MultiCarrierFilter = true;

            // The analysis interval is fixed at 1, while the offset comes from the "Meas Offset"
            // entry.
            this.m_MacMeas.DemodAnalysisPCGInterval = 1;
            this.m_MacMeas.DemodAnalysisPCGOffset = DDUtil.ExtractIntVal(this.m_data, "Meas Offset");

            // Maximum code level is 9 for base and 8 for mobile. The minimum depends on both
            // device and HSDPA and is written only to the property for the current link direction,
            // leaving the other one unchanged.
            this.m_MacMeas.MaximumCodeLevel = isBase ? 9 : 8;
            int minLevel = RhoCommon.MinSpreadingCodeLevel(isBase, bHSDPA);
            if (isBase) m_MacMeas.MinimumCodeLevelDownlink = minLevel;
            else m_MacMeas.MinimumCodeLevelUplink = minLevel;

            if (isBase)
            {
                // STTD maps to the same MAC sync mode as CPICH_A2; what sets it apart is the
                // SttdMode flag, which is true only for STTD.
                DemodSyncTypeBs syncType = (DemodSyncTypeBs)DDUtil.ExtractEnumVal(m_data, "Sync Type for BTS");
                this.m_MacMeas.SyncModeSelectionDownlink = (int)SyncTypeIdForMacDownlink(syncType);
                this.m_MacMeas.SttdMode = (syncType == DemodSyncTypeBs.STTD);
                // Symbol-based sync also needs a code level, derived from the symbol rate, and a
                // code number; for other sync types these two settings keep their previous values.
                if (syncType == DemodSyncTypeBs.SYMBOL_BASED)
                {
                    int codeLevel = WcdmaCommonUtil.GetCodeLevel(DDUtil.ExtractIntVal(m_data, "Synchronization Symbol Rate"));
                    int codeNumber = DDUtil.ExtractIntVal(m_data, "Synchronization Code Number");
                    this.m_MacMeas.SymbolBasedSyncCodeLevel = codeLevel;
                    this.m_MacMeas.SymbolBasedSyncCodeIndex = codeNumber;
                }
            }
            else
            {
                DemodSyncTypeMs syncType = (DemodSyncTypeMs)DDUtil.ExtractEnumVal(m_data, "Sync Type for MS");
                this.m_MacMeas.SyncModeSelectionUplink = (int)SyncTypeIdForMacUplink(syncType);
                // The preamble signature is written only for PRACH message sync.
                if (syncType == DemodSyncTypeMs.PRACH_MESSAGE)
                {
                    this.m_MacMeas.PreambleSignature = GetPrachPreambleSignature();
                }

                // Physics hard-codes rho tx measurements to 'use the sttd channel for timing estimation' in certain modes
                //  so we have to force SttdMode off so the sync outputs always match the displays on the physics results. This also matches
                //  the behavior manual triggering sync engine results.
                this.m_MacMeas.SttdMode = false;
            }

            if (DDUtil.ExtractBoolVal(m_data, "Sync Start Slot State") == true)
            {
                // Mode 1 analyses from the slot given by "Sync Start Slot". Mode 0 uses the first
                // start slot and leaves the desired slot index as it was.
                this.m_MacMeas.AnalysisMode = 1; // Desired slot Mode
                this.m_MacMeas.DesiredSlotIndex = DDUtil.ExtractIntVal(m_data, "Sync Start Slot");
            }
            else
            {
                this.m_MacMeas.AnalysisMode = 0; // the first start slot mode
            }

            // Scramble codes
            if (isBase)
            {
                // The downlink code combines three entries as type times 8192, plus primary code
                // times 16, plus offset. For example, type 1, primary code 2 and offset 3 give
                // 8192 + 32 + 3 = 8227.
                int code = (int)DDUtil.ExtractEnumVal(m_data, "Scramble Code Type") * 8192 + DDUtil.ExtractIntVal(m_data, "Primary Scramble Code") * 16 + DDUtil.ExtractIntVal(m_data, "Scramble Code Offset");
                this.m_MacMeas.DownlinkPrimaryScramblingCodeNumber = code;
            }
            else
            {
                // Uplink uses a single long scrambling code number taken directly from the
                // dictionary.
                this.m_MacMeas.UplinkLongScramblingCodeNumber = DDUtil.ExtractIntVal(m_data, "Scramble Code");
            }

            // MS specific
            if (!isBase)
            {
                // The slot format is passed as text; GetSlotFormatInText picks it from the MS sync
                // type and the slot format entry.
                this.m_MacMeas.SyncSlotFormat = GetSlotFormatInText();

                DemodSyncTypeMs syncType = (DemodSyncTypeMs)DDUtil.ExtractEnumVal(m_data, "Sync Type for MS");
                if (syncType == DemodSyncTypeMs.PRACH_MESSAGE)
                {
                    this.m_MacMeas.PreambleSignature = GetPrachPreambleSignature();
                }
            }

            // Base Station only
            if (isBase) this.m_MacMeas.SuppressSCHFlag = true;

            // Symbol boundary decides how active channels and modulation formats are identified.
            // The mode numbers used are 0 for auto, 2 for a manual power threshold, and 9 for
            // user-entered vectors.
            if (isBase)
            {
                TestModelWcdmaBsType symbolBoundary = (TestModelWcdmaBsType)DDUtil.ExtractEnumVal(m_data, "Symbol Boundary BTS");
                // Auto leaves the test model unspecified and finds the active set either
                // automatically or by a manual dB threshold narrowed to float.
                if (symbolBoundary == TestModelWcdmaBsType.Auto)
                {
                    // set symbol boundary
                    this.m_MacMeas.TestModelId = BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp.TM_NOT_SPECIFIED;

                    // set threshold
                    if (DDUtil.ExtractBoolVal(m_data, "Active Set Threshold Auto"))
                    {
                        this.m_MacMeas.ActiveIDMode = 0; // auto
                    }
                    else
                    {
                        this.m_MacMeas.ActiveIDMode = 2; // manual
                        this.m_MacMeas.ActiveIDPowerThresholdInDB = (float)DDUtil.ExtractDoubleVal(m_data, "Active Set Threshold");
                    }

                    this.m_MacMeas.ModFormatIDMode = 0; // auto
                }
                else if (symbolBoundary == TestModelWcdmaBsType.Custom)
                {
                    // Custom uses user-entry modes with the test model's custom vectors, built for
                    // the base device at the current minimum code level.
                    this.m_MacMeas.ActiveIDMode = 9; // user entry
                    this.m_MacMeas.TestModelId = BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp.TM_NOT_SPECIFIED;
                    this.m_MacMeas.ActiveFlagUserEntryV = m_TestModelWcdma.GetCustomActiveFlagUserEntryV(true, minLevel);

                    this.m_MacMeas.ModFormatIDMode = 9; // user entry
                    this.m_MacMeas.ModFormatUserEntryV = m_TestModelWcdma.GetCustomModFormatUserEntryV(true, minLevel);
                }
                else // standard
                {
                    // Any standard test model choice sets the 3GPP test model id through
                    // GetSymbolBoundary and fills both vectors from the standard tables for that
                    // model.
                    this.m_MacMeas.ActiveIDMode = 9; // user entry
                    this.m_MacMeas.TestModelId = GetSymbolBoundary(isBase);
                    this.m_MacMeas.ActiveFlagUserEntryV =
                        this.m_TestModelWcdma.GetStandardActiveFlagUserEntryV(symbolBoundary, minLevel);

                    this.m_MacMeas.ModFormatIDMode = 9; // user entry
                    this.m_MacMeas.ModFormatUserEntryV = this.m_TestModelWcdma.GetStandardModFormatUserEntryV(symbolBoundary, minLevel);
                }
            }
            else
            {
                // Mobile has only Auto or a custom path; any non-Auto value uses the custom
                // active-flag vector built for the mobile device.
                TestModelWcdmaMsType symbolBoundary = (TestModelWcdmaMsType)DDUtil.ExtractEnumVal(m_data, "Symbol Boundary MS");
                if (symbolBoundary == TestModelWcdmaMsType.Auto)
                {
                    // set symbol boundary
                    this.m_MacMeas.TestModelId = BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp.TM_NOT_SPECIFIED;

                    // set threshold
                    if (DDUtil.ExtractBoolVal(m_data, "Active Set Threshold Auto"))
                    {
                        this.m_MacMeas.ActiveIDMode = 0; // auto
                    }
                    else
                    {
                        this.m_MacMeas.ActiveIDMode = 2; // manual
                        this.m_MacMeas.ActiveIDPowerThresholdInDB = (float)DDUtil.ExtractDoubleVal(m_data, "Active Set Threshold");
                    }
                }
                else
                {
                    this.m_MacMeas.ActiveIDMode = 9; // user entry
                    this.m_MacMeas.TestModelId = BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp.TM_NOT_SPECIFIED;
                    this.m_MacMeas.ActiveFlagUserEntryV = this.m_TestModelWcdma.GetCustomActiveFlagUserEntryV(false, minLevel);
                }

                // For mobile the modulation format is always identified automatically, whatever
                // the symbol boundary.
                this.m_MacMeas.ModFormatIDMode = 0; // auto
            }

            // Burst detection sets both the power and I/Q burst flags for base, and only the
            // HS-DPCCH burst flag for mobile, as 1 for on and 0 for off.
            bool bDtxBurstDetect = DDUtil.ExtractBoolVal(m_data, "DTX/Burst Detect");
            if (isBase)
            {
                if (bDtxBurstDetect)
                {
                    this.m_MacMeas.PowerBurst = 1;
                    this.m_MacMeas.IorQBurst = 1;
                }
                else
                {
                    this.m_MacMeas.PowerBurst = 0;
                    this.m_MacMeas.IorQBurst = 0;
                }
            }
            else
            {
                if (bDtxBurstDetect)
                {
                    this.m_MacMeas.HSDPCCHBurst = 1;
                }
                else
                {
                    this.m_MacMeas.HSDPCCHBurst = 0;
                }
            }

            // Physics uses the BS script path to projection symbols origin to the annotated measurement points.
            // The origin of the projection constellation is badly affected if slot by slot frequency compensation is turned on.  
            // For the same reasons as the fix in the previous story, we will no longer use Slot by Slot Freq Compen for BS path. If 
            // HSDPA scripts are ever used for BS path, we will have to modify this to also include a check for the scripts.
            if (isBase)
            {
                m_MacMeas.DisableSlotBySlotFreqCompen = true;
            }
            else
            {
                // UE measurements need to use this frequency-compensation mode in case UE frequency error is very large.
                m_MacMeas.DisableSlotBySlotFreqCompen = bHSDPA; // We have to turn on Slot by Slot Freq Compen for HSDPA measurement according to Physics.
            }
            
            // SCH projection runs only for base devices.
            m_MacMeas.RunSCHProjection = isBase;

            if (!isBase)
            {
                // Head and tail are left out of EVM only when transient exclude is selected; for
                // base devices this setting is not touched.
                TransientType transientPeriodExclude = (TransientType)DDUtil.ExtractEnumVal(this.m_data, "Transient Period Exclude");
                m_MacMeas.CalculateEVMWithoutHeadAndTail = (transientPeriodExclude == TransientType.Exclude);
            }

            if (!isBase)
            {
                FrequencyToleranceRangeType frequencyToleranceRange = (FrequencyToleranceRangeType)DDUtil.ExtractEnumVal(this.m_data, "Frequency Error Tolerance Range");
                // Pre-frequency estimation is on only for the WIDE tolerance range, and the flag
                // is written only for mobile devices.
                m_MacMeas.DoPreFrequencyEstimationFlag = (frequencyToleranceRange == FrequencyToleranceRangeType.WIDE);
            }

            // MICH settings are written for both devices; the code index is written even when the
            // MICH code state is off.
            m_MacMeas.MichCodeEnable = DDUtil.ExtractBoolVal(m_data, "MICH Code Number State");
            m_MacMeas.MichCodeIndex = DDUtil.ExtractIntVal(m_data, "MICH Code Number");
        }

        // ACP measurement
        private void SetupAcpParameters()
        {
            // Analysis
            this.m_MacMeas.FftLength = DDUtil.ExtractIntVal(this.m_data, "FFT Length");

            // Span Setup
            this.m_MacMeas.Span = DDUtil.ExtractDoubleVal(this.m_data, "Span");
            // Span, sweep points and sweep time are copied as entered, with no cross-check between
            // them.
            this.m_MacMeas.SweepPoints = DDUtil.ExtractIntVal(this.m_data, "Sweep Points");
            this.m_MacMeas.SweepTime = DDUtil.ExtractDoubleVal(this.m_data, "Sweep Time");

            // Bandwidth Setup
            Detector detector = (Detector)DDUtil.ExtractEnumVal(this.m_data, "Detector");
            // Peak, positive peak, negative peak and sample map to their own detector modes; any
            // other detector choice falls through to random sample.
            if (detector == Detector.Peak)
                this.m_MacMeas.DetectorMode = BriroDor.MAC.PhysicsEnums.DetectorMode.PEAK;
            else if (detector == Detector.PosPeak)
                this.m_MacMeas.DetectorMode = BriroDor.MAC.PhysicsEnums.DetectorMode.POSITIVE_PEAK;
            else if (detector == Detector.NegPeak)
                this.m_MacMeas.DetectorMode = BriroDor.MAC.PhysicsEnums.DetectorMode.NEGATIVE_PEAK;
            else if (detector == Detector.Sample)
                this.m_MacMeas.DetectorMode = BriroDor.MAC.PhysicsEnums.DetectorMode.SAMPLE;
            else
                this.m_MacMeas.DetectorMode = BriroDor.MAC.PhysicsEnums.DetectorMode.RANDOM_SAMPLE;

            this.m_MacMeas.ResolutionBw = DDUtil.ExtractDoubleVal(this.m_data, "Resolution Band Width");
            // The dictionary enum value is cast straight to the measurement's RBW type, so the
            // match depends on the two enums sharing numeric values.
            this.m_MacMeas.ResolutionBwType = (BriroDor.MAC.PhysicsEnums.RBWType)DDUtil.ExtractEnumVal(this.m_data, "Resolution Bandwidth Shape");
            this.m_MacMeas.VideoBw = DDUtil.ExtractDoubleVal(this.m_data, "Video Bandwidth");

            // The array is read at indices 1 to 8 in groups of four; index 0 is not read here.
            IBooleanParameterArray selectArray = m_data.SafeGet<IBooleanParameterArray>("AcpResultSelectionArray");
            // For each Offset, calculate OffsetList based on whether any of the 4 consecutive entries are true (enabled for display) or not
            for (int offset = 0; offset < 2; offset++)
            {
                // Offset 0 checks entries 1 to 4 and offset 1 checks entries 5 to 8; an offset is
                // measured if any one of its four entries is true.
                var enableOffset = ((IBooleanParameter)selectArray[offset * 4 + 1]).Value
                                || ((IBooleanParameter)selectArray[offset * 4 + 2]).Value
                                || ((IBooleanParameter)selectArray[offset * 4 + 3]).Value
                                || ((IBooleanParameter)selectArray[offset * 4 + 4]).Value;
                
                // An enabled offset is placed one channel spacing away for offset 0 and two
                // spacings away for offset 1.
                if (enableOffset)
                    this.m_MacMeas.AcpOffsetList[offset] = WcdmaCommonUtil.WcdmaChannelSpacing * (1 + offset);
                else
                    this.m_MacMeas.AcpOffsetList[offset] = 0.0;  // Setting 0 in physics disables the corresponding ACP measurement
            }
        }

        /// <summary>
        /// Fills the twelve-entry hopping frequency and state lists, then the list-acquisition gate
        /// settings. The measurement's existing arrays are reused and filled in place when they
        /// already hold twelve entries; otherwise new arrays are created and assigned first.
        /// </summary>
        private void SetupFreqHoppingParameters()
        {
            double[] freqList = m_MacMeas.HoppingFreqList;
            bool[] stateList = m_MacMeas.HoppingStateList;

            // A null or wrong-length array is replaced, so the loop below can always write indices
            // 0 to 11.
            if (freqList == null || freqList.Length != 12)
            {
                freqList = new double[12];
                m_MacMeas.HoppingFreqList = freqList;
            }

            if (stateList == null || stateList.Length != 12)
            {
                stateList = new bool[12];
                m_MacMeas.HoppingStateList = stateList;
            }

            IListParameter freqUi = m_data.SafeGet<IListParameter>("Hopping Frequency List");
            IListParameter stateUi = m_data.SafeGet<IListParameter>("Hopping State List");
            // Both dictionary lists are read at indices 0 to 11 and cast to double and bool, so
            // each must hold at least twelve entries of those types.
            for (int idx = 0; idx < 12; idx++)
            {
                freqList[idx] = (double)freqUi.Value[idx];
                stateList[idx] = (bool)stateUi.Value[idx];
            }

            // Stays null unless the gate source has a slope setting; null later gives negative
            // polarity.
            IEnumParameter slopeExt = null;

            // Set gate source
            HWAccListGateSource gateSource = (HWAccListGateSource)DDUtil.ExtractEnumVal(m_data, "ListAcqGateSource");
            switch (gateSource)
            {
                // Periodic gating takes its level from the trigger chosen as the timer's sync
                // source. For Video or any other source the gate level keeps its previous value,
                // and no slope is read.
                case HWAccListGateSource.Period:
                    m_MacMeas.GateSource = ListInfoGateSource.Periodic;
                    IEnumParameter periodSource = (IEnumParameter)m_data.SafeGet("Periodic Timer Sync Source");
                    PeriodTrigSyncSource syncSource = (PeriodTrigSyncSource)periodSource.Value;
                    switch (syncSource)
                    {
                        case Types.PeriodTrigSyncSource.External1: m_MacMeas.GateLevel = DDUtil.ExtractDoubleVal(m_data, "External1 Trigger Level");
                            break;
                        case Types.PeriodTrigSyncSource.External2: m_MacMeas.GateLevel = DDUtil.ExtractDoubleVal(m_data, "External2 Trigger Level");
                            break;
                        case Types.PeriodTrigSyncSource.External3: m_MacMeas.GateLevel = DDUtil.ExtractDoubleVal(m_data, "External3 Trigger Level");
                            break;
                        case Types.PeriodTrigSyncSource.External4: m_MacMeas.GateLevel = DDUtil.ExtractDoubleVal(m_data, "External4 Trigger Level");
                            break;
                        case Types.PeriodTrigSyncSource.RfBurst: m_MacMeas.GateLevel = DDUtil.ExtractDoubleVal(m_data, "RFBurst Trigger Level Abs");
                            break;
                        case Types.PeriodTrigSyncSource.Video: break;
                        default: break;
                    }
                    break;

                case HWAccListGateSource.RfBurst:
                    m_MacMeas.GateSource = ListInfoGateSource.RFIQBurst;
                    m_MacMeas.GateLevel = DDUtil.ExtractDoubleVal(m_data, "RFBurst Trigger Level Abs");
                    slopeExt = (IEnumParameter)m_data.SafeGet("RFBurst Trigger Slope");
                    break;

                case HWAccListGateSource.ExtFront:
                    m_MacMeas.GateSource = ListInfoGateSource.Ext1;
                    // The front external input uses element 1 of the external trigger level and
                    // slope arrays; the rear input below uses element 0.
                    m_MacMeas.GateLevel = (m_data.SafeGet("External Array Trigger Level") as IAmplitudeParameterArray)[1].Value;
                    slopeExt = (m_data.SafeGet("External Array Trigger Slope") as IEnumParameterArray)[1];
                    break;

                case HWAccListGateSource.ExtRear:
                    m_MacMeas.GateSource = ListInfoGateSource.Ext2;
                    m_MacMeas.GateLevel = (m_data.SafeGet("External Array Trigger Level") as IAmplitudeParameterArray)[0].Value;
                    slopeExt = (m_data.SafeGet("External Array Trigger Slope") as IEnumParameterArray)[0];
                    break;

                default:    // None and any Ext4 entries, which are lumped into None
                    // No gate level or slope is read here, so polarity falls back to negative.
                    m_MacMeas.GateSource = ListInfoGateSource.None;
                    break;
            }

            // Default GatePolarity to Negative
            if (slopeExt != null)
            {
                // Only a positive slope gives positive polarity; every other slope value gives
                // negative.
                Slope slope = (Slope)slopeExt.Value;

                if (slope == Slope.Pos)
                    m_MacMeas.GatePolarity = BriroDor.MAC.PhysicsEnums.GatePolarity.Positive;
                else
                    m_MacMeas.GatePolarity = BriroDor.MAC.PhysicsEnums.GatePolarity.Negative;
            }
            else
            {
                m_MacMeas.GatePolarity = BriroDor.MAC.PhysicsEnums.GatePolarity.Negative;
            }

            // Gate recovery time comes from the dictionary, while the recovery mode is always
            // Auto.
            m_MacMeas.GateRecovery = DDUtil.ExtractDoubleVal(m_data, "ListAcqGateRecovery");
            m_MacMeas.GateRecoveryMode = BriroDor.MAC.PhysicsEnums.AutoManual.Auto;
            m_MacMeas.StepCaptureInterval = DDUtil.ExtractDoubleVal(m_data, "Step Capture Interval");
        }

        // GUI to DataCapture ENUM
        private CaptureBufferEnums.DataSourceType GetDataSourceTypeValue(DataSourceSoapp dataSourceUi)
        {
            // I/Q data maps to I/Q pairs; any other data source maps to spectral.
            if (dataSourceUi == DataSourceSoapp.IQData)
                return CaptureBufferEnums.DataSourceType.IqPairs;
            else
                return CaptureBufferEnums.DataSourceType.Spectral;
        }

        /*---------BEGIN--- Mapping GUI to Physics enum ---------*/
        private MAC.WcdmaDemodCommon.NextBopSyncModeDownlinkType SyncTypeIdForMacDownlink(DemodSyncTypeBs syncType)
        {
            // STTD and CPICH_A2 both map to SYNC_CPICH_A2; a value not listed falls back to
            // SYNC_CPICH.
            switch (syncType)
            {
                case DemodSyncTypeBs.CPICH:
                    return MAC.WcdmaDemodCommon.NextBopSyncModeDownlinkType.SYNC_CPICH;

                case DemodSyncTypeBs.SCH:
                    return BriroDor.MAC.WcdmaDemodCommon.NextBopSyncModeDownlinkType.SYNC_SCH;

                case DemodSyncTypeBs.SYMBOL_BASED:
                    return BriroDor.MAC.WcdmaDemodCommon.NextBopSyncModeDownlinkType.SYNC_SSYM;

                case DemodSyncTypeBs.CPICH_A2:
                    return BriroDor.MAC.WcdmaDemodCommon.NextBopSyncModeDownlinkType.SYNC_CPICH_A2;

                case DemodSyncTypeBs.TSTD_SCH_A1:
                    return BriroDor.MAC.WcdmaDemodCommon.NextBopSyncModeDownlinkType.SYNC_TSTD_SCH_A1;

                case DemodSyncTypeBs.TSTD_SCH_A2:
                    return BriroDor.MAC.WcdmaDemodCommon.NextBopSyncModeDownlinkType.SYNC_TSTD_SCH_A2;

                case DemodSyncTypeBs.STTD:
                    return BriroDor.MAC.WcdmaDemodCommon.NextBopSyncModeDownlinkType.SYNC_CPICH_A2;
            }
            return BriroDor.MAC.WcdmaDemodCommon.NextBopSyncModeDownlinkType.SYNC_CPICH;
        }

        /// <summary>
        /// Returns the MAC auto-signature value as an int when auto is selected; otherwise the
        /// user's signature number is passed through unchanged.
        /// </summary>
        private int GetPrachPreambleSignature()
        {
            if (DDUtil.ExtractBoolVal(m_data, "Preamble Signature Auto"))
            {
                return (int)MAC.WcdmaDemodCommon.UplinkSignatureType.UPLINK_AUTO;
            }

            return DDUtil.ExtractIntVal(m_data, "Preamble Signature");
        }

        private MAC.WcdmaDemodCommon.NextBopSyncModeUplinkType SyncTypeIdForMacUplink(DemodSyncTypeMs syncType)
        {
            // DPCCH sync maps to SYNC_CPCCH with an automatic slot format and to SYNC_DPCCH with
            // any fixed one. PRACH message maps to SYNC_SSRCH_MESSAGE, and any other sync type
            // falls back to SYNC_DPCCH.
            switch (syncType)
            {
                case DemodSyncTypeMs.DPCCH:

                    SlotFormatType slotFormat = (SlotFormatType)DDUtil.ExtractEnumVal(m_data, "Slot Format");
                    if (slotFormat == SlotFormatType.SLOT_FORMAT_AUTO)
                    {
                        return BriroDor.MAC.WcdmaDemodCommon.NextBopSyncModeUplinkType.SYNC_CPCCH;
                    }

                    return BriroDor.MAC.WcdmaDemodCommon.NextBopSyncModeUplinkType.SYNC_DPCCH;

                case DemodSyncTypeMs.PRACH_MESSAGE:
                    return BriroDor.MAC.WcdmaDemodCommon.NextBopSyncModeUplinkType.SYNC_SSRCH_MESSAGE;
            }
            return BriroDor.MAC.WcdmaDemodCommon.NextBopSyncModeUplinkType.SYNC_DPCCH;
        }

        /// <summary>
        /// Returns the slot format digit as text. For DPCCH sync, formats 0 to 5 give "0" to "5",
        /// auto keeps the default "0", and an unlisted format value throws. PRACH message sync
        /// always gives "1", and any other sync type gives "0".
        /// </summary>
        private string GetSlotFormatInText()
        {
            string strTmp = "0";
            DemodSyncTypeMs syncTypeMs = (DemodSyncTypeMs)DDUtil.ExtractEnumVal(m_data, "Sync Type for MS");
            switch (syncTypeMs)
            {
                case DemodSyncTypeMs.DPCCH:
                    SlotFormatType slotFormat = (SlotFormatType)DDUtil.ExtractEnumVal(m_data, "Slot Format");
                    switch (slotFormat)
                    {
                        case SlotFormatType.SLOT_FORMAT_AUTO:
                            break;
                        case SlotFormatType.SLOT_FORMAT0:
                            strTmp = "0";
                            break;
                        case SlotFormatType.SLOT_FORMAT1:
                            strTmp = "1";
                            break;
                        case SlotFormatType.SLOT_FORMAT2:
                            strTmp = "2";
                            break;
                        case SlotFormatType.SLOT_FORMAT3:
                            strTmp = "3";
                            break;
                        case SlotFormatType.SLOT_FORMAT4:
                            strTmp = "4";
                            break;
                        case SlotFormatType.SLOT_FORMAT5:
                            strTmp = "5";
                            break;
                        default:
                            throw new Exception("WcdmaRho:GetSlotFormatInText(): Unexpected syncTypeMs.");
                    }
                    break;
                case DemodSyncTypeMs.PRACH_MESSAGE:
                    strTmp = "1";
                    break;
            }
            return strTmp;
        }

        private BriroDor.MAC.WcdmaTestModelEntry.TestModelIdOf3gpp GetSymbolBoundary(bool isBase)
        {
            // Mobile devices always get an unspecified test model. For base, Auto, Custom and any
            // unlisted value also give unspecified, and each standard test model choice maps to
            // its matching 3GPP test model id.
            if (isBase)
            {
                TestModelWcdmaBsType symbolBoundary = (TestModelWcdmaBsType)DDUtil.ExtractEnumVal(this.m_data, "Symbol Boundary BTS");

                switch (symbolBoundary)
                {
                    case TestModelWcdmaBsType.Auto:
                    case TestModelWcdmaBsType.Custom:
                        return MAC.WcdmaTestModelEntry.TestModelIdOf3gpp.TM_NOT_SPECIFIED;

                    case TestModelWcdmaBsType.TM1w16DpchwSccpch:
                        return MAC.WcdmaTestModelEntry.TestModelIdOf3gpp.TM1_R99_BTS_SCCPH_16DPCH;
                    
                    case TestModelWcdmaBsType.TM1w32DpchwSccpch:
                        return MAC.WcdmaTestModelEntry.TestModelIdOf3gpp.TM1_R99_BTS_SCCPH_32DPCH;
                    
                    case TestModelWcdmaBsType.TM1w64DpchwSccpch:
                        return MAC.WcdmaTestModelEntry.TestModelIdOf3gpp.TM1_R99_BTS_SCCPH_64DPCH;

                    case TestModelWcdmaBsType.TM2wSccpch:
                        return MAC.WcdmaTestModelEntry.TestModelIdOf3gpp.TM2_HS_DSCH_SCCPCH;

                    case TestModelWcdmaBsType.TM3w16DpchwSccpch:
                        return MAC.WcdmaTestModelEntry.TestModelIdOf3gpp.TM3_HS_DSCH_SCCPCH_16DPCH;

                    case TestModelWcdmaBsType.TM3w32DpchwSccpch:
                        return MAC.WcdmaTestModelEntry.TestModelIdOf3gpp.TM3_HS_DSCH_SCCPCH_32DPCH;

                    case TestModelWcdmaBsType.TM4:
                        return MAC.WcdmaTestModelEntry.TestModelIdOf3gpp.TM4_HS_DSCH;

                    case TestModelWcdmaBsType.TM4wCpich:
                        return MAC.WcdmaTestModelEntry.TestModelIdOf3gpp.TM4_HS_DSCH_CPICH;

                    case TestModelWcdmaBsType.TM5Hspdsch2:
                        return MAC.WcdmaTestModelEntry.TestModelIdOf3gpp.TM5_1_HS_SCCH_2CODE;

                    case TestModelWcdmaBsType.TM5Hspdsch4:
                        return MAC.WcdmaTestModelEntry.TestModelIdOf3gpp.TM5_1_HS_SCCH_4CODE;

                    case TestModelWcdmaBsType.TM5Hspdsch8:
                        return MAC.WcdmaTestModelEntry.TestModelIdOf3gpp.TM5_1_HS_SCCH_8CODE;

                    default:
                        return MAC.WcdmaTestModelEntry.TestModelIdOf3gpp.TM_NOT_SPECIFIED;
                }
            }

            return MAC.WcdmaTestModelEntry.TestModelIdOf3gpp.TM_NOT_SPECIFIED;
        }
        /*------------END--------------------------------------*/
    }
}
