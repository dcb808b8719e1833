/*
 * Runs a TD-SCDMA spectrum emission mask measurement on top of the shared SEM measurement, and
 * adds a separate TD-SCDMA IQ engine that measures slot power when a gated sweep targets the DwPTS
 * or UpPTS slot. ConstructRelationWithMac creates that engine and its setup assistant, and
 * CreateStateFactories fetches the analysis-slot parameter and builds the engine's completion
 * handler. PrepareResources and ReleaseResources enable the engine and attach or detach that
 * handler. During a run, OnSetup configures the engine, and OnAcquisition either executes it, in
 * which case the completion handler feeds slot power into the main measurement and runs it, or
 * runs the main measurement directly. The remaining overrides register dependency infos, limit and
 * trigger parameters, and TD-SCDMA preset values.
 */
namespace BriroDor.Measurements.Sem {
    using BriroDor.Application;
    using BriroDor.GPSA;
    using BriroDor.InstInterfaces;
    using BriroDor.Instrument.Shared;
    using BriroDor.MAC;
    using BriroDor.MAC.MiscEnums;
    using BriroDor.MAC.PhysicsEnums;
    using static BriroDor.MAC.Sem;
    using BriroDor.Measurements.Misc;
    using BriroDor.StateMachine;
    using BriroDor.Types;
    using BriroDor.Utils;
    using global::Common.DR;
    using Keysight.SA.Data;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Xsa.Measurement.Core;
    using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
    using TriggerSource = BriroDor.Types.TriggerSource;

    public class TdscdmaSemMeasurement : SemMeasurement
    {
        /// <summary>
        /// IQ engine created in ConstructRelationWithMac and set to null by Dispose.
        /// PrepareResources, OnAcquisition, OnAbort and the completion handler all dereference it,
        /// so none of them may run before the engine is created or after it is disposed.
        /// </summary>
        private TdscdmaIq m_iqTdscdmaEngine;
        /// <summary>
        /// Constant false, copied into the engine's RrcFilterIsUsed in SetupIqTdscdmaEngine, so the
        /// engine is always configured without the RRC filter.
        /// </summary>
        private const bool m_keyOfRrc = false;

        /// <summary>
        /// Created in CreateMeasLocalDataObjects. It is read into MacMeas in
        /// ResetMacParametersOnSetup and handed to IsRestartNeededDepInfo together with the device
        /// parameter.
        /// </summary>
        private IEnumParameter m_limitState;
        /// <summary>
        /// Not created here. It is looked up from the data dictionary in CreateStateFactories and
        /// stays null until then. OnSetup, OnAcquisition and the sweep-time dependency infos rely
        /// on it.
        /// </summary>
        private IEnumParameter m_analysisSlot;
        /// <summary>
        /// Starts true with preset save/recall. ResetLimitMaskBasedOnChannelPower does nothing
        /// while it is true, and IsRestartNeededDepInfo maintains it from the device and limit
        /// state.
        /// </summary>
        private IBooleanParameter m_isRestartNeeded;

        /// <summary>
        /// Built once in CreateStateFactories. The same stored instance is added in
        /// PrepareResources and removed in ReleaseResources, so both sides act on one delegate.
        /// </summary>
        private EventHandler       m_onIqTdscdmaCompletedEventHandler;
        /// <summary>
        /// Holds the ordered assign operations registered in ConstructRelationWithMac. It is run at
        /// the start of every SetupIqTdscdmaEngine call.
        /// </summary>
        private SetupAssistant m_tdscdmaIqAcqSetupAssistant;

        public TdscdmaSemMeasurement(IApplication app, IMeasConfig measConfig)
            : base(app, measConfig, MeasMode.TDSCDMA, 6)
        {
        }

        /// <summary>
        /// Lets the base create its parameters first, then adds the TD-SCDMA limit-state enum and
        /// the restart flag.
        /// </summary>
        protected override void CreateMeasLocalDataObjects()
        {
            base.CreateMeasLocalDataObjects();

            // Limit state defaults to Man, wraps around when stepped past either end, and is reset
            // on preset.
            m_limitState          = new EnumParameter<LimitState>(false) { DefaultValue = LimitState.Man, DisabledErrorMessage = "", FormatProvider = null };
            m_limitState.Key      = "LimitState";
            m_limitState.Value    = LimitState.Man;
            ((EnumParameter)m_limitState).WrapAround = true;
            m_limitState.SaveRecallType = SaveRecallType.Preset;

            // Command and query share the same SCPI path, so the value written is the value read
            // back.
            ScpiExtender.SetScpiCommand(m_limitState, "[:SENSe]:SEMask:LIMits");
            ScpiExtender.SetScpiQuery(  m_limitState, "[:SENSe]:SEMask:LIMits");
            // The SCPI mnemonics MAN and STD map to LimitState.Man and LimitState.Std.
            m_limitState.Members.Add(new EnumMemberInfo(LimitState.Man, "Man", "MAN", 1, true, true));
            m_limitState.Members.Add(new EnumMemberInfo(LimitState.Std, "Std", "STD", 0, true, true));

            // This flag has no SCPI binding; only the dependency info registered in
            // AddDependencyInfos changes it after creation.
            m_isRestartNeeded = new BooleanParameter()
            {
                DefaultValue = true,
                Key = "IsMeasRestart",
                Value = true,
                SaveRecallType = SaveRecallType.Preset
            };
        }

