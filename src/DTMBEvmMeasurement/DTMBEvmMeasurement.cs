/*
 * Runs a modulation-accuracy (EVM/MER) measurement. It registers its parameters, SCPI commands,
 * dependency rules and serializers in the constructor. ConstructRelationWithMac creates the
 * analysis engine (m_macMeas) and an optional IQ acquisition engine used for auto attenuation.
 * OnSetup pushes the settings into the engine, OnAcquisition runs it, and OnMacCompleted sets
 * m_AcqCompleted so that OnProcessResults turns the engine's vectors into per-point errors,
 * per-carrier EVM/MER, channel response, spectrum, scalar results, running averages and limit
 * verdicts. The result buffers are reserved in PrepareResources and sized during processing; the
 * running averages live in fields that ClearAverage zeroes.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Common;
using BriroDor.GpsaTypes;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.CaptureBufferEnums;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.PlatformDatabase;
using BriroDor.Serialize;
using BriroDor.StateMachine;
using BriroDor.StateMachine.MeasStateMachine;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Instrument.Shared.Utils;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using CaptureBufferEnums = BriroDor.MAC.CaptureBufferEnums;


namespace BriroDor.Measurements.DTMBEvmMeasurement
{
    /// <summary>Constructs DTMBEvmMeasurement object</summary>
    public class DTMBEvmMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        #region Public objects

        /// <summary>lock object</summary>
        public object SyncRoot { get { return m_lock; } }

        /// <summary> Whether SpectrumWhizz equipped with the auto attenuation </summary>
        public bool IsAutoAttenEquipped { get { return m_IsAutoAtten; } }

        /// <summary> MarkerDataHandler </summary>
        public MarkerDataHandler MarkerDataHandler { get { return m_markerDataHandler; } }
        #endregion

        /// <summary> DTMBEVM mesurement class constructor </summary>
        public DTMBEvmMeasurement(string name, IApplication parent, Xsa.Measurement.Core.MeasConfig measConfig)
                        : base(name, parent, measConfig)
        {
            // Assign the scpi name and display name
            ScpiName = "EVM";
            DisplayName = "Mod Accuracy";
            HelpContext = 30900;

            // Initialize must run before the lookups below: it calls base.Initialize, sets the
            // display title and adds the state factories, and it also reads the view type
            // parameters that InitDependencyResolver later binds.
            Initialize();

            var serviceProvider = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            // Instantiate components and objects related to measurement
            InitializeComponent();

            // Set the limit
            _averageNumber.MaxValue = 10000;
            // The average count may range from 1 to 10000 and defaults to 10. The knob moves it by
            // 1 and the step keys by 10.
            _averageNumber.MinValue = 1;
            _averageNumber.DefaultValue = 10;
            _averageNumber.RpgProvider = new ConstantStepProvider(1);
            _averageNumber.StepProvider = new ConstantStepProvider(10);
            // The counter's ceiling follows the average number's maximum, so the counter can count
            // up to the largest average number a user can set.
            _averageCounter.MaxValue = _averageNumber.MaxValue;

            // Create IMessageService object to post/clear advisory message
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            m_JustDidAcq = false;

            // GetReference from application
            GetAppDatabase();
            

            // Initialize Scpi mananger
            ConnectWithScpiAndSaveRecall();

            // Initialize soft panel parameters and associated scpi commands
            CreateDataObjects();

            // Initialize external references (parameters outside of measurement domain i.e current context)
            InitializeRefs();

            // Initialize event handlers for some parameters
            InitializeDataObjectHandlers();

            // This must come after CreateDataObjects and InitializeRefs, because the dependency
            // infos it adds capture m_CenterFreq, m_IfGainAutoMan, m_IfGainOnOff, m_ViewType and
            // m_ViewTypeNum, which are assigned there; a null captured here would stay null inside
            // the resolver.
            this.InitDependencyResolver();

            _dirtyMarker.Value = true;

            // The read/fetch object is sized from m_ResultsVectors, which CreateDataObjects looked
            // up, so this call depends on that earlier step.
            CreateMeasReadFetch();
            // Registers the measurement-setup serializer; the key list it saves is built inside
            // ConstructMeasResult.
            ConstructMeasResult();
            CreateChanTableSerializer();
            CreateSerializerForCaptureBuffer();
        }

        #region Dispose & clear
        /// <summary>
        /// When disposing, the completion handler is detached before the engine is disposed, so no
        /// completion event can reach this object afterwards. The acquisition engine is disposed if
        /// one was created. Both references are nulled on either path before the base class runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clean up the main MAC object in the GPSA
                if (m_macMeas != null)
                {
                    m_macMeas.Completed -= OnMacCompleted;
                    m_macMeas.Dispose();
                }

                if (m_CommonIqAcq != null)
                {
                    m_CommonIqAcq.Dispose();
                }
            }
            // These are nulled on both the disposing and finalizing paths, so later calls that
            // touch m_macMeas fail fast instead of using a disposed engine.
            m_macMeas = null;
            m_CommonIqAcq = null;
            base.Dispose(disposing);
        }
        #endregion

        #region Private objects
        /// <summary>
        /// The object exposed by SyncRoot. OnProcessResults locks it first and DataObject.SyncRoot
        /// second, and the result serializer receives it in ConstructMeasResult.
        /// </summary>
        private object m_lock = new object();

        /// <summary>
        /// Platform limits and settings read from the application dictionary: FreqMin, FreqMax,
        /// CFDefault, the BBIQ frequency entries, MaxIfGainInDb and LOMapping are all indexed from
        /// it, so a missing key fails at cast time.
        /// </summary>
        private Hashtable m_platformDB = null;
        /// <summary>
        /// The parent application's dictionary, not the measurement's own one. Preamp state and
        /// band are read from it, and InputOutputUtility writes output values through it.
        /// </summary>
        private IDataDictionary m_data = null;
        /// <summary>
        /// Set only by OnMacCompleted and cleared at the start of OnSetup, so OnProcessResults does
        /// nothing until the engine has finished the current setup's run.
        /// </summary>
        private bool m_AcqCompleted = false;

        private ArraySegmentEx<Single> m_IqRawData = new ArraySegmentEx<Single>();
        /// <summary>
        /// Interleaved equalized I/Q points from the engine. CalcResultsIQErr splits the first
        /// 2*fftlen values into m_dtmbMeasuredVI and m_dtmbMeasuredVQ.
        /// </summary>
        private ArraySegmentEx<Single> m_IqMeasData = new ArraySegmentEx<Single>();
        /// <summary>
        /// Interleaved reference (ideal) I/Q points from the engine. It is split the same way into
        /// m_dtmbReferenceVI and m_dtmbReferenceVQ.
        /// </summary>
        private ArraySegmentEx<Single> m_dtmbReferenceV = new ArraySegmentEx<Single>();
        /// <summary>
        /// Split measured and reference components, each fftlen = 3780 times the frame count long
        /// and laid out frame after frame, so carrier i of frame j sits at j*3780 + i.
        /// </summary>
        private ArraySegmentEx<Single> m_dtmbMeasuredVI = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_dtmbMeasuredVQ = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_dtmbReferenceVI = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_dtmbReferenceVQ = new ArraySegmentEx<Single>();
        /// <summary>
        /// Per-carrier EVM and MER for the current acquisition, 3780 entries each, filled by
        /// Calc_MER.
        /// </summary>
        private ArraySegmentEx<Single> m_EVMVsCarrier = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_MERVsCarrier = new ArraySegmentEx<Single>();
        /// <summary>
        /// Per-point magnitude, phase and absolute error arrays over all frames. Their peak
        /// indices, folded to a carrier number, become the magnitude and phase error peak
        /// positions.
        /// </summary>
        private ArraySegmentEx<Single> m_MagMeasuredV = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_MagReferenceV = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_MagErrV = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_PhaseMeasuredV = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_PhaseReferenceV = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_PhaseErrV = new ArraySegmentEx<Single>();
        /// <summary>
        /// Distinct reference constellation points as interleaved I/Q pairs. Its length is twice
        /// m_constlnLen, so the largest case of 132 points needs the 264 values reserved in
        /// PrepareResources.
        /// </summary>
        private ArraySegmentEx<Single> m_ConstelRefArray = new ArraySegmentEx<Single>();
        /// <summary>
        /// Number of distinct constellation points expected for the current modulation and pilot
        /// setting. OnSetup sets it and Calc_Impairment uses it to size and fill m_ConstelRefArray.
        /// </summary>
        private IIntParameter m_constlnLen = new IntParameter();
        /// <summary>
        /// Concatenated spectrum frames from the engine, each SpectrumfftSize values long.
        /// Calc_Spectrum averages them bin by bin.
        /// </summary>
        private ArraySegmentEx<Single> m_SpectrumRawDataV = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_SpectrumV = new ArraySegmentEx<Single>();
        /// <summary>
        /// Interleaved complex channel frequency response, one pair per carrier. It yields
        /// amplitude, phase and group delay versus carrier.
        /// </summary>
        private ArraySegmentEx<Single> m_channelFreqResV = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_AmpvsFreqV = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_PhasevsFreqV = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_GDvsFreqV = new ArraySegmentEx<Single>();
        /// <summary>
        /// Interleaved complex channel time response. Half of the engine vector's length gives the
        /// number of time points shown in the amplitude-versus-time vector.
        /// </summary>
        private ArraySegmentEx<Single> m_channelResV = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_AmpvsTimeV = new ArraySegmentEx<Single>();
        /// <summary>
        /// The _Avg arrays hold either the running average or a plain copy of the matching
        /// per-acquisition vector, depending on the averaging state. The _Inv arrays are those
        /// results rotated by half their length before they are published.
        /// </summary>
        private ArraySegmentEx<Single> m_EVMvsCarrier_Avg = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_EVMvsCarrier_Avg_Inv = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_MERvsCarrier_Avg = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_MERvsCarrier_Avg_Inv = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_SpectrumV_Avg = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_AmpvsFreqV_Avg = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_PhasevsFreqV_Avg = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_GDvsFreqV_Avg = new ArraySegmentEx<Single>();
        private ArraySegmentEx<Single> m_AmpvsTimeV_Avg = new ArraySegmentEx<Single>();

        private DTMBEvmMac m_macMeas = null;
        private SetupAssistant m_setupAssistant = null;
        private IMessageService m_messageService = null;

        private DTMBEvmMeasResultSerializer m_xsb = null;
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer = null;

        private PreselectorParamEvents _preselectorEvents = null;
        private TriggerParamEvents _triggerParamEvents = null;
        private DiagAcqParamEventHandlers m_diagAcqParamsEvents;
        private object m_JustDidAcq = false;

        /// <summary>
        /// The result array served by MEAS/READ/FETCh. In UpdateMeasReadFetchData, index 0 is the
        /// raw IQ vector, index 1 the scalar list and higher indices the stored vectors.
        /// </summary>
        private SAListParameterArray<Single> m_ResultsVectors = null;
        /// <summary>
        /// Substitutes returned when a result vector is empty or starts with negative infinity.
        /// OnSetup resets every entry to a single NaN.
        /// </summary>
        private SAListParameterArray<Single> m_InvalidResults = null;

        private SAListParameter<Single> m_IqMeasDataVector = null;
        private SAListParameter<Single> m_IqRawDataVector = null;
        private SAListParameter<Single> m_EVMVector = null;
        private SAListParameter<Single> m_MERVector = null;
        private SAListParameter<Single> m_SpectrumVector = null;
        private SAListParameter<Single> m_AmpvsCarVector = null;
        private SAListParameter<Single> m_PhasevsCarVector = null;
        private SAListParameter<Single> m_GDvsCarVector = null;
        private SAListParameter<Single> m_AmpvsTimeVector = null;
        private SAListParameter<Single> m_ConstelRefVector = null;

        private IDoubleParameter m_UIRmsEvm = null;
        private IDoubleParameter m_UIMagErr = null;
        private IDoubleParameter m_UIPhaseErr = null;
        private IDoubleParameter m_SIRmsEvm = null;
        private IDoubleParameter m_SIMagErr = null;
        private IDoubleParameter m_SIPhaseErr = null;
        private IDoubleParameter m_HeaderRmsEvm = null;
        private IDoubleParameter m_HeaderMagErr = null;
        private IDoubleParameter m_HeaderPhaseErr = null;
        private IDoubleParameter m_UIMER = null;
        private IDoubleParameter m_SIMER = null;
        private IDoubleParameter m_HeaderMER = null;
        /// <summary>
        /// Carrier positions (index modulo 3780) of the largest magnitude and phase errors, set by
        /// CalcResultsIQErr and copied into the peak position results by CalcResultsScalars.
        /// </summary>
        private int m_MagErrPkPos = 0;
        private int m_PhaseErrPkPos = 0;
        /// <summary>
        /// Extremes of amplitude versus carrier and their carrier indices. Each extreme minus
        /// m_AmpvsFreqCentFreq gives the flatness results that LimitTest checks against ±0.5 dB.
        /// </summary>
        private double m_AmpvsFreqMax = 0.0;
        private int m_AmpvsFreqMaxPos = 0;
        private double m_AmpvsFreqMin = 0.0;
        private int m_AmpvsFreqMinPos = 0;
        /// <summary>
        /// Amplitude of carrier 0 in dB, used as the reference from which both flatness extremes
        /// are measured.
        /// </summary>
        private double m_AmpvsFreqCentFreq = 0.0;

        // View parameters
        private IFrequencyParameter m_CenterFreq = null;
        private IFrequencyParameter m_centerFreqStep = null;
        private IBooleanParameter m_centerFreqStepState = null;
        private IBooleanParameter m_IfGainAutoMan = null;
        private IBooleanParameter m_IfGainOnOff = null;
        private IBooleanParameter m_adcDitherState = null;
        protected IRelativeAmplitudeParameter m_MechAtten = null;
        protected IBooleanParameter m_ElecAttenOnOff = null;
        protected IRelativeAmplitudeParameter m_ElecAtten = null;
        protected IBooleanParameter m_ElecAttBypass = null;
        protected IEnumParameter m_PreAdjustAtten = null;
        protected IEnumParameter m_OptAttenMinClip = null;
        protected IRelativeAmplitudeParameter m_TotalAttenuation = null;
        protected IBooleanParameter m_ElecAttenAvailable = null;
        protected AutoAttenuator m_AutoAttenMop = null;
        protected IRelativeAmplitudeParameter m_PeakToMeanRatio = null;
        protected IBooleanParameter m_EnforceAutoAtten = null;
        /// <summary>
        /// Outcome of the last auto-attenuation run. Its attenuator values go into the
        /// auto-calculated parameters, and its PeakPower is passed to the trigger setup in OnSetup.
        /// </summary>
        protected AutoAttenuator.AttenAndMaxPowerValueResult m_AttenAndMaxPower = default;
        protected IDoubleParameter m_AutoCalcElecAtten = null;
        protected IDoubleParameter m_AutoCalcMechAtten = null;
        private IRelativeAmplitudeParameter m_extGainPreamp = null;
        private IEnumParameter m_extGainValueSelection = null;
        private IFrequencyParameter m_PreselAdjust = null;
        protected IEnumParameter m_refOscSrc = null;
        protected IFrequencyParameter m_refFreq = null;

        private IEnumParameter m_dataSource = null;
        private IBooleanParameter m_isCaptureBufferValid;

        private IEnumParameter m_ViewType;
        private IIntParameter m_ViewTypeNum;
        private AutoAttenuator m_AutoAtten;
        /// <summary>
        /// Starts true. It is cleared when the peak-to-mean or optimize-range parameter is missing
        /// (InitializeRefs) or when no IQ acquisition engine exists (CreateAutoAtten), and it gates
        /// DoAutoAttenation and AutoAttenRequired.
        /// </summary>
        private bool m_IsAutoAtten = true;

        /// <summary>
        /// Optional IQ acquisition engine created with the analysis engine. AutoAttenuator runs on
        /// it, and diagnostic data-source changes are copied into its variables.
        /// </summary>
        private IMacSyncEngine m_CommonIqAcq = null;

        private MarkerDataHandler m_markerDataHandler = null;

        /// <summary>
        /// Holds the single-NaN array returned for read/fetch indices beyond the result array.
        /// </summary>
        Single[] readFetchScalarArray;

        //average
        double powerSum = 0.0;
        /// <summary>
        /// powerSum is the current channel power in linear units times the raw value count, and
        /// powerSumAvg is its running average. Only powerSumAvg persists between cycles;
        /// ClearAverage zeroes it.
        /// </summary>
        double powerSumAvg = 0.0;
        /// <summary>
        /// Running averages, one per scalar result. Each one is fed back into Averaging.DoAverage
        /// with the average counter every cycle and zeroed by ClearAverage.
        /// </summary>
        double EVMAgv_tmp = 0;
        double MagEAvg_tmp = 0;
        double PEAvg_tmp = 0;
        double FreqEAvg_tmp = 0;
        double clkErrorAvg_tmp = 0;
        double UIEVMAvg_tmp = 0;
        double UIMEAvg_tmp = 0;
        double UIPEAvg_tmp = 0;
        double SIEVMAvg_tmp = 0;
        double SIMEAvg_tmp = 0;
        double SIPEAvg_tmp = 0;
        double HeaderEVMAvg_tmp = 0;
        double HeaderMEAvg_tmp = 0;
        double HeaderPEAvg_tmp = 0;
        double AIAvg_tmp = 0;
        double QEAvg_tmp = 0;

        //multi-carr vector
        public const int MAX_CARRIER_NUM = 3780; // 64QAM/256QAM
        // FFT number
        public const int MAX_FFT_NUM = 4096; // 64QAM/256QAM
        // Value to convert NexGen 20 log10 amplitude volts^2 to standard 10 log10 0dBm at 50 Ohms.
        // This correction is to be applied to valid scalar results only. Do not mess with Vectors.
        public static readonly float VOLTS_SQ_TO_0DBM_FOR_50OHM = 10.0f;

        /// <summary>
        /// A class-level loop index that the loops in CalcResultsIQErr and Average use instead of a
        /// local variable.
        /// </summary>
        int i;

        //spectrum

        public const int SpectrumfftSize = 16384;
        /// <summary>
        /// Number of centre bins kept from each SpectrumfftSize-point spectrum frame. Calc_Spectrum
        /// starts at bin (16384 - 5417) / 2 = 5483, so bins 5483 to 10899 are used.
        /// </summary>
        public const int spectrumLen = 5417;


        #endregion

        /// <summary>
        /// Re-enables the engine and reserves memory for every result buffer. Each buffer is
        /// allocated to a fixed capacity and then resized to zero length, so it keeps its memory
        /// but reports no data until CalcResultsIQErr resizes it to the real length. The SA list
        /// values are then recreated and the trigger and BBIQ range bindings restored.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();
            if (m_macMeas != null)
            {
                m_macMeas.Enabled = true;
            }
            //keep a reasonable amount of memory around at all times
            const int arrayStart = 400000;
            base.AllocSegment(m_IqRawData, 2 * arrayStart);
            m_IqRawData.Resize(0);
            base.AllocSegment(m_IqMeasData, 2 * arrayStart);
            m_IqMeasData.Resize(0);
            base.AllocSegment(m_dtmbReferenceV, 2 * arrayStart);
            m_dtmbReferenceV.Resize(0);
            base.AllocSegment(m_dtmbMeasuredVI, arrayStart);
            m_dtmbMeasuredVI.Resize(0);
            base.AllocSegment(m_dtmbMeasuredVQ, arrayStart);
            m_dtmbMeasuredVQ.Resize(0);
            base.AllocSegment(m_dtmbReferenceVI, arrayStart);
            m_dtmbReferenceVI.Resize(0);
            base.AllocSegment(m_dtmbReferenceVQ, arrayStart);
            m_dtmbReferenceVQ.Resize(0);
            // Per-carrier arrays reserve MAX_CARRIER_NUM (3780) entries; the interleaved complex
            // responses reserve twice that.
            base.AllocSegment(m_EVMVsCarrier, MAX_CARRIER_NUM);
            m_EVMVsCarrier.Resize(0);
            base.AllocSegment(m_MERVsCarrier, MAX_CARRIER_NUM);
            m_MERVsCarrier.Resize(0);
            base.AllocSegment(m_MagMeasuredV, arrayStart);
            m_MagMeasuredV.Resize(0);
            base.AllocSegment(m_MagReferenceV, arrayStart);
            m_MagReferenceV.Resize(0);
            base.AllocSegment(m_MagErrV, arrayStart);
            m_MagErrV.Resize(0);
            base.AllocSegment(m_PhaseMeasuredV, arrayStart);
            m_PhaseMeasuredV.Resize(0);
            base.AllocSegment(m_PhaseReferenceV, arrayStart);
            m_PhaseReferenceV.Resize(0);
            base.AllocSegment(m_PhaseErrV, arrayStart);
            m_PhaseErrV.Resize(0);
            // Half the FFT size, 8192 floats, covers the 5417 spectrum bins actually used.
            base.AllocSegment(m_SpectrumV, SpectrumfftSize / 2);
            m_SpectrumV.Resize(0);
            base.AllocSegment(m_SpectrumRawDataV, 500000);
            m_SpectrumRawDataV.Resize(0);
            base.AllocSegment(m_channelFreqResV, 2 * MAX_CARRIER_NUM);
            m_channelFreqResV.Resize(0);
            base.AllocSegment(m_AmpvsFreqV, MAX_CARRIER_NUM);
            m_AmpvsFreqV.Resize(0);
            base.AllocSegment(m_PhasevsFreqV, MAX_CARRIER_NUM);
            m_PhasevsFreqV.Resize(0);
            base.AllocSegment(m_GDvsFreqV, MAX_CARRIER_NUM);
            m_GDvsFreqV.Resize(0);
            base.AllocSegment(m_channelResV, 2 * MAX_CARRIER_NUM);
            m_channelResV.Resize(0);
            base.AllocSegment(m_AmpvsTimeV, MAX_CARRIER_NUM);
            m_AmpvsTimeV.Resize(0);
            // Room for the largest constellation, 132 points as I/Q pairs (264 floats), matching
            // the biggest m_constlnLen set in OnSetup.
            base.AllocSegment(m_ConstelRefArray, 2 * 132);
            m_ConstelRefArray.Resize(0);
            base.AllocSegment(m_EVMvsCarrier_Avg, MAX_CARRIER_NUM);
            m_EVMvsCarrier_Avg.Resize(0);
            base.AllocSegment(m_MERvsCarrier_Avg, MAX_CARRIER_NUM);
            m_MERvsCarrier_Avg.Resize(0);
            base.AllocSegment(m_EVMvsCarrier_Avg_Inv, MAX_CARRIER_NUM);
            m_EVMvsCarrier_Avg_Inv.Resize(0);
            base.AllocSegment(m_MERvsCarrier_Avg_Inv, MAX_CARRIER_NUM);
            m_MERvsCarrier_Avg_Inv.Resize(0);
            base.AllocSegment(m_SpectrumV_Avg, SpectrumfftSize / 2);
            m_SpectrumV_Avg.Resize(0);
            base.AllocSegment(m_AmpvsFreqV_Avg, MAX_CARRIER_NUM);
            m_AmpvsFreqV_Avg.Resize(0);
            base.AllocSegment(m_PhasevsFreqV_Avg, MAX_CARRIER_NUM);
            m_PhasevsFreqV_Avg.Resize(0);
            base.AllocSegment(m_GDvsFreqV_Avg, MAX_CARRIER_NUM);
            m_GDvsFreqV_Avg.Resize(0);
            base.AllocSegment(m_AmpvsTimeV_Avg, MAX_CARRIER_NUM);
            m_AmpvsTimeV_Avg.Resize(0);

            // Recreate SA List Variable Value instances since they are invalidated by GpsaEngineCleanU
            ReCreateSAListValue();
            // Rebinds trigger level step sizes to the Y scale here as well as in
            // CreateDataObjects, so the bindings hold again after resources are re-prepared.
            BindTriggerLevelsToScalePerDiv();
            // Saves the BBIQ range-auto state; ReleaseResources restores it with
            // RestoreRangeAutoFromShadow, so the two calls must stay paired.
            BBIQRangeParamFactory.SaveRangeAutoShadow(DataDictionary);
            _triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// Disables the engine, then uses reflection to null every instance field whose type
        /// derives from Array (for example the Single[] read/fetch placeholder), so their memory
        /// can be reclaimed. It then clears the header EVM result and restores the BBIQ range-auto
        /// state saved in PrepareResources.
        /// </summary>
        public override void ReleaseResources()
        {
            if (m_macMeas != null)
            {
                m_macMeas.Enabled = false;
            }
            //Free AllocSegment<T>() arrays with used capacity
            var selectedFields = this.GetType().GetFields(
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            foreach (var item in selectedFields)
            {
                // Type.IsSubclassOf(typeof(Array)) is true for array types such as Single[];
                // fields of other types are left as they are.
                if (item.FieldType.IsSubclassOf(typeof(Array)))
                {
                    item.SetValue(this, null);
                }
            }
            // ClearResults only resets the header EVM value to -999.
            ClearResults();
            BBIQRangeParamFactory.RestoreRangeAutoFromShadow(DataDictionary);
            base.ReleaseResources();
        }


        /// <summary>
        /// Gives each result vector a one-element NaN value so views and readers see a placeholder
        /// until Average publishes real vectors.
        /// </summary>
        private void ReCreateSAListValue()
        {
            //The results vector is not allocated even here. It is initialized in the DoProcessResult
            //to match the current Sweep Mode, Number of trace points etc.
            m_IqMeasDataVector.Value = new SAListValue<Single>(new float[] { Single.NaN });
            m_MERVector.Value = new SAListValue<Single>(new float[] { Single.NaN });
            m_SpectrumVector.Value = new SAListValue<Single>(new float[] { Single.NaN });
            m_ConstelRefVector.Value = new SAListValue<Single>(new float[] { Single.NaN });

            m_EVMVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_AmpvsCarVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_PhasevsCarVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_GDvsCarVector.Value = new SAListValue<float>(new float[] { Single.NaN });
            m_AmpvsTimeVector.Value = new SAListValue<float>(new float[] { Single.NaN });
        }


        protected void BindTriggerLevelsToScalePerDiv()
        {
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ Mag Trigger Level", "YScalePerDivisionMag", true);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ I Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ Q Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ I Input Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ Q Input Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ Aux Mag Trigger Level", "YScalePerDivisionMag", true);
        }

        /// <summary>
        /// base.Initialize must run first. The factories added to the manager supply the
        /// measurement's parameters, and the display title is set to "Mod Accuracy" with the
        /// application-name SCPI form.
        /// </summary>
        protected override void Initialize()
        {

            base.Initialize();

            // Assign the display title
            _viewAdapter.InitializeDisplayTitle("Mod Accuracy", MeasurementViewAdapter.DisplayTitleScpi.AppName);

            StateFactoryManager factoryMgr = new StateFactoryManager(DataDictionary, ScpiExtender);
            factoryMgr.Add(new DTMBEvmStateFactory(this.DataDictionary));
            factoryMgr.Add(new DVBCommonStateFactory(this.DataDictionary));
            factoryMgr.Add(new MeasSetupStateFactory(this.DataDictionary));
            factoryMgr.Add(new DisplayParmsStateFactory(this.DataDictionary));


            // The view type enum and number are read after the first four factories are added.
            // InitDependencyResolver keeps these two in step through ViewEnumDepInfo and
            // ViewNumDepInfo.
            m_ViewType = DataDictionary.SafeGet<IEnumParameter>("DispViewType");
            m_ViewTypeNum = DataDictionary.SafeGet<IIntParameter>("DispViewTypeNum");
            factoryMgr.Add(new ResultStateFactory());
            factoryMgr.Add(new PeakTableStateFactory(DataDictionary));
        }


        /// <summary>
        /// Caches references to result and setup parameters that other methods use without looking
        /// them up again. It also decides whether auto attenuation is possible and reads the
        /// external gain parameters.
        /// </summary>
        private void InitializeRefs()
        {
            // Get the reference for the signal paramegters
            m_UIRmsEvm = DataDictionary.SafeGet<IDoubleParameter>("UIRmsEvm");
            m_UIMagErr = DataDictionary.SafeGet<IDoubleParameter>("UIMagErr");
            m_UIPhaseErr = DataDictionary.SafeGet<IDoubleParameter>("UIPhaseErr");
            m_SIRmsEvm = DataDictionary.SafeGet<IDoubleParameter>("SIRmsEvm");
            m_SIMagErr = DataDictionary.SafeGet<IDoubleParameter>("SIMagErr");
            m_SIPhaseErr = DataDictionary.SafeGet<IDoubleParameter>("SIPhaseErr");
            m_HeaderRmsEvm = DataDictionary.SafeGet<IDoubleParameter>("HeaderRmsEvm");
            m_HeaderMagErr = DataDictionary.SafeGet<IDoubleParameter>("HeaderMagErr");
            m_HeaderPhaseErr = DataDictionary.SafeGet<IDoubleParameter>("HeaderPhaseErr");
            m_UIMER = DataDictionary.SafeGet<IDoubleParameter>("UIMER");
            m_SIMER = DataDictionary.SafeGet<IDoubleParameter>("SIMER");
            m_HeaderMER = DataDictionary.SafeGet<IDoubleParameter>("HeaderMER");
            m_PeakToMeanRatio = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
            m_OptAttenMinClip = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            m_PreAdjustAtten = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            
            // Both parameters are needed to run auto attenuation. If either lookup returned null,
            // m_IsAutoAtten turns off, and DoAutoAttenation and AutoAttenRequired then skip or
            // refuse it.
            if (m_PeakToMeanRatio == null || m_OptAttenMinClip == null)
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
        /// Wires three reactions. Diagnostic acquisition changes go to the engines and restart the
        /// measurement. Touching the optimize-atten-range setting forces auto attenuation and
        /// restarts. A data-source change restarts through the restart handler.
        /// </summary>
        private void InitializeDataObjectHandlers()
        {
            m_diagAcqParamsEvents.UpdateDiagAcqData += DiagDataAcqParamGroup_UpdateDiagAcqData;

            // The optimize-range parameter may be absent (InitializeRefs then disabled auto
            // attenuation), so the handler is only attached when it exists.
            if (m_OptAttenMinClip != null)
            {
                m_OptAttenMinClip.DataTouched += OptAttenMinClip_DataTouched;
            }

            RegisterWithRestartHandler(m_dataSource);
        }

        /// <summary>
        /// Registers every dependency rule and then calls Init once at the end. The resolver's
        /// StateLock is DataObject.SyncRoot, the same lock that DoAutoAttenation and
        /// OnProcessResults take, so rules and result processing do not change state at the same
        /// time.
        /// </summary>
        private void InitDependencyResolver()
        {
            IFrequencyParameter infoBw = DataDictionary.SafeGet<IFrequencyParameter>("SetupInfoBw");

            // The resolver must use the same lock as the code that reads and writes these
            // parameters during setup and result processing.
            base.DependencyResolver.StateLock = DataObject.SyncRoot;

            // Several dependency infos receive arrays of other dependency info types; those arrays
            // name the related rules each one is registered against.
            base.DependencyResolver.Add(new IsBandZeroDepInfo(this.DataDictionary, infoBw, new Type[] { typeof(CenterFreqIqMeasDepInfo) }));
            base.DependencyResolver.Add(new CenterFreqIqMeasDepInfo(m_CenterFreq, infoBw));
            base.DependencyResolver.Add(new InfoBwDepInfo(infoBw, m_CenterFreq));
            base.DependencyResolver.Add(new InternalPreampOnOffDepInfo(this.DataDictionary));
            base.DependencyResolver.Add(new InternalPreampBandDepInfo(this.DataDictionary));

            AttenParamFactory.AddAttenDepInfos(this.DataDictionary, this._dependencyResolver, infoBw, new Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBwDepInfo), typeof(InternalPreampOnOffDepInfo) }, new Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBwDepInfo), typeof(ElecAttenOnDepInfo) });
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(this.DataDictionary, this._dependencyResolver, infoBw);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(this.DataDictionary, this._dependencyResolver, this, true);

            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true,
                new LowBandSwitchBypassDepInfo(this.DataDictionary, new Type[] { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(CenterFreqIqMeasDepInfo) }));

            base.DependencyResolver.Add(new IfGainAutoManDepInfo(m_IfGainAutoMan));
            base.DependencyResolver.Add(new IfGainStateDepInfo(m_IfGainOnOff, m_IfGainAutoMan, DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten"), this.DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"), m_CenterFreq, infoBw));

            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);
            DTMBUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
            AmplitudeCorrectionUtilities.AddDepInfos(MeasConfig, this, DependencyResolver);

            _dependencyResolver.Add(new HeaderTypeDepInfo(DataDictionary));
            _dependencyResolver.Add(new RadioBWDepInfo(DataDictionary));
            _dependencyResolver.Add(new ModeDepInfo(DataDictionary));
            _dependencyResolver.Add(new DemodTypeDepInfo(DataDictionary));
            _dependencyResolver.Add(new PilotInsertionFlagDepInfo(DataDictionary));
            _dependencyResolver.Add(new AverageStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new AverageNumberDepInfo(DataDictionary));
            _dependencyResolver.Add(new AverageModeDepInfo(DataDictionary));
            _dependencyResolver.Add(new NumDemodSymbolsDepInfo(DataDictionary));
            _dependencyResolver.Add(new EVMRefDepInfo(DataDictionary));
            _dependencyResolver.Add(new MirrorSpecFlagDepInfo(DataDictionary));
            _dependencyResolver.Add(new EqualizationFlagDepInfo(DataDictionary));
            _dependencyResolver.Add(new PNPhaseChangeFlagDepInfo(DataDictionary));
            _dependencyResolver.Add(new SymbolRateDepInfo(DataDictionary));
            _dependencyResolver.Add(new SymbolRateStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new AccuracyDepInfo(DataDictionary));
            _dependencyResolver.Add(new OutofBandFilteringDepInfo(DataDictionary));
            _dependencyResolver.Add(new MERLimitStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new MERLimitDepInfo(DataDictionary));
            _dependencyResolver.Add(new SIRefDepInfo(DataDictionary));
            _dependencyResolver.Add(new PhNoiseOptDepInfo(DataDictionary));
            _dependencyResolver.Add(new StartNumDepInfo(DataDictionary));
            _dependencyResolver.Add(new StopNumDepInfo(DataDictionary));
            _dependencyResolver.Add(new StopMaxMinDepInfo(DataDictionary));
            _dependencyResolver.Add(new EVMRestartDepInfo(this));
            _dependencyResolver.Add(new SymRateDepInfo(DataDictionary));
            
            // View number and view enum

            this.DependencyResolver.Add(new ViewEnumDepInfo(m_ViewType, m_ViewTypeNum));
            this.DependencyResolver.Add(new ViewNumDepInfo(m_ViewTypeNum, m_ViewType));

            this.DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, new Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(TriggerRestartDepInfo), typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo) }));
            _dependencyResolver.Add(new AdcDitherStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
            _dependencyResolver.Add(new BbiqSignalInputDepInfo(DataDictionary));
            base.DependencyResolver.Add(new IfBwDepInfo(this.DataDictionary));

            BBIQRangeParamFactory.AddBbiqRangeDepInfos(DataDictionary, _dependencyResolver);
            BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(DataDictionary, _dependencyResolver, this);
            _dependencyResolver.Add(new PeakThresholdLineStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new PeakThresholdOnDepInfo(DataDictionary));
            // Init runs after every Add. Rules added after this point would not be part of the
            // initialized set.
            base.DependencyResolver.Init();
        }
        
        /// <summary>
        /// Either parameter may come back null; GetExtGainValue checks both before reading the
        /// gain.
        /// </summary>
        private void GetReferenceOfExtGains()
        {
            m_extGainPreamp = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            m_extGainValueSelection = DataDictionary.SafeGet<IEnumParameter>("ExternalGainValueSelection");
        }


        /// <summary>
        /// Resets only the header EVM value, using the -999 marker.
        /// </summary>
        public void ClearResults()
        {
            m_HeaderRmsEvm.Value = -999;
        }


        /// <summary>
        /// Requires a parent application. Without one it throws, because later setup reads
        /// frequency limits and other values from m_platformDB. The constructor calls it before
        /// CreateDataObjects for that reason.
        /// </summary>
        private void GetAppDatabase()
        {
            IDataContainer app = _parentApp;
            if (app != null)
            {
                m_data = app.DataDictionary;
                m_platformDB = m_data.SafeGet<Hashtable>("PlatformDatabase");
            }
            else
            {
                throw new Exception("Could not cast m_parentApp into IDataContainer");
            }
        }

        /// <summary>
        /// Hides the set-point parameters from save/recall and SCPI and gives them their keys. This
        /// runs after InitializeComponent, so its Hidden setting for the set point counter replaces
        /// the Result setting made there.
        /// </summary>
        private void ConnectWithScpiAndSaveRecall()
        {
            _numSetPoints.SaveRecallType = SaveRecallType.Hidden;
            ScpiExtender.SetScpiCommand(_numSetPoints, null);
            ScpiExtender.SetScpiQuery(_numSetPoints, null);
            _numSetPoints.Key = "Number of Set Points";

            _setPointCounter.SaveRecallType = SaveRecallType.Hidden;
            ScpiExtender.SetScpiCommand(_setPointCounter, null);
            ScpiExtender.SetScpiQuery(_setPointCounter, null);
            _setPointCounter.Key = "Set Point Counter";
        }

        /// <summary>
        /// Adds the parameter factories and looks up or creates the parameters this measurement
        /// drives: diagnostics, triggers, averaging, centre frequency and its step, IF gain, ADC
        /// dither, attenuators, preselector, scales, markers and result vectors. Later steps of the
        /// constructor rely on the fields set here.
        /// </summary>
        private void CreateDataObjects()
        {
            var factoryMrg = new StateFactoryManager(DataDictionary, ScpiExtender);
            factoryMrg.Add(new DiagAcqParamFactory(base.DataDictionary, this.ScpiName, null));
            m_diagAcqParamsEvents = new DiagAcqParamEventHandlers(DataDictionary, this.ScpiName);
            m_diagAcqParamsEvents.PhysicsSourceLocationType = LocationType.RFIqHardware;
            m_diagAcqParamsEvents.SignalInput = SignalInput.RfPort;

            factoryMrg.Add(new TriggerParamFactory(base.DataDictionary, this.ScpiName, MeasConfig.SupportBBIQ));
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);

            // Aux, IF and IQ-magnitude triggers are marked unsupported for this measurement.
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.Aux, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.IF, false);
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary, TriggerSource.IQMag, false);

            // The trigger dependency rules are added here, ahead of InitDependencyResolver, whose
            // final Init covers them as well.
            TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, false, true, true);
            BindTriggerLevelsToScalePerDiv();

            // Average
            _averageMode = DataDictionary.SafeGet<IExpRepeatParameter>("Average Mode");
            _averageState = DataDictionary.SafeGet<IBooleanParameter>("Average State");
            _averageNumber = DataDictionary.SafeGet<IIntParameter>("Average Number");
            _averageCounter = DataDictionary.SafeGet<IIntParameter>("Average Counter");
            // Only the display label changes; the key stays "Average Number", so lookups by key
            // still work.
            _averageNumber.DisplayName = "Avg/Hold Number";

            // IQ Pat
            factoryMrg.Add(new IQCommonParamFactory(this.DataDictionary));

            // -------------------------------------
            // Center frequency
            if (DataDictionary.Contains("Center Frequency"))
            {
                // An existing centre-frequency parameter is reused. Otherwise a new one is created
                // from the platform database entry for this measurement and bound to the
                // [:SENSe]:FREQuency:CENTer command.
                m_CenterFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            }
            else
            {
                m_CenterFreq = InputFreqSetParameter.CreateInputFreqSetParameter(
                    "[:SENSe]:FREQuency", ":CENTer",
                    m_platformDB, "DTMB-EVM:CF");
            }
            m_CenterFreq.Accuracy = AccuracyFactory.Complex(ComplexAllocation.Modulation);
            m_CenterFreq.FormatString = "{0:A11}Hz";
            m_CenterFreq.Key = "Center Frequency";
            DataDictionary.Add("Center Frequency", m_CenterFreq);
            m_CenterFreq.DisplayName = Application.ResourceCatalog.SoftpanelResources.CenterFreq;
            // If the parameter is a per-input frequency set, the RF and BBIQ sub-parameters get
            // separate defaults and limits. Otherwise the fallback branch configures a single
            // parameter from the platform CFDefault, FreqMin and FreqMax.
            InputFreqSetParameter inputFreqSetParameter = m_CenterFreq as InputFreqSetParameter;
            if (inputFreqSetParameter != null)
            {
                IFrequencyParameter standCenterFreq = inputFreqSetParameter.GetFreqParm(SignalInput.RfPort);
                // The RF default is 666000000 Hz (666 MHz). The limits come from the platform
                // FreqMin and FreqMax entries, and the BBIQ entries come from their own platform
                // keys.
                standCenterFreq.DefaultValue = 666000000;
                standCenterFreq.Value = standCenterFreq.DefaultValue;
                standCenterFreq.MaxValue = (double)m_platformDB["FreqMax"];
                standCenterFreq.MinValue = (double)m_platformDB["FreqMin"];

                IFrequencyParameter bbiqCenterFreq = inputFreqSetParameter.GetFreqParm(SignalInput.BBIQ);
                bbiqCenterFreq.DefaultValue = (double)m_platformDB["BbiqCFDefault"];
                bbiqCenterFreq.Value = bbiqCenterFreq.DefaultValue;
                bbiqCenterFreq.MinValue = (double)m_platformDB["BbiqFreqMin"];
                bbiqCenterFreq.MaxValue = (double)m_platformDB["BbiqFreqMax"];
            }
            else
            {
                // keep old code way if we are not using platform
                m_CenterFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
                m_CenterFreq.Accuracy = AccuracyFactory.Complex(ComplexAllocation.Modulation);
                m_CenterFreq.Key = "Center Frequency";
                m_CenterFreq.FormatString = "{0:A11}Hz";
                m_CenterFreq.FormattedValue = "10.000000000 GHz";
                m_CenterFreq.MaxValue = (double)m_platformDB["FreqMax"];
                m_CenterFreq.MinValue = (double)m_platformDB["FreqMin"];
                m_CenterFreq.DefaultValue = (double)m_platformDB["CFDefault"];
                m_CenterFreq.Value = m_CenterFreq.DefaultValue;
                m_CenterFreq.SaveRecallType = SaveRecallType.NonSavRcl;
                m_CenterFreq.DisplayName = Application.ResourceCatalog.SoftpanelResources.CenterFreq;
            }

            // A per-input parameter creates SCPI on its own sub-parameters; a plain parameter gets
            // the centre-frequency command directly.
            if (inputFreqSetParameter != null)
            {   // create scpi in the underlying freq parameter object instead.
                inputFreqSetParameter.CreateScpi(ScpiExtender);
            }
            else
            {   // keep old code
                ScpiExtender.SetScpiCommand(m_CenterFreq, "[:SENSe]:FREQuency:CENTer");
            }

            // --------------------------------------------
            // create a new center freq step entry
            // natural key (unique key - also used for storing/recalling from file)
            if (DataDictionary.Contains("Center Frequency Step"))
            {
                m_centerFreqStep = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
            }
            else
            {
                m_centerFreqStep = new FrequencyParameter();
                m_centerFreqStep.Key = "Center Frequency Step";
                DataDictionary.Add("Center Frequency Step", m_centerFreqStep);
            }
            m_centerFreqStep.Accuracy = AccuracyFactory.Complex(ComplexAllocation.Modulation);
            m_centerFreqStep.FormatString = "{0:A11}Hz";
            m_centerFreqStep.DisplayName = Application.ResourceCatalog.SoftpanelResources.CFStep;
            m_centerFreqStep.DefaultValue = 8e6;
            m_centerFreqStep.MaxValue = 50e9;
            m_centerFreqStep.MinValue = 100;
            m_centerFreqStep.Value = m_centerFreqStep.DefaultValue;
            m_centerFreqStep.SaveRecallType = SaveRecallType.NonSavRcl;

            // The step-state flag defaults to true and is hidden. DoAutoCouple later sets it
            // together with the other automatic settings.
            if (DataDictionary.Contains("Center Frequency Step State"))
            {
                m_centerFreqStepState = DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");
            }
            else
            {
                m_centerFreqStepState = new BooleanParameter();
                m_centerFreqStepState.Key = "Center Frequency Step State";
                DataDictionary.Add("Center Frequency Step State", m_centerFreqStepState);
            }
            m_centerFreqStepState.DisplayName = "";
            m_centerFreqStepState.DefaultValue = true;
            m_centerFreqStepState.Value = m_centerFreqStepState.DefaultValue;
            m_centerFreqStepState.SaveRecallType = SaveRecallType.Hidden;

            // --------------------------------------------
            // keep the if gain scpi's
            m_IfGainAutoMan = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            // IF gain on/off restarts the measurement when it changes. SetupParametersToMac turns
            // it into either the platform maximum IF gain or 0.
            m_IfGainOnOff = DataDictionary.SafeGet<IBooleanParameter>("IFGain");
            this.RegisterWithRestartHandler(m_IfGainOnOff);

            // adc dither state
            m_adcDitherState = new BooleanParameter();
            // A new dither flag, on by default. SetupParametersToMac maps it to AdcDither.on or
            // AdcDither.off.
            m_adcDitherState.Key = "AdcDitherState";
            DataDictionary.Add("AdcDitherState", m_adcDitherState);
            m_adcDitherState.DefaultValue = true;
            m_adcDitherState.Value = m_adcDitherState.DefaultValue;

            // Attenuations
            factoryMrg.Add(new AttenParamFactory(DataDictionary));
            // Automatic mechanical attenuation is forced off, both as default and as current
            // value, after the attenuator factory creates it.
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;
            m_MechAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_AutoCalcMechAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
            m_ElecAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            m_AutoCalcElecAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            m_ElecAttenOnOff = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            m_ElecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
            m_ElecAttenAvailable = DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            m_TotalAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            // This flag makes auto attenuation run at the next setup. OptAttenMinClip_DataTouched
            // sets it, and OnSetup clears it after the run.
            m_EnforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");

            factoryMrg.Add(new PreselectorParamStateFactory(DataDictionary));
            m_PreselAdjust = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

            // Scales
            factoryMrg.Add(new XScaleParamsStateFactory(DataDictionary));
            factoryMrg.Add(new YScaleParamsStateFactory(DataDictionary));

            // The marker handler is passed to the marker factory and must be initialized after
            // that factory has been added.
            m_markerDataHandler = new MarkerDataHandler(MarkerDataHandler.MARKER_NUM, DataDictionary);
            factoryMrg.Add(new MarkerParamsStateFactory(this, MarkerDataHandler.MARKER_NUM, m_markerDataHandler, DataDictionary));
            m_markerDataHandler.Initialize();

            // MEAS/READ/FETCh result array and its invalid-result substitutes;
            // UpdateMeasReadFetchData chooses between them.
            m_ResultsVectors = DataDictionary.SafeGet<SAListParameterArray<Single>>("MeasReadFetch");
            m_InvalidResults = DataDictionary.SafeGet<SAListParameterArray<Single>>("MEAS/READ/FETC Invalid Results");

            // Result vector parameters, looked up by key. ReCreateSAListValue seeds them with NaN
            // and CalcResultsIQErr, Calc_Impairment and Average overwrite them.
            m_IqRawDataVector = DataDictionary.SafeGet<SAListParameter<float>>("ResIqRawData");
            m_IqMeasDataVector = DataDictionary.SafeGet<SAListParameter<Single>>("ResIqMeas");
            m_MERVector = DataDictionary.SafeGet<SAListParameter<Single>>("MERvsCarrier");
            m_SpectrumVector = DataDictionary.SafeGet<SAListParameter<Single>>("Spectrum");
            m_AmpvsCarVector = DataDictionary.SafeGet<SAListParameter<Single>>("AmpvsCarrier");
            m_PhasevsCarVector = DataDictionary.SafeGet<SAListParameter<Single>>("PhasevsCarrier");
            m_GDvsCarVector = DataDictionary.SafeGet<SAListParameter<Single>>("GDvsCarrier");
            m_AmpvsTimeVector = DataDictionary.SafeGet<SAListParameter<Single>>("AmpvsTime");
            m_ConstelRefVector = DataDictionary.SafeGet<SAListParameter<Single>>("ConstelRef");

            m_EVMVector = DataDictionary.SafeGet<SAListParameter<Single>>("EVMvsCarrier");

            factoryMrg.Add(new BBIQRangeParamFactory(DataDictionary, false, "EVM"));
            factoryMrg.Add(new MicrowavePathStateFactory(DataDictionary));
        }

        private void CreateMeasReadFetch()
        {
            // The count passed is one less than the result array size. Each requested index is
            // produced on demand by UpdateMeasReadFetchData.
            _measReadFetch = new MeasReadFetch(this.ScpiName, m_ResultsVectors.Size - 1, true, this.UpdateMeasReadFetchData);
        }

        /// <summary>
        /// Builds one read/fetch result per index. Index 0 returns the raw IQ vector, 1 the
        /// 33-value scalar list, and higher indices the stored vector or its invalid substitute.
        /// Any index at or beyond the array size returns a single NaN.
        /// </summary>
        private ListValue UpdateMeasReadFetchData(int index)
        {
            if (index < m_ResultsVectors.Size)
            {
                if (index == 1) 
                {
                    return UpdateScalarResults();
                }
                else if (index == 0)
                {
                    return DataDictionary.SafeGet<SAListParameter<Single>>("ResIqRawData").Value;
                }
                else
                {
                    SAListValue<Single> tempValue = m_ResultsVectors[index].Value;
                    // A vector counts as invalid when it is empty or its first element is negative
                    // infinity, for example {-inf, 3.2}. The matching entry from m_InvalidResults
                    // is returned instead.
                    if (tempValue.Length == 0 || tempValue[0] == float.NegativeInfinity)
                    {   // return INV vector
                        return m_InvalidResults[index].Value;
                    }
                    else
                    {   // return valid vector
                        return tempValue;
                    }
                }
            }
            else
            {
                readFetchScalarArray = new Single[1] { Single.NaN };
                return new SAListValue<Single>(readFetchScalarArray);
            }
        }

        #region Calc results scalars
        /// <summary>
        /// Returns the scalars in a fixed order of 33 values: EVM and MER with their peaks and
        /// positions, magnitude and phase errors, frequency and clock error, QE, AI, UI/SI/header
        /// EVM, magnitude and phase errors, flatness extremes with positions, channel power, then
        /// UI/SI/header MER. Integer positions are returned as doubles. Reordering changes what
        /// every index means to a reader.
        /// </summary>
        public SAListValue<double> UpdateScalarResults()
        {
            IDoubleParameter dtmbEVM = DataDictionary.SafeGet<IDoubleParameter>("dtmbEVM");
            IDoubleParameter dtmbEVMpk = DataDictionary.SafeGet<IDoubleParameter>("dtmbEVMpk");
            IIntParameter dtmbEVMpkPos = DataDictionary.SafeGet<IIntParameter>("dtmbEVMpkPos");
            IDoubleParameter dtmbMER = DataDictionary.SafeGet<IDoubleParameter>("dtmbMER");
            IDoubleParameter dtmbMERpk = DataDictionary.SafeGet<IDoubleParameter>("dtmbMERpk");
            IIntParameter dtmbMERpkPos = DataDictionary.SafeGet<IIntParameter>("dtmbMERpkPos");
            IDoubleParameter dtmbMagErms = DataDictionary.SafeGet<IDoubleParameter>("dtmbMagErms");
            IDoubleParameter dtmbMagEpk = DataDictionary.SafeGet<IDoubleParameter>("dtmbMagEpk");
            IIntParameter dtmbMagEpkPos = DataDictionary.SafeGet<IIntParameter>("dtmbMagEpkPos");
            IDoubleParameter dtmbPErms = DataDictionary.SafeGet<IDoubleParameter>("dtmbPErms");
            IDoubleParameter dtmbPEpk = DataDictionary.SafeGet<IDoubleParameter>("dtmbPEpk");
            IIntParameter dtmbPEpkPos = DataDictionary.SafeGet<IIntParameter>("dtmbPEpkPos");
            IDoubleParameter RmsFreqErr = DataDictionary.SafeGet<IDoubleParameter>("RmsFreqErr");
            IDoubleParameter clkError = DataDictionary.SafeGet<IDoubleParameter>("clkError");
            IDoubleParameter QE = DataDictionary.SafeGet<IDoubleParameter>("QE");
            IDoubleParameter AI = DataDictionary.SafeGet<IDoubleParameter>("AI");
            IDoubleParameter resAmpvsFreqMaxSubCF = DataDictionary.SafeGet<IDoubleParameter>("ResAmpvsFreqMaxSubCF");
            IIntParameter resAmpvsFreqMaxPos = DataDictionary.SafeGet<IIntParameter>("ResAmpvsFreqMaxPos");
            IDoubleParameter resAmpvsFreqMinSubCF = DataDictionary.SafeGet<IDoubleParameter>("ResAmpvsFreqMinSubCF");
            IIntParameter resAmpvsFreqMinPos = DataDictionary.SafeGet<IIntParameter>("ResAmpvsFreqMinPos");
            IDoubleParameter channelPower = DataDictionary.SafeGet<IDoubleParameter>("ChannelPower");
            Double[] value = new Double[]{dtmbEVM.Value, dtmbEVMpk.Value, dtmbEVMpkPos.Value, dtmbMER.Value, dtmbMERpk.Value, dtmbMERpkPos.Value,
                dtmbMagErms.Value, dtmbMagEpk.Value, dtmbMagEpkPos.Value, dtmbPErms.Value, dtmbPEpk.Value, dtmbPEpkPos.Value,
                RmsFreqErr.Value, clkError.Value, QE.Value, AI.Value,
                m_UIRmsEvm.Value, m_SIRmsEvm.Value,m_HeaderRmsEvm.Value,m_UIMagErr.Value,m_SIMagErr.Value, m_HeaderMagErr.Value, m_UIPhaseErr.Value, m_SIPhaseErr.Value, m_HeaderPhaseErr.Value,
                resAmpvsFreqMaxSubCF.Value, resAmpvsFreqMaxPos.Value, resAmpvsFreqMinSubCF.Value, resAmpvsFreqMinPos.Value, channelPower.Value,
                m_UIMER.Value,m_SIMER.Value,m_HeaderMER.Value};
            return new SAListValue<Double>(value);
        }



        #endregion

        /// <summary>
        /// Sets up the averaging controls under [:SENSe]:EVM:AVERage. The mode defaults to
        /// exponential and averaging to off, and these settings are hidden from save/recall. The
        /// average and set-point counters are result-type parameters with no SCPI.
        /// </summary>
        private void InitializeComponent()
        {
            _averageMode.SaveRecallType = SaveRecallType.Hidden;
            _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Exp;
            _averageMode.Value = ExpRepeatParameter.ExpRepeat.Exp;
            ScpiExtender.SetScpiCommand(_averageMode, "[:SENSe]:EVM:AVERage:TCONtrol");
            ScpiExtender.SetScpiQuery(_averageMode, "[:SENSe]:EVM:AVERage:TCONtrol");

            _averageState.SaveRecallType = SaveRecallType.Hidden;
            _averageState.DefaultValue = false;
            _averageState.Value = false;
            ScpiExtender.SetScpiCommand(_averageState, "[:SENSe]:EVM:AVERage[:STATe]");
            ScpiExtender.SetScpiQuery(_averageState, "[:SENSe]:EVM:AVERage[:STATe]");

            _averageNumber.SaveRecallType = SaveRecallType.Hidden;
            ScpiExtender.SetScpiCommand(_averageNumber, "[:SENSe]:EVM:AVERage:COUNt");
            ScpiExtender.SetScpiQuery(_averageNumber, "[:SENSe]:EVM:AVERage:COUNt");

            _averageCounter.SaveRecallType = SaveRecallType.Result;
            ScpiExtender.SetScpiCommand(_averageCounter, null);
            ScpiExtender.SetScpiQuery(_averageCounter, null);

            _numSetPoints.SaveRecallType = SaveRecallType.Hidden;
            ScpiExtender.SetScpiCommand(_numSetPoints, null);
            ScpiExtender.SetScpiQuery(_numSetPoints, null);

            _setPointCounter.SaveRecallType = SaveRecallType.Result;
            ScpiExtender.SetScpiCommand(_setPointCounter, null);
            ScpiExtender.SetScpiQuery(_setPointCounter, null);
        }

        /// <summary>
        /// Creates the analysis engine and the optional IQ acquisition engine, builds the auto
        /// attenuator, initializes the engine and prepares the setup assistant. m_macMeas is null
        /// until this runs, and OnSetup, Abort and result processing all dereference it, so this
        /// must run before the first setup.
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            MacFactory macfactory = MacMetaFactory.Create();
            var serviceProvider = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            m_macMeas = (BriroDor.MAC.DTMBEvmMac)macfactory.CreateMeasurement("BriroDor.MAC.DTMBEvmMac", appName, "MeasScience");
            m_macMeas.AddParentArrayManagerObserver(base.ArrayManagerObserver);
            // This handler is the only place m_AcqCompleted becomes true, which is what allows
            // OnProcessResults to do any work.
            m_macMeas.Completed += OnMacCompleted;


            // The acquisition engine is created with the host name of the physics request factory
            // service and may be null. CreateAutoAtten checks that just after.
            m_CommonIqAcq = (IMacSyncEngine)macfactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", new object[] { serviceProvider.HostName });
            if (m_CommonIqAcq != null)
            {
                m_CommonIqAcq.AddParentArrayManagerObserver(base.ArrayManagerObserver);
            }

            // Must follow the acquisition engine's creation, because the auto attenuator is built
            // on top of it.
            this.m_AutoAtten = CreateAutoAtten();

            m_macMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            // The server service is assigned before Initialize, so the engine has it during
            // initialization.
            m_macMeas.Initialize(null);
            
            // The setup assistant wraps this measurement and the engine. OnSetup runs it after the
            // parameters are pushed and before m_macMeas.Setup.
            this.m_setupAssistant = new SetupAssistant(this, m_macMeas);

            m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());

            AmplitudeCorrectionUtilities.InitSetupAssistant(this.m_setupAssistant, this.m_macMeas.AmpcorHandler, this.MeasConfig);
            AmplitudeCorrectionUtilities.SetApplyCorrectionState(m_macMeas.AmpcorHandler, MeasConfig);
        }

        // auto atten mop constructor
        private AutoAttenuator CreateAutoAtten()
        {
            // Returns null and turns off m_IsAutoAtten when no acquisition engine exists, so
            // DoAutoAttenation never touches a null attenuator.
            AutoAttenuator aAtten = null;
            if (m_CommonIqAcq != null)
            {
                aAtten = new AutoAttenuator(m_CommonIqAcq, DataDictionary);
            }
            else
            {
                m_IsAutoAtten = false;
            }

            return aAtten;
        }
        private void ConstructMeasResult()
        {

            // Keys of the settings the measurement-setup serializer saves and restores: frequency,
            // attenuation, IF gain, preamp, all trigger settings, averaging and the demodulation
            // settings.
            string[] range = {"Center Frequency", "TotalAtten", "Electrical Atten Bypass", "Electrical Atten",
                          "Electrical Atten Auto", "Electrical Atten State", "Mechanical Atten", 
                          "Mechanical Atten Auto", "IFGain", "IFGainAuto",
                          "Internal Preamp", "Internal Preamp Band", "Internal Preamp Mode", "PreampHighBandGainDb", "PreampLowBandGainDb",
                          "TriggerSource", "Video Trigger Delay", "Video Trigger Delay State", "Video Trigger Level", "Video Trigger Slope",
                          "Line Trigger Delay", "Line Trigger Delay State", "Line Trigger Level", "Line Trigger Slope", 
                          "External1 Trigger Delay", "External1 Trigger Delay State", "External1 Trigger Level", "External1 Trigger Slope",
                          "External2 Trigger Delay", "External2 Trigger Delay State", "External2 Trigger Level", "External2 Trigger Slope",
                          "RFBurst Trigger Delay", "RFBurst Trigger Delay State",
                          "RFBurst Trigger Level Abs", "RFBurst Trigger Level Rel", "RFBurst Trigger Level Type", "RFBurst Trigger Slope", 
                          "Periodic Timer Offset", "Periodic Timer Period", "Periodic Timer Sync Source", "Periodic Timer Trigger Delay", "Periodic Timer Trigger Delay State",
                          "Automatic Trigger Time", "Automatic Trigger Time State", "Trigger Holdoff", "Trigger Holdoff State",
                          "Average Number", "Average State", "Average Mode",
                          "Radio BW", "Device Type", "Header Type", "Mode", "ModType", 
                          "PilotInsertionFlag",  
                          "NumDemodSymbols", "EqualizationFlag", "PNPhaseChangeFlag",
                          "SymbolRate", "SymbolRateState", "Accuracy",
                          "OutofBandFilteringFlag"};

            m_xsb = new DTMBEvmMeasResultSerializer(SyncRoot, range, (DataDictionary)DataDictionary, this, this.ParentApplication.ApplicationInfo.ScpiName, "EVM");
            this.DataSerializers.Add(DataContainerType.MeasSetup, m_xsb);


        }


        //constructor for chan table draw
        private void CreateChanTableSerializer()
        {
            // Registers the channel table serializer under DataContainerType.ChanTable.
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer((DataDictionary)DataDictionary, this.ParentApplication.ApplicationInfo.ScpiName);
            this.DataSerializers.Add(DataContainerType.ChanTable, m_ChanPlanSerializer);
        }

        /// <summary> Create serializers for capture buffer. </summary>
        private void CreateSerializerForCaptureBuffer()
        {
            // A capture-buffer serializer is only added when the parent application supports IQ
            // capture. It serializes the "DataFloat" entry.
            IIQCaptureApplication parentApplication = this.ParentApplication as IIQCaptureApplication;

            if (parentApplication != null)
            {
                CaptureBufferSerializerBase captureBufferSerializer = new CaptureBufferSerializerBase(base.ParentApplication.ApplicationInfo.ScpiName, parentApplication, "DataFloat");
                this.DataSerializers.Add(DataContainerType.IQcapturebuffer, captureBufferSerializer);
            }
        }
        /// <summary>
        /// Prepares one run. It clears the completion flag and invalid results, updates the
        /// equalization advisory, forces each trace to auto-scale once, sets the constellation
        /// size, optionally runs auto attenuation, pushes trigger and demodulation settings to the
        /// engine, runs the setup assistant and finally calls the engine's Setup.
        /// </summary>
        protected override void OnSetup()
        {
            // Clearing the flag makes OnProcessResults ignore everything until OnMacCompleted
            // reports this run finished.
            m_AcqCompleted = false;
            SAListValue<Single> empty = new SAListValue<Single>(new Single[] { Single.NaN });
            for (int i = 0; i < m_InvalidResults.Value.Count; i++)
            {
                m_InvalidResults[i].Value = empty;
            }

            // The advisory is posted only when the impulse response view is shown with
            // equalization off; every other combination clears it. DoProcessResults repeats the
            // same check after each result.
            if (m_messageService != null)
            {
                if (DataDictionary.SafeGet<IEnumParameter>("DispViewType").Value.Equals(ViewType.ImpulseResp))
                {
                    if (DataDictionary.SafeGet<IBooleanParameter>("EqualizationFlag").Value)
                    {
                        m_messageService.ClearAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
                    }
                    else
                    {
                        m_messageService.PostAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
                    }
                }
                else
                {
                    m_messageService.ClearAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
                }
            }

            // The parameter named autoAttRequired holds the "Internal Preamp" state and is passed
            // to AutoAttenRequired with the attenuator settings and m_IsAutoAtten.
            IBooleanParameter autoAttRequired = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            bool AutoAttenRequired = AttenParamFactory.AutoAttenRequired(m_platformDB,
                m_ElecAttenAvailable.Value, m_ElecAttenOnOff.Value, m_EnforceAutoAtten.Value,
                (PreAdjustAttenMethod)m_PreAdjustAtten.Value, autoAttRequired.Value, this.m_IsAutoAtten);

            IBooleanParameter electMERScaleOnce = (IBooleanParameter)DataDictionary.SafeGet("MERAutoScaleOnceFlag");
            IBooleanParameter electSpectrumScaleOnce = (IBooleanParameter)DataDictionary.SafeGet("SpectrumAutoScaleOnceFlag");
            IBooleanParameter electAmpCarrScaleOnce = (IBooleanParameter)DataDictionary.SafeGet("AmpCarrAutoScaleOnceFlag");
            IBooleanParameter electPhaseCarrScaleOnce = (IBooleanParameter)DataDictionary.SafeGet("PhaseCarrAutoScaleOnceFlag");
            IBooleanParameter electGDCarrScaleOnce = (IBooleanParameter)DataDictionary.SafeGet("GDCarrAutoScaleOnceFlag");
            IBooleanParameter electAmpTimeScaleOnce = (IBooleanParameter)DataDictionary.SafeGet("AmpTimeAutoScaleOnceFlag");

            // Each of the six trace flags is set before every run, so each trace auto-scales once
            // on the next result.
            electMERScaleOnce.Value = true;
            electSpectrumScaleOnce.Value = true;
            electAmpCarrScaleOnce.Value = true;
            electPhaseCarrScaleOnce.Value = true;
            electGDCarrScaleOnce.Value = true;
            electAmpTimeScaleOnce.Value = true;

            // Sets the expected number of distinct constellation points. Without pilot insertion,
            // QPSK and 4QAM-NR give 6, 16QAM 18, 32QAM 34 and 64QAM 66. With pilots they give 12,
            // 36, 68 and 132. Any other modulation leaves the previous value.
            if (DataDictionary.SafeGet<IBooleanParameter>("PilotInsertionFlag").Value == false)
            {
                switch ((int)DataDictionary.SafeGet<IEnumParameter>("ModType").Value)
                {
                    case (int)DTMBEvmMac.eModMode.QPSK:
                    case (int)DTMBEvmMac.eModMode.QAM4NR:
                        m_constlnLen.Value = 6;
                        break;
                    case (int)DTMBEvmMac.eModMode.QAM16:
                        m_constlnLen.Value = 18;
                        break;
                    case (int)DTMBEvmMac.eModMode.QAM32:
                        m_constlnLen.Value = 34;
                        break;
                    case (int)DTMBEvmMac.eModMode.QAM64:
                        m_constlnLen.Value = 66;
                        break;
                }
            }
            else
            {
                switch ((int)DataDictionary.SafeGet<IEnumParameter>("ModType").Value)
                {
                    case (int)DTMBEvmMac.eModMode.QPSK:
                    case (int)DTMBEvmMac.eModMode.QAM4NR:
                        m_constlnLen.Value = 12;
                        break;
                    case (int)DTMBEvmMac.eModMode.QAM16:
                        m_constlnLen.Value = 36;
                        break;
                    case (int)DTMBEvmMac.eModMode.QAM32:
                        m_constlnLen.Value = 68;
                        break;
                    case (int)DTMBEvmMac.eModMode.QAM64:
                        m_constlnLen.Value = 132;
                        break;
                }
            }

            InputOutputUtility.SetOutputValues(this.m_data, this.m_macMeas);

            // With auto attenuation, the combination type comes from the attenuator settings. The
            // measured attenuation is applied, the enforce flag is cleared so later setups do not
            // force it again, and the measured peak power goes to the trigger setup. Without it
            // the triggers are set from the dictionary alone.
            if (AutoAttenRequired)
            {
                AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(this.m_ElecAttenAvailable.Value,
                    m_ElecAttenOnOff.Value, this.m_EnforceAutoAtten.Value, ((PreAdjustAttenMethod)m_PreAdjustAtten.Value));

                DoAutoAttenation(attCombType);
                this.m_EnforceAutoAtten.Value = false;
                TriggerUtils.SetMacParameters(m_macMeas, DataDictionary, m_AttenAndMaxPower.PeakPower);
            }
            else
            {
                TriggerUtils.SetMacParameters(m_macMeas, DataDictionary);
            }

            // Set the other properties for the MAC
            SetupParametersToMac();

            // The setup assistant runs after SetupParametersToMac and before m_macMeas.Setup, so
            // the operations it holds see the final engine settings.
            m_setupAssistant.Run();

            // Set the parameters to MAC
             m_macMeas.Setup();
        }

        /// <summary>
        /// Runs only when auto attenuation is available. User settings are copied into the
        /// attenuator under the state lock, and fixed acquisition settings are applied: IQ pairs,
        /// peak search, 8 MHz IF bandwidth, 10 ms acquisition, decimation 4, dither off. Operate
        /// then acquires and returns the attenuation and peak power.
        /// </summary>
        private void DoAutoAttenation(AttenCombinationType attCombType)
        {
            if (m_IsAutoAtten)
            {
                lock (DataObject.SyncRoot)
                {
                    m_AutoAtten.CentFreq = m_CenterFreq.Value;
                    m_AutoAtten.MAttenInitValue = m_MechAtten.Value;
                    m_AutoAtten.PeakToMeanRatio = m_PeakToMeanRatio.Value;
                    m_AutoAtten.AmplitudeAdjustment = GetExtGainValue();
                    m_AutoAtten.IfGainHigh = m_IfGainOnOff.Value;
                }

                m_AutoAtten.AcqDataType = AcquisitionDataType.IQPairs;
                m_AutoAtten.PowerSearchMode = PowerSearchModeType.modePEAK;
                m_AutoAtten.IfBw = 8e6;
                m_AutoAtten.IqAcqTime = 0.010;
                m_AutoAtten.AttenCombination = attCombType;
                m_AutoAtten.IsDitherOn = false;
                m_AutoAtten.ExtAttenValue = 0;
                m_AutoAtten.IsPartialCalc = false; // test worst scenario
                m_AutoAtten.VideoDecimation = 4;

                // Operate is called outside the lock, so the acquisition does not hold
                // DataObject.SyncRoot; only reading settings and writing results are locked.
                m_AttenAndMaxPower = m_AutoAtten.Operate();

                lock (DataObject.SyncRoot)
                {
                    // The calculated attenuations are written back unless pre-adjust is RangeAuto.
                    // When RangeAuto is set, they are written only if the enforce flag is on.
                    if (!m_PreAdjustAtten.Value.Equals(PreAdjustAttenMethod.RangeAuto) || m_EnforceAutoAtten.Value)
                    {
                        this.m_AutoCalcElecAtten.Value = m_AttenAndMaxPower.EAttenValue;
                        this.m_AutoCalcMechAtten.Value = m_AttenAndMaxPower.MAttenValue;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the external preamp gain in dB when both the selection and the preamp parameters
        /// exist, otherwise 0. The selection's value itself is not checked here.
        /// </summary>
        private double GetExtGainValue()
        {
            if (this.m_extGainValueSelection != null)
            {
                if (this.m_extGainPreamp == null)
                {
                    return 0;
                }
                return this.m_extGainPreamp.Value;

            }
            return 0;
        }

        /// <summary>
        /// Moves the demodulation, acquisition path, trigger and LO settings from the dictionaries
        /// into the engine. Fixed waveform constants are set next to user-driven values.
        /// </summary>
        private void SetupParametersToMac()
        {
            String modeStr = "";
            int codelength = 0, headerLength = 0;
            // Header Type 595 or 945 is passed through; 420 and any other value give 420.
            switch ((int)DataDictionary.SafeGet<IEnumParameter>("Header Type").Value)
            {
                case 595:
                    headerLength = 595;
                    break;
                case 945:
                    headerLength = 945;
                    break;
                case 420:
                default:
                    headerLength = 420;
                    break;
            }

            // ModType 2 selects SIXTEEN_QAM with 4 bits per symbol, 3 selects NQAM with 5, 4
            // selects NQAM with 6, and anything else selects QPSK with 2.
            switch ((int)DataDictionary.SafeGet<IEnumParameter>("ModType").Value)
            {
                case 2:
                    modeStr = "SIXTEEN_QAM";
                    codelength = 4;	//'16QAM
                    break;
                case 3:
                    modeStr = "NQAM";
                    codelength = 5;	//'32QAM
                    break;
                case 4:
                    modeStr = "NQAM";
                    codelength = 6;	//'64QAM
                    break;
                case 0:
                default:
                    modeStr = "QPSK";
                    codelength = 2;	//'4QAM
                    break;
            }

            //SC or MC
            string mode;

            // Mode 1 is single carrier, where the equalizer simply follows EqualizationFlag. Any
            // other mode is multicarrier: both equalizers are forced on, and the flag only
            // controls whether the equalizer updates.
            switch ((int)DataDictionary.SafeGet<IEnumParameter>("Mode").Value)
            {
                case 1: // single carrier
                    mode = "SINGLECARRIER";
                    m_macMeas.EqualizerOn = DataDictionary.SafeGet<IBooleanParameter>("EqualizationFlag").Value;
                    break;
                default: // 3780
                    mode = "MULTICARRIER";
                    m_macMeas.EqualizerSingleOn = true;
                    m_macMeas.EqualizerOn = true;
                    m_macMeas.EqualizerUpdate = DataDictionary.SafeGet<IBooleanParameter>("EqualizationFlag").Value;
                    break;
            }

            // SC pilot insertion
            m_macMeas.SCPilotInsertion = DataDictionary.SafeGet<IBooleanParameter>("PilotInsertionFlag").Value;


            // dc waveform property
            m_macMeas.Alpha = 0.05f;	    //RRC roll-off factor
            // The remaining waveform settings are fixed: root-raised-cosine measure filter,
            // raised-cosine reference filter, BPSK header, 35-chip segments, one sample per
            // symbol, header offset 30.
            m_macMeas.CodeWordLength = codelength;  //bits per symbol
            m_macMeas.MeasFilterType = "ROOT_RAISED_COSINE";
            m_macMeas.RefFilterType = "RAISED_COSINE";
            m_macMeas.DataModulationFormat = modeStr;
            m_macMeas.HeaderModulationFormat = "BPSK";
            m_macMeas.SegmentSizeInChips = 35;
            m_macMeas.EqualizerUpdateType = 2;  //equalizer type
            m_macMeas.SamplesPerSymbol = 1;
            m_macMeas.PreFrequencyEstimationFlag = false;
            m_macMeas.IQRemovingFlag = true;    //filter IQ Imbalance - only valid at MC
            m_macMeas.Headeroffset = 30;
            // The frame count drives buffer sizes in CalcResultsIQErr. For example, 2 frames give
            // fftlen = 2 * 3780 = 7560 and a spectrum length of 2 * 16384 = 32768.
            m_macMeas.RequiredNumbOfFrame = DataDictionary.SafeGet<IIntParameter>("NumDemodSymbols").Value;

            // special defined properties for DTMB
            // because the waveform is dynamic set watth we measured, and these properties are cared by the waveform directly, so they are special for DTMB
            m_macMeas.HeaderLength = headerLength;	//420;'945;'595;
            m_macMeas.ClientOffset = 0;		//'0 means DataOffset is diffined by WLan-softPanel
            m_macMeas.CarrierMode = mode;	//'MULTICARRIER;'SINGLECARRIER
            m_macMeas.SCEqLenInSymb = 41;
            m_macMeas.SCEqAdaptConst = 15.0f;
            m_macMeas.SCEqReset = true;
            m_macMeas.SCEqHold = false;
            m_macMeas.clkEstimation = true;
            m_macMeas.MirrorSpectrumFlag = DataDictionary.SafeGet<IBooleanParameter>("MirrorSpecFlag").Value;
            m_macMeas.PNPhaseChange = DataDictionary.SafeGet<IBooleanParameter>("PNPhaseChangeFlag").Value;
            m_macMeas.SymbolRate = (float)DataDictionary.SafeGet<IDoubleParameter>("SymbolRate").Value;
            m_macMeas.OutofBandFilteringFlag = DataDictionary.SafeGet<IBooleanParameter>("OutofBandFilteringFlag").Value;
            // SIRef set to MAX turns on SIRefMax; any other value turns it off.
            if (DataDictionary.SafeGet<IEnumParameter>("SIRef").Value.Equals(EVMRefEnum.MAX))
            {
                m_macMeas.SIRefMax = true;
            }
            else
            {
                m_macMeas.SIRefMax = false;
            }
            // Only the LOW accuracy setting disables high-accuracy equalizer coefficients; every
            // other value enables them.
            if ((int)DataDictionary.SafeGet<IEnumParameter>("Accuracy").Value == (int)AccuracyEnum.LOW)
            {
                m_macMeas.EQCoeffHighAccuracy = false;
            }
            else
            {
                m_macMeas.EQCoeffHighAccuracy = true;
            }
			// ******* Specifics for Ref and Ext sources
            m_macMeas.DataSource = GetDataSourceTypeValue((DataSourceSoapp)m_dataSource.Value);
            // With front-panel data the engine takes the capture buffer. It does so only when the
            // application supports IQ capture and the buffer is flagged valid; otherwise the
            // buffer is left as it was.
            if ((DataSourceSoapp)m_dataSource.Value == DataSourceSoapp.Frontpanel)
            {
                IIQCaptureApplication iqCaptureApplication = ParentApplication as IIQCaptureApplication;
                if(iqCaptureApplication != null && m_isCaptureBufferValid != null && m_isCaptureBufferValid.Value)
                {
                    m_macMeas.CaptureBuffer = iqCaptureApplication.CaptureBuffer;
                }
            }

            AssignOperationUtility.SetupCenterFrequency(this.m_macMeas, DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"));

            // With IF gain on, the engine gets the platform's MaxIfGainInDb; otherwise it gets 0
            // dB.
            if (m_IfGainOnOff.Value)
            {
                var maxIfGain = m_platformDB.SafeGet<double>("MaxIfGainInDb");
                m_macMeas.IFGain = maxIfGain;
            }
            else
            {
                m_macMeas.IFGain = 0;
            }
            if (_dataDictionary.SafeGet<IBooleanParameter>("AdcDitherState").Value)
            {
                m_macMeas.ADCDither = AdcDither.on;
            }
            else
            {

                m_macMeas.ADCDither = AdcDither.off;
            }
            m_macMeas.MechAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten").Value;
            m_macMeas.ElecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value;
            m_macMeas.ElecAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten").Value;
            IBooleanParameter preampState = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter preampBand = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");
            // With the preamp on, band Low or High maps to the same preamp mode and any other band
            // to Off. With the preamp off the mode is always Off.
            if (preampState.Value)
            {
                switch ((PreampBand)preampBand.Value)
                {
                    case PreampBand.Low:
                        m_macMeas.PreAmpMode = PreAmpMode.Low;
                        break;
                    case PreampBand.High:
                        m_macMeas.PreAmpMode = PreAmpMode.High;
                        break;
                    default:
                        m_macMeas.PreAmpMode = PreAmpMode.Off;
                        break;
                }
            }
            else
            {
                m_macMeas.PreAmpMode = PreAmpMode.Off;
            }
            IEnumParameter triggerSource = (IEnumParameter)DataDictionary.SafeGet("TriggerSource");
            // Whenever a trigger source is set, 0.00005 s is subtracted from the engine's current
            // TriggerDelay, so 0.001 s becomes 0.00095 s. OnSetup calls
            // TriggerUtils.SetMacParameters before this method.
            if (!triggerSource.Value.Equals(TriggerSource.None))
            {
                m_macMeas.Variables["TriggerDelay"].Value = (double)m_macMeas.Variables["TriggerDelay"].Value - 0.00005;
            }

            m_macMeas.TriggerHoldoff = _dataDictionary.SafeGet<ITimeParameter>("Trigger Holdoff").Value;
            m_macMeas.TriggerHoldoffMode = _dataDictionary.SafeGet<IBooleanParameter>("Trigger Holdoff State").Value;
            m_macMeas.DataSourceLocation = m_diagAcqParamsEvents.PhysicsSourceLocation;
            m_macMeas.DataSourceLocationType = m_diagAcqParamsEvents.PhysicsSourceLocationType;
            m_macMeas.DataSourceSimulationType = m_diagAcqParamsEvents.SimulationType;

            m_macMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(DataDictionary);
            m_macMeas.IFBW = this.DataDictionary.SafeGet<IFrequencyParameter>("SetupInfoBw").Value;
            m_macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
            m_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);
            // The LO mode comes from the platform LO mapping for the phase noise option. The check
            // for a missing map is only a debug assertion.
            var loMap = m_platformDB["LOMapping"] as ILoMapping;
            AssertUtil.DebugAssert("LO Map", loMap != null);
            var phNoiseOpt = DataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            m_macMeas.LOMode = loMap.Mapping(phNoiseOpt.Value, AcquisitionTech.VsaHw).ToMacEnum();
        
            var iRange = this._dataDictionary.SafeGet<IEnumParameter>("BBIQ I Range");
            var qRange = this._dataDictionary.SafeGet<IEnumParameter>("BBIQ Q Range");
            m_macMeas.BbiqIRange = (BbiqGainRange)iRange.Value;
            m_macMeas.BbiqQRange = (BbiqGainRange)qRange.Value;
        }

        /// <summary>
        /// Only Internal maps to InternalReal; every other source, including the front panel, maps
        /// to External.
        /// </summary>
        private CaptureBufferEnums.DataSourceType GetDataSourceTypeValue(DataSourceSoapp dataSourceUi)
        {
            if(dataSourceUi == DataSourceSoapp.Internal)
            {
                return CaptureBufferEnums.DataSourceType.InternalReal;
            }
            return CaptureBufferEnums.DataSourceType.External;
        }


        /// <summary>
        /// The engine is aborted before the base abort, so acquisition stops before the state
        /// machine is reset.
        /// </summary>
        public override void Abort()
        {
            ((MacEngineBase)this.m_macMeas).Abort();
            base.Abort();
        }

        #region User added code

        /// <summary>
        /// Aborts the engine when the state machine reports an abort from any state.
        /// </summary>
        protected override void OnAbort(MeasState lastState)
        {
            ((MacEngineBase)this.m_macMeas).Abort();
        }

        private void AbortAndRestartMeas(object sender, EventArgs e)
        {
            AbortAndRestart();
        }

        /// <summary>
        /// Passes the averaging state to the state machine. The running scalar averages are cleared
        /// only when averaging is on, the mode is Single and the counter is still 0, that is, at
        /// the start of a new single-mode average.
        /// </summary>
        protected override void OnReady()
        {
            // We do the average parameter prep here and the MAC does it 
            // again in acquisition

            _measSM.AverageState = _averageState.Value;
			if(_averageState.Value&&_averageMode.Value==ExpRepeatParameter.ExpRepeat.Single&&_averageCounter.Value == 0)
            {
                this.ClearAverage();
            }
        }

        /// <summary>
        /// Starts the engine. Completion comes back through OnMacCompleted, which sets
        /// m_AcqCompleted and signals the measurement.
        /// </summary>
        protected override void OnAcquisition()
        {
            // Do the measurement
            m_macMeas.Execute();
        }

        /// <summary>
        /// Does nothing unless the engine has completed. Under SyncRoot it copies status bits and,
        /// in single-carrier mode, marks the EqResp, Constellation, ImpulseResp and Error views as
        /// "no result available". Then, under DataObject.SyncRoot, it processes the results and
        /// writes the limit verdict and its inverse.
        /// </summary>
        protected override void OnProcessResults()
        {
            if (m_AcqCompleted)
            {
                lock (this.SyncRoot)
                {
                    if (m_macMeas.StatusBits != null)
                    {
                        _statusBitsManager.SetStatusBits(m_macMeas.StatusBits);
                    }

                    // The enum value car_1 is the single-carrier mode that the custom "Single
                    // Carrier format" status message refers to.
                    if (this.DataDictionary.SafeGet<IEnumParameter>("Mode").Value.Equals(DTMBModeParamStateFactory.enumMode.car_1))
                    {
                        switch ((ViewType)this.DataDictionary.SafeGet<IEnumParameter>("DispViewType").Value)
                        {
                            case ViewType.EqResp:
                            case ViewType.Constellation:
                            case ViewType.ImpulseResp:
                            case ViewType.Error:
                                {
                                    Hashtable messages = new Hashtable();
                                    messages.Add(BriroDor.Types.StatusQuestionableIntegrity.NoResultAvailable, "Single Carrier format");
                                    _statusBitsManager.SetStatusBitsWithCustomMessage(messages);
                                    break;
                                }
                        }
                    }

                    // Locks are taken as SyncRoot then DataObject.SyncRoot; any other path that
                    // needs both should take them in this order.
                    lock (DataObject.SyncRoot)
                    {
                        this.DoProcessResults();

                        // The overall result goes to LimitTest, and its inverse to "Calculate
                        // Climits Fail".
                        IBooleanParameter limitTestOverall = (IBooleanParameter)this.DataDictionary.SafeGet("LimitTest");
                        if (limitTestOverall != null)
                        {
                            limitTestOverall.Value = this.LimitTest();
                            this.DataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value = (!limitTestOverall.Value);
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The order matters. CalcResultsIQErr builds the vectors and the peak and flatness fields,
        /// CalcResultsScalars turns those and the engine outputs into un-averaged parameters, and
        /// Average reads those parameters to publish the final values. IsResultsUpdated is then
        /// set.
        /// </summary>
        private void DoProcessResults()
        {
            if (DataDictionary.SafeGet<IEnumParameter>("DispViewType").Value.Equals(ViewType.ImpulseResp))
            {
                if (DataDictionary.SafeGet<IBooleanParameter>("EqualizationFlag").Value)
                {
                    m_messageService.ClearAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
                }
                else
                {
                    m_messageService.PostAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
                }
            }
            else
            {
                m_messageService.ClearAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
            }

            CalcResultsIQErr();
            CalcResultsScalars();
            Average();
            IBooleanParameter isResultsUpdated = DataDictionary.SafeGet<IBooleanParameter>("IsResultsUpdated");
            isResultsUpdated.Value = true;
        }

        /// <summary>
        /// Writes the un-averaged (NAvg) results from the engine and from the fields set by
        /// CalcResultsIQErr. Peak values, their positions and the flatness results are written
        /// directly; the RMS values become final only in Average.
        /// </summary>
        private void CalcResultsScalars()
        {
            //update results
            IDoubleParameter dtmbMER = DataDictionary.SafeGet<IDoubleParameter>("dtmbMER");
            IDoubleParameter dtmbMERNAvg = DataDictionary.SafeGet<IDoubleParameter>("dtmbMERNAvg");
            IDoubleParameter dtmbMERpk = DataDictionary.SafeGet<IDoubleParameter>("dtmbMERpk");
            IIntParameter dtmbMERpkPos = DataDictionary.SafeGet<IIntParameter>("dtmbMERpkPos");
            IDoubleParameter dtmbMagErms = DataDictionary.SafeGet<IDoubleParameter>("dtmbMagErms");
            IDoubleParameter dtmbMagErmsNAvg = DataDictionary.SafeGet<IDoubleParameter>("dtmbMagErmsNAvg");
            IDoubleParameter dtmbMagEpk = DataDictionary.SafeGet<IDoubleParameter>("dtmbMagEpk");
            IIntParameter dtmbMagEpkPos = DataDictionary.SafeGet<IIntParameter>("dtmbMagEpkPos");
            IDoubleParameter dtmbPErms = DataDictionary.SafeGet<IDoubleParameter>("dtmbPErms");
            IDoubleParameter dtmbPErmsNAvg = DataDictionary.SafeGet<IDoubleParameter>("dtmbPErmsNAvg");
            IDoubleParameter dtmbPEpk = DataDictionary.SafeGet<IDoubleParameter>("dtmbPEpk");
            IIntParameter dtmbPEpkPos = DataDictionary.SafeGet<IIntParameter>("dtmbPEpkPos");
            IDoubleParameter dtmbEVM = DataDictionary.SafeGet<IDoubleParameter>("dtmbEVM");
            IDoubleParameter dtmbEVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("dtmbEVMNAvg");
            IDoubleParameter dtmbEVMpk = DataDictionary.SafeGet<IDoubleParameter>("dtmbEVMpk");
            IIntParameter dtmbEVMpkPos = DataDictionary.SafeGet<IIntParameter>("dtmbEVMpkPos");
            IDoubleParameter RmsFreqErrNAvg = DataDictionary.SafeGet<IDoubleParameter>("RmsFreqErrNAvg");
            IDoubleParameter clkErrorNAvg = DataDictionary.SafeGet<IDoubleParameter>("clkErrorNAvg");
            IDoubleParameter UIRmsEvmNAvg = DataDictionary.SafeGet<IDoubleParameter>("UIRmsEvmNAvg");
            IDoubleParameter UIMagErrNAvg = DataDictionary.SafeGet<IDoubleParameter>("UIMagErrNAvg");
            IDoubleParameter UIPhaseErrNAvg = DataDictionary.SafeGet<IDoubleParameter>("UIPhaseErrNAvg");
            IDoubleParameter SIRmsEvmNAvg = DataDictionary.SafeGet<IDoubleParameter>("SIRmsEvmNAvg");
            IDoubleParameter SIMagErrNAvg = DataDictionary.SafeGet<IDoubleParameter>("SIMagErrNAvg");
            IDoubleParameter SIPhaseErrNAvg = DataDictionary.SafeGet<IDoubleParameter>("SIPhaseErrNAvg");
            IDoubleParameter HeaderRmsEvmNAvg = DataDictionary.SafeGet<IDoubleParameter>("HeaderRmsEvmNAvg");
            IDoubleParameter HeaderMagErrNAvg = DataDictionary.SafeGet<IDoubleParameter>("HeaderMagErrNAvg");
            IDoubleParameter HeaderPhaseErrNAvg = DataDictionary.SafeGet<IDoubleParameter>("HeaderPhaseErrNAvg");
            IDoubleParameter AINAvg = DataDictionary.SafeGet<IDoubleParameter>("AINAvg");
            IDoubleParameter QENAvg = DataDictionary.SafeGet<IDoubleParameter>("QENAvg");
            IDoubleParameter resAmpvsFreqMaxSubCF = DataDictionary.SafeGet<IDoubleParameter>("ResAmpvsFreqMaxSubCF");
            IIntParameter resAmpvsFreqMaxPos = DataDictionary.SafeGet<IIntParameter>("ResAmpvsFreqMaxPos");
            IDoubleParameter resAmpvsFreqMinSubCF = DataDictionary.SafeGet<IDoubleParameter>("ResAmpvsFreqMinSubCF");
            IIntParameter resAmpvsFreqMinPos = DataDictionary.SafeGet<IIntParameter>("ResAmpvsFreqMinPos");

            dtmbEVMNAvg.Value = m_macMeas.RmsEVM;
            // With EVMRef set to MEAS, UI EVM is used as reported. Otherwise it is divided by a
            // fixed factor per modulation. For 16QAM, 2.683 / 1.341640786499874 gives about 2.0.
            // QPSK and 4QAM-NR are unchanged, and other modulations leave the previous value.
            if ((EVMRefEnum)DataDictionary.SafeGet<IEnumParameter>("EVMRef").Value == EVMRefEnum.MEAS)
            {
                UIRmsEvmNAvg.Value = m_macMeas.UIRmsEVM;
            }
            else
            {
                switch ((int)DataDictionary.SafeGet<IEnumParameter>("ModType").Value)
                {
                    case (int)DTMBEvmMac.eModMode.QPSK:
                    case (int)DTMBEvmMac.eModMode.QAM4NR:
                        UIRmsEvmNAvg.Value = m_macMeas.UIRmsEVM;
                        break;
                    case (int)DTMBEvmMac.eModMode.QAM16:
                        UIRmsEvmNAvg.Value = m_macMeas.UIRmsEVM / 1.341640786499874;
                        break;
                    case (int)DTMBEvmMac.eModMode.QAM32:
                        UIRmsEvmNAvg.Value = m_macMeas.UIRmsEVM / 1.30384048104053;
                        break;
                    case (int)DTMBEvmMac.eModMode.QAM64:
                        UIRmsEvmNAvg.Value = m_macMeas.UIRmsEVM / 1.527525231651947;
                        break;
                }
            }
            dtmbEVMpk.Value = m_macMeas.PeakEVM;
            // The engine's peak index counts across all frames, so it is folded to a carrier
            // number. Index 7565 gives 7565 % 3780 = 5.
            dtmbEVMpkPos.Value = m_macMeas.PeakEVMIndex % MAX_CARRIER_NUM;

            // MER is -20*log10(EVM/100). 1% EVM gives 40 dB and 10% gives 20 dB. The peak MER uses
            // the peak EVM and shares its position.
            dtmbMERNAvg.Value = -20.0 * Math.Log10(m_macMeas.RmsEVM / 100.0);
            dtmbMERpk.Value = -20.0 * Math.Log10(m_macMeas.PeakEVM / 100.0);
            dtmbMERpkPos.Value = dtmbEVMpkPos.Value;

            dtmbMagErmsNAvg.Value = m_macMeas.RmsMagError;
            // The magnitude error peak is taken as an absolute value, and its position comes from
            // m_MagErrPkPos.
            dtmbMagEpk.Value = Math.Abs(m_macMeas.PeakMagError);
            dtmbMagEpkPos.Value = m_MagErrPkPos;

            dtmbPErmsNAvg.Value = m_macMeas.RmsPhaseError;
            dtmbPEpk.Value = m_macMeas.PeakPhaseError;
            dtmbPEpkPos.Value = m_PhaseErrPkPos;

            RmsFreqErrNAvg.Value = m_macMeas.RmsFreqError;
            clkErrorNAvg.Value = m_macMeas.clkErrorInHz;
            AINAvg.Value = m_macMeas.AI;
            QENAvg.Value = m_macMeas.QE;

            UIMagErrNAvg.Value = m_macMeas.UIRmsMagError;
            UIPhaseErrNAvg.Value = m_macMeas.UIRmsPhaseError;

            SIRmsEvmNAvg.Value = m_macMeas.SIRmsEVM;
            SIMagErrNAvg.Value = m_macMeas.SIRmsMagError;
            SIPhaseErrNAvg.Value = m_macMeas.SIRmsPhaseError;

            HeaderRmsEvmNAvg.Value = m_macMeas.HeaderRmsEVM;
            HeaderMagErrNAvg.Value = m_macMeas.HeaderRmsMagError;
            HeaderPhaseErrNAvg.Value = m_macMeas.HeaderRmsPhaseError;

            // Flatness is measured against carrier 0. A maximum of 0.3 dB with carrier 0 at -0.1
            // dB gives 0.4 dB, which passes the 0.5 dB check in LimitTest.
            resAmpvsFreqMaxSubCF.Value = m_AmpvsFreqMax - m_AmpvsFreqCentFreq;
            resAmpvsFreqMaxPos.Value = m_AmpvsFreqMaxPos;
            resAmpvsFreqMinSubCF.Value = m_AmpvsFreqMin - m_AmpvsFreqCentFreq;
            resAmpvsFreqMinPos.Value = m_AmpvsFreqMinPos;
        }

        /// <summary>
        /// Turns the engine's vectors into result arrays. It sizes the buffers, copies raw and
        /// equalized IQ, optionally dumps raw data, computes channel power, splits I/Q, derives
        /// per-point magnitude and phase errors, per-carrier EVM/MER, amplitude, phase and group
        /// delay versus carrier, amplitude versus time and spectrum, then gathers constellation
        /// reference points.
        /// </summary>
        private void CalcResultsIQErr()
        {
            int ccnt = MAX_CARRIER_NUM;
            // fftlen is the carrier count times the frame count, and spectrumTotalLen is 16384
            // times the frame count. For example, 3 frames give 11340 and 49152.
            int spectrumTotalLen = SpectrumfftSize * m_macMeas.RequiredNumbOfFrame;
            int fftlen = ccnt * m_macMeas.RequiredNumbOfFrame;

            // Only the measured-I length is checked, but all buffers in this block are resized
            // together so they stay in step. This includes the first pass after PrepareResources
            // left them at zero length. Group delay gets one entry fewer because it is built from
            // neighbouring differences.
            if (m_dtmbMeasuredVI == null || m_dtmbMeasuredVI.Length != fftlen)
            {
                m_dtmbMeasuredVI.Resize(fftlen);
                m_dtmbMeasuredVQ.Resize(fftlen);
                m_dtmbReferenceVI.Resize(fftlen);
                m_dtmbReferenceVQ.Resize(fftlen);
                m_EVMVsCarrier.Resize(MAX_CARRIER_NUM);
                m_MERVsCarrier.Resize(MAX_CARRIER_NUM);
                m_MagMeasuredV.Resize(fftlen);
                m_MagReferenceV.Resize(fftlen);
                m_MagErrV.Resize(fftlen);
                m_PhaseMeasuredV.Resize(fftlen);
                m_PhaseReferenceV.Resize(fftlen);
                m_PhaseErrV.Resize(fftlen);
                m_SpectrumV.Resize(spectrumLen);
                m_AmpvsFreqV.Resize(MAX_CARRIER_NUM);
                m_PhasevsFreqV.Resize(MAX_CARRIER_NUM);
                m_GDvsFreqV.Resize(MAX_CARRIER_NUM - 1);

                m_EVMvsCarrier_Avg.Resize(MAX_CARRIER_NUM);
                m_EVMvsCarrier_Avg_Inv.Resize(MAX_CARRIER_NUM);
                m_MERvsCarrier_Avg.Resize(MAX_CARRIER_NUM);
                m_MERvsCarrier_Avg_Inv.Resize(MAX_CARRIER_NUM);
                m_AmpvsFreqV_Avg.Resize(MAX_CARRIER_NUM);
                m_PhasevsFreqV_Avg.Resize(MAX_CARRIER_NUM);
                m_GDvsFreqV_Avg.Resize(MAX_CARRIER_NUM - 1);

                m_SpectrumV_Avg.Resize(spectrumLen);
            }
            // Amplitude versus time has one point per complex time sample, which is half the
            // interleaved response length.
            if (m_AmpvsTimeV == null || m_AmpvsTimeV.Length != m_macMeas.channelResponseV.Length / 2)
            {
                m_AmpvsTimeV.Resize(m_macMeas.channelResponseV.Length / 2);
                m_AmpvsTimeV_Avg.Resize(m_macMeas.channelResponseV.Length / 2);
            }

            // The raw IQ is copied into m_IqRawData and published as the raw IQ vector that
            // read/fetch index 0 returns.
            if (m_macMeas.IqRawDataVr != null)
            {
                m_IqRawDataVector.Value = ListValueUtil.CopyAndGetSAListValue<float,float>(m_macMeas.IqRawDataVr, m_IqRawData);
            }
            // At this point dtmbMERNAvg still holds the previous cycle's value, because
            // CalcResultsScalars runs later. The check therefore compares the last two stored
            // results: if MER fell by more than MERDiffLimit, the raw data is written to a text
            // file named from the current hour, minute and second. The file holds the sample
            // period (1/SamplingFrequency) followed by the raw floats, separated by spaces.
            bool saveRawData = DataDictionary.SafeGet<IBooleanParameter>("NeedSaveRawData").Value;
            double MERDiffLimit = DataDictionary.SafeGet<IDoubleParameter>("MERDiffLimit").Value;
            if (saveRawData && DataDictionary.SafeGet<IDoubleParameter>("dtmbMERNAvg").PreviousValue - DataDictionary.SafeGet<IDoubleParameter>("dtmbMERNAvg").Value > MERDiffLimit)// MER dropped below the previous one by more than the limit
            {
                string name = "C:\\DTMBrawdata_" + DateTime.Now.Hour.ToString() + "-" + DateTime.Now.Minute.ToString() + "-"
                + DateTime.Now.Second.ToString() + ".txt";
                StreamWriter fs = null;
                fs = File.CreateText(name);
                fs.Write(1.0f / m_macMeas.SamplingFrequency);
                for (int i = 0; i < m_IqRawData.Length; i++)
                {
                    fs.Write(' ');
                    fs.Write(m_IqRawData[i]);
                }
                fs.Close();
            }

            // Channel power is the mean of I²+Q² over all sample pairs, in dB plus 10. For
            // example, pairs (0.1, 0) and (0, 0.1) give 0.02 / 2 = 0.01, which is -20 dB, or -10
            // after the offset. On the RF port with preamp gain selected, that gain in dB is
            // subtracted.
            IDoubleParameter channelPower = DataDictionary.SafeGet<IDoubleParameter>("ChannelPowerNAvg");
            Double power = 0.0;
            // The loop steps by two and stops before the last index, so an odd trailing value is
            // never read as half a pair.
            for (int i = 0; i < m_IqRawData.Length - 1; i += 2)
            {
                power += m_IqRawData[i] * m_IqRawData[i] + m_IqRawData[i + 1] * m_IqRawData[i + 1];

            }
            channelPower.Value = 10 * Math.Log10(power / (double)(m_IqRawData.Length / 2)) + VOLTS_SQ_TO_0DBM_FOR_50OHM;
            if (((SignalInput)DataDictionary.SafeGet<IEnumParameter>("Input Port").Value).Equals(SignalInput.RfPort)
                && ((ExtGain)DataDictionary.SafeGet<IEnumParameter>("ExternalGainValueSelection").Value).Equals(ExtGain.Preamp))
            {
                channelPower.Value -= DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb").Value;
            }

            // Get equalizer data - I,Q points
            if (m_macMeas.EqualizedDataV != null)
            {
                m_IqMeasDataVector.Value = ListValueUtil.CopyAndGetSAListValue<float,float>(m_macMeas.EqualizedDataV, m_IqMeasData);
            }

            // Each engine vector is copied into a local buffer that is first resized to the engine
            // vector's length, so the copy fits exactly.
            if (m_dtmbReferenceV == null || m_dtmbReferenceV.Length != m_macMeas.dataRefV.Length)
            {
                m_dtmbReferenceV.Resize(m_macMeas.dataRefV.Length);
            }
            if (m_macMeas.dataRefV != null)
            {
                m_macMeas.dataRefV.CopyTo<Single>(m_dtmbReferenceV, 0);
            }

            if (m_SpectrumRawDataV == null || m_SpectrumRawDataV.Length != m_macMeas.instSpectrumV.Length)
            {
                m_SpectrumRawDataV.Resize(m_macMeas.instSpectrumV.Length);
            }
            if (m_macMeas.instSpectrumV != null)
            {
                m_macMeas.instSpectrumV.CopyTo<Single>(m_SpectrumRawDataV, 0);
            }

            if (m_channelFreqResV == null || m_channelFreqResV.Length != m_macMeas.ChannelFrequencyResponseV.Length)
            {
                m_channelFreqResV.Resize(m_macMeas.ChannelFrequencyResponseV.Length);
            }
            if (m_macMeas.ChannelFrequencyResponseV != null)
            {
                m_macMeas.ChannelFrequencyResponseV.CopyTo<Single>(m_channelFreqResV, 0);
            }

            if (m_channelResV == null || m_channelResV.Length != m_macMeas.channelResponseV.Length)
            {
                m_channelResV.Resize(m_macMeas.channelResponseV.Length);
            }
            if (m_macMeas.channelResponseV != null)
            {
                m_macMeas.channelResponseV.CopyTo<Single>(m_channelResV, 0);
            }

            for (i = 0; i < fftlen; ++i)
            {
                m_dtmbMeasuredVI[i] = (Single)(m_IqMeasData[2 * i]);
                m_dtmbMeasuredVQ[i] = (Single)(m_IqMeasData[2 * i + 1]);
                m_dtmbReferenceVI[i] = (Single)(m_dtmbReferenceV[2 * i]);
                m_dtmbReferenceVQ[i] = (Single)(m_dtmbReferenceV[2 * i + 1]);
            }

            // Magnitudes are √(I²+Q²) and phases are Atan2 in radians. The errors are absolute
            // differences of measured minus reference at each point.
            for (i = 0; i < fftlen; i++)
            {
                m_MagMeasuredV[i] = (Single)Math.Sqrt((double)(m_dtmbMeasuredVI[i] * m_dtmbMeasuredVI[i] + m_dtmbMeasuredVQ[i] * m_dtmbMeasuredVQ[i]));
                m_MagReferenceV[i] = (Single)Math.Sqrt((double)(m_dtmbReferenceVI[i] * m_dtmbReferenceVI[i] + m_dtmbReferenceVQ[i] * m_dtmbReferenceVQ[i]));
                m_MagErrV[i] = Math.Abs(m_MagMeasuredV[i] - m_MagReferenceV[i]);

                m_PhaseMeasuredV[i] = (Single)Math.Atan2(m_dtmbMeasuredVQ[i], m_dtmbMeasuredVI[i]);
                m_PhaseReferenceV[i] = (Single)Math.Atan2(m_dtmbReferenceVQ[i], m_dtmbReferenceVI[i]);
                m_PhaseErrV[i] = Math.Abs(m_PhaseMeasuredV[i] - m_PhaseReferenceV[i]);
            }
            // The peak indices are folded to carrier numbers inside Calc_pkPos before they are
            // stored.
            m_MagErrPkPos = Calc_pkPos(m_MagErrV, fftlen);
            m_PhaseErrPkPos = Calc_pkPos(m_PhaseErrV, fftlen);

            //calculate MER Vs Carrier for multi-carrier structure
            Calc_MER(m_MERVsCarrier, m_EVMVsCarrier, ccnt, fftlen);

             // The group delay formula divides by this constant. A phase step of 36 degrees
             // between neighbouring carriers gives (36/360) * 1e9 / 2000 = 50000.
             Double C = 2000.0;

            // Each carrier's amplitude is 10*log10(re²+im²) in dB and its phase is Atan2 in
            // degrees; the range of Atan2 keeps the phase within ±180.
            for (i = 0; i < ccnt; i++)
            {
                Single data_repl = m_channelFreqResV[2 * i];
                Single data_repl_i = m_channelFreqResV[2 * i + 1];
                m_AmpvsFreqV[i] = 10.0f * (Single)Math.Log10((Double)(data_repl * data_repl + data_repl_i * data_repl_i));
                m_PhasevsFreqV[i] = (Single)(Math.Atan2(data_repl_i, data_repl) * 180.0 / Math.PI);
            }

            for (i = 0; i < ccnt - 1; i++)
            {
                m_GDvsFreqV[i] = (Single)(((m_PhasevsFreqV[i + 1] - m_PhasevsFreqV[i]) / 360.0f)
                                    * 1e9 / C);
            }
            // The maximum and minimum amplitudes keep the first index where each occurs. Carrier 0
            // supplies the reference for the flatness results.
            m_AmpvsFreqMax = Calc_Pk(m_AmpvsFreqV, ccnt, ref m_AmpvsFreqMaxPos);
            m_AmpvsFreqMin = Calc_Pk_min(m_AmpvsFreqV, ccnt, ref m_AmpvsFreqMinPos);
            m_AmpvsFreqCentFreq = m_AmpvsFreqV[0];
            // The time response is rotated by half. The first half of the samples goes to the
            // second half of the output and the second half to the front. With 8 points, samples 0
            // to 3 land at 4 to 7 and samples 4 to 7 at 0 to 3.
            int timeLen = m_macMeas.channelResponseV.Length / 2;
            for (i = 0; i < timeLen / 2; i++)
            {
                Single data_repl = m_channelResV[2 * i];
                Single data_repl_i = m_channelResV[2 * i + 1];
                m_AmpvsTimeV[i + timeLen / 2] = 10.0f * (Single)Math.Log10((Double)(data_repl * data_repl + data_repl_i * data_repl_i));
            }
            for (i = timeLen / 2; i < timeLen; i++)
            {
                Single data_repl = m_channelResV[2 * i];
                Single data_repl_i = m_channelResV[2 * i + 1];
                m_AmpvsTimeV[i - timeLen / 2] = 10.0f * (Single)Math.Log10((Double)(data_repl * data_repl + data_repl_i * data_repl_i));
            }
            //Spectrum
            Calc_Spectrum(m_SpectrumV, spectrumLen, spectrumTotalLen);
            // The spectrum's resolution bandwidth is taken from the engine so the display can
            // label the spectrum trace.
            DataDictionary.SafeGet<IDoubleParameter>("ResSpectrumRBW").Value = m_macMeas.instSpectrumRBW;
            Calc_Impairment();
        }
        /// <summary>Impairement Calculation, according to: http://www.ip.com/pubview/IPCOM000148921D </summary>
        private void Calc_Impairment()
        {
            if (m_ConstelRefArray == null || m_ConstelRefArray.Length != m_constlnLen.Value * 2)
            {
                m_ConstelRefArray.Resize(m_constlnLen.Value * 2);
            }

            if (m_dtmbReferenceVI != null)
            {
                int indx = 0;
                bool found = false;
                for (int i = 0; i < m_dtmbReferenceVI.Length; i++)
                {
                    // indx counts stored floats, so k steps by two over the I/Q pairs collected so
                    // far.
                    for (int k = 0; k < indx; k += 2)
                    {
                        found |= FloatEqual(m_dtmbReferenceVI[i], (float)m_ConstelRefArray[k]) & FloatEqual(m_dtmbReferenceVQ[i], (float)m_ConstelRefArray[k + 1]);
                        if (found)
                        {
                            break;
                        }
                    }
                    if (!found)
                    {
                        m_ConstelRefArray[indx] = m_dtmbReferenceVI[i];
                        m_ConstelRefArray[indx + 1] = m_dtmbReferenceVQ[i];
                        indx += 2;
                        // Scanning stops as soon as the expected number of points has been found.
                        if (indx >= m_constlnLen.Value * 2)
                        {
                            break;
                        }
                    }

                    found = false;
                }

                // Padding uses the first stored pair. For example, with 6 expected points and 5
                // found, the sixth pair repeats the first.
                while (indx < m_constlnLen.Value * 2)
                {
                    m_ConstelRefArray[indx] = m_ConstelRefArray[0];
                    m_ConstelRefArray[indx + 1] = m_ConstelRefArray[1];
                    indx += 2;
                }

                m_ConstelRefVector.Value = ListValueUtil.GetSAListValue<float>(m_ConstelRefArray);
            }
        }

        /// <summary>
        /// Returns the largest of the first len values and sets pos to its index. On ties it keeps
        /// the earliest index, and it reads array[0] even when len is 0.
        /// </summary>
        private Double Calc_Pk(ArraySegmentEx<Single> array, int len, ref int pos)
        {
            int i;
            Single maxVal = array[0];
            pos = 0;
            for (i = 1; i < len; i++)
            {
                if (array[i] > maxVal)
                {
                    maxVal = array[i];
                    pos = i;
                }
            }
            return maxVal;
        }

        /// <summary>
        /// Mirror of Calc_Pk for the smallest value, again keeping the earliest index on ties.
        /// </summary>
        private Double Calc_Pk_min(ArraySegmentEx<Single> array, int len, ref int pos)
        {
            int i;
            Single minVal = array[0];
            pos = 0;
            for (i = 1; i < len; i++)
            {
                if (array[i] < minVal)
                {
                    minVal = array[i];
                    pos = i;
                }
            }
            return minVal;
        }

        /// <summary>
        /// Finds the index of the largest value across all frames and folds it to a carrier number.
        /// Index 4000 gives 4000 % 3780 = 220.
        /// </summary>
        private int Calc_pkPos(ArraySegmentEx<Single> array, int len)
        {
            int carrierNum = MAX_CARRIER_NUM;
            Single maxVal = array[0];
            int maxPos = 0;
            for (int i = 1; i < len; i++)
            {
                if (array[i] > maxVal)
                {
                    maxVal = array[i];
                    maxPos = i;
                }
            }
            //Note: axis displayed in the time domain, correct spectrum flip. display time domain by carrier num
            maxPos = maxPos % carrierNum;
            return maxPos;
        }
        /// <summary>
        /// For each carrier, averages the squared error |measured - reference|² over all frames, at
        /// index j*NumOfCarr + i. MER is -10*log10 of that mean and EVM is its square root times
        /// 100. Errors of 0.01 and 0.03 over 2 frames give a mean of 0.02, so MER is about 16.99 dB
        /// and EVM about 14.14%.
        /// </summary>
        private void Calc_MER(ArraySegmentEx<Single> array_MER, ArraySegmentEx<Single> array_EVM, Int32 NumOfCarr, Int32 Len)
        {
            Int32 NumOfFrames = Len / NumOfCarr;
            Double sum_abs2_data_minus_decision_of_data;
            for (int i = 0; i < NumOfCarr; i++)
            {
                sum_abs2_data_minus_decision_of_data = 0.0f;
                for (int j = 0; j < NumOfFrames; j++)
                {
                    sum_abs2_data_minus_decision_of_data = sum_abs2_data_minus_decision_of_data + Math.Pow((m_dtmbMeasuredVI[j * NumOfCarr + i] - m_dtmbReferenceVI[j * NumOfCarr + i]), 2) + Math.Pow((m_dtmbMeasuredVQ[j * NumOfCarr + i] - m_dtmbReferenceVQ[j * NumOfCarr + i]), 2);
                }
                array_MER[i] = -10f * (Single)Math.Log10(sum_abs2_data_minus_decision_of_data / NumOfFrames);
                array_EVM[i] = (Single)(Math.Sqrt(sum_abs2_data_minus_decision_of_data / NumOfFrames)) * 100;
            }
        }
        private void Calc_Spectrum(ArraySegmentEx<Single> array_spectrum, Int32 NumOfPoints, Int32 Len)
        {
            // The frame count is the total length divided by the FFT size, and each frame
            // contributes its 5417 centre bins starting at bin 5483.
            Int32 NumOfFrames = Len / (SpectrumfftSize);//the number of all FFT.
            Int32 start = (SpectrumfftSize - NumOfPoints) / 2;//the start position
            float abs;
            for (int i = 0; i < NumOfPoints; i++)
            {
                array_spectrum[i] = 0;
                for (int j = 0; j < NumOfFrames; j++)
                {
                    abs = m_SpectrumRawDataV[j * SpectrumfftSize + start + i];
                    // Each bin accumulates the power averaged over frames. A bin that stays
                    // exactly 0 is left at 0 instead of being converted to dB.
                    array_spectrum[i] += abs * abs / NumOfFrames;//10*log10(x) will be done in the following
                }
                if (array_spectrum[i] != 0)
                {
                    array_spectrum[i] = 10 * (Single)Math.Log10(array_spectrum[i]) + VOLTS_SQ_TO_0DBM_FOR_50OHM;
                }
            }
        }
        //Average for MER, EVM
        private void Average()
        {
            // Turns the un-averaged results into the published values. With averaging on and more
            // than one average, each scalar is folded into its running average with the current
            // counter, skipping NaN inputs. Otherwise the values are copied across. UI/SI/header
            // MER is then derived from EVM, and the per-carrier vectors are rotated and published.
            IDoubleParameter channelPower = DataDictionary.SafeGet<IDoubleParameter>("ChannelPower");
            IDoubleParameter channelPowerNAvg = DataDictionary.SafeGet<IDoubleParameter>("ChannelPowerNAvg");
            IDoubleParameter dtmbMER = DataDictionary.SafeGet<IDoubleParameter>("dtmbMER");
            IDoubleParameter dtmbMERNAvg = DataDictionary.SafeGet<IDoubleParameter>("dtmbMERNAvg");
            IDoubleParameter dtmbEVM = DataDictionary.SafeGet<IDoubleParameter>("dtmbEVM");
            IDoubleParameter dtmbEVMNAvg = DataDictionary.SafeGet<IDoubleParameter>("dtmbEVMNAvg");
            IDoubleParameter dtmbMagErms = DataDictionary.SafeGet<IDoubleParameter>("dtmbMagErms");
            IDoubleParameter dtmbMagErmsNAvg = DataDictionary.SafeGet<IDoubleParameter>("dtmbMagErmsNAvg");
            IDoubleParameter dtmbPErms = DataDictionary.SafeGet<IDoubleParameter>("dtmbPErms");
            IDoubleParameter dtmbPErmsNAvg = DataDictionary.SafeGet<IDoubleParameter>("dtmbPErmsNAvg");
            IDoubleParameter RmsFreqErr = DataDictionary.SafeGet<IDoubleParameter>("RmsFreqErr");
            IDoubleParameter RmsFreqErrNAvg = DataDictionary.SafeGet<IDoubleParameter>("RmsFreqErrNAvg");
            IDoubleParameter clkError = DataDictionary.SafeGet<IDoubleParameter>("clkError");
            IDoubleParameter clkErrorNAvg = DataDictionary.SafeGet<IDoubleParameter>("clkErrorNAvg");
            IDoubleParameter UIRmsEvmNAvg = DataDictionary.SafeGet<IDoubleParameter>("UIRmsEvmNAvg");
            IDoubleParameter UIMagErrNAvg = DataDictionary.SafeGet<IDoubleParameter>("UIMagErrNAvg");
            IDoubleParameter UIPhaseErrNAvg = DataDictionary.SafeGet<IDoubleParameter>("UIPhaseErrNAvg");
            IDoubleParameter SIRmsEvmNAvg = DataDictionary.SafeGet<IDoubleParameter>("SIRmsEvmNAvg");
            IDoubleParameter SIMagErrNAvg = DataDictionary.SafeGet<IDoubleParameter>("SIMagErrNAvg");
            IDoubleParameter SIPhaseErrNAvg = DataDictionary.SafeGet<IDoubleParameter>("SIPhaseErrNAvg");
            IDoubleParameter HeaderRmsEvmNAvg = DataDictionary.SafeGet<IDoubleParameter>("HeaderRmsEvmNAvg");
            IDoubleParameter HeaderMagErrNAvg = DataDictionary.SafeGet<IDoubleParameter>("HeaderMagErrNAvg");
            IDoubleParameter HeaderPhaseErrNAvg = DataDictionary.SafeGet<IDoubleParameter>("HeaderPhaseErrNAvg");
            IDoubleParameter AINAvg = DataDictionary.SafeGet<IDoubleParameter>("AINAvg");
            IDoubleParameter QENAvg = DataDictionary.SafeGet<IDoubleParameter>("QENAvg");
            IDoubleParameter AI = DataDictionary.SafeGet<IDoubleParameter>("AI");
            IDoubleParameter QE = DataDictionary.SafeGet<IDoubleParameter>("QE");            
            if (_averageState.Value && _averageNumber.Value > 1)
            {
                // power
                if (!double.IsNaN(channelPowerNAvg.Value))
                {
                    // Power is averaged in linear units and converted back to dB. For example, -10
                    // dBm gives 10^((-10-10)/10) = 0.01, which is scaled by the raw value count,
                    // averaged, then divided again and converted back.
                    powerSum = Math.Pow(10, ((channelPowerNAvg.Value - VOLTS_SQ_TO_0DBM_FOR_50OHM) / 10)) * m_IqRawData.Length;
                    powerSumAvg = Averaging.DoAverage(powerSum, powerSumAvg, _averageCounter.Value, Averaging.AverageType.Scalar);
                    channelPower.Value = 10 * Math.Log10(powerSumAvg / m_IqRawData.Length) + VOLTS_SQ_TO_0DBM_FOR_50OHM;
                }
                if (!double.IsNaN(dtmbEVMNAvg.Value))
                {
                    // EVM is averaged and MER is derived from the averaged EVM, rather than
                    // averaging MER values in dB.
                    EVMAgv_tmp = Averaging.DoAverage(dtmbEVMNAvg.Value, EVMAgv_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    dtmbEVM.Value = EVMAgv_tmp;
                    dtmbMER.Value = -20.0 * Math.Log10(dtmbEVM.Value / 100.0);
                }
                if (!double.IsNaN(RmsFreqErrNAvg.Value))
                {
                    FreqEAvg_tmp = Averaging.DoAverage(RmsFreqErrNAvg.Value, FreqEAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    RmsFreqErr.Value = FreqEAvg_tmp;
                }
                if (!double.IsNaN(dtmbMagErmsNAvg.Value))
                {
                    MagEAvg_tmp = Averaging.DoAverage(dtmbMagErmsNAvg.Value, MagEAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    dtmbMagErms.Value = MagEAvg_tmp;
                }
                if (!double.IsNaN(dtmbPErmsNAvg.Value))
                {
                    PEAvg_tmp = Averaging.DoAverage(dtmbPErmsNAvg.Value, PEAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    dtmbPErms.Value = PEAvg_tmp;
                }
                if (!double.IsNaN(clkErrorNAvg.Value))
                {
                    clkErrorAvg_tmp = Averaging.DoAverage(clkErrorNAvg.Value, clkErrorAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    clkError.Value = clkErrorAvg_tmp;
                }
                if (!double.IsNaN(UIRmsEvmNAvg.Value))
                {
                    UIEVMAvg_tmp = Averaging.DoAverage(UIRmsEvmNAvg.Value, UIEVMAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    m_UIRmsEvm.Value = UIEVMAvg_tmp;
                }
                if (!double.IsNaN(UIMagErrNAvg.Value))
                {
                    UIMEAvg_tmp = Averaging.DoAverage(UIMagErrNAvg.Value, UIMEAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    m_UIMagErr.Value = UIMEAvg_tmp;
                }
                if (!double.IsNaN(UIPhaseErrNAvg.Value))
                {
                    UIPEAvg_tmp = Averaging.DoAverage(UIPhaseErrNAvg.Value, UIPEAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    m_UIPhaseErr.Value = UIPEAvg_tmp;
                }
                if (!double.IsNaN(SIRmsEvmNAvg.Value))
                {
                    SIEVMAvg_tmp = Averaging.DoAverage(SIRmsEvmNAvg.Value, SIEVMAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    m_SIRmsEvm.Value = SIEVMAvg_tmp;
                }
                if (!double.IsNaN(SIMagErrNAvg.Value))
                {
                    SIMEAvg_tmp = Averaging.DoAverage(SIMagErrNAvg.Value, SIMEAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    m_SIMagErr.Value = SIMEAvg_tmp;
                }
                if (!double.IsNaN(SIPhaseErrNAvg.Value))
                {
                    SIPEAvg_tmp = Averaging.DoAverage(SIPhaseErrNAvg.Value, SIPEAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    m_SIPhaseErr.Value = SIPEAvg_tmp;
                }
                if (!double.IsNaN(HeaderRmsEvmNAvg.Value))
                {
                    HeaderEVMAvg_tmp = Averaging.DoAverage(HeaderRmsEvmNAvg.Value, HeaderEVMAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    m_HeaderRmsEvm.Value = HeaderEVMAvg_tmp;
                }
                if (!double.IsNaN(HeaderMagErrNAvg.Value))
                {
                    HeaderMEAvg_tmp = Averaging.DoAverage(HeaderMagErrNAvg.Value, HeaderMEAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    m_HeaderMagErr.Value = HeaderMEAvg_tmp;
                }
                if (!double.IsNaN(HeaderPhaseErrNAvg.Value))
                {
                    HeaderPEAvg_tmp = Averaging.DoAverage(HeaderPhaseErrNAvg.Value, HeaderPEAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    m_HeaderPhaseErr.Value = HeaderPEAvg_tmp;
                }
                if (!double.IsNaN(AINAvg.Value))
                {
                    AIAvg_tmp = Averaging.DoAverage(AINAvg.Value, AIAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    AI.Value = AIAvg_tmp;
                }
                if (!double.IsNaN(QENAvg.Value))
                {
                    QEAvg_tmp = Averaging.DoAverage(QENAvg.Value, QEAvg_tmp, _averageCounter.Value, Averaging.AverageType.Scalar);
                    QE.Value = QEAvg_tmp;
                }
                if (m_EVMVsCarrier != null)
                {
                    // Per-carrier EVM is averaged and MER is recomputed from it with
                    // -20*log10(EVM/100). Because Calc_MER's EVM is √mean*100, this matches its
                    // -10*log10(mean) form.
                    Averaging.DoAverage(m_EVMVsCarrier, m_EVMvsCarrier_Avg, _averageCounter.Value, Averaging.AverageType.Scalar);
                    for (i = 0; i < m_EVMvsCarrier_Avg.Length; i++)
                    {
                        m_MERvsCarrier_Avg[i] = -20f * (Single)Math.Log10(m_EVMvsCarrier_Avg[i] / 100.0);
                    }
                    // The amplitude, phase, group delay, time and spectrum vectors are averaged
                    // element by element on their dB and degree values.
                    Averaging.DoAverage(m_AmpvsFreqV, m_AmpvsFreqV_Avg, _averageCounter.Value, Averaging.AverageType.Scalar);
                    Averaging.DoAverage(m_PhasevsFreqV, m_PhasevsFreqV_Avg, _averageCounter.Value, Averaging.AverageType.Scalar);
                    Averaging.DoAverage(m_GDvsFreqV, m_GDvsFreqV_Avg, _averageCounter.Value, Averaging.AverageType.Scalar);
                    Averaging.DoAverage(m_AmpvsTimeV, m_AmpvsTimeV_Avg, _averageCounter.Value, Averaging.AverageType.Scalar);
                    Averaging.DoAverage(m_SpectrumV, m_SpectrumV_Avg, _averageCounter.Value, Averaging.AverageType.Scalar);
                }
            }
            else
            {
                channelPower.Value = channelPowerNAvg.Value;
                dtmbEVM.Value = dtmbEVMNAvg.Value;
                dtmbMER.Value = dtmbMERNAvg.Value;
                RmsFreqErr.Value = RmsFreqErrNAvg.Value;
                dtmbMagErms.Value = dtmbMagErmsNAvg.Value;
                dtmbPErms.Value = dtmbPErmsNAvg.Value;
                clkError.Value = clkErrorNAvg.Value;
                m_UIRmsEvm.Value = UIRmsEvmNAvg.Value;
                m_UIMagErr.Value = UIMagErrNAvg.Value;
                m_UIPhaseErr.Value = UIPhaseErrNAvg.Value;
                m_SIRmsEvm.Value = SIRmsEvmNAvg.Value;
                m_SIMagErr.Value = SIMagErrNAvg.Value;
                m_SIPhaseErr.Value = SIPhaseErrNAvg.Value;
                m_HeaderRmsEvm.Value = HeaderRmsEvmNAvg.Value;
                m_HeaderMagErr.Value = HeaderMagErrNAvg.Value;
                m_HeaderPhaseErr.Value = HeaderPhaseErrNAvg.Value;
                AI.Value = AINAvg.Value;
                QE.Value = QENAvg.Value;
                // The loop bound is the per-carrier length (3780 after sizing) and covers all four
                // per-carrier vectors. Group delay, time and spectrum have their own lengths and
                // get their own loops.
                for (i = 0; i < m_MERVsCarrier.Length; i++)
                {
                    m_EVMvsCarrier_Avg[i] = m_EVMVsCarrier[i];
                    m_MERvsCarrier_Avg[i] = m_MERVsCarrier[i];
                    m_AmpvsFreqV_Avg[i] = m_AmpvsFreqV[i];
                    m_PhasevsFreqV_Avg[i] = m_PhasevsFreqV[i];
                }
                for (i = 0; i < m_GDvsFreqV.Length; i++)
                {
                    m_GDvsFreqV_Avg[i] = m_GDvsFreqV[i];
                }
                for (i = 0; i < m_AmpvsTimeV.Length; i++)
                {
                    m_AmpvsTimeV_Avg[i] = m_AmpvsTimeV[i];
                }
                for (i = 0; i < m_SpectrumV.Length; i++)
                {
                    m_SpectrumV_Avg[i] = m_SpectrumV[i];
                }
            }
            // UI, SI and header MER are always derived from the final EVM, whether it was averaged
            // or copied. 2% EVM gives about 33.98 dB.
            m_UIMER.Value = -20.0 * Math.Log10(m_UIRmsEvm.Value / 100.0);
            m_SIMER.Value = -20.0 * Math.Log10(m_SIRmsEvm.Value / 100.0);
            m_HeaderMER.Value = -20.0 * Math.Log10(m_HeaderRmsEvm.Value / 100.0);

            // Rotates the per-carrier results by half their length: Inv[i] = Avg[(i + 1890) %
            // 3780]. Output 0 takes carrier 1890, and output 1890 takes carrier 0.
            for (i = 0; i < m_MERvsCarrier_Avg.Length; i++)
            {
                m_EVMvsCarrier_Avg_Inv[i] = m_EVMvsCarrier_Avg[(i + m_EVMvsCarrier_Avg.Length / 2) % m_EVMvsCarrier_Avg.Length];
                m_MERvsCarrier_Avg_Inv[i] = m_MERvsCarrier_Avg[(i + m_MERvsCarrier_Avg.Length / 2) % m_MERvsCarrier_Avg.Length];
            }

            // Each non-null buffer is published into its list parameter, and views and read/fetch
            // take the vectors from there.
            if (m_EVMvsCarrier_Avg_Inv != null)
            {
                m_EVMVector.Value = ListValueUtil.GetSAListValue<float>(m_EVMvsCarrier_Avg_Inv);
            }
            if (m_MERvsCarrier_Avg_Inv != null)
            {
                m_MERVector.Value = ListValueUtil.GetSAListValue<float>(m_MERvsCarrier_Avg_Inv);
            }
            if (m_AmpvsFreqV_Avg != null)
            {
                m_AmpvsCarVector.Value = ListValueUtil.GetSAListValue<float>(m_AmpvsFreqV_Avg);
            }
            if (m_PhasevsFreqV_Avg != null)
            {
                m_PhasevsCarVector.Value = ListValueUtil.GetSAListValue<float>(m_PhasevsFreqV_Avg);
            }
            if (m_GDvsFreqV_Avg != null)
            {
                m_GDvsCarVector.Value = ListValueUtil.GetSAListValue<float>(m_GDvsFreqV_Avg);
            }
            if (m_AmpvsTimeV_Avg != null)
            {
                m_AmpvsTimeVector.Value = ListValueUtil.GetSAListValue<float>(m_AmpvsTimeV_Avg);
            }
            if (m_SpectrumV_Avg != null)
            {
                m_SpectrumVector.Value = ListValueUtil.GetSAListValue<float>(m_SpectrumV_Avg);
            }
        }

        //clear
        private void ClearAverage()
        {
            // Only the running scalar averages are reset. powerSum is recomputed on each pass, so
            // it needs no reset.
            powerSumAvg = 0.0;

            EVMAgv_tmp = 0;
            MagEAvg_tmp = 0;
            PEAvg_tmp = 0;
            FreqEAvg_tmp = 0;
            clkErrorAvg_tmp = 0;

            UIEVMAvg_tmp = 0;
            UIMEAvg_tmp = 0;
            UIPEAvg_tmp = 0;
            SIEVMAvg_tmp = 0;
            SIMEAvg_tmp = 0;
            SIPEAvg_tmp = 0;
            HeaderEVMAvg_tmp = 0;
            HeaderMEAvg_tmp = 0;
            HeaderPEAvg_tmp = 0;
            AIAvg_tmp = 0;
            QEAvg_tmp = 0;
        }

        /// <summary>
        /// Writes the MER, maximum-flatness and minimum-flatness verdicts. A value of negative
        /// infinity means no test. The MER verdict is stored in MERTest, but only the two flatness
        /// checks change the returned overall result.
        /// </summary>
        private bool LimitTest()
        {
            bool overall = true;
            IEnumParameter resMERTest = DataDictionary.SafeGet<IEnumParameter>("MERTest");
            IDoubleParameter resMER = DataDictionary.SafeGet<IDoubleParameter>("dtmbMER");
            IEnumParameter resMaxFlatnessTest = DataDictionary.SafeGet<IEnumParameter>("MaxFlatnessTest");
            IEnumParameter resMinFlatnessTest = DataDictionary.SafeGet<IEnumParameter>("MinFlatnessTest");
            IDoubleParameter resAmpvsFreqMaxSubCF = DataDictionary.SafeGet<IDoubleParameter>("ResAmpvsFreqMaxSubCF");
            IDoubleParameter resAmpvsFreqMinSubCF = DataDictionary.SafeGet<IDoubleParameter>("ResAmpvsFreqMinSubCF");

            if (Double.IsNegativeInfinity(resMER.Value)) //case : MER value is invalid
            {
                resMERTest.Value = LimitTestResult.NoTest;
            }
            else if (resMER.Value >= DataDictionary.SafeGet<IRelativeAmplitudeParameter>("MERLimit").Value)
            {
                resMERTest.Value = LimitTestResult.Pass;
            }
            else
            {
                resMERTest.Value = LimitTestResult.Fail;
            }

            if (Double.IsNegativeInfinity(resAmpvsFreqMaxSubCF.Value)) //case : flatness value is invalid
            {
                resMaxFlatnessTest.Value = LimitTestResult.NoTest;
            }
            else if (resAmpvsFreqMaxSubCF.Value < 0.5)
            {
                resMaxFlatnessTest.Value = LimitTestResult.Pass;
            }
            else
            {
                resMaxFlatnessTest.Value = LimitTestResult.Fail;
                overall = false;
            }

            if (Double.IsNegativeInfinity(resAmpvsFreqMinSubCF.Value)) //case : flatness value is invalid
            {
                resMinFlatnessTest.Value = LimitTestResult.NoTest;
            }
            else if (resAmpvsFreqMinSubCF.Value > -0.5)
            {
                resMinFlatnessTest.Value = LimitTestResult.Pass;
            }
            else
            {
                resMinFlatnessTest.Value = LimitTestResult.Fail;
                overall = false;
            }

            return overall;
        }

        /// <summary>
        /// Resolution is deferred while the centre-frequency step state, the symbol-rate state and
        /// IF gain auto are all set to the requested coupling. The resolver then runs once over all
        /// three changes. Auto coupling posts an advisory, and manual coupling clears the message
        /// line.
        /// </summary>
        public override void DoAutoCouple(CoupleType option)
        {
            bool autoCouple = (option == CoupleType.AUTO) ? true : false;

            // Defer dependency resolution until the settings have been changed.
            DependencyResolver.DeferResolve();
            m_centerFreqStepState.Value = autoCouple;
            DataDictionary.SafeGet<IBooleanParameter>("SymbolRateState").Value = autoCouple;
            m_IfGainAutoMan.Value = autoCouple;
            DependencyResolver.Resolve();

            if (m_messageService != null)
            {
                if (autoCouple)
                {
                    m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.EXPER_Auto_Couple_On));
                }
                else
                {
                    m_messageService.ClearMsgLine();
                }
            }
        }

        /// <summary>
        /// Copies the new diagnostic data-source settings into the analysis engine and, when one
        /// exists, the acquisition engine, then restarts so the next run uses them.
        /// </summary>
        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            EventArgsDiagAcq args = (EventArgsDiagAcq)e;
            m_macMeas.DataSourceLocationType = args.PhysicsSourceLocationType;
            m_macMeas.DataSourceLocation = args.PhysicsSourceLocation;
            m_macMeas.DataSourceSimulationType = args.SimulationType;
            if (m_CommonIqAcq != null)
            {
                m_CommonIqAcq.Variables["DataSourceLocation"].Value = args.PhysicsSourceLocation;
                m_CommonIqAcq.Variables["DataSourceLocationType"].Value = args.PhysicsSourceLocationType;
                m_CommonIqAcq.Variables["DataSourceSimulationType"].Value = args.SimulationType;
            }
            this.AbortAndRestart();
        }

        /// <summary>
        /// Marks the run complete so OnProcessResults will work, copies the engine's status bits
        /// and signals the Completed control event.
        /// </summary>
        private void OnMacCompleted(object sender, EventArgs args)
        {
            // Update the mac conditions resulted from the mac run to the status bits
            this.m_AcqCompleted = true;
            this._statusBitsManager.SetStatusBits(m_macMeas.StatusBits);
            this.SignalMeasControlEv(BriroDor.Application.MeasControlEv.Completed);
        }
        /// <summary>
        /// Touching the optimize-range setting forces auto attenuation on the next OnSetup (through
        /// m_EnforceAutoAtten) and restarts the measurement.
        /// </summary>
        private void OptAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            this.m_EnforceAutoAtten.Value = true;
            this.AbortAndRestart(true);
        }


        /// <summary>
        /// Copies the engine's last IQ acquisition into the application's capture buffer while the
        /// measurement is paused. Every early exit resumes first. The table must contain DataFloat,
        /// ActualAcquisitionPoints and a non-zero SampleInterval. 1000 points copy 2000 floats, and
        /// the DataFloat entry then points at the capture buffer.
        /// </summary>
        public void StoreRawdataToCaptureBuffer()
        {
            Pause();

            IIQCaptureApplication iQCaptureApplication = ParentApplication as IIQCaptureApplication;
            if (iQCaptureApplication == null)
            {
                Resume();
                return;
            }
            if (m_macMeas.IQAcquisitionTable == null)
            {
                Resume();
                return;
            }
            // The acquisition table is handed to the application before the key checks, so it is
            // set even when a later check returns early.
            iQCaptureApplication.IQDataTable = m_macMeas.IQAcquisitionTable;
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
                sampleInterval = (double)(m_macMeas.IQAcquisitionTable["SampleInterval"]);
            }
            if (sampleInterval == 0)
            {
                Resume();
                return;
            }
            // The engine's sampling frequency becomes the inverse of the sample interval; 1e-7 s
            // gives 10 MHz.
            m_macMeas.SamplingFrequency = (Single)(1.0 / sampleInterval);


            Single[] normalizedIQRawData = m_macMeas.IQAcquisitionTable["DataFloat"] as Single[];
            int actualAcquisitionPoint = (int)m_macMeas.IQAcquisitionTable["ActualAcquisitionPoints"];
            // The copy happens only when the float data holds at least two values per acquired
            // point. The buffer is created if missing and resized to that size before the copy.
            if (normalizedIQRawData != null && normalizedIQRawData.Length >= actualAcquisitionPoint * 2)
            {
                if (iQCaptureApplication.CaptureBuffer == null)
                {
                    iQCaptureApplication.CaptureBuffer = new Keysight.NativeMemory.Arrays.SingleArray(actualAcquisitionPoint * 2);
                }
                iQCaptureApplication.CaptureBuffer.Resize(actualAcquisitionPoint * 2);
                Keysight.NativeMemory.Arrays.NativeArray.CopyFrom(iQCaptureApplication.CaptureBuffer, normalizedIQRawData, 0, 0, actualAcquisitionPoint * 2, false);
                iQCaptureApplication.IQDataTable["DataFloat"] = iQCaptureApplication.CaptureBuffer;
            }
            Resume();

        }

        /// <summary>
        /// Absolute comparison within 1e-6: 0.1 and 0.1000005 count as equal, while 0.1 and 0.1001
        /// do not. Calc_Impairment uses it to merge reference points.
        /// </summary>
        public bool FloatEqual(float fA, float fB)
        {
            float v = Math.Abs(fA - fB);
            if (v < 1e-6f)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// After the base swap-in, the valid microwave path settings are refreshed from the current
        /// implemented-path table.
        /// </summary>
        protected override void SwappedIn()
        {
            base.SwappedIn();
            var implementedPath = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, implementedPath);
        }
        #endregion
    }
}
