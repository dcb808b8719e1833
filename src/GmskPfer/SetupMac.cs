/*
 * Copies PFER measurement settings from the shared data dictionary onto a Pfer measurement object,
 * optionally running hardware ranging first. SetMacParametersOnSetup is the single public entry
 * point. It writes output values, then chooses among auto attenuation, auto power ranging and auto
 * front-end gain according to the front-end gain mode, and passes the stored peak power to the
 * trigger setup. Next, while holding DataObject.SyncRoot, it writes the baseband IQ ranges, the
 * acquisition and RF path settings, and the GSM demodulation settings onto the measurement. The
 * ranging helpers are built once in the constructor, and only when both acquisition engines are
 * supplied.
 */
using Agilent.Physics;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.MAC;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.SystemInternal;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.Diagnostics;
using LOMode = Agilent.Physics.LOMode;

namespace BriroDor.Measurements.GmskPfer
{
    /// <summary>
    /// Keeps one measurement object and one data dictionary for its whole lifetime, so repeated
    /// setup calls reuse the same helpers and parameter references.
    /// </summary>
    public class SetupMac
    {
        #region Private member variables
        /// <summary>
        /// Receives every setting written in this class; the outcome of setup is the state of this
        /// object's properties.
        /// </summary>
        private Pfer m_macMeas;
        /// <summary>
        /// Source of almost every setting; most values are re-read on each setup call rather than
        /// cached.
        /// </summary>
        private IDataDictionary m_data;
        /// <summary>
        /// The constructor builds the attenuation and FE gain helpers on this engine, and
        /// SetAcqHandlerParameters mirrors the data source settings onto it.
        /// </summary>
        private IMacSyncEngine m_commonSweptAcq = null;
        private IMacSyncEngine m_commonIqAcq = null;
        /// <summary>
        /// Platform capability table, used for the auto-attenuation decision and for the maximum IF
        /// gain.
        /// </summary>
        private Hashtable m_platformDB;
        /// <summary>
        /// Stays null unless both engines were supplied to the constructor.
        /// </summary>
        private AutoAttenuator m_autoAttenMop = null;
        /// <summary>
        /// Built only when both engines exist and RF input power ranging is available; otherwise it
        /// stays null.
        /// </summary>
        private AutoPowerRanging m_autoPowerRangingMop = null;

        /// <summary>
        /// May be overwritten by AutoFeGain before SetAcqHandlerParameters copies it onto the
        /// measurement.
        /// </summary>
        IRelativeAmplitudeParameter m_FeGain;
        /// <summary>
        /// Its value, cast to ManualAutoOff, selects which ranging path
        /// SetupAutoAttenAndTriggerParams takes.
        /// </summary>
        IEnumParameter m_FeGainMode;

        /// <summary>
        /// Null unless both engines exist and auto FE gain is available; AutoFeGain checks for null
        /// before using it.
        /// </summary>
        AutoFeGain m_AutoFeGainMop = null;
        /// <summary>
        /// Holds the results of the most recent FE gain ranging run.
        /// </summary>
        AutoFeGain.AutoRangeResults m_AutoRangeResults;

        // Measurements store this value so they can access it later to
        // detect overloads.
        IDoubleParameter m_peakPowerHolder;
        IBooleanParameter m_MPAdapterPreamp;

        // Auto-ranging state keeps track of whether or not we're auto-ranging.
        // Since we need to auto-range when we're re-acquiring the data, this
        // lets us keep track of what we started with when doing so.
        IBooleanParameter m_isAutoRangingEnabled;
        #endregion