        /// <summary>
        /// Base resources first, then the IQ engine is enabled and subscribed. Both the engine and
        /// the handler must already exist, so ConstructRelationWithMac and CreateStateFactories
        /// have to run before this.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();

            m_iqTdscdmaEngine.Enabled = true;
            m_iqTdscdmaEngine.IQCompleted += m_onIqTdscdmaCompletedEventHandler;
        }

        /// <summary>
        /// Mirrors PrepareResources. After this, a completed IQ run no longer reaches
        /// OnIqTdscdmaCompleted, so MacMeas is not executed for that run.
        /// </summary>
        public override void ReleaseResources()
        {
            base.ReleaseResources();

            m_iqTdscdmaEngine.Enabled = false;
            m_iqTdscdmaEngine.IQCompleted -= m_onIqTdscdmaCompletedEventHandler;
        }

        /// <summary>
        /// Amplitude correction follows the current value of the measurement mode parameter rather
        /// than a fixed mode.
        /// </summary>
        protected override void SetAmpCorrEnabledMode()
        {
            m_ampcorEnabledMeasMode = (MeasMode)m_measMode.Value;
        }

        protected override void Initialize()
        {
            base.Initialize();
            // Runs after base.Initialize and overwrites whatever the base stored under the same
            // key; moving it before the base call would let the base value win.
            _dataDictionary["ActiveIFDB"] = new ActiveIFDatabase(_dataDictionary, IFPathSelection.Wide, false);     // This is to ensure the IF DB is wide
        }

