/*
 * Coordinates one transmit spurious-emission measurement across two acquisition engines. A
 * zero-span engine first measures average carrier power, and a spurious-emission engine then
 * sweeps up to four frequency ranges. Initialize builds the engines and a ranging helper.
 * PrepareResources attaches the completion handlers, Setup runs any ranging and configures both
 * engines, and Execute picks the engine from the measurement's set-point counter. Each completion
 * handler signals the measurement with MacExecuteDone. The zero-span result supplies the carrier
 * power that turns a relative limit into an absolute one, and the spur handler fills the per-range
 * worst-spur arrays and trace segments exposed through the properties.
 */
using System;
using System.Collections;
using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;

using BriroDor.MAC;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using RelAmp = Keysight.SA.Data.IRelativeAmplitudeParameter;
using Keysight.Dca.Hooks;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.TxSpur
{
    using SpuriousEmission = BriroDor.MAC.SpuriousEmission;
    /// <summary>
    /// Implements IArrayManager so the result segments are allocated through its own observer,
    /// which is chained under the measurement's observer.
    /// </summary>
    public class TxSpurMacControl : IArrayManager
    {
        /// <summary>
        /// Sets default setup values: one zero-span reference-power setup and four spur ranges.
        /// Ranges 0 and 1 start with 0.0 start and stop frequencies, and all four are enabled. The
        /// engines themselves are created later, in Initialize.
        /// </summary>
        public TxSpurMacControl(TxSpurMeasurement meas, MeasFormat format)
        {
            m_TxSpurMeasurement = meas;
            // Keeps the measurement's dictionary; every setup and ranging step below reads and
            // writes instrument parameters through it.
            m_data = m_TxSpurMeasurement.DataDictionary;
            m_measFormat = format;

            // Wraps the completion callbacks once so the same delegate instances can be added in
            // PrepareResources and removed in ReleaseResources.
            m_ZeroSpanCompleted = EventHandlerFactory.Create(ZeroSpanCompleted, true);
            m_SpurCompleted = EventHandlerFactory.Create(SpurCompleted, true);

            m_setupRefPowerRbw = 510000;
            m_setupRefPowerVbw = 50000000;
            m_setupRefPowerSweepTime = 0.004615384615384616;

            // set default values for engine start/stop freqs, rbw, vbw and sweeptimes
            m_setupSpurStartFreqArray = new double[] { 0.0, 0.0, 937000000.0, 941200000.0 };
            m_setupSpurStopFreqArray = new double[] { 0.0, 0.0, 941200000.0, 960000000.0 };
            m_setupSpurRbwArray = new double[] { 30000, 30000, 30000, 30000 };
            m_setupSpurVbwArray = new double[] { 100000, 100000, 100000, 100000 };
            m_setupSpurSweepTimeArray = new double[] { 0.01, 0.01, 0.01, 0.01 };

            m_rangeStateArray = new bool[] { true, true, true, true };

            // One pass/fail flag per range. Setup resets each flag to true, and ProcessResults
            // overwrites it from the spur record.
            m_resLimitTestArray = new bool[NUM_OF_SPUR_RANGE];

            m_arrManObserver = new ArrayManagerObserver();
            // The allocation event drives OnAllocateArraySegments, which reserves the result
            // segments at their maximum sizes.
            m_arrManObserver.AllocateArraySegments += OnAllocateArraySegments;

            // Chains this observer under the measurement's observer, so allocation requests raised
            // there reach this class as well.
            m_arrManObserver.AddParentArrayManagerObserver(meas.ArrayManagerObserver);
        }

        /// <summary>
        /// Reserves capacity through the observer: four entries for each worst-spur array, and 1001
        /// points for each of the four range traces. Setup later resizes them up to these lengths.
        /// </summary>
        private void OnAllocateArraySegments(object sender, EventArgs args)
        {
            AllocSegment(m_resWorstSpurFreqArray, NUM_OF_SPUR_RANGE);
            AllocSegment(m_resWorstSpurAmplArray, NUM_OF_SPUR_RANGE);
            AllocSegment(m_resWorstSpurDeltaLimitArray, NUM_OF_SPUR_RANGE);
            AllocSegment(m_resWorstSpurDeltaCarrierArray, NUM_OF_SPUR_RANGE);
            for (int i = 0; i < NUM_OF_SPUR_RANGE; ++i)
            {
                AllocSegment(m_resRegionSpectrumTraceList[i], NUM_OF_SWEEP_POINTS);
            }
        }

        /// <summary>
        /// Must run before the other lifecycle calls, because every other method dereferences the
        /// engines created here. Both engines are looked up by name through the factory and cast,
        /// and each is chained to this class's array-manager observer.
        /// </summary>
        public void Initialize(IMac handler, MacFactory factory, string appName)
        {
            IPhysicsRequestFactories reqFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            //create engine objects
            m_zeroSpanEngine = (ZeroSpan)factory.CreateMeasurement("BriroDor.MAC.ZeroSpan", appName, "MeasScience");
            m_zeroSpanEngine.AddParentArrayManagerObserver(m_arrManObserver);

            m_spurEngine = (SpuriousEmission)factory.CreateMeasurement("BriroDor.MAC.SpuriousEmission", appName, "MeasScience");
            m_spurEngine.AddParentArrayManagerObserver(m_arrManObserver);

            // assign the auto atten mop synchronized measurement
            m_isAutoRangingEnabled = m_data.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
            // The two shared acquisitions are created for the ranging helpers: IQ for power
            // ranging and swept for attenuator planning.
            m_commonIqAcq = (IMacSyncEngine)factory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", reqFactories.HostName);
            m_commonSweptAcq = (IMacSyncEngine)factory.CreateSyncMeasurement("BriroDor.MAC.SASweepAcqHandler", appName, "MeasScience", reqFactories.HostName);
            // Auto ranging is enabled only when both shared acquisitions exist. The helper chosen
            // then depends on whether the hardware supports RF input power ranging, so only one of
            // m_autoPowerRangingMop and m_autoAttenMop is ever created.
            if (m_commonSweptAcq != null && m_commonIqAcq != null)
            {
                m_commonIqAcq.AddParentArrayManagerObserver(m_arrManObserver);
                m_commonSweptAcq.AddParentArrayManagerObserver(m_arrManObserver);

                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    m_autoPowerRangingMop = new AutoPowerRanging(m_commonIqAcq, m_data);
                    m_isAutoRangingEnabled.Value = true;
                    AssertUtil.DebugAssert("Unable to create m_autoPowerRangingMop in TxSpurMeas.", m_autoPowerRangingMop != null);
                }
                else
                {
                    m_autoAttenMop = new AutoAttenuator(m_commonSweptAcq, m_data);
                    AssertUtil.DebugAssert("Unable to create m_autoAttenMop in TxSpurMeas.", m_autoAttenMop != null);
                    m_isAutoRangingEnabled.Value = true;
                }
            }
            else
                m_isAutoRangingEnabled.Value = false;

            // Both engines are pointed at the same physics host that the shared acquisitions use.
            m_zeroSpanEngine.PhysicsServerLocation = reqFactories.HostName;

            m_spurEngine.PhysicsServiceLocation = reqFactories.HostName;

            m_spurEngine.PlatformDatabase = (Hashtable)m_data.SafeGet("PlatformDatabase");

            //initialize
            m_zeroSpanEngine.Initialize(handler);
            m_setupAssistantZeroSpan = new SetupAssistant(m_TxSpurMeasurement, m_zeroSpanEngine);
            // The zero-span engine receives the caller's handler, while the spur engine is
            // initialized with null.
            m_spurEngine.Initialize(null);
            m_setupAssistantSpur = new SetupAssistant(m_TxSpurMeasurement, m_spurEngine);

            // On power-ranging hardware, each setup assistant also gets an RF input power range
            // assignment step, which runs inside SetupZeroSpan and SetupSpur just before the
            // engines' Setup.
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistantZeroSpan.AddOperation(new RFInputPowerRangeAssignOperation());
                m_setupAssistantSpur.AddOperation(new RFInputPowerRangeAssignOperation());
            }
        }

        /// <summary>
        /// Attaches the completion handlers and enables both engines. It also shrinks every result
        /// segment to length 0, so no stale values are visible until Setup refills them.
        /// </summary>
        public void PrepareResources()
        {
            m_zeroSpanEngine.Completed += m_ZeroSpanCompleted;
            m_zeroSpanEngine.Enabled = true;

            m_spurEngine.Completed += m_SpurCompleted;
            m_spurEngine.Enabled = true;

            for (int i = 0; i < NUM_OF_SPUR_RANGE; i++)
                m_resRegionSpectrumTraceList[i].Resize(0);

            m_resWorstSpurFreqArray.Resize(0);

            m_resWorstSpurAmplArray.Resize(0);

            m_resWorstSpurDeltaLimitArray.Resize(0);

            m_resWorstSpurDeltaCarrierArray.Resize(0);
        }

        /// <summary>
        /// Undoes PrepareResources using the same cached delegate instances. Without those
        /// instances, -= would not detach the handlers.
        /// </summary>
        public void ReleaseResources()
        {
            m_zeroSpanEngine.Completed -= m_ZeroSpanCompleted;
            m_zeroSpanEngine.Enabled = false;

            m_spurEngine.Completed -= m_SpurCompleted;
            m_spurEngine.Enabled = false;
        }

        /// <summary>
        /// Runs ranging first, then configures both engines, so they read the dictionary as it
        /// stands after ranging. It then resets every result to the -999.0 sentinel, each limit
        /// flag to pass, and each trace to 1001 sentinel points.
        /// </summary>
        public void Setup()
        {
            //Set Preamp and ATT
            InputOutputUtility.SetOutputValues(m_data, m_zeroSpanEngine);
            InputOutputUtility.SetOutputValues(m_data, m_spurEngine);

            // Execute ATT planning function
            var attMode = m_data.SafeGetValue<ManualAutoOff>("FrontEnd Gain Mode");
            // Only one of the two ranging operations runs, and only in Auto mode: input power
            // ranging on hardware that supports it, attenuator planning otherwise.
            if (attMode == ManualAutoOff.Auto)
            {
                if (IoUtils.RFInputPowerRangingAvailable)
                    AutoPowerRanging();
                else
                    AutoAtten();
            }

            // The zero-span setup comes first. Its PhysicsSourceLocation read is documented as
            // depending on ranging having already run.
            SetupZeroSpan();
            SetupSpur();

            m_resWorstSpurFreqArray.Resize(NUM_OF_SPUR_RANGE);
            m_resWorstSpurAmplArray.Resize(NUM_OF_SPUR_RANGE);
            m_resWorstSpurDeltaLimitArray.Resize(NUM_OF_SPUR_RANGE);
            m_resWorstSpurDeltaCarrierArray.Resize(NUM_OF_SPUR_RANGE);

            for (int i = 0; i < NUM_OF_SPUR_RANGE; i++)
            {
                m_resLimitTestArray[i] = true;
                m_resWorstSpurFreqArray[i] = -999.0;
                m_resWorstSpurAmplArray[i] = -999.0;
                m_resWorstSpurDeltaLimitArray[i] = -999.0;
                m_resWorstSpurDeltaCarrierArray[i] = -999.0;
                m_resRegionSpectrumTraceList[i].Resize(NUM_OF_SWEEP_POINTS);
                for (int j = 0; j < NUM_OF_SWEEP_POINTS; j++)
                    m_resRegionSpectrumTraceList[i][j] = -999.0;
            }
        }

        /// <summary>
        /// Called once per set point. The counter mapping is: 1 runs the zero-span engine, 2 to 5
        /// run the spur engine, and any other value runs nothing. Both engines get AverageCounter +
        /// 1 as the average count, so a counter of 0 gives a count of 1.
        /// </summary>
        public void Execute()
        {
            int averageCount = m_TxSpurMeasurement.AverageCounter.Value + 1;
            m_zeroSpanEngine.AverageCount = averageCount;
            m_spurEngine.AverageCount = averageCount;

            if (m_TxSpurMeasurement.SetPointCounter.Value == 1)
            {
                m_zeroSpanEngine.Execute();
                if (m_zeroSpanEngine.StatusBits != null)
                    m_TxSpurMeasurement.StatusBitManager.SetStatusBits(m_zeroSpanEngine.StatusBits);
            }
            else if (m_TxSpurMeasurement.SetPointCounter.Value > 1 && m_TxSpurMeasurement.SetPointCounter.Value < 6)
            {
                // In FULL mode the set point selects the position in the spur engine's range list:
                // counter 2 gives index 0 and counter 5 gives index 3. This position is not a
                // range number when some ranges are disabled. In any other mode, every spur set
                // point re-runs the single position m_examRegion.
                if (m_measType == MeasType.FULL)
                    m_spurEngine.IndexToExecute = m_TxSpurMeasurement.SetPointCounter.Value - 2;
                else
                    m_spurEngine.IndexToExecute = m_examRegion;

                m_spurEngine.Execute();
                if (m_spurEngine.StatusBits != null)
                    m_TxSpurMeasurement.StatusBitManager.SetStatusBits(m_spurEngine.StatusBits);
            }
        }

        /// <summary>
        /// Converts the limit once the carrier power is known. In absolute mode the limit is used
        /// as is. In relative mode the engine receives the carrier power as LimitOffset, and
        /// AbsLimitValue becomes limit plus power; for example, -36.0 with AvgPower 10.0 gives
        /// -26.0. This runs at set point 1, before any spur set point.
        /// </summary>
        private void ZeroSpanCompleted(object source, EventArgs args)
        {
            if (m_limitValueType == LimitValueType.ABSolute)
            {
                m_spurEngine.LimitOffset = 0.0;
                m_absLimitValue = m_limitValue;
            }
            else
            {
                m_spurEngine.LimitOffset = m_zeroSpanEngine.AvgPower;
                m_absLimitValue = m_limitValue + m_zeroSpanEngine.AvgPower;
            }

            m_TxSpurMeasurement.MacExecuteDone();
        }

        /// <summary>
        /// Stores the result of the range that just finished, then signals the measurement that
        /// this set point is done.
        /// </summary>
        private void SpurCompleted(object source, EventArgs args)
        {
            ProcessResults();
            m_TxSpurMeasurement.MacExecuteDone();
        }

        public void Abort()
        {
            m_zeroSpanEngine.Abort();
            m_spurEngine.Abort();
        }

        public void Dispose()
        {
            m_zeroSpanEngine.Dispose();
            m_spurEngine.Dispose();

            if (m_commonIqAcq != null)
                m_commonIqAcq.Dispose();
            if (m_commonSweptAcq != null)
                m_commonSweptAcq.Dispose();
        }

        /// <summary>
        /// Only asks the attenuator helper to run when AttenParamFactory says the platform and
        /// flags require it. Otherwise the attenuation settings stay as they are.
        /// </summary>
        private void AutoAtten()
        {
            var isAttPresent = m_data.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            var eAttEnforce = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            var eAttEnable = m_data.SafeGet<IBooleanParameter>("Electrical Atten State");
            var iPre = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            var attPresel = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");

            bool attReq = AttenParamFactory.AutoAttenRequired(m_data["PlatformDatabase"] as Hashtable, isAttPresent.Value, eAttEnable.Value, eAttEnforce.Value, (PreAdjustAttenMethod)attPresel.Value, iPre.Value,m_isAutoRangingEnabled.Value);
            if (attReq)
            {
                AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(isAttPresent.Value, eAttEnable.Value, eAttEnforce.Value, (PreAdjustAttenMethod)attPresel.Value)
                    ;
                // The enforcement flag is cleared only after a calculation has run, so it forces
                // at most one planning pass each time it is set.
                DoAutoAttenation(attCombType);
                
                // always reset the enforcement checkbox after you do the calc
                eAttEnforce.Value = false;
            }
        }

        /// <summary>
        /// Copies the inputs under the dictionary lock, runs Operate outside the lock, and then
        /// takes the lock again to write results back.
        /// </summary>
        private void DoAutoAttenation(AttenCombinationType attCombType)
        {
            lock (DataObject.SyncRoot)
            {
                m_autoAttenMop.CentFreq = m_TxSpurMeasurement.CenterFreq;
                m_autoAttenMop.MAttenInitValue = DDUtil.ExtractDoubleVal(m_data, "Mechanical Atten");

                m_autoAttenMop.IfGainHigh = m_data.SafeGet<IBooleanParameter>("IFGain").Value;
                m_autoAttenMop.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(m_data, true);
            }

            m_autoAttenMop.AcqDataType = AcquisitionDataType.SweptBuckets;
            m_autoAttenMop.PowerSearchMode = PowerSearchModeType.modePeakAVG;
            m_autoAttenMop.RangeType = AttenRangeType.ADCClip;

            m_autoAttenMop.SweepTime = 0.004615384615384616;
            m_autoAttenMop.Rbw = 8e6;
            m_autoAttenMop.Span = 0.0;
            m_autoAttenMop.DetectorMode = PhysicsEnums.DetectorMode.Peak;
            m_autoAttenMop.InfoBw = 106000.0;

            m_autoAttenMop.AttenCombination = attCombType;
            m_autoAttenMop.IsDitherOn = false;
            m_autoAttenMop.IsPartialCalc = false;

            m_autoAttenMop.PeakToMeanMode = PeakToMeanType.UserEntry;

            // CDMA1X uses a peak-to-mean entry of 0.1 and every other format uses 3.5. Both values
            // are user-entry mode.
            if (m_measFormat == MeasFormat.CDMA1X)
                m_autoAttenMop.PeakToMeanRatio = 0.1;
            else
                m_autoAttenMop.PeakToMeanRatio = 3.5;

            AutoAttenuator.AttenAndMaxPowerValueResult results = m_autoAttenMop.Operate();

            lock (DataObject.SyncRoot)
            {
                //store off auto-calc e-atten/m-atten values when the preselector adjust or enforce flag is set
                var presel = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
                var eAttEnforce = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

                // The computed electrical and mechanical attenuation values are stored only when
                // pre-adjust is not OFF or enforcement is set. Otherwise Operate's result is
                // discarded.
                if (!((PreAdjustAttenMethod)presel.Value).Equals(PreAdjustAttenMethod.OFF) || eAttEnforce.Value)
                {
                    var iAutoCalcEAtten = m_data.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
                    var mAutoCalcMattenValue = m_data.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");

                    iAutoCalcEAtten.Value = results.EAttenValue;
                    mAutoCalcMattenValue.Value = results.MAttenValue;
                }
            }
        }

        /// <summary>
        /// The power-ranging counterpart of AutoAtten: it runs only when AttenParamFactory requires
        /// it, and clears the enforcement flag after a run.
        /// </summary>
        private void AutoPowerRanging()
        {
            var eAttEnforce = m_data.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            var presel = m_data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            bool pwrRangingReq = AttenParamFactory.AutoPowerRangingRequired(m_data["PlatformDatabase"] as Hashtable, eAttEnforce.Value, (PreAdjustAttenMethod)presel.Value, m_isAutoRangingEnabled.Value);
            if (pwrRangingReq)
            {
                DoPowerRanging();

                eAttEnforce.Value = false;
            }
        }

        private void DoPowerRanging()
        {
            lock (DataObject.SyncRoot)
            {
                // Any format other than CDMA1X is set up as MeasMode.WCDMA3GPP. The peak power
                // seed comes from the dictionary's RangeInDbm value.
                m_autoPowerRangingMop.GeneralSetup(m_measFormat == MeasFormat.CDMA1X ? MeasMode.CDMA1X : MeasMode.WCDMA3GPP, m_TxSpurMeasurement.CenterFreq, false, 500000.0);
                m_autoPowerRangingMop.PeakPower = m_data.SafeGetValue<double>("RangeInDbm");
            }
            AutoPowerRanging.AutoRangeResults results = m_autoPowerRangingMop.Operate();

            var iAutoCalcRFInputPowerRange = m_data.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
            // Unlike the attenuator path, the ranging result is always written back.
            iAutoCalcRFInputPowerRange.Value = results.PeakPower;
        }

        /// <summary>
        /// Copies source, path, attenuation, gain and bandwidth settings into the zero-span engine
        /// under the dictionary lock. It then sets averaging, runs the setup assistant, and only
        /// afterwards calls the engine's Setup, so any operations the assistant adds apply before
        /// the engine commits its configuration.
        /// </summary>
        private void SetupZeroSpan()
        {
            // to prevent cascade all dataitems' setup() in this method call individually
            DataDictionary dictionary = (DataDictionary)m_data;
            lock (DataObject.SyncRoot)
            {
                // source location is set after power ranging
                m_zeroSpanEngine.PhysicsSourceLocation = ((IStringParameter)dictionary.SafeGet(NameStringDiagAcq.PhysicsSourceLocation)).Value;

                m_zeroSpanEngine.PhysicsLocationType = (PhysicsEnums.LocationType)((IEnumParameter)dictionary.SafeGet(NameStringDiagAcq.PhysicsSourceLocationType)).Value;
                m_zeroSpanEngine.PhysicsSimulationType = (PhysicsEnums.SimulationType)((IEnumParameter)dictionary.SafeGet(NameStringDiagAcq.PhysicsSourceSimulationType)).Value;

                m_zeroSpanEngine.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(dictionary);
                m_zeroSpanEngine.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(dictionary);
                m_zeroSpanEngine.DetectorMode = PhysicsEnums.DetectorMode.Normal;
                m_zeroSpanEngine.ResolutionBandwidth = m_setupRefPowerRbw;
                m_zeroSpanEngine.VideoBandwidth = m_setupRefPowerVbw;
                m_zeroSpanEngine.ResolutionBandwidthType = PhysicsEnums.RBWType.Gaussian;
                m_zeroSpanEngine.CenterFrequency = m_TxSpurMeasurement.CenterFreq;
                m_zeroSpanEngine.SweepTime = m_setupRefPowerSweepTime;
                // The zero-span sweep uses the same 1001-point count as the spur traces.
                m_zeroSpanEngine.DataAmount = NUM_OF_SWEEP_POINTS;
                m_zeroSpanEngine.MechAttenuation = ((RelAmp)dictionary.SafeGet("Mechanical Atten")).Value;
                m_zeroSpanEngine.ElecAttenuation = ((RelAmp)dictionary.SafeGet("Electrical Atten")).Value;
                m_zeroSpanEngine.ElecAttenBypass = ((IBooleanParameter)dictionary.SafeGet("Electrical Atten Bypass")).Value;
                m_zeroSpanEngine.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(dictionary, true);

                m_zeroSpanEngine.TriggerSource = Types.TriggerSource.FreeRun;
                // The power calculation threshold is -6.0 for CDMA1X and -30.0 for every other
                // format.
                if (m_measFormat == MeasFormat.CDMA1X)
                    m_zeroSpanEngine.PowerCalcThresh = -6.0;
                else
                    m_zeroSpanEngine.PowerCalcThresh = -30.0;
            }
            // The averaging settings are assigned after the lock is released, unlike the same
            // three settings in SetupSpur.
            m_zeroSpanEngine.AverageState = ((IBooleanParameter)dictionary.SafeGet("Average State")).Value;
            m_zeroSpanEngine.AverageNumber = ((IIntParameter)dictionary.SafeGet("Average Number")).Value;
            m_zeroSpanEngine.AverageMode = ((IExpRepeatParameter)dictionary.SafeGet("Average Mode")).Value;
            m_zeroSpanEngine.PowerCalcEnable = true;

            m_setupAssistantZeroSpan.Run();

            m_zeroSpanEngine.Setup();
        }

        /// <summary>
        /// Builds the spur engine's range list from the per-range arrays, under the dictionary
        /// lock. It then runs the setup assistant and finally the engine's Setup, in the same order
        /// as SetupZeroSpan.
        /// </summary>
        private void SetupSpur()
        {
            // to prevent cascade all dataitems' setup() in this method call individually
            DataDictionary dictionary = (DataDictionary)m_data;
            lock (DataObject.SyncRoot)
            {
                m_spurEngine.PhysicsLocationType = (PhysicsEnums.LocationType)((IEnumParameter)dictionary.SafeGet(NameStringDiagAcq.PhysicsSourceLocationType)).Value;
                m_spurEngine.PhysicsSourceLocation = ((IStringParameter)dictionary.SafeGet(NameStringDiagAcq.PhysicsSourceLocation)).Value;
                m_spurEngine.PhysicsSimulationType = (PhysicsEnums.SimulationType)((IEnumParameter)dictionary.SafeGet(NameStringDiagAcq.PhysicsSourceSimulationType)).Value;

                // The preamp is Off unless Internal Preamp is set. When it is set, the preamp is
                // Wideband for the Wideband band and Low for any other band.
                if (((IBooleanParameter)dictionary.SafeGet("Internal Preamp")).Value)
                {
                    if ((PreampBand)((IEnumParameter)dictionary.SafeGet("Internal Preamp Band")).Value == PreampBand.Wideband)
                        m_spurEngine.InternalPreAmp = PhysicsEnums.PreAmpMode.Wideband;
                    else
                        m_spurEngine.InternalPreAmp = PhysicsEnums.PreAmpMode.Low;
                }
                else
                    m_spurEngine.InternalPreAmp = PhysicsEnums.PreAmpMode.Off;

                m_spurEngine.AmplitudeAdjustment = InputOutputUtility.GetExtGainValue(dictionary, true);

                m_spurEngine.TriggerSource = Types.TriggerSource.FreeRun;
                m_spurEngine.UsePreselector = MicrowavePathStateUtility.SetupUsePreselector(dictionary);
                m_spurEngine.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(dictionary);

                m_spurEngine.AverageState = ((IBooleanParameter)dictionary.SafeGet("Average State")).Value;
                m_spurEngine.AverageNumber = ((IIntParameter)dictionary.SafeGet("Average Number")).Value;
                m_spurEngine.AverageMode = ((IExpRepeatParameter)dictionary.SafeGet("Average Mode")).Value;

                var averageType = (AverageType)((IEnumParameter)dictionary.SafeGet("SetupAverageType")).Value;
                // Only three average types are mapped; any other value leaves TraceAvgType as it
                // was.
                switch (averageType)
                {
                    case AverageType.MAXimum:
                        m_spurEngine.TraceAvgType = SpuriousEmission.TraceAverageType.Maximum;
                        break;
                    case AverageType.RMS:
                        m_spurEngine.TraceAvgType = SpuriousEmission.TraceAverageType.RMS;
                        break;
                    case AverageType.LOG:
                        m_spurEngine.TraceAvgType = SpuriousEmission.TraceAverageType.Log;
                        break;
                }

                m_spurEngine.LimitTest = false;

                ArrayList rangeParametersArray = new ArrayList();

                IStringParameter baseDirectory = (IStringParameter)dictionary.SafeGet(NameStringDiagAcq.BaseDirectory);
                IBooleanParameter userDataSourceFileSelect = (IBooleanParameter)dictionary.SafeGet("DiagSpurUserDataFileSelect");
                IListParameter userDataSourceFileList = (IListParameter)dictionary.SafeGet("DiagSpurUserDataFileList");

                var detector = dictionary.SafeGet<IEnumParameter>("Detector");

                // Only enabled ranges are added, so the list can hold fewer than four entries.
                // Positions in it then differ from range numbers; for example, with only ranges 0
                // and 2 enabled, range 2 sits at position 1. RangeNumber keeps the original number
                // for ProcessResults and GetCurrentRegion.
                for (int rangeNum = 0; rangeNum < NUM_OF_SPUR_RANGE; rangeNum++)
                {
                    if (m_rangeStateArray[rangeNum])
                    {
                        MAC.SpuriousEmission.RangeParameters rangeParamers = new MAC.SpuriousEmission.RangeParameters();

                        rangeParamers.RangeNumber = rangeNum;
                        // One spur per range is requested, which ProcessResults relies on when it
                        // takes only a record count of 1 as a found spur.
                        rangeParamers.MaxSpuriousNumber = 1;

                        rangeParamers.StartFrequency = m_setupSpurStartFreqArray[rangeNum];
                        rangeParamers.StopFrequency = m_setupSpurStopFreqArray[rangeNum];
                        rangeParamers.ResolutionBandwith = m_setupSpurRbwArray[rangeNum];
                        rangeParamers.VideoBandwidth = m_setupSpurVbwArray[rangeNum];
                        // Both ends of the range use m_limitValue, so the limit is flat across
                        // each range. In relative mode, ZeroSpanCompleted supplies the engine's
                        // LimitOffset separately.
                        rangeParamers.AbsStartLimit = m_limitValue;
                        rangeParamers.AbsStopLimit = m_limitValue;
                        rangeParamers.PeakExcursion = 0.0;
                        rangeParamers.PeakThreshold = -200.0;
                        rangeParamers.MechAtten = ((RelAmp)dictionary.SafeGet("Mechanical Atten")).Value;
                        rangeParamers.ElecAtten = ((RelAmp)(dictionary.SafeGet("Electrical Atten"))).Value;
                        rangeParamers.ElecAttBypass = ((IBooleanParameter)dictionary.SafeGet("Electrical Atten Bypass")).Value;
                        rangeParamers.FilterType = PhysicsEnums.RBWType.Gaussian;
                        // The first detector follows the Detector setting: MaxPeak stays MaxPeak,
                        // and any other value maps to Peak. The second detector is always AVG.
                        rangeParamers.Detector1 = (Detector)detector.Value == Detector.MaxPeak
                            ? Instrument.Shared.DetectorSelection.MaxPeak
                            : Instrument.Shared.DetectorSelection.Peak;
                        rangeParamers.Detector2 = Instrument.Shared.DetectorSelection.AVG;
                        rangeParamers.AutoSweepTimeRule = PhysicsEnums.SweepTimeAutoRule.FFT;
                        rangeParamers.LOMode = PhysicsEnums.LOMode.Bypass;
                        rangeParamers.SweepModeAutoRule = Data.SweepModeAutoRule.FreqRBW;
                        rangeParamers.SweepTime = (double)(m_setupSpurSweepTimeArray[rangeNum]);
                        rangeParamers.Points = NUM_OF_SWEEP_POINTS;
                        rangeParamers.IfGainAuto = ((IBooleanParameter)dictionary.SafeGet("IFGainAuto")).Value;
                        rangeParamers.IfGainHigh = ((IBooleanParameter)dictionary.SafeGet("IFGain")).Value;

                        // When user data files are selected, the file list is indexed by range
                        // number, not by list position, and the name is joined to the base
                        // directory with a backslash.
                        if (userDataSourceFileSelect.Value == true)
                        {
                            rangeParamers.UserDataSourceFile = true;
                            rangeParamers.UserDataSourceFileName = baseDirectory.Value + @"\" + (string)(object)userDataSourceFileList.Value[rangeNum];
                        }
                        else
                        {
                            rangeParamers.UserDataSourceFile = false;
                            rangeParamers.UserDataSourceFileName = "";
                        }

                        rangeParametersArray.Add(rangeParamers);
                    }
                }

                m_spurEngine.RangeParametersArray = rangeParametersArray;

                // NoiseCorrections is assigned only when the measurement has a noise floor
                // extension parameter; otherwise the engine keeps its previous value.
                if (m_TxSpurMeasurement.NoiseFloorExtension != null)
                    m_spurEngine.NoiseCorrections = m_TxSpurMeasurement.NoiseFloorExtension.Value.Equals(OnOffValue.On) ? true : false;

                m_spurEngine.CenterFrequency = m_TxSpurMeasurement.CenterFreq;
            }

            m_setupAssistantSpur.Run();

            m_spurEngine.Setup();

        }

        /// <summary>
        /// Maps the engine's executed list position back to a range number through
        /// RangeParameters.RangeNumber, then looks up that range's results by number. When the
        /// table has no entry for the range, nothing is written and the sentinels from Setup
        /// remain.
        /// </summary>
        private void ProcessResults()
        {
            if ((m_spurEngine.IndexToExecute >= NUM_OF_SPUR_RANGE) ||
               (m_spurEngine.IndexToExecute < 0))
                return;

            MAC.SpuriousEmission.RangeParameters performingRangePara = (MAC.SpuriousEmission.RangeParameters)m_spurEngine.RangeParametersArray[m_spurEngine.IndexToExecute];
            int performingRangeIndex = performingRangePara.RangeNumber;
            MAC.SpuriousEmission.RangeResults result = (MAC.SpuriousEmission.RangeResults)m_spurEngine.RangeResultsTable[performingRangeIndex];

            if (result != null)
            {
                // copy trace data and make the Results variables' _TraceLength as NUM_OF_SWEEP_POINTS
                result.ResultTrace.CopyTo(m_resRegionSpectrumTraceList[performingRangeIndex]);

                ArrayList resultSpursArray = result.ResultsRecords;

                // Exactly one record means the worst spur was found. Any other count, or a
                // disabled range, restores the -999.0 sentinels and a passing limit flag.
                if (m_rangeStateArray[performingRangeIndex] == true &&
                    resultSpursArray.Count == 1)
                {
                    SpuriousEmissionEngine.ResultRecord spurRecord = (SpuriousEmissionEngine.ResultRecord)resultSpursArray[0];

                    m_resWorstSpurAmplArray[performingRangeIndex] = spurRecord.Amplitude;
                    // Frequency is reported as an offset from the carrier; for example, a spur at
                    // 940.0e6 with center 935.0e6 gives 5.0e6. The deltas subtract the record's
                    // limit and the zero-span average power; for example, amplitude -50.0 with
                    // AvgPower 10.0 gives a delta to carrier of -60.0.
                    m_resWorstSpurFreqArray[performingRangeIndex] = spurRecord.Frequency - m_TxSpurMeasurement.CenterFreq;
                    m_resLimitTestArray[performingRangeIndex] = spurRecord.TestResult;
                    m_resWorstSpurDeltaLimitArray[performingRangeIndex] = spurRecord.Amplitude - spurRecord.LimitValue;
                    m_resWorstSpurDeltaCarrierArray[performingRangeIndex] = spurRecord.Amplitude - m_zeroSpanEngine.AvgPower;
                }
                else
                {
                    m_resWorstSpurAmplArray[performingRangeIndex] = -999.0;
                    m_resWorstSpurFreqArray[performingRangeIndex] = -999.0;
                    m_resLimitTestArray[performingRangeIndex] = true;
                    m_resWorstSpurDeltaLimitArray[performingRangeIndex] = -999.0;
                    m_resWorstSpurDeltaCarrierArray[performingRangeIndex] = -999.0;
                }
            }
        }

        /// <summary>
        /// Counts the enabled entries in the range state array, which equals the length of the list
        /// SetupSpur builds when the array holds four entries.
        /// </summary>
        public int NumOfActiveRegions()
        {
            int numOfSpurRegions = 0;
            for (int i = 0; i < m_rangeStateArray.Length; i++)
            {
                if (m_rangeStateArray[i] == true)
                    numOfSpurRegions++;
            }

            return numOfSpurRegions;
        }

        /// <summary>
        /// Returns the range number of the list position the spur engine last executed, or -999
        /// when that position is outside the list. For example, with ranges 0 and 2 enabled,
        /// position 1 returns 2.
        /// </summary>
        public int GetCurrentRegion()
        {

            if ((m_spurEngine.IndexToExecute >= 0) && (m_spurEngine.IndexToExecute < m_spurEngine.RangeParametersArray.Count))
            {
                MAC.SpuriousEmission.RangeParameters performingRangePara = (MAC.SpuriousEmission.RangeParameters)m_spurEngine.RangeParametersArray[m_spurEngine.IndexToExecute];
                int performingRangeIndex = performingRangePara.RangeNumber;

                return performingRangeIndex;
            }

            return -999;
        }

        /// <summary>
        /// The inverse of GetCurrentRegion: it scans the range list for a matching RangeNumber.
        /// With ranges 0 and 2 enabled, region 2 gives 1, and it falls back to 0 when no entry
        /// matches.
        /// </summary>
        public int GetRangeArrayIndex(int region)
        {
            // returns the index of the RangesParameter ArrayList for a region/performing range
            ArrayList rangeParametersArray = m_spurEngine.RangeParametersArray;
            for (int i = 0; i < rangeParametersArray.Count; i++)
            {
                MAC.SpuriousEmission.RangeParameters performingRangePara = (MAC.SpuriousEmission.RangeParameters)rangeParametersArray[i];
                if (performingRangePara.RangeNumber == region)
                    return i;
            }

            return 0;
        }

        #region GetterSetter

        /// <summary>
        /// The three reference-power values are read in SetupZeroSpan, so a change takes effect at
        /// the next Setup.
        /// </summary>
        public double RefPowerRbw
        {
            get { return m_setupRefPowerRbw; }
            set { m_setupRefPowerRbw = value; }
        }

        public double RefPowerVbw
        {
            get { return m_setupRefPowerVbw; }
            set { m_setupRefPowerVbw = value; }
        }

        public double RefPowerSweepTime
        {
            get { return m_setupRefPowerSweepTime; }
            set { m_setupRefPowerSweepTime = value; }
        }

        /// <summary>
        /// The setters replace the arrays themselves. SetupSpur indexes each one from 0 to 3, so a
        /// replacement needs at least four entries.
        /// </summary>
        public double[] SpurStartFreq
        {
            get { return m_setupSpurStartFreqArray; }
            set { m_setupSpurStartFreqArray = value; }
        }

        public double[] SpurStopFreq
        {
            get { return m_setupSpurStopFreqArray; }
            set { m_setupSpurStopFreqArray = value; }
        }

        public double[] SpurRbw
        {
            get { return m_setupSpurRbwArray; }
            set { m_setupSpurRbwArray = value; }
        }

        public double[] SpurVbw
        {
            get { return m_setupSpurVbwArray; }
            set { m_setupSpurVbwArray = value; }
        }

        public double[] SpurSweepTime
        {
            get { return m_setupSpurSweepTimeArray; }
            set { m_setupSpurSweepTimeArray = value; }
        }

        /// <summary>
        /// Reads the zero-span engine's result directly, so it reflects the last zero-span run.
        /// </summary>
        public double AvgPower
        {
            get { return m_zeroSpanEngine.AvgPower; }
        }

        /// <summary>
        /// Updated only by ZeroSpanCompleted; before that it holds the initial -36.0.
        /// </summary>
        public double AbsLimitValue
        {
            get { return m_absLimitValue; }
        }

        /// <summary>
        /// Each result segment holds one entry per range number, including disabled ranges, which
        /// keep -999.0.
        /// </summary>
        public ArraySegmentEx<double> WorstSpurOffsFreq
        {
            get { return m_resWorstSpurFreqArray; }
        }

        public ArraySegmentEx<double> WorstSpurAmpl
        {
            get { return m_resWorstSpurAmplArray; }
        }

        public ArraySegmentEx<double> WorstSpurDeltaLimit
        {
            get { return m_resWorstSpurDeltaLimitArray; }
        }

        public ArraySegmentEx<double> WorstSpurDeltaCarrier
        {
            get { return m_resWorstSpurDeltaCarrierArray; }
        }

        public ArraySegmentEx<double>[] RegionSpectrumTrace
        {
            get { return m_resRegionSpectrumTraceList; }
        }

        public RegionIndex WorstRegion
        {
            get { return m_worstRegion; }
        }

        /// <summary>
        /// Selects which ranges SetupSpur sends to the engine and which ones ProcessResults accepts
        /// results for. NumOfActiveRegions counts its true entries.
        /// </summary>
        public bool[] OffsetStateArray
        {
            get { return m_rangeStateArray; }
            set { m_rangeStateArray = value; }
        }

        public MeasFormat SignalFormat
        {
            get { return m_measFormat; }
            set { m_measFormat = value; }
        }

        public MeasType SpurMeasType
        {
            get { return m_measType; }
            set { m_measType = value; }
        }

        /// <summary>
        /// A list position, not a range number, used by Execute outside FULL mode.
        /// </summary>
        public int ExamRegion
        {
            get { return m_examRegion; }
            set { m_examRegion = value; }
        }

        /// <summary>
        /// Read in ZeroSpanCompleted to choose between absolute and carrier-relative limits.
        /// </summary>
        public LimitValueType LimitValType
        {
            get { return m_limitValueType; }
            set { m_limitValueType = value; }
        }

        public double LimitValue
        {
            get { return m_limitValue; }
            set { m_limitValue = value; }
        }

        public ZeroSpan ZeroSpanEngine
        {
            get { return m_zeroSpanEngine; }
        }
        public SpuriousEmission SpurEngine
        {
            get { return m_spurEngine; }
        }
        #endregion

        /// <summary>
        /// Forwards allocation to the observer, which returns the allocated segment.
        /// </summary>
        public ArraySegmentEx<T> AllocSegment<T>(ArraySegmentEx<T> segmentToAllocate, int maxLength)
        {
            return m_arrManObserver.AllocSegment(segmentToAllocate, maxLength);
        }

        public void AddParentArrayManagerObserver(IArrayManagerObserver parentArrManObserver)
        {
            m_arrManObserver.AddParentArrayManagerObserver(parentArrManObserver);
        }

        #region Private Members

        /// <summary>
        /// Fixes the number of spur ranges and the points per trace. These sizes bound every
        /// per-range array and trace allocation in this class.
        /// </summary>
        private const int NUM_OF_SPUR_RANGE = 4;
        private const int NUM_OF_SWEEP_POINTS = 1001;

        private IDataDictionary m_data;

        // SDK Physics engine
        private SpuriousEmission m_spurEngine;

        private ZeroSpan m_zeroSpanEngine;

        protected SetupAssistant m_setupAssistantZeroSpan;
        protected SetupAssistant m_setupAssistantSpur;

        private EventHandler m_ZeroSpanCompleted;
        private EventHandler m_SpurCompleted;

        private TxSpurMeasurement m_TxSpurMeasurement;

        // some general setup params
        private LimitValueType m_limitValueType;

        /// <summary>
        /// Both start at -36.0, so AbsLimitValue has a value before the first zero-span completion.
        /// </summary>
        private double m_limitValue = -36.0;
        private double m_absLimitValue = -36.0;

        private double[] m_setupSpurStartFreqArray;
        private double[] m_setupSpurStopFreqArray;
        private double m_setupRefPowerRbw;
        private double m_setupRefPowerVbw;
        private double m_setupRefPowerSweepTime;
        private double[] m_setupSpurRbwArray;
        private double[] m_setupSpurVbwArray;
        private double[] m_setupSpurSweepTimeArray;

        private bool[] m_rangeStateArray;

        // some top Results for GUI
        private ArraySegmentEx<double> m_resWorstSpurFreqArray = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_resWorstSpurAmplArray = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_resWorstSpurDeltaLimitArray = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_resWorstSpurDeltaCarrierArray = new ArraySegmentEx<double>();
        /// <summary>
        /// Creates all four trace segment objects up front, so OnAllocateArraySegments and Setup
        /// can index them without null checks.
        /// </summary>
        private ArraySegmentEx<double>[] m_resRegionSpectrumTraceList = new ArraySegmentEx<double>[NUM_OF_SPUR_RANGE].Initialize(() => { return new ArraySegmentEx<double>(); });
        private bool[] m_resLimitTestArray;
        private RegionIndex m_worstRegion;

        private MeasFormat m_measFormat;

        /// <summary>
        /// Created in Initialize and disposed in Dispose. Either one may be null if the factory
        /// returned none.
        /// </summary>
        private IMacSyncEngine m_commonSweptAcq;
        private IMacSyncEngine m_commonIqAcq; //for powerRanging

        // measType
        private MeasType m_measType = MeasType.FULL;
        private int m_examRegion;
        private AutoAttenuator m_autoAttenMop;
        private AutoPowerRanging m_autoPowerRangingMop;

        /// <summary>
        /// Dictionary flag that Initialize sets according to whether ranging helpers exist; it is
        /// passed into both ranging-requirement checks.
        /// </summary>
        private IBooleanParameter m_isAutoRangingEnabled;

        private Hashtable m_localStatusBits = new Hashtable();

        /// <summary>
        /// Shared by the engines and acquisitions as their parent observer, and it raises the
        /// allocation event handled in OnAllocateArraySegments.
        /// </summary>
        private ArrayManagerObserver m_arrManObserver;

        #endregion
    }
}