        #region Public members
        /// <summary>
        /// Resolves the dictionary parameters once, so later calls write through the same parameter
        /// objects instead of looking them up again.
        /// </summary>
        public SetupMac(Pfer macMeas, IMacSyncEngine commonSweptAcq, IMacSyncEngine commonIqAcq, IDataDictionary data, Hashtable platformDB)
        {
            m_macMeas = macMeas;
            m_commonSweptAcq = commonSweptAcq;
            m_commonIqAcq = commonIqAcq;
            m_data = data;
            m_platformDB = platformDB;

            m_FeGain = m_data.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            m_FeGainMode = m_data.SafeGet<IEnumParameter>("FrontEnd Gain Mode");

            m_MPAdapterPreamp = m_data.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");
            m_peakPowerHolder = m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");

            // Read by both ranging-required checks, so clearing it below turns off auto ranging
            // for every later setup call.
            m_isAutoRangingEnabled = m_data.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");

            // We should create this here to avoid creation and deletion on each cycle.
            // But We should create this only when it's necessary so as not to cause RF path switching.
            if (m_commonSweptAcq != null && m_commonIqAcq != null)
            {
                // ModeEngine device does not have a HW AutoRanging capability
                if (IoUtils.AutoFeGainAvailable())
                {
                    m_AutoFeGainMop = new AutoFeGain(m_commonSweptAcq, m_data);
                    AssertUtil.DebugAssert("Unable to create m_autoAttenMop in GmskPferMeas.", m_AutoFeGainMop != null);
                }
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    m_autoPowerRangingMop = new AutoPowerRanging(m_commonIqAcq, m_data);
                    AssertUtil.DebugAssert("Unable to create m_autoPowerRangingMop in GmskPferMeas.", m_autoPowerRangingMop != null);
                }
                {
                    m_autoAttenMop = new AutoAttenuator(m_commonSweptAcq, m_data);
                    AssertUtil.DebugAssert("Unable to create m_autoAttenMop in GmskPferMeas.", m_autoAttenMop != null);
                }
            }
            else
            {
                // With either engine missing, no helper is built, so auto ranging is recorded as
                // off and the ranging checks see it disabled.
                m_isAutoRangingEnabled.Value = false;
            }
        }

