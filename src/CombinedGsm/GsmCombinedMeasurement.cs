/*
 * Configures the combined GSM measurement's MAC object from data-dictionary settings before an
 * acquisition. SetMacParametersOnSetup is the entry point: it copies output values, runs
 * auto-ranging and trigger setup, then under DataObject.SyncRoot sets the acquisition path, the
 * burst and IQ settings, zero-span and harmonics settings, and finally runs the setup assistant.
 * The IQ stage runs only when the Bebop, PvT or ORFS test state is on. In that stage the
 * frequency-hopping step compacts the enabled sweep slots; its active flags feed the burst
 * bitmaps, and the resulting ORFS bitmap and sweep count feed the per-sweep ORFS offset tables.
 * Any exception during setup is logged and not rethrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using BriroDor.Application;
using BriroDor.Data;

using Keysight.SA.Data;

using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.McpData;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using BriroDor.MAC.PhysicsEnums;
using System.Diagnostics;
using BriroDor.Framework.TestMeasurement;
using BriroDor.SystemInternal;
using System.Linq;
using Keysight.Ccl.Api.UI.Scpi;

namespace BriroDor.Measurements.CombinedGsm
{
    public partial class GsmCombinedMeasurement : MeasurementBase, ISAMMeasurement
    {
        #region Fields
        /// <summary>
        /// The methods shown below write only m_macMeas and the swept acquisition engine;
        /// m_platformDB supplies instrument limits such as the maximum IF gain and the preamp
        /// maximum frequency.
        /// </summary>
        private IMessageService m_messageService;
        /// <summary>
        /// Keyed platform values, read here with SafeGet and a direct indexer cast to double.
        /// </summary>
        private Hashtable m_platformDB;
        private SAMManager m_manager;
        /// <summary>
        /// Every setter in this file writes into this MAC measurement object.
        /// </summary>
        private BriroDor.MAC.CombinedGsm m_macMeas;
        private ResultsGenerator m_ResultsGenerator;
        private bool m_didAcquisition;
        private BriroDor.MAC.IMacSyncEngine m_commonIQAcq;
        /// <summary>
        /// May be null; SetAcqHandlerParameters checks it before mirroring the data-source settings
        /// into its variables.
        /// </summary>
        private BriroDor.MAC.IMacSyncEngine m_commonSweptAcq;
        private DiagAcqParamEventHandlers m_diagDataAcqEventHandlers;
        #endregion
        private IEnumParameter<RadioDevice> m_radioDevice;
        private IEnumParameter m_btsType;
        private IFrequencyParameter m_centerFreq;
        private IFrequencyParameter m_infoBw;
        private SAListParameterArray<double> m_traceArray;
        private SAListParameterArray<float> m_traceArrayFloat;
        private IBooleanParameter m_ifGainState;
        private IBooleanParameter m_ifGainAutoState;
        /// <summary>
        /// Auto-ranging engine; SetupAutoAttenAndTriggerParams loads its parameters and runs it
        /// only if needed.
        /// </summary>
        private IAutoRanging m_autoRanging;
        private IRelativeAmplitudeParameter m_totalAttenuation;
        private IEnumParameter m_optAttenMinClip;
        private IBooleanParameter m_enforceAutoAtten;
        /// <summary>
        /// Declared volatile so a write from another thread is seen by the next read without extra
        /// locking.
        /// </summary>
        private volatile bool m_isAborted;
        private IEnumParameter m_viewSwitch;
        private IBooleanParameter m_internalPreampState;
        private IFrequencyParameter m_preselAdjust;
        private IEnumParameter m_rfSignalInput;
        private IEnumParameter m_inputCoupling;
        private ArrayList[] m_RegionParameterList;
        private ArrayList m_OldRegionParameterList;
        private CGSMMarkerDataHandler m_markerDataHandler;
        private PreselectorParamEvents _preselectorEvents;
        private TriggerParamEvents _triggerParamEvents;
        private SetupAssistant m_setupAssistant;

        /// <summary>
        /// The order matters: auto-ranging and trigger setup run first, and the setup assistant
        /// runs last, after every MAC parameter is in place. A failure partway through is only
        /// logged, so the MAC object can be left partly configured.
        /// </summary>
        public void SetMacParametersOnSetup()
        {
            try
            {
                InputOutputUtility.SetOutputValues(_dataDictionary, m_macMeas);
                // Runs outside the outer lock; it takes DataObject.SyncRoot itself, but only while
                // it reads the dictionary, so the auto-ranging run does not hold the lock.
                SetupAutoAttenAndTriggerParams();

                // Holds the lock across all of these steps so that the dictionary reads stay
                // consistent with each other.
                lock (DataObject.SyncRoot)
                {
                    SetAcqHandlerParameters();
                    SetIQAcqRelatedParameters();
                    SetZeroSpanMeasParameters();
                    SetHarmonicsMeasParameters();
                    m_setupAssistant.Run();
                }
            }
            catch (Exception Ex)
            {
                // The exception text goes to the message logger and the method returns normally,
                // so callers get no error signal.
                MessageLogger.Instance.Publish("CombinedGsm.SetMacParametersOnSetup", System.Diagnostics.EventLogEntryType.Error, Ex.ToString());
            }
        }

        /// <summary>
        /// Reads center frequency and IF gain state under the lock, loads fixed swept-bucket
        /// auto-ranging settings, runs auto-ranging if needed, then passes the relative peak burst
        /// level to the trigger setup.
        /// </summary>
        private void SetupAutoAttenAndTriggerParams()
        {
            lock (DataObject.SyncRoot)
            {
                m_autoRanging.Params.CenterFrequency = DataDictionary.SafeGetValue<double>("Center Frequency");
                m_autoRanging.Params.IfGainHigh = DataDictionary.SafeGetValue<bool>("IFGain");
            }

            // These settings are constants: zero span with a sample detector, no dither, and a
            // user-entry peak-to-mean ratio of 0.1.
            m_autoRanging.Params.AcqDataType = AcquisitionDataType.SweptBuckets;
            m_autoRanging.Params.PowerSearchMode = PowerSearchModeType.modePeakAVG;
            m_autoRanging.Params.AttenRangeType = AttenRangeType.ADCClip;
            m_autoRanging.Params.IfBw = 25 * 1e6;
            m_autoRanging.Params.AcquisitionTime = 5e-3;
            m_autoRanging.Params.InfoBw = 500e3;
            m_autoRanging.Params.SweepTime = 4.615384615384616154e-3;
            m_autoRanging.Params.Rbw = 8 * 1e6;
            m_autoRanging.Params.Span = 0;
            m_autoRanging.Params.DetectorMode = DetectorMode.modeSampDetect;
            m_autoRanging.Params.IsDitherOn = false;
            m_autoRanging.Params.IsPartialCalc = false;
            m_autoRanging.Params.PeakToMeanMode = PeakToMeanType.UserEntry;
            m_autoRanging.Params.PeakToMeanRatio = 0.1;
            SpeedMarker.Mark("CGSM.StartAutoAtten");
            // The speed markers around this call time how long auto-ranging takes.
            m_autoRanging.ExecuteIfNeeded();
            SpeedMarker.Mark("CGSM.EndAutoAtten");
            //Update the interested variables into Mac object.
            double paramPeakPowerLevelRel = DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            // The peak level is read only after ExecuteIfNeeded has returned, and is then handed
            // to the trigger utility together with the whole dictionary.
            TriggerUtils.SetMacParameters(m_macMeas, DataDictionary, paramPeakPowerLevelRel);

        }

        /// <summary>
        /// Each of the three test states is copied to the MAC object even when all are off; in that
        /// case the hopping, burst and ORFS settings are skipped and keep their previous values.
        /// </summary>
        private void SetIQAcqRelatedParameters()
        {
            //Bebop= Average Interval, Pvt= Pulse-on/off
            bool bebopTestState = DDUtil.ExtractBoolVal(DataDictionary, "BebopTestState");
            m_macMeas.BebopState = bebopTestState;
            bool pvtTestState = DDUtil.ExtractBoolVal(DataDictionary, "PvtTestState");
            m_macMeas.PvtState = pvtTestState;
            bool orfsTestState = DDUtil.ExtractBoolVal(DataDictionary, "OrfsTestState");
            m_macMeas.OrfsState = orfsTestState;
            if (bebopTestState || pvtTestState || orfsTestState)
            {
                bool isPferActive;
                bool isEdgeActive;
                int numOfSweep;
                // Besides the sweep count, this fills IqConfigToFreqIndex, which SetORFSParameters
                // uses to build its per-slot parameter names.
                SetFrequencyHoppingList(out isPferActive, out isEdgeActive, out numOfSweep); // should execute before SetORFSParameters
                int orfsBitMap;
                // orfsBitMap comes back masked to the burst count, and 0 makes SetORFSParameters
                // return at once.
                SetBebopParameters(isPferActive, isEdgeActive, out orfsBitMap);
                SetORFSParameters(orfsBitMap, numOfSweep);
            }
        }

        /// <summary>
        /// Sets the RF front-end path: IF gain, attenuators, preamp, preselector, external gain, LO
        /// mode, averaging counts and the diagnostic data source.
        /// </summary>
        private void SetAcqHandlerParameters()
        {
            m_macMeas.PreFilterEnable = PreFilterEnable.modeDisable;

            bool staIsIfGain = DDUtil.ExtractBoolVal(DataDictionary, "IFGain");
            // IF gain is either the platform maximum in dB or 0; no value in between is used.
            if (staIsIfGain)
            {
                double maxIfGain = m_platformDB.SafeGet<double>("MaxIfGainInDb");
                m_macMeas.IFGain = maxIfGain;
            }
            else
            {
                m_macMeas.IFGain = 0;
            }

            m_macMeas.ElecAttenuation = DDUtil.ExtractDoubleVal(DataDictionary, "Electrical Atten");
            m_macMeas.ElecAttBypass = DDUtil.ExtractBoolVal(DataDictionary, "Electrical Atten Bypass");
            m_macMeas.MechAttenuation = DDUtil.ExtractDoubleVal(DataDictionary, "Mechanical Atten");
            // Preamp off gives bypass mode; when it is on, the band setting chooses between the
            // two preamp modes.
            if (DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp").Value)
            {
                if ((PreampBand)DataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band").Value == PreampBand.preamp100K2000M)
                {
                    m_macMeas.PreAmpMode = PreAmpMode.modePreamp700M3500M;   // 09/10/2011 for Opt503 preamp
                }
                else
                {
                    m_macMeas.PreAmpMode = PreAmpMode.modePreamp100K4000M;   // Normal preamp
                }
            }
            else
            {
                m_macMeas.PreAmpMode = PreAmpMode.modePreampBypass;
            }
            // A direct indexer cast, so a missing key or a non-double value throws here and the
            // outer catch logs it.
            m_macMeas.PreampMaxFreq = (double)m_platformDB["PreampMaxFreq"];
            m_macMeas.PreSelectorOffset = DDUtil.ExtractDoubleVal(DataDictionary, "Preselector Adjust");
            // The external gain is negated, so a gain of 10 dB reaches the MAC object as an
            // external attenuation of -10.
            m_macMeas.ExternalAtten = -InputOutputUtility.GetExtGainValue(DataDictionary, true);
            m_macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
            m_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);
            Agilent.Physics.LOMode lo = (Agilent.Physics.LOMode)DataDictionary.SafeGet<IEnumParameter>("LoMode").Value;
            m_macMeas.LOMode = MacEnumConverter.ToMacEnum(lo);
            m_macMeas.AverageState = _averageState.Value;   //Trigger average state(ON or OFF)
            m_macMeas.AverageNumber = _averageNumber.Value;
            m_macMeas.AverageDemodNumber = DataDictionary.SafeGet<IIntParameter>("AverageDemodNumber").Value;
            m_macMeas.AverageOrfsNumber = DataDictionary.SafeGet<IIntParameter>("AverageOrfsNumber").Value;
            m_macMeas.AveragePvTNumber = DataDictionary.SafeGet<IIntParameter>("AveragePvTNumber").Value;
            // Data source is Simulated Data in DIGv2 and SignalStudioData(RTSA file)in DIGv3
            SimulationType sourceSimType = (SimulationType)DDUtil.ExtractEnumVal(DataDictionary, "DiagAcq_PhysicsSourceSimulationType");
            string sourceLocation = DataDictionary.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
            LocationType locationType = (LocationType)DDUtil.ExtractEnumVal(DataDictionary, "DiagAcq_PhysicsSourceLocationType");

            m_macMeas.DataSourceSimulationType = sourceSimType;
            m_macMeas.DataSourceLocation = sourceLocation;
            m_macMeas.DataSourceLocationType = locationType;

            // When the swept acquisition engine exists, it gets the same simulation type, location
            // and location type as the MAC object.
            if (m_commonSweptAcq != null)
            {
                m_commonSweptAcq.Variables["DataSourceSimulationType"].Value = sourceSimType;
                m_commonSweptAcq.Variables["DataSourceLocation"].Value = sourceLocation;
                m_commonSweptAcq.Variables["DataSourceLocationType"].Value = locationType;
            }
        }

        /// <summary>
        /// Compacts the enabled entries among the eight sweep slots into the front of the MAC
        /// arrays, capped at the NumOfSweep value, and reports whether any accepted slot uses the
        /// Pfer or Edge radio format. It then sets the list gate and electrical-attenuation
        /// switching parameters.
        /// </summary>
        private void SetFrequencyHoppingList(out bool isPferActive, out bool isEdgeActive, out int numOfSweep)
        {

            // for Pfer or Edge Path determination
            var stateArray = DataDictionary.SafeGet<IBooleanParameterArray>("SweepStateArray");
            var freqArray = DataDictionary.SafeGet<IFrequencyParameterArray>("SweepFreqArray");
            var radioFormatArray = DataDictionary.SafeGet<IEnumParameterArray>("RadioFormat");
            int numOfSweepNew = 0;
            int[] iqConfigToFreqIndex = m_macMeas.IqConfigToFreqIndex;
            BriroDor.MAC.CombinedGsm.RadioFormatType[] radioFormat = m_macMeas.RadioFormat;
            isPferActive = false;
            isEdgeActive = false;
            double[] listFrequency = m_macMeas.ListFrequency;
            var numOfSweeps = DataDictionary.SafeGet<IIntParameter>("NumOfSweep");  // max number of sweeps to accept
            // Example: states on at slots 1, 3 and 4 with NumOfSweep 2 give IqConfigToFreqIndex
            // [1, 3, -1, ...] and the frequencies of slots 1 and 3; slot 4 is dropped because the
            // cap has been reached.
            for (int i = 0; i < 8; i++)
            {
                // Disabled slots and slots after the cap leave numOfSweepNew unchanged, so the
                // entries that are kept stay contiguous from index 0.
                if (stateArray[i].Value && numOfSweepNew < numOfSweeps.Value)
                {
                    iqConfigToFreqIndex[numOfSweepNew] = i;
                    listFrequency[numOfSweepNew] = freqArray[i].Value;

                    var rft = (BriroDor.MAC.CombinedGsm.RadioFormatType)radioFormatArray[i].Value;
                    // Once both flags are true, the format switch is skipped; the format is still
                    // stored below.
                    if (!isPferActive || !isEdgeActive)
                    {
                        switch (rft)
                        {
                            case BriroDor.MAC.CombinedGsm.RadioFormatType.RadioFormatPfer:
                                isPferActive = true;
                                break;
                            case BriroDor.MAC.CombinedGsm.RadioFormatType.RadioFormatEdge:
                                isEdgeActive = true;
                                break;
                            default:
                                break;
                        }
                    }
                    radioFormat[numOfSweepNew] = rft;
                    // count of total sweep settings
                    numOfSweepNew++;
                }
            }
            // Unused positions get index -1 and the Pfer format. listFrequency is not cleared
            // here, so positions past the count keep their old values.
            for (int i = numOfSweepNew; i < 8; i++)
            {
                iqConfigToFreqIndex[i] = -1;
                radioFormat[i] = BriroDor.MAC.CombinedGsm.RadioFormatType.RadioFormatPfer; // default setting
            }
            m_macMeas.NumOfSweep = numOfSweepNew;
            numOfSweep = numOfSweepNew;

            // for Gate on/off parameters

            // Gate Source
            var cglGateSource = (HWAccListGateSource)DDUtil.ExtractEnumVal(DataDictionary, "HwListGateSource");
            // The dictionary enum is passed through getGateSource before it is stored in the MAC
            // object; the raw value is also given to SetMacGateParams at the end.
            m_macMeas.ListGateSource = getGateSource(cglGateSource);
            m_macMeas.ListGateRecovery = DDUtil.ExtractDoubleVal(DataDictionary, "HwListGateRecovery");
            // Fixed-offset Emulation for 89611A Electrical Atten Switching
            // Get number of cycle of List Sweep Triggers generated by Analyzer (for a measurement)
            if (numOfSweeps.MaxValue == 1)
            {
                // Use hardware attenuation always for freq hopping
                m_macMeas.UseEAttenSwitch = false;
            }
            else
            {
                // This branch is reached only when the maximum allowed NumOfSweep is not 1; with a
                // maximum of 1, the switch stays off.
                m_macMeas.UseEAttenSwitch = DDUtil.ExtractBoolVal(DataDictionary, "UseEattn");
            }
            // The dictionary value is lowered by one, so an EattnOffset of 1 is stored as 0.
            m_macMeas.EAttenBurstOffset = DDUtil.ExtractIntVal(DataDictionary, "EattnOffset") - 1;
            m_macMeas.EAttenGateRecovery = DDUtil.ExtractDoubleVal(DataDictionary, "EattnRecovery");

            // Gate Recovery Mode
            m_macMeas.GateRecoveryMode = AutoManual.Manual;

            // Runs last, after the gate source, recovery and attenuation-switch fields have been
            // set.
            SetMacGateParams(cglGateSource);
        }

        /// <summary>
        /// Builds the per-burst test bitmaps for Bebop, PvT and ORFS, each masked to the configured
        /// burst count, then sets the demodulation and sync options for the carrier type.
        /// </summary>
        private void SetBebopParameters(bool isPferActive, bool isEdgeActive, out int orfsBitMap)
        {
            m_macMeas.MeasCycleTime = DDUtil.ExtractDoubleVal(DataDictionary, "MeasCycleTime");
            int numBursts = DDUtil.ExtractIntVal(DataDictionary, "NumOfBursts");
            m_macMeas.NumOfBursts = numBursts;
            m_macMeas.NumOfContBursts = DataDictionary.SafeGet<IIntParameter>("NumOfContBursts").Value;
            m_macMeas.MeasOffset = DDUtil.ExtractDoubleVal(DataDictionary, "MeasOffset");
            m_macMeas.BurstInterval = DDUtil.ExtractDoubleVal(DataDictionary, "BurstInterval");
            // Keeps the low numBursts bits: with 3 bursts the mask is 7, so a bitmap of 13 (binary
            // 1101) becomes 5 (binary 101). With 0 bursts the mask is 0 and every bitmap below is
            // cleared.
            int numBurstsBitMask = (1 << numBursts) - 1;

            //Bebop
            bool bebopTestState = DDUtil.ExtractBoolVal(DataDictionary, "BebopTestState");
            int bebopTestBitmap = DDUtil.ExtractIntVal(DataDictionary, "BebopTestBitmap");
            int bitmap = 0;
            // The Pfer bitmap is set only when Bebop is on, an accepted sweep slot is Pfer, and at
            // least one Pfer measurement is selected; otherwise it stays 0.
            if (bebopTestState && isPferActive && !IsAllValueFalse(DataDictionary, "PferMeasSelArray"))
            {
                bitmap = bebopTestBitmap & numBurstsBitMask;
            }
            m_macMeas.PferTestBitMap = bitmap;
            // The else branch matters because bitmap may still hold the Pfer value from above.
            if (bebopTestState && isEdgeActive && !IsAllValueFalse(DataDictionary, "EdgeMeasSelArray"))
            {
                bitmap = bebopTestBitmap & numBurstsBitMask;
            }
            else
            {
                bitmap = 0;
            }
            m_macMeas.EdgeTestBitMap = bitmap;

            //RF
            bool pvtTestState = DDUtil.ExtractBoolVal(DataDictionary, "PvtTestState");
            bool pvtSecondaryTestState = DDUtil.ExtractBoolVal(DataDictionary, "PvtSecondaryState");
            m_macMeas.PvtSecondaryState = pvtSecondaryTestState;
            bool pvtIsAllMeasSelFalse = IsAllValueFalse(DataDictionary, "PvtMeasSelArray");
            IIntParameterArray pvtTestBitmapArray = DataDictionary.SafeGet<IIntParameterArray>("PvtTestBitmapArray");
            IBooleanParameterArray pvtTestStateBackup = DataDictionary.SafeGet<IBooleanParameterArray>("PvtTestStateBackup");
            IIntParameterArray pvtTestBitmapBackupArray = DataDictionary.SafeGet<IIntParameterArray>("PvtTestBitmapBackupArray");
            // Index 0 is the primary PvT test and index 1 the secondary, which is used only when
            // the secondary state is on. Both need PvT on and at least one PvT measurement
            // selected.
            for (int testFlags = 0; testFlags < 2; testFlags++)
            {
                int bitmap1 = 0;
                if (pvtTestState && !pvtIsAllMeasSelFalse)
                {
                    if (testFlags == 0 || (testFlags == 1 && pvtSecondaryTestState))
                    {
                        bitmap1 = pvtTestBitmapArray[testFlags].Value & numBurstsBitMask;

                    }
                }
                m_macMeas.PvTBitMap[testFlags] = bitmap1;
                int backupBitmap = 0;
                // A backup bitmap is written only for an entry whose main bitmap is nonzero and
                // whose backup state is on; otherwise 0 is stored.
                if (bitmap1 != 0 && pvtTestStateBackup[testFlags].Value)
                {
                    backupBitmap = pvtTestBitmapBackupArray[testFlags].Value & numBurstsBitMask;
                }
                m_macMeas.PvTBitMapBackup[testFlags] = backupBitmap;
            }

            // Orfs
            bool orfsTestState = DDUtil.ExtractBoolVal(DataDictionary, "OrfsTestState");
            if (orfsTestState && !IsAllValueFalse(DataDictionary, "OrfsMeasSelArray"))
            {
                orfsBitMap = DDUtil.ExtractIntVal(DataDictionary, "OrfsTestBitmap") & numBurstsBitMask;
            }
            else
            {
                orfsBitMap = 0;
            }
            m_macMeas.ORFSBitMap = orfsBitMap;

            m_macMeas.AutoSync = DDUtil.ExtractBoolVal(DataDictionary, "TSCStateAutoDet");
            // sync is fixed to NormalTraining, so here SyncMode becomes 0 and the TSC block below
            // takes its NormalTraining branch.
            var sync = GsmBurstSyncType.NormalTraining;
            if (sync == GsmBurstSyncType.Sch)
            {
                m_macMeas.SyncMode = 1;
            }
            else
            {
                m_macMeas.SyncMode = 0;
            }
            GsmCarrier carrier = (GsmCarrier)DDUtil.ExtractEnumVal(DataDictionary, "Carrier");
            if (carrier == GsmCarrier.EdgeBts)
            {
                m_macMeas.CarrierMode = (int)PhysicsGsmModulationFormat.PHYSICS_GSM_MOD_8PSK;
            }
            else
            {
                m_macMeas.CarrierMode = (int)PhysicsGsmModulationFormat.PHYSICS_GSM_MOD_GMSK;
            }
            GsmBurstAlign burstAlign = (GsmBurstAlign)DDUtil.ExtractEnumVal(DataDictionary, "BurstAlign");
            if (burstAlign == GsmBurstAlign.GsmHalfBitOffset)
            {
                m_macMeas.BurstAlignGsmHalfBitOffsetFlag = true;
            }
            else
            {
                m_macMeas.BurstAlignGsmHalfBitOffsetFlag = false;
            }
            m_macMeas.DemodBitsComputeFlag = false;
            m_macMeas.IqConstellationComputeFlag = false;
            m_macMeas.IqOffsetComputeFlag = true;
            // Time slot 0, time slot off and normal burst type are fixed values, so TimeSlotType
            // comes from the TSC setting.
            int timeSlotNo = 0;
            m_macMeas.TimeSlotNo = timeSlotNo;
            bool timeSlotOn = false;
            m_macMeas.TimeSlotOnFlag = timeSlotOn;
            GsmBurstType burstType = GsmBurstType.Normal;
            int timeSlotType = 0;
            if (burstType == GsmBurstType.Normal)
            {
                timeSlotType = DDUtil.ExtractIntVal(DataDictionary, "TSC");
            }
            else if (burstType == GsmBurstType.Access)
            {
                timeSlotType = (int)PhysicsGsmTimeSlotType.PHYSICS_GSM_ACCESS_BURST_TSLOT;
            }
            else
            {
                timeSlotType = (int)PhysicsGsmTimeSlotType.PHYSICS_GSM_SYNC_BURST_TSLOT;
            }
            m_macMeas.TimeSlotType = timeSlotType;
            m_macMeas.PreTriggerPoints = 0;
            m_macMeas.CompensateDroop = DDUtil.ExtractBoolVal(DataDictionary, "EEVM DroopComp");
            // Chirp Opt120 parameters
            int slotSyncMode = 0;
            int manualSymbDelay = 0;
            // Both EDGE sync modes use a manual symbol delay of 30, while GMSK keeps 0.
            // ManualSlotIndex is written only when time slot is on.
            if (carrier == GsmCarrier.EdgeBts)
            {
                if (timeSlotOn)
                {
                    slotSyncMode = (int)SlotSyncMode.PhysicsGsmSslMntRfSnc;
                    m_macMeas.ManualSlotIndex = timeSlotNo;
                    manualSymbDelay = 30;
                }
                else
                {
                    slotSyncMode = (int)SlotSyncMode.PhysicsGsmSslAutoRfSnc;
                    manualSymbDelay = 30;
                }
            }
            else
            {
                if (timeSlotOn)
                {
                    slotSyncMode = (int)SlotSyncMode.PhysicsGsmSslMntNoRfSnc;
                    m_macMeas.ManualSlotIndex = timeSlotNo;
                }
                else
                {
                    slotSyncMode = (int)SlotSyncMode.PhysicsGsmSslAutoNoRfSnc;
                }
            }
            m_macMeas.SlotSyncMode = slotSyncMode;
            m_macMeas.ManualSymbolDelay = manualSymbDelay;
            // add TSC detection
            int tscSyncMode = 0;
            // With auto-detect on, the TSC is found automatically; otherwise the TSC setting is
            // also stored as the manual index.
            if (sync == GsmBurstSyncType.NormalTraining)
            {
                if (DDUtil.ExtractBoolVal(DataDictionary, "TSCStateAutoDet"))
                {
                    tscSyncMode = (int)TscSyncMode.PhysicsGsmTscAutoTsc;
                }
                else
                {
                    tscSyncMode = (int)TscSyncMode.PhysicsGsmTscManualTsc;
                    m_macMeas.ManualTscIndex = DDUtil.ExtractIntVal(DataDictionary, "TSC");
                }
            }
            else if (sync == GsmBurstSyncType.UserTraining)
            {
                tscSyncMode = (int)TscSyncMode.PhysicsGsmTscManualSynchTsc;
            }
            else if (sync == GsmBurstSyncType.Sch)
            {
                tscSyncMode = (int)TscSyncMode.PhysicsGsmTscSch;
            }
            m_macMeas.TscSyncMode = tscSyncMode;
            //	PolarTimeSkew
            bool compensatePolarTimeSkew = false;
            // Polar time-skew compensation needs both NormalTraining sync and the polar-alignment
            // setting to be on.
            if (sync == GsmBurstSyncType.NormalTraining &&
                DDUtil.ExtractBoolVal(DataDictionary, "EEVM PolarModAlign"))
            {
                compensatePolarTimeSkew = true;
            }
            m_macMeas.CompensatePolarTimeSkew = compensatePolarTimeSkew;
            GsmCarrierBandpassFilter filteringType = (GsmCarrierBandpassFilter)DDUtil.ExtractEnumVal(DataDictionary, "CarrierBandpassFilter");
            if (filteringType == GsmCarrierBandpassFilter.HiPass)
            {
                m_macMeas.MultiCarrierTolerantFilterOnFlag = true;
            }
            else
            {
                m_macMeas.MultiCarrierTolerantFilterOnFlag = false;
            }
        }

        /// <summary>
        /// Builds the ORFS modulation and switching (transient) offset tables for each accepted
        /// sweep. Each sweep owns a 15-entry block in 120-entry MAC arrays, the counts and source
        /// indices are written back to per-slot dictionary arrays, and the method does nothing when
        /// the ORFS bitmap is 0.
        /// </summary>
        private void SetORFSParameters(int orfsBitMap, int numOfSweep)
        {
            if (orfsBitMap == 0)
            {
                return;
            }
            var machMeasType = (MAC.Orfs.MeasType)DDUtil.ExtractEnumVal(DataDictionary, "ORFS MeasType");
            m_macMeas.MeasTypeSelection = machMeasType; // ModulationOnly or Both are frequency sweep type, fixed setting
            m_macMeas.OrfsFastAverage = DDUtil.ExtractBoolVal(DataDictionary, "ORFS FastAverage");
            m_macMeas.ModulationAverageMethod = (MAC.Orfs.ModAverage)DDUtil.ExtractEnumVal(DataDictionary, "ORFS ModAverageMethod");
            m_macMeas.OrfsFilter = (BriroDor.MAC.CombinedGsm.OrfsFilterType)DDUtil.ExtractEnumVal(DataDictionary, "ORFS FilterType");

            //  Modulation Average Method in Log BTS
            IEnumParameter mspecInLogBts;
            // The log averaging method is read from the BTS parameter when the radio device is
            // Bts, and from the MS parameter otherwise.
            if (m_radioDevice.Value == RadioDevice.Bts)
            {
                mspecInLogBts = DataDictionary.SafeGet<IEnumParameter>("ORFS ModAverageMethodLogBts");
            }
            else
            {
                mspecInLogBts = DataDictionary.SafeGet<IEnumParameter>("ORFS ModAverageMethodLogMs");
            }

            m_macMeas.ModulationAverageMethodLog = (BriroDor.MAC.CombinedGsm.ModAvgTypeLog)mspecInLogBts.Value;

            double[] offsetFreq = m_macMeas.ModulationOffsetFrequency;
            // The length 120 covers at most eight sweeps of 15 offsets each, the block layout used
            // below. Arrays that are missing or the wrong size are replaced, which discards their
            // old contents.
            if (offsetFreq == null || offsetFreq.Length != 120)
            {
                offsetFreq = new double[120];
                m_macMeas.ModulationOffsetFrequency = offsetFreq;
            }
            double[] offsetRbw = m_macMeas.ModulationOffsetRbw;
            if (offsetRbw == null || offsetRbw.Length != 120)
            {
                offsetRbw = new double[120];
                m_macMeas.ModulationOffsetRbw = offsetRbw;
            }

            double[] switchOffsetFreq = m_macMeas.SwitchingOffsetFrequency;
            if (switchOffsetFreq == null || switchOffsetFreq.Length != 120)
            {
                switchOffsetFreq = new double[120];
                m_macMeas.SwitchingOffsetFrequency = switchOffsetFreq;
            }
            double[] switchOffsetRbw = m_macMeas.SwitchingOffsetRbw;
            if (switchOffsetRbw == null || switchOffsetRbw.Length != 120)
            {
                switchOffsetRbw = new double[120];
                m_macMeas.SwitchingOffsetRbw = switchOffsetRbw;
            }
            int[] iqConfigToFreqIndex = m_macMeas.IqConfigToFreqIndex;
            // loop is the compacted sweep position, and loopstr is the original slot number, so
            // position 1 mapped to slot 3 reads parameters ending in "_3".
            for (int loop = 0; loop < numOfSweep; loop++)
            {
                string loopstr = iqConfigToFreqIndex[loop].ToString();
                // These buffers are shared by the modulation pass and the switching pass; the
                // switching pass overwrites what the modulation pass wrote.
                double[] offsetFreqLocal = new double[15];
                double[] offsetRbwLocal = new double[15];
                int numModOffsets = 0;
                if (machMeasType != MAC.Orfs.MeasType.SpectrumOnly)
                {
                    var modOffsFreqArray = (IFrequencyParameterArray)DataDictionary.SafeGet("ORFS ModFreqOffsArray_" + loopstr);
                    var modOffsStateArray = (IBooleanParameterArray)DataDictionary.SafeGet("ORFS ModStateArray_" + loopstr);
                    var modOffsResBwArray = (IFrequencyParameterArray)DataDictionary.SafeGet("ORFS ModResBwArray_" + loopstr);
                    List<int>[] offsLogic = new List<int>[15];

                    // This writes 0 into the dictionary parameter itself, so entry 0 is always the
                    // carrier at zero offset.
                    modOffsFreqArray[0].Value = 0.0; // carrier offset fixedly should be 0 in this case.
                    int ii = 0;
                    for (int jj = 0; jj < 15; jj++)
                    {
                        // Entry 0 is always kept; other entries are kept only when enabled and
                        // nonzero. Example: entries 2 and 5 enabled give ii = 3 and source indices
                        // [0], [2], [5].
                        if ((modOffsStateArray[jj].Value && modOffsFreqArray[jj].Value != 0.0) || jj == 0)
                        {
                            offsetFreqLocal[ii] = modOffsFreqArray[jj].Value;
                            offsetRbwLocal[ii] = modOffsResBwArray[jj].Value;
                            offsLogic[ii] = new List<int> { jj };
                            ii++;
                        }
                    }

                    // The count returned here, not ii, decides how many entries are published and
                    // copied below.
                    numModOffsets = alignOrfsParams(ref offsetFreqLocal, ref offsetRbwLocal, offsLogic, ii);
                    var modOffsIndexArray = (SAListParameterArray<int>)DataDictionary.SafeGet("ModOffsIndexArray_" + loopstr);
                    for (int xx = 0; xx < numModOffsets; xx++)
                    {
                        // A position without a source-index list is published as an empty list.
                        if (offsLogic[xx] != null)
                            modOffsIndexArray[xx].Value = new SAListValue<int>(offsLogic[xx].ToArray());
                        else
                            modOffsIndexArray[xx].Value = new SAListValue<int>(new int[0]);
                    }
                }

                // With SpectrumOnly the modulation pass is skipped, so 0 is recorded and nothing
                // is copied for this sweep.
                var numModOffsetsArray = (IIntParameterArray)DataDictionary.SafeGet("NumModOffsets");
                numModOffsetsArray[loop].Value = numModOffsets;

                // Each sweep writes its own 15-entry block: sweep 2 uses positions 30 to 44.
                // Positions past the copied count keep their previous values.
                int startIndexOffsetForCurrentSweep = loop * 15;
                Array.Copy(offsetFreqLocal, 0, offsetFreq, startIndexOffsetForCurrentSweep, numModOffsets);
                Array.Copy(offsetRbwLocal, 0, offsetRbw, startIndexOffsetForCurrentSweep, numModOffsets);

                int numTransOffsets = 0;

                // Mirrors the modulation pass for switching offsets; it is skipped for
                // ModulationOnly, which leaves the count at 0.
                if (machMeasType != MAC.Orfs.MeasType.ModulationOnly)
                {
                    var transOffsFreqArray = (IFrequencyParameterArray)DataDictionary.SafeGet("ORFS TransFreqOffsArray_" + loopstr);
                    var transOffsStateArray = (IBooleanParameterArray)DataDictionary.SafeGet("ORFS TransStateArray_" + loopstr);
                    var transOffsResBwArray = (IFrequencyParameterArray)DataDictionary.SafeGet("ORFS TransResBwArray_" + loopstr);
                    List<int>[] offsLogic = new List<int>[15];

                    // As in the modulation pass, the transient carrier entry is forced to 0 in the
                    // dictionary and is always kept.
                    transOffsFreqArray[0].Value = 0.0; // carrier offset fixedly should be 0 in this case.
                    int ii = 0;
                    for (int jj = 0; jj < 15; jj++)
                    {
                        if ((transOffsFreqArray[jj].Value != 0.0 && transOffsStateArray[jj].Value) || jj == 0)
                        {
                            offsetFreqLocal[ii] = transOffsFreqArray[jj].Value;
                            offsetRbwLocal[ii] = transOffsResBwArray[jj].Value;
                            offsLogic[ii] = new List<int> { jj };
                            ii++;
                        }
                    }
                    // Writes the aligned switching offsets back into the shared buffers and
                    // returns how many of them are used.
                    numTransOffsets = alignOrfsParams(ref offsetFreqLocal, ref offsetRbwLocal, offsLogic, ii);
                    var transOffsIndexArray = (SAListParameterArray<int>)DataDictionary.SafeGet("TransOffsIndexArray_" + loopstr);
                    for (int xx = 0; xx < numTransOffsets; xx++)
                    {
                        if (offsLogic[xx] != null)
                            transOffsIndexArray[xx].Value = new SAListValue<int>(offsLogic[xx].ToArray());
                        else
                            transOffsIndexArray[xx].Value = new SAListValue<int>(new int[0]);
                    }
                }

                var numTransOffsetsArray = (IIntParameterArray)DataDictionary.SafeGet("NumTransOffsets");
                numTransOffsetsArray[loop].Value = numTransOffsets;
                // The switching offsets go into the same 15-entry block of the switching arrays
                // that this sweep used in the modulation arrays.
                Array.Copy(offsetFreqLocal, 0, switchOffsetFreq, startIndexOffsetForCurrentSweep, numTransOffsets);
                Array.Copy(offsetRbwLocal, 0, switchOffsetRbw, startIndexOffsetForCurrentSweep, numTransOffsets);

                // The per-sweep counts tell the MAC object how many entries of each 15-entry block
                // are valid.
                m_macMeas.NumModOffsets[loop] = numModOffsets;
                m_macMeas.NumTransOffsets[loop] = numTransOffsets;
            }
        }
    }
}
