/*
 * Runs a spot-frequency measurement that repeatedly measures the SSB level at a set offset from a
 * tracked carrier. It keeps rolling traces of that result, its whole-run average, the carrier's
 * frequency drift and the carrier power. The constructor and Initialize build the parameter set,
 * SCPI bindings and dependency rules, and ConstructRelationWithMac must then create the MAC engine
 * before resources are prepared or a sweep starts. Each cycle, OnSetup copies settings into the
 * engine and OnAcquisition runs it; the engine's Completed event then leads to OnProcessResults,
 * which fills the traces that UpdateMeasReadFetchData and the display read. Attenuation captured
 * on leaving idle is restored around setup and abort, and m_suppressRestart keeps those
 * write-backs from restarting the measurement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BriroDor.Serialize;
using Keysight.SA.Data;
using System.Threading;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using Keysight.NativeMemory;
using Keysight.NativeMemory.Arrays;
using BriroDor.PlatformDatabase;
using BriroDor.GPSA;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements;
using BriroDor.Measurements.PhaseNoiseUtils;
using BriroDor.StateMachine;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Xsa.InstConfiguration;
using Xsa.Measurement.Core;
using BriroDor.Measurements.Misc;
using Keysight.SA.InstConfInterfaces;
using Keysight.Dca.Hooks;
using BriroDor.MAC;

namespace BriroDor.Measurements.SpotFrequency
{
    public class SpotFrequencyMeasurement : MeasurementBase
    {
	    /// <summary>
	    /// Number of points in every result trace. Once m_currentCount reaches it, OnProcessResults
	    /// scrolls each trace left by one point and writes the new point into the last slot, index
	    /// 100.
	    /// </summary>
	    public const int TRACE_LENGTH = 101;
	    /// <summary>
	    /// Both stay null until ConstructRelationWithMac runs. PrepareResources, OnSetup and the
	    /// other overrides dereference m_macMeas, so that call has to come before any of them.
	    /// </summary>
	    private MacFactory m_macFactory = null;
	    private MAC.SpotFrequency m_macMeas = null;
        private Hashtable m_platformDB = null;
        private IMessageService m_messageService = null;
        /// <summary>
        /// Set true while this class writes engine results or restored attenuation back into
        /// parameters. The AbortAndRestart override does nothing while it is set, so those writes
        /// do not restart the measurement through the change handlers wired in Initialize.
        /// </summary>
        private bool m_suppressRestart = false;
        /// <summary>
        /// Set by PreAdjustAttenForMinClip and read by OnSetup to choose the PreAdjust attenuation
        /// method. PrepareResources and ExitSetup clear it, so it affects one setup only.
        /// </summary>
        private bool m_preAdjustAtten = false;

        /// <summary>
        /// Index of the next trace slot to write, from 0 up to TRACE_LENGTH. At TRACE_LENGTH the
        /// traces are full and scroll instead. OnSetup resets it to 0.
        /// </summary>
        private int m_currentCount = 0;
        /// <summary>
        /// Exposed through SyncRoot and given to the result serializer. OnProcessResults holds it
        /// for the whole result update, taking it before DataObject.SyncRoot.
        /// </summary>
        private object m_lock = new object();
        /// <summary>
        /// Hand-off object between AutoTune, which waits on it, and ExitSetup, which pulses it once
        /// the engine reports AutoTune off.
        /// </summary>
        private object m_autoTuneLock = new object();
        /// <summary>
        /// Attenuator values to restore. ExitIdle captures them and OnSetup writes them back first;
        /// OnAbort restores them for SSB runs. After a phase-noise setup that finds a carrier, they
        /// are replaced by the engine's values.
        /// </summary>
        private double m_initialEAttenValue = 0;
        private double m_initialMAttenValue = 0;

        /// <summary>
        /// PrepareResources allocates these rolling traces with TRACE_LENGTH points and
        /// ReleaseResources nulls them. double.MinValue marks a slot with no data yet: GetMinMax
        /// skips it for the minimum, and UpdateMeasReadFetchData reports it as NaN.
        /// </summary>
        private double[] m_trace;
        private double[] m_traceAvg;
        private double[] m_deltaFreqTrace;
	    private double[] m_carrierPowerTrace;

        /// <summary>
        /// Running averages carried from one result to the next. m_avgedResult holds linear power
        /// and is converted back to dB for display; m_avgedDeltaFreq holds the engine's
        /// DeltaFrequency values as they come.
        /// </summary>
        private double m_avgedResult = 0;
        private double m_avgedDeltaFreq = 0;
        /// <summary>
        /// Average over every carrier-found result since the last setup. It uses m_totalResultCount
        /// as the count, which OnSetup resets to 0. It feeds m_ssbAvgResult and m_traceAvg whether
        /// AverageState is on or off.
        /// </summary>
        private double m_totalAvgedResult = 0;
        private int m_totalResultCount = 0;

        /// <summary>
        /// Built in ConstructRelationWithMac with the optional amplitude-correction and RF input
        /// range operations. OnSetup runs it before copying settings into the engine.
        /// </summary>
        private SetupAssistant m_setupAssistant = null;

        /// <summary>
        /// Diagnostic acquisition settings bound to SCPI. Its UpdateDiagAcqData event copies the
        /// physics source settings into the engine and restarts the measurement.
        /// </summary>
        private ParamGroupDiagAcq m_diagDataAcqParamGroup = null;

        /// <summary>
        /// Cached from DataDictionary in Initialize and used for the life of the object.
        /// m_noiseFloorExtension is the only one checked for null before use, and its presence also
        /// decides whether the noise-correction rule is added.
        /// </summary>
        private IDoubleParameter m_initialFrequency;
	    private IDoubleParameter m_deltaFrequency;
        private IDoubleParameter m_centerFrequency;
        private IDoubleParameter m_carrierPower;
        private IBooleanParameter m_carrierTracking;
        private IDoubleParameter m_mechAtten;
        private IDoubleParameter m_elecAtten;
		private IDoubleParameter m_secondInputAtten;
        private IDoubleParameter m_totalAtten;
        private IDoubleParameter m_rbw;
        private IDoubleParameter m_vbw;
        private IDoubleParameter m_sweepTime;
        private IDoubleParameter m_spotOffset;
        private IDoubleParameter m_trackingSpan;
        private IEnumParameter m_measType;
        private IFrequencyParameter m_preSelectorAdjust;
        private IOnOffParameter m_noiseFloorExtension;
        private IBooleanParameter m_internalPreampOnOff;
        private IEnumParameter m_internalPreampBand;
        private IEnumParameter m_rfSignalInput;
        private IEnumParameter m_refOscSrc;
        private IFrequencyParameter m_refFreq;
        private IEnumParameter m_inputCoupling;
        /// <summary>
        /// List parameters that publish the SSB, averaged SSB and delta-frequency traces.
        /// OnProcessResults assigns new ListValue wrappers after each result, and ReleaseResources
        /// sets them to empty lists.
        /// </summary>
        private IListParameter m_resultTrace;
        private IListParameter m_resultAvgTrace;
        private IListParameter m_resultDeltaTrace;
        private IDoubleParameter m_ssbResult;
        private IDoubleParameter m_ssbAvgResult;
        /// <summary>
        /// Cleared in OnSetup and set true after each processed result in which a carrier was
        /// found.
        /// </summary>
        private IBooleanParameter m_resultsUpdated;
        /// <summary>
        /// Read by GetExtGainValue to decide the amplitude adjustment sent to the engine. A change
        /// to the preamp gain restarts the measurement.
        /// </summary>
        private IRelativeAmplitudeParameter m_extGainPreamp;
        private IEnumParameter m_extGainValueSelection;

        // Ensure to link these event objects to hold a reference as long as this Measurement object exists.
        PreselectorParamEvents _preselectorEvents;
        TriggerParamEvents _triggerParamEvents;
        /// <summary>
        /// Holds the external mixer band handlers added in Initialize. They are connected in
        /// PrepareResources and disconnected in ReleaseResources, so they only fire while resources
        /// are held.
        /// </summary>
        private EventConnectionManager _eventConnMgr = new EventConnectionManager(false, false);

        /// <summary>
        /// Common Analysis Core for BBIQ. 
        /// </summary>
        protected IMacSyncEngine m_commonIQAcq = null;

        /// <summary>
        /// Becomes true only when RF input power ranging is available and the ranging operation has
        /// been built. AutoPowerRanging passes it to AttenParamFactory.AutoPowerRangingRequired.
        /// </summary>
        protected bool m_isAutoRangingEnabled = false;

        /// <summary>
        /// Ranging operation built over m_commonIQAcq. It stays null when RF input power ranging is
        /// unavailable, and in that case OnSetup never calls AutoPowerRanging.
        /// </summary>
        protected AutoPowerRanging m_AutoPowerRangingMop;

        /// <summary>
        /// Registers names, read/fetch queries, diagnostics and the result serializer, and calls
        /// Initialize last so these fields exist before parameters and rules are built. The MAC
        /// engine is not created here; ConstructRelationWithMac does that.
        /// </summary>
        public SpotFrequencyMeasurement(string name, IApplication parent, IMeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            m_platformDB = (Hashtable)((IDataContainer)parent).DataDictionary["PlatformDatabase"];
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            base.ScpiName = "SFRequency";
            base.DisplayName = "Spot|Frequency";
            base.HelpContext = HelpFileMap.SoftwareFeatureList_Spot_Frequency;

           // Read and fetch queries are answered by UpdateMeasReadFetchData with an index. Indexes
           // 0 to 4 are handled there, and any other index yields NaN.
           _measReadFetch = new MeasReadFetch(base.ScpiName, 4, true, new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));

            m_diagDataAcqParamGroup = new ParamGroupDiagAcq(base.ScpiName);
            m_diagDataAcqParamGroup.ConnectScpi(ScpiExtender);
            m_diagDataAcqParamGroup.UpdateDiagAcqData += new EventHandler(DiagDataAcqParamGroup_UpdateDiagAcqData);

            // Setting names handed to SpotFrequencyResultSerializer below. The list mixes
            // NameStrings constants with literal keys, and the literals must match dictionary keys
            // exactly because nothing here checks them.
            String[] nonTrellisSettingNames = 
            {
                NameStrings.CenterFrequency, 
                NameStrings.MechAtten, 
                NameStrings.ElecAttenState, 
                NameStrings.ElecAtten, 
                NameStrings.MechanicalAttenStepEnum,
                NameStrings.PreselectorAdjust, 
                NameStrings.PreAmpOnOff, 
                NameStrings.PreAmpBand, 
                "ExtGainPreampDb",
                NameStrings.ExternalGainValueSelection,
                NameStrings.ResBw, 
                NameStrings.Vbw, 
                NameStrings.VbwRbwRatio, 
                "Average Number", 
                NameStrings.AverageState,
                NameStrings.AverageMode, 
                NameStrings.MeasType, 
                NameStrings.SpotOffset, 
                NameStrings.RbwSpotOffsetRatio, 
                NameStrings.SweepTime,
                NameStrings.TriggerSource,
                NameStrings.LineTriggerSlope,
                NameStrings.LineTriggerDelay,
                NameStrings.LineTriggerDelayState,
                "External Array Trigger Level",
                "External Array Trigger Slope",
                "External Array Trigger Delay",
                "External Array Trigger Delay State",
                NameStrings.RFBurstTriggerLevelAbs,
                NameStrings.RFBurstTriggerLevelRel,
                "RFBurst Trigger Level Type",
                NameStrings.RFBurstTriggerSlope,
                NameStrings.RFBurstTriggerDelay,
                NameStrings.RFBurstTriggerDelayState,
                NameStrings.PeriodicTriggerTimer_Period,
                NameStrings.PeriodicTriggerTimer_Offset,
                NameStrings.PeriodicTriggerTimer_ResetOffsetDisplay,
                NameStrings.PeriodicTriggerTimer_SyncSource,
                NameStrings.PeriodicTriggerTimer_Delay,
                NameStrings.PeriodicTriggerTimer_DelayState,
                NameStrings.AutomaticTriggerTime,
                NameStrings.AutomaticTriggerTimeState,
                NameStrings.TriggerHoldOffTime,
                NameStrings.TriggerHoldOffTimeState,
                NameStrings.InputPort,
            };
            
                
           
            // The serializer gets SyncRoot, which is m_lock, the same object OnProcessResults
            // locks. It is registered as the result-data serializer for this measurement.
            SpotFrequencyResultSerializer factory = new SpotFrequencyResultSerializer(
                SyncRoot,
                nonTrellisSettingNames,
                DataDictionary,
                base.ParentApplication.ApplicationInfo.ScpiName,
                "SFR", 
                this);
            base.DataSerializers.Add(DataContainerType.ResultData, factory);

            Initialize();

        }

        /// <summary>
        /// Builds the parameters through state factories, binds SCPI paths, caches parameters,
        /// wires change handlers that restart the measurement, and registers the dependency rules.
        /// DependencyResolver.Init is called once, after every rule has been added.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            _viewAdapter.InitializeDisplayTitle("Spot Frequency", MeasurementViewAdapter.DisplayTitleScpi.NotSupported);
            // Registers the Graphical, Numerical and Signal Track views, which the view-switch
            // rule near the end of this method refers to by name. None of them are saved or
            // recalled.
            ViewAdapter.Add("Graphical",
                new IntParameter() { Key = "Graphical", MinValue = 1, MaxValue = 2, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.None });
            ViewAdapter.Add("Numerical",
                new IntParameter() { Key = "Numerical", MinValue = 1, MaxValue = 2, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.None });
            ViewAdapter.Add("Signal Track",
                new IntParameter() { Key = "Signal Track", MinValue = 1, MaxValue = 3, DefaultValue = 1, Value = 1, SaveRecallType = SaveRecallType.None });

            // Set up the remaining parameters'/Arrays' scpi commands
            //
            AverageState.SaveRecallType = SaveRecallType.CommonSetting;
            // The averaging settings are common settings bound to SFRequency SCPI paths. A change
            // to any of them restarts the measurement through the handler added further down.
            ScpiExtender.SetScpiCommand(AverageState, "[:SENSe]:SFRequency:AVERage[:STATe]");
            ScpiExtender.SetScpiQuery(AverageState, "[:SENSe]:SFRequency:AVERage[:STATe]");
            AverageCounter.FormatString = "{0:A4}";

            AverageNumber.DisplayName = "Avg/Hold Number";
            AverageNumber.FormatString = "{0:G}";
            // Defaults to 10, with a range of 1 to 1000. While averaging is on, OnProcessResults
            // advances the trace only when AverageCounter equals this value.
            AverageNumber.DefaultValue = 10;
            AverageNumber.MinValue = 1;
            AverageNumber.MaxValue = 1000;
            AverageNumber.SaveRecallType = SaveRecallType.CommonSetting;
            ScpiExtender.SetScpiCommand(AverageNumber, "[:SENSe]:SFRequency:AVERage:COUNt");
            ScpiExtender.SetScpiQuery(AverageNumber, "[:SENSe]:SFRequency:AVERage:COUNt");

            AverageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Exponential;
            AverageMode.SaveRecallType = SaveRecallType.CommonSetting;
            ScpiExtender.SetScpiCommand(AverageMode, "[:SENSe]:SFRequency:AVERage:TCONtrol");
            ScpiExtender.SetScpiQuery(AverageMode, "[:SENSe]:SFRequency:AVERage:TCONtrol");



            // The parameters fetched with SafeGet later in this method come from this dictionary,
            // which is why the factories are added before those calls.
            StateFactoryManager manager = new StateFactoryManager(base.DataDictionary, this.ScpiExtender);
            SweptCommonParamFactory factory = new SweptCommonParamFactory(base.DataDictionary, base.ScpiName, false, true);
            manager.Add(factory, false);

            manager.Subscribe(factory, new string[] {
                NameStrings.ResBw, 
                NameStrings.ResBwAuto, 
                NameStrings.Vbw, 
                NameStrings.VbwAuto, 
                NameStrings.SweepTime, 
                NameStrings.SweepTimeAuto,
            });

            // Removes the generic sweep time entries from the SCPI table before binding the
            // SFRequency paths, so only this measurement's paths answer.
            ScpiTable.Remove(DataDictionary[NameStrings.SweepTime]);
            ScpiTable.Remove(DataDictionary[NameStrings.SweepTimeAuto]);
            ScpiExtender.SetScpiCommand(DataDictionary.SafeGet<IParameter>(NameStrings.SweepTime), "[:SENSe]:SFRequency:SWEep:TIME");
            ScpiExtender.SetScpiQuery(DataDictionary.SafeGet<IParameter>(NameStrings.SweepTime), "[:SENSe]:SFRequency:SWEep:TIME");
            ScpiExtender.SetScpiCommand(DataDictionary.SafeGet<IParameter>(NameStrings.SweepTimeAuto), "[:SENSe]:SFRequency:SWEep:TIME:AUTO");
            ScpiExtender.SetScpiQuery(DataDictionary.SafeGet<IParameter>(NameStrings.SweepTimeAuto), "[:SENSe]:SFRequency:SWEep:TIME:AUTO");

            DataDictionary.SafeGet<IBooleanParameter>(NameStrings.ResBwAuto).DefaultValue = true;
            DataDictionary.SafeGet<IBooleanParameter>(NameStrings.VbwAuto).DefaultValue = true;
            DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SweepTime).RpgProvider = new LinearSequenceProvider(0.01);
            DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SweepTime).StepProvider = new LinearSequenceProvider(0.1);

            manager.Add(new PreselectorParamStateFactory(DataDictionary), true);
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, base.EventsManager);

            manager.Add(new SpotFrequencyStateFactory(DataDictionary, ParentApplication), true);
            manager.Add(new AttenParamFactory(DataDictionary), true);
            manager.Add(new BriroDor.Measurements.MicrowavePathStateFactory(DataDictionary), true);
            // Automatic mechanical attenuation is forced off, as both its default and its current
            // value, after AttenParamFactory has created it.
            DataDictionary.SafeGet<IBooleanParameter>(AttenParamFactory.AutoMechAttenOnOff).DefaultValue = false;
            DataDictionary.SafeGet<IBooleanParameter>(AttenParamFactory.AutoMechAttenOnOff).Value = false;
            AttenParamFactory.InitializeEvents(this);

            manager.Add(new TriggerParamFactory(
                DataDictionary,
                base.ScpiName,
                false,
                false,
                MeasConfig.SupportBBIQ), true);
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, base.EventsManager);

            // Hide unsupported triggers
            BriroDor.Measurements.Misc.TriggerUtils.SetMeasurementSupportsTriggerSource(
                DataDictionary,
                TriggerSource.Periodic,
                TriggerUtils.MeasurementSupportLevel.DisabledButVisible);

            manager.Add(new PhaseNoiseCommonStateFactory(DataDictionary), true);

            // These cached references are also used by the dependency rules built below, so they
            // must be fetched before those rules.
            m_centerFrequency = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.CenterFrequency);
            m_initialFrequency = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.InitialFrequency);
            m_deltaFrequency = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.DeltaFrequency);
            m_carrierPower = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.CarrierPower);
            m_carrierTracking = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.SignalTracking);
            m_mechAtten = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.MechAtten);
            m_elecAtten = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.ElecAtten);
		    m_secondInputAtten = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SecondInputAtten);
            m_totalAtten = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.TotalAtten);
            m_measType = DataDictionary.SafeGet<IEnumParameter>(NameStrings.MeasType);
            m_rbw = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.ResBw);
            m_vbw = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.Vbw);
            m_sweepTime = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SweepTime);
            m_spotOffset = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SpotOffset);
            m_trackingSpan = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.TrackingSpan);
            m_preSelectorAdjust = DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.PreselectorAdjust);
            m_noiseFloorExtension = DataDictionary.SafeGet<IOnOffParameter>(NameStrings.NoiseCorrections);
            m_internalPreampOnOff = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.PreAmpOnOff);
            m_internalPreampBand = DataDictionary.SafeGet<IEnumParameter>(NameStrings.PreAmpBand);
            m_rfSignalInput = DataDictionary.SafeGet<IEnumParameter>("RF Signal Input");
            m_refOscSrc = DataDictionary.SafeGet<IEnumParameter>(NameStrings.ReferenceOscillator);
            m_refFreq = DataDictionary.SafeGet<IFrequencyParameter>("Ext. FreqRef");
            m_inputCoupling = DataDictionary.SafeGet<IEnumParameter>(NameStrings.InputCoupling);
            m_resultTrace = DataDictionary.SafeGet<IListParameter>(NameStrings.ResultTrace);
            m_resultAvgTrace = DataDictionary.SafeGet<IListParameter>(NameStrings.ResultAvgTrace);
            m_resultDeltaTrace = DataDictionary.SafeGet<IListParameter>(NameStrings.ResultDeltaTrace);
            m_ssbResult = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SsbResult);
            m_ssbAvgResult = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SsbAvgResult);
            _dirtyMarker = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.DirtyMarker);
            m_resultsUpdated = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.ResultsUpdated);
            m_extGainPreamp = DataDictionary["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
            m_extGainValueSelection = DataDictionary[NameStrings.ExternalGainValueSelection] as IEnumParameter;

            // A touch of the optimize-mech-atten setting starts a pre-adjusted restart through
            // adjustAtten_DataTouched. The handler is added only if the setting exists.
            IParameter optimizeMechAttenRange = DataDictionary.SafeGet<IParameter>(AttenParamFactory.OptimizeMechAttenRange);
            if (optimizeMechAttenRange != null)
            {
                optimizeMechAttenRange.DataTouched += new EventHandler(adjustAtten_DataTouched);
            }

            IDoubleParameter rbwSpotOffsetRatio = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.RbwSpotOffsetRatio);
            IDoubleParameter vbwrbwRatio = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.VbwRbwRatio);
            IBooleanParameter sweepTimeAuto = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.SweepTimeAuto);
            IBooleanParameter vbwrbwRatioAuto = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.VbwRbwRatioAuto);
            IBooleanParameter autoTrackingSpan = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.TrackingSpanAuto);
            sweepTimeAuto.DefaultValue = true;

            // Set the average count for resetting on change in config
            EventHandler changeHandler = new EventHandler(AbortAndRestart);
            // Any value change on these parameters aborts and restarts the measurement. The
            // request is ignored while m_suppressRestart is set.
            AverageMode.ValueChanged += changeHandler;
            AverageNumber.ValueChanged += changeHandler;
            AverageState.ValueChanged += changeHandler;

            m_preSelectorAdjust.ValueChanged += changeHandler;
            DataDictionary.SafeGet<IEnumParameter>(NameStrings.TrackingAccuracy).ValueChanged += changeHandler;
            m_extGainPreamp.ValueChanged += changeHandler;
            m_rfSignalInput.ValueChanged += changeHandler;
            m_refOscSrc.ValueChanged += changeHandler;
            m_refFreq.ValueChanged += changeHandler;
            m_inputCoupling.ValueChanged += changeHandler;
            m_internalPreampBand.ValueChanged += changeHandler;


            //CurrentCF Min/Max depends on the value of Center Frequency and Extended Mixer Coverage.  So, if either of
            // those two values change, update the min/max values.
            base.SubscribeToFrequencyChangeEvents(
                DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.CenterFrequency),
                DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.Span));


            // Connect the management of Spot Offset to Ext Mix Band value changes.
            _eventConnMgr.Add(DataDictionary.SafeGet<IEnumParameter>(NameStrings.ExtMixBand),
                       new EventHandler(SpotOffset_ExtMixBandValueChanged));
            _eventConnMgr.AddToDataTouched(DataDictionary.SafeGet<IEnumParameter>(NameStrings.ExtMixBand),
                       new EventHandler(SpotOffset_ExtMixBandValueChanged)); // In case of "Minimize" test.

            /////////////
            // Dependencies
            //------------
            DependencyResolver.StateLock = DataObject.SyncRoot;

            TriggerDepFactory.AddDeps(
                _dependencyResolver,
                _dataDictionary, false, false, true, true);

            DependencyResolver.Add(new RecallEventDepInfo(DataDictionary));
            // Rules tying the carrier frequency and the dummy span to the spot offset. Their types
            // are named below as prerequisites of the attenuation and band-zero rules.
            DependencyResolver.Add(new CarrierFreqDepInfo(m_centerFrequency, m_spotOffset));
            DependencyResolver.Add(new DummySpanDepInfo(DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.Span), m_spotOffset));
            DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
            AttenParamFactory.AddAttenDepInfos(
                DataDictionary, 
                DependencyResolver, 
                DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.CenterFrequency),
                DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.Span),
                DataDictionary.SafeGet<IBooleanParameter>(NameStrings.PreAmpOnOff),
                new Type[] {typeof(CarrierFreqDepInfo), 
                            typeof(DummySpanDepInfo), 
                            typeof(InternalPreampOnOffDepInfo)},
                new Type[] {typeof(CarrierFreqDepInfo), 
                            typeof(DummySpanDepInfo), 
                            typeof(ElecAttenOnDepInfo)},
                null
                );
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver,
                DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.Span));
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);
            DependencyResolver.Add(new IsBandZeroDepInfo(
                DataDictionary, 
                DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.Span),
                new Type[] {typeof(CarrierFreqDepInfo), 
                            typeof(DummySpanDepInfo)}));

            // Bandwidth chain built from the constructor arguments: RBW is tied to the spot offset
            // through its ratio, VBW to RBW through its ratio, and sweep time to RBW through its
            // auto flag.
            DependencyResolver.Add(new RbwDepInfo(m_rbw, m_spotOffset, rbwSpotOffsetRatio));
            DependencyResolver.Add(new VbwDepInfo(m_vbw, m_rbw, vbwrbwRatio));
            DependencyResolver.Add(new SweepTimeDepInfo(m_sweepTime, sweepTimeAuto, m_rbw));
            DependencyResolver.Add(new SpotOffsetDepInfo(m_spotOffset, m_centerFrequency));
            DependencyResolver.Add(new RbwSpotOffsetRatioDepInfo(rbwSpotOffsetRatio));
            DependencyResolver.Add(new VbwRbwRatioDepInfo(vbwrbwRatio, vbwrbwRatioAuto));
            DependencyResolver.Add(new VbwRbwRatioAutoDepInfo(vbwrbwRatioAuto));
            DependencyResolver.Add(new SweepTimeAutoDepInfo(sweepTimeAuto));
            DependencyResolver.Add(new MeasTypeDepInfo(m_measType, DataDictionary.SafeGet<IEnumParameter>(NameStrings.InputPort)));
            DependencyResolver.Add(new SignalTrackingDepInfo(m_carrierTracking, m_measType));
            DependencyResolver.Add(new TrackingSpanDepInfo(m_trackingSpan, autoTrackingSpan, null, null));
            DependencyResolver.Add(new TrackingSpanAutoDepInfo(autoTrackingSpan, null));
            // Adds one rule per scale setting, each tied to the matching auto-scaling flag and
            // keyed by the two setting names joined together, so the four keys differ.
            DependencyResolver.Add(new AutoScalingDisableDepInfo(DataDictionary.SafeGet<IDoubleParameter>(NameStrings.PhaseNoiseYRefValue), DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScalingSSB), (NameStrings.PhaseNoiseYRefValue + NameStrings.AutoScalingSSB)));
            DependencyResolver.Add(new AutoScalingDisableDepInfo(DataDictionary.SafeGet<IDoubleParameter>(NameStrings.PhaseNoiseScalePerDiv), DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScalingSSB), (NameStrings.PhaseNoiseScalePerDiv + NameStrings.AutoScalingSSB)));
            DependencyResolver.Add(new AutoScalingDisableDepInfo(DataDictionary.SafeGet<IDoubleParameter>(NameStrings.FreqDeltaYRefValue), DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScalingDeltaFreq), (NameStrings.FreqDeltaYRefValue + NameStrings.AutoScalingDeltaFreq)));
            DependencyResolver.Add(new AutoScalingDisableDepInfo(DataDictionary.SafeGet<IDoubleParameter>(NameStrings.FreqDeltaScalePerDiv), DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScalingDeltaFreq), (NameStrings.FreqDeltaScalePerDiv + NameStrings.AutoScalingDeltaFreq)));

            DependencyResolver.Add(new ViewSelectEnumDepInfo(DataDictionary.SafeGet<IEnumParameter>(NameStrings.ViewSelect), DataDictionary.SafeGet<IIntParameter>(NameStrings.ViewNSel)));
            DependencyResolver.Add(new ViewSelectNumDepInfo(DataDictionary.SafeGet<IIntParameter>(NameStrings.ViewNSel), DataDictionary.SafeGet<IEnumParameter>(NameStrings.ViewSelect)));

            // The low band switch bypass rule is given the preamp and carrier frequency rule types
            // as its prerequisites.
            Type[] macInputConfigDeps = new Type[] { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(CarrierFreqDepInfo) };
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, new LowBandSwitchBypassDepInfo(DataDictionary, macInputConfigDeps));
            // List of settings or trace data that will trigger a Meas abort and restart if any of them change.
            List<string> nonClippingAutorestartListDepInfos = new List<string>();
            nonClippingAutorestartListDepInfos.Add(typeof(CarrierFreqDepInfo).Name);
            nonClippingAutorestartListDepInfos.Add(typeof(RbwDepInfo).Name);
            nonClippingAutorestartListDepInfos.Add(typeof(VbwDepInfo).Name);
            nonClippingAutorestartListDepInfos.Add(typeof(SpotOffsetDepInfo).Name);
            nonClippingAutorestartListDepInfos.Add(typeof(RbwSpotOffsetRatioDepInfo).Name);
            nonClippingAutorestartListDepInfos.Add(typeof(VbwRbwRatioDepInfo).Name);
            nonClippingAutorestartListDepInfos.Add(typeof(VbwRbwRatioAutoDepInfo).Name);
            nonClippingAutorestartListDepInfos.Add(typeof(SweepTimeDepInfo).Name);
            nonClippingAutorestartListDepInfos.Add(typeof(SweepTimeAutoDepInfo).Name);
            nonClippingAutorestartListDepInfos.Add(typeof(MeasTypeDepInfo).Name);
            nonClippingAutorestartListDepInfos.Add(typeof(SignalTrackingDepInfo).Name);
            nonClippingAutorestartListDepInfos.Add(typeof(TrackingSpanDepInfo).Name);
            nonClippingAutorestartListDepInfos.Add(typeof(TrackingSpanAutoDepInfo).Name);
            nonClippingAutorestartListDepInfos.Add(typeof(InternalPreampOnOffDepInfo).Name);
            nonClippingAutorestartListDepInfos.Add(typeof(TriggerRestartDepInfo).Name);
            nonClippingAutorestartListDepInfos.Add(typeof(MicrowavePathControlDepInfo).Name);
			
            // With the BFP option licensed, minimum carrier power gets its own rule and joins the
            // restart list, and OnSetup sends it to the engine.
            if (PhaseNoiseLicenseUtils.IsOptionBFPLicensed)
            {
                DependencyResolver.Add(new VSA.PureSuperiorDepInfo(DataDictionary, NameStrings.MinCarrierPower, false));
                nonClippingAutorestartListDepInfos.Add(NameStrings.MinCarrierPower);
            }
            // The noise-correction rule and its restart entry exist only when the parameter is
            // present, which matches the null check in OnSetup.
            if (m_noiseFloorExtension != null)
            {
                DependencyResolver.Add(new NoiseCorrectionDepInfo(DataDictionary));
                nonClippingAutorestartListDepInfos.Add(typeof(NoiseCorrectionDepInfo).Name);
            }

            DependencyResolver.Add(new CurrentCFMinMaxDepInfo(DataDictionary));
            DependencyResolver.Add(new EXMCFMinMaxDepInfo(DataDictionary));
            DependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
            // The dictionary entry is unboxed to Boolean. The same flag in
            // ConstructRelationWithMac adds the amplitude correction operation.
            if ((Boolean)DataDictionary["AmpcorLLAllowed"])
            {
                AmplitudeCorrectionUtilities.AddDepInfos(this, DependencyResolver);
            }

            DependencyResolver.Add(new ScpiViewSwitchDepInfo(DataDictionary.SafeGet<IParameter>(NameStrings.ViewSelect), "ScpiViewSwitchDepInfo"));

            // Maps view selection values to the view names registered at the top of this method.
            // Signal Track is passed separately as SigTrackViewName.
            Dictionary<Enum, string> viewMap = new Dictionary<Enum, string>();
            viewMap.Add(ViewSelect.Graphs, "Graphical");
            viewMap.Add(ViewSelect.Table, "Numerical");

            DependencyResolver.Add(
                new BriroDor.WpfDisplay.BasicDisplayUtil.WpfSigTrackViewSwitchDepInfo(
                DataDictionary, new string[] { "ScpiViewSwitchDepInfo", typeof(SignalTrackingDepInfo).Name })
            {
                Measinfo = this.MeasurementInfo,
                SigTrackViewName = "Signal Track",
                ViewSwitchDataKey = NameStrings.ViewSelect,
                ViewNameTable = viewMap
            });

            // A change reported by any rule named in the list aborts and restarts the measurement.
            // Init runs only after all rules, including this one, have been added.
            DependencyResolver.Add(new global::Common.DR.GeneralAbortAndRestartDepInfo(this, nonClippingAutorestartListDepInfos.ToArray()));
            DependencyResolver.Init();
            (DataDictionary as ISaveRecallable).Presetted += new EventHandler(DataDictionary_Presetted);
        }

        // This dependency is to disable Measurement Type if measurements is connected to Ext RF
        private void DataDictionary_Presetted(object sender, EventArgs e)
        {
            IEnumParameter inputPort = DataDictionary.SafeGet<IEnumParameter>(NameStrings.InputPort);
            // this check is require in case the enum is removed from database
            if (inputPort != null)
            {
                // Measurement type stays editable only when the port is neither the external RF
                // input nor external downconversion. For example, selecting the external RF input
                // disables it.
                m_measType.Enabled = 
                    (!(inputPort.Value).Equals(SignalInput.EXTRFInput)) &&
                    (!(inputPort.Value).Equals(SignalInput.ExtDownconvert));
            }
        }

        // needed to hook in the necessity abort and restart
        private void SpotOffset_ExtMixBandValueChanged(object sender, EventArgs e)
        {
            // Skipped during state recall, so a recalled spot offset is not overwritten.
            // Otherwise, with the external RF input selected, a mixer band change returns spot
            // offset to its preset value.
            IEnumParameter inputPort = DataDictionary.SafeGet<IEnumParameter>(NameStrings.InputPort);
            if (!ParentApplication.IsStateRecalling)
            {
                if ((inputPort.Value).Equals(SignalInput.EXTRFInput))
                {
                    ((ISetting)DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.SpotOffset)).Preset();
                }
            }
        }
	    /// <summary>
	    /// Creates the MAC spot-frequency engine and the IQ acquisition engine for the named
	    /// application, then links engine completion to result processing. It also builds the setup
	    /// assistant and power ranging, and loads the hardware capability table before initializing
	    /// the engine. It must run before PrepareResources.
	    /// </summary>
	    public void ConstructRelationWithMac( string appName )
	    {
            IPhysicsRequestFactories physicsRequestFactories = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IPhysicsRequestFactories>();
            m_macFactory = MacMetaFactory.Create();
            // The created object is cast directly, so a factory result of another type throws
            // InvalidCastException here.
            m_macMeas = (BriroDor.MAC.SpotFrequency)
                m_macFactory.CreateMeasurement(
                    "BriroDor.MAC.SpotFrequency",
                    appName,
                    "MeasScience");
            //Adds the MAC measurement object the Parent ArrayManagerObserver's List
            ((BriroDor.MAC.MacEngineBase)m_macMeas).AddParentArrayManagerObserver(
                base.ArrayManagerObserver);

            // Engine completion calls OnMacCompleted, which signals ProcessResults; this is how an
            // acquisition reaches OnProcessResults.
            m_macMeas.Completed += new EventHandler(OnMacCompleted);

            int intValue = 0;
            // LO switching frequency detection is turned on only when the platform registry value
            // exists and equals 1. A missing key or any other value turns it off.
            if (RegHelper.TryGetKeyValue(RegistryKeys.PlatformConfig, "DetectLOSwitchingValue", out intValue) && intValue == 1)
            {
                m_macMeas.AutoDetectLOSwitchingFreq = true;
            }
            else
            {
                m_macMeas.AutoDetectLOSwitchingFreq = false;
            }


            // Operations are added in order: amplitude correction when allowed, then RF input
            // power range assignment when available. OnSetup runs them through Run.
            m_setupAssistant = new SetupAssistant(this, m_macMeas);

            if ((Boolean)DataDictionary["AmpcorLLAllowed"])
            {
                m_setupAssistant.AddOperation(new AmpcorAssignOperation(m_setupAssistant, (IAmpcorHandler)m_macMeas.AmpcorHandler));
            }
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }

            // The sync IQ engine gets the physics host name as its constructor argument and, when
            // created, joins the same array manager observer as the spot-frequency engine.
            m_commonIQAcq = (IMacSyncEngine)m_macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", new object[] { physicsRequestFactories.HostName });
            if (m_commonIQAcq != null)
            {
                m_commonIQAcq.AddParentArrayManagerObserver(base.ArrayManagerObserver);
            }

            // Auto ranging is enabled only when RF input power ranging is available, and then only
            // after the ranging object has been built.
            m_isAutoRangingEnabled = false;
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_AutoPowerRangingMop = new AutoPowerRanging(m_commonIQAcq, DataDictionary);
                AssertUtil.DebugAssert("Unable to create m_AutoPowerRangingMop in SpotFrequencyMeas.",
                    (m_AutoPowerRangingMop != null));
                m_isAutoRangingEnabled = true;
            }

            // Diagnostic defaults: a file source, simulation off, RF input and a local physics
            // source. The engine is pointed at the same physics host as the IQ engine.
            m_diagDataAcqParamGroup.BaseDirectory.Value = UserUtil.GetProgramFilesPath() + "\\Agilent\\SignalAnalysis\\Physics\\test\\SweptBucketData";
            m_diagDataAcqParamGroup.FileSourceName.Value = "SweptBucket.csv";
            m_diagDataAcqParamGroup.SimulationType = MAC.PhysicsEnums.SimulationType.SimOff;
            m_diagDataAcqParamGroup.SignalInput = Types.SignalInput.InputRf;
            m_diagDataAcqParamGroup.PhysicsSourceLocationType = MAC.PhysicsEnums.LocationType.Local;
            m_macMeas.PhysicsServerLocation = physicsRequestFactories.HostName;
            Hashtable platformDatabase = DataDictionary.SafeGet<Hashtable>(NameStrings.PlatformDatabase);
            // The LO mapping object supplies the phase-noise LO mode table. Each entry is
            // converted to the MAC enum for the HwRecommendedLoMode capability.
            BriroDor.PlatformDatabase.ILoMapping loMappingObject = (BriroDor.PlatformDatabase.ILoMapping)platformDatabase["LOMapping"];

            // make the conversion from regular enum to MAC enum
            List<MAC.PhysicsEnums.LOMode> macLOModeList = new List<MAC.PhysicsEnums.LOMode>();
            foreach (Agilent.Physics.LOMode modeItem in loMappingObject.PhaseNoiseLOModeTable)
            {
                macLOModeList.Add(MacEnumConverter.ToMacEnum(modeItem));
            }

            m_macMeas.HwCapabilityTable.Add("HwRecommendedLoMode", macLOModeList);

            // With the phase-noise option available, the LO mode switch frequency is the mapping's
            // best-phase-noise boundary. Without it, the switch frequency is the platform's
            // maximum frequency and a prefilter RBW limit is also set.
            if ((Boolean)platformDatabase[NameStrings.PhaseNoiseOptAvail])
            {
                m_macMeas.HwCapabilityTable.Add("HwLoModeSwitchFrequency", loMappingObject.BoundaryForBestPhaseNoise);
            }
            else
            {
                m_macMeas.HwCapabilityTable.Add("HwLoModeSwitchFrequency", (Double)platformDatabase[NameStrings.FreqMax]);

                // To minimize the "walking noise" when PFL is not available, we will not be using the preFilter nor clipping the noise floor in the RBW > 66MHz.  This is just a
                // bandaid to avoid the "walking noise".
                m_macMeas.HwCapabilityTable.Add("HwMaxRBWWithPreFilter", (Double)39e3); // P-34e3,L-39e3
            }

            m_macMeas.HwCapabilityTable.Add("HwMaxFrequency", platformDatabase[NameStrings.FreqMax]);
            m_macMeas.HwCapabilityTable.Add("HwMaxMechAtten", platformDatabase["MaxMechAttenuation"]);
            // Switch over to using sorted list instead of Hashtable for lookup of RBW Gauss NBW Factor
            m_macMeas.HwCapabilityTable.Add("HwGaussianRbwNoiseTable", new SortedList((Hashtable)platformDatabase[NameStrings.RbwGaussianNoiseBwFactor]));

            m_macMeas.HwCapabilityTable.Add("RFInputPowerRangingExists", IoUtils.RFInputPowerRangingAvailable);

            // Called last, after every capability entry has been added.
            m_macMeas.Initialize();


	    }

		/// <summary>
		/// Returns the external preamp gain only when both parameters exist and the selection is
		/// the preamp choice; otherwise it returns 0.0. OnSetup sends the result as
		/// AmplitudeAdjustment, so a 20 dB preamp selection sends 20.
		/// </summary>
		private double GetExtGainValue()
		{
			if (m_extGainValueSelection != null && m_extGainPreamp != null &&
				(m_extGainValueSelection.Value).Equals(ExtGain.ExternalGainPreampment))
			{
				return m_extGainPreamp.Value;
			}

			return 0.0;
		}

        /// <summary>
        /// Returns m_lock, the object OnProcessResults holds during a result update, so a caller
        /// that locks it waits for any update in progress.
        /// </summary>
        public object SyncRoot
        {
            get { return m_lock; }
        }

        #region Setting nonClipping paramter List
        /// <summary>
        /// Adds spot offset to the dictionary's non-clipping list only when external mixing is
        /// supported; otherwise the list is left unchanged.
        /// </summary>
        public void AddNonClippingParameters(Boolean supportsExternalMixing)
        {
            if (!supportsExternalMixing)
            {
                return;
            }

            DataDictionary.NonClippingList.Add(NameStrings.SpotOffset);
        }

		#endregion

        #region Overrides of MeasurementBase/MeasurementPanel

        /// <summary>
        /// Enables the engine, clears the pre-adjust flag and allocates the four traces filled with
        /// the double.MinValue no-data marker. It then zeroes the scalar results and connects the
        /// mixer band handlers and trigger events.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();
            m_macMeas.Enabled = true;
            m_preAdjustAtten = false;
            m_trace = new double[TRACE_LENGTH];
            m_traceAvg = new double[TRACE_LENGTH];
            m_deltaFreqTrace = new double[TRACE_LENGTH];
	        m_carrierPowerTrace = new double[TRACE_LENGTH];
            for (int i = 0; i < m_trace.Length; i++)
            {
                m_trace[i] = double.MinValue;
                m_traceAvg[i] = double.MinValue;
                m_deltaFreqTrace[i] = double.MinValue;
		        m_carrierPowerTrace[i] = double.MinValue;
            }
            m_carrierPower.Value = 0.0;
            m_ssbResult.Value = 0.0;
            m_ssbAvgResult.Value = 0.0;
            m_deltaFrequency.Value = 0.0;

            _eventConnMgr.ConnectEvents();
            _triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// Reverses PrepareResources: it disables the engine, drops the trace arrays and publishes
        /// empty lists, so fetch indexes 2 and 3 then return no points.
        /// </summary>
        public override void ReleaseResources()
        {
            m_macMeas.Enabled = false;
            m_trace = null;
            m_traceAvg = null;
            m_deltaFreqTrace = null;
	        m_carrierPowerTrace = null;
            m_resultTrace.Value = new ListValue(new Double[] { });
            m_resultAvgTrace.Value = new ListValue(new Double[] { });
			m_resultDeltaTrace.Value = new ListValue(new Double[] { });

            _eventConnMgr.DisconnectEvents();
            base.ReleaseResources();
        }
        
        /// <summary>
        /// Unsubscribes from engine completion before disposing the engines. The references are
        /// cleared whether or not disposing is true, and the base dispose runs last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_macMeas != null)
                {
                    m_macMeas.Completed -= new EventHandler(OnMacCompleted);
                    m_macMeas.Dispose();
                }
                if (m_commonIQAcq != null)
                {
                    m_commonIQAcq.Dispose();
                }
            }
            m_macMeas = null;
            m_commonIQAcq = null;
            base.Dispose(disposing);
        }


        /// <summary>
        /// Asks AttenParamFactory.AutoPowerRangingRequired whether ranging must run. If it must,
        /// the measured peak is returned and the enforce-auto-atten flag is cleared; otherwise the
        /// stored DetectedPeakPowerLevelRFBurstRel value is returned.
        /// </summary>
        protected double AutoPowerRanging()
        {
            Hashtable platformDatabase = DataDictionary.SafeGet<Hashtable>(NameStrings.PlatformDatabase);
            IEnumParameter preAdjustAtten = DataDictionary.SafeGet<IEnumParameter>(AttenParamFactory.PreAdjustAtten);
            IBooleanParameter enforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>(AttenParamFactory.EnforceAutoAtten);
            Boolean powerRangingNeeded = AttenParamFactory.AutoPowerRangingRequired(
                platformDatabase, enforceAutoAtten.Value, (PreAdjustAttenMethod)preAdjustAtten.Value, m_isAutoRangingEnabled);

            double rangingResult;
            if (powerRangingNeeded)
            {
                rangingResult = DoPowerRanging();
                enforceAutoAtten.Value = false;
            }
            else
            {
                rangingResult = DataDictionary.SafeGetValue<double>("DetectedPeakPowerLevelRFBurstRel");
            }

            return rangingResult;
        }

        /// <summary>
        /// Configures the ranging operation under the data lock from the RF center frequency and
        /// the tracking span. It then runs Operate outside the lock, stores the peak power in
        /// AutoCalcRFInputPowerRange and returns it.
        /// </summary>
        private double DoPowerRanging()
        {
            AutoPowerRanging.AutoRangeResults results;

            lock (DataObject.SyncRoot)
            {
                double span = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.TrackingSpan).Value;
                m_AutoPowerRangingMop.GeneralSetup(
                    MeasMode.SAMS,
                    FreqAdjUtilities.GetRFValue(m_centerFrequency),
                    false,
                    span);

                // CRs 18024, 18025
                // Note: spot frequency uses MAC's power ranging method which
                // has an acquisition time of 0.01 so we will update the acquisition
                // time to match that same rbw.
                m_AutoPowerRangingMop.AcquisitionTime = 0.01;
                m_AutoPowerRangingMop.PowerRangingMode = BriroDor.MAC.PowerRangingMode.SingleFrame;
            }

            results = m_AutoPowerRangingMop.Operate();
            DataDictionary.SafeGet<IDoubleParameter>(NameStrings.AutoCalcRFInputPowerRange).Value = results.PeakPower;
            return results.PeakPower;
        }

        /// <summary>
        /// Sets five auto flags to the same state between DeferResolve and Resolve, so the rules
        /// resolve after all five have changed. Only switching to auto posts the advisory message.
        /// </summary>
        public override void DoAutoCouple(CoupleType option)
        {
            bool newValue = (option == CoupleType.Auto);
            DependencyResolver.DeferResolve();
            IBooleanParameter sweepTimeAuto = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.SweepTimeAuto);
            IBooleanParameter vbwrbwRatioAuto = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.VbwRbwRatioAuto);
            IBooleanParameter trackingSpanAuto = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.TrackingSpanAuto);
            IBooleanParameter ssbAuto = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScalingSSB);
            IBooleanParameter deltaFreqAuto = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScalingDeltaFreq);
            sweepTimeAuto.Value = newValue;
            vbwrbwRatioAuto.Value = newValue;
            trackingSpanAuto.Value = newValue;
            ssbAuto.Value = newValue;
            deltaFreqAuto.Value = newValue;
            DependencyResolver.Resolve();

            if (m_messageService != null & newValue)
            {
                m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.GeneratedAutoCoupleComment));
            }
        }

        /// <summary>
        /// Captures the attenuator settings on leaving idle. OnSetup writes these back before each
        /// setup, so attenuation the engine changed during a setup does not carry over unless it
        /// has been copied into these fields.
        /// </summary>
        protected override void ExitIdle()
        {
            m_initialEAttenValue = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.ElecAtten).Value;
            m_initialMAttenValue = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.MechAtten).Value;
        }

        /// <summary>
        /// Runs optional power ranging, restores the captured attenuation and runs the setup
        /// assistant, then copies every setting into the engine under the data lock. The engine's
        /// Setup runs after the lock is released. Finally the traces are refilled with the no-data
        /// marker and the counts reset, so each setup starts new traces; the arrays from
        /// PrepareResources must exist.
        /// </summary>
        protected override void OnSetup()
        {
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                AutoPowerRanging();
            }

            lock (DataObject.SyncRoot)
            {
                // Restart is suppressed and the resolver disabled while attenuation is written
                // back. Total attenuation is computed at the carrier plus the spot offset, for
                // example 1 GHz plus 10 kHz gives 1.00001 GHz.
                m_suppressRestart = true;
                DependencyResolver.Disable();
                m_elecAtten.Value = m_initialEAttenValue;
                m_mechAtten.Value = m_initialMAttenValue;
                CommonUtils.SetTotalAttenValues(DataDictionary, m_mechAtten.Value, m_elecAtten.Value, m_secondInputAtten.Value,
                    m_centerFrequency.Value + m_spotOffset.Value);
                DependencyResolver.Enable();
                m_suppressRestart = false;
                m_setupAssistant.Run();


                InputOutputUtility.SetOutputValues(_dataDictionary, m_macMeas);

                ActiveDatabase activeDb = DataDictionary.SafeGet<ActiveDatabase>("ActiveDB");
                // Hardware frequency limits come from the active database entries CurrentCfHwMin
                // and CurrentCfHwMax, unboxed to double.
                m_macMeas.HWStartFrequency = (double)activeDb["CurrentCfHwMin"];
                m_macMeas.HWStopFrequency = (double)activeDb["CurrentCfHwMax"];

                m_macMeas.CenterFrequency = m_centerFrequency.Value;
                m_macMeas.ResolutionBW = m_rbw.Value;
                m_macMeas.Vbw = m_vbw.Value;
                m_macMeas.SweepTime = m_sweepTime.Value;
                m_macMeas.SpotOffset = m_spotOffset.Value;
                m_macMeas.CarrierTracking = m_carrierTracking.Value;
                m_macMeas.SearchSpan = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.TrackingSpan).Value;
                if (m_noiseFloorExtension != null)
                {
                    m_macMeas.NoiseCorrections = (Equals(m_noiseFloorExtension.Value, OnOffValue.On));
                }
                m_macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
                m_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);
                m_macMeas.AmplitudeAdjustment = GetExtGainValue();
                if (PhaseNoiseLicenseUtils.IsOptionBFPLicensed)
                {
                    m_macMeas.MinCarrierPower = this.DataDictionary.SafeGetValue<double>(NameStrings.MinCarrierPower);
                }

                IEnumParameter m_trackingAccuracy = DataDictionary.SafeGet<IEnumParameter>(NameStrings.TrackingAccuracy);
                // Tracking accuracy maps one to one onto the engine's Low, Medium and High; any
                // other value leaves SearchAccuracy unchanged.
                switch ((PhaseNoiseCommonStateFactory.TrackingAccuracy)m_trackingAccuracy.Value)
                {
                    case PhaseNoiseCommonStateFactory.TrackingAccuracy.Low:
                        {
                            m_macMeas.SearchAccuracy = CarrierTrackingEngine.Accuracy.Low;
                            break;
                        }
                    case PhaseNoiseCommonStateFactory.TrackingAccuracy.Medium:
                        {
                            m_macMeas.SearchAccuracy = CarrierTrackingEngine.Accuracy.Medium;
                            break;
                        }
                    case PhaseNoiseCommonStateFactory.TrackingAccuracy.High:
                        {
                            m_macMeas.SearchAccuracy = CarrierTrackingEngine.Accuracy.High;
                            break;
                        }
                }


                // External RF input: the preselector offset and electronic attenuation are zeroed,
                // the adjust method is Manual and the preamp is off. SSB runs also zero the
                // captured attenuation, so OnAbort and the next OnSetup restore zero.
                if (_inputSignal.Value.Equals(SignalInput.EXTRFInput))
                {
                    m_macMeas.PreSelectorOffset = 0.0;
                    m_macMeas.ElecAtten = 0.0;

                    // This is not sent to MAC, but just to initialize the port to know the value is invalid.
                    m_macMeas.MechAtten = 0.0;

                    m_macMeas.ElecAttenEnable = false;
                    m_macMeas.AttenAdjustMethod = CarrierTrackingEngine.AdjustMethod.Manual;

                    if ((m_measType.Value).Equals(MeasType.PhaseNoise))
                    {
                        m_macMeas.MeasurementType = MAC.SpotFrequency.MeasType.PhaseNoise;
                    }
                    else
                    {
                        m_macMeas.MeasurementType = MAC.SpotFrequency.MeasType.Ssb;
                        m_initialEAttenValue = 0.0;
                        m_initialMAttenValue = 0.0;
                    }
                    m_macMeas.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.PreAmpOff;
                }
                else
                {
                    // Internal input: attenuation and preselector values come from the dictionary,
                    // and the adjust method comes from the pre-adjust flag or the PreAdjustAtten
                    // setting.
                    m_macMeas.PreSelectorOffset = m_preSelectorAdjust.Value;
                    m_macMeas.ElecAtten = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.ElecAtten).Value;
                    m_macMeas.MechAtten = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.MechAtten).Value;
                    m_macMeas.ElecAttenEnable = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.ElecAttenState).Value;
                    m_macMeas.MechAttenStepSize = DataDictionary.SafeGet<IDoubleParameter>("Mechanical Atten Step Size").Value;
                    if (m_preAdjustAtten)
                    {
                        m_macMeas.AttenAdjustMethod = CarrierTrackingEngine.AdjustMethod.PreAdjust;
                    }
                    else
                    {
                        // SingleAttenuator is read only when the platform database contains it;
                        // when absent, it counts as false.
                        Boolean singleAttenuator = false;
                        Hashtable platformDatabase = DataDictionary.SafeGet<Hashtable>(NameStrings.PlatformDatabase);
                        if (platformDatabase.Contains("SingleAttenuator"))
                            singleAttenuator = (Boolean)platformDatabase["SingleAttenuator"];

                        // MechOnly uses PreAdjust. BothMechElec uses PreAdjust on
                        // single-attenuator platforms and Gradient otherwise. None uses Manual,
                        // and any other value leaves the method unchanged.
                        switch ((PreAdjustAttenMethod)DataDictionary.SafeGet<IEnumParameter>(AttenParamFactory.PreAdjustAtten).Value)
                        {
                            case PreAdjustAttenMethod.MechOnly:
                                m_macMeas.AttenAdjustMethod = CarrierTrackingEngine.AdjustMethod.PreAdjust;
                                break;
                            case PreAdjustAttenMethod.BothMechElec:
                                if (singleAttenuator)
                                {
                                    // When a single atten is being used for mech and elec,
                                    // you must preadjust the atten when doing atten for min clip
                                    m_macMeas.AttenAdjustMethod = CarrierTrackingEngine.AdjustMethod.PreAdjust;
                                }
                                else
                                {
                                    m_macMeas.AttenAdjustMethod = CarrierTrackingEngine.AdjustMethod.Gradient;
                                }
                                break;
                            case PreAdjustAttenMethod.None:
                                m_macMeas.AttenAdjustMethod = CarrierTrackingEngine.AdjustMethod.Manual;
                                break;
                        }

                    }
                    // SSB runs recapture the current attenuator values so OnAbort restores them;
                    // phase-noise runs instead take the engine's values in ExitSetup.
                    if ((m_measType.Value).Equals(MeasType.PhaseNoise))
                    {
                        m_macMeas.MeasurementType = MAC.SpotFrequency.MeasType.PhaseNoise;
                    }
                    else
                    {
                        m_macMeas.MeasurementType = MAC.SpotFrequency.MeasType.Ssb;
                        m_initialEAttenValue = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.ElecAtten).Value;
                        m_initialMAttenValue = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.MechAtten).Value;
                    }
                    // When the preamp is on, the Full band maps to PreAmpFull and any other band
                    // to PreAmpLow; when it is off, PreAmpOff is used.
                    if (m_internalPreampOnOff.Value)
                    {

                        if ((m_internalPreampBand.Value).Equals(PreampBand.Full))
                        {
                            m_macMeas.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.PreAmpFull;
                        }
                        else
                        {
                            m_macMeas.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.PreAmpLow;
                        }
                    }
                    else
                    {
                        m_macMeas.PreAmpMode = MAC.PhysicsEnums.PreAmpMode.PreAmpOff;
                    }
                }
				// When the measurement supports a second RF input, its attenuation is sent and the
				// adjust method is forced to Manual, overriding whatever was chosen above.
				if (InputOutputUtility.IsRfInput2SupportedByMeas(DataDictionary))
				{
					m_macMeas.SecondInputAtten = m_secondInputAtten.Value;
                    m_macMeas.AttenAdjustMethod = CarrierTrackingEngine.AdjustMethod.Manual;
				}
                TriggerUtils.SetMacParameters(m_macMeas, DataDictionary);
            }


            // Engine setup runs outside the data lock, and ExitSetup reads back what it found.
            m_macMeas.Setup();
            m_deltaFrequency.Value = 0;
            for (int i = 0; i < m_trace.Length; i++)
            {
                m_trace[i] = double.MinValue;
                m_traceAvg[i] = double.MinValue;
                m_deltaFreqTrace[i] = double.MinValue;
                m_carrierPowerTrace[i] = double.MinValue;
            }
            // Zeroing m_totalResultCount restarts the whole-run average, and zeroing
            // m_currentCount restarts trace filling at slot 0.
            m_totalResultCount = 0;
            m_currentCount = 0;
            m_resultsUpdated.Value = false;
        }

        /// <summary>
        /// Publishes the engine's status bits. If a carrier was found, it writes the engine's
        /// center frequency, carrier power and attenuation back into the parameters with restart
        /// suppressed; the center frequency also becomes the initial frequency that delta-frequency
        /// fetches are offset from. Finally it pulses a waiting AutoTune once the engine has
        /// AutoTune off.
        /// </summary>
        protected override void ExitSetup()
        {
            m_preAdjustAtten = false;

            ((IStatusBitsManager)_statusBitsManager).SetStatusBits(m_macMeas.StatusBits);

            if (m_macMeas.CarrierFound)
            {
                if ((m_measType.Value).Equals(MeasType.PhaseNoise))
                {
                    // Phase-noise runs keep the engine's attenuation as the value to restore at
                    // the next setup.
                    m_initialEAttenValue = m_macMeas.ElecAtten;
                    m_initialMAttenValue = m_macMeas.MechAtten;
                }
                lock (DataObject.SyncRoot)
                {
                    m_suppressRestart = true;
                    m_centerFrequency.Value = m_macMeas.CenterFrequency;
                    m_initialFrequency.Value = m_macMeas.CenterFrequency;
                    m_carrierPower.Value = m_macMeas.CarrierPower;
                    DependencyResolver.Disable();
                    m_mechAtten.Value = m_macMeas.MechAtten;
                    m_elecAtten.Value = m_macMeas.ElecAtten;
                    CommonUtils.SetTotalAttenValues(DataDictionary, m_macMeas.MechAtten, m_macMeas.ElecAtten, m_macMeas.SecondInputAtten,
                        m_centerFrequency.Value + m_spotOffset.Value);
                    DependencyResolver.Enable();
                    m_suppressRestart = false;
                }
            }

            // Monitor.Pulse wakes one thread waiting in AutoTune; with no waiter, the pulse has no
            // effect.
            if (!m_macMeas.AutoTune)
            {
                lock (m_autoTuneLock)
                {
                    Monitor.Pulse(m_autoTuneLock);
                }
            }
        }

        /// <summary>
        /// Starts the engine. Results are handled when the engine raises Completed and
        /// OnMacCompleted signals ProcessResults.
        /// </summary>
        protected override void OnAcquisition()
        {
            m_macMeas.Execute();
        }

        protected override void OnProcessResults()
        {
            ((IStatusBitsManager)_statusBitsManager).SetStatusBits(m_macMeas.StatusBits);
            // When no carrier was found, nothing is stored, the dirty marker is left alone and
            // results-updated is not set.
            if (m_macMeas.CarrierFound)
            {
                // m_lock is taken before DataObject.SyncRoot; taking both in the opposite order
                // elsewhere could deadlock against this.
                lock (m_lock)
                {
                    lock (DataObject.SyncRoot)
                    {
                        m_suppressRestart = true;
                        m_centerFrequency.Value = m_macMeas.CenterFrequency;
                        m_carrierPower.Value = m_macMeas.CarrierPower;
                        DependencyResolver.Disable();
                        CommonUtils.SetTotalAttenValues(DataDictionary, m_mechAtten.Value, m_elecAtten.Value, m_secondInputAtten.Value,
                            m_centerFrequency.Value + m_spotOffset.Value);
                        DependencyResolver.Enable();
                        m_suppressRestart = false;
                    }

                    // Counts carrier-found results since setup and serves as the count for the
                    // whole-run average below.
                    m_totalResultCount++;
                    // calculate averaged results
                    double tempDataPoint;
                    double tempDataPointAvged;
                    // The dB value is converted to linear power before averaging and back after,
                    // so power is averaged rather than dB. For example, an equal-weight average of
                    // -80 and -70 in power is 5.5e-8, about -72.6 dB, not -75.
                    double ssbInvlog = Math.Pow(10, m_macMeas.SSB / 10);
                    // With averaging on, the displayed value is the running average using the
                    // current AverageCounter; with it off, the raw SSB is shown.
                    if (AverageState.Value)
                    {
                        m_avgedResult = Averaging.DoAverage(ssbInvlog, m_avgedResult, AverageCounter.Value, Averaging.AverageType.Scalar);
                        tempDataPoint = 10 * Math.Log10(m_avgedResult);
                    }
                    else
                    {
                        tempDataPoint = m_macMeas.SSB;
                    }

                    m_totalAvgedResult = Averaging.DoAverage(ssbInvlog, m_totalAvgedResult, m_totalResultCount, Averaging.AverageType.Scalar);
                    tempDataPointAvged = 10 * Math.Log10(m_totalAvgedResult);

                    // store results
                    m_ssbResult.Value = tempDataPoint;
                    m_ssbAvgResult.Value = tempDataPointAvged;


                    // store result data points
                    if (m_currentCount == TRACE_LENGTH)
                    {
                        // The traces are full: Array.Copy shifts each one left by a slot, dropping
                        // the oldest point, and the new point goes into slot 100.
                        Array.Copy(m_trace, 1, m_trace, 0, m_trace.Length - 1);
                        Array.Copy(m_traceAvg, 1, m_traceAvg, 0, m_traceAvg.Length - 1);
				        Array.Copy(m_carrierPowerTrace, 1, m_carrierPowerTrace, 0, m_carrierPowerTrace.Length - 1);

                        m_trace[m_currentCount - 1] = tempDataPoint;
                        m_traceAvg[m_currentCount - 1] = tempDataPointAvged;
				        m_carrierPowerTrace[m_currentCount - 1] = m_macMeas.CarrierPower;
                    }
                    else
                    {
                        // Before the traces are full, the point goes at m_currentCount. While
                        // averaging is on, this slot is rewritten on each result until the index
                        // advances below.
                        m_trace[m_currentCount] = tempDataPoint;
                        m_traceAvg[m_currentCount] = tempDataPointAvged;
				        m_carrierPowerTrace[m_currentCount] = m_macMeas.CarrierPower;
                    }
                    // calculate delta frequency
                    if (m_carrierTracking.Value)
                    {
                        // Delta frequency is updated only with carrier tracking on; otherwise its
                        // value and trace keep their last contents.
                        if (AverageState.Value)
                        {
                            m_avgedDeltaFreq = Averaging.DoAverage(m_macMeas.DeltaFrequency, m_avgedDeltaFreq, AverageCounter.Value, Averaging.AverageType.Scalar);
                            m_deltaFrequency.Value = m_avgedDeltaFreq;
                        }
                        else
                        {
                            m_deltaFrequency.Value = m_macMeas.DeltaFrequency;
                        }

                        // store delta frequency data points
                        if (m_currentCount == TRACE_LENGTH)
                        {
                            // The delta trace scrolls like the others but stores the raw engine
                            // value, while the displayed delta may be averaged.
                            Array.Copy(m_deltaFreqTrace, 1, m_deltaFreqTrace, 0, m_deltaFreqTrace.Length - 1);
                            m_deltaFreqTrace[m_currentCount - 1] = m_macMeas.DeltaFrequency;
                        }
                        else
                        {
                            m_deltaFreqTrace[m_currentCount] = m_macMeas.DeltaFrequency;
                        }
                    }
                    // increment to ensure indexing
                    if (!AverageState.Value || AverageCounter.Value == AverageNumber.Value)
                    {
                        // The trace advances only when averaging is off or AverageCounter equals
                        // AverageNumber. With AverageNumber 10, slot 0 is rewritten until the
                        // counter reads 10, then the next result goes to slot 1. The index stops
                        // at TRACE_LENGTH, which switches the traces to scrolling.
                        if (m_currentCount < TRACE_LENGTH)
                        {
                            m_currentCount++;
                        }
                    }

                    // New ListValue wrappers are assigned on each result. m_carrierPowerTrace has
                    // no list parameter; fetch index 4 reads it directly.
                    m_resultTrace.Value = new ListValue(m_trace);
                    m_resultAvgTrace.Value = new ListValue(m_traceAvg);
                    m_resultDeltaTrace.Value = new ListValue(m_deltaFreqTrace);

                    IBooleanParameter autoScaleSSB = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScalingSSB);
                    if (autoScaleSSB.Value)
                    {
                        // Auto scaling reruns after each result while its flag is on. The flag is
                        // written true again afterwards, because the scale settings just changed
                        // are tied to it by the auto-scaling rules added in Initialize.
                        DoAutoScalingSSB();
                        autoScaleSSB.Value = true;
                    }
                    IBooleanParameter autoScaleDeltaFreq = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.AutoScalingDeltaFreq);
                    if (autoScaleDeltaFreq.Value)
                    {
                        DoAutScalingDeltaFreq();
                        autoScaleDeltaFreq.Value = true;
                    }
                }

                // Clears the dirty marker and sets results-updated once a carrier-found result has
                // been stored.
                _dirtyMarker.Value = false;
                m_resultsUpdated.Value = true;
            }
        }

        /// <summary>
        /// Keeps the SSB graph's ten-division window when the trace's max is within two divisions
        /// of the top and its min within two of the bottom. Otherwise it sets the scale to one
        /// eighth of the data range and the reference one old division above the max. Example:
        /// reference -50 and scale 10 give a window of -150 to -50; a max of -30 lies above it, so
        /// with a min of -100 the scale becomes 8.75 and the reference -20.
        /// </summary>
        private void DoAutoScalingSSB()
        {
            Tuple<double, double> minMax = GetMinMax(m_trace);
            double min = minMax.Item1;
            double max = minMax.Item2;

            IDoubleParameter yRefValue = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.PhaseNoiseYRefValue);
            IDoubleParameter scalePerDiv = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.PhaseNoiseScalePerDiv);
            double yMin = yRefValue.Value - scalePerDiv.Value * 10;
            double yMax = yRefValue.Value;
            double tempScalePerDiv = scalePerDiv.Value;
            if (max > yMax ||
                max < yMax - scalePerDiv.Value * 2 ||
                min < yMin ||
                min > yMin + scalePerDiv.Value * 2)
            {
                yMin = min;
                yMax = max;
                scalePerDiv.Value = (yMax - yMin) / 8;
                yRefValue.Value = yMax + tempScalePerDiv;
            }
        }

        /// <summary>
        /// Applies the same test to a window of five divisions either side of the reference.
        /// Rescaling centers the reference between min and max and sets the scale to one eighth of
        /// the range. Example: reference 0 and scale 10 give -50 to 50; with a min of -2 and a max
        /// of 6 the max is below 30, so the reference becomes 2 and the scale 1.
        /// </summary>
        private void DoAutScalingDeltaFreq()
        {
            Tuple<double, double> minMax = GetMinMax(m_deltaFreqTrace);
            double min = minMax.Item1;
            double max = minMax.Item2;
            // A max of double.MinValue means no delta point has been stored yet, so scaling is
            // left as it is.
            if (max == double.MinValue)
            {
                return;
            }

            IDoubleParameter yRefValue = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.FreqDeltaYRefValue);
            IDoubleParameter scalePerDiv = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.FreqDeltaScalePerDiv);
            double yMin = yRefValue.Value - scalePerDiv.Value * 5;
            double yMax = yRefValue.Value + scalePerDiv.Value * 5;
            if (max > yMax ||
                max < yMax - scalePerDiv.Value * 2 ||
                min < yMin ||
                min > yMin + scalePerDiv.Value * 2)
            {
                yMin = min;
                yMax = max;
                yRefValue.Value = (yMin + yMax) / 2;
                scalePerDiv.Value = (yMax - yMin) / 8;
            }
        }

        /// <summary>
        /// Makes one pass over the trace. The max comparison passes over double.MinValue
        /// placeholders unless every slot holds one, and the min skips them explicitly. A trace
        /// with no data returns a min of double.MaxValue and a max of double.MinValue.
        /// </summary>
        private Tuple<double, double> GetMinMax(double[] trace)
        {
            double min = double.MaxValue;
            double max = double.MinValue;
            
            for (int i = 0; i < trace.Length; i++)
            {
                if (trace[i] > max)
                {
                    max = trace[i];
                }
                if (trace[i] != double.MinValue && trace[i] < min)
                {
                    min = trace[i];
                }
            }

            return new Tuple<double, double>(min, max);
        }

        /// <summary>
        /// Aborts the engine, then, under the data lock with restart suppressed, restores the
        /// captured attenuation for SSB runs and recomputes total attenuation for either type.
        /// Phase-noise runs keep the attenuation currently set.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            this.m_macMeas.Abort();
            lock (DataObject.SyncRoot)
            {
                m_suppressRestart = true;
                DependencyResolver.Disable();
                if (m_macMeas.MeasurementType == MAC.SpotFrequency.MeasType.Ssb)
                {
                    m_elecAtten.Value = m_initialEAttenValue;
                    m_mechAtten.Value = m_initialMAttenValue;
                }
                CommonUtils.SetTotalAttenValues(DataDictionary, m_mechAtten.Value, m_elecAtten.Value, m_secondInputAtten.Value,
                    m_centerFrequency.Value + m_spotOffset.Value);
                DependencyResolver.Enable();
                m_suppressRestart = false;
            }
        }

        /// <summary>
        /// Handler for the engine's Completed event; signalling ProcessResults leads to
        /// OnProcessResults.
        /// </summary>
        private void OnMacCompleted(object sender, EventArgs args)
        {
            SignalMeasControlEv(MeasControlEv.ProcessResults);
        }

        #region MeasReadFetch

        /// <summary>
        /// Answers read and fetch queries by index. Index 0 and any unknown index return NaN, 1
        /// returns six scalars, 2 the SSB trace, 3 the delta-frequency trace and 4 the carrier
        /// power trace. Empty trace slots marked double.MinValue become NaN.
        /// </summary>
        public ListValue UpdateMeasReadFetchData(int index)
        {
            switch (index)
            {
                case 0:
                    return new ListValue(double.NaN);
                case 1:
                    // Read Current :
                    double[] marker;
                    // The order is carrier power, center frequency, initial frequency, delta
                    // frequency, SSB and averaged SSB. The three power values are rounded to two
                    // decimals, so -80.456 becomes -80.46.
                    marker = new double[6];
                    // Note: Round the "HERE IS YOUR NUMBER" like the GUI does so that Inf measurement returns same value to user in each case.
                    marker[0] = Math.Round(m_carrierPower.Value, 2); //only 2 dec places are significant/per testplan sa behavior check
                    marker[1] = m_centerFrequency.Value;
                    marker[2] = m_initialFrequency.Value;
                    marker[3] = m_deltaFrequency.Value;
                    marker[4] = Math.Round(m_ssbResult.Value, 2); //only 2 dec places are significant/per testplan sa behavior check
                    marker[5] = Math.Round(m_ssbAvgResult.Value, 2); //only 2 dec places are significant/per testplan sa behavior check
                    return new ListValue(marker);
                case 2:
                    // Read Trace1
                    double[] trace1Value = new Double[m_resultTrace.Value.Length];
                    for (int i = 0; i < trace1Value.Length; i++)
                    {
                        double trace1Val = (Double)m_resultTrace.Value[i];
                        // Magic behavior from sa app...
                        if (trace1Val == Double.MinValue)
                        {
                            trace1Value[i] = Double.NaN;
                        }
                        else
                        {
                            trace1Value[i] = trace1Val;  // HERE IS YOUR NUMBER
                        }
                    }
                    return new ListValue(trace1Value);
                case 3:
                    // Read Trace2
                    double[] trace2Value = new Double[m_resultDeltaTrace.Value.Length];
                    for (int i = 0; i < trace2Value.Length; i++)
                    {
                        double trace2Val = (Double)m_resultDeltaTrace.Value[i];
                        // Magic behavior from sa app...
                        if (trace2Val == Double.MinValue)
                        {
                            trace2Value[i] = Double.NaN;
                        }
                        else
                        {
                            // Delta points are reported as absolute frequencies by adding the
                            // initial frequency. For example, an initial 1e9 and a delta of 150
                            // give 1000000150.
                            trace2Value[i] = m_initialFrequency.Value + trace2Val; // HERE IS YOUR NUMBER
                        }
                    }
                    return new ListValue(trace2Value);
                case 4:
                    // The carrier-power trace is read from the array, not a list parameter. After
                    // ReleaseResources has nulled it, an empty list is returned.
                    double[] carrierPowerTrace = m_carrierPowerTrace;
                    if (carrierPowerTrace == null)
                    {
                        return new ListValue(new Double[] { });
                    }
                    double[] trace3Value = new Double[carrierPowerTrace.Length];
                    for (int i = 0; i < trace3Value.Length; i++)
                    {
                        double trace3Val = carrierPowerTrace[i];
                        // Magic behavior from sa app...
                        if (trace3Val == Double.MinValue)
                        {
                            trace3Value[i] = Double.NaN;
                        }
                        else
                        {
                            trace3Value[i] = trace3Val; // HERE IS YOUR NUMBER
                        }
                    }
                    return new ListValue(trace3Value);

                default:
                    //read only one value
                    return new ListValue(double.NaN);
            }
        }

        #endregion

        /// <summary>
        /// Accepts indexes 0 to 4 with an x magnifier of 1 and real data. For StartFreq and
        /// StopFreq commands, indexes 0 and 1 are refused. For example, StartFreq with index 2
        /// returns true, with index 1 false, and any command with index 5 returns false.
        /// </summary>
        protected override bool GetCalcDataParameters(
            CalcDataCommandType commandType,
            int index,
            out double xMagnifier,
            out bool isComplex)
        {
            // Return false for x spacing indexes not supported by this meas - they would never be valid to return.
            // Return true for valid indexes only.
            // Fill in the x magnifier & complex data values (or make defaults).
            xMagnifier = 1.0d;
            isComplex = false;
            bool returnResult;
            if (index >= 0 && index <= 4)
            {
                returnResult = true;
            }
            else
            {
                returnResult = false;
            }

            // start stop freq can only return res trace
            if (commandType == CalcDataCommandType.StartFreq)
            {
                if (index == 0 || index == 1)
                {
                    returnResult = false;
                }
            }
            if (commandType == CalcDataCommandType.StopFreq)
            {
                if (index == 0 || index == 1)
                {
                    returnResult = false;
                }
            }

            return returnResult;
        }

		#endregion

        #region Diagnostic Data Acquisition SCPI

        /// <summary>
        /// Copies the physics source settings from the event arguments into the engine and
        /// restarts, so the next acquisition uses them.
        /// </summary>
        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            DiagAcqEventArgs args = e as DiagAcqEventArgs;

            m_macMeas.PhysicsLocationType = args.PhysicsSourceLocationType;
            m_macMeas.PhysicsSourceLocation = args.PhysicsSourceLocation;
            m_macMeas.PhysicsSimulationType = args.SimulationType;

            AbortAndRestart();
        }

        #endregion

        #region External Interface
        /// <summary>
        /// Sets the engine's AutoTune, marks results dirty and restarts, then waits on
        /// m_autoTuneLock for up to 10000 ms. Monitor.Wait releases the lock while waiting, which
        /// lets ExitSetup take it and pulse once the engine reports AutoTune off. The method
        /// returns the same way after a pulse or a timeout.
        /// </summary>
        public void AutoTune()
        {
            lock (m_autoTuneLock)
            {
                m_macMeas.AutoTune = true;
                _dirtyMarker.Value = true;
                AbortAndRestart(true);

                Monitor.Wait(m_autoTuneLock, 10000);
            }
        }

        /// <summary>
        /// A touch of the optimize-mech-atten setting starts a pre-adjusted restart.
        /// </summary>
        private void adjustAtten_DataTouched(object sender, EventArgs e)
        {
            PreAdjustAttenForMinClip();
        }

        /// <summary>
        /// Marks the next setup to use the PreAdjust attenuation method, marks results dirty and
        /// restarts the measurement.
        /// </summary>
        public void PreAdjustAttenForMinClip()
        {
            m_preAdjustAtten = true;
            _dirtyMarker.Value = true;
            AbortAndRestart(true);
        }

        /// <summary>
        /// Adapter that lets the parameterless restart serve as a ValueChanged handler.
        /// </summary>
        private void AbortAndRestart(object sender, EventArgs e)
        {
            AbortAndRestart();
        }
        #endregion


        /// <summary>
        /// Marks results dirty before calling the base restart. The whole call is skipped while
        /// m_suppressRestart is set, which is how the write-backs in setup, processing and abort
        /// avoid restarting the measurement.
        /// </summary>
        public override void AbortAndRestart()
        {
            if (!m_suppressRestart)
            {
                _dirtyMarker.Value = true;
                base.AbortAndRestart();
            }
        }

        /// <summary>
        /// After the base swap-in, the valid microwave path settings are refreshed from the
        /// implemented-band table in the dictionary.
        /// </summary>
        protected override void SwappedIn()
        {
            base.SwappedIn();
            Hashtable implBands = _dataDictionary.SafeGet<Hashtable>(NameStrings.MwPathImplemented);
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, implBands);
        }
    }
}