        /// <summary>
        /// The engine is disposed only on the managed path (disposing true), but the field is
        /// cleared on both paths; the base is disposed last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Dispose of objects you have contained
            if (disposing)
            {
                if (m_iqTdscdmaEngine != null)
                    m_iqTdscdmaEngine.Dispose();
            }
            m_iqTdscdmaEngine = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the IQ engine by its type name and casts it to TdscdmaIq, so a factory returning
        /// any other type throws here. It then wires the engine into this measurement and builds
        /// the setup assistant that copies shared settings into it.
        /// </summary>
        public override void ConstructRelationWithMac(string appName)
        {
            base.ConstructRelationWithMac(appName);
            MacFactory factory = MacMetaFactory.Create();
            IPhysicsRequestFactories physicsFactory = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            m_iqTdscdmaEngine = (TdscdmaIq)factory.CreateMeasurement("BriroDor.MAC.TdscdmaIq", appName, "MeasScience");
            // The engine reports to the same array manager observer as this measurement.
            m_iqTdscdmaEngine.AddParentArrayManagerObserver(ArrayManagerObserver);
            m_iqTdscdmaEngine.PhysicsServerLocation = physicsFactory.HostName;      // BBIQ-Physics relation
            m_iqTdscdmaEngine.Initialize(null);

            // Operations are registered in this order: amplitude corrections, MP adapter
            // corrections, system parameters, diagnostic acquisition parameters, then the TD-SCDMA
            // IQ sweep.
            m_tdscdmaIqAcqSetupAssistant = new SetupAssistant(this, m_iqTdscdmaEngine);
            m_tdscdmaIqAcqSetupAssistant.AddOperation(new AmpcorAssignOperation(m_tdscdmaIqAcqSetupAssistant, m_iqTdscdmaEngine.AmpcorHandler));
            m_tdscdmaIqAcqSetupAssistant.AddOperation(new MPAdapterAmpcorAssignOperation(m_tdscdmaIqAcqSetupAssistant, m_iqTdscdmaEngine.MPAdapterAmpcorHandler));
            m_tdscdmaIqAcqSetupAssistant.AddOperation(new SystemParameterAssignOperation());
            m_tdscdmaIqAcqSetupAssistant.AddOperation(new DiagAcqParameterAssignOperation(m_DiagDataAcqParamGroup));
            m_tdscdmaIqAcqSetupAssistant.AddOperation(new TdscdmaIqSweepAssignOperation());

            // RF input power ranging is added as the last operation, and only on instruments where
            // it is available.
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_tdscdmaIqAcqSetupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }
        }
        
        /// <summary>
        /// Base setup first, then the engine is configured under the data object's lock. This
        /// happens only when gating is on, the gate is not periodic with frame-trigger sync, and
        /// the analysis slot is DwPTS or UpPTS. OnAcquisition tests the same conditions, so the
        /// engine is executed only in passes where it was set up; change both methods together.
        /// </summary>
        protected override void OnSetup()
        {
            base.OnSetup();

            lock (DataObject.SyncRoot)
            {
                if (m_GateState.Value)
                {
                    if ((TriggerSource)DataDictionary.SafeGet<IEnumParameter>("GateSource").Value == TriggerSource.Periodic &&
                        (PeriodTrigSyncSource)DataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source").Value == PeriodTrigSyncSource.FrameTrigger)
                    {
                        // Periodic gating synced to the frame trigger skips the IQ engine;
                        // OnAcquisition runs the main measurement directly in this case.
                        return;
                    }

                    if ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)m_analysisSlot.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.DwPTS ||
                        (StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)m_analysisSlot.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.UpPTS)
                    {
                        SetupIqTdscdmaEngine();
                    }
                }
            }
        }

        /// <summary>
        /// Picks one of three paths. Gate on, Periodic source with FrameTrigger sync: run MacMeas
        /// without IQ data. Gate on with DwPTS or UpPTS: run only the IQ engine, and MacMeas runs
        /// later from OnIqTdscdmaCompleted. Anything else, such as gate off: run MacMeas without IQ
        /// data.
        /// </summary>
        protected override void OnAcquisition()
        {
            if (m_GateState.Value)
            {
                if ((TriggerSource)DataDictionary.SafeGet<IEnumParameter>("GateSource").Value == TriggerSource.Periodic &&
                    (PeriodTrigSyncSource)DataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source").Value == PeriodTrigSyncSource.FrameTrigger)
                {
                    // Clears the flag that OnIqTdscdmaCompleted sets, so a value left from an
                    // earlier IQ pass does not stay true.
                    MacMeas.IsIqMeasPerformed = false;
                    MacMeas.Execute();
                    return;
                }

                if ((StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)m_analysisSlot.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.DwPTS ||
                    (StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot)m_analysisSlot.Value == StateFactoryTdscdmaModeSetup.EnumAnalysisTimeSlot.UpPTS)
                {
                    // MacMeas is not executed here; it runs only when the engine raises
                    // IQCompleted. If the engine never completes, or the handler is detached, this
                    // pass produces no MacMeas run.
                    m_iqTdscdmaEngine.Execute();
                    return;
                }
            }

            // Default path, reached when gating is off or the slot is neither DwPTS nor UpPTS.
            MacMeas.IsIqMeasPerformed = false;
            MacMeas.Execute();
        }

        /// <summary>
        /// Runs the setup assistant first, then sets engine properties directly. Assignments after
        /// Run override any value the operations wrote to the same properties. Setup is called only
        /// after everything is assigned.
        /// </summary>
        private void SetupIqTdscdmaEngine()
        {
            m_tdscdmaIqAcqSetupAssistant.Run();

            m_iqTdscdmaEngine.AmpcorHandler.ApplyCorrections = true;
            // External gain is applied to the engine as attenuation with the opposite sign.
            m_iqTdscdmaEngine.ExternalAtten = -GetExtGainValue();

            // A single carrier is configured, which is why the completion handler reads only index
            // 0 of the engine's result arrays. The slot is passed as the enum's integer value.
            m_iqTdscdmaEngine.CarrierNum = 1;
            m_iqTdscdmaEngine.AnalysisTimeSlot = (int)m_analysisSlot.Value;

            IFPathStateHelpers.IsArbitrarySampleRateActive(DataDictionary);

            m_iqTdscdmaEngine.ArbitrarySampleRate = false;
            m_iqTdscdmaEngine.IFTypeAuto = IFAutomationType.IFdependent;
            // IF bandwidth is 1300 × 1000 = 1,300,000, used with a Gaussian filter shape and a
            // fixed, non-arbitrary sample rate.
            m_iqTdscdmaEngine.IFBW = 1300 * 1000;
            m_iqTdscdmaEngine.FilterShape = RBWType.Gaussian;

            m_iqTdscdmaEngine.RrcFilterIsUsed = m_keyOfRrc;

            // Shared sweep trigger parameters are copied first; the switch below then overrides
            // the engine's trigger source and level according to the gate source.
            TriggerUtils.SetMacParametersForTdscdmaIqSweep(m_iqTdscdmaEngine, _dataDictionary);
            switch ((TriggerSource)DataDictionary.SafeGet<IEnumParameter>("GateSource").Value)
            {
                case TriggerSource.External1:
                    // External1 gate maps to the engine's ExternalTrigger1, and reads level index
                    // 0, the same as the External1 periodic sync below.
                    m_iqTdscdmaEngine.Variables["TriggerSource"].Value = Types.TriggerSource.ExternalTrigger1;
                    m_iqTdscdmaEngine.TriggerLevel = DataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[0].Value;
                    break;
                case TriggerSource.RFBurst:
                    m_iqTdscdmaEngine.Variables["TriggerSource"].Value = Types.TriggerSource.RFBurst;
                    m_iqTdscdmaEngine.TriggerLevel = DataDictionary.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs").Value;
                    break;
                // Periodic gate maps by sync source: External1 uses trigger 1 with level index 0,
                // External2 uses trigger 2 with level index 1, and RFBurst uses the absolute RF
                // burst level. Any other sync source leaves the source and level as they were
                // before the switch.
                case TriggerSource.Periodic:
                    IEnumParameter periodicTimerSyncSource = (IEnumParameter)DDUtil.NullCheck(_dataDictionary, "Periodic Timer Sync Source");
                    if ((PeriodTrigSyncSource)periodicTimerSyncSource.Value == PeriodTrigSyncSource.External1)
                    {
                        m_iqTdscdmaEngine.Variables["TriggerSource"].Value = Types.TriggerSource.ExternalTrigger1;
                        m_iqTdscdmaEngine.TriggerLevel = DataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[0].Value;
                    }
                    else if ((PeriodTrigSyncSource)periodicTimerSyncSource.Value == PeriodTrigSyncSource.External2)
                    {
                        m_iqTdscdmaEngine.Variables["TriggerSource"].Value = Types.TriggerSource.ExternalTrigger2;
                        m_iqTdscdmaEngine.TriggerLevel = DataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[1].Value;
                    }
                    else if ((PeriodTrigSyncSource)periodicTimerSyncSource.Value == PeriodTrigSyncSource.RFBurst)
                    {
                        m_iqTdscdmaEngine.Variables["TriggerSource"].Value = Types.TriggerSource.RFBurst;
                        m_iqTdscdmaEngine.TriggerLevel = DataDictionary.SafeGet<IAmplitudeParameter>("RFBurst Trigger Level Abs").Value;
                    }
                    break;
                // Any other gate source falls back to external trigger 1 with level index 0.
                default:
                    m_iqTdscdmaEngine.Variables["TriggerSource"].Value = Types.TriggerSource.ExternalTrigger1;
                    m_iqTdscdmaEngine.TriggerLevel = DataDictionary.SafeGet<IAmplitudeParameterArray>("External Array Trigger Level")[0].Value;
                    break;
            }
            // Trigger delay state and value are copied from the shared trigger parameters for
            // every gate source.
            m_iqTdscdmaEngine.TriggerDelayStateUI = DataDictionary.SafeGet<IBooleanParameter>("Trigger Delay State").Value;
            m_iqTdscdmaEngine.TriggerDelayUI = DataDictionary.SafeGet<IDoubleParameter>("Trigger Delay").Value;

            m_iqTdscdmaEngine.NoiseFloor = -80d; // The lowest noise floor level to be alive.
            m_iqTdscdmaEngine.Setup();
        }

        /// <summary>
        /// Acts only when the restart flag is false, and selects limits by reference channel power.
        /// Below 26, all six BTS offsets get the start and stop values from the tables named 26dBm
        /// and fail mask NoFail. From 26 up to but not including 34, only the fail masks change, to
        /// IgnoreTest, and start and stop keep their earlier values. At 34 or above, the other
        /// tables are used. For example, power 20 gives offset 1 start -28 and stop -36; power 40
        /// gives -20 and -28; power 30 ignores every offset.
        /// </summary>
        protected override void ResetLimitMaskBasedOnChannelPower()
        {
            if (!m_isRestartNeeded.Value)
            {
                // Every entry in these two tables is 8 dB above the matching entry in the 26dBm
                // tables, for example -20 against -28 at index 0.
                double[] limitMaskHigh = new double[] { -20, -20, -28, -13, -13, -13 };
                double[] limitMaskLow = new double[] { -20, -28, -28, -13, -13, -13 };
                double[] limitMaskHigh26dBm = new double[] { -28, -28, -36, -21, -21, -21 };
                double[] limitMaskLow26dBm = new double[] { -28, -36, -36, -21, -21, -21 };

                int index = 0;
                // Boundary values fall upward: exactly 26 selects the middle band and exactly 34
                // selects the last branch.
                if (m_ChanPwrRef.Value < 26)
                {
                    // The loop length comes from the table (six entries), so the BTS offset arrays
                    // must hold at least six elements.
                    for (index = 0; index < limitMaskLow26dBm.Length; ++index)
                    {
                        m_OffsetLimitAbsStartArrayBTS[index].Value = limitMaskHigh26dBm[index];
                        m_OffsetLimitAbsStopArrayBTS[index].Value = limitMaskLow26dBm[index];
                        m_OffsetLimitFailMaskArrayBTS[index].Value = FailMask.NoFail;
                    }
                }
                else if (m_ChanPwrRef.Value >= 26 && m_ChanPwrRef.Value < 34)
                {
                    // This branch loops over NUM_OF_OFFSETS rather than a table length, and
                    // touches only the fail masks.
                    for (index = 0; index < NUM_OF_OFFSETS; ++index)
                    {
                        m_OffsetLimitFailMaskArrayBTS[index].Value = FailMask.IgnoreTest;
                    }
                }
                else
                {
                    for (index = 0; index < limitMaskHigh.Length; ++index)
                    {
                        m_OffsetLimitAbsStartArrayBTS[index].Value = limitMaskHigh[index];
                        m_OffsetLimitAbsStopArrayBTS[index].Value = limitMaskLow[index];
                        m_OffsetLimitFailMaskArrayBTS[index].Value = FailMask.NoFail;
                    }
                }
            }
        }

        /// <summary>
        /// The engine is aborted on every abort, whichever acquisition path was running.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            base.OnAbort(lastState);
            m_iqTdscdmaEngine.Abort();
        }

        /// <summary>
        /// The analysis-slot parameter is looked up after the base call. The completion handler is
        /// built here, so this must run before PrepareResources subscribes it.
        /// </summary>
        protected override void CreateStateFactories(StateFactoryManager stateFactoryManager)
        {
            base.CreateStateFactories(stateFactoryManager);

            m_analysisSlot = _dataDictionary.SafeGet<IEnumParameter>("Analysis TimeSlot");
            m_onIqTdscdmaCompletedEventHandler = EventHandlerFactory.Create(OnIqTdscdmaCompleted, true);
        }

        /// <summary>
        /// Second half of the DwPTS/UpPTS path. It marks IQ data as present, copies the first
        /// carrier's slot power and active state into MacMeas, then runs MacMeas.
        /// </summary>
        private void OnIqTdscdmaCompleted(object source, EventArgs args)
        {
            MacMeas.IsIqMeasPerformed = true;
            MacMeas.ChanPwrRefTimeDomain = m_iqTdscdmaEngine.SlotPower[0];
            MacMeas.SlotActiveState = m_iqTdscdmaEngine.SlotActiveState[0];

            MacMeas.Execute();
        }

        /// <summary>
        /// Disables External2, IFPower, Sync1 and Sync2 as trigger sources for this measurement.
        /// The IQ engine can still use external trigger 2 through the periodic sync source.
        /// </summary>
        protected override void SetSupportedTriggerSource()
        {
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.External2, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.IFPower, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Sync1, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Sync2, false);
        }

        /// <summary>
        /// After the base reset, passes mode, limit state and radio device to MacMeas on every
        /// setup.
        /// </summary>
        protected override void ResetMacParametersOnSetup()
        {
            base.ResetMacParametersOnSetup();
            MacMeas.IsTdscdmaMode = ((MeasMode)m_measMode.Value == MeasMode.TDSCDMA);
            MacMeas.TdscdmaLimitState = (LimitState)m_limitState.Value;
            MacMeas.TdscdmaRadioDevice = m_Device.Value;
        }

        /// <summary>
        /// Mode dependency infos are registered first and the base ones last.
        /// IsRestartNeededDepInfo names LimitStateDepInfo and TdscdmaRadioDeviceDepInfo by type
        /// name as its superiors.
        /// </summary>
        protected override void AddDependencyInfos()
        {
            TdscdmaModeDependencyHelper.AddModeDependencyInfo(_dependencyResolver, DataDictionary, true, false, this);
            _dependencyResolver.Add(new LimitStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new IsRestartNeededDepInfo(m_isRestartNeeded, m_Device, m_limitState,
                new string[] { typeof(LimitStateDepInfo).Name, typeof(TdscdmaRadioDeviceDepInfo).Name }));

            base.AddDependencyInfos();
        }
        
        /// <summary>
        /// Replaces the base registration with the shared amplitude-correction dependency infos.
        /// </summary>
        protected override void AddAmpCorrDependencyInfo()
        {
            AmplitudeCorrectionUtilities.AddDepInfos(this, DependencyResolver);
        }

        /// <summary>
        /// The four limit list names passed here are the ones
        /// CreateGeneralAbortAndRestartInfoSuperiors removes from the general superiors, so they
        /// feed the TD-SCDMA abort-and-restart info instead.
        /// </summary>
        protected override void AddGeneralAbortAndRestartInfo(List<string> gaInstigators)
        {
            base.AddGeneralAbortAndRestartInfo(gaInstigators);
            _dependencyResolver.Add(new TdscdmaAbortAndRestartDepInfo(this, DataDictionary,
                new[] { "LimitAbsStartListParamArrayDepInfo", "LimitAbsStopListParamArrayDepInfo", "LimitAbsCouplingListParamArrayDepInfo", "LimitFailMaskListParamArrayDepInfo" }));
        }

        /// <summary>
        /// Replaces the base gate registration without calling it. The per-offset SEM gate infos
        /// are sized by NUM_OF_OFFSETS, and gate length depends on the superiors built in
        /// CreateSuperiorsForGateLengthInTdscdma.
        /// </summary>
        protected override void AddGateDependencyInfo()
        {
            _dependencyResolver.Add(new GateStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new TdscdmaGateDelayDepInfo(DataDictionary, true));
            _dependencyResolver.Add(new TdscdmaGateLengthDepInfo(DataDictionary, CreateSuperiorsForGateLengthInTdscdma()));
            _dependencyResolver.Add(new TdscdmaPeriodicTimerSyncSourceDepInfo(DataDictionary));
            _dependencyResolver.Add(new TdscdmaPeriodicTimerSyncHoldoffDepInfo(DataDictionary));
            _dependencyResolver.Add(new TdscdmaPeriodicTimerSyncHoldoffStateDepInfo(DataDictionary));

            _dependencyResolver.Add(new TdscdmaFrameTrigPeriodDepInfo(DataDictionary));
            _dependencyResolver.Add(new TdscdmaGateSourceDepInfo(DataDictionary, false));
            _dependencyResolver.Add(new GateViewDepInfo(DataDictionary));
            _dependencyResolver.Add(new GateViewSweepTimeDepInfo(DataDictionary, DataDictionary.SafeGet<IIntParameter>("internalSweepPoints")));
            _dependencyResolver.Add(new SOAppsGateControlDepInfo(DataDictionary));
            _dependencyResolver.Add(new GatePolarityDepInfo(DataDictionary));
            _dependencyResolver.Add(new GateLevelDepInfo(DataDictionary));
            _dependencyResolver.Add(new GateMethodDepInfo(DataDictionary));

            _dependencyResolver.Add(new SemGateReferenceDepInfo(DataDictionary, NUM_OF_OFFSETS));
            _dependencyResolver.Add(new SemGateMinFastDepInfo(DataDictionary, NUM_OF_OFFSETS));
            _dependencyResolver.Add(new SemCompensatedGateDelayDepInfo(DataDictionary, NUM_OF_OFFSETS));
            _dependencyResolver.Add(new SemCompensatedGateLengthDepInfo(this, NUM_OF_OFFSETS));
            _dependencyResolver.Add(new SemGateHoldoffDepInfo(DataDictionary, NUM_OF_OFFSETS));
            _dependencyResolver.Add(new GateHoldoffAutoDepInfo(DataDictionary));
            _dependencyResolver.Add(new GateDelayCompensationDepInfo(DataDictionary));
            _dependencyResolver.Add(new SemGateFilterTypeDepInfo(DataDictionary, NUM_OF_OFFSETS));
        }

        /// <summary>
        /// BTS reference channel: uses index 0 of the channel arrays and position 0. Gate state and
        /// the analysis-slot dep info are listed as superiors alongside the usual sweep inputs.
        /// </summary>
        protected override void AddRefChannelBtsSweepTimeRootDependencyInfo()
        {
            string[] superiorsArray = new string[] { "SweepTimeAutoDepInfo_BtsRefCh", "SweepTimeLimitDepInfo_BtsRefCh", "FftTimeLimitDepInfo_BtsRefCh", "SweepTypeDepInfo_BtsRefCh", "SweepPointsDepInfo_BtsRefCh", typeof(GateStateDepInfo).Name, typeof(TdscdmaAnalysisTimeSlotDepInfo).Name };
            DependencyResolver.Add(new TdscdmaSemSweepTimeDepInfo(m_ChanSweepTime[0], m_ChanSweepTimeAuto[0],
                DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[0],
                DataDictionary.SafeGet<ITimeParameterArray>("ChanFftTimeLimit")[0],
                m_ChanSweepType[0],
                DataDictionary.SafeGet<IBooleanParameterArray>("ChanSweepTypeAuto")[0], _SweepTypeRule, m_sweepPointsBts[0],
                DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                m_analysisSlot, 0, superiorsArray, "SweepTimeDepInfo_BtsRefCh", _loCanSweep
            ));
        }

        /// <summary>
        /// MS reference channel: uses index 1 of the channel sweep-time arrays, with position 0 and
        /// MS sweep points index 0.
        /// </summary>
        protected override void AddRefChannelMsSweepTimeRootDependencyInfo()
        {
            string[] superiorsArray = new string[] { "SweepTimeAutoDepInfo_MsRefCh", "SweepTimeLimitDepInfo_MsRefCh", "FftTimeLimitDepInfo_MsRefCh", "SweepTypeDepInfo_MsRefCh", "SweepPointsDepInfo_MsRefCh", typeof(GateStateDepInfo).Name, typeof(TdscdmaAnalysisTimeSlotDepInfo).Name };
            DependencyResolver.Add(new TdscdmaSemSweepTimeDepInfo(m_ChanSweepTime[1], m_ChanSweepTimeAuto[1],
                DataDictionary.SafeGet<ITimeParameterArray>("ChanSweepTimeLimit")[1],
                DataDictionary.SafeGet<ITimeParameterArray>("ChanFftTimeLimit")[1],
                m_ChanSweepType[1],
                DataDictionary.SafeGet<IBooleanParameterArray>("ChanSweepTypeAuto")[0], _SweepTypeRule, m_sweepPointsMs[0],
                DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                m_analysisSlot, 0, superiorsArray, "SweepTimeDepInfo_MsRefCh", _loCanSweep
            ));
        }

        /// <summary>
        /// Offset i uses index i of the offset arrays but index i + 1 of the sweep points and
        /// position, because slot 0 belongs to the reference channel. For example, i = 2 reads
        /// m_sweepPointsBts[3], passes position 3, and lists "SweepTypeDepInfo_BtsOffset2" as a
        /// superior.
        /// </summary>
        protected override void AddOffsetBtsSweepTimeRootDependencyInfo(int i, string sweepTimeDepInfoName, string sweepTimeLimitDepInfoName, string fftTimeLimitDepInfoName, string rbwDepInfoName, string vbwDepInfoName, string sweepPointsDepInfoName, string sweepTimeAutoDepInfoName, bool isInner)
        {
            string sweepTimeTypeDepInfoName = "SweepTypeDepInfo_BtsOffset" + i.ToString();
            string[] superiorsArray = new string[] { sweepTimeAutoDepInfoName, sweepTimeLimitDepInfoName, fftTimeLimitDepInfoName, sweepTimeTypeDepInfoName, sweepPointsDepInfoName, typeof(GateStateDepInfo).Name, typeof(TdscdmaAnalysisTimeSlotDepInfo).Name };
            DependencyResolver.Add(new TdscdmaSemSweepTimeDepInfo(m_OffsetSweepTimeArrayBTS[i], m_OffsetSweepTimeAutoArrayBTS[i],
                DataDictionary.SafeGet<ITimeParameterArray>("OffsetSweepTimeLimitBTS")[i],
                DataDictionary.SafeGet<ITimeParameterArray>("OffsetFftTimeLimitBTS")[i],
                DataDictionary.SafeGet<IEnumParameterArray>("OffsetSweepTypeBTS")[i],
                DataDictionary.SafeGet<IBooleanParameterArray>("OffsetSweepTypeAutoBTS")[i], _SweepTypeRule, m_sweepPointsBts[i + 1],
                DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                m_analysisSlot, i + 1, superiorsArray, sweepTimeDepInfoName, _loCanSweep
            ));
        }

        /// <summary>
        /// Same shift as the BTS version: offset i maps to MS sweep points index i + 1 and position
        /// i + 1.
        /// </summary>
        protected override void AddOffsetMsSweepTimeRootDependencyInfo(int i, string sweepTimeDepInfoName, string sweepTimeLimitDepInfoName, string fftTimeLimitDepInfoName, string rbwDepInfoName, string vbwDepInfoName, string sweepPointsDepInfoName, string sweepTimeAutoDepInfoName, bool isInner)
        {
            string sweepTimeTypeDepInfoName = "SweepTypeDepInfo_MsOffset" + i.ToString();
            string[] superiorsArray = new string[] { sweepTimeAutoDepInfoName, sweepTimeLimitDepInfoName, fftTimeLimitDepInfoName, sweepTimeTypeDepInfoName, sweepPointsDepInfoName, typeof(GateStateDepInfo).Name, typeof(TdscdmaAnalysisTimeSlotDepInfo).Name };
            DependencyResolver.Add(new TdscdmaSemSweepTimeDepInfo(m_OffsetSweepTimeArrayMS[i], m_OffsetSweepTimeAutoArrayMS[i],
                DataDictionary.SafeGet<ITimeParameterArray>("OffsetSweepTimeLimitMS")[i],
                DataDictionary.SafeGet<ITimeParameterArray>("OffsetFftTimeLimitMS")[i],
                DataDictionary.SafeGet<IEnumParameterArray>("OffsetSweepTypeMS")[i],
                DataDictionary.SafeGet<IBooleanParameterArray>("OffsetSweepTypeAutoMS")[i], _SweepTypeRule, m_sweepPointsMs[i + 1],
                DataDictionary.SafeGet<IBooleanParameter>("GateState"),
                m_analysisSlot, i + 1, superiorsArray, sweepTimeDepInfoName, _loCanSweep
            ));
        }

        /// <summary>
        /// Removes the four limit list names (List.Remove is a no-op for an absent name), then adds
        /// the limit-state and analysis-slot dep infos as general abort-and-restart superiors.
        /// </summary>
        protected override List<string> CreateGeneralAbortAndRestartInfoSuperiors()
        {
            List<string> superiors = base.CreateGeneralAbortAndRestartInfoSuperiors();
            superiors.Remove("LimitAbsStartListParamArrayDepInfo");
            superiors.Remove("LimitAbsStopListParamArrayDepInfo");
            superiors.Remove("LimitAbsCouplingListParamArrayDepInfo");
            superiors.Remove("LimitFailMaskListParamArrayDepInfo");
            superiors.Add(typeof(LimitStateDepInfo).Name);
            superiors.Add(typeof(TdscdmaAnalysisTimeSlotDepInfo).Name);
            return superiors;
        }

        protected override void OverrideDefaultValuesForEachMode()
        {
            // Override Preset values.
            Hashtable radioStdHashtable = RadioStandardOnSem.RadioStdHashtableTdscdma;

            // Set preset values for each parameter
            SetRadioStdDependentPresetValues(radioStdHashtable, true);
        }
        
        /// <summary>
        /// Builds the gate-length superiors: eight fixed names plus a BTS and an MS RBW name per
        /// offset, giving 8 + 2 × NUM_OF_OFFSETS entries. For example, i = 0 adds
        /// RbwDepInfo_BtsOffset0 and RbwDepInfo_MsOffset0.
        /// </summary>
        private String[] CreateSuperiorsForGateLengthInTdscdma()
        {
            ArrayList superiors;
            superiors = new ArrayList
                {
                    typeof(TdscdmaAnalysisTimeSlotDepInfo).Name,
                    typeof(GateControlDepInfo).Name,
                    typeof(GateDelayCompensationDepInfo).Name,
                    typeof(RadioDeviceDepInfo).Name,
                    "RbwDepInfo_BtsRefCh",
                    "RbwDepInfo_MsRefCh",
                    "OffsetStateDepInfo_BTS",
                    "OffsetStateDepInfo_MS"
                };
            // Add all offset rbws
            for (int i = 0; i < NUM_OF_OFFSETS; i++)
            {
                superiors.Add("RbwDepInfo_BtsOffset" + i);
                superiors.Add("RbwDepInfo_MsOffset" + i);
            }
            // ArrayList.ToArray with a type returns a typed Array, which is then cast to string[].
            return (String[])superiors.ToArray(typeof(String));
        }

        /// <summary>
        /// Registers the trigger parameter factory with the BBIQ support flag from MeasConfig, a
        /// one-element TriggerSource array holding the enum's default value, and RFBurst as the
        /// periodic sync source. The trigger events object is created after the factory.
        /// </summary>
        protected override void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            factoryManager.Add(new TriggerParamFactory(true, DataDictionary, ScpiName,
                    true, true, MeasConfig.SupportBBIQ, new TriggerSource[1], PeriodTrigSyncSource.RFBurst, false, true, false), true);
            
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
        }
    }
}
