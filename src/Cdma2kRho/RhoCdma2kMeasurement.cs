/*
 * Runs the composite rho modulation-accuracy measurement for cdma2000 base-station (BTS) and
 * mobile (MS) signals. It connects parameters in the shared data dictionary to a MAC demodulation
 * object and turns the MAC output into traces, markers and scalar results. The constructor
 * registers parameter factories, caches references, hooks change events and builds dependency
 * rules. ConstructRelationWithMac must run next, because setup, result and resource methods use
 * the MAC objects it creates. Each cycle, OnSetup may range the input and then pushes settings to
 * the MAC; OnAcquisition executes it; the MAC's Completed event resumes the state machine;
 * OnProcessResults checks the data volume and hands the data to the results generator.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files;
using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.MAC.Cdma2kDemodCommon;
using BriroDor.Measurements;
using BriroDor.Measurements.Interfaces;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.QpskEvm;
using BriroDor.Serialize;
using BriroDor.StateMachine;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.Common.MemoryManager;
using Common.DR;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.MAC.MiscEnums;
using BriroDor.MAC.PhysicsEnums;
using IYAutoScalingRequester = BriroDor.Measurements.Interfaces.IYAutoScalingRequester;

namespace BriroDor.Measurements.Cdma2kRho {

    /// <summary>
    /// Also serves as the IQ-capture measurement for its parent application and raises
    /// YAutoScalingRequested after each successful result pass so that views can rescale their Y
    /// axes.
    /// </summary>
    public class RhoCdma2kMeasurement : MeasurementBase, IIQCaptureMeasurement, IYAutoScalingRequester {

        /// <summary>
        /// Created in ConstructRelationWithMac and set to null in Dispose. Every setup,
        /// acquisition, fetch and result path dereferences it, so none of them may run before
        /// ConstructRelationWithMac or after Dispose.
        /// </summary>
        private RhoCdma2kMac m_MacMeas;
        /// <summary>
        /// Set in Initialize to the data container's dictionary. InitializeRefs reads through it,
        /// which is why the constructor calls Initialize before InitializeRefs.
        /// </summary>
        private IDataDictionary m_Data;
        private ResultsGenerator m_ResultsGenerator;
        private SetupAssistant m_setupAssistant;
        private IMessageService m_messageService;
        private RhoCdma2kMeasResultSerializer m_xsb;
        /// <summary>
        /// Set true by OnMacCompleted when a MAC run finishes. It is passed to the results
        /// generator and then cleared, so a results-only restart (for example after a limit change)
        /// reaches ResultsGenerator.Go with false.
        /// </summary>
        private bool m_isAcquisitionExecuted;
        /// <summary>
        /// One-shot flag: the Set method raises it and GetStatusForUpdate returns it and clears it
        /// in the same call.
        /// </summary>
        private bool m_statusForUpdate;
        public const int MARKER_NUM = 12;
        /// <summary>
        /// Starts true in the constructor, is set true again in OnAbort, and is cleared only by
        /// OnSetup. While it is true, OnProcessResults returns at once and produces no results.
        /// </summary>
        private bool m_isAborted;
        /// <summary>
        /// The three parameters below are created locally in InitializeDataObjects rather than
        /// fetched from a factory. The two trigger step values drive the step and knob increments
        /// of the baseband IQ trigger levels.
        /// </summary>
        private IDoubleParameter m_triggerStep;
        private IDoubleParameter m_triggerStepLevel;
        private IBooleanParameter m_adcDitherState;

        private PreselectorParamEvents _preselectorEvents;
        private TriggerParamEvents _triggerParamEvents;
        /// <summary>
        /// Platform capability table taken from the parent's dictionary under "PlatformDatabase".
        /// It is handed to several factories and to the MAC, and it is read for the maximum IF
        /// gain.
        /// </summary>
        private Hashtable m_Platform;
        private ParamGroupDiagAcq m_diagDataAcqParamGroup;

        private IFrequencyParameter m_CenterFreq;
        private IFrequencyParameter m_CenterFreqStep;
        private IBooleanParameter m_CenterFreqStepState;
        private IFrequencyParameter m_ifBw;
        private IEnumParameter<RadioDevice> m_radioDevice;
        private IRelativeAmplitudeParameter m_MechanicalAtten;
        private IDoubleParameter m_autoCalcMechAtten;
        private IBooleanParameter m_EnableElectricalAtten;
        private IRelativeAmplitudeParameter m_ElectricalAtten;
        private IDoubleParameter m_autoCalcElecAtten;
        private IBooleanParameter m_ElecAttBypass;
        private IBooleanParameter m_InternalPreamp;
        /// <summary>
        /// Assigned twice: first in CreateStateFactories, with a locally built fallback if the key
        /// is absent, and then again in InitializeRefs straight from the dictionary.
        /// </summary>
        private IEnumParameter m_PreAdjustAtten;
        private IEnumParameter m_OptAttenMinClip;
        private IBooleanParameter m_EnforceAutoAtten;
        private IRelativeAmplitudeParameter m_PeakToMeanRatio;
        private IBooleanParameter m_ElecAttenAvailable;
        private IEnumParameter m_refOscSrc;
        private IFrequencyParameter m_refFreq;
        private IEnumParameter m_rfSignalInput;
        private IEnumParameter m_inputCoupling;
        private IEnumParameter m_trigger1OutMode;
        private IEnumParameter m_trigger1OutPolarity;
        private IEnumParameter m_trigger2OutMode;
        private IEnumParameter m_trigger2OutPolarity;

        private IRelativeAmplitudeParameter m_extGainPreamp;
        private IRelativeAmplitudeParameter m_extGainMS;
        private IRelativeAmplitudeParameter m_extGainBTS;
        private IEnumParameter m_extGainValueSelection;

        private IIntParameter m_MeasInterval;
        private IEnumParameter m_SyncTypeBts;
        private IEnumParameter m_SpectrumInversion;
        private IBooleanParameter m_rrcFilter;
        private IDoubleParameter m_Alpha;
        private IFrequencyParameter m_ChipRate;
        private IBooleanParameter m_IfGain;
        private IBooleanParameter m_IfGainAuto;
        private IBooleanParameter m_MultiChannelEstimator;
        private IDoubleParameter m_LongCodeMaskMs;
        private IIntParameter m_PnOffset;
        private IEnumParameter m_Rc1Rc2;
        private IFrequencyParameter m_PreselAdjust;
        private IDoubleParameter m_RmsEvmLimit;
        private IDoubleParameter m_PeakEvmLimit;
        private IDoubleParameter m_RhoLimit;
        private IRelativeAmplitudeParameter m_PeakCdeLimit;
        private IBooleanParameter m_EvmResultIqOffset;
        private IRelativeAmplitudeParameter m_ActiveSetThreshold;
        private IBooleanParameter m_ActiveSetThresholdAuto;
        private ITimeParameter m_TimingErrorLimit;
        private IDoubleParameter m_PhaseErrorLimit;
        //Result
        private SAListParameterArray<float> m_MeasReadFetchResults;
        private SAListParameter<float> m_ScalarResults1;
        private SAListParameter<float> m_EvmVector;
        private SAListParameter<float> m_MagErrorVector;
        private SAListParameter<float> m_PhaseErrorVector;
        private SAListParameter<float> m_IqTraceVector;
        private SAListParameter<float> m_PassFailList;
        private SAListParameter<float> m_PowerTimingPhaseVector;
        /// <summary>
        /// These maximum absolute values of the error traces are handed to the Y scale-per-division
        /// dependency rules below.
        /// </summary>
        private IDoubleParameter m_MaxAbsValueOnMagErrorVr;
        private IDoubleParameter m_MaxAbsValueOnPhaseErrorVr;
        private IDoubleParameter m_MaxAbsValueOnEvmVr;

        private IEnumParameter m_ViewSwitch;
        private IIntParameter m_ViewSwitchNum;
        private IDoubleParameter m_yScaleDivMag;
        private IDoubleParameter m_yScaleDivPhase;
        private IDoubleParameter m_yScaleDivEvm;
        private IDoubleParameter m_yScaleRefMag;
        private IDoubleParameter m_yScaleRefPhase;
        private IDoubleParameter m_yScaleRefEvm;
        private IEnumParameter m_yScaleRefPosMag;
        private IEnumParameter m_yScaleRefPosPhase;
        private IEnumParameter m_yScaleRefPosEvm;
        private IBooleanParameter m_yScaleAutoMag;
        private IBooleanParameter m_yScaleAutoPhase;
        private IBooleanParameter m_yScaleAutoEvm;
        private IDoubleParameter m_xScaleDivMag;
        private IDoubleParameter m_xScaleDivPhase;
        private IDoubleParameter m_xScaleDivEvm;
        private IDoubleParameter m_xScaleRefMag;
        private IDoubleParameter m_xScaleRefPhase;
        private IDoubleParameter m_xScaleRefEvm;
        private IEnumParameter m_xScaleRefPosMag;
        private IEnumParameter m_xScaleRefPosPhase;
        private IEnumParameter m_xScaleRefPosEvm;
        private IBooleanParameter m_xScaleAutoMag;
        private IBooleanParameter m_xScaleAutoPhase;
        private IBooleanParameter m_xScaleAutoEvm;
        private IIntParameter m_ChipOffset;
        private IIntParameter m_IqChips;
        private IBooleanParameter m_FortyfiveDegRot;
        private IBooleanParameter m_FullVector;
        private IEnumParameter m_VecConstln;
        private IEnumParameter m_TimeOffsetUnit;

        private IEnumParameterArray m_markerType;
        private IEnumParameterArray m_markerTrace;
        private IIntParameterArray m_markerRefArray;
        private IDoubleParameterArray m_markerYArray;
        private IDoubleParameterArray m_markerXArray;
        private IBooleanParameterArray m_markerStateArray;
        private IDoubleParameterArray m_markerXIndexArray;
        private IBooleanParameter m_markerCoupling;
        private IDoubleParameterArray m_markerInChip;
        private IDoubleParameterArray m_markerAbsXArray;
        private IBooleanParameterArray m_isMarkerFctnOnArray;
        private IBooleanParameter m_isAnyMarkerOn;
        /// <summary>
        /// The fake center frequency, span and marker trace array are used as they stand by the
        /// marker dependency rules, next to the real marker arrays.
        /// </summary>
        private IDoubleParameter m_fakeCenterFreq;
        private IDoubleParameter m_fakeSpan;
        private IIntParameterArray m_fakeMarkerTraceArray;

        private IBooleanParameter m_isCaptureBufferValid;

        private IEnumParameter m_dataSource;
        private IBooleanParameter m_MPAdapterPreamp;

        private IBooleanParameter m_isAutoRangingEnabled;
        /// <summary>
        /// Holds the last peak power detected by auto attenuation, power ranging or front-end gain
        /// ranging. OnSetup passes its value to the trigger setup.
        /// </summary>
        private IDoubleParameter m_peakPowerHolder;

        /// <summary>
        /// Sync engine shared by the ranging operators. It stays null if the factory could not
        /// create it, and in that case no ranging operator exists.
        /// </summary>
        private IMacSyncEngine m_CommonIqAcq;
        private AutoAttenuator m_AutoAttenMop;

        private IRelativeAmplitudeParameter m_FeGain;
        private IEnumParameter m_FeGainMode;
        private AutoFeGain m_AutoFeGainMop;
        private AutoFeGain.AutoRangeResults m_AutoRangeResults;

        private AutoPowerRanging m_autoPowerRangingMop;
        private AutoPowerRanging.AutoRangeResults m_autoPowerRangingResults;

        /// <summary>
        /// Radio device in force at the last completed OnSetup. IsModeConsistent compares it with
        /// the current device, so OnSetup can re-initialize the MAC and OnProcessResults can skip
        /// results from a stale link direction.
        /// </summary>
        private RadioDevice m_RadioDevicePrevious;

        /// <summary>
        /// Exposes m_lock so that the result serializer created in ConstructMeasResult locks on the
        /// same object as MAC parameter updates and result processing.
        /// </summary>
        public object SyncRoot {
            get {
                return m_lock ;
            }
        }

        private object m_lock = new object();

        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerMax;
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextLower;
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextHigher;
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextLeft;
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextRight;
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerMin;
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerPkToPk;

        private AutoAttenuator.AttenAndMaxPowerValueResult m_AttenAndMaxPower;
        /// <summary>
        /// Reusable float buffer for raw IQ data. OnAllocateArraySegments reserves 200000 elements
        /// for it, the resource methods empty it, and fetch index 0 copies the MAC's raw IQ into
        /// it.
        /// </summary>
        private ArraySegmentEx<float> m_IqRawDataArray = new ArraySegmentEx<float>();

        protected bool m_isSyncError = false;

        protected double[] m_iqPolarTrace;


        /// <summary>
        /// Last rho and timing-error limits per radio device, swapped in and out by
        /// OnRadioDevice_ValueChanged. Their starting values equal the defaults applied there: rho
        /// 0.912 (BTS) and 0.944 (MS), timing 50 ns (BTS) and 10 ns (MS).
        /// </summary>
        private double lastRhoLimitsValue_BTS = 0.912;
        private double lastRhoLimitsValue_MS = 0.944;
        private double lastTimingErrorLimit_BTS = 0.050000e-6;
        private double lastTimingErrorLimit_MS = 0.010000e-6;

        /// <summary>
        /// Initializes a new instance of the RhoCdma2kMeasurement class.
        /// </summary>
        public RhoCdma2kMeasurement(string name, IApplication parent, Xsa.Measurement.Core.MeasConfig measConfig)
            : base(name, parent, measConfig) {

            // Construction order matters. Factories must populate the dictionary before
            // InitializeRefs reads it, Initialize must set m_Data first, and the event handlers
            // and the dependency resolver need every cached reference to be in place.
            this.InitializeComponent();
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            this.ScpiName = "RHO";
            this.DisplayName = "Mod Accuracy|(Composite Rho)";
            this.HelpContext = 26310;

            // A missing entry leaves m_Platform as whatever SafeGet yields; the factories below
            // receive it unchanged.
            this.m_Platform = parent.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            this.InitializeDataObjects();
            this.Initialize();
            this.CreateStateFactories();
            this.InitializeRefs();
            this.InitializeDataObjectEventHandlers();
            this.CreateMeasReadFetch();
            this.CreateDiagAckCommand();

            // Capture-buffer serialization is registered only when the parent application supports
            // IQ capture, under the buffer key "DataFloat".
            IIQCaptureApplication parentApp = this.ParentApplication as IIQCaptureApplication;
            if (parentApp != null) {
                CaptureBufferSerializerBase bufferSerializer = new CaptureBufferSerializerBase(this.ParentApplication.ApplicationInfo.ScpiName, parentApp, "DataFloat");
                this.DataSerializers.Add(DataContainerType.CaptureBuffer, bufferSerializer);
            }

            // Starting in the aborted state keeps OnProcessResults from generating results before
            // the first OnSetup.
            this.m_isAborted = true;
            this.BindTriggerLevelsToScalePerDiv();
        }

        /// <summary>
        /// Unsubscribes from Completed before disposing the MAC so that a late completion cannot
        /// call back into a disposed measurement. The references are nulled even when disposing is
        /// false.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (m_MacMeas != null) {
                    m_MacMeas.Completed -= OnMacCompleted;
                    m_MacMeas.Dispose();
                }

                if (m_CommonIqAcq != null) {
                    m_CommonIqAcq.Dispose();
                }
            }

            m_MacMeas = null;
            m_CommonIqAcq = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Saves the BBIQ range auto state to a shadow copy, which ReleaseResources restores. It
        /// also empties the raw IQ buffer and enables the MAC, so fetches after activation start
        /// from no data.
        /// </summary>
        public override void PrepareResources() {
			base.PrepareResources();
			m_ResultsGenerator.PrepareResources();
            BBIQRangeParamFactory.SaveRangeAutoShadow(this._dataDictionary);
			m_IqRawDataArray.Resize(0);
			m_MacMeas.Enabled = true;
            _triggerParamEvents.PrepareResources();
		}
		
		/// <summary>
		/// Mirrors PrepareResources in reverse: it restores the shadowed BBIQ range auto state,
		/// empties the raw IQ buffer, disables the MAC and calls the base class last.
		/// </summary>
		public override void ReleaseResources() {
			m_ResultsGenerator.ReleaseResources();
            BBIQRangeParamFactory.RestoreRangeAutoFromShadow(this._dataDictionary);

			m_IqRawDataArray.Resize(0);
			m_MacMeas.Enabled = false;
			base.ReleaseResources();
		}

        /// <summary>
        /// Initialize data object
        /// </summary>
        private void InitializeDataObjects() {
            // IF bandwidth defaults to 1.5 MHz within 0 to 100 MHz. Its value becomes the MAC
            // IFBW, the information bandwidth for ranging, and an input to the IF gain and band
            // dependency rules.
            m_ifBw = new FrequencyParameter();
            m_ifBw.Key = NameStrings.IfBw;
            m_ifBw.FormatString = "{0:A5} Hz";
            m_ifBw.MaxValue = 100e6;
            m_ifBw.MinValue = 0.0;
            m_ifBw.DefaultValue = 1.5e6;
            m_ifBw.Value = m_ifBw.DefaultValue;

            m_triggerStep = new RelativeAmplitudeParameter();
            m_triggerStep.Key = NameStrings.TriggerStep;
            m_triggerStep.DefaultValue = 1.0;
            m_triggerStep.Value = m_triggerStep.DefaultValue;

            m_triggerStepLevel = new RelativeAmplitudeParameter();
            m_triggerStepLevel.Key = NameStrings.TriggerStepLevel;
            m_triggerStepLevel.DefaultValue = 0.05;
            m_triggerStepLevel.Value = m_triggerStepLevel.DefaultValue;

            m_adcDitherState = new BooleanParameter();
            m_adcDitherState.Key = NameStrings.AdcDitherState;
            m_adcDitherState.DefaultValue = true;
            m_adcDitherState.Value = m_adcDitherState.DefaultValue;
        }

        /// <summary>
        /// Create state factories
        /// </summary>
        private void CreateStateFactories() {
            // Each factory added here registers its parameters in the dictionary. Every SafeGet
            // that follows a factory fetches parameters that factory created, so a fetch must not
            // be moved above its factory.
            StateFactoryManager factoryManager = new StateFactoryManager(this.DataDictionary, this.ScpiExtender);

            factoryManager.Add(new AverageStateFactoryQpsk(this.DataDictionary, ScpiName), true);

            _averageMode = this.DataDictionary.SafeGet<IExpRepeatParameter>("Average Mode");
            _averageNumber = this.DataDictionary.SafeGet<IIntParameter>("Average Number");
            _averageNumber.DisplayName = "Avg/Hold Number";

            // Averaging is forced to Repeat, both as its default and as its current value,
            // overriding whatever the averaging factory set.
            _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Repeat;
            _averageMode.Value = ExpRepeatParameter.ExpRepeat.Repeat;

            factoryManager.Add(new SenseParamFactory(m_Platform, this.ScpiName), true);
            factoryManager.Add(new AttenParamFactory(this.DataDictionary), true);
            factoryManager.Add(new FeGainStateFactory(this.DataDictionary), true);

            // Mechanical attenuation auto is turned off, both as its default and as its current
            // value, right after the attenuation factory creates it.
            this.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            this.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;

            m_CenterFreq = this.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            m_CenterFreqStep = this.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
            m_CenterFreqStepState = this.DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");

            m_ElectricalAtten = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            m_autoCalcElecAtten = this.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            m_EnableElectricalAtten = this.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            m_ElecAttBypass = this.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");

            m_MechanicalAtten = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_autoCalcMechAtten = this.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
            m_PreAdjustAtten = this._dataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            // When the dictionary has no pre-adjust parameter, a local enum parameter stands in so
            // that AutoAtten can still read a value.
            if (m_PreAdjustAtten == null) {
                m_PreAdjustAtten = new EnumParameter<PreAdjustAttenMethod>(true, null);
            }

            m_EnforceAutoAtten = this.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            m_ElecAttenAvailable = this.DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");

            m_FeGain = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            m_FeGainMode = this.DataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
            m_MPAdapterPreamp = this.DataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");

            m_InternalPreamp = this.DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            m_MeasInterval = this.DataDictionary.SafeGet<IIntParameter>("MeasInterval");
            m_SpectrumInversion = this.DataDictionary.SafeGet<IEnumParameter>("Spectrum Inversion");
            m_rrcFilter = this.DataDictionary.SafeGet<IBooleanParameter>("RRC Filter");
            m_Alpha = this.DataDictionary.SafeGet<IDoubleParameter>("Alpha");
            m_ChipRate = this.DataDictionary.SafeGet<IFrequencyParameter>("Chip Rate");
            m_IfGain = this.DataDictionary.SafeGet<IBooleanParameter>("IFGain");
            m_IfGainAuto = this.DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            m_MultiChannelEstimator = this.DataDictionary.SafeGet<IBooleanParameter>("Multi Channel Estimator");
            m_LongCodeMaskMs = this.DataDictionary.SafeGet<IDoubleParameter>("Long Code Mask");

            factoryManager.Add(new PreselectorParamStateFactory(this.DataDictionary), true);
            m_PreselAdjust = this.DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            _preselectorEvents = new PreselectorParamEvents(this.DataDictionary, this.EventsManager);

            factoryManager.Add(new CalcParamFactory(m_Platform, this.ScpiName), true);
            m_RmsEvmLimit = this.DataDictionary.SafeGet<IDoubleParameter>("RMS EVM Limit");
            m_PeakEvmLimit = this.DataDictionary.SafeGet<IDoubleParameter>("Peak EVM Limit");
            m_RhoLimit = this.DataDictionary.SafeGet<IDoubleParameter>("Rho (Composite) Limit");
            m_PeakCdeLimit = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak CDE Limit");
            m_EvmResultIqOffset = this.DataDictionary.SafeGet<IBooleanParameter>("EVM Result I/Q Offset Limit");
            m_ActiveSetThreshold = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Active Set Threshold");
            m_ActiveSetThresholdAuto = this.DataDictionary.SafeGet<IBooleanParameter>("Active Set Threshold Auto");
            m_TimingErrorLimit = this.DataDictionary.SafeGet<ITimeParameter>("Timing Error Limit");
            m_PhaseErrorLimit = this.DataDictionary.SafeGet<IDoubleParameter>("Phase Error Limit");

            factoryManager.Add(new Cdma2kParamFactory(m_Platform, this.ScpiName), true);
            m_SyncTypeBts = this.DataDictionary.SafeGet<IEnumParameter>("Sync Type");
            m_Rc1Rc2 = this.DataDictionary.SafeGet<IEnumParameter>("Radio Config");
            m_PnOffset = this.DataDictionary.SafeGet<IIntParameter>("PN Offset");

            // The trigger factory is told whether this configuration supports baseband IQ. The
            // dependency flags passed next select which trigger rules are added.
            factoryManager.Add(new TriggerParamFactory(_dataDictionary, ScpiName, MeasConfig.SupportBBIQ), true);
            _triggerParamEvents = new TriggerParamEvents(this.DataDictionary, this.EventsManager);
            TriggerDepFactory.AddDeps(this._dependencyResolver, this._dataDictionary, true, false, true, true);

            factoryManager.Add(new DisplayStateFactory(m_Platform, this.ScpiName), true);
            m_ViewSwitch = this.DataDictionary.SafeGet<IEnumParameter>("ViewSwitch");
            m_ViewSwitchNum = this.DataDictionary.SafeGet<IIntParameter>("ViewSwitchNum");
            m_IqChips = this.DataDictionary.SafeGet<IIntParameter>("IqChips");
            m_ChipOffset = this.DataDictionary.SafeGet<IIntParameter>("ChipOffset");
            m_FortyfiveDegRot = this.DataDictionary.SafeGet<IBooleanParameter>("45DegRot");
            m_FullVector = this.DataDictionary.SafeGet<IBooleanParameter>("FullVector");
            m_VecConstln = this.DataDictionary.SafeGet<IEnumParameter>("VecAndConstln");
            m_yScaleDivMag = this.DataDictionary.SafeGet<IDoubleParameter>("YScaleDivMag");
            m_yScaleDivPhase = this.DataDictionary.SafeGet<IDoubleParameter>("YScaleDivPhase");
            m_yScaleDivEvm = this.DataDictionary.SafeGet<IDoubleParameter>("YScaleDivEvm");
            m_yScaleRefMag = this.DataDictionary.SafeGet<IDoubleParameter>("YScaleRefMag");
            m_yScaleRefPhase = this.DataDictionary.SafeGet<IDoubleParameter>("YScaleRefPhase");
            m_yScaleRefEvm = this.DataDictionary.SafeGet<IDoubleParameter>("YScaleRefEvm");
            m_yScaleRefPosMag = this.DataDictionary.SafeGet<IEnumParameter>("YScaleRefPosMag");
            m_yScaleRefPosPhase = this.DataDictionary.SafeGet<IEnumParameter>("YScaleRefPosPhase");
            m_yScaleRefPosEvm = this.DataDictionary.SafeGet<IEnumParameter>("YScaleRefPosEvm");
            m_yScaleAutoMag = this.DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoMag");
            m_yScaleAutoPhase = this.DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoPhase");
            m_yScaleAutoEvm = this.DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoEvm");
            m_xScaleDivMag = this.DataDictionary.SafeGet<IDoubleParameter>("XScaleDivMag");
            m_xScaleDivPhase = this.DataDictionary.SafeGet<IDoubleParameter>("XScaleDivPhase");
            m_xScaleDivEvm = this.DataDictionary.SafeGet<IDoubleParameter>("XScaleDivEvm");
            m_xScaleRefMag = this.DataDictionary.SafeGet<IDoubleParameter>("XScaleRefMag");
            m_xScaleRefPhase = this.DataDictionary.SafeGet<IDoubleParameter>("XScaleRefPhase");
            m_xScaleRefEvm = this.DataDictionary.SafeGet<IDoubleParameter>("XScaleRefEvm");
            m_xScaleRefPosMag = this.DataDictionary.SafeGet<IEnumParameter>("XScaleRefPosMag");
            m_xScaleRefPosPhase = this.DataDictionary.SafeGet<IEnumParameter>("XScaleRefPosPhase");
            m_xScaleRefPosEvm = this.DataDictionary.SafeGet<IEnumParameter>("XScaleRefPosEvm");
            m_xScaleAutoMag = this.DataDictionary.SafeGet<IBooleanParameter>("XScaleAutoMag");
            m_xScaleAutoPhase = this.DataDictionary.SafeGet<IBooleanParameter>("XScaleAutoPhase");
            m_xScaleAutoEvm = this.DataDictionary.SafeGet<IBooleanParameter>("XScaleAutoEvm");
            m_TimeOffsetUnit = this.DataDictionary.SafeGet<IEnumParameter>("Time Offset Unit");

            factoryManager.Add(new ResultStateFactory(m_Platform), true);
            //Measurements Result
            m_MeasReadFetchResults = this.DataDictionary.SafeGet<SAListParameterArray<float>>("MEAS/READ/FETC Results");
            m_ScalarResults1 = this.DataDictionary.SafeGet<SAListParameter<float>>("Scalar Results n=1");
            m_EvmVector = this.DataDictionary.SafeGet<SAListParameter<float>>("EVM Vector");
            m_MagErrorVector = this.DataDictionary.SafeGet<SAListParameter<float>>("Mag Error Vector");
            m_PhaseErrorVector = this.DataDictionary.SafeGet<SAListParameter<float>>("Phase Error Vector");
            m_IqTraceVector = this.DataDictionary.SafeGet<SAListParameter<float>>("IQ Trace Vector");
            m_PassFailList = this.DataDictionary.SafeGet<SAListParameter<float>>("Pass/Fail List");
            m_PowerTimingPhaseVector = this.DataDictionary.SafeGet<SAListParameter<float>>("Power Timing Phase Results Vector");
            m_MaxAbsValueOnMagErrorVr = this.DataDictionary.SafeGet<IDoubleParameter>("MaxAbsValueOnMagErrorVr");
            m_MaxAbsValueOnPhaseErrorVr = this.DataDictionary.SafeGet<IDoubleParameter>("MaxAbsValueOnPhaseErrorVr");
            m_MaxAbsValueOnEvmVr = this.DataDictionary.SafeGet<IDoubleParameter>("MaxAbsValueOnEvmVr");

            // The marker factory receives this measurement itself, and the marker arrays fetched
            // afterwards all come from that factory.
            factoryManager.Add(new MarkerStateFactory(this), true);
            m_markerXArray = this.DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerAbsXArray = this.DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerAbsXPosition);
            m_markerXIndexArray = this.DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");
            m_markerYArray = this.DataDictionary.SafeGet<IDoubleParameterArray>("MarkerYValue");
            m_markerType = this.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTrace = this.DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_fakeMarkerTraceArray = this.DataDictionary.SafeGet<IIntParameterArray>(NameStrings.FakeMarkerTrace);
            m_markerRefArray = this.DataDictionary.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = this.DataDictionary.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerCoupling = this.DataDictionary.SafeGet<IBooleanParameter>("CoupleMarkers");
            m_isAnyMarkerOn = this.DataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsAnyMarkerOn);
            m_markerInChip = this.DataDictionary.SafeGet<IDoubleParameterArray>("MarkerChip");
            m_isMarkerFctnOnArray = this.DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.IsMarkerFctnOn);
            m_fakeCenterFreq = this.DataDictionary.SafeGet<IDoubleParameter>(NameStrings.FakeCenterFreq);
            m_fakeSpan = this.DataDictionary.SafeGet<IDoubleParameter>(NameStrings.FakeSpan);

            // Adds the BBIQ range parameters for the "RHO" measurement. PrepareResources and
            // ReleaseResources later save and restore their auto state.
            factoryManager.Add(new BBIQRangeParamFactory(this._dataDictionary, false, "RHO"), true);
            factoryManager.Add(new MicrowavePathStateFactory(this.DataDictionary), true);
        }

        protected void BindTriggerLevelsToScalePerDiv() {
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(this.DataDictionary, "BBIQ Mag Trigger Level", NameStrings.TriggerStep, true);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(this._dataDictionary, "BBIQ I Trigger Level", NameStrings.TriggerStepLevel, false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(this._dataDictionary, "BBIQ Q Trigger Level", NameStrings.TriggerStepLevel, false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(this._dataDictionary, "BBIQ I Input Trigger Level", NameStrings.TriggerStepLevel, false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(this._dataDictionary, "BBIQ Q Input Trigger Level", NameStrings.TriggerStepLevel, false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(this._dataDictionary, "BBIQ Aux Mag Trigger Level", NameStrings.TriggerStep, true);
        }

        /// <summary>
        /// Runs first in the constructor. It sets averaging to Repeat and marks both set-point
        /// parameters to save and recall with the measurement, with their SCPI command and query
        /// cleared to null.
        /// </summary>
        private void InitializeComponent() {
            _averageMode.FormattedValue = "Repeat";
            _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Repeat;
            _averageMode.Value = ExpRepeatParameter.ExpRepeat.Repeat;
            _numSetPoints.SaveRecallType = SaveRecallType.Measurement;
            ScpiExtender.SetScpiCommand(_numSetPoints, null);
            ScpiExtender.SetScpiQuery(_numSetPoints, null);
            _numSetPoints.Key = "Number of Set Points";
            _setPointCounter.SaveRecallType = SaveRecallType.Measurement;
            ScpiExtender.SetScpiCommand(_setPointCounter, null);
            ScpiExtender.SetScpiQuery(_setPointCounter, null);
            _setPointCounter.Key = "Counter of Set Points";
        }


        /// <summary>
        /// Create MeasReadFetch
        /// </summary>
        private void CreateMeasReadFetch() {
            // Registers seven fetchable results under the measurement's SCPI name. Each read calls
            // UpdateMeasReadFetchData with the requested index.
            _measReadFetch = new MeasReadFetch(ScpiName, 7, true, UpdateMeasReadFetchData);
        }

        /// <summary>
        /// Get corresponding measResults from m_MeasReadFetchResults.
        /// </summary>
        /// <param name="index">The index of m_MeasReadFetchResults.</param>
        /// <returns>The value of m_MeasReadFetchResults.</returns>
        /// <remarks>return 0 if the value equals null.</remarks>
        private ListValue UpdateMeasReadFetchData(int index) {
            // Index 0 is rebuilt on every call by copying the MAC's raw IQ into the reusable
            // buffer. Any other index returns its stored list, or a one-element list holding 0.0
            // when that list is null or empty; for example, fetching index 3 before any result
            // pass yields that single 0.0.
            if (index == 0) //"COMP_F"
            {
                m_MeasReadFetchResults[0].Value = ListValueUtil.CopyAndGetSAListValue<float, float>(m_MacMeas.IqRawDataVr, m_IqRawDataArray);
                return m_MeasReadFetchResults[0].Value;
            }
            else {
                if (m_MeasReadFetchResults[index].Value != null &&
                   m_MeasReadFetchResults[index].Value.Length != 0) {
                    return m_MeasReadFetchResults[index].Value;
                }
                else {
                    return new ListValue(0.0);
                }

            }
        }

        /// <summary>
        ///5887-APPL User documentation: Rho (Composite) Measurement "DIAG:DATA:ACQuisition".
        /// </summary>
        private void CreateDiagAckCommand() {
            m_diagDataAcqParamGroup = new ParamGroupDiagAcq(this.ScpiName);
            m_diagDataAcqParamGroup.ConnectScpi(this.ScpiExtender);
            m_diagDataAcqParamGroup.UpdateDiagAcqData += new EventHandler(DiagDataAcqParamGroup_UpdateDiagAcqData);
        }

        /// <summary>
        /// Accepts trace indices 0 through 7 only. Indices 1, 6 and 7 are refused for all-channel
        /// trace data, and index 0 is refused as well for unmarked all-channel data. For example,
        /// index 6 with AllChannelTraceData gives false, and index 0 gives true there but false
        /// with AllChannelTraceUnmarkedData.
        /// </summary>
        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex) {
            xMagnifier = GetXMagnifierOfTrace(index);
            isComplex = IsComplexTrace(index);
            bool isValid;
            isValid = ((index >= 0) && (index < 8));


            bool isARROIQ = ((index == 1) || (index == 6) || (index == 7));
            bool isARRODefined = (isARROIQ || (index == 0));

            if (commandType == CalcDataCommandType.AllChannelTraceData) {
                isValid &= !(isARROIQ);
            }
            if (commandType == CalcDataCommandType.AllChannelTraceUnmarkedData) {
                isValid &= !(isARRODefined);
            }
            return isValid;
        }

        protected virtual double GetXMagnifierOfTrace(int index) {
            double xMagnifier;
            switch (index) {
                case 0:
                    // Converts sample positions of the raw IQ trace into time units. For example,
                    // a sample time of 1e-7 s gives a magnifier of 1e7.
                    xMagnifier = 1.0 / m_MacMeas.SampleTime; // for IQ Raw ARBITRARY i.e 1/timeSampleRate.
                    break;
                default:
                    xMagnifier = 1.0; //For index 2,3,4,5
                    break;
            }

            return xMagnifier;
        }

        /// <summary>
        /// Only traces 0 and 5 are treated as complex; every other index, including those outside 0
        /// to 7, is real.
        /// </summary>
        protected virtual bool IsComplexTrace(int index) {
            bool isComplex;
            switch (index) {
                case 0:
                    isComplex = true;
                    break;
                case 2:
                    isComplex = false;
                    break;
                case 3:
                    isComplex = false;
                    break;
                case 4:
                    isComplex = false;
                    break;
                case 5:
                    isComplex = true;
                    break;
                case 6:
                    isComplex = false;
                    break;
                case 7:
                    isComplex = false;
                    break;
                default:
                    isComplex = false;
                    break;
            }

            return isComplex;
        }

        /// <summary>
        /// All rules below share DataObject.SyncRoot as the resolver's state lock, and Init runs
        /// only after every rule has been added, so new rules must be added above the final call.
        /// </summary>
        private void InitDependencyResolver() {
            this.DependencyResolver.Add(new BriroDor.Measurements.
                CodeDomainCdma2k.DeviceSelectionDepInfo(m_radioDevice));

            IFrequencyParameter mockspan = new FrequencyParameter();
            mockspan.Key = "dummySpan";
            mockspan.SaveRecallType = SaveRecallType.NotRequired;
            DependencyResolver.StateLock = DataObject.SyncRoot;
            DependencyResolver.Add(new RefOscDepInfo(this.DataDictionary));
            DependencyResolver.Add(new ExtFreqRefDepInfo(this.DataDictionary));
 
            // IF gain state is resolved from the auto flag, total attenuation, the internal
            // preamp, the center frequency and the local IF bandwidth parameter.
            DependencyResolver.Add(new IfGainAutoManDepInfo(m_IfGainAuto));
            DependencyResolver.Add(new IfGainStateDepInfo(m_IfGain, m_IfGainAuto, this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten"),
                                                     m_InternalPreamp, m_CenterFreq, m_ifBw));

            DependencyResolver.Add(new XAutoScalingMagErrorDepInfo(this.DataDictionary));
            DependencyResolver.Add(new XScaleDivMagErrorDepInfo(this.DataDictionary));
            DependencyResolver.Add(new XScaleRefMagErrorDepInfo(this.DataDictionary));
            DependencyResolver.Add(new XScaleRefPosMagErrorDepInfo(m_xScaleRefPosMag));
            DependencyResolver.Add(new XAutoScalingPhaseErrorDepInfo(this.DataDictionary));
            DependencyResolver.Add(new XScaleDivPhaseErrorDepInfo(this.DataDictionary));
            DependencyResolver.Add(new XScaleRefPhaseErrorDepInfo(this.DataDictionary));
            DependencyResolver.Add(new XScaleRefPosPhaseErrorDepInfo(m_xScaleRefPosPhase));
            DependencyResolver.Add(new XAutoScalingEvmDepInfo(this.DataDictionary));
            DependencyResolver.Add(new XScaleDivEvmDepInfo(this.DataDictionary));
            DependencyResolver.Add(new XScaleRefEvmDepInfo(this.DataDictionary));
            DependencyResolver.Add(new XScaleRefPosEvmDepInfo(m_xScaleRefPosEvm));


            // The chip offset and IQ chip count rules each receive both parameters, so a change to
            // either one re-checks the other.
            DependencyResolver.Add(new RhoChipOffsetDepInfo(m_ChipOffset, m_IqChips, new Type[] { typeof(IqChipsDepInfo) }));
            DependencyResolver.Add(new RhoIqChipsDepInfo(m_ChipOffset, m_IqChips, new Type[] { typeof(ChipOffsetDepInfo) }));
            DependencyResolver.Add(new TraceUpdatedDepInfo(this));
            // Each of the three error traces (magnitude, phase, EVM) gets the same set of Y rules:
            // auto, scale per division, reference and reference position. The per-division rule
            // also reads the trace's maximum absolute value.
            DependencyResolver.Add(new YAutoScalingMagErrorDepInfo(m_yScaleAutoMag));
            DependencyResolver.Add(new YScaleDivMagErrorDepInfo(m_yScaleDivMag, m_yScaleRefMag, m_yScaleRefPosMag, m_yScaleAutoMag, m_MaxAbsValueOnMagErrorVr));
            DependencyResolver.Add(new YScaleRefMagErrorDepInfo(m_yScaleRefMag, m_yScaleDivMag, m_yScaleRefPosMag, m_yScaleAutoMag));
            DependencyResolver.Add(new YScaleRefPosMagErrorDepInfo(m_yScaleRefPosMag));
            DependencyResolver.Add(new YAutoScalingPhaseErrorDepInfo(m_yScaleAutoPhase));
            DependencyResolver.Add(new YScaleDivPhaseErrorDepInfo(m_yScaleDivPhase, m_yScaleRefPhase, m_yScaleRefPosPhase, m_yScaleAutoPhase, m_MaxAbsValueOnPhaseErrorVr));
            DependencyResolver.Add(new YScaleRefPhaseErrorDepInfo(m_yScaleRefPhase, m_yScaleDivPhase, m_yScaleRefPosPhase, m_yScaleAutoPhase));
            DependencyResolver.Add(new YScaleRefPosPhaseErrorDepInfo(m_yScaleRefPosPhase));
            DependencyResolver.Add(new YAutoScalingEvmDepInfo(m_yScaleAutoEvm));
            DependencyResolver.Add(new YScaleDivEvmDepInfo(m_yScaleDivEvm, m_yScaleRefEvm, m_yScaleRefPosEvm, m_yScaleAutoEvm, m_MaxAbsValueOnEvmVr));
            DependencyResolver.Add(new YScaleRefEvmDepInfo(m_yScaleRefEvm, m_yScaleDivEvm, m_yScaleRefPosEvm, m_yScaleAutoEvm));
            DependencyResolver.Add(new YScaleRefPosEvmDepInfo(m_yScaleRefPosEvm));
            this._dependencyResolver.Add(new IsBandZeroDepInfo(this.DataDictionary, m_ifBw, new Type[] { typeof(CenterFreqDepInfo) }));

            DependencyResolver.Add(new ViewEnumDepInfo(m_ViewSwitch, m_ViewSwitchNum));
            DependencyResolver.Add(new ViewNumDepInfo(m_ViewSwitchNum, m_ViewSwitch));
            DependencyResolver.Add(new ResultTraceDepInfo(m_MeasReadFetchResults));
            DependencyResolver.Add(new MarkerCouplingDepInfo(m_markerAbsXArray, m_markerStateArray, m_markerCoupling));
            DependencyResolver.Add(new FakeMarkerTraceArrayDepInfo(m_markerTrace, m_fakeMarkerTraceArray, m_markerXArray, m_radioDevice));
            DependencyResolver.Add(new MarkerTraceArrayDepInfo(m_fakeMarkerTraceArray));
            DependencyResolver.Add(new MarkerStateArrayDepInfo(m_markerStateArray, m_markerYArray, m_markerXIndexArray, m_markerType));
            DependencyResolver.Add(new IsAnyMarkerOnDepInfo(m_isAnyMarkerOn, m_markerStateArray));

            // Marker Y values are derived from the fetch results using the marker position, trace,
            // type, reference and function state, plus the radio device and radio config, which
            // change the trace layouts.
            DependencyResolver.Add(new RhoMarkerYDepInfo(m_MeasReadFetchResults, m_markerYArray, m_markerAbsXArray, m_fakeMarkerTraceArray,
                                    m_markerStateArray, m_markerType, m_markerRefArray, m_isMarkerFctnOnArray,
                                    m_isAnyMarkerOn, m_fakeCenterFreq, m_fakeSpan, m_radioDevice, m_Rc1Rc2));
            DependencyResolver.Add(new RhoMarkerTypeArrayDepInfo(m_markerType, m_markerAbsXArray, m_markerXArray,
                                    m_markerRefArray, m_markerStateArray, m_markerCoupling, m_fakeCenterFreq, m_markerTrace));

            DependencyResolver.Add(new RhoMarkerAbsXArrayDepInfo(m_markerAbsXArray, m_markerXArray, m_markerXIndexArray, m_markerStateArray,
                                    m_fakeMarkerTraceArray, m_markerType, m_MeasReadFetchResults, m_markerRefArray,
                                    m_fakeCenterFreq, m_fakeSpan, m_radioDevice, m_Rc1Rc2));
            DependencyResolver.Add(new MarkerRelXArrayDepInfo(m_markerXArray, m_markerAbsXArray, m_markerType, m_markerRefArray));
            DependencyResolver.Add(new MarkerRelAbsResolveDepInfo(m_markerAbsXArray, m_markerXArray, m_markerType, m_markerRefArray));

            DependencyResolver.Add(new RhoMarkerXIndexArrayDepInfo(m_markerXIndexArray, m_markerAbsXArray, m_markerStateArray, m_fakeMarkerTraceArray,
                                    m_MeasReadFetchResults, m_isAnyMarkerOn, m_fakeCenterFreq, m_fakeSpan, m_radioDevice, m_Rc1Rc2));
            DependencyResolver.Add(new RelativeToArrayDepInfo(m_markerRefArray));
            DependencyResolver.Add(new MarkerInChipDepInfo(m_markerInChip, m_fakeMarkerTraceArray));

            // Any parameter covered by this rule aborts and restarts the measurement.
            DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, new Type[] { typeof(TriggerRestartDepInfo) }));

            DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            DependencyResolver.Add(new InternalPreampBandDepInfo(this.DataDictionary));
            DependencyResolver.Add(new ExtGainPreampDepInfo(this.DataDictionary));

            // Front-end gain rules, including their abort-and-restart rules, are added only when
            // the hardware offers front-end gain.
            if (IoUtils.FeGainAvailable()) {
                FeGainStateFactory.AddFeGainDepInfo(this.DataDictionary, DependencyResolver);
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(this.DataDictionary, DependencyResolver, this);
            }

            // These type lists are handed to the attenuation factory for the preamp and
            // electrical-attenuation rules.
            Type[] typesForPreampDepInfoList = new Type[] { typeof(CenterFreqDepInfo), typeof(InternalPreampOnOffDepInfo) };
            Type[] typesForElecAttenDepInfoList = new Type[] { typeof(CenterFreqDepInfo), typeof(ElecAttenOnDepInfo) };
            AttenParamFactory.AddAttenDepInfos(this.DataDictionary, this.DependencyResolver, m_ifBw,
                typesForPreampDepInfoList, typesForElecAttenDepInfoList);
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(this.DataDictionary, this.DependencyResolver, m_ifBw);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(this.DataDictionary, this.DependencyResolver, this, true);

            DependencyResolver.Add(new ActiveSetThresholdDepInfo(this.DataDictionary));
            DependencyResolver.Add(new ActiveSetThresholdAutoDepInfo(this.DataDictionary));

            DependencyResolver.Add(new SignalInputPortDepInfo(_dataDictionary));
            DependencyResolver.Add(new BbiqSignalInputDepInfo(_dataDictionary));
            BBIQRangeParamFactory.AddBbiqRangeDepInfos(_dataDictionary, _dependencyResolver);
            BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(_dataDictionary, _dependencyResolver, this);
            DependencyResolver.Add(new RhoAdcDitherStateDepInfo(this.DataDictionary));

            // The low-band switch bypass rule is built with the preamp and center-frequency rule
            // types in its list before being passed to the microwave path utility.
            Type[] typesForPreselectorDepInfoList = { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(CenterFreqIqMeasDepInfo) };
            MicrowavePathStateUtility.AddMACSpecificDepInfos(this.DependencyResolver, this, null, true, true,
                    new LowBandSwitchBypassDepInfo(this.DataDictionary, typesForPreselectorDepInfoList));

            DependencyResolver.Init();
        }

        public override void AddScpi(ScpiTree theTree) {
            base.AddScpi(theTree);
        }

        /// <summary>
        /// Sets m_Data after the base initialization; InitializeRefs, called right after this in
        /// the constructor, depends on it.
        /// </summary>
        protected override void Initialize() {
            base.Initialize();
            this._viewAdapter.InitializeDisplayTitle("Mod Accuracy", MeasurementViewAdapter.DisplayTitleScpi.RHO);
            m_Data = this.DataContainer.DataDictionary;
        }

        private void InitializeRefs() {
            m_radioDevice = m_Data.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            m_PeakToMeanRatio = m_Data.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
            m_OptAttenMinClip = m_Data.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            m_PreAdjustAtten = m_Data.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            this.m_peakPowerHolder = m_Data.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");

            // Auto ranging is turned off when the platform lacks a peak-to-mean ratio or an
            // optimize range parameter. This needs m_isAutoRangingEnabled, which is fetched here
            // and again in ConstructRelationWithMac.
            this.m_isAutoRangingEnabled = this._dataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
            if (m_PeakToMeanRatio == null || m_OptAttenMinClip == null) {
                this.m_isAutoRangingEnabled.Value = false;
            }

            m_dataSource = m_Data.SafeGet<IEnumParameter>("DataSource");
            m_isCaptureBufferValid = m_Data.SafeGet<IBooleanParameter>("IsCaptureBufferValid");
            // Seeding the previous device with the current one makes the first OnSetup treat the
            // mode as consistent, so the MAC keeps the initialization done in
            // ConstructRelationWithMac.
            m_RadioDevicePrevious = m_radioDevice.Value;
            m_refOscSrc = m_Data.SafeGet<IEnumParameter>("Reference Oscillator");
            m_refFreq = m_Data.SafeGet<IFrequencyParameter>("Ext. FreqRef");
            m_rfSignalInput = m_Data.SafeGet<IEnumParameter>("RF Signal Input");
            m_inputCoupling = m_Data.SafeGet<IEnumParameter>("Input Coupling");
            m_trigger1OutMode = m_Data.SafeGet<IEnumParameter>("Trig1Out");
            m_trigger1OutPolarity = m_Data.SafeGet<IEnumParameter>("Trig1OutPolarity");
            m_trigger2OutMode = m_Data.SafeGet<IEnumParameter>("Trig2Out");
            m_trigger2OutPolarity = m_Data.SafeGet<IEnumParameter>("Trig2OutPolarity");
            GetReferenceOfExtGains();
        }

        /// <summary>
        /// Copies the diagnostic data source settings to the MAC and, when the sync engine exists,
        /// to its named variables, so ranging acquisitions read from the same source. It then
        /// restarts the measurement so the new source takes effect.
        /// </summary>
        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e) {
            DiagAcqEventArgs evtArgs = e as DiagAcqEventArgs;
            m_MacMeas.PhysicsLocationType = evtArgs.PhysicsSourceLocationType;
            m_MacMeas.PhysicsSourceLocation = evtArgs.PhysicsSourceLocation;
            m_MacMeas.PhysicsSimulationType = evtArgs.SimulationType;

            if (m_CommonIqAcq != null) {
                m_CommonIqAcq.Variables["DataSourceLocation"].Value = evtArgs.PhysicsSourceLocation;
                m_CommonIqAcq.Variables["DataSourceLocationType"].Value = evtArgs.PhysicsSourceLocationType;
                m_CommonIqAcq.Variables["DataSourceSimulationType"].Value = evtArgs.SimulationType;
            }

            this.AbortAndRestart();
        }

        /// <summary>
        /// Parameter changes are split three ways. Those registered with the restart handler, or
        /// routed to restartMeasHandler, re-run setup and acquisition. Those routed to
        /// procResultsHandler (limits and display choices) only re-run result processing on the
        /// data already acquired.
        /// </summary>
        private void InitializeDataObjectEventHandlers() {

            // The optimize-range parameter may be absent on some platforms, so its handler is
            // hooked only when it exists.
            if (m_OptAttenMinClip != null) {
                m_OptAttenMinClip.DataTouched += new EventHandler(optAttenMinClip_DataTouched);
            }
            AttenParamFactory.RestartAttenParameterValueChanged += AbortAndRestartMeas;
            AttenParamFactory.InitializeEvents(this);

            m_radioDevice.ValueChanged += OnRadioDevice_ValueChanged;

            this.RegisterWithRestartHandler(m_CenterFreq);
            this.RegisterWithRestartHandler(m_InternalPreamp);
            this.RegisterWithRestartHandler(m_PnOffset);
            this.RegisterWithRestartHandler(m_SyncTypeBts);
            this.RegisterWithRestartHandler(m_Rc1Rc2);
            this.RegisterWithRestartHandler(m_SpectrumInversion);
            this.RegisterWithRestartHandler(m_rrcFilter);
            this.RegisterWithRestartHandler(m_Alpha);
            this.RegisterWithRestartHandler(m_ChipRate);

            this.RegisterWithRestartHandler(m_IfGain);

            this.RegisterWithRestartHandler(m_MultiChannelEstimator);
            this.RegisterWithRestartHandler(m_LongCodeMaskMs);
            this.RegisterWithRestartHandler(m_PreselAdjust);
            this.RegisterWithRestartHandler(m_dataSource);

            var procResultsHandler = new EventHandler(RestartProcessResults);
            var restartMeasHandler = new EventHandler(AbortAndRestartMeas);

            m_RmsEvmLimit.ValueChanged += procResultsHandler;
            m_PeakEvmLimit.ValueChanged += procResultsHandler;
            m_RhoLimit.ValueChanged += procResultsHandler;
            m_PeakCdeLimit.ValueChanged += procResultsHandler;
            m_TimingErrorLimit.ValueChanged += procResultsHandler;
            m_PhaseErrorLimit.ValueChanged += procResultsHandler;
            m_EvmResultIqOffset.ValueChanged += restartMeasHandler;
            m_ActiveSetThreshold.ValueChanged += restartMeasHandler;
            m_ActiveSetThresholdAuto.ValueChanged += restartMeasHandler;
            // A view switch only flags the display for update; it neither re-acquires nor
            // reprocesses.
            this.m_ViewSwitch.ValueChanged += ViewSwitch_ValueChanged;
            m_IqChips.ValueChanged += procResultsHandler;
            m_ChipOffset.ValueChanged += procResultsHandler;
            m_FortyfiveDegRot.ValueChanged += procResultsHandler;
            m_FullVector.ValueChanged += procResultsHandler;
            m_VecConstln.ValueChanged += procResultsHandler;
            m_TimeOffsetUnit.ValueChanged += procResultsHandler;

            this.m_rfSignalInput.ValueChanged += restartMeasHandler;
            this.m_inputCoupling.ValueChanged += AbortAndRestartMeas;

            //Those parameter affect Mac parameters(not available in phyics1.3).
            this.m_trigger1OutMode.ValueChanged += restartMeasHandler;
            this.m_trigger1OutPolarity.ValueChanged += restartMeasHandler;
            this.m_trigger2OutMode.ValueChanged += restartMeasHandler;
            this.m_trigger2OutPolarity.ValueChanged += restartMeasHandler;

            this.m_refOscSrc.ValueChanged += restartMeasHandler;
            this.m_refFreq.ValueChanged += restartMeasHandler;
            InitializeExtGainEvents();

            SubscribeToFrequencyChangeEvents(m_CenterFreq, m_ifBw);
            // The center-frequency step provider is built from the step value at this moment, as a
            // constant.
            m_CenterFreq.StepProvider = new ConstantStepProvider(m_CenterFreqStep.Value);

            // Caps the IQ chip window at 1536 and the chip offset at 1535, one below it. These are
            // set after the factories have created both parameters.
            this.m_IqChips.MaxValue = 1536;
            this.m_ChipOffset.MaxValue = 1535;

            // Runs last because the rules reference nearly every parameter cached above.
            InitDependencyResolver();
        }

        /// <summary>
        /// Hooks the three external-gain handlers only when the selection parameter exists. Each
        /// handler restarts only if its own gain is the one currently selected.
        /// </summary>
        private void InitializeExtGainEvents() {
            if (this.m_extGainValueSelection != null) {
                if (this.m_extGainPreamp != null) {
                    this.m_extGainPreamp.ValueChanged += new EventHandler(this.ExtGainPreamp_ValueChanged);
                }

                if (this.m_extGainMS != null) {
                    this.m_extGainMS.ValueChanged += new EventHandler(this.ExtGainMs_ValueChanged);
                }

                if (this.m_extGainBTS != null) {
                    this.m_extGainBTS.ValueChanged += new EventHandler(this.ExtGainBts_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Construct relation with mac.
        /// </summary>
        public void ConstructRelationWithMac(string appName) {
            // Must be called after construction and before the first setup. It creates the MAC,
            // the results generator, the sync engine with its ranging operators, and the setup
            // assistant, then registers the result serializer.
            MacFactory factory = MacMetaFactory.Create();
            var physicsRequestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            // The created measurement is cast straight to RhoCdma2kMac; its Completed event drives
            // OnMacCompleted.
            m_MacMeas = (RhoCdma2kMac)(factory.CreateMeasurement("BriroDor.MAC.RhoCdma2kMac", appName, "MeasScience"));
            m_MacMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);

            this.m_MacMeas.Completed += OnMacCompleted;

            m_ResultsGenerator = new ResultsGenerator(m_MacMeas, this._dataDictionary, this.m_messageService);
            m_ResultsGenerator.AddParentArrayManagerObserver(this.ArrayManagerObserver);
            // The auto-attenuation flag is fetched again here because the branch below may clear
            // it.
            m_isAutoRangingEnabled = this._dataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");

            // Without the sync engine no ranging operator exists, and auto ranging is disabled.
            // Otherwise auto front-end gain and power ranging are created when offered, and
            // attenuation always.
            m_CommonIqAcq = (IMacSyncEngine)factory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", physicsRequestFactories.HostName);
            if (m_CommonIqAcq != null) {
                m_CommonIqAcq.AddParentArrayManagerObserver(this.ArrayManagerObserver);

                if (IoUtils.AutoFeGainAvailable()) {
                    m_AutoFeGainMop = new AutoFeGain(m_CommonIqAcq, this._dataDictionary);
                }
                if (IoUtils.RFInputPowerRangingAvailable) {
                    m_autoPowerRangingMop = new AutoPowerRanging(m_CommonIqAcq, this._dataDictionary);
                }
                {
                    m_AutoAttenMop = new AutoAttenuator(m_CommonIqAcq, this._dataDictionary);
                    // Reports in debug builds if the attenuator operator is null; execution
                    // continues either way.
                    AssertUtil.DebugAssert("Unable to create m_AutoAttenMop in RhoCdma2KMeas.", m_AutoAttenMop != null);
                }
            }
            else {
                m_isAutoRangingEnabled.Value = false;
            }

            // The MAC receives the physics host, the platform table and the server service before
            // Initialize runs in plain demodulate mode.
            m_MacMeas.PhysicsServerLocation = physicsRequestFactories.HostName;
            m_MacMeas.PlatformDatabase = m_Platform;
            m_MacMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            m_MacMeas.InitializeMode = InitializeModeType.initializeDemodulate;
            m_MacMeas.Initialize();

            // The RF input power range assignment step is added only when the hardware supports RF
            // input power ranging, the same condition OnSetup uses for power ranging.
            this.m_setupAssistant = new SetupAssistant(this, m_MacMeas);
            if (IoUtils.RFInputPowerRangingAvailable) {
                this.m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }

            this.ConstructMeasResult();
        }

        /// <summary>
        /// The listed dictionary keys are the settings serialized alongside the measurement result.
        /// The serializer locks on SyncRoot, the same object that guards result processing.
        /// </summary>
        private void ConstructMeasResult() {
            var measResultList = new string[] {
                "Center Frequency",
                "Radio Device",
                "TotalAtten",
                "Electrical Atten Bypass",
                "Electrical Atten",
                "Electrical Atten Auto",
                "Electrical Atten State",
                "Mechanical Atten",
                "Mechanical Atten Auto",
                "IFGain",
                "IFGainAuto",
                "Internal Preamp",
                "Internal Preamp Band",
                "Internal Preamp Mode",
                "PreampHighBandGainDb",
                "PreampLowBandGainDb",
                "TriggerSource",
                "Video Trigger Delay",
                "Video Trigger Delay State",
                "Video Trigger Level",
                "Video Trigger Slope",
                "Line Trigger Delay",
                "Line Trigger Delay State",
                "Line Trigger Level",
                "Line Trigger Slope",
                "External1 Trigger Delay",
                "External1 Trigger Delay State",
                "External1 Trigger Level",
                "External1 Trigger Slope",
                "External2 Trigger Delay",
                "External2 Trigger Delay State",
                "External2 Trigger Level",
                "External2 Trigger Slope",
                "RFBurst Trigger Delay",
                "RFBurst Trigger Delay State",
                "RFBurst Trigger Level Abs",
                "RFBurst Trigger Level Rel",
                "RFBurst Trigger Level Type",
                "RFBurst Trigger Slope",
                "Periodic Timer Offset",
                "Periodic Timer Period",
                "Periodic Timer Sync Source",
                "Periodic Timer Trigger Delay",
                "Periodic Timer Trigger Delay State",
                "Automatic Trigger Time",
                "Automatic Trigger Time State",
                "Trigger Holdoff",
                "Trigger Holdoff State",
                "MeasInterval",
                "Spectrum Inversion",
                "Alpha",
                "Chip Rate",
                "Multi Channel Estimator",
                "Sync Type",
                "Radio Config",
                "Long Code Mask",
                "PN Offset",
                "RMS EVM Limit",
                "Peak EVM Limit",
                "Rho (Composite) Limit",
                "Peak CDE Limit",
                "EVM Result I/Q Offset Limit",
                "Active Set Threshold",
                "Active Set Threshold Auto",
                "Timing Error Limit",
                "Phase Error Limit",
                NameStrings.TriggerStep,
                NameStrings.TriggerStepLevel
            };
            m_xsb = new RhoCdma2kMeasResultSerializer(SyncRoot, measResultList, (Keysight.SA.Data.DataDictionary)this.DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName, "RHO");
            this.DataSerializers.Add(DataContainerType.MeasResult, m_xsb);
        }

        /// <summary>
        /// The front-end gain mode picks the ranging: Off runs auto attenuation; any mode that is
        /// neither Off nor Manual runs power ranging and/or front-end gain ranging, each only if
        /// the hardware offers it; Manual runs none. Ranging runs before the MAC settings are
        /// pushed because it updates the attenuation, gain and peak-power values that are pushed
        /// next.
        /// </summary>
        protected override void OnSetup() {

            this.m_isAborted = false;
            this.m_isAcquisitionExecuted = false;
            int totalNumSlots = this.GetTotalNumSlots();

            InputOutputUtility.SetOutputValues(this._dataDictionary, this.m_MacMeas);

            if ((ManualAutoOff)this.m_FeGainMode.Value == ManualAutoOff.Off) {
                this.AutoAtten();
            }
            else if ((ManualAutoOff)this.m_FeGainMode.Value != ManualAutoOff.Manual) {
				if (IoUtils.RFInputPowerRangingAvailable) {
                    this.AutoPowerRanging();
                }

                if (IoUtils.AutoFeGainAvailable()) {
                    this.AutoFeGain();
                }
            }

            // If the radio device changed since the last setup, the MAC is re-initialized for the
            // new link direction (BTS is downlink, MS uplink) in checked demodulate mode before
            // the other settings are applied.
            if (!IsModeConsistent()) {
                var radioDevice = m_radioDevice.Value;
                bool isBase = radioDevice == RadioDevice.BTS;
                if (isBase) {
                    m_MacMeas.RadioLink = "cdma2kDownlink";
                }
                else {
                    m_MacMeas.RadioLink = "cdma2kUplink";
                }
                m_MacMeas.InitializeMode = InitializeModeType.initializeDemodulateChecked;
                m_MacMeas.Initialize();
            }

            var iRange = this.DataDictionary.SafeGet<IEnumParameter>("BBIQ I Range");
            var qRange = this.DataDictionary.SafeGet<IEnumParameter>("BBIQ Q Range");
            m_MacMeas.BbiqIRange = (BbiqGainRange)iRange.Value;
            m_MacMeas.BbiqQRange = (BbiqGainRange)qRange.Value;

            if (this._dataDictionary.SafeGet<IBooleanParameter>(NameStrings.AdcDitherState).Value) {
                m_MacMeas.ADCDither = BriroDor.MAC.PhysicsEnums.AdcDither.On;
            }
            else {
                m_MacMeas.ADCDither = BriroDor.MAC.PhysicsEnums.AdcDither.Off;
            }

            // Trigger settings are derived from the peak power recorded by the ranging step above,
            // or the previous one if no ranging ran.
            BriroDor.Measurements.Misc.TriggerUtils.SetMacParameters(m_MacMeas, this.DataDictionary, m_peakPowerHolder.Value);

			// The MAC parameters are reset first, then the setup assistant runs its operations,
			// then the MAC setup executes. The radio device is recorded only after all of that, so
			// OnProcessResults matches results to this setup.
			this.ResetMacParametersOnSetup();
            this.m_setupAssistant.Run();

            this.m_MacMeas.Setup();

            this.m_RadioDevicePrevious = this.m_radioDevice.Value;
        }

        private bool IsModeConsistent() {
            if (m_RadioDevicePrevious == m_radioDevice.Value)
                return true;

            return false;
        }

        /// <summary>
        /// Pushes every demodulation setting to the MAC under m_lock, so result processing never
        /// runs against a half-updated configuration.
        /// </summary>
        private void ResetMacParametersOnSetup() {
            lock (this.m_lock) {
				RadioDevice radioDevice = this.m_radioDevice.Value;
                bool isBase = RhoCommon.IsBase(this.m_Data);

                m_MacMeas.IFTypeAuto = IFAutomationType.manual;
                m_MacMeas.PreFilterBW = 10e6;
                m_MacMeas.PreFilterEnable = PreFilterEnable.preFilterEnabled;
                m_MacMeas.IFBW = m_ifBw.Value;
                m_MacMeas.FilterShape = RBWType.Gaussian;
                if (IFPathStateHelpers.IsArbitrarySampleRateAvailable) {
                    m_MacMeas.ArbitrarySampleRate = true;
                }
                // External gain is sent as negative attenuation; for example, a selected gain of
                // 10 dB becomes an external attenuation of -10 dB.
                m_MacMeas.ExternalAtten = -GetExtGainValue();
                m_MacMeas.DataSource = GetDataSourceTypeValue((DataSourceSoapp)this.m_dataSource.Value);

                // The capture buffer and its table are handed over only when the parent supports
                // IQ capture and the buffer is flagged valid. For a physics source, acquisition
                // points are zeroed instead.
                if ((DataSourceSoapp)this.m_dataSource.Value == DataSourceSoapp.CaptureBuffer) {
                    IIQCaptureApplication iqCaptureApp = this.ParentApplication as IIQCaptureApplication;
                    if (iqCaptureApp != null && m_isCaptureBufferValid != null && m_isCaptureBufferValid.Value) {
                        m_MacMeas.CaptureBuffer = iqCaptureApp.CaptureBuffer;
                        m_MacMeas.SaveCaptureResults(iqCaptureApp.IQDataTable);
                    }
                }
                else {
                    m_MacMeas.AcquisitionPoints = 0; // invalidate capture buffer
                }

                // IF gain is either the platform's maximum in dB or 0; there is no intermediate
                // setting.
                if (m_IfGain.Value) {
					double maxIfGainInDb = m_Platform.SafeGet<double>("MaxIfGainInDb");
                    m_MacMeas.IFGain = maxIfGainInDb;
                }
                else {
                    m_MacMeas.IFGain = 0;
                }

                AssignOperationUtility.SetupCenterFrequency(m_MacMeas, this.DataDictionary["Center Frequency"] as IFrequencyParameter);
				m_MacMeas.ElecAttenuation = m_ElectricalAtten.Value;
                m_MacMeas.ElecAttenByPass = m_ElecAttBypass.Value;

                m_MacMeas.MechAttenuation = m_MechanicalAtten.Value;
                m_MacMeas.Preamp = this.m_InternalPreamp.Value;

                m_MacMeas.FeGain = m_FeGain.Value;
                m_MacMeas.FeGainMode = (ManualAutoOff)this.m_FeGainMode.Value;

                m_MacMeas.PreselectorOffset = m_PreselAdjust.Value;
                m_MacMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
                m_MacMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);

                m_MacMeas.LOMode = LOModeUtilities.LOModeForDemodMeas(this.m_Data, BriroDor.Types.PhaseNoiseOpt.opt1);

                if (isBase) {
                    m_MacMeas.RadioLink = "cdma2kDownlink";
                }
                else {
                    m_MacMeas.RadioLink = "cdma2kUplink";
                }

                m_MacMeas.TotalNumSlots = GetTotalNumSlots();
                m_MacMeas.DemodFlowMode = DemodFlowModeType.flowModeRadioConfiguration;

                // 5887-63122 BOG LTE/WCDMA/TD-SCDMA/NR/GSM Modulation Quality
                // Default value is level=7(max) for downlink, level=5(max) for CDMA2k uplink
                if (isBase) {
                    m_MacMeas.CodeLevelForPkCDE = 7;
                }
                else {
                    m_MacMeas.CodeLevelForPkCDE = 5;
                }

                m_MacMeas.SignalChipRate = (float)m_ChipRate.Value;

                // Spectral inversion is true for a NORMAL setting in two cases: on BTS, and on MS
                // with the CDMA2000 radio config. On MS with any other radio config, it is true
                // for an INVERT setting.
                SpectrumType spectrumType = (SpectrumType)m_SpectrumInversion.Value;
                if (isBase) {
                    m_MacMeas.SpectralInversion = spectrumType == SpectrumType.NORMAL;
                }
                else {
                    if ((m_Rc1Rc2.Value).Equals(RadioConfig.CDMA2000)) {
                        m_MacMeas.SpectralInversion = spectrumType == SpectrumType.NORMAL;
                    }
                    else {
                        m_MacMeas.SpectralInversion = spectrumType == SpectrumType.INVERT;
                    }
                }

                m_MacMeas.SyncWithInvertedSCH = true;

                m_MacMeas.UseMultiChannelEstimator = m_MultiChannelEstimator.Value;
                m_MacMeas.EvmIncludingIQOffset = m_EvmResultIqOffset.Value;

                m_MacMeas.MultiCarrierFilter = true;//(SYST:SWITCH:FIL <1>) in NG SW.

                //It should be SYST:SWIT:PolarLO for the case.

                int measSlotOffset = 0;
                // Analysis always uses an interval of 1 and an offset of 0 here.
                int measInterval = 1;
                m_MacMeas.DemodAnalysisPCGInterval = measInterval;
                m_MacMeas.DemodAnalysisPCGOffset = (int)measSlotOffset; // confirmed with SME that this is number of slot.

                // The maximum code level is 7 for BTS and 5 for MS. The minimum comes from the
                // results generator for the same link direction.
                int maxSpreadingCodeLevel = MaxSpreadingCodeLevel(isBase);
                m_MacMeas.MaximumCodeLevel = maxSpreadingCodeLevel;
                int minSpreadingCodeLevel = m_ResultsGenerator.MinSpreadingCodeLevel(isBase);

                if (isBase) {
                    m_MacMeas.MinimumCodeLevelDownlink = minSpreadingCodeLevel;
                }
                else {
                    m_MacMeas.MinimumCodeLevelUplink = minSpreadingCodeLevel;
                }

                if (m_ActiveSetThresholdAuto.Value) {
                    m_MacMeas.ActiveIDMode = 0; //mac property is auto
                }
                else {
                    m_MacMeas.ActiveIDMode = 2; //mac property is search

                    m_MacMeas.ActiveIDPowerThresholdInDB = (float)m_ActiveSetThreshold.Value; //for i1030a
                }

                // The receive filter is skipped exactly when the RRC filter parameter is off.
                m_MacMeas.SkipRxFilter = !m_rrcFilter.Value;
                m_MacMeas.Alpha = (float)m_Alpha.Value;

                // Link-specific flags: MS gets the sync slot format and pre-frequency estimation;
                // BTS gets SCH suppression; SCH projection runs only for BTS.
                if (!isBase) {
                    m_MacMeas.SyncSlotFormat = GetSlotFormatInText();
                }
                if (isBase) {
                    m_MacMeas.SuppressSCHFlag = true;
                }
                m_MacMeas.RunSCHProjection = isBase;
                if (!isBase) {
                    m_MacMeas.DoPreFrequencyEstimationFlag = true;
                }

                // Spec(S.4HSSB.768.8, pp.110): PN offset
                // Range: 0 to 511 for Base station measurement
                // Range: 0 to 32767 for Mobile measurement
                m_MacMeas.PnOffset = m_PnOffset.Value;

                // BTS uses the sync type setting, while MS uses the long code mask instead.
                if (isBase) {
                    m_MacMeas.SyncModeSelectionDownlink = (int)m_SyncTypeBts.Value;
                }
                else {
                    m_MacMeas.LongCodeMaskMs = m_LongCodeMaskMs.Value;
                }
                // Rc1Rc2State is false only for the CDMA2000 radio config and true for any other
                // value.
                bool Rc1Rc2State = true;
                if ((m_Rc1Rc2.Value).Equals(RadioConfig.CDMA2000)) {
                    Rc1Rc2State = false;
                }
                else {
                    Rc1Rc2State = true;
                }
                m_MacMeas.Rc1Rc2State = Rc1Rc2State;
            }
        }

        /// <summary>
        /// Runs auto attenuation only when the attenuation factory says it is required. Afterwards
        /// it clears the enforce flag so a forced run happens once, and it keeps the detected peak
        /// power for trigger setup.
        /// </summary>
        private void AutoAtten() {
            bool attenValid = AttenParamFactory.AutoAttenRequired(this.m_Platform, m_ElecAttenAvailable.Value,
                          m_EnableElectricalAtten.Value, m_EnforceAutoAtten.Value,
                          (PreAdjustAttenMethod)m_PreAdjustAtten.Value, m_InternalPreamp.Value,
                          this.m_isAutoRangingEnabled.Value);

            if (attenValid) {
                var attCombType = AttenParamFactory.GetAttenCombinationType(m_ElecAttenAvailable.Value,
                                m_EnableElectricalAtten.Value, m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_PreAdjustAtten.Value);
                DoAutoAttenation(attCombType);
                this.m_EnforceAutoAtten.Value = false;
                m_peakPowerHolder.Value = m_AttenAndMaxPower.PeakPower;
            }
        }

        /// <summary>
        /// Measures for 1 ms of IQ pairs at a 25 MHz IF bandwidth with average power search and a
        /// measured peak-to-mean ratio, starting from the current mechanical attenuation.
        /// </summary>
        private void DoAutoAttenation(AttenCombinationType attCombType) {
            this.m_AutoAttenMop.AcqDataType = AcquisitionDataType.IQPairs;
            this.m_AutoAttenMop.PowerSearchMode = PowerSearchModeType.modeAVG;
            this.m_AutoAttenMop.CentFreq = this.m_CenterFreq.Value;
            this.m_AutoAttenMop.IfBw = 25e6;
            this.m_AutoAttenMop.IqAcqTime = 1e-3;
            this.m_AutoAttenMop.MAttenInitValue = (double)this.m_MechanicalAtten.Value;
            this.m_AutoAttenMop.IfGainHigh = this.m_IfGain.Value;
            this.m_AutoAttenMop.InfoBw = m_ifBw.Value;
            this.m_AutoAttenMop.AttenCombination = attCombType;
            this.m_AutoAttenMop.IsDitherOn = false;
            this.m_AutoAttenMop.IsPartialCalc = false;

            this.m_AutoAttenMop.PeakToMeanMode = PeakToMeanType.Measured;
            this.m_AutoAttenMop.PeakToMeanRatio = m_PeakToMeanRatio.Value;
            this.m_AutoAttenMop.AmplitudeAdjustment = GetExtGainValue();

            m_AttenAndMaxPower = this.m_AutoAttenMop.Operate();

            // The computed attenuations are written back unless pre-adjust is MainOnly. Because
            // AutoAtten clears the enforce flag only after this method returns, a forced run still
            // writes the values even in MainOnly mode.
            lock (DataObject.SyncRoot) {
                if (!(this.m_PreAdjustAtten.Value).Equals(PreAdjustAttenMethod.MainOnly) || this.m_EnforceAutoAtten.Value) {
                    this.m_autoCalcElecAtten.Value = m_AttenAndMaxPower.EAttenValue;
                    this.m_autoCalcMechAtten.Value = m_AttenAndMaxPower.MAttenValue;
                }
            }
        }

        /// <summary>
        /// Returns without ranging if the operator was never created, which happens when front-end
        /// gain was unavailable or the sync engine was missing. Otherwise it ranges over 1 ms of IQ
        /// pairs at 25 MHz and writes back the front-end gain, the adapter preamp state and the
        /// peak power.
        /// </summary>
        protected void AutoFeGain() {
            if (this.m_AutoFeGainMop == null) {
                AssertUtil.DebugAssert("Unable to create m_AutoFeGainMop.", m_AutoFeGainMop != null);
                return;
            }

            // Parameter values are read under the data-object lock so they are consistent with
            // each other while the operator is configured.
            lock (DataObject.SyncRoot) {
                this.m_AutoFeGainMop.CentFreq = this.m_CenterFreq.Value;
                this.m_AutoFeGainMop.IfBw = 25e6;
                this.m_AutoFeGainMop.IfGainHigh = this.m_IfGain.Value;
                this.m_AutoFeGainMop.InfoBw = this.m_ifBw.Value;
                this.m_AutoFeGainMop.AmplitudeAdjustment = GetExtGainValue();
            }

            this.m_AutoFeGainMop.AcqDataType = AcquisitionDataType.IQPairs;
            this.m_AutoFeGainMop.IqAcqTime = 1e-3;

            this.m_AutoRangeResults = this.m_AutoFeGainMop.Operate();
            bool rangingSuccessful = this.m_AutoRangeResults.RangeSuccess;
            this.m_FeGain.Value = this.m_AutoRangeResults.FeGain;
            this.m_MPAdapterPreamp.Value = this.m_AutoRangeResults.MpaPreAmpState;
            this.m_peakPowerHolder.Value = this.m_AutoRangeResults.PeakPower;
        }

        /// <summary>
        /// Fetches its parameters from the dictionary each time and runs ranging only when the
        /// attenuation factory reports it is required. It then clears the enforce flag, so a forced
        /// range happens once.
        /// </summary>
        private void AutoPowerRanging() {
            Hashtable platformDB = this.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            IBooleanParameter enforceAutoAtten = this.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            IEnumParameter preAdjustAtten = this.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");

            bool required = AttenParamFactory.AutoPowerRangingRequired(platformDB, enforceAutoAtten.Value,
                 (PreAdjustAttenMethod)preAdjustAtten.Value, this.m_isAutoRangingEnabled.Value);

            if (required) {
                DoPowerRanging();
                enforceAutoAtten.Value = false;
                m_peakPowerHolder.Value = m_autoPowerRangingResults.PeakPower;
            }
        }

        /// <summary>
        /// Seeds the operator with the current RangeInDbm as its starting peak power, acquires for
        /// 1 ms, and stores the detected peak as the auto-calculated RF input power range.
        /// </summary>
        private void DoPowerRanging() {
            lock (DataObject.SyncRoot) {
                this.m_autoPowerRangingMop.GeneralSetup(MeasMode.CDMA2K, this.m_CenterFreq.Value, false, this.m_ifBw.Value);
                this.m_autoPowerRangingMop.AcquisitionTime = 0.001;
                this.m_autoPowerRangingMop.PeakPower = DataDictionary.SafeGetValue<double>("RangeInDbm");
            }

            this.m_autoPowerRangingResults = this.m_autoPowerRangingMop.Operate();
			var autoCalcRFInputPowerRange = this.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
			autoCalcRFInputPowerRange.Value = this.m_autoPowerRangingResults.PeakPower;
		}

        /// <summary>
        /// Setting the flag first makes any later OnProcessResults return without results until the
        /// next OnSetup clears it.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState) {
            this.m_isAborted = true;
            this.m_MacMeas.Abort();
        }

        /// <summary>
        /// Runs in normal execution mode. Completion is reported asynchronously through
        /// OnMacCompleted, which resumes the state machine.
        /// </summary>
        protected override void OnAcquisition() {
			this.m_MacMeas.DemodExecutionMode = DemodExecutionModeType.normal;
            this.m_MacMeas.Execute();
        }

        /// <summary>
        /// When an RF burst relative trigger is selected but the platform does not provide it, the
        /// trigger is applied to the raw IQ afterwards with 1 ms worth of extra samples. For
        /// example, a sample rate of 10e6 gives 10000 samples.
        /// </summary>
        protected override void ExitAcquisition() {
            if (TriggerUtils.IsRfBurstRel(this.DataDictionary)) {
                var platformDb = this.DataDictionary.SafeGet("PlatformDatabase") as Hashtable;
                if (!(bool)platformDb["RFBurst Trigger Rel Available"]) {
                    int addedSamplesToRecord = (int)(m_MacMeas.SampleRateSr * 1e-3);
                    TriggerUtils.AdjustRfBurstRel(this.m_MacMeas, this.DataDictionary, m_MacMeas.IqRawDataVr, addedSamplesToRecord, true);
                }
            }
        }

        /// <summary>
        /// Runs under m_lock. Results are skipped after an abort or when the radio device changed
        /// since setup. With too little data, invalid traces and an error message are produced
        /// instead. Otherwise the generator runs, and then the auto-scaling event and the display
        /// update flag follow.
        /// </summary>
        protected override void OnProcessResults() {
            lock (m_lock) {
                if (this.m_isAborted) {
                    return;
                }
                if (!IsModeConsistent()) {
                    return;
                }
                if (!this.IsResultReady()) {
                    this.m_ResultsGenerator.GenInvalidTraces();
                    if (this.m_messageService != null) {
                        this.m_messageService.PostErrorMsg((ScpiStatusNumber)(-200), CommonResources.NotEnoughDataAvailable);
                    }
                    return;
                }
                this.m_ResultsGenerator.Go(m_isAcquisitionExecuted);
                m_isAcquisitionExecuted = false;

                this.FireAutoScalingEvent();
                this.SetStatusForUpdate();
            }
            // The dirty marker is cleared even when the method returned early.
            this._dirtyMarker.Value = false;
        }

        /// <summary>
        /// Requires at least slots × 1536 × (sample rate / chip rate) acquired points and at least
        /// 1536 decision points. For example, with 1 slot and a sample rate of 2.4576e6 at a chip
        /// rate of 1.2288e6, 3072 points are needed.
        /// </summary>
        private bool IsResultReady() {
            int totalSlots = GetTotalNumSlots();
            double sampleRateOverChipRate = m_MacMeas.SampleRateSr / m_ChipRate.Value;
            int desiredIQRawDataSize = (int)(totalSlots * 1536 * (sampleRateOverChipRate));

            if (m_MacMeas.ActualAcquisitionPointsSr < desiredIQRawDataSize) {
                return false;
            }
            if (m_MacMeas.GlobalDecisionPointV == null || m_MacMeas.GlobalDecisionPointV.Length < 1536) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// After a sync error, the average counter is set straight to the average number.
        /// </summary>
        protected override void ExitProcessResults() {
            if (m_ResultsGenerator.IsSyncError) {
                AverageCounter.Value = AverageNumber.Value;
            }
        }

        public event EventHandler YAutoScalingRequested;

        /// <summary>
        /// Raised with null event arguments; listeners only need the sender.
        /// </summary>
        private void FireAutoScalingEvent() {
            if (YAutoScalingRequested != null) {
                YAutoScalingRequested.Invoke(this, null);
            }
        }

        /// <summary>
        /// After the base preset, electrical attenuation state is re-enabled so it is editable
        /// again.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e) {
            base.OnPresetting(sender, e);
            var electricalAttenState = this.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            electricalAttenState.Enabled = true;
        }

        /// <summary>
        /// Resolution is deferred so that the step-state, IF gain auto and active-set threshold
        /// auto changes resolve as one batch. An advisory message is posted when coupling is turned
        /// on, and the message line is cleared when it is turned off.
        /// </summary>
        public override void DoAutoCouple(CoupleType option) {
            bool isAuto = (option == CoupleType.AllCoupled);
            this.DependencyResolver.DeferResolve();
            this.m_CenterFreqStepState.Value = isAuto;
            this.m_IfGainAuto.Value = isAuto;
            this.m_ActiveSetThresholdAuto.Value = isAuto;
            this.DependencyResolver.Resolve();
            if (this.m_messageService != null) {
                if (isAuto) {
                    this.m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.CoupledSettingHaveBeenRecalculated));
                }
                else {
                    this.m_messageService.ClearMsgLine();
                }
            }
        }

        /// <summary>
        /// Copies the MAC status bits, marks that a fresh acquisition exists for the next result
        /// pass, and resumes the paused state machine.
        /// </summary>
        private void OnMacCompleted(object sender, EventArgs e) {
            ((IStatusBitsManager)this._statusBitsManager).SetStatusBits(this.m_MacMeas.StatusBits);
            this.m_isAcquisitionExecuted = true;
            this.SignalMeasControlEv(MeasControlEv.Resume);
        }

        protected override void OnAllocateArraySegments(object sender, EventArgs args) {
            base.OnAllocateArraySegments(sender, args);
            // Reserves 200000 floats for the raw IQ buffer but leaves its length at zero until a
            // fetch fills it.
            AllocSegment(m_IqRawDataArray, 200000).Resize(0);
        }

        #region AbortAndRestart
        //CallBack of Property ValueChanged
        private void AbortAndRestartMeas(object sender, EventArgs e) {
            // Used for changes that need new data: setup and acquisition run again.
            this.AbortAndRestart();
        }

        /// <summary>
        /// Used for changes that only affect how existing data is evaluated. Result processing
        /// reruns without a new acquisition, so m_isAcquisitionExecuted reaches the generator as
        /// false.
        /// </summary>
        private void RestartProcessResults(object sender, EventArgs e) {
            this.SignalMeasControlEv(MeasControlEv.RestartResults);
        }

        #endregion

        #region Sets up dependencies on onValueChanged event handlers

        /// <summary>
        /// Each external-gain handler restarts only when its gain is the one currently selected;
        /// editing an unselected gain has no effect on the running measurement.
        /// </summary>
        private void ExtGainPreamp_ValueChanged(object sender, EventArgs e) {
            if ((ExtGain)this.m_extGainValueSelection.Value == ExtGain.Preamp) {
                this.AbortAndRestart();
            }
        }

        private void ExtGainMs_ValueChanged(object sender, EventArgs e) {
            if ((ExtGain)this.m_extGainValueSelection.Value == ExtGain.MsDbm) {
                this.AbortAndRestart();
            }
        }

        private void ExtGainBts_ValueChanged(object sender, EventArgs e) {
            if ((ExtGain)this.m_extGainValueSelection.Value == ExtGain.BtsDbm) {
                this.AbortAndRestart();
            }
        }

        /// <summary>
        /// Runs after the device has already changed, so IsBase reflects the new device. On MS,
        /// markers on the CDP trace step by 0.5; all other markers step by 1.0 and have their X
        /// truncated to an integer, for example 3.5 becomes 3, with NaN left as is.
        /// </summary>
        private void OnRadioDevice_ValueChanged(object sender, EventArgs e) {
            for (int i = 0; i < MARKER_NUM; i++) {
                double step;
                //fix CDP(Mobile) marker x offset should be .5, BTS should be 1
                if ((MarkerTrace)this.m_markerTrace[i].Value == MarkerTrace.Cdp && m_radioDevice.Value == RadioDevice.MS) {
                    step = 0.5;
                }
                else {
                    step = 1.0;
                    if (!double.IsNaN(this.m_markerXArray[i].Value))
                        this.m_markerXArray[i].Value = (int)this.m_markerXArray[i].Value;
                }
                this.m_markerXArray[i].StepProvider = new ConstantStepProvider(step);
                this.m_markerXArray[i].RpgProvider = new ConstantStepProvider(step);
            }

            // Swaps the rho and timing limits per device. Switching to BTS stores the current
            // values as the MS ones and restores the last BTS ones. For example, an MS rho limit
            // of 0.95 is kept, BTS gets 0.912 at first, and switching back restores 0.95.
            if (this.IsBase()) {
                this.lastRhoLimitsValue_MS = this.m_RhoLimit.Value;
                this.m_RhoLimit.DefaultValue = 0.912;
                this.m_RhoLimit.Value = this.lastRhoLimitsValue_BTS;

                this.lastTimingErrorLimit_MS = this.m_TimingErrorLimit.Value;
                this.m_TimingErrorLimit.DefaultValue = 0.050000e-6;
                this.m_TimingErrorLimit.Value = this.lastTimingErrorLimit_BTS;
            }
            else {
                this.lastRhoLimitsValue_BTS = this.m_RhoLimit.Value;
                this.m_RhoLimit.DefaultValue = 0.944;
                this.m_RhoLimit.Value = this.lastRhoLimitsValue_MS;

                this.lastTimingErrorLimit_BTS = this.m_TimingErrorLimit.Value;
                this.m_TimingErrorLimit.DefaultValue = 0.010000e-6;
                this.m_TimingErrorLimit.Value = this.lastTimingErrorLimit_MS;
            }

            this.AbortAndRestart();
        }

        /// <summary>
        /// Touching the optimize-range setting forces auto attenuation at the next setup, even if
        /// it would not otherwise be required, and restarts.
        /// </summary>
        private void optAttenMinClip_DataTouched(object sender, EventArgs e) {
            this.m_EnforceAutoAtten.Value = true;
            this.AbortAndRestart(true);
        }

        private void ViewSwitch_ValueChanged(object sender, EventArgs e) {
            SetStatusForUpdate();
        }

        public void MarkerValueChanged(object sender, EventArgs e) {
            SetStatusForUpdate();
        }

        /// <summary>
        /// The marker peak-search methods forward to their events and do nothing when no handler is
        /// subscribed.
        /// </summary>
        public void MarkerMax(int markerNum) {
            if (OnMarkerMax != null)
                OnMarkerMax(markerNum);
        }

        public void MarkerNextLower(int markerNum) {
            if (OnMarkerNextLower != null)
                OnMarkerNextLower(markerNum);
        }

        public void MarkerNextHigher(int markerNum) {
            if (OnMarkerNextHigher != null)
                OnMarkerNextHigher(markerNum);
        }

        public void MarkerNextLeft(int markerNum) {
            if (OnMarkerNextLeft != null)
                OnMarkerNextLeft(markerNum);
        }

        public void MarkerNextRight(int markerNum) {
            if (OnMarkerNextRight != null)
                OnMarkerNextRight(markerNum);
        }

        public void MarkerMin(int markerNum) {
            if (OnMarkerMin != null)
                OnMarkerMin(markerNum);
        }

        public void MarkerPkToPk(int markerNum) {
            if (OnMarkerPkToPk != null)
                OnMarkerPkToPk(markerNum);
        }

        /// <summary>
        /// Switches every marker type off and flags the display for update.
        /// </summary>
        public void MarkerAOff() {            
            foreach (IEnumParameter e in this.m_markerType) {
                e.Value = BriroDor.Measurements.MarkerDepInfos.MarkerType.MarkerOff;
            }

            SetStatusForUpdate();
        }

        /// <summary>
        /// Pauses while it copies, and every exit path resumes. The IQ table is handed to the
        /// application before its keys are checked. Only when the float array holds at least two
        /// floats per acquired point is the capture buffer created or resized and filled; for
        /// example, 1000 points need 2000 floats.
        /// </summary>
        public void StoreRawdataToCaptureBuffer() {
            Pause();
            IIQCaptureApplication iqCaptureApp = this.ParentApplication as IIQCaptureApplication;
            if (iqCaptureApp == null) {
                Resume();
                return;
            }

            if (this.m_MacMeas.IQAcquisitionTable == null) {
                Resume();
                return;
            }

            iqCaptureApp.IQDataTable = this.m_MacMeas.IQAcquisitionTable;

            if (!this.m_MacMeas.IQAcquisitionTable.Contains("DataFloat") || !this.m_MacMeas.IQAcquisitionTable.Contains("ActualAcquisitionPoints")) {
                Resume();
                return;
            }

            float[] iqRawDataArray = this.m_MacMeas.IQAcquisitionTable["DataFloat"] as float[];
            int actualAcquisitionLength = (int)this.m_MacMeas.IQAcquisitionTable["ActualAcquisitionPoints"];

            if (iqRawDataArray != null && iqRawDataArray.Length >= actualAcquisitionLength * 2) {
                if (iqCaptureApp.CaptureBuffer == null) {
                    iqCaptureApp.CaptureBuffer = new Keysight.NativeMemory.Arrays.SingleArray(actualAcquisitionLength * 2);
                }
                iqCaptureApp.CaptureBuffer.Resize(actualAcquisitionLength * 2);
                Keysight.NativeMemory.Arrays.NativeArray.CopyFrom(iqCaptureApp.CaptureBuffer, iqRawDataArray, 0, 0, actualAcquisitionLength * 2, false);
                // After the copy, the table's "DataFloat" entry points at the capture buffer
                // rather than at the MAC's array.
                iqCaptureApp.IQDataTable["DataFloat"] = iqCaptureApp.CaptureBuffer;
            }
            Resume();
        }
        #endregion 
        public void SetStatusForUpdate() {
            this.m_statusForUpdate = true;
        }

        /// <summary>
        /// Read-and-clear: a second call without an intervening Set returns false.
        /// </summary>
        public bool GetStatusForUpdate() {
            bool statusForUpdate = this.m_statusForUpdate;
            this.m_statusForUpdate = false;
            return statusForUpdate;
        }

        private bool IsBase() {
            RadioDevice radioDevice = this.m_radioDevice.Value;
            return (radioDevice == RadioDevice.BTS) ? true : false;
        }

        /// <summary>
        /// BTS uses code level 7 and MS uses 5, matching the peak CDE code levels set during setup.
        /// </summary>
        private int MaxSpreadingCodeLevel(bool isBase) {
            int maximumCodeLevel;
            if (isBase) {
                maximumCodeLevel = 7;
            }
            else {
                maximumCodeLevel = 5;
            }

            return maximumCodeLevel;
        }
        /// <summary>
        /// Fixed at one slot; both the MAC slot count and the data-size check in IsResultReady use
        /// it.
        /// </summary>
        private int GetTotalNumSlots() {
            return 1;
        }

        /// <summary>
        /// Slot format sent to the MAC for MS sync.
        /// </summary>
        private string GetSlotFormatInText() {
            return "0";
        }

        /// <summary>
        /// Any of these may come back missing; GetExtGainValue and InitializeExtGainEvents handle
        /// that.
        /// </summary>
        private void GetReferenceOfExtGains() {
            this.m_extGainPreamp = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            this.m_extGainMS = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainMsDb");
            this.m_extGainBTS = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainBtsDb");
            this.m_extGainValueSelection = this.DataDictionary.SafeGet<IEnumParameter>("ExternalGainValueSelection");
        }

        /// <summary>
        /// Selects by the gain selection: Preamp gives the preamp gain, BtsDbm the BTS gain, and
        /// any other value the MS gain. Returns 0.0 when the selection or the chosen gain is
        /// missing.
        /// </summary>
        private double GetExtGainValue() {
            if (this.m_extGainValueSelection != null) {
                if ((ExtGain)this.m_extGainValueSelection.Value == ExtGain.Preamp) {
                    if (this.m_extGainPreamp == null) {
                        return 0.0;
                    }

                    return this.m_extGainPreamp.Value;
                }

                if ((ExtGain)this.m_extGainValueSelection.Value == ExtGain.BtsDbm) {
                    if (this.m_extGainBTS == null) {
                        return 0.0;
                    }

                    return this.m_extGainBTS.Value;
                }

                if (this.m_extGainMS == null) {
                    return 0.0;
                }

                return this.m_extGainMS.Value;
            }

            return 0.0;
        }

        /// <summary>
        /// Converts IQAPP DataSourceSoap enums into MAC DataSourceType enums
        /// </summary>
        /// <param name="dataSourceUi">IQApp datasource enum</param>
        /// <returns>MAC datasource enum</returns>
        private BriroDor.MAC.CaptureBufferEnums.DataSourceType GetDataSourceTypeValue(DataSourceSoapp dataSourceUi) {
            // Only Physics maps to Physics; every other value maps to CaptureBuffer.
            if (dataSourceUi == DataSourceSoapp.Physics) {
                return BriroDor.MAC.CaptureBufferEnums.DataSourceType.Physics;
            }
            return BriroDor.MAC.CaptureBufferEnums.DataSourceType.CaptureBuffer;
        }

        /// <summary>
        /// When the measurement is swapped in, the valid microwave path settings are refreshed
        /// against the paths the platform implements.
        /// </summary>
        protected override void SwappedIn() {
            base.SwappedIn();
            var implementedMicrowavePath = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, implementedMicrowavePath);
        }
    }
}
