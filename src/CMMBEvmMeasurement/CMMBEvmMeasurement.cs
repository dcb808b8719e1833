/*
 * Runs a CMMB modulation-accuracy measurement. It builds the measurement's parameters in the
 * shared data dictionary, pushes those settings to a MAC measurement object before each
 * acquisition, and turns the MAC outputs into scalar results, per-carrier traces and SCPI
 * read/fetch data. The measurement state machine sets the order: OnSetup runs optional auto
 * attenuation and configures the MAC, OnAcquisition starts it, OnMacCompleted flags completion and
 * signals the state machine, and OnProcessResults copies, derives, averages and limit-tests the
 * results under two locks. Results are shared through the data dictionary and the m_ResultsVectors
 * list, whose slot numbers are fixed by GetMacOutput, Average and UpdateMeasReadFetchData. A
 * frame-sync cycle started by SyncTrig spans two runs, carried by the SyncTrigFlag parameter and
 * the m_syncFrameFlag and m_decodeTS0Flag fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

using Common.DR;

using Agilent.TMFramework;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Vsa.Interfaces;


using MeasurementHardware = BriroDor.Application.MeasurementHardware;
using MemoryManager = Agilent.Common.MemoryManager;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.MAC;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements;
using BriroDor.Serialize;
using CaptureBufferEnums = BriroDor.MAC.CaptureBufferEnums;
using BriroDor.Data;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.CMMBEvmMeasurement
{
    /// <summary>
    /// CMMBEvmMeasurement class.
    /// </summary>
    public class CMMBEvmMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        /// <summary> Object used for synchronizing with MAC. </summary>
        private object m_lock = new object();

        /// <summary> When set to TRUE, it indicates that MAC is done. </summary>
        private bool m_AcqCompleted;

        /// <summary>
        /// Capacity, in floats, that PrepareResources reserves for every per-carrier and
        /// impulse-response buffer; GetMacOutput later sets their logical lengths from the lengths
        /// of the MAC output vectors.
        /// </summary>
        public const int MAX_CARRIER_NUM = 4096;

        private MemoryManager.ArraySegmentEx<float> m_IqRawData = new MemoryManager.ArraySegmentEx<float>();

        /// <summary>
        /// Reference constellation points as I/Q pairs, compacted in GetMacOutput so that only
        /// pairs passing the -999 and zero-I filter remain, then published as the "IqRef"
        /// parameter.
        /// </summary>
        private MemoryManager.ArraySegmentEx<float> m_ReferenceV = new MemoryManager.ArraySegmentEx<float>();
        /// <summary>
        /// Measured constellation points as I/Q pairs, compacted the same way as m_ReferenceV
        /// (without the zero-I test) and published into result vector 2.
        /// </summary>
        private MemoryManager.ArraySegmentEx<float> m_MeasuredV = new MemoryManager.ArraySegmentEx<float>();
        /// <summary>
        /// Channel impulse response in dB, one value per complex sample of the MAC's
        /// ImpulseResponseV, so its length is half the MAC vector length.
        /// </summary>
        private MemoryManager.ArraySegmentEx<float> m_ChannelImpulseResp = new MemoryManager.ArraySegmentEx<float>();
        /// <summary>
        /// The five buffers from here on hold the traces of the latest acquisition only; the
        /// matching _Avg buffers below receive either the running average or a plain copy,
        /// depending on the averaging state, and only the _Avg buffers are published as traces.
        /// </summary>
        private MemoryManager.ArraySegmentEx<float> m_EVMvsCarrier = new MemoryManager.ArraySegmentEx<float>();
        private MemoryManager.ArraySegmentEx<float> m_MERvsCarrier = new MemoryManager.ArraySegmentEx<float>();
        private MemoryManager.ArraySegmentEx<float> m_AmpvsFreqV = new MemoryManager.ArraySegmentEx<float>();
        private MemoryManager.ArraySegmentEx<float> m_PhasevsFreqV = new MemoryManager.ArraySegmentEx<float>();
        private MemoryManager.ArraySegmentEx<float> m_GDvsFreqV = new MemoryManager.ArraySegmentEx<float>();
        /// <summary>
        /// Averaged or copied traces that Average publishes into result vectors 3 to 7 and 9; each
        /// is resized together with its non-averaged partner in GetMacOutput, so both always share
        /// a length.
        /// </summary>
        private MemoryManager.ArraySegmentEx<float> m_EVMvsCarrier_Avg = new MemoryManager.ArraySegmentEx<float>();
        private MemoryManager.ArraySegmentEx<float> m_MERvsCarrier_Avg = new MemoryManager.ArraySegmentEx<float>();
        private MemoryManager.ArraySegmentEx<float> m_AmpvsFreqV_Avg = new MemoryManager.ArraySegmentEx<float>();
        private MemoryManager.ArraySegmentEx<float> m_PhasevsFreqV_Avg = new MemoryManager.ArraySegmentEx<float>();
        private MemoryManager.ArraySegmentEx<float> m_GDvsFreqV_Avg = new MemoryManager.ArraySegmentEx<float>();
        private MemoryManager.ArraySegmentEx<float> m_ChannelImpulseResp_Avg = new MemoryManager.ArraySegmentEx<float>();

        /// <summary>HashTable for platform database.</summary>
        private Hashtable m_platformDB;

        /// <summary> Data dictionary. </summary>
        private IDataDictionary m_data;

        /// <summary>
        /// Created in ConstructRelationWithMac. Setup, acquisition, abort and result processing all
        /// dereference it, so that method has to run before the measurement is set up; its
        /// Completed event drives OnMacCompleted.
        /// </summary>
        private BriroDor.MAC.CMMBEvmMac m_macMeas;
        /// <summary>
        /// Built in ConstructRelationWithMac with the RF input power range and amplitude correction
        /// operations, and run on every OnSetup after the parameters have been pushed to the MAC
        /// and before the MAC's own Setup.
        /// </summary>
        private SetupAssistant m_setupAssistant;
        private IMessageService m_messageService;
        /// <summary>
        /// Serializer for the measurement results table, created in ConstructMeasResult with the
        /// list of setting keys recorded alongside the results.
        /// </summary>
        private CMMBEvmMeasResultSerializer m_xsb;
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;
        private PreselectorParamEvents _preselectorEvents;
        private TriggerParamEvents _triggerParamEvents;
        private DiagAcqParamEventHandlers m_diagAcqParamsEvents;

        private IFrequencyParameter m_CenterFreq;
        private IFrequencyParameter m_centerFreqStep;
        private IBooleanParameter m_centerFreqStepState;
        protected IRelativeAmplitudeParameter m_MechAtten;
        protected IBooleanParameter m_ElecAttenOnOff;
        protected IRelativeAmplitudeParameter m_ElecAtten;
        protected IBooleanParameter m_ElecAttBypass;
        protected IEnumParameter m_PreAdjustAtten;
        protected IEnumParameter m_OptAttenMinClip;
        protected IRelativeAmplitudeParameter m_TotalAttenuation;
        protected IBooleanParameter m_ElecAttenAvailable;
        protected AutoAttenuator m_AutoAttenMop;
        protected IRelativeAmplitudeParameter m_PeakToMeanRatio;
        protected IBooleanParameter m_EnforceAutoAtten;
        /// <summary>
        /// Result of the last auto attenuation run; OnSetup hands its PeakPower to the trigger
        /// setup, and DoAutoAttenation copies its attenuation values back to the auto-calculated
        /// parameters.
        /// </summary>
        protected AutoAttenuator.AttenAndMaxPowerValueResult m_AttenAndMaxPower;
        protected IDoubleParameter m_AutoCalcElecAtten;
        protected IDoubleParameter m_AutoCalcMechAtten;
        private IRelativeAmplitudeParameter m_extGainPreamp;
        private IEnumParameter m_extGainValueSelection;
        private IFrequencyParameter m_PreselAdjust;
        protected IEnumParameter m_refOscSrc;
        protected IFrequencyParameter m_refFreq;
        private IEnumParameter m_dataSource;
        /// <summary>
        /// Only when this parameter exists and is true does SetupParametersToMac hand the
        /// application's capture buffer to the MAC in capture-buffer mode.
        /// </summary>
        private IBooleanParameter m_isCaptureBufferValid;
        /// <summary>
        /// SyncTrig resets this to 0. During a frame-trigger sync run, a value of 1 selects the 50
        /// ms periodic timer period; any other value selects 500 ms together with a 500 ms trigger
        /// holdoff.
        /// </summary>
        private IIntParameter m_resetPeriod_Count;
        /// <summary>
        /// Set during a sync run in SetupParametersToMac so that the following normal run asks the
        /// MAC to decode time slot 0 once; it is cleared when that request is made.
        /// </summary>
        private bool m_decodeTS0Flag;
        /// <summary>
        /// Result vectors shared with read/fetch: slot 0 and 1 are served specially by
        /// UpdateMeasReadFetchData, GetMacOutput fills slots 2 and 8, and Average fills slots 3 to
        /// 7 and 9.
        /// </summary>
        private SAListParameterArray<float> m_ResultsVectors;
        /// <summary>
        /// Per-slot fallback vectors returned by read/fetch when the matching result vector is
        /// empty or starts with negative infinity; OnSetup resets each to a single NaN.
        /// </summary>
        private SAListParameterArray<float> m_InvalidResults;
        /// <summary>
        /// Amplitude-versus-frequency statistics from GetMacOutput: peak and minimum in dB, their
        /// carrier positions relative to the centre, and the centre-carrier value they are compared
        /// with.
        /// </summary>
        private double m_AmpvsFreqMax;
        private int m_AmpvsFreqMaxPos;
        private double m_AmpvsFreqMin;
        private int m_AmpvsFreqMinPos;
        private double m_AmpvsFreqCF;
        private IBooleanParameter m_IfGainAutoMan;
        private IBooleanParameter m_IfGainOnOff;
        private IBooleanParameter m_adcDitherState;
        private bool m_JustDidAcq = false;
        /// <summary>
        /// Starts true and is set true again whenever the trigger source changes to frame trigger.
        /// While true with a frame or source A/B trigger, the sync advisory message is posted; the
        /// first sync run clears it.
        /// </summary>
        private bool m_syncFrameFlag = true;
        /// <summary>
        /// Linear power sum for the current and averaged channel power; ClearAverage resets only
        /// powerSumAvg.
        /// </summary>
        private double powerSum = 0;
        private double powerSumAvg = 0;
        /// <summary>
        /// Running averages for the scalar results, each updated in Average and zeroed by
        /// ClearAverage. The _tmp fields without Avg hold the latest value after conversion from dB
        /// to linear.
        /// </summary>
        private double EVMAvg_tmp = 0;
        private double MagErrAvg_tmp = 0;
        private double PhaseErrAvg_tmp = 0;
        private double FreqErrAvg_tmp = 0;
        /// <summary>
        /// Gain imbalance as a linear amplitude ratio, so averaging happens in the amplitude domain
        /// before converting back to dB.
        /// </summary>
        private double AI_tmp = 0;
        private double AIAvg_tmp = 0;
        private double QEAvg_tmp = 0;
        private double TimingSkewAvg_tmp = 0;
        private double TriggerDelayAvg_tmp = 0;
        private double DataMER_tmp = 0;
        private double DataMERAvg_tmp = 0;
        private double ContPilotMER_tmp = 0;
        private double ContPilotMERAvg_tmp = 0;
        private double ScatPilotMER_tmp = 0;
        private double ScatPilotMERAvg_tmp = 0;
        private double DataEVMAvg_tmp = 0;
        private double ContPilotEVMAvg_tmp = 0;
        private double ScatPilotEVMAvg_tmp = 0;
        /// <summary>
        /// Instance field reused as the loop counter of the trace loops in Average; other loops
        /// declare their own local i, which hides it.
        /// </summary>
        private int i;
        /// <summary>
        /// Added to 10·log10 of the mean I²+Q² to give ChannelPower in dBm; Average subtracts it
        /// again before converting back to linear power.
        /// </summary>
        public static readonly float VOLTS_SQ_TO_0DBM_FOR_50OHM = 10f;
        /// <summary>
        /// Starts true and is cleared by InitializeRefs when the peak-to-mean or optimize-range
        /// parameter is missing, and by CreateAutoAtten when no synchronous IQ engine was created;
        /// DoAutoAttenation does nothing while it is false.
        /// </summary>
        private bool m_IsAutoAtten = true;
        private IEnumParameter m_ViewType;
        private IIntParameter m_ViewTypeNum;
        private IDoubleParameter m_apertureForGD;
        private AutoAttenuator m_AutoAtten;
        /// <summary>
        /// Synchronous IQ acquisition engine used by the auto attenuator and updated by the
        /// diagnostic data handler; it may be null, and every use checks for that.
        /// </summary>
        private IMacSyncEngine m_CommonIqAcq;
        private MarkerDataHandler m_markerDataHandler;
        /// <summary>
        /// Same object that OnMacCompleted locks and OnProcessResults takes first, so completion
        /// and result processing never interleave; it is also handed to the results serializer.
        /// </summary>
        public object SyncRoot
        {
            get { return m_lock; }
        }

        public bool IsAutoAttenEquipped
        {
            get { return m_IsAutoAtten; }
        }

        public MarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }

        /// <summary>
        /// Method to allocate resources (typically buffers) when the measurement is switched in.
        /// Not to be confused with sweep acquisition.
        /// </summary>
        public override void PrepareResources()
        {
            // The base class prepares its own resources first. Re-enabling the MAC here pairs with
            // disabling it in ReleaseResources; before ConstructRelationWithMac has run there is
            // no MAC to enable.
            base.PrepareResources();

            if (m_macMeas != null)
            {
                m_macMeas.Enabled = true;
            }

            // Capacities in complex points; the raw I/Q buffer reserves two floats per point, so
            // 4,000,000 points become 8,000,000 floats, and the reference buffer 442,368 floats.
            int lengthMaxIQData = 4000000;
            int lengthMaxRefMag = 221184;


            AllocSegment<float>(m_IqRawData, 2 * lengthMaxIQData);
            // Resize(0) keeps the reserved capacity but empties the logical length, so a result
            // published before the first acquisition has no stale points; each buffer below
            // follows the same allocate-then-empty pattern.
            m_IqRawData.Resize(0);


            AllocSegment<float>(m_ReferenceV, 2 * lengthMaxRefMag);
            m_ReferenceV.Resize(0);


            AllocSegment<float>(m_MeasuredV, 492320);
            m_MeasuredV.Resize(0);

            AllocSegment<float>(m_ChannelImpulseResp, MAX_CARRIER_NUM);
            m_ChannelImpulseResp.Resize(0);

            AllocSegment<float>(m_EVMvsCarrier, MAX_CARRIER_NUM);
            m_EVMvsCarrier.Resize(0);

            AllocSegment<float>(m_MERvsCarrier, MAX_CARRIER_NUM);
            m_MERvsCarrier.Resize(0);

            AllocSegment<float>(m_AmpvsFreqV, MAX_CARRIER_NUM);
            m_AmpvsFreqV.Resize(0);

            AllocSegment<float>(m_PhasevsFreqV, MAX_CARRIER_NUM);
            m_PhasevsFreqV.Resize(0);

            AllocSegment<float>(m_GDvsFreqV, MAX_CARRIER_NUM);
            m_GDvsFreqV.Resize(0);

            AllocSegment<float>(m_EVMvsCarrier_Avg, MAX_CARRIER_NUM);
            m_EVMvsCarrier_Avg.Resize(0);

            AllocSegment<float>(m_MERvsCarrier_Avg, MAX_CARRIER_NUM);
            m_MERvsCarrier_Avg.Resize(0);

            AllocSegment<float>(m_AmpvsFreqV_Avg, MAX_CARRIER_NUM);
            m_AmpvsFreqV_Avg.Resize(0);

            AllocSegment<float>(m_PhasevsFreqV_Avg, MAX_CARRIER_NUM);
            m_PhasevsFreqV_Avg.Resize(0);

            AllocSegment<float>(m_GDvsFreqV_Avg, MAX_CARRIER_NUM);
            m_GDvsFreqV_Avg.Resize(0);

            AllocSegment<float>(m_ChannelImpulseResp_Avg, MAX_CARRIER_NUM);
            m_ChannelImpulseResp_Avg.Resize(0);

            // Rebinds the trigger level step and knob providers each time the measurement is
            // prepared; CreateDataObjects makes the same binding once at construction.
            BindTriggerLevelsToScalePerDiv();

#pragma warning disable 618
            // Saves the baseband I/Q range auto state into a shadow copy; ReleaseResources
            // restores it with RestoreRangeAutoFromShadow, so the two calls must stay paired.
            BBIQRangeParamFactory.SaveRangeAutoShadow(DataDictionary);
#pragma warning restore 618
            _triggerParamEvents.PrepareResources();
        }

        public override void ReleaseResources()
        {
            // Every buffer is emptied but its allocation is left to the base class and
            // MemoryManager; the logical length is what later code reads.
            base.ReleaseResources();
            // Release resources here.
            m_IqRawData.Resize(0);
            m_ReferenceV.Resize(0);
            m_MeasuredV.Resize(0);
            m_ChannelImpulseResp.Resize(0);
            m_EVMvsCarrier.Resize(0);
            m_MERvsCarrier.Resize(0);
            m_AmpvsFreqV.Resize(0);
            m_PhasevsFreqV.Resize(0);
            m_GDvsFreqV.Resize(0);
            m_EVMvsCarrier_Avg.Resize(0);
            m_MERvsCarrier_Avg.Resize(0);
            m_AmpvsFreqV_Avg.Resize(0);
            m_PhasevsFreqV_Avg.Resize(0);
            m_GDvsFreqV_Avg.Resize(0);
            m_ChannelImpulseResp_Avg.Resize(0);

            // Other cleanup
            if (m_macMeas != null) { m_macMeas.Enabled = false; }
            // Reflection lists the instance fields declared on the runtime type, public and
            // private, and any field whose type derives from Array, such as readFetchScalarArray,
            // is set to null.
            System.Reflection.FieldInfo[] fields =
                this.GetType().GetFields(System.Reflection.BindingFlags.Instance
                                         | System.Reflection.BindingFlags.Public
                                         | System.Reflection.BindingFlags.NonPublic);
            foreach (System.Reflection.FieldInfo field in fields)
            {
                if (field.FieldType.IsSubclassOf(typeof(Array)))
                {
                    field.SetValue(this, null);
                }
            }

#pragma warning disable 618
            // Restores the range auto state saved by PrepareResources.
            BBIQRangeParamFactory.RestoreRangeAutoFromShadow(DataDictionary);
#pragma warning restore 618
        }

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="name"> The measurement name. The constructor must call the base class
        /// constructor.</param>
        /// <param name="parent">The parent object.</param>
        /// <param name="measConfig">The measurement configuration.</param>
        public CMMBEvmMeasurement(string name, IApplication parent, Xsa.Measurement.Core.MeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            // The SCPI name also prefixes the diagnostic, trigger and range factories created
            // later in CreateDataObjects, so it must be set first.
            ScpiName = "EVM";
            DisplayName = "Mod Accuracy";
            HelpContext = 40100;
            // Initialize view adapter parameters.
            Initialize();


            IPhysicsRequestFactories physicsFactory = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            /*I/Q Common*/
            this.InitializeComponent();
            // Averaging accepts 1 to 10,000 acquisitions with a default of 10; the knob moves by 1
            // and the step keys by 10, and the counter's maximum follows the count's maximum.
            _averageNumber.MaxValue = 10000;
            _averageNumber.MinValue = 1;
            _averageNumber.DefaultValue = 10;
            _averageNumber.RpgProvider = new ConstantStepProvider(1.0);
            _averageNumber.StepProvider = new ConstantStepProvider(10.0);
            _averageCounter.MaxValue = _averageNumber.MaxValue;

            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            m_JustDidAcq = false;
            // Fills m_data and m_platformDB, which CreateDataObjects reads for frequency ranges
            // and defaults, so it has to run before that call; it throws when the parent
            // application is not a data container.
            GetAppDatabase();

            // Runs after InitializeComponent, so the Retained save/recall type it gives the
            // set-point counter replaces the ReadOnlyRetained one set there.
            ConnectWithScpiAndSaveRecall();

            // Creates the parameter factories and keeps references to many parameters; everything
            // after this line reads parameters created here.
            CreateDataObjects();  //Create data object and state factories

            // Needs the attenuation, trigger and data-source parameters that CreateDataObjects
            // registered.
            InitializeRefs();

            InitializeDataObjectHandlers(); //Register with data objtects handlers

            // Built after the handlers and references so that the dependency infos can take the
            // center frequency, IF gain and view parameters already fetched.
            InitDependencyResolver();

            // Marks the results as stale until a normal run completes; ExitProcessResults clears
            // the marker.
            _dirtyMarker.Value = true;

            // Uses m_ResultsVectors, which CreateDataObjects fetched, to size the read/fetch
            // object.
            CreateMeasReadFetch();
            ConstructMeasResult();


            // Registers the channel-table serializer and, when the parent supports I/Q capture,
            // the capture-buffer serializer.
            CreateChanTableSerializer();
            CreateSerializerForCaptureBuffer();
        }

        /// <summary>
        /// Release the resources held by the meas plugin.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_macMeas != null)
                {
                    // Unsubscribing before disposing keeps a late completion from calling
                    // OnMacCompleted on a measurement being torn down.
                    m_macMeas.Completed -= OnMacCompleted;
                    m_macMeas.Dispose();
                }

                if (m_CommonIqAcq != null)
                {
                    m_CommonIqAcq.Dispose();
                }
            }

            // Both references are dropped even when called from a finalizer, so later calls see
            // null instead of a disposed object.
            m_macMeas = null;
            m_CommonIqAcq = null;

            base.Dispose(disposing);
        }

        protected void BindTriggerLevelsToScalePerDiv()
        {
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(DataDictionary, "BBIQ Mag Trigger Level", "YScalePerDivisionMag",
                                                                     true);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(DataDictionary, "BBIQ I Trigger Level", "YScalePerDivisionIQ");
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(DataDictionary, "BBIQ Q Trigger Level", "YScalePerDivisionIQ");
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(DataDictionary, "BBIQ I Input Trigger Level", "YScalePerDivisionIQ");
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(DataDictionary, "BBIQ Q Input Trigger Level", "YScalePerDivisionIQ");
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(DataDictionary, "BBIQ Aux Mag Trigger Level", "YScalePerDivisionMag",
                                                                     true);
        }

        /// <summary>
        /// Sets the display title and its SCPI title after the base initialization, which the
        /// constructor runs before any parameters are created.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            _viewAdapter.InitializeDisplayTitle("Mod Accuracy", MeasurementViewAdapter.DisplayTitleScpi.DisplayTitleScpiCMMBEVM);
        }
        /// <summary>
        /// Caches parameter references used later by setup and auto attenuation; SafeGet results
        /// may be null, which is checked only for the auto-attenuation inputs.
        /// </summary>
        private void InitializeRefs()
        {
            m_PeakToMeanRatio = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
            m_OptAttenMinClip = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            m_PreAdjustAtten = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            // Auto attenuation needs both the peak-to-mean ratio and the optimize range parameter;
            // when either is missing it is turned off for the life of the measurement.
            if ((m_PeakToMeanRatio == null) || (m_OptAttenMinClip == null))
            {
                m_IsAutoAtten = false;
            }
            m_refOscSrc = DataDictionary.SafeGet<IEnumParameter>("Reference Oscillator");
            m_refFreq = DataDictionary.SafeGet<IFrequencyParameter>("Ext. FreqRef");
            m_dataSource = DataDictionary.SafeGet<IEnumParameter>("DataSource");
            m_isCaptureBufferValid = DataDictionary.SafeGet<IBooleanParameter>("IsCaptureBufferValid");
            GetReferenceOfExtGains();
        }

        /// <summary>
        /// Wires parameter changes to restarts: any change of averaging mode, count or state aborts
        /// and restarts the measurement, as do data-source, attenuation and trigger-source changes.
        /// </summary>
        private void InitializeDataObjectHandlers()
        {
            m_diagAcqParamsEvents.UpdateDiagAcqData += DiagDataAcqParamGroup_UpdateDiagAcqData;

            // Averaging changes restart the run so that the average counter and the running
            // accumulators start over with the new settings.
            _averageMode.ValueChanged += AbortAndRestartMeas;
            _averageNumber.ValueChanged += AbortAndRestartMeas;
            _averageState.ValueChanged += AbortAndRestartMeas;
            RegisterWithRestartHandler(m_dataSource);

            EventHandler RestartProcessResultsHandler = new EventHandler(RestartProcessResults);



            // The attenuation factory raises a shared restart event; InitializeEvents connects the
            // factory to this measurement.
            AttenParamFactory.RestartAttenParameterValueChanged += AbortAndRestartMeas;
            AttenParamFactory.InitializeEvents(this);

            IEnumParameter triggerSourceParm = DataDictionary.SafeGet<IEnumParameter>("TriggerSource");
            // Handled by triggerSource_ValueChanged, which resets the trigger-delay compensation.
            triggerSourceParm.ValueChanged += new EventHandler(triggerSource_ValueChanged);
        }

        /// <summary>
        /// With averaging on, a full abort and restart is requested so the average starts again;
        /// without averaging it is enough to signal the state machine to restart.
        /// </summary>
        public void RestartProcessResults(object sender, EventArgs e)
        {
            if (_averageState.Value)
            {
                AbortAndRestart(false);
            }
            else
            {
                SignalMeasControlEv(MeasControlEv.Restart);
            }
        }

        /// <summary>
        /// Any trigger-source change discards the accumulated MAC trigger-delay compensation, since
        /// it was measured against the old source; switching to frame trigger also brings back the
        /// sync advisory until SyncTrig is run.
        /// </summary>
        public void triggerSource_ValueChanged(object sender, EventArgs e)
        {
            m_macMeas.TrigDelayComp = 0.0;
            if (Equals(DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value,
                       TriggerSource.FrameTrigger))
            {
                m_syncFrameFlag = true;
            }
        }

        /// <summary>
        /// Creates the dependency resolver.
        /// </summary>
        private void InitDependencyResolver()
        {
            var infoBwDataObj = DataDictionary.SafeGet<IFrequencyParameter>("SetupInfoBw");
            // The resolver locks the same object that guards parameter access during result
            // processing and auto attenuation.
            DependencyResolver.StateLock = DataObject.SyncRoot;
            TriggerDepFactory.AddDeps(DependencyResolver, DataDictionary, true, false, true, true);

            // The band check is keyed to the center-frequency dependency info by type and uses the
            // information bandwidth parameter.
            DependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary, infoBwDataObj, typeof(CenterFreqIqMeasDepInfo)));

            DependencyResolver.Add(new CenterFreqIqMeasDepInfo(m_CenterFreq, infoBwDataObj));
            DependencyResolver.Add(new InfoBwDepInfo(infoBwDataObj, m_CenterFreq));
            DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));


            // Attenuation dependency infos take two lists of other dependency info types along
            // with the information bandwidth parameter.
            AttenParamFactory.AddAttenDepInfos(DataDictionary, _dependencyResolver, infoBwDataObj,
                                               new[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBwDepInfo), typeof(InternalPreampOnOffDepInfo) },
                                               new[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBwDepInfo), typeof(ElecAttenOnDepInfo) });
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, _dependencyResolver, infoBwDataObj);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, _dependencyResolver, this, true);

            var supportPreamp = new[] { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(CenterFreqIqMeasDepInfo) };
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true,
                                                             new LowBandSwitchBypassDepInfo(DataDictionary, supportPreamp));
            DependencyResolver.Add(new IfGainAutoManDepInfo(m_IfGainAutoMan));
            DependencyResolver.Add(new IfGainStateDepInfo(m_IfGainOnOff, m_IfGainAutoMan,
                                                          DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten"),
                                                          DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"),
                                                          m_CenterFreq, infoBwDataObj));
            // --------------------------------- Dependency resolvers specific to EVM

            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);

            // From here on the dependency infos cover the CMMB measurement settings, such as
            // measurement type, PLCH type, time slot range, modulation, sample rate, MER limit,
            // FFT start and frame tracking.
            CMMBUtilities.AddDependencyInfo(_dependencyResolver, this.DataDictionary, this);

            AmplitudeCorrectionUtilities.AddDepInfos(MeasConfig, this, DependencyResolver);
            _dependencyResolver.Add(new MeasTypeDepInfo(DataDictionary));
            _dependencyResolver.Add(new PLCHTypeDepInfo(DataDictionary));
            _dependencyResolver.Add(new SLCHIndexDepInfo(DataDictionary));
            _dependencyResolver.Add(new CMMBPLCHModDepInfo(DataDictionary));
            _dependencyResolver.Add(new TimeSlotStartDepInfo(DataDictionary));
            _dependencyResolver.Add(new TimeSlotLenDepInfo(DataDictionary));
            _dependencyResolver.Add(new CMMBModDepInfo(DataDictionary));
            _dependencyResolver.Add(new NumDemodSymbolsDepInfo(DataDictionary));
            _dependencyResolver.Add(new MirrorSpecFlagDepInfo(DataDictionary));
            _dependencyResolver.Add(new EqualizationFlagDepInfo(DataDictionary));
            _dependencyResolver.Add(new EVMRefDepInfo(DataDictionary));
            _dependencyResolver.Add(new OutofBandFilteringDepInfo(DataDictionary));
            _dependencyResolver.Add(new SampleRateDepInfo(DataDictionary));
            _dependencyResolver.Add(new SampleRateStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new DetcTrigDelayDepInfo(DataDictionary));
            _dependencyResolver.Add(new MERLimitStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new MERLimitDepInfo(DataDictionary));
            _dependencyResolver.Add(new FFTStartPosDepInfo(DataDictionary));
            _dependencyResolver.Add(new FrameTrackingDepInfo(DataDictionary));
            _dependencyResolver.Add(new PhNoiseOptDepInfo(DataDictionary));
            _dependencyResolver.Add(new EVMRestartDepInfo(this));
            _dependencyResolver.Add(new StartNumDepInfo(DataDictionary));
            _dependencyResolver.Add(new StopNumDepInfo(DataDictionary));
            _dependencyResolver.Add(new CurrentTSStartDepInfo(DataDictionary));
            _dependencyResolver.Add(new CurrentTSStopDepInfo(DataDictionary));
            _dependencyResolver.Add(new TSIndexDepInfo(DataDictionary));
            _dependencyResolver.Add(new MeasTypeTriggerDepInfo(DataDictionary));

            DependencyResolver.Add(new ViewEnumDepInfo(m_ViewType, m_ViewTypeNum));
            DependencyResolver.Add(new ViewNumDepInfo(m_ViewTypeNum, m_ViewType));

            // Changes tracked by the listed dependency infos, including center frequency, trigger
            // and internal preamp, abort and restart the measurement.
            DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, new[]
                                                                           {
                                                                               typeof (CenterFreqIqMeasDepInfo),
                                                                               typeof (TriggerRestartDepInfo),
                                                                               typeof (InternalPreampOnOffDepInfo),
                                                                               typeof (InternalPreampBandDepInfo)
                                                                           }));
            DependencyResolver.Add(new AdcDitherStateDepInfo(DataDictionary));
            DependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
            DependencyResolver.Add(new BbiqSignalInputDepInfo(DataDictionary));
            DependencyResolver.Add(new IfBwDepInfo(DataDictionary));
            BBIQRangeParamFactory.AddBbiqRangeDepInfos(DataDictionary, DependencyResolver);
            BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this);
            _dependencyResolver.Add(new PeakThresholdLineStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new PeakThresholdOnDepInfo(DataDictionary));
            // Init runs once, after every dependency info has been added.
            DependencyResolver.Init();
        }

        /// <summary>
        /// Either reference can be null; GetExtGainValue returns 0 dB in that case.
        /// </summary>
        private void GetReferenceOfExtGains()
        {
            m_extGainPreamp = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            m_extGainValueSelection = DataDictionary.SafeGet<IEnumParameter>("ExternalGainValueSelection");
        }

        /// <summary>
        /// The platform database is the hashtable stored under "PlatformDatabase" in the parent
        /// application's dictionary, not this measurement's.
        /// </summary>
        private void GetAppDatabase()
        {
            IDataContainer parent = _parentApp as IDataContainer;
            if (parent != null)
            {
                m_data = parent.DataDictionary;
                m_platformDB = m_data.SafeGet<Hashtable>("PlatformDatabase");
            }
            else
            {
                // Construction cannot go on without the parent dictionary, so the constructor
                // fails here.
                throw new Exception("Could not cast m_parentApp into IDataContainer");
            }
        }

        /// <summary>
        /// Hides the set-point count and counter from SCPI by passing null commands and queries,
        /// and gives each a dictionary key.
        /// </summary>
        private void ConnectWithScpiAndSaveRecall()
        {
            // Set the scpi command for the number of set points and the set point counter
            _numSetPoints.SaveRecallType = SaveRecallTypes.Retained;
            ScpiExtender.SetScpiCommand(_numSetPoints, null);
            ScpiExtender.SetScpiQuery(_numSetPoints, null);
            _numSetPoints.Key = "Number of Set Points";
            _setPointCounter.SaveRecallType = SaveRecallTypes.Retained;
            ScpiExtender.SetScpiCommand(_setPointCounter, null);
            ScpiExtender.SetScpiQuery(_setPointCounter, null);
            _setPointCounter.Key = "Set Point Counter";
        }

        /// <summary>
        /// Registers each parameter group through the state factory manager and caches the
        /// parameters this class reads. Several later steps depend on the platform database loaded
        /// by GetAppDatabase.
        /// </summary>
        private void CreateDataObjects()
        {
            // The manager adds each factory's parameters to the data dictionary and registers
            // their SCPI commands through the extender.
            var sfm = new StateFactoryManager(DataDictionary, ScpiExtender);

            // Add the diagnostic acquisition data group
            sfm.Add(new DiagAcqParamFactory(DataDictionary, ScpiName), true);
            m_diagAcqParamsEvents = new DiagAcqParamEventHandlers(DataDictionary, ScpiName);

            // Diagnostic acquisition starts with an RF signal input and a physics source location
            // of type Soapp; SetupParametersToMac copies these to the MAC.
            m_diagAcqParamsEvents.PhysicsSourceLocationType = BriroDor.MAC.PhysicsEnums.LocationType.Soapp;
            m_diagAcqParamsEvents.SignalInput = Types.SignalInput.Rf;

            // Frame trigger is passed as the trigger factory's default source, and BBIQ trigger
            // support follows the measurement configuration.
            TriggerParamFactory triggerFactory = new TriggerParamFactory(DataDictionary, ScpiName, MeasConfig.SupportBBIQ,
                TriggerSource.FrameTrigger);
            // Video and periodic-timer triggers are marked as unsupported for this measurement.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.VideoTrigger, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.PeriodicTimerTrigger, false);

            sfm.Add(triggerFactory, true);
            // Trigger events are hooked to the events manager; PrepareResources calls its
            // PrepareResources on every switch-in.
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);


            BindTriggerLevelsToScalePerDiv();

            #region Averaging

            // Create averaging objects
            _averageMode = DataDictionary.SafeGet<IExpRepeatParameter>("Average Mode");
            // The averaging parameters come from the common I/Q factory registered after this
            // block; the references are read from the dictionary here.
            _averageState = DataDictionary.SafeGet<IBooleanParameter>("Average State");
            _averageNumber = DataDictionary.SafeGet<IIntParameter>("Average Number");
            _averageCounter = DataDictionary.SafeGet<IIntParameter>("Average Counter");

            // Only the display name changes; the SCPI command set in InitializeComponent stays.
            _averageNumber.DisplayName = "Avg/Hold Number";
            sfm.Add(new IQCommonParamFactory(DataDictionary), true);
            #endregion

            #region GUI Objects

            // Create and bind GUI objects
            if (DataDictionary.Contains("Center Frequency"))
            {
                // An existing center frequency parameter is reused instead of a new input-aware
                // one.
                m_CenterFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            }
            else
            {
                // The input-aware parameter keeps separate RF and baseband values and reads its
                // platform settings under the given key.
                m_CenterFreq = InputFreqSetParameter.CreateInputFreqSetParameter("[:SENSe]:FREQuency", ":CENTer",
                                                                                 m_platformDB, "CMMB-EVM:CF");
            }
            // Eleven significant digits, shown in hertz with engineering prefixes.
            m_CenterFreq.Accuracy = AccuracyFactory.Complex(11);
            m_CenterFreq.FormatString = "{0:A11}Hz";
            m_CenterFreq.Key = "Center Frequency";
            DataDictionary.Add("Center Frequency", m_CenterFreq);
            m_CenterFreq.DisplayName = SoftpanelResources.CenterFreq;

            // Load platform dependent value.
            var inputFreqParm = m_CenterFreq as InputFreqSetParameter;
            // Only the input-aware parameter exposes per-input sub-parameters; a plain parameter
            // takes the else branch.
            if (inputFreqParm != null)
            {
                // Sets or modify parameter values based on platform dependency, which is also set in the platform.xml file.
                var rfParm = inputFreqParm.GetFreqParm(SignalInput.Rf);
                // RF default is 474 MHz; ranges come from the platform database, and the cast
                // throws if a key holds no double.
                rfParm.DefaultValue = 474000000;
                rfParm.Value = rfParm.DefaultValue;
                rfParm.MaxValue = (double)m_platformDB["FreqMax"];
                rfParm.MinValue = (double)m_platformDB["FreqMin"];
                
                var bbParm = inputFreqParm.GetFreqParm(SignalInput.Baseband);
                // Baseband default and range come entirely from the platform database.
                bbParm.DefaultValue = (double)m_platformDB["BbiqCFDefault"];
                bbParm.Value = bbParm.DefaultValue;
                bbParm.MinValue = (double)m_platformDB["BbiqFreqMin"];
                bbParm.MaxValue = (double)m_platformDB["BbiqFreqMax"];
            }
            else
            {
                // The plain parameter gets the platform RF range and default; the formatted value
                // set below is replaced when Value is set to the default.
                m_CenterFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
                m_CenterFreq.Accuracy = AccuracyFactory.Complex(11);
                m_CenterFreq.Key = "Center Frequency";
                m_CenterFreq.FormatString = "{0:A11}Hz";
                m_CenterFreq.FormattedValue = "10.000000000 GHz";
                m_CenterFreq.MaxValue = (double)m_platformDB["FreqMax"];
                m_CenterFreq.MinValue = (double)m_platformDB["FreqMin"];
                m_CenterFreq.DefaultValue = (double)m_platformDB["CFDefault"];
                m_CenterFreq.Value = m_CenterFreq.DefaultValue;
                m_CenterFreq.SaveRecallType = SaveRecallTypes.Volatile;
                m_CenterFreq.DisplayName = SoftpanelResources.CenterFreq;
            }

            // This has to be done after setting max and min values for the input frequency parameter values above (in
            // the rf and baseband frequency parameter) or else the command won't be set as expected.
            if (inputFreqParm != null)
            {
                inputFreqParm.CreateScpi(ScpiExtender);
            }
            else
            {
                ScpiExtender.SetScpiCommand(m_CenterFreq, "[:SENSe]:FREQuency:CENTer");
            }

            // The step parameter and its state are created only when absent, then configured the
            // same way in both cases.
            if (!DataDictionary.Contains("Center Frequency Step"))
            {
                m_centerFreqStep = new FrequencyParameter();
                m_centerFreqStep.Key = "Center Frequency Step";
                DataDictionary.Add("Center Frequency Step", m_centerFreqStep);
            }
            else
            {
                m_centerFreqStep = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
            }
            m_centerFreqStep.Accuracy = AccuracyFactory.Complex(11);
            m_centerFreqStep.FormatString = "{0:A11}Hz";
            m_centerFreqStep.DisplayName = SoftpanelResources.CFStep;
            // Default step 8 MHz, range 100 Hz to 50 GHz; the step is not saved with the state.
            m_centerFreqStep.DefaultValue = 8e6;
            m_centerFreqStep.MaxValue = 5e10;
            m_centerFreqStep.MinValue = 100.0;
            m_centerFreqStep.Value = m_centerFreqStep.DefaultValue;
            m_centerFreqStep.SaveRecallType = SaveRecallTypes.Volatile;
            if (!DataDictionary.Contains("Center Frequency Step State"))
            {
                m_centerFreqStepState = new BooleanParameter();
                m_centerFreqStepState.Key = "Center Frequency Step State";
                DataDictionary.Add("Center Frequency Step State", m_centerFreqStepState);
            }
            else
            {
                m_centerFreqStepState = DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");
            }
            // An empty display name keeps the step-state switch unlabelled.
            m_centerFreqStepState.DisplayName = "";
            m_centerFreqStepState.DefaultValue = true;
            m_centerFreqStepState.Value = m_centerFreqStepState.DefaultValue;
            m_centerFreqStepState.SaveRecallType = SaveRecallTypes.Retained;

            // Attenuation parameters are cached below for auto attenuation and the MAC setup.
            sfm.Add(new AttenParamFactory(DataDictionary), true);
            //auto attenuation can't support analyzer, and use MechAttenAuto to distinguish analyzer or baseband
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            // Mechanical-atten auto is forced off both as default and as current value.
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;
            m_MechAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_AutoCalcMechAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
            m_ElecAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            m_AutoCalcElecAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            m_ElecAttenOnOff = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            m_ElecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
            m_ElecAttenAvailable = DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            m_TotalAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            m_EnforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            sfm.Add(new PreselectorParamStateFactory(DataDictionary), true);
            m_PreselAdjust = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

            // ADC dither is created on; SetupParametersToMac maps it to the MAC's dither setting.
            m_adcDitherState = new BooleanParameter();
            m_adcDitherState.Key = "AdcDitherState";
            DataDictionary.Add("AdcDitherState", m_adcDitherState);
            m_adcDitherState.DefaultValue = true;
            m_adcDitherState.Value = m_adcDitherState.DefaultValue;


            sfm.Add(new XScaleParamsStateFactory(DataDictionary), true);
            sfm.Add(new YScaleParamsStateFactory(DataDictionary), true);
            sfm.Add(new DisplayParmsStateFactory(m_data), true);

            // The view type and its numeric index are kept in step by the two view dependency
            // infos.
            m_ViewType = DataDictionary.SafeGet<IEnumParameter>("DispViewType");
            m_ViewTypeNum = DataDictionary.SafeGet<IIntParameter>("DispViewTypeNum");
            /*Added for data measurement*/
            m_apertureForGD = DataDictionary.SafeGet<IDoubleParameter>("Aperture");

            sfm.Add(new PeakTableStateFactory(DataDictionary), true);
            sfm.Add(new MeasSetupStateFactory(this, DataDictionary), true);
            // Read during sync runs to pick the frame-trigger period; SyncTrig resets it.
            m_resetPeriod_Count = DataDictionary.SafeGet<IIntParameter>("ResetPeriod_Count");

            //Agc
            m_IfGainAutoMan = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            m_IfGainOnOff = DataDictionary.SafeGet<IBooleanParameter>("IFGain");
            // Turning IF gain on or off restarts the measurement.
            RegisterWithRestartHandler(m_IfGainOnOff);

            sfm.Add(new ResultsStateFactory(), true);
            // The results factory registers both the result vectors and their invalid-result
            // fallbacks.
            m_ResultsVectors = DataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetch");
            m_InvalidResults = DataDictionary.SafeGet<SAListParameterArray<float>>("MEAS/READ/FETC Invalid Results");
            sfm.Add(new BBIQRangeParamFactory(DataDictionary, false, ScpiName), true);

            // Marker data is created before its factory so that the factory and the handler share
            // it; Initialize runs after the factory has registered the marker parameters.
            m_markerDataHandler = new MarkerDataHandler(MarkerDataHandler.MARKER_NUM, DataDictionary);
            sfm.Add(new MarkerParamsStateFactory(this, MarkerDataHandler.MARKER_NUM, m_markerDataHandler), true);
            m_markerDataHandler.Initialize();
            sfm.Add(new MicrowavePathStateFactory(DataDictionary), true);
            sfm.Add(new DVBCommonStateFactory(DataDictionary), true);
            #endregion
        }

        /// <summary> Creates a read fetch method parameter. </summary>
        private void CreateMeasReadFetch()
        {
            // The last argument is the callback that supplies each trace; the count passed is one
            // less than the number of result vectors.
            _measReadFetch = new MeasReadFetch(ScpiName, m_ResultsVectors.Size - 1, true, UpdateMeasReadFetchData);
        }

        /// <summary>
        ///  This function is a delegate that's used by the measurement.  It's attached to the scpi parameter in
        ///  the CreateMeasReadFetch function.  It provides the data to the fetch method.
        /// </summary>
        /// <param name="index">The index is the trace number.</param>
        /// <returns>ListValue - the data for the measurement</returns>
        private float[] readFetchScalarArray;

        /// <summary>
        /// Read/fetch index 0 returns the raw I/Q data, index 1 the scalar list from
        /// UpdateScalarResults, and other indexes below the vector count return that result vector.
        /// An index at or past the count returns a single NaN.
        /// </summary>
        private ListValue UpdateMeasReadFetchData(int index)
        {
            if (index < m_ResultsVectors.Size)
            {
                // special cases...
                if (index == 1)
                {
                    // index 1 is scalar results, this function returns a double[], but expects float[] for MeasReadFetch
                    return UpdateScalarResults();
                }
                else if (index == 0)
                {
                    return DataDictionary.SafeGet<SAListParameter<float>>("IqRawData").Value;
                }
                SAListValue<float> value = m_ResultsVectors[index].Value;                
                // An empty vector, or one whose first value is negative infinity, means no valid
                // trace, so the fallback set to NaN in OnSetup is returned instead.
                if (value.Length == 0 || value[0] == float.NegativeInfinity)
                {
                    return m_InvalidResults[index].Value;
                }
                return value;
                
            }
            else
            {
                // The buffer is kept in a field, so ReleaseResources nulls it with the other array
                // fields.
                readFetchScalarArray = new float[] { float.NaN };
                return new SAListValue<float>(readFetchScalarArray);
            }
        }

        /// <summary>
        /// Packs 31 scalar results into one list for read/fetch index 1, in a fixed order that SCPI
        /// clients rely on.
        /// </summary>
        public SAListValue<double> UpdateScalarResults()
        {
            IDoubleParameter EVMdb = DataDictionary.SafeGet<IDoubleParameter>("EVM");
            IDoubleParameter EVMpk = DataDictionary.SafeGet<IDoubleParameter>("EVMpk");
            IIntParameter EVMpkPos = DataDictionary.SafeGet<IIntParameter>("EVMpkPos");
            IDoubleParameter MERdb = DataDictionary.SafeGet<IDoubleParameter>("MER");
            IDoubleParameter MERpk = DataDictionary.SafeGet<IDoubleParameter>("MERpk");
            IIntParameter MERpkPos = DataDictionary.SafeGet<IIntParameter>("MERpkPos");
            IDoubleParameter MagErms = DataDictionary.SafeGet<IDoubleParameter>("MagErms");
            IDoubleParameter MagEpk = DataDictionary.SafeGet<IDoubleParameter>("MagEpk");
            IIntParameter MagEpkPos = DataDictionary.SafeGet<IIntParameter>("MagEpkPos");
            IDoubleParameter PErms = DataDictionary.SafeGet<IDoubleParameter>("PErms");
            IDoubleParameter PEpk = DataDictionary.SafeGet<IDoubleParameter>("PEpk");
            IIntParameter PEpkPos = DataDictionary.SafeGet<IIntParameter>("PEpkPos");
            IDoubleParameter FreqErr = DataDictionary.SafeGet<IDoubleParameter>("FrequencyError");
            IDoubleParameter AI = DataDictionary.SafeGet<IDoubleParameter>("GainImbalancedB");
            IDoubleParameter QE = DataDictionary.SafeGet<IDoubleParameter>("QuadErr");
            IDoubleParameter TimingSkew = DataDictionary.SafeGet<IDoubleParameter>("TimingSkew");
            IDoubleParameter TrigDelayCalc = DataDictionary.SafeGet<IDoubleParameter>("TrigDelay");
            IDoubleParameter ResAmpvsFreqMaxSubCF_GHz = DataDictionary.SafeGet<IDoubleParameter>("ResAmpvsFreqMaxSubCF");
            IIntParameter ResAmpvsFreqMaxPos = DataDictionary.SafeGet<IIntParameter>("ResAmpvsFreqMaxPos");
            IDoubleParameter ResAmpvsFreqMinSubCF_GHz = DataDictionary.SafeGet<IDoubleParameter>("ResAmpvsFreqMinSubCF");
            IIntParameter ResAmpvsFreqMinPos = DataDictionary.SafeGet<IIntParameter>("ResAmpvsFreqMinPos");
            IDoubleParameter DataEVM = DataDictionary.SafeGet<IDoubleParameter>("DataEVM");
            IDoubleParameter ContPilotEVM = DataDictionary.SafeGet<IDoubleParameter>("ContPilotEVM");
            IDoubleParameter ScatPilotEVM = DataDictionary.SafeGet<IDoubleParameter>("ScatPilotEVM");
            IDoubleParameter DataMER = DataDictionary.SafeGet<IDoubleParameter>("DataMER");
            IDoubleParameter ContPilotMER = DataDictionary.SafeGet<IDoubleParameter>("ContPilotMER");
            IDoubleParameter ScatPilotMER = DataDictionary.SafeGet<IDoubleParameter>("ScatPilotMER");
            IIntParameter RegionIndex = DataDictionary.SafeGet<IIntParameter>("RegionIndex");
            IIntParameter TransIndex = DataDictionary.SafeGet<IIntParameter>("TransIndex");
            IIntParameter SyncCurrentSlot = DataDictionary.SafeGet<IIntParameter>("SyncCurrentSlot");
            IDoubleParameter ChannelPower = DataDictionary.SafeGet<IDoubleParameter>("ChannelPower");


            // Integer positions and indexes widen to double, so all 31 entries share one type; the
            // order is EVM, MER, magnitude error and phase error, each as value, peak and peak
            // position, then frequency error, gain imbalance, quadrature error, timing skew, the
            // four flatness results, data/continual/scattered EVM and MER, trigger delay, region
            // and transmitter indexes, sync slot and channel power.
            var tempArray = new[] { EVMdb.Value, EVMpk.Value, EVMpkPos.Value, 
											 MERdb.Value, MERpk.Value, MERpkPos.Value, 
											 MagErms.Value, MagEpk.Value, MagEpkPos.Value, 
											 PErms.Value, PEpk.Value, PEpkPos.Value, 
											 FreqErr.Value, 
											 AI.Value, QE.Value, TimingSkew.Value, 
											 ResAmpvsFreqMaxSubCF_GHz.Value, ResAmpvsFreqMaxPos.Value, ResAmpvsFreqMinSubCF_GHz.Value, ResAmpvsFreqMinPos.Value,
											 DataEVM.Value, ContPilotEVM.Value, ScatPilotEVM.Value, DataMER.Value, ContPilotMER.Value, ScatPilotMER.Value,
                                             TrigDelayCalc.Value,RegionIndex.Value,TransIndex.Value,SyncCurrentSlot.Value,
                                             ChannelPower.Value};

            return new SAListValue<double>(tempArray);
        }

        /// <summary>Initializes the component. This function sets parameters that have no effect
        /// on measurement functionality or user displayed data.
        /// </summary>
        private void InitializeComponent()
        {
            _averageMode.SaveRecallType = SaveRecallTypes.Retained;
            _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Exponential;
            _averageMode.Value = ExpRepeatParameter.ExpRepeat.Exponential;
            ScpiExtender.SetScpiCommand(_averageMode, "[:SENSe]:EVM:AVERage:TCONtrol");
            ScpiExtender.SetScpiQuery(_averageMode, "[:SENSe]:EVM:AVERage:TCONtrol");

            _averageState.SaveRecallType = SaveRecallTypes.Retained;
            _averageState.DefaultValue = false;
            _averageState.Value = false;
            ScpiExtender.SetScpiCommand(_averageState, "[:SENSe]:EVM:AVERage[:STATe]");
            ScpiExtender.SetScpiQuery(_averageState, "[:SENSe]:EVM:AVERage[:STATe]");
            
            _averageNumber.SaveRecallType = SaveRecallTypes.Retained;
            ScpiExtender.SetScpiCommand(_averageNumber, "[:SENSe]:EVM:AVERage:COUNt");
            ScpiExtender.SetScpiQuery(_averageNumber, "[:SENSe]:EVM:AVERage:COUNt");
            
            _averageCounter.SaveRecallType = SaveRecallTypes.ReadOnlyRetained;
            ScpiExtender.SetScpiCommand(_averageCounter, null);
            ScpiExtender.SetScpiQuery(_averageCounter, null);

            _numSetPoints.SaveRecallType = SaveRecallTypes.Retained;
            ScpiExtender.SetScpiCommand(_numSetPoints, null);
            ScpiExtender.SetScpiQuery(_numSetPoints, null);
            _setPointCounter.SaveRecallType = SaveRecallTypes.ReadOnlyRetained;
            ScpiExtender.SetScpiCommand(_setPointCounter, null);
            ScpiExtender.SetScpiQuery(_setPointCounter, null);

        }

        /// <summary>
        /// Creates the MAC objects and connects them to this measurement. It must run before the
        /// first setup, since most steps use m_macMeas.
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            MacFactory macFactory = MacMetaFactory.Create();
            IPhysicsRequestFactories physicsFactory = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            // The factory creates the MAC by type name for the given application name; the cast
            // fails if another type comes back.
            m_macMeas = (MAC.CMMBEvmMac)macFactory.CreateMeasurement("BriroDor.MAC.CMMBEvmMac", appName, "MeasScience");
            m_macMeas.AddParentArrayManagerObserver(ArrayManagerObserver);
            // Completed is the only path that sets m_AcqCompleted and signals the acquired event.
            m_macMeas.Completed += OnMacCompleted;

            // The synchronous IQ engine may come back null; CreateAutoAtten then disables auto
            // attenuation.
            m_CommonIqAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", physicsFactory.HostName);
            if (m_CommonIqAcq != null)
            {
                m_CommonIqAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
            }
            m_AutoAtten = CreateAutoAtten();
            // A separate IQ acquisition handler is given to the MAC's Initialize; array-manager
            // observers are attached before use.
            IMac IqAcq = new IQAcqHandler(physicsFactory.HostName);
            IqAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
            m_macMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            m_macMeas.Initialize(IqAcq);

            // Amplitude correction is set up on the assistant and its apply-correction state on
            // the MAC's correction handler.
            m_setupAssistant = new SetupAssistant(this, m_macMeas);
            m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            AmplitudeCorrectionUtilities.InitSetupAssistant(m_setupAssistant, m_macMeas.AmpcorHandler, MeasConfig);
            AmplitudeCorrectionUtilities.SetApplyCorrectionState(m_macMeas.AmpcorHandler, MeasConfig);
        }

        /// <summary>
        /// Returns null and clears m_IsAutoAtten when there is no synchronous engine, so
        /// DoAutoAttenation never uses a null attenuator.
        /// </summary>
        private AutoAttenuator CreateAutoAtten()
        {
            AutoAttenuator autoAtten = null;
            if (m_CommonIqAcq != null)
            {
                autoAtten = new AutoAttenuator(m_CommonIqAcq, DataDictionary);
            }
            else
            {
                m_IsAutoAtten = false;
            }
            return autoAtten;
        }

        /// <summary>
        /// Constructs the scpi object used for reading the measurement results.
        /// </summary>
        private void ConstructMeasResult()
        {
            // The array lists all the current meas settings to query
            string[] measSettings = new[] 
			{
				// parmeters from recrod
				"Center Frequency", 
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
				"Average Number",
				"Average State",
				"Average Mode",
				"Radio BW",
				"Device Type",
				"Mode",
				"EVM Meas Type",
				"PLCHType",
				"SLCH Number",
				"Time Slot Start",
				"Time Slot Len",
				"ModType",
				"MirrorSpectrum",
                "NumDemodSymbols",
                "Equalization",
                "Sample Rate",
                "Sample Rate State",
                "OutofBandFilteringFlag",
                "FrameTracking"
			};

            // The serializer shares SyncRoot, so serializing does not overlap result processing.
            m_xsb = new CMMBEvmMeasResultSerializer(SyncRoot, measSettings, (DataDictionary)DataDictionary, this,
                                                    ParentApplication.ApplicationInfo.ScpiName, ScpiName);
            DataSerializers.Add(DataContainerType.Measurement, m_xsb);
        }

        private void CreateChanTableSerializer()                   //CMMB table format
        {
            // Serializes the digital video channel table as table data.
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer((DataDictionary)DataDictionary,
                                                                        ParentApplication.ApplicationInfo.ScpiName);
            DataSerializers.Add(DataContainerType.TableData, m_ChanPlanSerializer);
        }

        /// <summary>
        /// Constructs a serializer for the capture buffer, because the I/Q measurements 
        /// need to be able to share the same capture buffer.
        /// </summary>
        private void CreateSerializerForCaptureBuffer()
        {
            // The serializer is only needed if the instrument has the I/Q and needs to archive.
            IIQCaptureApplication iqApp = ParentApplication as IIQCaptureApplication;
            // Measurements whose parent cannot hold an I/Q capture buffer get no capture-buffer
            // serializer.
            if (iqApp != null)
            {
                // The serializer for this measurement creates two tables.
                // The first table, the normal measurement results table, includes many fields.
                // The second table, the capture buffer table, contains the data.
                CaptureBufferSerializerBase captureBufferSerializer =
                    new CaptureBufferSerializerBase(this.ParentApplication.ApplicationInfo.ScpiName, iqApp, "DataFloat");
                DataSerializers.Add(DataContainerType.CaptureBuffer, captureBufferSerializer);
            }
        }

        /// <summary>
        /// Setup information required for measurement.
        /// </summary>
        protected override void OnSetup()
        {
            // Completion is cleared before the MAC is set up, so OnProcessResults ignores anything
            // until OnMacCompleted sets it again.
            m_AcqCompleted = false;
            // One shared one-element NaN vector replaces every invalid-result entry.
            SAListValue<float> EmptyVector = new SAListValue<float>(new float[] { float.NaN });
            for (int i = 0; i < m_InvalidResults.Value.Count; i++)
            {
                m_InvalidResults[i].Value = EmptyVector;
            }

            InputOutputUtility.SetOutputValues(_dataDictionary, m_macMeas);

            var MERAutoScaleOnceFlag = DataDictionary.SafeGet<IBooleanParameter>("MERAutoScaleOnceFlag");
            var AmpCarrAutoScaleOnceFlag = DataDictionary.SafeGet<IBooleanParameter>("AmpCarrAutoScaleOnceFlag");
            var PhaseCarrAutoScaleOnceFlag = DataDictionary.SafeGet<IBooleanParameter>("PhaseCarrAutoScaleOnceFlag");
            var GDCarrAutoScaleOnceFlag = DataDictionary.SafeGet<IBooleanParameter>("GDCarrAutoScaleOnceFlag");
            var AmpTimeAutoScaleOnceFlag = DataDictionary.SafeGet<IBooleanParameter>("AmpTimeAutoScaleOnceFlag");
            // Each trace view re-runs its auto scale once after setup.
            MERAutoScaleOnceFlag.Value = true;
            AmpCarrAutoScaleOnceFlag.Value = true;
            PhaseCarrAutoScaleOnceFlag.Value = true;
            GDCarrAutoScaleOnceFlag.Value = true;
            AmpTimeAutoScaleOnceFlag.Value = true;

            if (m_messageService != null)
            {
                // While a frame, source A or source B trigger is waiting for sync, the sync
                // advisory is shown; SetupParametersToMac clears it during a sync run.
                if (m_syncFrameFlag)
                {
                    if (Equals(DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value,
                               TriggerSource.FrameTrigger) ||
                        Equals(DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value,
                               TriggerSource.SourceB) ||
                        Equals(DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value,
                               TriggerSource.SourceA))
                    {
                        m_messageService.PostAdvisoryMsg(
                            "Press Meas Setup, Advanced, Sync Frame Now for syncronization");

                    }
                }


                // Equalization advice is posted only for the impulse-response view with
                // equalization off, and cleared otherwise.
                if (Equals(DataDictionary.SafeGet<IEnumParameter>("DispViewType").Value, ViewType.ImpulseResp))
                {
                    if (DataDictionary.SafeGet<IBooleanParameter>("Equalization").Value)
                    {
                        m_messageService.ClearAdvisoryMsg(
                            "Turn on Equalization (Meas Setup, Advanced) for more accurate results");
                    }
                    else
                    {
                        m_messageService.PostAdvisoryMsg(
                            "Turn on Equalization (Meas Setup, Advanced) for more accurate results");
                    }
                }
                else
                {
                    m_messageService.ClearAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
                }
            }

            IBooleanParameter internalPreampAvailable = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");

            // The factory decides from platform data, attenuator availability, the enforce flag,
            // the pre-adjust method, preamp and auto-atten support.
            bool determinedToDoAuto = AttenParamFactory.AutoAttenRequired(m_platformDB, m_ElecAttenAvailable.Value,
                m_ElecAttenOnOff.Value, m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_PreAdjustAtten.Value,
                internalPreampAvailable.Value, m_IsAutoAtten);
            if (determinedToDoAuto)
            {
                AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(m_ElecAttenAvailable.Value, m_ElecAttenOnOff.Value, m_EnforceAutoAtten.Value, (PreAdjustAttenMethod)m_PreAdjustAtten.Value);
                DoAutoAttenation(attCombType);
                // The enforce flag is cleared after one auto run so later setups follow the
                // pre-adjust setting only.
                m_EnforceAutoAtten.Value = false;
                // The measured peak power is passed to trigger setup only after an auto run;
                // otherwise the trigger uses its parameters alone.
                TriggerUtils.SetMacParameters(m_macMeas, DataDictionary, m_AttenAndMaxPower.PeakPower);
            }
            else
            {
                TriggerUtils.SetMacParameters(m_macMeas, DataDictionary);
            }

            // Parameters go to the MAC first, then the setup assistant runs its operations, and
            // only then does the MAC set itself up.
            SetupParametersToMac();
            m_setupAssistant.Run();

            m_macMeas.Setup();
        }

        /// <summary>
        /// Runs the auto attenuator with settings fixed for this measurement and stores its result;
        /// with auto attenuation unavailable nothing happens and m_AttenAndMaxPower keeps its last
        /// value.
        /// </summary>
        private void DoAutoAttenation(AttenCombinationType attCombType)
        {
            if (m_IsAutoAtten)
            {
                // Parameter reads happen under the dictionary lock, but Operate runs outside it so
                // the acquisition does not hold the lock.
                lock (DataObject.SyncRoot)
                {
                    m_AutoAtten.CentFreq = m_CenterFreq.Value;
                    m_AutoAtten.MAttenInitValue = m_MechAtten.Value;
                    m_AutoAtten.PeakToMeanRatio = m_PeakToMeanRatio.Value;
                    m_AutoAtten.AmplitudeAdjustment = GetExtGainValue();
                    m_AutoAtten.IfGainHigh = m_IfGainOnOff.Value;
                }

                // The search uses I/Q pairs, peak power, 8 MHz IF bandwidth, dither off, no
                // external attenuation, full calculation and video decimation 4.
                m_AutoAtten.AcqDataType = AcquisitionDataType.IQPairs;
                m_AutoAtten.PowerSearchMode = PowerSearchModeType.modePEAK;
                m_AutoAtten.IfBw = 8e6;
                m_AutoAtten.IqAcqTime = 0.01; //long enough to CMMB measurement

                m_AutoAtten.AttenCombination = attCombType;
                m_AutoAtten.IsDitherOn = false;
                m_AutoAtten.ExtAttenValue = 0;
                m_AutoAtten.IsPartialCalc = false;
                m_AutoAtten.VideoDecimation = 4;
                // Runs a trial acquisition and returns attenuation values and peak power.
                m_AttenAndMaxPower = m_AutoAtten.Operate();
                lock (DataObject.SyncRoot)
                {
                    // Auto-calculated values are written back only when a pre-adjust method is
                    // selected or auto attenuation is being enforced.
                    if (!Equals(m_PreAdjustAtten.Value, PreAdjustAttenMethod.None) || m_EnforceAutoAtten.Value)
                    {
                        m_AutoCalcElecAtten.Value = m_AttenAndMaxPower.EAttenValue;
                        m_AutoCalcMechAtten.Value = m_AttenAndMaxPower.MAttenValue;
                    }
                }
            }

        }

        /// <summary>
        /// Returns the external preamp gain in dB only when both external-gain parameters were
        /// found; otherwise 0 dB.
        /// </summary>
        private double GetExtGainValue()
        {
            if (m_extGainValueSelection != null)
            {
                if (m_extGainPreamp != null)
                {
                    return m_extGainPreamp.Value;
                }
                else
                {
                    return 0.0;
                }
            }

            return 0.0;
        }

        /// <summary>
        /// Set's up parameters on MAC.
        /// </summary>
        private void SetupParametersToMac()
        {

            // Physics acquisition maps to the physics source; every other data source maps to the
            // capture buffer.
            m_macMeas.DataSource = GetDataSourceTypeValue((DataSourceSoapp)m_dataSource.Value);

            if ((DataSourceSoapp)m_dataSource.Value == DataSourceSoapp.IQCaptureBuffer)
            {
                IIQCaptureApplication app = this.ParentApplication as IIQCaptureApplication;
                // The capture buffer is handed over only when the application has one and it is
                // marked valid; otherwise the MAC keeps whatever buffer it had.
                if (app != null && m_isCaptureBufferValid != null && m_isCaptureBufferValid.Value)
                {
                    m_macMeas.CaptureBuffer = app.CaptureBuffer;
                }
            }
            IEnumParameter EVMMeasTypeDataObj = DataDictionary.SafeGet<IEnumParameter>("EVM Meas Type");

            IEnumParameter PLCHTypeDataObj = DataDictionary.SafeGet<IEnumParameter>("PLCHType");
            IIntParameter TimeSlotStartDataObj = DataDictionary.SafeGet<IIntParameter>("Time Slot Start");
            IIntParameter TimeSlotLenDataObj = DataDictionary.SafeGet<IIntParameter>("Time Slot Len");
            IIntParameter SLCHNumDataObj = DataDictionary.SafeGet<IIntParameter>("SLCH Number");
            // The measurement type is passed by its enum name.
            m_macMeas.EVMMeasType = EVMMeasTypeDataObj.Value.ToString();
            // Time-slot mode sends the slot range and modulation; PLCH mode sends the logical
            // channel index instead.
            if (Equals(EVMMeasTypeDataObj.Value, enumEVMMeasType.TimeSlot))
            {
                m_macMeas.TimeSlotStart = TimeSlotStartDataObj.Value;
                m_macMeas.TimeSlotLen = TimeSlotLenDataObj.Value;
                m_macMeas.ModFormat = (int)DataDictionary.SafeGet<IEnumParameter>("ModType").Value;
            }
            else if (Equals(EVMMeasTypeDataObj.Value, enumEVMMeasType.PLCH))
            {
                if (Equals(PLCHTypeDataObj.Value, enumPLCHType.SLCH))
                {
                    // Index 0 is used for the non-SLCH case, so SLCH numbers shift up by one; SLCH
                    // 0 becomes index 1.
                    m_macMeas.LCHIndex = (SLCHNumDataObj.Value + 1);
                }
                else
                {
                    m_macMeas.LCHIndex = 0;
                }
            }
            m_macMeas.EqOn = DataDictionary.SafeGet<IBooleanParameter>("Equalization").Value;
            // Any spectrum setting other than normal turns mirroring on.
            if ((SpectrumEnum)DataDictionary.SafeGet<IEnumParameter>("MirrorSpectrum").Value ==
                        SpectrumEnum.Normal)
            {
                m_macMeas.MirrorSpectrumFlag = false;
            }
            else {
                m_macMeas.MirrorSpectrumFlag = true;
            }
            // Sample rate is sent as a fractional offset from 10 MHz: 10 MHz gives 0, 10.0001 MHz
            // gives 1e-5, 9.999 MHz gives -1e-4.
            m_macMeas.ClockAdjust = (float)((DataDictionary.SafeGet<IDoubleParameter>("Sample Rate").Value / 10000000) - 1.0);
            m_macMeas.NumDemodSymbols = DataDictionary.SafeGet<IIntParameter>("NumDemodSymbols").Value;
            m_macMeas.antiAliasFiltEn = DataDictionary.SafeGet<IBooleanParameter>("OutofBandFilteringFlag").Value;
            // The FFT start enum's integer value is scaled by 100/64; a value of 4 gives -6.25.
            m_macMeas.SymTimeAdj = -(int)DataDictionary.SafeGet<IEnumParameter>("FFTStartPos").Value * 100.0 / 8.0 / 8.0;
            /*For CMMB Broadcast measurement, SyncTrigDataObj is used to indicate if the trigger signals is synchronized with the first symbol of LCH0 or CLCH.
             *If selected, trigger holdoff time will be set to 500ms, and measurement will run one long record for each frame;            
             */

            if (Equals(DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value,
                       TriggerSource.ImmediateTrigger))    //When trigger source is Free Run
            {
                // Free run skips time slot 0 decoding and sets the free-run limit flag.
                m_macMeas.DecodeTS0 = false;
                m_macMeas.IsLimitFreeRun = true;
                m_macMeas.TimeSlotLen = 1; //for free run, decode one time slot is enough, but SampleTime is still based on TimeLen
            }
            else
            {
                m_macMeas.IsLimitFreeRun = false;
                if (Equals(DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value,
                           TriggerSource.FrameTrigger))    //When trigger source is frame trigger.
                {
                    // Frame trigger asks the MAC to sync on the trigger again.
                    m_macMeas.SyncTrigAgain = true;
                }
                // SyncTrigFlag is set by SyncTrig and cleared in ExitProcessResults, so this
                // branch covers the one run that measures the trigger delay.
                if (DataDictionary.SafeGet<IBooleanParameter>("SyncTrigFlag").Value == true)  //When synchronize with another frame
                {
                    if (m_syncFrameFlag)
                    {
                        // The advisory is cleared only on the first sync after the flag was
                        // raised.
                        m_syncFrameFlag = false;
                        m_messageService.ClearAdvisoryMsg(
                            "Press Meas Setup, Advanced, Sync Frame Now for syncronization");
                    }

                    // Marks that the next normal run should decode time slot 0 once.
                    m_decodeTS0Flag = true;
                    m_macMeas.DecodeTS0 = false;
                    m_macMeas.DetcTrigDelay = true;

                    // The sync run decodes 53 symbols of slot 0 with modulation format 0,
                    // regardless of the user's settings.
                    m_macMeas.NumDemodSymbols = 53;
                    m_macMeas.TimeSlotStart = 0;
                    m_macMeas.TimeSlotLen = 1;
                    m_macMeas.ModFormat = 0;

                    if (Equals(DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value,
                               TriggerSource.FrameTrigger))  //when hardware trigger, set period and trigger holdoff to hardcode, and also ResetPeriod_Count to 0, SyncTimeSlot will return -2, and ProcessResults will jump Decode until the trigger sourcer is TS0. if it's a soft sync, we don't allow period and trigger holdoff to be changed 
                    {
                        // SyncTrig resets the counter to 0, so a fresh sync selects the 500 ms
                        // branch; a value of 1 selects 50 ms.
                        if (m_resetPeriod_Count.Value != 1)
                        {
                            DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period").Value = 0.5; //500ms(for 50ms TimeSlot) will synchronize with LCH0 transmission
                            // The MAC variable is written only when it exists; the holdoff
                            // variables below are written without that check.
                            if (m_macMeas.Variables["FrameTriggerPeriod"] != null)
                            {
                                m_macMeas.Variables["FrameTriggerPeriod"].Value =
                                    DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period").Value;
                            }
                            DataDictionary.SafeGet<IBooleanParameter>("Trigger Holdoff State").Value = true;
                            DataDictionary.SafeGet<ITimeParameter>("Trigger Holdoff").Value = 0.5; //Trigger Holdoff time set to 500ms
                            // The MAC receives the new holdoff time and state directly as well as
                            // through the parameters.
                            m_macMeas.Variables["TriggerHoldoff"].Value =
                                DataDictionary.SafeGet<ITimeParameter>("Trigger Holdoff").Value;
                            m_macMeas.Variables["TriggerHoldoffMode"].Value =
                                DataDictionary.SafeGet<IBooleanParameter>("Trigger Holdoff State").Value;
                        }
                        else {
                            DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period").Value = 0.05;
                            if (m_macMeas.Variables["FrameTriggerPeriod"] != null)
                            {
                                m_macMeas.Variables["FrameTriggerPeriod"].Value =
                                    DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period").Value;
                            }
                        }
                    }
                }
                else
                {
                    // The decode-slot-0 request is made once, on the first normal run after a sync
                    // run.
                    if (m_decodeTS0Flag)
                    {
                        m_decodeTS0Flag = false;
                        m_macMeas.DecodeTS0 = true;
                    }
                    else
                    {
                        m_macMeas.DecodeTS0 = false;
                    }
                    m_macMeas.DetcTrigDelay = false;
                    // A normal run uses the user's symbol count, slot range and modulation.
                    m_macMeas.NumDemodSymbols = DataDictionary.SafeGet<IIntParameter>("NumDemodSymbols").Value;
                    m_macMeas.TimeSlotStart = TimeSlotStartDataObj.Value;
                    m_macMeas.TimeSlotLen = TimeSlotLenDataObj.Value;
                    m_macMeas.ModFormat = (int)DataDictionary.SafeGet<IEnumParameter>("ModType").Value;
                }

            }

            // Mac properties
            m_macMeas.CenterFrequency = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            m_macMeas.MechAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten").Value;
            m_macMeas.ElecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value;
            m_macMeas.ElecAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten").Value;

            // HiDynamicRange
            IBooleanParameter internalPreamp = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter intPreampBand = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");

            // Preamp mode follows the band only when the internal preamp is on; any unknown band
            // maps to off.
            if (internalPreamp.Value)
            {
                switch ((PreampBand)intPreampBand.Value)
                {
                    case PreampBand.LowBand:
                        m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.LowBand;
                        break;

                    case PreampBand.HighBand:
                        m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.HighBand;
                        break;

                    default:
                        m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Off;
                        break;
                }
            }
            else
            {
                m_macMeas.PreAmpMode = PhysicsEnums.PreAmpMode.Off;
            }

            // The diagnostic source settings copied here can also change later through
            // DiagDataAcqParamGroup_UpdateDiagAcqData.
            m_macMeas.DataSourceLocation = m_diagAcqParamsEvents.PhysicsSourceLocation;
            m_macMeas.DataSourceLocationType = m_diagAcqParamsEvents.PhysicsSourceLocationType;
            m_macMeas.DataSourceSimulationType = m_diagAcqParamsEvents.SimulationType;

            // Common Atten Setup 
            // Assigns stored parameter data to members of class.
            AssignOperationUtility.SetupCenterFrequency(m_macMeas, DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"));

            // IF gain on uses the platform's maximum IF gain in dB; off uses 0 dB.
            if (m_IfGainOnOff.Value)
            {
                double maxIfGain = m_platformDB.SafeGet<double>("MaxIfGainInDb");
                m_macMeas.IFGain = maxIfGain;
            }
            else
            {
                m_macMeas.IFGain = 0;
            }
            if (_dataDictionary.SafeGet<IBooleanParameter>("AdcDitherState").Value)
            {
                m_macMeas.ADCDither = PhysicsEnums.AdcDither.Enabled;
            }
            else
            {
                m_macMeas.ADCDither = PhysicsEnums.AdcDither.Disabled;
            }
            
            // IF path automation, IF bandwidth, preselector use and low-band bypass are derived
            // from dictionary parameters by shared helpers.
            m_macMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(DataDictionary, false);
            m_macMeas.IFBW = DataDictionary.SafeGet<IFrequencyParameter>("SetupInfoBw").Value;
            m_macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
            m_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);

            // LO Gain Limit - setup LO Mode
            ILoMapping loMapping = m_platformDB["LOMapping"] as ILoMapping;
            // The LO mapping is only checked by a debug assertion; without it the call below
            // throws.
            AssertUtil.DebugAssert("LO Map", loMapping != null);
            // LO mode comes from the phase noise option with FFT acquisition and the third
            // argument 0.
            var phaseNois = DataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            // Note that on itself, LoMode is incomplete term if Gain Mode is "Constant", because MAC side of I/Q measurements need
            // also two other aspects, which are LORX Mode and CAL Delay per path.
            m_macMeas.LOMode = MacEnumConverter.ToMacEnum(loMapping.Mapping(phaseNois.Value, AcquisitionTech.Fft, 0));

            var bbiqIRange = _dataDictionary.SafeGet<IEnumParameter>("BBIQ I Range");
            var bbiqQRange = _dataDictionary.SafeGet<IEnumParameter>("BBIQ Q Range");
            m_macMeas.BbiqIRange = (BbiqGainRange)bbiqIRange.Value;
            m_macMeas.BbiqQRange = (BbiqGainRange)bbiqQRange.Value;
            
        }

        /// <summary>
        /// Only physics acquisition maps to the physics source; any other value maps to the capture
        /// buffer.
        /// </summary>
        private CaptureBufferEnums.DataSourceType GetDataSourceTypeValue(DataSourceSoapp dataSourceUi)
        {
            if (dataSourceUi == DataSourceSoapp.PhysicsAcq)
            {
                return CaptureBufferEnums.DataSourceType.Physics;
            }
            else
            {
                return CaptureBufferEnums.DataSourceType.IQCaptureBuffer;
            }
        }

        /// <summary>Abort MAC</summary>
        public override void Abort()
        {
            // The MAC is aborted before the base abort moves the state machine.
            m_macMeas.Abort();
            base.Abort();
        }

        /// <summary>Abort MAC</summary>
        protected override void OnAbort(StateMachine.MeasStateMachine.MeasState lastState)
        {
            // The state machine's abort path also stops the MAC, whatever state was left.
            m_macMeas.Abort();
        }

        /// <summary>
        /// Calls abort and restarts the measurement.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Associated event arguments.</param>
        private void AbortAndRestartMeas(object sender, EventArgs e)
        {
            // Adapter that lets parameter change events restart the measurement.
            AbortAndRestart();
        }

        /// <summary> Called when the measurement is ready to take data. </summary>
        protected override void OnReady()
        {
            // A repeat-mode average with the counter at 0 starts from zero accumulators;
            // exponential mode keeps them.
            _measSM.AverageState = _averageState.Value;
            if (_averageState.Value && _averageMode.Value == ExpRepeatParameter.ExpRepeat.Repeat && _averageCounter.Value == 0)
            {
                ClearAverage();
            }
        }

        /// <summary> Trigger MAC to get into acquire mode. </summary>
        protected override void OnAcquisition()
        {
            // Starts acquisition; completion arrives through OnMacCompleted.
            m_macMeas.Execute();
        }

        /// <summary> Process accquired result. </summary>
        protected override void OnProcessResults()
        {
            // Skips processing unless the MAC reported completion since the last setup.
            if (m_AcqCompleted)
            {
                // The outer lock matches OnMacCompleted's, and the inner dictionary lock follows
                // it, so the order is always SyncRoot then dictionary.
                lock (SyncRoot)
                {
                    // MAC status bits are applied before processing; OnMacCompleted applies them
                    // too.
                    if (m_macMeas.StatusBits != null)
                    {
                        _statusBitsManager.SetStatusBits(m_macMeas.StatusBits);
                    }
                    lock (DataObject.SyncRoot)
                    {
                        DoProcessResults();
                        IBooleanParameter limitTestResults = DataDictionary.SafeGet<IBooleanParameter>("LimitTest");

                        if (limitTestResults != null)
                        {
                            // The climits-fail flag is always the inverse of the limit test
                            // result.
                            limitTestResults.Value = LimitTest();
                            DataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value = !limitTestResults.Value;
                        }
                    }

                    var InvalidLCHDataObj = DataDictionary.SafeGet<IBooleanParameter>("InvalidLCH");
                    var IsFrameSyncDataObj = DataDictionary.SafeGet<IBooleanParameter>("IsFrameSync");
                    var EVMMeasType = DataDictionary.SafeGet<IEnumParameter>("EVM Meas Type");

                    // An invalid logical channel, or a lost frame sync in PLCH mode, marks the
                    // result as unavailable with a message naming the channel.
                    if (InvalidLCHDataObj.Value ||
                        (!IsFrameSyncDataObj.Value && Equals(EVMMeasType.Value, enumEVMMeasType.PLCH)))
                    {
                        var PLCHTypeDataObj = DataDictionary.SafeGet<IEnumParameter>("PLCHType");
                        var SLCHNumDataObj = DataDictionary.SafeGet<IIntParameter>("SLCH Number");
                        string s = "";
                        if (Equals(PLCHTypeDataObj.Value, enumPLCHType.SLCH))
                        {
                            // The message names the SLCH by the number the user entered, not the
                            // shifted MAC index.
                            s = "SLCH" + SLCHNumDataObj.Value + " can not be detected";
                        }
                        else {
                            s = "CLCH can not be detected";
                        }
                        // Only the spectrum and per-carrier trace views get the custom no-result
                        // status.
                        switch ((ViewType)DataDictionary.SafeGet<IEnumParameter>("DispViewType").Value)
                        {
                            case ViewType.Spectrum:
                            case ViewType.AmpvsFreq:
                            case ViewType.PhasevsFreq:
                            case ViewType.GDvsFreq:
                            case ViewType.EVMvsCarrier:
                            case ViewType.MERvsCarrier:
                            case ViewType.ImpulseResp:
                                {
                                    var statusbits = new Hashtable();
                                    statusbits.Add(StatusQuestionableIntegrity.NoResultAvailable, s);
                                    _statusBitsManager.SetStatusBitsWithCustomMessage(statusbits);
                                }
                                break;
                        }

                    }

                }
            }
        }

        /// <summary>
        /// Copies MAC outputs into the dictionary, then averages them, then sets IsResultsUpdated.
        /// </summary>
        private void DoProcessResults()
        {
            var m_IsResultsUpdatedDataObj = DataDictionary.SafeGet<IBooleanParameter>("IsResultsUpdated");

            GetMacOutput();
            Average();

            m_IsResultsUpdatedDataObj.Value = true;
        }

        /// <summary>
        /// Moves every MAC output into dictionary parameters and trace buffers, deriving dB, phase
        /// and group delay values on the way. Values written here with the NAvg suffix are the
        /// unaveraged inputs that Average turns into the displayed results.
        /// </summary>
        private void GetMacOutput()
        {
            // Repeats the equalization advice from OnSetup, so it tracks a view change made during
            // the run.
            if (Equals(DataDictionary.SafeGet<IEnumParameter>("DispViewType").Value, ViewType.ImpulseResp))
            {
                if (DataDictionary.SafeGet<IBooleanParameter>("Equalization").Value)
                {
                    m_messageService.ClearAdvisoryMsg(
                        "Turn on Equalization (Meas Setup, Advanced) for more accurate results");
                }
                else
                {
                    m_messageService.PostAdvisoryMsg(
                        "Turn on Equalization (Meas Setup, Advanced) for more accurate results");
                }
            }
            else
            {
                m_messageService.ClearAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
            }


            IBooleanParameter m_IsFrameSyncDataObj = DataDictionary.SafeGet<IBooleanParameter>("IsFrameSync");
            IBooleanParameter InvalidLCHDataObj = DataDictionary.SafeGet<IBooleanParameter>("InvalidLCH");
            IBooleanParameter InvalidSlotDataObj = DataDictionary.SafeGet<IBooleanParameter>("InvalidSlot");
            IIntParameter InvalidSlotFirstDataObj = DataDictionary.SafeGet<IIntParameter>("InvalidSlotFirst");
            m_IsFrameSyncDataObj.Value = m_macMeas.IsFrameSync;
            InvalidLCHDataObj.Value = m_macMeas.InvalidLCH;
            InvalidSlotDataObj.Value = m_macMeas.InvalidSlot;
            InvalidSlotFirstDataObj.Value = m_macMeas.InvalidSlotFirst;

            var CurrentTSStart = DataDictionary.SafeGet<IIntParameter>("Current TS Start");
            var CurrentTSStop = DataDictionary.SafeGet<IIntParameter>("Current TS Stop");
            CurrentTSStart.Value = m_macMeas.TimeSlotStart;
            // Stop is inclusive: start 2 with length 3 gives stop 4.
            CurrentTSStop.Value = m_macMeas.TimeSlotStart + m_macMeas.TimeSlotLen - 1;

            IDoubleParameter MERNAvg = DataDictionary.SafeGet<IDoubleParameter>("MERNAvg");
            IDoubleParameter MERpk = DataDictionary.SafeGet<IDoubleParameter>("MERpk");
            IIntParameter MERpkPos = DataDictionary.SafeGet<IIntParameter>("MERpkPos");
            IDoubleParameter EVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("EVMNAvg");
            IDoubleParameter EVMpk = DataDictionary.SafeGet<IDoubleParameter>("EVMpk");
            IIntParameter EVMpkPos = DataDictionary.SafeGet<IIntParameter>("EVMpkPos");
            IDoubleParameter MagErmsNAvg = DataDictionary.SafeGet<IDoubleParameter>("MagErmsNAvg");
            IDoubleParameter MagEpk = DataDictionary.SafeGet<IDoubleParameter>("MagEpk");
            IIntParameter MagEpkPos = DataDictionary.SafeGet<IIntParameter>("MagEpkPos");
            IDoubleParameter PErmsNAvg = DataDictionary.SafeGet<IDoubleParameter>("PErmsNAvg");
            IDoubleParameter PEpk = DataDictionary.SafeGet<IDoubleParameter>("PEpk");
            IIntParameter PEpkPos = DataDictionary.SafeGet<IIntParameter>("PEpkPos");
            IDoubleParameter FreqErrNAvg = DataDictionary.SafeGet<IDoubleParameter>("FrequencyErrorNAvg");
            IDoubleParameter AINAvg = DataDictionary.SafeGet<IDoubleParameter>("GainImbalancedBNAvg");
            IDoubleParameter QENAvg = DataDictionary.SafeGet<IDoubleParameter>("QuadErrNAvg");
            IDoubleParameter TimingSkewNAvg = DataDictionary.SafeGet<IDoubleParameter>("TimingSkewNAvg");
            IDoubleParameter TrigDelayCalcNAvg = DataDictionary.SafeGet<IDoubleParameter>("TrigDelayNAvg");
            IDoubleParameter DataEVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("DataEVMNAvg");
            IDoubleParameter ContPilotEVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("ContPilotEVMNAvg");
            IDoubleParameter ScatPilotEVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("ScatPilotEVMNAvg");
            IDoubleParameter DataMERNAvg = DataDictionary.SafeGet<IDoubleParameter>("DataMERNAvg");
            IDoubleParameter ContPilotMERNAvg = DataDictionary.SafeGet<IDoubleParameter>("ContPilotMERNAvg");
            IDoubleParameter ScatPilotMERNAvg = DataDictionary.SafeGet<IDoubleParameter>("ScatPilotMERNAvg");

            IIntParameter SyncCurrentSlot = DataDictionary.SafeGet<IIntParameter>("SyncCurrentSlot");
            IIntParameter RegionIndex = DataDictionary.SafeGet<IIntParameter>("RegionIndex");
            IIntParameter TransIndex = DataDictionary.SafeGet<IIntParameter>("TransIndex");

            IIntParameter LCH_Num = DataDictionary.SafeGet("LCH_Number") as IIntParameter;
            IIntParameterArray LCH_RS = DataDictionary.SafeGet("LCH_RS") as IIntParameterArray;
            IIntParameterArray LCH_Int = DataDictionary.SafeGet("LCH_Interleaving") as IIntParameterArray;
            IIntParameterArray LCH_LDPC = DataDictionary.SafeGet("LCH_LDPC") as IIntParameterArray;
            IIntParameterArray LCH_ModType = DataDictionary.SafeGet("LCH_ModType") as IIntParameterArray;
            IIntParameterArray LCH_ScrambleMode = DataDictionary.SafeGet("LCH_Scramble") as IIntParameterArray;
            IIntParameterArray LCH_Length = DataDictionary.SafeGet("LCH_Length") as IIntParameterArray;
            IIntParameterArray LCH_Start = DataDictionary.SafeGet("LCH_Start") as IIntParameterArray;

            // Unaveraged scalar results come straight from the MAC.
            MERNAvg.Value = m_macMeas.MER;
            MERpk.Value = m_macMeas.PeakMER;
            MERpkPos.Value = m_macMeas.PeakMERIndex;
            EVMNAvg.Value = m_macMeas.EVM;
            EVMpk.Value = m_macMeas.PeakEVM;
            EVMpkPos.Value = m_macMeas.PeakEVMIndex;
            MagErmsNAvg.Value = m_macMeas.MagErr;
            MagEpk.Value = m_macMeas.PeakMagErr;
            MagEpkPos.Value = m_macMeas.PeakMagErrIndex;
            PErmsNAvg.Value = m_macMeas.PhaseErr;
            PEpk.Value = m_macMeas.PeakPhaseErr;
            PEpkPos.Value = m_macMeas.PeakPhaseErrIndex;
            FreqErrNAvg.Value = m_macMeas.FreqErr;
            AINAvg.Value = m_macMeas.AI;
            QENAvg.Value = m_macMeas.QE;
            // Timing skew is scaled by 1e6 before storing.
            TimingSkewNAvg.Value = m_macMeas.TimingSkew * 1e6;
            TrigDelayCalcNAvg.Value = m_macMeas.TriggerDelayCalc;
            // Re-posted after each result so a GUI refresh does not clear the sync advisory before
            // syncing.
            if (m_syncFrameFlag &&
                (Equals(DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value,
                        TriggerSource.FrameTrigger) ||
                 Equals(DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value,
                        TriggerSource.SourceB) ||
                 Equals(DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value,
                        TriggerSource.SourceA)))  //Make sure that the below prompt will not be cleared when refresh GUI
            {
                m_messageService.PostAdvisoryMsg(
                    "Press Meas Setup, Advanced, Sync Frame Now for syncronization");
            }
            else
            {
                m_messageService.ClearAdvisoryMsg("Press Meas Setup, Advanced, Sync Frame Now for syncronization");
            }

            // In the sync run the measured trigger delay, in microseconds, becomes the MAC's delay
            // compensation in seconds, and the measurement restarts at once to run with it.
            if (DataDictionary.SafeGet<IBooleanParameter>("SyncTrigFlag").Value == true)
            {
                m_macMeas.TrigDelayComp = TrigDelayCalcNAvg.Value * 1e-6;
                AbortAndRestart();
            }
            else
            {
                // Frame tracking adds each new measured delay to the compensation, so the
                // compensation follows the drift from run to run.
                if (DataDictionary.SafeGet<IBooleanParameter>("FrameTracking").Value)
                {
                    m_macMeas.TrigDelayComp += TrigDelayCalcNAvg.Value * 1e-6;
                }
                // For source A or B without frame tracking, the compensation is added back so the
                // reported delay is the total delay.
                if ((Equals(DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value,
                                TriggerSource.SourceB)
                     ||
                     Equals(DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value,
                            TriggerSource.SourceA)))
                {
                    if (DataDictionary.SafeGet<IBooleanParameter>("FrameTracking").Value == false)
                    {
                        TrigDelayCalcNAvg.Value += m_macMeas.TrigDelayComp * 1e6;

                        // The total is wrapped into plus or minus 500 ms: 700,000 µs becomes
                        // -300,000 µs, and -600,000 µs becomes 400,000 µs.
                        if (TrigDelayCalcNAvg.Value > 500000) //If Trigger Delay is greater than 500ms, minus 1s;
                        {
                            TrigDelayCalcNAvg.Value -= 1e6;
                        }
                        else if (TrigDelayCalcNAvg.Value < (-500000)) //If Trigger Delay is less than -500ms, plus 1s;
                        {
                            TrigDelayCalcNAvg.Value += 1e6;
                        }
                    }
                }
                else if (
                    !Equals(DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value,
                            TriggerSource.FrameTrigger))
                {
                    // Trigger sources other than frame, A and B report -999 as the trigger delay.
                    TrigDelayCalcNAvg.Value = -999;
                }
            }


            DataEVMNAvg.Value = m_macMeas.DataEVM;
            ContPilotEVMNAvg.Value = m_macMeas.ContPilotEVM;
            ScatPilotEVMNAvg.Value = m_macMeas.ScatPilotEVM;
            DataMERNAvg.Value = m_macMeas.DataMER;
            ContPilotMERNAvg.Value = m_macMeas.ContPilotMER;
            ScatPilotMERNAvg.Value = m_macMeas.ScatPilotMER;
            SyncCurrentSlot.Value = m_macMeas.SyncCurrentSlot;
            RegionIndex.Value = m_macMeas.RegionIndex;
            TransIndex.Value = m_macMeas.TransIndex;

            // All 40 table entries are reset to the defaults first, so entries past the new
            // channel count do not keep old values.
            for (int i = 0; i < 40; i++)
            {
                LCH_RS[i].Value = 0;
                LCH_Int[i].Value = 0;
                LCH_LDPC[i].Value = 0;
                LCH_ModType[i].Value = 1;
                LCH_ScrambleMode[i].Value = 0;
                LCH_Length[i].Value = 1;
                LCH_Start[i].Value = 0;
            }
            // Only the first LCHNum entries are filled from the MAC arrays.
            LCH_Num.Value = m_macMeas.LCHNum;
            for (int i = 0; i < LCH_Num.Value; i++)
            {
                LCH_RS[i].Value = Convert.ToInt32(m_macMeas.RSCodeRate[i]);
                LCH_Int[i].Value = Convert.ToInt32(m_macMeas.ByteInterleaveMode[i]);
                LCH_LDPC[i].Value = Convert.ToInt32(m_macMeas.LDPCCodeRate[i]);
                LCH_ModType[i].Value = Convert.ToInt32(m_macMeas.ModType[i]);
                LCH_ScrambleMode[i].Value = Convert.ToInt32(m_macMeas.ScrambleMode[i]);
                LCH_Length[i].Value = Convert.ToInt32(m_macMeas.LCHLen[i]);
                LCH_Start[i].Value = Convert.ToInt32(m_macMeas.LCHStart[i]);
            }

            // With 12 logical channels the SLCH maximum becomes 10; a count of 40 or more, or of 1
            // or less, leaves the maximum at 38.
            if (LCH_Num.Value > 1 && (LCH_Num.Value - 2 < 38))
            {
                //LCH_Num contains CLCH, so remove one, and contains a dummy one under the statement that LCH_Num>1
                DataDictionary.SafeGet<IIntParameter>("SLCH Number").MaxValue = LCH_Num.Value - 2;
            }
            else {
                DataDictionary.SafeGet<IIntParameter>("SLCH Number").MaxValue = 38;
            }

            // One OFDM symbol time in seconds, used to turn phase slope across carriers into group
            // delay.
            const double SymbolTimeSec = 0.0004096;
            float[] PkMERvsSlotArray = new float[40];

            var iqRawDataValue = DataDictionary.SafeGet<SAListParameter<float>>("IqRawData");
            // Slot 2 receives the measured constellation vector below, and slot 8 the per-slot
            // peak MER list.
            var MERvsCarrierValue = m_ResultsVectors[2];
            var ReferenceValue = DataDictionary.SafeGet<SAListParameter<float>>("IqRef");
            var PkMERvsSlotValue = m_ResultsVectors[8];

            // The raw data is copied into m_IqRawData, which also becomes the "IqRawData" value.
            if (m_macMeas.IqRawDataV != null)
            {
                iqRawDataValue.Value = m_macMeas.IqRawDataV.CopyAndGetSAListValue(m_IqRawData);
            }
            // Raw data is saved only when requested and the unaveraged MER fell by more than
            // MERDiffLimit since the last value: from 30 dB to 25 dB with a 3 dB limit it saves.
            if (DataDictionary.SafeGet<IBooleanParameter>("NeedSaveRawData").Value && DataDictionary.SafeGet<IDoubleParameter>("MERNAvg").PreviousValue - DataDictionary.SafeGet<IDoubleParameter>("MERNAvg").Value > DataDictionary.SafeGet<IDoubleParameter>("MERDiffLimit").Value)
            {
                StreamWriter sw;
                // The file name carries the current hour, minute and second; the file holds the
                // sample interval followed by every raw float, separated by spaces.
                string filepath = "C:\\CMMBrawdata_" + DateTime.Now.Hour + "-" + DateTime.Now.Minute + "-" + DateTime.Now.Second + ".txt";
                sw = File.CreateText(filepath);
                sw.Write(m_macMeas.CMMBSampleInterval);
                for (int i = 0; i < m_IqRawData.Length; i++)
                {
                    sw.Write(' ');
                    sw.Write(m_IqRawData[i]);
                }
                sw.Close();
            }

            IDoubleParameter ChannelPowerNAvg = DataDictionary.SafeGet<IDoubleParameter>("ChannelPowerNAvg");
            double temp_value = 0;
            // Sums I²+Q² over the interleaved pairs; i advances by two.
            for (int i = 0; i < m_IqRawData.Length; i = i + 2)
            {
                temp_value = temp_value + m_IqRawData[i] * m_IqRawData[i] + m_IqRawData[i + 1] * m_IqRawData[i + 1];
            }
            // Mean power over the pair count in dB plus the fixed offset: pairs of I = 0.1 and Q =
            // 0 give mean 0.01, so 10·log10(0.01) + 10 = -10 dBm.
            ChannelPowerNAvg.Value = 10 * Math.Log10((temp_value / (m_IqRawData.Length / 2))) + VOLTS_SQ_TO_0DBM_FOR_50OHM;


            // With RF input and a device external gain, the preamp gain is taken off: -10 dBm with
            // 20 dB gain gives -30 dBm.
            if (DataDictionary.SafeGet<IEnumParameter>("Input Port").Value.Equals(SignalInput.Rf) &&
                DataDictionary.SafeGet<IEnumParameter>("ExternalGainValueSelection").Value.Equals(ExtGain.Device))
            {
                ChannelPowerNAvg.Value -= DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb").Value;
            }



            // Reference vector & measured vector
            // Resize may be unnecessary, but heapChecker on SAapp-side detecting memory leak. So buffer on SAapp-side is resized at measurement release.
            if (m_MeasuredV.Length != m_macMeas.MeasuredV.Length)
            {
                m_MeasuredV.Resize(m_macMeas.MeasuredV.Length);
            }
            if (m_ReferenceV.Length != m_macMeas.ReferenceV.Length)
            {
                m_ReferenceV.Resize(m_macMeas.ReferenceV.Length);
            }

            // The buffers are first sized to the MAC lengths so the compaction writes stay inside
            // them, then shrunk to the kept pairs.
            if (m_macMeas.MeasuredV != null && m_macMeas.ReferenceV != null)
            {
                int lengthPointer = 0;
                for (int p = 0; p < (m_macMeas.MeasuredV.Length / 2); p++)
                {
                    if (m_macMeas.MeasuredV[2 * p] > -999 && m_macMeas.MeasuredV[(2 * p) + 1] > -999)
                    {
                        m_MeasuredV[2 * lengthPointer] = m_macMeas.MeasuredV[2 * p];
                        m_MeasuredV[(2 * lengthPointer) + 1] = m_macMeas.MeasuredV[(2 * p) + 1];
                        lengthPointer = lengthPointer + 1;
                    }
                }
                m_MeasuredV.Resize(lengthPointer * 2);

                int Num = (m_macMeas.ReferenceV.Length / 2);
                lengthPointer = 0;
                for (int p = 0; p < Num; p++)
                {
                    if (m_macMeas.ReferenceV[2 * p] > -999 && m_macMeas.ReferenceV[2 * p + 1] > -999 && m_macMeas.ReferenceV[2 * p] != 0)
                    {
                        m_ReferenceV[2 * lengthPointer] = m_macMeas.ReferenceV[2 * p];
                        m_ReferenceV[2 * lengthPointer + 1] = m_macMeas.ReferenceV[2 * p + 1];
                        lengthPointer = lengthPointer + 1;
                    }
                }
                m_ReferenceV.Resize(lengthPointer * 2);

                // Reference points go to "IqRef" and measured points to result slot 2.
                ReferenceValue.Value = m_ReferenceV.GetSAListValue();
                MERvsCarrierValue.Value = m_MeasuredV.GetSAListValue();
            }


            // ResultChannelEstimation
            if (m_ChannelImpulseResp.Length != m_macMeas.ImpulseResponseV.Length / 2)
            {
                // The averaged buffer is resized with the current one so Average can pair them
                // index by index.
                m_ChannelImpulseResp.Resize(m_macMeas.ImpulseResponseV.Length / 2);
                m_ChannelImpulseResp_Avg.Resize(m_macMeas.ImpulseResponseV.Length / 2);
            }
            if (m_macMeas.ImpulseResponseV != null)
            {
                for (int p = 0; p < m_macMeas.ImpulseResponseV.Length / 2; p++)
                {
                    // Power of each complex response sample in dB: I = 0.1, Q = 0 gives -20 dB.
                    m_ChannelImpulseResp[p] = (float)10 * ((float)Math.Log10(m_macMeas.ImpulseResponseV[p * 2] * m_macMeas.ImpulseResponseV[p * 2] + m_macMeas.ImpulseResponseV[p * 2 + 1] * m_macMeas.ImpulseResponseV[p * 2 + 1]));
                }
            }

            // ResultEVMvsCarrier & ResultMERvsCarrier & interpolation(new add)
            if (m_MERvsCarrier.Length != m_macMeas.MERVsCarrierV.Length)
            {
                // The EVM buffers take their length from the EVM vector while the check uses the
                // MER vector; both pairs are resized together.
                m_EVMvsCarrier.Resize(m_macMeas.EVMVsCarrierV.Length);
                m_EVMvsCarrier_Avg.Resize(m_macMeas.EVMVsCarrierV.Length);
                m_MERvsCarrier.Resize(m_macMeas.MERVsCarrierV.Length);
                m_MERvsCarrier_Avg.Resize(m_macMeas.MERVsCarrierV.Length);
            }
            if (m_macMeas.MERVsCarrierV != null)
            {
                // The centre carrier is replaced by the mean of its two neighbours; a 3001-point
                // vector averages indexes 1499 and 1501 into 1500.
                int middle = ((m_macMeas.MERVsCarrierV.Length - 1) / 2);
                m_macMeas.EVMVsCarrierV.CopyTo<float>(m_EVMvsCarrier, 0);
                m_EVMvsCarrier[middle] = (m_EVMvsCarrier[middle - 1] + m_EVMvsCarrier[middle + 1]) / 2;

                m_macMeas.MERVsCarrierV.CopyTo<float>(m_MERvsCarrier, 0);
                m_MERvsCarrier[middle] = (m_MERvsCarrier[middle - 1] + m_MERvsCarrier[middle + 1]) / 2;
            }

            // postprocess & ResultAmpvsFreq
            if (m_AmpvsFreqV.Length != m_macMeas.ChanFreqV.Length / 2)
            {
                m_AmpvsFreqV.Resize(m_macMeas.ChanFreqV.Length / 2);
                m_AmpvsFreqV_Avg.Resize(m_macMeas.ChanFreqV.Length / 2);
            }
            if (m_macMeas.ChanFreqV != null)
            {
                for (int p = 0; p < m_macMeas.ChanFreqV.Length / 2; p++)
                {
                    // Amplitude is the squared magnitude in dB for each complex channel-frequency
                    // point.
                    double amplitude = 10 * Math.Log10((m_macMeas.ChanFreqV[p * 2] * m_macMeas.ChanFreqV[p * 2] + m_macMeas.ChanFreqV[p * 2 + 1] * m_macMeas.ChanFreqV[p * 2 + 1]));
                    m_AmpvsFreqV[p] = (float)amplitude;
                }
            }
            // Peak and minimum positions are relative to the centre carrier, as Calc_Pk and
            // Calc_Pk_min return them.
            m_AmpvsFreqMax = Calc_Pk(m_AmpvsFreqV, m_macMeas.ChanFreqV.Length / 2, ref m_AmpvsFreqMaxPos);
            m_AmpvsFreqMin = Calc_Pk_min(m_AmpvsFreqV, m_macMeas.ChanFreqV.Length / 2, ref m_AmpvsFreqMinPos);
            // The centre value sits at index half the carrier count, which the flatness results
            // subtract from peak and minimum.
            m_AmpvsFreqCF = m_AmpvsFreqV[m_macMeas.ChanFreqV.Length / 2 / 2];

            IDoubleParameter ResAmpvsFreqMaxSubCF = DataDictionary.SafeGet<IDoubleParameter>("ResAmpvsFreqMaxSubCF");
            IIntParameter ResAmpvsFreqMaxPos = DataDictionary.SafeGet<IIntParameter>("ResAmpvsFreqMaxPos");
            IDoubleParameter ResAmpvsFreqMinSubCF = DataDictionary.SafeGet<IDoubleParameter>("ResAmpvsFreqMinSubCF");
            IIntParameter ResAmpvsFreqMinPos = DataDictionary.SafeGet<IIntParameter>("ResAmpvsFreqMinPos");

            ResAmpvsFreqMaxPos.Value = m_AmpvsFreqMaxPos;
            ResAmpvsFreqMinPos.Value = m_AmpvsFreqMinPos;
            // Flatness is peak and minimum relative to the centre: peak 0.3 dB and centre -0.1 dB
            // give 0.4 dB, which LimitTest compares with 0.5 dB.
            ResAmpvsFreqMaxSubCF.Value = m_AmpvsFreqMax - m_AmpvsFreqCF;
            ResAmpvsFreqMinSubCF.Value = m_AmpvsFreqMin - m_AmpvsFreqCF;

            // ResultPhasevsFreq (postProcess has no use)
            if (m_PhasevsFreqV.Length != m_macMeas.ChanFreqV.Length / 2)
            {
                m_PhasevsFreqV.Resize(m_macMeas.ChanFreqV.Length / 2);
                m_PhasevsFreqV_Avg.Resize(m_macMeas.ChanFreqV.Length / 2);
            }
            if (m_macMeas.ChanFreqV != null)
            {
                for (int p = 0; p < m_macMeas.ChanFreqV.Length / 2; p++)
                {
                    // Phase per carrier in degrees from atan2 of Q over I, in the range -180 to
                    // 180.
                    double theta = Math.Atan2(m_macMeas.ChanFreqV[p * 2 + 1], m_macMeas.ChanFreqV[p * 2]) * 180 / Math.PI;
                    m_PhasevsFreqV[p] = (float)theta;
                }
            }

            // ResultGDvsFreq
            if (m_PhasevsFreqV.Length > 0 && m_GDvsFreqV.Length != m_PhasevsFreqV.Length - 1)
            {
                // Group delay has one point fewer than phase, matching Len below.
                m_GDvsFreqV.Resize(m_PhasevsFreqV.Length - 1);
                m_GDvsFreqV_Avg.Resize(m_PhasevsFreqV.Length - 1);
            }
            if (m_macMeas.ChanFreqV != null)
            {
                // Len is the carrier count minus one, so every index used below stays within the
                // channel-frequency vector.
                int Len = m_macMeas.ChanFreqV.Length / 2 - 1;
                // The aperture is a percentage of Len, rounded up and made odd: 3000 carriers at 2
                // % give 60, then 61, so halfWin is 30.
                int win = (int)Math.Ceiling((m_apertureForGD.Value / 100) * Len);
                if (win % 2 == 0) //even
                {
                    win++;
                }
                int halfWin = (win - 1) / 2;
                double theta_1 = 0.0;
                double theta_2 = 0.0;
                double df = 0.0;

                // Do Calculation for valid results
                for (int p = halfWin; p < Len - halfWin; ++p)
                {
                    theta_1 = Math.Atan2(m_macMeas.ChanFreqV[(p - halfWin) * 2 + 1], m_macMeas.ChanFreqV[(p - halfWin) * 2]) * 180 / Math.PI;
                    theta_2 = Math.Atan2(m_macMeas.ChanFreqV[(p + halfWin) * 2 + 1], m_macMeas.ChanFreqV[(p + halfWin) * 2]) * 180 / Math.PI;
                    // Phase change across win-1 carrier spacings, turned into nanoseconds through
                    // the symbol time: a -72° change over 60 spacings gives 0.2·1e9·0.0004096/60 ≈
                    // 1365 ns.
                    df = -(theta_2 - theta_1) / 360 * 1e9 * SymbolTimeSec / (win - 1);
                    m_GDvsFreqV[p] = (float)df;
                }

                // Need to extend boundary for visualization.
                for (int p = 0; p < halfWin; ++p)
                {
                    // The first and last halfWin points copy the nearest computed value, so the
                    // trace has no gap at its edges.
                    m_GDvsFreqV[p] = m_GDvsFreqV[halfWin];
                    m_GDvsFreqV[Len - 1 - p] = m_GDvsFreqV[Len - halfWin - 1];
                }
            }

            // Per-slot peak MER for 40 slots; a zero from the MAC is shown as -999.
            for (int i = 0; i < 40; i++)
            {
                if (m_macMeas.MERvsSlotV[i] != 0)
                {
                    PkMERvsSlotArray[i] = m_macMeas.MERvsSlotV[i];
                }
                else
                {
                    PkMERvsSlotArray[i] = -999;
                }
                // Only slot 0 in triggered mode is checked here; free run keeps it.
                if (i == 0 && (!Equals(DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value,
                       TriggerSource.ImmediateTrigger)))
                {
                    if ((Equals(DataDictionary.SafeGet<IEnumParameter>("EVM Meas Type").Value, enumEVMMeasType.TimeSlot) &&
                        DataDictionary.SafeGet<IIntParameter>("Time Slot Start").Value != 0) ||
                        (Equals(DataDictionary.SafeGet<IEnumParameter>("EVM Meas Type").Value, enumEVMMeasType.PLCH) &&
                        Equals(DataDictionary.SafeGet<IEnumParameter>("PLCHType").Value, enumPLCHType.SLCH)))
                    {
                        PkMERvsSlotArray[i] = -999; //Under given configuartion, the result of first Slot samlpled is not relaible 
                    }
                }
            }
            // Published as result slot 8 as a fresh list each time.
            PkMERvsSlotValue.Value = new SAListValue<float>(PkMERvsSlotArray);
        }


        /// <summary> Exit process results. </summary>
        protected override void ExitProcessResults()
        {
            // A sync run leaves the results dirty and only drops SyncTrigFlag, so the restarted
            // run uses normal settings; a normal run clears the dirty marker.
            if (DataDictionary.SafeGet<IBooleanParameter>("SyncTrigFlag").Value == true)
            {
                DataDictionary.SafeGet<IBooleanParameter>("SyncTrigFlag").Value = false;
            }
            else
            {
                _dirtyMarker.Value = false;
            }
        }

        /// <summary> Performs averaging. </summary>
        private void Average()
        {
            IDoubleParameter ChannelPower = DataDictionary.SafeGet<IDoubleParameter>("ChannelPower");
            IDoubleParameter ChannelPowerNAvg = DataDictionary.SafeGet<IDoubleParameter>("ChannelPowerNAvg");

            IDoubleParameter MER = DataDictionary.SafeGet<IDoubleParameter>("MER");
            IDoubleParameter MERNAvg = DataDictionary.SafeGet<IDoubleParameter>("MERNAvg");
            IDoubleParameter EVM = DataDictionary.SafeGet<IDoubleParameter>("EVM");
            IDoubleParameter EVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("EVMNAvg");
            IDoubleParameter MagErms = DataDictionary.SafeGet<IDoubleParameter>("MagErms");
            IDoubleParameter MagErmsNAvg = DataDictionary.SafeGet<IDoubleParameter>("MagErmsNAvg");
            IDoubleParameter PErms = DataDictionary.SafeGet<IDoubleParameter>("PErms");
            IDoubleParameter PErmsNAvg = DataDictionary.SafeGet<IDoubleParameter>("PErmsNAvg");
            IDoubleParameter FreqErr = DataDictionary.SafeGet<IDoubleParameter>("FrequencyError");
            IDoubleParameter FreqErrNAvg = DataDictionary.SafeGet<IDoubleParameter>("FrequencyErrorNAvg");
            IDoubleParameter AI = DataDictionary.SafeGet<IDoubleParameter>("GainImbalancedB");
            IDoubleParameter AINAvg = DataDictionary.SafeGet<IDoubleParameter>("GainImbalancedBNAvg");
            IDoubleParameter QE = DataDictionary.SafeGet<IDoubleParameter>("QuadErr");
            IDoubleParameter QENAvg = DataDictionary.SafeGet<IDoubleParameter>("QuadErrNAvg");
            IDoubleParameter TimingSkew = DataDictionary.SafeGet<IDoubleParameter>("TimingSkew");
            IDoubleParameter TimingSkewNAvg = DataDictionary.SafeGet<IDoubleParameter>("TimingSkewNAvg");
            IDoubleParameter TrigDelayCalc = DataDictionary.SafeGet<IDoubleParameter>("TrigDelay");
            IDoubleParameter TrigDelayCalcNAvg = DataDictionary.SafeGet<IDoubleParameter>("TrigDelayNAvg");
            IDoubleParameter DataMER = DataDictionary.SafeGet<IDoubleParameter>("DataMER");
            IDoubleParameter DataMERNAvg = DataDictionary.SafeGet<IDoubleParameter>("DataMERNAvg");
            IDoubleParameter ContPilotMER = DataDictionary.SafeGet<IDoubleParameter>("ContPilotMER");
            IDoubleParameter ContPilotMERNAvg = DataDictionary.SafeGet<IDoubleParameter>("ContPilotMERNAvg");
            IDoubleParameter ScatPilotMER = DataDictionary.SafeGet<IDoubleParameter>("ScatPilotMER");
            IDoubleParameter ScatPilotMERNAvg = DataDictionary.SafeGet<IDoubleParameter>("ScatPilotMERNAvg");
            IDoubleParameter DataEVM = DataDictionary.SafeGet<IDoubleParameter>("DataEVM");
            IDoubleParameter DataEVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("DataEVMNAvg");
            IDoubleParameter ContPilotEVM = DataDictionary.SafeGet<IDoubleParameter>("ContPilotEVM");
            IDoubleParameter ContPilotEVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("ContPilotEVMNAvg");
            IDoubleParameter ScatPilotEVM = DataDictionary.SafeGet<IDoubleParameter>("ScatPilotEVM");
            IDoubleParameter ScatPilotEVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("ScatPilotEVMNAvg");

            // Averaging runs only with averaging on and a count above 1; otherwise the NAvg values
            // and traces are copied unchanged.
            if (_averageState.Value && _averageNumber.Value > 1)
            {
                if (!Double.IsNaN(ChannelPowerNAvg.Value))
                {
                    // Channel power is averaged in linear power: the dBm value is turned back into
                    // a power sum, averaged, and turned into dBm again; the length factor cancels
                    // when it stays constant.
                    powerSum = Math.Pow(10, ((ChannelPowerNAvg.Value - VOLTS_SQ_TO_0DBM_FOR_50OHM) / 10)) * m_IqRawData.Length;
                    powerSumAvg = Averaging.DoAverage(powerSum, powerSumAvg, _averageCounter.Value, Averaging.AverageType.Scalar);
                    ChannelPower.Value = 10 * Math.Log10(powerSumAvg / m_IqRawData.Length) + VOLTS_SQ_TO_0DBM_FOR_50OHM;
                }

                if (!Double.IsNaN(EVMNAvg.Value))
                {
                    // NaN inputs leave the running value and the displayed result unchanged.
                    EVMAvg_tmp = Averaging.DoAverage(EVMNAvg.Value, EVMAvg_tmp,
                        _averageCounter.Value, Averaging.AverageType.Scalar);
                    EVM.Value = EVMAvg_tmp;
                    // MER is rebuilt from the averaged EVM percent: 1 % gives 40 dB, 3.16 % about
                    // 30 dB.
                    MER.Value = -20 * Math.Log10(EVM.Value / 100);
                }

                if (!Double.IsNaN(MagErmsNAvg.Value))
                {
                    MagErrAvg_tmp = Averaging.DoAverage(MagErmsNAvg.Value, MagErrAvg_tmp, _averageCounter.Value,
                                                        Averaging.AverageType.Scalar);
                    MagErms.Value = MagErrAvg_tmp;
                }

                if (!Double.IsNaN(PErmsNAvg.Value))
                {
                    PhaseErrAvg_tmp = Averaging.DoAverage(PErmsNAvg.Value, PhaseErrAvg_tmp, _averageCounter.Value,
                                                          Averaging.AverageType.Scalar);
                    PErms.Value = PhaseErrAvg_tmp;
                }

                if (!Double.IsNaN(FreqErrNAvg.Value))
                {
                    FreqErrAvg_tmp = Averaging.DoAverage(FreqErrNAvg.Value, FreqErrAvg_tmp, _averageCounter.Value,
                                                         Averaging.AverageType.Scalar);
                    FreqErr.Value = FreqErrAvg_tmp;
                }
                //Avg AI+Save AIdB
                if (!Double.IsNaN(AINAvg.Value))
                {
                    // Gain imbalance is averaged as an amplitude ratio: 0.5 dB becomes 1.0593, and
                    // the average returns to dB with 20·log10.
                    AI_tmp = Math.Pow(10, AINAvg.Value / 20);
                    AIAvg_tmp = Averaging.DoAverage(AI_tmp, AIAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    AI.Value = 20 * Math.Log10(AIAvg_tmp);
                }

                if (!Double.IsNaN(QENAvg.Value))
                {
                    QEAvg_tmp = Averaging.DoAverage(QENAvg.Value, QEAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    QE.Value = QEAvg_tmp;
                }

                if (!Double.IsNaN(TimingSkewNAvg.Value))
                {
                    TimingSkewAvg_tmp = Averaging.DoAverage(TimingSkewNAvg.Value, TimingSkewAvg_tmp,
                                                            _averageCounter.Value, Averaging.AverageType.Scalar);
                    TimingSkew.Value = TimingSkewAvg_tmp;
                }

                if (!Double.IsNaN(TrigDelayCalcNAvg.Value))
                {
                    TriggerDelayAvg_tmp = Averaging.DoAverage(TrigDelayCalcNAvg.Value, TriggerDelayAvg_tmp,
                                                              _averageCounter.Value, Averaging.AverageType.Scalar);
                    TrigDelayCalc.Value = TriggerDelayAvg_tmp;
                }
                //Avg DataMER+Save DataMERdB
                if (!Double.IsNaN(DataMERNAvg.Value))
                {
                    // MER values are averaged as power ratios with 10^(dB/10): 20 dB becomes 100.
                    DataMER_tmp = Math.Pow(10, DataMERNAvg.Value / 10);
                    DataMERAvg_tmp = Averaging.DoAverage(DataMER_tmp, DataMERAvg_tmp, _averageCounter.Value,
                                                         Averaging.AverageType.Scalar);
                    DataMER.Value = 10 * Math.Log10(DataMERAvg_tmp);
                }

                //ContPilot MER
                if (!Double.IsNaN(ContPilotMERNAvg.Value))
                {
                    ContPilotMER_tmp = Math.Pow(10, ContPilotMERNAvg.Value / 10);
                    ContPilotMERAvg_tmp = Averaging.DoAverage(ContPilotMER_tmp, ContPilotMERAvg_tmp, _averageCounter.Value,
                                                         Averaging.AverageType.Scalar);
                    ContPilotMER.Value = 10 * Math.Log10(ContPilotMERAvg_tmp);
                }

                //ScatPilot MER
                if (!Double.IsNaN(ScatPilotMERNAvg.Value))
                {
                    ScatPilotMER_tmp = Math.Pow(10, ScatPilotMERNAvg.Value / 10);
                    ScatPilotMERAvg_tmp = Averaging.DoAverage(ScatPilotMER_tmp, ScatPilotMERAvg_tmp, _averageCounter.Value,
                                                         Averaging.AverageType.Scalar);
                    ScatPilotMER.Value = 10 * Math.Log10(ScatPilotMERAvg_tmp);
                }

                //Data EVM
                if (!Double.IsNaN(DataEVMNAvg.Value))
                {
                    DataEVMAvg_tmp = Averaging.DoAverage(DataEVMNAvg.Value, DataEVMAvg_tmp,
                        _averageCounter.Value, Averaging.AverageType.Scalar);
                    DataEVM.Value = DataEVMAvg_tmp;
                }

                //ContPilot EVM
                if (!Double.IsNaN(ContPilotEVMNAvg.Value))
                {
                    ContPilotEVMAvg_tmp = Averaging.DoAverage(ContPilotEVMNAvg.Value, ContPilotEVMAvg_tmp,
                        _averageCounter.Value, Averaging.AverageType.Scalar);
                    ContPilotEVM.Value = ContPilotEVMAvg_tmp;
                }

                //ScatPilot EVM
                if (!Double.IsNaN(ScatPilotEVMNAvg.Value))
                {
                    ScatPilotEVMAvg_tmp = Averaging.DoAverage(ScatPilotEVMNAvg.Value, ScatPilotEVMAvg_tmp,
                        _averageCounter.Value, Averaging.AverageType.Scalar);
                    ScatPilotEVM.Value = ScatPilotEVMAvg_tmp;
                }

                if (m_EVMvsCarrier != null)
                {
                    // The trace average works on the whole buffers in place, with the same counter
                    // as the scalars.
                    Averaging.DoAverage(m_EVMvsCarrier, m_EVMvsCarrier_Avg, _averageCounter.Value,
                        Averaging.AverageType.Scalar);
                    // MER per carrier is recomputed from the averaged EVM percent rather than
                    // averaged itself: 2 % gives about 34 dB.
                    for (i = 0; i < m_EVMvsCarrier_Avg.Length; i++)
                    {
                        m_MERvsCarrier_Avg[i] = -20f * (float)Math.Log10(m_EVMvsCarrier_Avg[i] / 100.0);
                    }

                    Averaging.DoAverage(m_AmpvsFreqV, m_AmpvsFreqV_Avg, _averageCounter.Value,
                        Averaging.AverageType.Scalar);

                    Averaging.DoAverage(m_PhasevsFreqV, m_PhasevsFreqV_Avg, _averageCounter.Value,
                        Averaging.AverageType.Scalar);
                    Averaging.DoAverage(m_GDvsFreqV, m_GDvsFreqV_Avg, _averageCounter.Value,
                        Averaging.AverageType.Scalar);

                    Averaging.DoAverage(m_ChannelImpulseResp, m_ChannelImpulseResp_Avg, _averageCounter.Value,
                        Averaging.AverageType.Scalar);

                }
            }
            else
            {
                // Without averaging, the displayed results equal the unaveraged values.
                ChannelPower.Value = ChannelPowerNAvg.Value;
                MER.Value = MERNAvg.Value;
                EVM.Value = EVMNAvg.Value;
                MagErms.Value = MagErmsNAvg.Value;
                PErms.Value = PErmsNAvg.Value;
                FreqErr.Value = FreqErrNAvg.Value;
                AI.Value = AINAvg.Value;
                QE.Value = QENAvg.Value;
                TimingSkew.Value = TimingSkewNAvg.Value;
                TrigDelayCalc.Value = TrigDelayCalcNAvg.Value;
                DataMER.Value = DataMERNAvg.Value;
                ContPilotMER.Value = ContPilotMERNAvg.Value;
                ScatPilotMER.Value = ScatPilotMERNAvg.Value;
                DataEVM.Value = DataEVMNAvg.Value;
                ContPilotEVM.Value = ContPilotEVMNAvg.Value;
                ScatPilotEVM.Value = ScatPilotEVMNAvg.Value;

                // The first loop copies four traces using the MER vs carrier length; group delay
                // and impulse response use their own lengths.
                for (i = 0; i < m_MERvsCarrier.Length; i++)
                {
                    m_EVMvsCarrier_Avg[i] = m_EVMvsCarrier[i];
                    m_MERvsCarrier_Avg[i] = m_MERvsCarrier[i];
                    m_AmpvsFreqV_Avg[i] = m_AmpvsFreqV[i];
                    m_PhasevsFreqV_Avg[i] = m_PhasevsFreqV[i];
                }
                for (i = 0; i < m_GDvsFreqV.Length; i++)
                {
                    m_GDvsFreqV_Avg[i] = m_GDvsFreqV[i];
                }
                for (i = 0; i < m_ChannelImpulseResp.Length; i++)
                {
                    m_ChannelImpulseResp_Avg[i] = m_ChannelImpulseResp[i];
                }
            }

            // Extremes start at the opposite limits so the first value sets both.
            double max_Ampl = Double.MinValue;
            double min_Ampl = Double.MaxValue;
            double max_Phase = Double.MinValue;
            double min_Phase = Double.MaxValue;
            double max_GD = Double.MinValue;
            double min_GD = Double.MaxValue;
            int size = m_AmpvsFreqV_Avg.Length;

            for (int i = 0; i < size; ++i)
            {
                double amp = m_AmpvsFreqV_Avg[i];

                if (max_Ampl < amp)
                {
                    max_Ampl = amp;
                }

                if (min_Ampl > amp)
                {
                    min_Ampl = amp;
                }

                double phase = m_PhasevsFreqV_Avg[i];

                if (max_Phase < phase)
                {
                    max_Phase = phase;
                }
                if (min_Phase > phase)
                {
                    min_Phase = phase;
                }
            }

            size = m_GDvsFreqV_Avg.Length;
            // The group delay window is derived again from the aperture and the averaged trace
            // length, made odd the same way as in GetMacOutput.
            int win = (int)Math.Ceiling((m_apertureForGD.Value / 100.0) * size);

            if (win % 2 == 0)
            {
                ++win;
            }

            int halfWin = (win - 1) / 2;

            for (int i = 0; i < size; ++i)
            {
                if (i >= halfWin || i < size - halfWin)
                {
                    double gd = m_GDvsFreqV_Avg[i];

                    if (max_GD < gd)
                    {
                        max_GD = gd;
                    }
                    if (min_GD > gd)
                    {
                        min_GD = gd;
                    }
                }
            }

            // Peak-to-peak values use the averaged or copied traces.
            DataDictionary.SafeGet<IDoubleParameter>("PkToPkAmptdVsFreq").Value = max_Ampl - min_Ampl;
            DataDictionary.SafeGet<IDoubleParameter>("PkToPkPhaseVsFreq").Value = max_Phase - min_Phase;
            DataDictionary.SafeGet<IDoubleParameter>("PkToPkGroupDelayVsFreq").Value = max_GD - min_GD;

            // Slot 7 receives the impulse response, slot 9 EVM vs carrier, slot 3 MER vs carrier,
            // slots 4 to 6 amplitude, phase and group delay.
            var PkMERvsSlotValue = m_ResultsVectors[7];
            var ResEVMvsCarrierValue = m_ResultsVectors[9];
            var ResChannelEstimationValue = m_ResultsVectors[3];
            var PostAmpvsFreqValue = m_ResultsVectors[4];
            var PostPhasevsFreqValue = m_ResultsVectors[5];
            var PostGDvsFreqValue = m_ResultsVectors[6];

            if (m_EVMvsCarrier_Avg != null)
            {
                ResEVMvsCarrierValue.Value = m_EVMvsCarrier_Avg.GetSAListValue();
            }
            if (m_MERvsCarrier_Avg != null)
            {
                ResChannelEstimationValue.Value = m_MERvsCarrier_Avg.GetSAListValue();
            }
            if (m_AmpvsFreqV_Avg != null)
            {
                PostAmpvsFreqValue.Value = m_AmpvsFreqV_Avg.GetSAListValue();
            }
            if (m_PhasevsFreqV_Avg != null)
            {
                PostPhasevsFreqValue.Value = m_PhasevsFreqV_Avg.GetSAListValue();
            }
            if (m_GDvsFreqV_Avg != null)
            {
                PostGDvsFreqValue.Value = m_GDvsFreqV_Avg.GetSAListValue();
            }
            if (m_ChannelImpulseResp_Avg != null)
            {
                PkMERvsSlotValue.Value = m_ChannelImpulseResp_Avg.GetSAListValue();
            }

        }

        /// <summary>
        /// Zeroes every running average used by Average except the trace buffers; OnReady calls it
        /// at the start of a repeat average.
        /// </summary>
        private void ClearAverage()
        {
            powerSumAvg = 0;
            EVMAvg_tmp = 0;
            MagErrAvg_tmp = 0;
            PhaseErrAvg_tmp = 0;
            FreqErrAvg_tmp = 0;
            AIAvg_tmp = 0;
            QEAvg_tmp = 0;
            TimingSkewAvg_tmp = 0;
            TriggerDelayAvg_tmp = 0;
            DataMERAvg_tmp = 0;
            ContPilotMERAvg_tmp = 0;
            ScatPilotMERAvg_tmp = 0;
            DataEVMAvg_tmp = 0;
            ContPilotEVMAvg_tmp = 0;
            ScatPilotEVMAvg_tmp = 0;
        }

        /// <summary> Test to determine if limits are exceeded; return TRUE if not. </summary>
        private bool LimitTest()
        {
            // The returned value is false only when a flatness check fails; the MER verdict is
            // recorded in MERTest but does not change it.
            bool bRval = true;
            var MERTest = DataDictionary.SafeGet<IEnumParameter>("MERTest");
            var MER = DataDictionary.SafeGet<IDoubleParameter>("MER");
            var MaxFMeasTest = DataDictionary.SafeGet<IEnumParameter>("MaxFlatnessTest");
            var MinFMeasTest = DataDictionary.SafeGet<IEnumParameter>("MinFlatnessTest");
            var ResAmpvsFreqMaxSubCF_GHz = DataDictionary.SafeGet<IDoubleParameter>("ResAmpvsFreqMaxSubCF");
            var ResAmpvsFreqMinSubCF_GHz = DataDictionary.SafeGet<IDoubleParameter>("ResAmpvsFreqMinSubCF");
            // Negative infinity means no result, so the test reports no test instead of failing.
            if (double.IsNegativeInfinity(MER.Value))
            {
                MERTest.Value = LimitTestResult.NoTest;
            }
            else if (MER.Value >= DataDictionary.SafeGet<IRelativeAmplitudeParameter>("MERLimit").Value)
            {
                MERTest.Value = LimitTestResult.Pass;
            }
            else
            {
                MERTest.Value = LimitTestResult.Fail;
            }

            if (double.IsNegativeInfinity(ResAmpvsFreqMaxSubCF_GHz.Value))
            {
                MaxFMeasTest.Value = LimitTestResult.NoTest;
            }
            else if (ResAmpvsFreqMaxSubCF_GHz.Value < 0.5)
            {
                // Flatness passes when the peak is less than 0.5 dB above the centre and the
                // minimum more than 0.5 dB below it is not reached.
                MaxFMeasTest.Value = LimitTestResult.Pass;
            }
            else
            {
                MaxFMeasTest.Value = LimitTestResult.Fail;
                bRval = false;
            }
            if (double.IsNegativeInfinity(ResAmpvsFreqMinSubCF_GHz.Value))
            {
                MinFMeasTest.Value = LimitTestResult.NoTest;
            }
            else if (ResAmpvsFreqMinSubCF_GHz.Value > -0.5)
            {
                MinFMeasTest.Value = LimitTestResult.Pass;
            }
            else
            {
                MinFMeasTest.Value = LimitTestResult.Fail;
                bRval = false;
            }
            return bRval;
        }

        /// <summary> Get the peak and position of the biggest value. </summary>
        /// <param name="array">Input data.</param>
        /// <param name="len">Input data lengtht.</param>
        /// <param name="pos">It's position for maximum value.</param>
        /// <returns> Peak value.</returns>
        private double Calc_Pk(MemoryManager.ArraySegmentEx<float> array, int len, ref int pos)
        {
            // Find peak value and position by sequential search
            float maximum = array[0];
            // Positions are relative to the middle index: with len 3001, len/2 is 1500, so index 0
            // is -1500 and a peak at 1600 is reported as 100.
            pos = (-len / 2);
            for (int i = 1; i < len; i++)
            {
                if (array[i] > maximum)
                {
                    maximum = array[i];
                    // Strict comparison keeps the first index when values tie.
                    pos = i - (len / 2);
                }
            }
            return maximum;

        }

        /// <summary>
        /// Mirror of Calc_Pk for the minimum, with the same centre-relative position and
        /// first-index tie rule.
        /// </summary>
        private double Calc_Pk_min(MemoryManager.ArraySegmentEx<float> array, int len, ref int pos)
        {
            // Find minimum value and position by sequential search
            float minimum = array[0];
            pos = (-len / 2);
            for (int i = 1; i < len; i++)
            {
                if (array[i] < minimum)
                {
                    minimum = array[i];
                    pos = i - (len / 2);
                }
            }
            return minimum;
        }

        /// <summary>
        /// Syncronise with MAC to restart
        /// </summary>
        public void SyncTrig()
        {
            // Raising the flag makes the next setup a sync run; resetting the counter selects the
            // 500 ms frame period in that run.
            DataDictionary.SafeGet<IBooleanParameter>("SyncTrigFlag").Value = true;
            m_resetPeriod_Count.Value = 0;
            AbortAndRestart();
        }

        public override void DoAutoCouple(CoupleType option)
        {
            // CoupleAll is true only for the All option.
            bool CoupleAll = (option == CoupleType.All) ? true : false;
            DependencyResolver.DeferResolve();// Batch all the requests to disable/enable as one set.  This is crucial because something like the
            // center frequecny may be interleaved to be disabled and enabled a couple times otherwise.  This causes incorrect delay values
            // because the delayed free of the Couple operation sees the incorrect state.

            // Make the Center Frequency Step State parameter follow CoupleAll
            m_centerFreqStepState.Value = CoupleAll;
            // Set the Sample Rate State parameter to CoupleAll
            DataDictionary.SafeGet<IBooleanParameter>("Sample Rate State").Value = CoupleAll;

            // MER limit state, sample rate state, CF step state and IF gain auto all follow
            // CoupleAll inside one deferred resolve.
            DataDictionary.SafeGet<IBooleanParameter>("MERLimitState").Value = CoupleAll;

            m_IfGainAutoMan.Value = CoupleAll;  //AGC state

            // Resolve applies the batched changes after all four state changes.
            DependencyResolver.Resolve();
            if (m_messageService != null)
            {
                // Coupling all posts an advisory; any other option clears the message line.
                if (CoupleAll)
                {
                    m_messageService.PostAdvisoryMsg(
                        ApplicationResourceHelper.GetMessage(CommonResources.ClickStopRepeativeForMaximum));
                }
                else
                {
                    m_messageService.ClearMsgLine();
                }
            }
        }

        /// <summary>Handles updates of diagnostic data old method.</summary>
        /// <param name="sender">The object sending the event.</param>
        /// <param name="e">Associated arguments.</param>
        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            // The cast throws if another event argument type arrives.
            var param = ((EventArgsDiagAcq)e);
            m_macMeas.DataSourceLocationType = param.PhysicsSourceLocationType;
            m_macMeas.DataSourceLocation = param.PhysicsSourceLocation;
            m_macMeas.DataSourceSimulationType = param.SimulationType;
            if (m_CommonIqAcq != null)
            {
                // The synchronous IQ engine gets the same source settings through its variable
                // table, so auto attenuation reads the same data source.
                m_CommonIqAcq.Variables["DataSourceLocation"].Value = param.PhysicsSourceLocation;
                m_CommonIqAcq.Variables["DataSourceLocationType"].Value = param.PhysicsSourceLocationType;
                m_CommonIqAcq.Variables["DataSourceSimulationType"].Value = param.SimulationType;
            }
            // Restarts so the next acquisition uses the new source.
            AbortAndRestart();
        }


        /// <summary> Delegate to signal for processing. </summary>
        private void OnMacCompleted(object sender, EventArgs args)
        {
            // Holding m_lock keeps the flag and status update from overlapping OnProcessResults.
            lock (m_lock)
            {
                m_AcqCompleted = true;
                _statusBitsManager.SetStatusBits(m_macMeas.StatusBits);
                // Signals the state machine that data is ready.
                SignalMeasControlEv(MeasControlEv.Acquired);
            }
        }

        /// <summary>Store IQ Data into Capture buffer.</summary>
        public void StoreRawdataToCaptureBuffer()
        {
            // Every early return below resumes first, so the measurement never stays paused.
            Pause();
            IIQCaptureApplication iqCaptureApp = this.ParentApplication as IIQCaptureApplication;
            if (iqCaptureApp == null)
            {
                Resume();
                return;
            }
            if (m_macMeas.IQAcquisitionTable == null)
            {
                Resume();
                return;
            }

            // The table is handed to the application before the key checks, so a table missing
            // keys is still set.
            iqCaptureApp.IQDataTable = m_macMeas.IQAcquisitionTable;
            // The copy needs the float data, the point count and the sample interval keys.
            if (!m_macMeas.IQAcquisitionTable.Contains("DataFloat") ||
                !m_macMeas.IQAcquisitionTable.Contains("ActualAcquisitionPoints") ||
                !m_macMeas.IQAcquisitionTable.Contains("SampleInterval"))
            {
                Resume();
                return;
            }
            double sampleInterval = 0;
            if (m_macMeas.IQAcquisitionTable["SampleInterval"] != null)
            {
                sampleInterval = (double)m_macMeas.IQAcquisitionTable["SampleInterval"];
            }
            // A missing or zero interval ends the store without touching the buffer.
            if (sampleInterval == 0)
            {
                Resume();
                return;
            }

            // Sampling frequency is the reciprocal of the interval: 1e-7 s gives 10 MHz.
            m_macMeas.SamplingFrequency = 1 / sampleInterval;

            float[] tempArray = m_macMeas.IQAcquisitionTable["DataFloat"] as float[];
            int actualAcquisitionPoints = (int)m_macMeas.IQAcquisitionTable["ActualAcquisitionPoints"];
            // Data is copied only when the array holds at least two floats per acquired point.
            if (tempArray != null && tempArray.Length >= (actualAcquisitionPoints * 2))
            {
                if (iqCaptureApp.CaptureBuffer == null)
                {
                    iqCaptureApp.CaptureBuffer = new Keysight.NativeMemory.Arrays.SingleArray((actualAcquisitionPoints * 2));
                }
                // The buffer is sized to exactly two floats per point, so it can also shrink.
                iqCaptureApp.CaptureBuffer.Resize(actualAcquisitionPoints * 2);
                Keysight.NativeMemory.Arrays.NativeArray.CopyFrom(iqCaptureApp.CaptureBuffer, tempArray, 0, 0, actualAcquisitionPoints * 2, false);     //copy from the measurement result
                // The table's data entry is replaced by the native capture buffer after the copy.
                iqCaptureApp.IQDataTable["DataFloat"] = iqCaptureApp.CaptureBuffer;
            }
            Resume();
        }

        protected override void SwappedIn()
        {
            base.SwappedIn();
            // Valid microwave path settings are refreshed on each swap-in from the "Microwave Path
            // Implemented" table.
            var microwavePathEnabled = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, microwavePathEnabled);
        }
    }
}
