/*
 * Transfers measurement settings from a parameter dictionary into a combined fixed-WiMAX MAC
 * measurement object before acquisition. SetMacParametersOnSetup is the only public instance entry
 * point. It writes output values, then either runs auto attenuation or takes a stored peak power
 * to set trigger parameters. Under the shared DataObject.SyncRoot lock it then sets the front end,
 * burst timing and list-mode gating, general, power and modulation parameters. The per-burst time
 * and list-mode arrays are kept in fields and reused across calls while the burst count stays the
 * same. Any exception ends the sequence and is logged, not rethrown.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using BriroDor.SystemInternal;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.MAC.OFDMEvmBebopHandler;
using BriroDor.Measurements.CombinedFixWimax;
using BriroDor.Instrument.InstrumentShared;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.MAC.ListInfo;
namespace BriroDor.Measurements.CombinedFixWimax
{
    public class SetupMac
    {
        /// <summary>
        /// Target of every setter. Front-end members are reached by casting it to MacIQMeasBase,
        /// while burst, power and modulation members are set on this type directly.
        /// </summary>
        private BriroDor.MAC.CombinedFixWimax m_macMeas;
        private IDataDictionary m_data;
        private AutoAttenuator m_autoAttenMop;
        /// <summary>
        /// Optional sync engine. It may be null, and then the data source settings in
        /// SetAcqHandlerParameters go only to m_macMeas.
        /// </summary>
        private IMacSyncEngine m_commonIQAcq;
        /// <summary>
        /// Platform values looked up by key, such as MaxIfGainInDb. The table is also passed whole
        /// to AttenParamFactory.AutoAttenRequired.
        /// </summary>
        private Hashtable m_platformDB;
        /// <summary>
        /// Per-burst list-mode configuration. It is reallocated only when null or when BurstCount
        /// changes; otherwise the same ListIqInfo objects are overwritten in place on each setup.
        /// </summary>
        private ListIqInfo[] m_listIqInfo;
        /// <summary>
        /// Start time of each burst, measured from the same origin as CaptureOffset. This same
        /// array instance is assigned to m_macMeas.CumulativeAcqTimeList, so a later setup rewrites
        /// the values the measurement holds.
        /// </summary>
        private double[] m_cumulativeAcqTimeList;


        /// <summary>
        /// Only stores the references. Nothing is read from the dictionary or platform table until
        /// SetMacParametersOnSetup runs.
        /// </summary>
        public SetupMac(BriroDor.MAC.CombinedFixWimax macMeas,IMacSyncEngine commonAcqHandler, AutoAttenuator autoAttenMop,IDataDictionary data,Hashtable platformDB)
        {
            m_macMeas = macMeas;
            m_commonIQAcq = commonAcqHandler;            
            m_autoAttenMop= autoAttenMop;
            m_data = data;
            m_platformDB = platformDB;            
        }

        /// <summary>
        /// Step order matters: trigger parameters depend on the peak power from the attenuation
        /// step, so that step runs first. It runs outside the big lock because DoAutoAttenation
        /// locks only around its dictionary reads and writes and leaves the hardware operation
        /// unlocked. The remaining setters share one lock so they read one consistent set of
        /// dictionary values. A failure at any step skips all later steps, and the caller still
        /// sees a normal return.
        /// </summary>
        public void SetMacParametersOnSetup()
        {
            try
            {
                InputOutputUtility.SetOutputValues(m_data, m_macMeas);

                // Must precede the locked block; see the method comment for why.
                SetupAutoAttenAndTriggerParams();

                // The lock is re-entrant for the same thread, so nested locking on this object by
                // helpers would not deadlock.
                lock (DataObject.SyncRoot)
                {
                SetAcqHandlerParameters();
                GeneralParameters();

                //power
                SetPowerParameters();                
                
                //bebop
                SetBebopParameters();
                }
            }
            catch (Exception ex)
            {
                // The message text is published as an Error entry; the exception itself is dropped
                // here.
                MessageLogger.Instance.Publish("CombinedWlan.SetMacParametersOnSetup",
                                               EventLogEntryType.Error, ex.Message.ToString());
            }
        }


        /// <summary>
        /// Auto attenuation is chosen from four dictionary flags, the pre-adjust method and the
        /// platform table. When it is chosen, it runs and then clears _EnforceAutoAtten, so a
        /// forced run happens once until that flag is set again. Otherwise trigger parameters use
        /// the stored relative peak power from DetectedPeakPowerLevelRFBurstRel.
        /// </summary>
        private void SetupAutoAttenAndTriggerParams()
        {
            //determine when to go autoatten
            var autoAttenPrkElected=  m_data.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            var enforceAutoAttenParam = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            var autoAttenOnViaElecAttenEnableState = m_data.SafeGet<IBooleanParameter>("Electrical Atten State");
            var internalPreampState = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            var preAdjustAtten = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten"); 
            var goAutoAtten = AttenParamFactory.AutoAttenRequired(m_platformDB, autoAttenPrkElected.Value, autoAttenOnViaElecAttenEnableState.Value, enforceAutoAttenParam.Value, (PreAdjustAttenMethod)preAdjustAtten.Value, internalPreampState.Value, true);
            
            if (goAutoAtten)
            {
                //get the auto atten combination type
                var attCombType = AttenParamFactory.GetAttenCombinationType(autoAttenPrkElected.Value, autoAttenOnViaElecAttenEnableState.Value, enforceAutoAttenParam.Value,
                                                                            (PreAdjustAttenMethod)preAdjustAtten.Value);
                //do auto atten
                DoAutoAttenation(attCombType);
                // Cleared only after DoAutoAttenation returns, so that method still sees the flag
                // as true when deciding whether to store results.
                enforceAutoAttenParam.Value = false;
            }
            else
            {
                // Either branch passes a single peak-power value to TriggerUtils.SetMacParameters.
                var attenAndMaxPowerValueResult = m_data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value;
                TriggerUtils.SetMacParameters(m_macMeas, m_data, attenAndMaxPowerValueResult);
            }
        }

        /// <summary>
        /// Reads the center frequency, starting mechanical attenuation, IF gain, bandwidth,
        /// peak-to-mean ratio and external gain under the lock. It then applies fixed search
        /// settings and runs Operate without the lock. Computed attenuations are written back only
        /// in some cases, but the returned peak power always sets the trigger parameters.
        /// </summary>
        private void DoAutoAttenation(AttenCombinationType attCombType)
        {
            //setup autoatten parameters
            lock (DataObject.SyncRoot)
            {
                m_autoAttenMop.CentFreq = DDUtil.ExtractDoubleVal(m_data, "Center Frequency"); //assumption ??
                m_autoAttenMop.MAttenInitValue = DDUtil.ExtractDoubleVal(m_data, "Mechanical Atten"); //assumption
                
                m_autoAttenMop.IfGainHigh = DDUtil.ExtractBoolVal(m_data, "IFGain");
                m_autoAttenMop.InfoBw = DDUtil.ExtractDoubleVal(m_data, "InfoBw");
                m_autoAttenMop.PeakToMeanRatio = DDUtil.ExtractDoubleVal(m_data,"Peak To Mean Ratio For Standard");
                // External gain with the false argument, the same value that
                // SetAcqHandlerParameters negates into ExternalAtten.
                m_autoAttenMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(m_data,false);
            }
            // Fixed values: averaged power search over IQ pairs, a 25 MHz IF bandwidth and a 1 ms
            // capture. Dither, partial calculation and prefilter handling are all off.
            m_autoAttenMop.AcqDataType = AcquisitionDataType.IQPairs; // for CBW. actually its supposed to be log mags
            m_autoAttenMop.PowerSearchMode = PowerSearchModeType.modeAVG;
            m_autoAttenMop.IfBw = 2.5e+07;            
            m_autoAttenMop.IqAcqTime = 0.001; //make sure u have capture more than PreFilter latency
            // Combination type as chosen by AttenParamFactory.GetAttenCombinationType in the
            // caller.
            m_autoAttenMop.AttenCombination = attCombType; //assumption
            //no PreFilter in WiMax. so ignore prefilter stuff and dither
            m_autoAttenMop.IsDitherOn=false;
            m_autoAttenMop.IsPartialCalc=false;
            m_autoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;
            //cal
            var attenAndMaxPowerValues= m_autoAttenMop.Operate();            
            
            //push data back to dd
            lock (DataObject.SyncRoot)
            {
                var preAttenMethod = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
                var enforceAutoAtten = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

                // Results are stored when a pre-adjust method is set or enforcement was requested.
                // For example, with method None and enforcement off, auto attenuation can still
                // run if AutoAttenRequired chose it, but the two AutoCalc values keep their old
                // contents.
                if (!(preAttenMethod.Value).Equals(PreAdjustAttenMethod.None) || enforceAutoAtten.Value)
                {
                    m_data.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue").Value = attenAndMaxPowerValues.EAttenValue;
                    m_data.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue").Value = attenAndMaxPowerValues.MAttenValue;
                }
            }

            //set trigger parameters
            TriggerUtils.SetMacParameters(m_macMeas, m_data, attenAndMaxPowerValues.PeakPower);
            
        }

        /// <summary>
        /// Builds the front end in this order: prefilter left unspecified, IF gain, attenuation,
        /// burst timing and gating, preamp, preselector, external attenuation, then data source. IF
        /// gain is the platform maximum when the IFGain flag is set and 0 dB otherwise. External
        /// attenuation is the negated external gain.
        /// </summary>
        private void SetAcqHandlerParameters()
        {
              (m_macMeas as MacIQMeasBase).PreFilterEnable = PreFilterEnable.Unspecified;
            
					if (DDUtil.ExtractBoolVal(m_data, "IFGain"))
					{
						// SafeGet on the platform table; the key must hold a double.
						var ifGain = m_platformDB.SafeGet<double>("MaxIfGainInDb");
						(m_macMeas as MacIQMeasBase).IFGain = ifGain;
					}
					else
					{
						(m_macMeas as MacIQMeasBase).IFGain = 0.0;
					}
					
					(m_macMeas as MacIQMeasBase).ElecAttenuation = DDUtil.ExtractDoubleVal(m_data, "Electrical Atten");
					(m_macMeas as MacIQMeasBase).ElecAttBypass = DDUtil.ExtractBoolVal(m_data, "Electrical Atten Bypass");
					(m_macMeas as MacIQMeasBase).MechAttenuation = DDUtil.ExtractDoubleVal(m_data, "Mechanical Atten");
            // Must follow the attenuation lines above: in list mode with a nonzero first-burst
            // attenuation, it overrides ElecAttBypass and ElecAttenuation, and those overrides
            // would be lost if it ran first.
            SetFrequencyHoppingList();
                                                         
            // Preselector and preamp control           
            if (m_data.SafeGet<IBooleanParameter>("Internal Preamp").Value == true)
            {
                // Only the Low band maps to PreampLow; any other band value gives PreampHigh. When
                // the preamp is off the mode is Bypass whatever the band.
                if (((PreampBand)m_data.SafeGet<IEnumParameter>("Internal Preamp Band").Value) == PreampBand.Low)
                    (m_macMeas as MacIQMeasBase).PreAmpMode = PreAmpMode.PreampLow;
                else
                    (m_macMeas as MacIQMeasBase).PreAmpMode = PreAmpMode.PreampHigh;
            }
            else
            {
                (m_macMeas as MacIQMeasBase).PreAmpMode = PreAmpMode.Bypass;
            }
            (m_macMeas as MacIQMeasBase).PreSelectorOffset = DDUtil.ExtractDoubleVal(m_data, "Preselector Adjust");

            // external attenuation. its the negative of external gain
            (m_macMeas as MacIQMeasBase).ExternalAtten = -InputOutputUtility.GetExtGainValue(m_data, false);

            // The three data source values are read once and written to both the measurement and,
            // when present, the sync engine, so both use the same source.
            var diagSourceSimulationType = (SimulationType)DDUtil.ExtractEnumVal(m_data, "DiagAcq_PhysicsSourceSimulationType");
            // To convert to string always use the value that the client had set.Do not use DataSourceLocation,which already converted.
            var diagDataSourceLocation = m_data.SafeGet<IStringParameter>(NameStringDiagAcq.PhysicsSourceLocation).Value;
            var diagSourceLocationType = (LocationType)DDUtil.ExtractEnumVal(m_data, "DiagAcq_PhysicsSourceLocationType");
            // IQ Mode Synchronized with V_MAC dataSource simulation type, Location and LocationType
            (m_macMeas as MacIQMeasBase).DataSourceSimulationType = diagSourceSimulationType;
            (m_macMeas as MacIQMeasBase).DataSourceLocation = diagDataSourceLocation;
            (m_macMeas as MacIQMeasBase).DataSourceLocationType = diagSourceLocationType;
            // Variables are addressed by name; each of the three names must already exist in the
            // engine's collection.
            if (m_commonIQAcq != null)
            {
                m_commonIQAcq.Variables["DataSourceSimulationType"].Value = diagSourceSimulationType;
                m_commonIQAcq.Variables["DataSourceLocation"].Value = diagDataSourceLocation;
                m_commonIQAcq.Variables["DataSourceLocationType"].Value = diagSourceLocationType;

            }

        }

        /// <summary>
        /// Builds burst frequencies and timing. For example, CaptureOffset 1e-3 and two bursts with
        /// prefix 10e-6 and length 5e-3 give cumulative times [1e-3, 6.01e-3] and total acquisition
        /// time 1e-3 + 2 × 5.01e-3 = 11.02e-3. Static or single-burst setups use plain IF gating at
        /// the first frequency. Multi-burst dynamic setups build a ListIqInfo per burst and switch
        /// to IQ list mode.
        /// </summary>
        private void SetFrequencyHoppingList()
        {
            double acqTime = DDUtil.ExtractDoubleVal(m_data, "CaptureOffset");
            double totalAcqTime = acqTime;
            var freqList = m_data.SafeGet<IFrequencyParameterArray>("BurstCenterFreqArray");
            var attenList = m_data.SafeGet<IRelativeAmplitudeParameterArray>("BurstAttenuationArray");
            var gateSourceList = m_data.SafeGet<IEnumParameterArray>("BurstGateSourceArray");
            var burstPrefixList = m_data.SafeGet<ITimeParameterArray>("BurstPrefixArray");
            var burstLengthDataList = m_data.SafeGet<ITimeParameterArray>("BurstLengthArray");
            var burstSuffixList = m_data.SafeGet<ITimeParameterArray>("BurstSuffixArray");
            var burstTypeList = m_data.SafeGet<IEnumParameter>("BurstType");
            // BurstCount bounds every per-burst loop. The dictionary arrays and the measurement
            // arrays indexed below must each hold at least this many entries.
            int burstCount = DDUtil.ExtractIntVal(m_data, "BurstCount");
            ListSweepGateSource listInfoGatesource = ListSweepGateSource.None;
            // Reusing the array is safe for content because entry 0 and every later entry are
            // assigned below on each call.
            if (m_cumulativeAcqTimeList == null || m_cumulativeAcqTimeList.Length != burstCount)
                m_cumulativeAcqTimeList = new double[burstCount];
            else
                m_cumulativeAcqTimeList.Initialize();

            // A BurstCount of 0 makes this index throw, and the outer catch logs it.
            m_cumulativeAcqTimeList[0] = acqTime;

            // acqTime saved will be used for set stop time since it should defined as the TOTAL acquisition time.
            if (((WlanModeParamFactory.BurstType)burstTypeList.Value) == WlanModeParamFactory.BurstType.DYNAMIC)
            {
                // Dynamic bursts hop to each burst's own frequency. The total adds every burst's
                // prefix and length on top of the capture offset.
                for (int i = 0; i < burstCount; i++)
                {
                    m_macMeas.HoppingFreqList[i] = freqList[i].Value;
                    m_macMeas.BurstPrefixTimeArray[i] = burstPrefixList[i].Value;
                    m_macMeas.BurstLengthTimeArray[i] = burstLengthDataList[i].Value;
                    totalAcqTime += (burstPrefixList[i].Value + burstLengthDataList[i].Value);
                }

                // Each start time is the previous start plus the previous burst's prefix and
                // length, so the last burst's own duration is not included.
                for (int i = 1; i < burstCount; i++)
                {
                    m_cumulativeAcqTimeList[i] = m_cumulativeAcqTimeList[i - 1]
                                                 + burstPrefixList[i - 1].Value
                                                 + burstLengthDataList[i - 1].Value;
                }
            }
            else
            {
                // Non-dynamic bursts all use the first frequency, but keep their own prefix and
                // length.
                for (int i = 0; i < burstCount; i++)
                {
                    m_macMeas.HoppingFreqList[i] = freqList[0].Value;
                    m_macMeas.BurstPrefixTimeArray[i] = burstPrefixList[i].Value;
                    m_macMeas.BurstLengthTimeArray[i] = burstLengthDataList[i].Value;
                    totalAcqTime += (burstPrefixList[i].Value + burstLengthDataList[i].Value);
                }
                for (int i = 1; i < burstCount; i++)
                {
                    m_cumulativeAcqTimeList[i] = m_cumulativeAcqTimeList[i - 1] + burstPrefixList[i - 1].Value
                                                 + burstLengthDataList[i - 1].Value;
                }
            }

            // acqusition related
            (m_macMeas as MacIQMeasBase).AcquisitionTime = totalAcqTime;
            // Points are left at 0, so acquisition length is given by AcquisitionTime and IFBW
            // rather than a point count.
            double IfBw = DDUtil.ExtractDoubleVal(m_data, "InfoBw");
            int videoDecimation = DDUtil.ExtractIntVal(m_data, "VideoDecimation");

            (m_macMeas as MacIQMeasBase).IFBW = IfBw;
            (m_macMeas as MacIQMeasBase).VideoDecimation = videoDecimation;
            (m_macMeas as MacIQMeasBase).AcquisitionPoints = 0;

            m_macMeas.BurstNumber = burstCount;

            m_macMeas.CaptureOffset = DDUtil.ExtractDoubleVal(m_data, "CaptureOffset");

            m_macMeas.CumulativeAcqTimeList = m_cumulativeAcqTimeList;

            // In this branch listInfoGatesource stays None, so SetIqMacGateParams sets no gate
            // level and falls back to negative-edge polarity.
            if (((WlanModeParamFactory.BurstType)burstTypeList.Value) == WlanModeParamFactory.BurstType.STATIC
                || burstCount == 1)
            {
                (m_macMeas as MacIQMeasBase).HWAccListIqConfig = null;
                (m_macMeas as MacIQMeasBase).CenterFrequency = freqList[0].Value;
                (m_macMeas as MacIQMeasBase).GateMethod = PhysicsGateMethod.IFGate;
            }
            else
            {
                // Only the array size is checked; existing ListIqInfo objects keep fields that the
                // loop below does not overwrite.
                if (m_listIqInfo == null || m_listIqInfo.Length != burstCount)
                {
                    m_listIqInfo = new ListIqInfo[burstCount];
                    for (int i = 0; i < burstCount; i++)
                    {
                        m_listIqInfo[i] = new ListIqInfo();
                    }
                }

                // setup unique list conditions for the list mode acq
                for (int i = 0; i < burstCount; i++)
                {
                    m_listIqInfo[i].EAtten = attenList[i].Value;
                    m_listIqInfo[i].Frequency = freqList[i].Value;
                    // Gate recovery is the suffix shortened by 1 µs; for example, a 5e-6 suffix
                    // gives 4e-6.
                    m_listIqInfo[i].GateRecovery = burstSuffixList[i].Value - 1e-06;
                    m_listIqInfo[i].GateSource = convGateSource((ListSweepGateSource)gateSourceList[i].Value);
                    // Only the first entry includes the capture offset, so the entry times sum to
                    // the total acquisition time set above. For the two-burst example that gives
                    // 6.01e-3 + 5.01e-3 = 11.02e-3.
                    if (i == 0)
                        m_listIqInfo[i].Time = acqTime + burstPrefixList[i].Value + burstLengthDataList[i].Value;
                    else
                        m_listIqInfo[i].Time = burstPrefixList[i].Value + burstLengthDataList[i].Value;
                    //will pick the first non none value
                    if (listInfoGatesource == ListSweepGateSource.None && listInfoGatesource != (ListSweepGateSource)gateSourceList[i].Value)
                        listInfoGatesource = (ListSweepGateSource)gateSourceList[i].Value;
                }

                (m_macMeas as MacIQMeasBase).HWAccListIqConfig = m_listIqInfo;
                (m_macMeas as MacIQMeasBase).GateMethod = PhysicsGateMethod.IQListMode;

                // if atten change is happening push 20db nominal value to mac
                if (attenList[0].Value != 0.0)
                {
                    (m_macMeas as MacIQMeasBase).ElecAttBypass = false;
                    (m_macMeas as MacIQMeasBase).ElecAttenuation = 20;
                }
            }
            // iq mac gate params        
            SetIqMacGateParams(listInfoGatesource);
            (m_macMeas as MacIQMeasBase).GateRecoveryMode = AutoManual.Manual;
        }

        /// <summary>
        /// Sets the gate level and polarity from the chosen source. RFBurst uses its absolute level
        /// and slope. ExtRear uses element 0 and ExtFront element 1 of the external trigger arrays.
        /// Period takes only a level from its sync source and no slope. None and Video set no
        /// level. Without a slope, polarity is NegativeEdge.
        /// </summary>
        private void SetIqMacGateParams(ListSweepGateSource source)
        {
            IEnumParameter gateSlope = null;

            switch (source)
            {
                case ListSweepGateSource.RFBurst:
                    (m_macMeas as MacIQMeasBase).GateLevel = m_data.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs").Value;
                    gateSlope = m_data.SafeGet<IEnumParameter>("RFBurst Trigger Slope");
                    break;
                case ListSweepGateSource.ExtRear:
                    (m_macMeas as MacIQMeasBase).GateLevel = m_data.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[0].Value;
                    gateSlope = m_data.SafeGet<IEnumParameterArray>("External Array Trigger Slope")[0];
                                                         break;
                case ListSweepGateSource.ExtFront:
                    (m_macMeas as MacIQMeasBase).GateLevel = m_data.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[1].Value;
                    gateSlope = m_data.SafeGet<IEnumParameterArray>("External Array Trigger Slope")[1];
                    break;
                case ListSweepGateSource.Period:
                    var syncSource = m_data.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
                    // A sync source other than the three listed leaves GateLevel at its previous
                    // value.
                    switch (((PeriodTrigSyncSource)syncSource.Value))
                    {
                        case PeriodTrigSyncSource.RFBurst:
                            (m_macMeas as MacIQMeasBase).GateLevel = m_data.SafeGet<IDoubleParameter>("RFBurst Trigger Level Abs").Value;
                            break;
                        case PeriodTrigSyncSource.Ext1:
                            (m_macMeas as MacIQMeasBase).GateLevel = m_data.SafeGet<IDoubleParameter>("External1 Trigger Level").Value;
                            break;
                        case PeriodTrigSyncSource.Ext2:
                            (m_macMeas as MacIQMeasBase).GateLevel = m_data.SafeGet<IDoubleParameter>("External2 Trigger Level").Value;
                            break;
                    }
                    break;
            }

            if (gateSlope != null)
            {
                // A slope value other than the two edges leaves GatePolarity unchanged.
                switch ((Slope)gateSlope.Value)
                {
                                 case Slope.NegativeEdge:
                        (m_macMeas as MacIQMeasBase).GatePolarity = GatePolarity.NegativeEdge;
                        break;
                    case Slope.PositiveEdge:
                        (m_macMeas as MacIQMeasBase).GatePolarity = GatePolarity.PostiveEdge;
                        break;
                }
            }
            else
            {
                (m_macMeas as MacIQMeasBase).GatePolarity = GatePolarity.NegativeEdge;
            }
        }

        /// <summary>
        /// Maps list-sweep gate sources to list-info gate sources with the same name. Any value not
        /// listed becomes None.
        /// </summary>
        private ListInfoGateSource convGateSource(ListSweepGateSource source)
        {
            var retVal = ListInfoGateSource.None;
            switch (source)
            {
                case ListSweepGateSource.None:
                    retVal = ListInfoGateSource.None;
                    break;
                case ListSweepGateSource.ExtFront:
                    retVal = ListInfoGateSource.ExtFront;
                    break;
                case ListSweepGateSource.ExtRear:
                    retVal = ListInfoGateSource.ExtRear;
                    break;
                case ListSweepGateSource.Period:
                    retVal = ListInfoGateSource.Period;
                    break;
                case ListSweepGateSource.RFBurst:
                    retVal = ListInfoGateSource.RFBurst;
                    break;
                case ListSweepGateSource.Video:
                    retVal = ListInfoGateSource.Video;
                    break;
                default:
                    retVal = ListInfoGateSource.None;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Sets the preset profile, output and accuracy switches, per-burst enable lists, RF
        /// envelope and arrival time uncertainty. The enable loop always covers 36 entries,
        /// whatever BurstCount is, so both the dictionary arrays and the measurement lists need at
        /// least 36 elements.
        /// </summary>
        private void GeneralParameters()
        {
            // The preset profile is read as a double from a key that carries that type in its
            // name.
            var presetProfile = DDUtil.ExtractDoubleVal(m_data, "CFWiMAX_Mode_PresetProfile_double");            
            m_macMeas.PresetProfile = presetProfile;
            m_macMeas.TxOutputSpecOn = DDUtil.ExtractBoolVal(m_data, "TXOutputEnable");
            m_macMeas.ModAccuracyOn = DDUtil.ExtractBoolVal(m_data, "ModAccuracyEnable");
            for (int i = 0; i < 36; i++)
            {
                m_macMeas.TxPowerEnableList[i] = m_data.SafeGet<IBooleanParameterArray>("TxPowerBurstStateArray")[i].Value;
                m_macMeas.TxOutputEnableList[i] = m_data.SafeGet<IBooleanParameterArray>("TxOutputBurstStateArray")[i].Value;
                m_macMeas.ModAccuracyEnableList[i] = m_data.SafeGet<IBooleanParameterArray>("ModBurstStateArray")[i].Value;
            }
            

            // Synchronization with MAC dll
            m_macMeas.RfEnvelopeOn = m_data.SafeGet<IBooleanParameter>("RFEnvelopeSelect").Value;
            m_macMeas.ATU = DDUtil.ExtractDoubleVal(m_data, "Arrival Time Uncertainty");
            
        }


        /// <summary>
        /// Sets output and average switches, RBW and SEM hopping, then builds an eight-entry
        /// relative limit array. It is filled from four dictionary limits in the pattern [L0, L0,
        /// L0, L1, L1, L2, L2, L3], so the dictionary array needs at least four entries.
        /// </summary>
        private void SetPowerParameters()
        {
            m_macMeas.TxOutputSpecOn = DDUtil.ExtractBoolVal(m_data, "TXOutputEnable");
            m_macMeas.TxPowerAverageState = DDUtil.ExtractBoolVal(m_data, "TxPowerAverageState");
            m_macMeas.RBWSetting = DDUtil.ExtractDoubleVal(m_data, "UserRBW");
            m_macMeas.SemFreqHopping = DDUtil.ExtractBoolVal(m_data, "SemFreqHoppingEnable");
            m_macMeas.LimitValueRelArray = new double[]
                                                        {
                                                            m_data.SafeGet<IRelativeAmplitudeParameterArray>(
                                                                "TOSPLimitDataArray")[0].Value,
                                                            m_data.SafeGet<IRelativeAmplitudeParameterArray>(
                                                                "TOSPLimitDataArray")[0].Value,
                                                            m_data.SafeGet<IRelativeAmplitudeParameterArray>(
                                                                "TOSPLimitDataArray")[0].Value,
                                                            m_data.SafeGet<IRelativeAmplitudeParameterArray>(
                                                                "TOSPLimitDataArray")[1].Value,
                                                            m_data.SafeGet<IRelativeAmplitudeParameterArray>(
                                                                "TOSPLimitDataArray")[1].Value,
                                                            m_data.SafeGet<IRelativeAmplitudeParameterArray>(
                                                                "TOSPLimitDataArray")[2].Value,
                                                            m_data.SafeGet<IRelativeAmplitudeParameterArray>(
                                                                "TOSPLimitDataArray")[2].Value,
                                                            m_data.SafeGet<IRelativeAmplitudeParameterArray>(
                                                                "TOSPLimitDataArray")[3].Value,
                                                        };
        }

        /// <summary>
        /// Sets modulation analysis parameters; BurstMode is fixed to false. The format choice
        /// picks the burst info source. PRE gives AUTO, FCH gives FCH, and the four modulation
        /// types give CONFIGURED with the matching format. Any other format leaves DataModSel and
        /// ModFormat as they were.
        /// </summary>
        private void SetBebopParameters()
        {
            var burstLengthArray = m_data.SafeGet<ITimeParameterArray>("BurstLengthArray");
            m_macMeas.ModAccuracyOn = DDUtil.ExtractBoolVal(m_data, "ModAccuracyEnable");
            m_macMeas.BurstMode = false; //CBW specific !!
            m_macMeas.SrchLen = DDUtil.ExtractDoubleVal(m_data, "ModSearchLength");
            m_macMeas.MeasInt = DDUtil.ExtractIntVal(m_data, "ModMeasInterval");
            m_macMeas.MeasOffset = DDUtil.ExtractIntVal(m_data, "ModMeasOffset");
            m_macMeas.BWRatio = DDUtil.ExtractDoubleVal(m_data, "ModBWRatioDouble");
            var guardInt = (SenseStateFactory.GuardIntervalType)DDUtil.ExtractEnumVal(m_data, "ModGuardInterval");
            // Converted to a fraction by GetGuardInt, for example R1BY8 gives 0.125.
            m_macMeas.GuardInt = GetGuardInt(guardInt);
            var format = (SenseStateFactory.ModFormatType)DDUtil.ExtractEnumVal(m_data, "ModFormat");
            if (format == SenseStateFactory.ModFormatType.PRE)
            {
                m_macMeas.DataModSel = BurstInfoSelType.AUTO;
            }
            else if (format == SenseStateFactory.ModFormatType.FCH)
            {
                m_macMeas.DataModSel = BurstInfoSelType.FCH;
            }
            else if (format == SenseStateFactory.ModFormatType.BPSK)
            {
                m_macMeas.DataModSel = BurstInfoSelType.CONFIGURED;
                m_macMeas.ModFormat = DataModFmtType.BPSK;
            }
            else if (format == SenseStateFactory.ModFormatType.QPSK)
            {
                m_macMeas.DataModSel = BurstInfoSelType.CONFIGURED;
                m_macMeas.ModFormat = DataModFmtType.QPSK;
            }
            else if (format == SenseStateFactory.ModFormatType.QAM16)
            {
                m_macMeas.DataModSel = BurstInfoSelType.CONFIGURED;
                m_macMeas.ModFormat = DataModFmtType.QAM16;
            }
            else if (format == SenseStateFactory.ModFormatType.QAM64)
            {
                m_macMeas.DataModSel = BurstInfoSelType.CONFIGURED;
                m_macMeas.ModFormat = DataModFmtType.QAM64;
            }

            m_macMeas.EqTraining = (int)DDUtil.ExtractEnumVal(m_data, "ModEqTraining");
            m_macMeas.symTimeAdj = DDUtil.ExtractDoubleVal(m_data, "ModSymTimeAdj");

            var mirror = (SenseStateFactory.SpectrumType)DDUtil.ExtractEnumVal(m_data, "ModMirror");
            // Mirroring is on only for the UNKNOWN spectrum type; every other type turns it off.
            m_macMeas.MirrorFreq = mirror == SenseStateFactory.SpectrumType.UNKNOWN ? true : false;

            bool overrideResLengthResult = DDUtil.ExtractBoolVal(m_data, "ModResLengthSel");
            // The override flag picks FCH as the resource length source; otherwise the configured
            // ResLen and ResLenMax apply.
            if (overrideResLengthResult)
            {
                m_macMeas.ResLenSel = BurstInfoSelType.FCH;
            }
            else
            {
                m_macMeas.ResLenSel = BurstInfoSelType.CONFIGURED;
            }

            m_macMeas.ResLenMax = DDUtil.ExtractIntVal(m_data, "ModMaxResLength");
            m_macMeas.ResLen = DDUtil.ExtractIntVal(m_data, "ModResLength");
            m_macMeas.SubcarSel = (int)DDUtil.ExtractEnumVal(m_data, "ModSubCarrier");

            m_macMeas.SubcarNum = DDUtil.ExtractIntVal(m_data, "ModSubCarrierNo");
            m_macMeas.SubchanIdx = DDUtil.ExtractIntVal(m_data, "ModUplinkIndex");
            m_macMeas.TrackAmp = DDUtil.ExtractBoolVal(m_data, "ModTrackAmp");
            m_macMeas.TrackPhase = DDUtil.ExtractBoolVal(m_data, "ModTrackPhase");
            m_macMeas.TrackTiming = DDUtil.ExtractBoolVal(m_data, "ModTrackTiming");
            // Only the first two entries of each flatness limit array are used, so each dictionary
            // array needs at least two.
            m_macMeas.ModSpecFlatnessLimitUpper = new double[] { 
                m_data.SafeGet<IRelativeAmplitudeParameterArray>("ModFlatnessUpperArray")[0].Value ,
                m_data.SafeGet<IRelativeAmplitudeParameterArray>("ModFlatnessUpperArray")[1].Value
            };

            m_macMeas.ModSpecFlatnessLimitLower = new double[] { 
                m_data.SafeGet<IRelativeAmplitudeParameterArray>("ModFlatnessLowerArray")[0].Value ,
                m_data.SafeGet<IRelativeAmplitudeParameterArray>("ModFlatnessLowerArray")[1].Value
            };

            m_macMeas.ModDiffFlatnessLimitUpper = DDUtil.ExtractDoubleVal(m_data, "ModDiffFlatnessUpper");
            m_macMeas.ModDiffFlatnessLimitLower = DDUtil.ExtractDoubleVal(m_data, "ModDiffFlatnessLower");

            // EVM limits follow BurstCount, unlike the fixed 36-entry loop in GeneralParameters.
            // The measurement's EVM arrays must hold at least BurstCount entries.
            int burstCount = DDUtil.ExtractIntVal(m_data, "BurstCount");
            var evmUpperlimitCollection = m_data.SafeGet<IAmplitudeParameterArray>("EvmUpperLimitArray");
            var evmLowerlimitCollection = m_data.SafeGet<IAmplitudeParameterArray>("EvmLowerLimitArray");
            for (int i = 0; i < burstCount; i++)
            {
                m_macMeas.EVMUpperLimitArray[i] = evmUpperlimitCollection[i].Value;
                m_macMeas.EVMLowerLimitArray[i] = evmLowerlimitCollection[i].Value;
            }

        }
        /// <summary>
        /// Returns the guard interval as a fraction of the symbol time: 1/4, 1/8, 1/16 or 1/32. Any
        /// value not listed falls back to 0.25. It is static, so it can be called without a
        /// SetupMac instance.
        /// </summary>
        public static double GetGuardInt(SenseStateFactory.GuardIntervalType guardInt)
        {
          double guardIntVal = 0.25;
          switch (guardInt)
          {
              case SenseStateFactory.GuardIntervalType.R1BY16:
                  {
                      guardIntVal = 0.0625;
                      break;
                  }
              case SenseStateFactory.GuardIntervalType.R1BY32:
                  {
                      guardIntVal = 0.03125;
                      break;
                  }
              case SenseStateFactory.GuardIntervalType.R1BY4:
                  {
                      guardIntVal = 0.25;
                      break;
                  }
              case SenseStateFactory.GuardIntervalType.R1BY8:
                  {
                      guardIntVal = 0.125;
                      break;
                  }
          }
          return guardIntVal;
        }



    }
}