        /// <summary>
        /// Ranging runs before the copy steps because AutoFeGain updates m_FeGain, which
        /// SetAcqHandlerParameters then writes to the measurement, and the stored peak power feeds
        /// the trigger setup.
        /// </summary>
        public void SetMacParametersOnSetup()
        {
            try
            {
                InputOutputUtility.SetOutputValues(m_data, m_macMeas);
                SetupAutoAttenAndTriggerParams();

                // The three copy steps run under one lock so that other code holding
                // DataObject.SyncRoot cannot change the dictionary between their reads; the
                // ranging helpers above take the same lock only around their own reads.
                lock (DataObject.SyncRoot)
                {
                    SetupBbiqRangeParams();
                    SetAcqHandlerParameters();
                    SetBebopParameters();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failed step leaves the measurement with
                // whatever was written before the exception.
                MessageLogger.Instance.Publish("pferMeasurement.SetMacParametersOnSetup", EventLogEntryType.Error, ex.ToString());
            }
        }

        private void SetupAutoAttenAndTriggerParams()
        {
            // Ranging and peak-based triggering apply only when the hardware allows the receiver
            // frequency and power range to be set; otherwise trigger setup gets -999.0 instead of
            // the stored peak power.
            if (IoUtils.HwRxCFreqAndPwrRangeSettable())
            {
                // Gain mode Off runs auto attenuation and Manual skips ranging. Any other mode
                // runs power ranging and then FE gain ranging, each only if the hardware supports
                // it; when both run, the FE gain peak power is the one kept.
                if ((ManualAutoOff)(int)m_FeGainMode.Value == ManualAutoOff.Off)
                {
                    AutoAtten();
                }
                else if ((ManualAutoOff)(int)m_FeGainMode.Value != ManualAutoOff.Manual)
                {
                    if (IoUtils.RFInputPowerRangingAvailable)
                    {
                        AutoPowerRanging();
                    }
                    if (IoUtils.AutoFeGainAvailable())
                    {
                        AutoFeGain();
                    }
                }
                // If no ranging ran on this call, this is the peak power left from an earlier call
                // or already held by the dictionary parameter.
                TriggerUtils.SetMacParameters(m_macMeas, m_data, m_peakPowerHolder.Value);
            }
            else
            {
                TriggerUtils.SetMacParameters(m_macMeas, m_data, -999.0);
            }

            // The timeslot parameters are not hwRangeSetting but needed later ----------------------
            bool tsState = DDUtil.ExtractBoolVal(m_data, "TimeSlotStateOn");
            // When timeslot mode is off, this method does not change TriggerDelay.
            if (tsState)
            {
                int tsNo = DDUtil.ExtractIntVal(m_data, "TimeSlot");

                TriggerSource TrigSrce = (TriggerSource)DDUtil.ExtractEnumVal(m_data, "TriggerSource");
                switch (TrigSrce)
                {
                    // External and IF power triggers start from zero delay with no timeslot
                    // offset, so only the user trigger delay applies.
                    case TriggerSource.Ext1:
                    case TriggerSource.Ext2:
                    case TriggerSource.IfPowerVideo:
                        {
                            m_macMeas.TriggerDelay = 0.0;
                            if (DDUtil.ExtractBoolVal(m_data, "Trigger Delay State"))
                            {
                                m_macMeas.TriggerDelay += DDUtil.ExtractDoubleVal(m_data, "Trigger Delay");
                            }
                        }
                        break;

                    case TriggerSource.Frame:
                    case TriggerSource.Line:
                    default:
                        // GSM timeslots last 0.0005769 s, so timeslot 3 with a user delay of
                        // 0.0001 gives 3 × 0.0005769 + 0.0001 = 0.0018307 s.
                        m_macMeas.TriggerDelay = tsNo * 0.0005769;
                        if (DDUtil.ExtractBoolVal(m_data, "Trigger Delay State"))
                        {
                            m_macMeas.TriggerDelay += DDUtil.ExtractDoubleVal(m_data, "Trigger Delay");
                        }
                        break;

                }
            }
            // --------------------------------------------------------------------------------------
        }

        /// <summary>
        /// Runs auto attenuation only when the factory reports it is required for the current
        /// attenuation, preamp and auto-ranging settings and the input is not the multiport
        /// amplifier. After a run, the enforce flag is cleared, so a later setup does not force
        /// another run.
        /// </summary>
        private void AutoAtten()
        {
            IBooleanParameter ElecAttenAvailable = m_data.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            IBooleanParameter EnforceAutoAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            IBooleanParameter ElecAttenState = m_data.SafeGet<IBooleanParameter>("Electrical Atten State");
            IBooleanParameter Preamp = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter PreAdjustAtten = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");

            bool autoAttenRequired = AttenParamFactory.AutoAttenRequired(m_platformDB, ElecAttenAvailable.Value, ElecAttenState.Value, EnforceAutoAtten.Value, (PreAdjustAttenMethod)PreAdjustAtten.Value, Preamp.Value, m_isAutoRangingEnabled.Value);
            if (autoAttenRequired && IoUtils.InputPortValue != SignalInput.MULTI_PORT_AMPLIFIER)
            {
                AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(ElecAttenAvailable.Value, ElecAttenState.Value, EnforceAutoAtten.Value, (PreAdjustAttenMethod)PreAdjustAtten.Value);
                DoAutoAttenation(attCombType);
                EnforceAutoAtten.Value = false;
            }

        }

        /// <summary>
        /// Loads the helper with frequency, attenuation and gain inputs under the lock, fixes the
        /// GMSK-specific capture settings, runs the helper outside the lock, and then publishes the
        /// computed attenuation values and the peak power.
        /// </summary>
        private void DoAutoAttenation(AttenCombinationType attCombType)
        {
            AutoAttenuator.AttenAndMaxPowerValueResult result;

            lock (DataObject.SyncRoot)
            {
                // Use CentFreq for AutoAttenuator
                InputFreqSetParameter inputFreqSetParameter = m_data.SafeGet<InputFreqSetParameter>("Center Frequency");

                // Takes the centre frequency of the default input, whichever input port is
                // selected.
                m_autoAttenMop.CentFreq = inputFreqSetParameter.GetFreqParm(SignalInput.DEFAULT).Value;
                m_autoAttenMop.MAttenInitValue = DDUtil.ExtractDoubleVal(m_data, "Mechanical Atten");
                m_autoAttenMop.IfGainHigh = DDUtil.ExtractBoolVal(m_data, "IFGain");
                // The external gain is passed in so the helper can account for gain outside the
                // instrument when it picks attenuation.
                m_autoAttenMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(m_data, true);
            }

            //Set miscellaneous specific to GMSK
            m_autoAttenMop.AcqDataType = AcquisitionDataType.SweptBuckets;
            m_autoAttenMop.PowerSearchMode = PowerSearchModeType.modePeakAVG;
            m_autoAttenMop.RangeType = AttenRangeType.ADCClip;
            m_autoAttenMop.InfoBw = 500000.0;
            // About eight GSM timeslots of 0.0005769 s, one TDMA frame, so the capture spans a
            // whole frame of bursts.
            m_autoAttenMop.SweepTime = 0.004615384615384616;
            m_autoAttenMop.Rbw = 8e6;
            // Zero span makes this a time-domain capture at the centre frequency, with the 8 MHz
            // RBW and average detector.
            m_autoAttenMop.Span = 0.0;
            m_autoAttenMop.DetectorMode = DetectorMode.AVERAGE;
            m_autoAttenMop.AttenCombination = attCombType;
            m_autoAttenMop.IsDitherOn = false;

            // partial calc is off, so the entire capture buffer is calculated explicitly.
            m_autoAttenMop.IsPartialCalc = false;

            // A fixed peak-to-mean value is supplied instead of one measured from the signal.
            m_autoAttenMop.PeakToMeanMode = PeakToMeanType.UserEntry;
            m_autoAttenMop.PeakToMeanRatio = 0.1;

            // Perform auto attenuation.                                
            result = m_autoAttenMop.Operate();

            lock (DataObject.SyncRoot)
            {
                IEnumParameter PreAdjustAtten = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
                IBooleanParameter EnforceAutoAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

                // The computed values are published only when pre-adjust is not OFF or enforcement
                // is requested. The enforce flag is read before AutoAtten clears it, so it still
                // holds the value that triggered this run.
                if (!((PreAdjustAttenMethod)PreAdjustAtten.Value).Equals(PreAdjustAttenMethod.OFF) || EnforceAutoAtten.Value)
                {
                    IDoubleParameter AutoCalcElecAttenValue = m_data.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
                    IDoubleParameter AutoCalcMechAttenValue = m_data.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
                    AutoCalcElecAttenValue.Value = result.EAttenValue;
                    AutoCalcMechAttenValue.Value = result.MAttenValue;
                }
            }

            // Written outside the lock, after the helper has returned.
            m_peakPowerHolder.Value = result.PeakPower;
        }

        /// <summary>
        /// Performs auto power ranging.  This is a caller for DoPowerRanging(),
        /// with the appropriate EnforceAutoAtten check.
        /// </summary>
        private void AutoPowerRanging()
        {
            // This method takes the platform table from the dictionary under "PlatformDatabase",
            // not from m_platformDB held by this class.
            IBooleanParameter enforceAutoAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            IEnumParameter PreAdjustAtten = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            bool autoPowerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(m_data["PlatformDatabase"] as Hashtable, enforceAutoAtten.Value, (PreAdjustAttenMethod)PreAdjustAtten.Value, m_isAutoRangingEnabled.Value);

            if (autoPowerRangingRequired)
            {
                DoPowerRanging();
                // As in AutoAtten, the enforce flag is cleared only when ranging actually ran.
                enforceAutoAtten.Value = false;
            }
        }

        /// <summary>
        /// Unlike the attenuation path, this always publishes its result to
        /// AutoCalcRFInputPowerRange, whatever the pre-adjust setting.
        /// </summary>
        private void DoPowerRanging()
        {
            AutoPowerRanging.AutoRangeResults results;
            IDoubleParameter AutoCalcRFInputPowerRange;

            lock (DataObject.SyncRoot)
            {
                InputFreqSetParameter inputFreqSetParameter = m_data.SafeGet<InputFreqSetParameter>("Center Frequency");

                // Set up the external variables on the AutoPower Ranging MOP.
                m_autoPowerRangingMop.GeneralSetup(MeasMode.GMSK, inputFreqSetParameter.GetFreqParm(SignalInput.DEFAULT).Value, false, 500000.0);
                // A fixed 0.025 s IQ acquisition is used for ranging, independent of the
                // measurement's own acquisition time.
                m_autoPowerRangingMop.AcquisitionTime = 0.025;
                // The current range setting from RangeInDbm is the helper's starting peak power.
                m_autoPowerRangingMop.PeakPower = m_data.SafeGetValue<double>("RangeInDbm");
            }
            // Get the results of the auto power ranging operation.
            results = m_autoPowerRangingMop.Operate();
            AutoCalcRFInputPowerRange = m_data.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
            AutoCalcRFInputPowerRange.Value = results.PeakPower;
            m_peakPowerHolder.Value = results.PeakPower;
        }
        /// <summary>
        /// Returns early when the helper was never built, which happens when an acquisition engine
        /// was missing at construction.
        /// </summary>
        protected void AutoFeGain()
        {
            if (m_AutoFeGainMop == null)
            {
                AssertUtil.DebugAssert("Unable to create m_AutoFeGainMop.", m_AutoFeGainMop != null);
                return;
            }

            lock (DataObject.SyncRoot)
            {
                InputFreqSetParameter inputFreqSetParameter = m_data.SafeGet<InputFreqSetParameter>("Center Frequency");
                bool IFGain = DDUtil.ExtractBoolVal(m_data, "IFGain");

                // Set up the external variables on the AutoFE Gain MOP.
                double InputPortPowerOffset = InputOutputUtility.GetExtGainValue(m_data, true);

                // Unlike power ranging, the IF gain state and external gain offset are passed in,
                // so the chosen FE gain reflects the rest of the gain chain.
                m_AutoFeGainMop.GeneralSetup(MeasMode.GMSK, inputFreqSetParameter.GetFreqParm(SignalInput.DEFAULT).Value, IFGain, InputPortPowerOffset, 500000.0);
            }

            // Get the results of the auto FE gain operation.
            m_AutoRangeResults = m_AutoFeGainMop.Operate();
            bool rangeSuccess = m_AutoRangeResults.RangeSuccess;

            // Update some parameters so that they become visible in the GUI settings panel.
            m_FeGain.Value = m_AutoRangeResults.FeGain;
            // The chosen gain, now in m_FeGain, reaches the measurement later in
            // SetAcqHandlerParameters; the preamp state and peak power are published here for the
            // settings panel and the trigger setup.
            m_MPAdapterPreamp.Value = m_AutoRangeResults.MpaPreAmpState;
            m_peakPowerHolder.Value = m_AutoRangeResults.PeakPower;
        }

        /// <summary>
        /// Copies acquisition, IF, RF path, data-source and LO settings onto the measurement. It
        /// depends on the caller's lock for a consistent set of dictionary reads.
        /// </summary>
        private void SetAcqHandlerParameters()
        {
            // AcquireIQ Specific
            m_macMeas.PreFilterEnable = PreFilterEnable.OFF;

            // MeasSetup radio device
            RadioDevice radioDevice = (RadioDevice)DDUtil.ExtractEnumVal(m_data, "Radio Device");
            if (radioDevice == RadioDevice.MS)
            {
                m_macMeas.RadioDeviceIsMs = true;
            }
            else
            {
                m_macMeas.RadioDeviceIsMs = false;
            }
            m_macMeas.FreqHoppingOn = DDUtil.ExtractBoolVal(m_data, "FreqHoppingOn");
            bool tsState = DDUtil.ExtractBoolVal(m_data, "TimeSlotStateOn");

            // A mobile station or single-timeslot capture needs 0.0009 s, a little over one
            // 0.0005769 s timeslot; otherwise 0.0053212 s covers more than a full 0.0046154 s
            // frame.
            if (radioDevice == RadioDevice.MS || tsState)
            {
                m_macMeas.AcquisitionTime = 0.0009;
            }
            else
            {
                m_macMeas.AcquisitionTime = 0.0053212;
            }

            m_macMeas.IFTypeAuto = IFAutomationType.Automatic;
            m_macMeas.IFBW = DDUtil.ExtractDoubleVal(m_data, "Pfer InfoBw");

            // MeasSetup Common Settings
            m_macMeas.FilterShape = RBWType.Gaussian;

            // IF gain on uses the platform's maximum IF gain, and off uses 0.
            if (DDUtil.ExtractBoolVal(m_data, "IFGain"))
            {
                double maxIFGainInDb = m_platformDB.SafeGet<double>("MaxIfGainInDb");
                m_macMeas.IFGain = maxIFGainInDb;
            }
            else
            {
                m_macMeas.IFGain = 0.0;
            }

            // MeasSetup HW Parameter
            var frequencyParam = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
            AssignOperationUtility.SetupCenterFrequency(m_macMeas, frequencyParam);
            m_macMeas.ElecAttenuation = DDUtil.ExtractDoubleVal(m_data, "Electrical Atten");
            m_macMeas.ElecAttBypass = DDUtil.ExtractBoolVal(m_data, "Electrical Atten Bypass");
            m_macMeas.MechAttenuation = DDUtil.ExtractDoubleVal(m_data, "Mechanical Atten");

            // Picks up any gain that AutoFeGain chose earlier in this same setup call.
            m_macMeas.FeGain = (double)m_FeGain.Value;
            m_macMeas.FeGainMode = (ManualAutoOff)(int)m_FeGainMode.Value;


            bool usePreamp = m_data.SafeGet<IBooleanParameter>("Internal Preamp").Value;
            // With the preamp on, the RF band selects the wide bypass mode and every other band
            // selects narrow bypass.
            if (usePreamp)
            {
                PreampBand preampBand = (PreampBand)m_data.SafeGet<IEnumParameter>("Internal Preamp Band").Value;
                if (preampBand == PreampBand.RF)
                {
                    m_macMeas.PreAmpMode = PreAmpMode.Wide_Bypass;
                }
                else
                {
                    m_macMeas.PreAmpMode = PreAmpMode.Narrow_Bypass;
                }
            }
            else
            {
                m_macMeas.PreAmpMode = PreAmpMode.OFF;
            }

            m_macMeas.PreSelectorOffset = DDUtil.ExtractDoubleVal(m_data, "Preselector Adjust");
            // The external gain is negated into an attenuation, so an external gain of 10 becomes
            // ExternalAtten -10.
            m_macMeas.ExternalAtten = -InputOutputUtility.GetExtGainValue(m_data, true);

            m_macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(m_data);
            m_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(m_data);

            // Capture data from file
            SimulationType   physicsSourceSimulationType    = (SimulationType)DDUtil.ExtractEnumVal(m_data, "DiagAcq_PhysicsSourceSimulationType");
            string           physicsSourceLocation          = m_data.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
            LocationType     physicsSourceLocationType      = (LocationType)DDUtil.ExtractEnumVal(m_data, "DiagAcq_PhysicsSourceLocationType");

            m_macMeas.DataSourceSimulationType = physicsSourceSimulationType;
            m_macMeas.DataSourceLocation       = physicsSourceLocation;
            m_macMeas.DataSourceLocationType   = physicsSourceLocationType;
            // The swept engine, which the attenuation and FE gain helpers were built on, receives
            // the same data source settings, so its ranging captures read from the same source as
            // the measurement.
            if (m_commonSweptAcq != null)
            {
                m_commonSweptAcq.Variables["DataSourceSimulationType"].Value = physicsSourceSimulationType;
                m_commonSweptAcq.Variables["DataSourceLocation"].Value       = physicsSourceLocation;
                m_commonSweptAcq.Variables["DataSourceLocationType"].Value   = physicsSourceLocationType;
            }    

            // LO Mode
            LOMode meassetup_loMode = (LOMode)m_data.SafeGet<IEnumParameter>("LoMode").Value;
            // The dictionary's LO mode enum is converted to the measurement's own enum, not cast.
            m_macMeas.LOMode = MacEnumConverter.ToMacEnum(meassetup_loMode);
        }

        /// <summary>
        /// Maps GSM demodulation choices from the dictionary onto the measurement's numeric modes
        /// and flags.
        /// </summary>
        private void SetBebopParameters()
        {
            // AutoSync
            m_macMeas.AutoSync = DDUtil.ExtractBoolVal(m_data, "TSCStateAutoDet");

            // Burst Sync
            GsmBurstSyncType burstSync = (GsmBurstSyncType)DDUtil.ExtractEnumVal(m_data, "Burst Sync");
            // Phase burst sync maps to SyncMode 1, and every other choice maps to 0.
            if (burstSync == GsmBurstSyncType.Phase)
                m_macMeas.SyncMode = 1;
            else
                m_macMeas.SyncMode = 0;

            // Carrier
            GsmCarrier carrier = (GsmCarrier)DDUtil.ExtractEnumVal(m_data, "Carrier");
            // Only BpskOnly sets CarrierMode 1.
            if (carrier == GsmCarrier.BpskOnly)
                m_macMeas.CarrierMode = 1;
            else
                m_macMeas.CarrierMode = 0;

            //BurstAlign
            GsmBurstAlign burstAlign = (GsmBurstAlign)DDUtil.ExtractEnumVal(m_data, "BurstAlign");
            // The flag is the inverse of the setting: BurstAlign Off turns the half-bit offset
            // flag on.
            if (burstAlign == GsmBurstAlign.Off)
                m_macMeas.BurstAlignGsmHalfBitOffsetFlag = true;
            else
                m_macMeas.BurstAlignGsmHalfBitOffsetFlag = false;

            //BurstSearchThreshold
            var burstSearchParam = DicUtil.SafeBind(m_data, "BurstSearchThreshold", typeof(IRelativeAmplitudeParameter)) as IRelativeAmplitudeParameter;
            // The relative amplitude is narrowed from double to float for the measurement.
            m_macMeas.BurstSearchThreshold = (float)burstSearchParam.Value;

            // Bits, IQ, IQ Offset, Slot power
            m_macMeas.DemodBitsComputeFlag = true;
            m_macMeas.IqConstellationComputeFlag = true;
            m_macMeas.IqOffsetComputeFlag = true;
            // Time slot and align
            m_macMeas.TimeSlotNo = DDUtil.ExtractIntVal(m_data, "TimeSlot");
            bool tsState = DDUtil.ExtractBoolVal(m_data, "TimeSlotStateOn");
            m_macMeas.TimeSlotOnFlag = tsState;

            m_macMeas.PreTriggerPoints = 0; // Fixed, as we have no "TrigRel" parameter

            //============================================================================
            //  Time Slot Type
            //
            //      TSC0-7      : 0-7   (same as the value for bebop)
            //      Normal      : 8     (to be used when SyncMode=None(i.e. don't care))
            //      Frequency   : 9     (to be used when SyncMode=None(i.e. don't care))
            //      Access      : 10    

            GsmBurstType burstType = (GsmBurstType)DDUtil.ExtractEnumVal(m_data, "BurstType");

            // Normal, Frequency and Access bursts use the TSC value from the dictionary. None maps
            // to 8, and any other burst type maps to 9.
            switch (burstType)
            {
                // Normal, Frequency, Access
                case GsmBurstType.Normal:
                case GsmBurstType.Frequency:
                case GsmBurstType.Access:
                    m_macMeas.TimeSlotType = DDUtil.ExtractIntVal(m_data, "TSC");
                    break;

                default:
                    if (burstType == GsmBurstType.None)
                        m_macMeas.TimeSlotType = 8;
                    else
                        m_macMeas.TimeSlotType = 9;
                    break;
            }

            // Carrier interval
            GsmCarrierBandpassFilter bpFilterMode = GsmCarrierBandpassFilter.On;

            var numOfCarriers = DicUtil.SafeBind(m_data, "NumOfCarriers", typeof(IIntParameter)) as IIntParameter;
            var refCarrier = DicUtil.SafeBind(m_data, "RefCarrier", typeof(IIntParameter)) as IIntParameter;

            var bpAuto = DicUtil.SafeBind(m_data, "CarrierBandpassFilterAuto", typeof(IBooleanParameter)) as IBooleanParameter;
            var iCarrierInterval = DicUtil.SafeBind(m_data, "CarrierIntervalArray", typeof(IFrequencyParameterArray)) as IFrequencyParameterArray;
            var iPresence = DicUtil.SafeBind(m_data, "CarrierPwrPresentArray", typeof(IEnumParameterArray)) as IEnumParameterArray;

            // The multi-carrier tolerant filter flag follows only the CarrierBandpassFilter
            // setting; it is on exactly when that setting is On.
            bpFilterMode = (GsmCarrierBandpassFilter)DDUtil.ExtractEnumVal(m_data, "CarrierBandpassFilter");
            if (bpFilterMode == GsmCarrierBandpassFilter.On)
                m_macMeas.MultiCarrierTolerantFilterOnFlag = true;
            else
                m_macMeas.MultiCarrierTolerantFilterOnFlag = false;
        }

        private void SetupBbiqRangeParams()
        {
            m_macMeas.BbiqIRange = (BbiqGainRange)DDUtil.ExtractEnumVal(m_data, "BBIQ I Range");
            m_macMeas.BbiqQRange = (BbiqGainRange)DDUtil.ExtractEnumVal(m_data, "BBIQ Q Range");
        }
        #endregion
    }
}
