/*
 * Adds DTMB-specific behaviour to the channel power measurement through the RFSpectrum,
 * ShoulderAtten and SpectrumMask views. Each view keeps its own stored sweep settings, and these
 * are swapped in and out of the live parameters whenever the view selection changes. After each
 * sweep, DoProcessResultsForVideoApps branches on the current view. It either runs the spectrum
 * mask engine or computes shoulder attenuation from the trace, then sets pass/fail and the
 * published result lists. RadioStandard_ValueChanged rewrites live and stored settings for BW_6 or
 * BW_8. UpdateMeasReadFetchData serves seven SCPI result indexes from those stored results and
 * returns -999 filler where the current view has no such result.
 */
using System;
using System.Collections;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

using Agilent.Common.MemoryManager;
using BriroDor.InstInterfaces;

using BriroDor.Application;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Measurements;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Data;

namespace BriroDor.Measurements.ChannelPower {
    using TraceType = BriroDor.Types.TraceType;
    /// <summary>
    /// Channel power measurement for MeasMode.DTMB. Per-view settings live in DataDictionary
    /// parameters whose keys end in ForSpecView, ForShouView or ForMaskView. Results live in
    /// NaN-defaulted parameters created by CreateNewStateFactories. Each result is written only by
    /// the branch of DoProcessResultsForVideoApps that matches the current view, so results from a
    /// view that is not selected keep their last values.
    /// </summary>
    public class DTMBChpMeasurement : ChpMeasurement {
        /// <summary>
        /// Hertz taken off half the useful signal bandwidth when
        /// CalculateShoulderAttenuationForDTMB places the inner edge indexes. The left and right
        /// shoulder traces therefore stop 0.5 MHz inside the nominal band edges. For an 8 MHz
        /// signal the edges sit 3.5 MHz either side of center.
        /// </summary>
        private const double REDUNDANCY = 500000;
        /// <summary>
        /// Default shoulder offset in Hz for BW_8, applied in Initialize and in
        /// RadioStandard_ValueChanged. In RadioStandard_ValueChanged the minimum offset becomes 3.5
        /// MHz at the same time.
        /// </summary>
        private const double OFFSETFREQUENCY_8M_BW = 4.2e6;
        /// <summary>
        /// Default shoulder offset for BW_6. RadioStandard_ValueChanged sets a 2.5 MHz minimum
        /// together with it.
        /// </summary>
        private const double OFFSETFREQUENCY_6M_BW = 3.2e6;

        /// <summary>
        /// Pass limit for the Exciter device type: the overall shoulder attenuation must be at or
        /// below this value. For example, -50 passes and -45 fails.
        /// </summary>
        private const double SHOULDER_ATTEN_LIMIT_EXCITER = -48;
        /// <summary>
        /// Pass limit for Transmitter and for any device type value other than Exciter. A result of
        /// -40 passes here (-40 &lt;= -36) but would fail the Exciter limit.
        /// </summary>
        private const double SHOULDER_ATTEN_LIMIT_TRANSMITTER = -36;

        /// <summary>
        /// Set false when the mask view cannot give a result, which happens for any radio BW other
        /// than BW_8 or for device type Exciter. While it is false, queries 6 and 7 of
        /// UpdateMeasReadFetchData return only -999.
        /// </summary>
        private IBooleanParameter m_resultIsAvailableForDVB;

        /// <summary>
        /// Three lists for failed mask points: index 0 holds frequencies, 1 absolute powers and 2
        /// relative powers. ScpiIndex7ResultsForDTMB reads the first m_NumOfFailedPoints entries of
        /// each, so every list must hold at least that many values.
        /// </summary>
        private SAListParameterArray<double> m_SpecMaskFailPointsDataObjects;
        /// <summary>
        /// Number of failed mask points exposed to queries. It is reset to 0 whenever the mask
        /// passes or is not evaluated.
        /// </summary>
        private IIntParameter m_NumOfFailedPoints;
        /// <summary>
        /// Reused buffers behind the three failed-point lists. GetResultsForMaskViewInDTMB
        /// reallocates them only when the failed count differs from their current length.
        /// </summary>
        private double[] m_failedPointsFreqArray;
        private double[] m_failedPointsPWRArray;
        private double[] m_failedPointsRelPWRArray;

        /// <summary>
        /// User switch for the mask line. In the SpectrumMask view it is copied straight into
        /// m_activatePassFail.
        /// </summary>
        private IBooleanParameter m_maskLineState;
        /// <summary>
        /// Produces the mask line and the pass verdict from the spectrum trace. Its
        /// SpectrumMaskArray, NumOfFailPoints and failed-point arrays are read only after
        /// PerformSpectrumMask has run for the current pass.
        /// </summary>
        private DTMBChpMaskLineEngine m_DTMBChpMaskLineEngine;

        /// <summary>
        /// Offset from center frequency, in Hz, at which each shoulder power is sampled. Its
        /// default and minimum are rewritten whenever the radio BW handler runs.
        /// </summary>
        private IFrequencyParameter m_DTMBShoulderOffsetFreq;
        /// <summary>
        /// Current view selection. DTMBCurrentView_ValueChanged uses PreviousValue to choose which
        /// store to save into and Value to choose which store to load.
        /// </summary>
        private IEnumParameter m_DTMBCurrentView;
        /// <summary>
        /// Radio BW and device type from mode setup. Both are null outside MeasMode.DTMB, as set in
        /// BindModeSetupDataObjectsForEachMode.
        /// </summary>
        private IEnumParameter m_DTMBRadioBW;
        /// <summary>
        /// Nominal signal bandwidth used to place the shoulder trace edges.
        /// RadioStandard_ValueChanged sets it to 6 MHz for BW_6 and to 8 MHz for BW_8.
        /// </summary>
        private IFrequencyParameter m_DTMBUsefulSignalBW;
        private IEnumParameter m_DTMBDeviceType;

        /// <summary>
        /// One-entry list parameters for the left and right shoulder traces. Index 0 is filled from
        /// the lower and upper spec segments on every ShoulderAtten pass that reaches the
        /// calculation.
        /// </summary>
        private SAListParameterArray<float> m_DTMBLeftShoulderTraceDataObjects;
        private SAListParameterArray<float> m_DTMBRightShoulderTraceDataObjects;
        /// <summary>
        /// Two-entry list parameter. Only index 1 is written in this class, and it holds the mask
        /// line copied from the mask engine.
        /// </summary>
        private SAListParameterArray<float> m_DTMBSpecMaskTraceDataObjects;

        /// <summary>
        /// Working buffers. PrepareResources sizes them for the maximum sweep point count, and they
        /// are later resized to the slice of the trace that each result needs.
        /// </summary>
        private ArraySegmentEx<float> m_lowerSpecArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_lowerAssistantLineArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_lowerMixMaxArraySegment = new ArraySegmentEx<float>();

        private ArraySegmentEx<float> m_upperSpecArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_upperAssistantLineArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_upperMixMaxArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_maskArraySegment = new ArraySegmentEx<float>();

        /// <summary>
        /// Shoulder results. Each one starts as NaN and stays NaN until
        /// CalculateShoulderAttenuationForDTMB runs with both shoulder indexes inside the trace.
        /// </summary>
        private IDoubleParameter m_overallShouAttenResult;
        private IDoubleParameter m_lowerShouAttenResult;
        private IDoubleParameter m_upperShouAttenResult;
        private IAmplitudeParameter m_lowerMaxShouPowerResult;
        private IDoubleParameter m_lowerMaxShouFreqResult;
        private IAmplitudeParameter m_upperMaxShouPowerResult;
        private IDoubleParameter m_upperMaxShouFreqResult;
        private IDoubleParameter m_lowerEdgeFreqResult;
        private IDoubleParameter m_lowerEdgePowerResult;
        private IDoubleParameter m_upperEdgeFreqResult;
        private IDoubleParameter m_upperEdgePowerResult;

        private IDoubleParameter m_lowerParallelLineBeginFreq;
        private IDoubleParameter m_lowerParallelLineBeginPower;
        private IDoubleParameter m_lowerParallelLineEndFreq;
        private IDoubleParameter m_lowerParallelLineEndPower;
        private IDoubleParameter m_lowerParallelLineMidFreq;
        private IDoubleParameter m_lowerParallelLineMidPower;

        private IDoubleParameter m_upperParallelLineBeginFreq;
        private IDoubleParameter m_upperParallelLineBeginPower;
        private IDoubleParameter m_upperParallelLineEndFreq;
        private IDoubleParameter m_upperParallelLineEndPower;
        private IDoubleParameter m_upperParallelLineMidFreq;
        private IDoubleParameter m_upperParallelLineMidPower;

        private DTMBChpMarkerDataHandler m_markerDataHandler;
        private DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;
        /// <summary>
        /// Returns the handler created near the end of Initialize; it is null before Initialize has
        /// run.
        /// </summary>
        public DTMBChpMarkerDataHandler MarkerDataHandler {
            get {
                return m_markerDataHandler;
            }
        }

        /// <summary>
        /// The base constructor runs first, so ScpiName, DataDictionary and ParentApplication
        /// already come from it here. SCPI read/fetch is set up with 7 sub-nodes, each answered
        /// through UpdateMeasReadFetchData.
        /// </summary>
        public DTMBChpMeasurement(IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode)
            : base(parent, measConfig, measMode) {
            _measReadFetch = new MeasReadFetch(ScpiName, 7/*total sub-nodes count*/, false/*onlyBackward*/, new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer(DataDictionary, ParentApplication.ApplicationInfo.ScpiName);

            // Channel plan data gets its own serializer, registered under
            // DataContainerType.ChannelPower beside the result serializer that
            // ConstructMeasResults adds.
            DataSerializers.Add(DataContainerType.ChannelPower, m_ChanPlanSerializer);
        }

        #region implement mandatory inherited methods
        /// <summary>
        /// Registers the result serializer with the state property names it stores for each result.
        /// ShoulderOffsetFrequency and View Selection are the DTMB-specific entries next to the
        /// common sweep, filter and unit settings.
        /// </summary>
        protected override void ConstructMeasResults() {
            string[] stateProperties = new string[]{"Center Frequency", "Span", "Internal Preamp", "Internal Preamp Band", "Detector", 
                                                    "Trace Type", "Resolution Band Width", "Resolution Bandwidth Shape", 
                                                    "Video Bandwidth", "Average Number", "Average State", "Average Mode", "Integ BW", "IFGainAuto", "IFGain",
                                                    "RRC Filter State", "RRC Filter BW", "RRC Filter Alpha", "PSD Unit","TriggerSource",
                                                    "Sweep Time", "Sweep Time Auto", "Auto Sweep Time Rules", "Sweep Points", "Y Axis Unit", "Impedance","ShoulderOffsetFrequency", "View Selection"};
            DTMBChpMeasResultSerializer serializer = new DTMBChpMeasResultSerializer(SyncRoot, stateProperties, DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "CHP");
            DataSerializers.Add(DataContainerType.MeasResult, serializer);
        }

        /// <summary>
        /// Stores MeasMode.DTMB in m_ampcorEnabledMeasMode for the base class to use.
        /// </summary>
        protected override void SetAmpCorrEnabledMode() {
			m_ampcorEnabledMeasMode = MeasMode.DTMB;
        }
        #endregion method

        #region method
        /// <summary>
        /// Builds the DTMB parameters in a fixed order. State factories and per-view defaults come
        /// first, then CreateNewStateFactories, then base.Initialize, then lookups and handlers
        /// that need the filled dictionary. The Size assignments further down dereference list
        /// parameters that CreateNewStateFactories creates. The marker handler is initialized last,
        /// after its state factory has been added.
        /// </summary>
        protected override void Initialize() {
            StateFactoryManager stateFactoryManager = new StateFactoryManager(DataDictionary, ScpiExtender);
            stateFactoryManager.Add(new DVBCommonStateFactory(DataDictionary), true);
            stateFactoryManager.Add(new DVBChpCommonStateFactory(), true);
            stateFactoryManager.Add(new DTMBChpStateFactory(MeasMode.DTMB), true);

            // Defaults for the RFSpectrum store: 10 MHz span, RMS detector with detector state
            // false, 2001 points, and 3.9 kHz RBW with RBW state false. VBW is 39 kHz with VBW
            // state true, integration bandwidth is 8 MHz, and the RRC filter is off with 7.56 MHz
            // bandwidth and alpha 0.05.
            IFrequencyParameter spanForSpecView = DataDictionary.SafeGet<IFrequencyParameter>("SpanForSpecView");
            IEnumParameter detForSpecView = DataDictionary.SafeGet<IEnumParameter>("DetectorForSpecView");
            IBooleanParameter detStateForSpecView = DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForSpecView");
            IEnumParameter traceTypeForSpecView = DataDictionary.SafeGet<IEnumParameter>("TraceTypeForSpecView");
            IIntParameter sweepPointsForSpecView = DataDictionary.SafeGet<IIntParameter>("SweepPointsForSpecView");
            IFrequencyParameter resBwForSpecView = DataDictionary.SafeGet<IFrequencyParameter>("ResBWForSpecView");
            IBooleanParameter resBwStateForSpecView = DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForSpecView");
            IFrequencyParameter vbwForSpecView = DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForSpecView");
            IBooleanParameter vbwStateForSpecView = DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForSpecView");
            IFrequencyParameter inteBwForSpecView = DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForSpecView");
            IBooleanParameter rrcFilterOnOffForSpecView = DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForSpecView");
            IFrequencyParameter rrcFilterBwForSpecView = DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForSpecView");
            IDoubleParameter rrfFilterAlphaForSpecView = DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForSpecView");
            spanForSpecView.DefaultValue = 10e6;
            detForSpecView.DefaultValue = Detector.RMS;
            detStateForSpecView.DefaultValue = false;
            traceTypeForSpecView.DefaultValue = TraceType.Clear;
            sweepPointsForSpecView.DefaultValue = 2001;
            resBwForSpecView.DefaultValue = 3.9e3;
            resBwStateForSpecView.DefaultValue = false;
            vbwForSpecView.DefaultValue = 39000;
            vbwStateForSpecView.DefaultValue = true;
            inteBwForSpecView.DefaultValue = 8.0e6;
            rrcFilterOnOffForSpecView.DefaultValue = false;
            rrcFilterBwForSpecView.DefaultValue = 7.56e6;
            rrfFilterAlphaForSpecView.DefaultValue = 0.05;

            // The ShoulderAtten store differs from the spectrum store in three ways: 4001 sweep
            // points, 3 kHz RBW, and a 3 kHz VBW with VBW state false. At the 10 MHz span this
            // gives CalculateShoulderAttenuationForDTMB 2500 Hz per point, against 5000 Hz with
            // 2001 points.
            IFrequencyParameter spanForShouView = DataDictionary.SafeGet<IFrequencyParameter>("SpanForShouView");
            IEnumParameter detForShouView = DataDictionary.SafeGet<IEnumParameter>("DetectorForShouView");
            IBooleanParameter detStateForShouView = DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForShouView");
            IEnumParameter traceTypeForShouView = DataDictionary.SafeGet<IEnumParameter>("TraceTypeForShouView");
            IIntParameter sweepPointsForShouView = DataDictionary.SafeGet<IIntParameter>("SweepPointsForShouView");
            IFrequencyParameter resBwForShouView = DataDictionary.SafeGet<IFrequencyParameter>("ResBWForShouView");
            IBooleanParameter resBwStateForShouView = DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForShouView");
            IFrequencyParameter vbwForShouView = DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForShouView");
            IBooleanParameter vbwStateForShouView = DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForShouView");
            IFrequencyParameter inteBwForShouView = DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForShouView");
            IBooleanParameter rrcFilterOnOffForShouView = DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForShouView");
            IFrequencyParameter rrcFilterBwForShouView = DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForShouView");
            IDoubleParameter rrfFilterAlphaForShouView = DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForShouView");
            spanForShouView.DefaultValue = 10e6;
            detForShouView.DefaultValue = Detector.RMS;
            detStateForShouView.DefaultValue = false;
            traceTypeForShouView.DefaultValue = TraceType.Clear;
            sweepPointsForShouView.DefaultValue = 4001;
            resBwForShouView.DefaultValue = 3.0e3;
            resBwStateForShouView.DefaultValue = false;
            vbwForShouView.DefaultValue = 3e3;
            vbwStateForShouView.DefaultValue = false;
            inteBwForShouView.DefaultValue = 8.0e6;
            rrcFilterOnOffForShouView.DefaultValue = false;
            rrcFilterBwForShouView.DefaultValue = 7.56e6;
            rrfFilterAlphaForShouView.DefaultValue = 0.05;

            // Mask store: RRC filter on with 7.56 MHz bandwidth and alpha 0.05, and integration
            // bandwidth equal to that filter bandwidth. The sweep settings otherwise match the
            // spectrum store.
            IFrequencyParameter spanForMaskView = DataDictionary.SafeGet<IFrequencyParameter>("SpanForMaskView");
            spanForMaskView.DefaultValue = 10e6;
            IEnumParameter detForMaskView = DataDictionary.SafeGet<IEnumParameter>("DetectorForMaskView");
            IBooleanParameter detStateForMaskView = DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForMaskView");
            IEnumParameter traceTypeForMaskView = DataDictionary.SafeGet<IEnumParameter>("TraceTypeForMaskView");
            IIntParameter sweepPointsForMaskView = DataDictionary.SafeGet<IIntParameter>("SweepPointsForMaskView");
            IFrequencyParameter resBwForMaskView = DataDictionary.SafeGet<IFrequencyParameter>("ResBWForMaskView");
            IBooleanParameter resBwStateForMaskView = DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForMaskView");
            IFrequencyParameter vbwForMaskView = DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForMaskView");
            IBooleanParameter vbwStateForMaskView = DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForMaskView");
            IFrequencyParameter inteBwForMaskView = DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForMaskView");
            IBooleanParameter rrcFilterOnOffForMaskView = DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForMaskView");
            IFrequencyParameter rrcFilterBwForMaskView = DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForMaskView");
            IDoubleParameter rrcFilterAlphaForMaskView = DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForMaskView");
            // This 24 MHz replaces the 10 MHz written right after the lookup above. It matches the
            // minimum span that DoProcessResultsForVideoApps enforces in the SpectrumMask view.
            spanForMaskView.DefaultValue = 24e6;
            detForMaskView.DefaultValue = Detector.RMS;
            detStateForMaskView.DefaultValue = false;
            traceTypeForMaskView.DefaultValue = TraceType.Clear;
            sweepPointsForMaskView.DefaultValue = 2001;
            resBwForMaskView.DefaultValue = 3.9e3;
            resBwStateForMaskView.DefaultValue = false;
            vbwForMaskView.DefaultValue = 39000;
            vbwStateForMaskView.DefaultValue = true;
            inteBwForMaskView.DefaultValue = 7.56e6;
            rrcFilterOnOffForMaskView.DefaultValue = true;
            rrcFilterBwForMaskView.DefaultValue = 7.56e6;
            rrcFilterAlphaForMaskView.DefaultValue = 0.05;

            // Must run before the Size assignments below, which dereference the list parameters
            // this call creates.
            CreateNewStateFactories();

            base.Initialize();
            // After base.Initialize, the shoulder offset parameter is bound to its SCPI command
            // and query and starts at the BW_8 default. RadioStandard_ValueChanged later moves its
            // default and minimum with the radio BW.
            m_DTMBShoulderOffsetFreq = DataDictionary.SafeGet<IFrequencyParameter>("ShoulderOffsetFrequency");
            ScpiExtender.SetScpiCommand(m_DTMBShoulderOffsetFreq, "[:SENSe]:CHPower:SHOUlder:OFFSet:FREQuency");
            ScpiExtender.SetScpiQuery(m_DTMBShoulderOffsetFreq, "[:SENSe]:CHPower:SHOUlder:OFFSet:FREQuency");
            m_DTMBShoulderOffsetFreq.DefaultValue = OFFSETFREQUENCY_8M_BW;
            m_DTMBShoulderOffsetFreq.Value = m_DTMBShoulderOffsetFreq.DefaultValue;

            // On each view change, the handler saves the live sweep settings into the outgoing
            // view's store and loads the incoming view's store.
            m_DTMBCurrentView = DataDictionary["View Selection"] as IEnumParameter;
            m_DTMBCurrentView.ValueChanged += new EventHandler(DTMBCurrentView_ValueChanged);


            // Detector auto state starts false. Every per-view DetectorState default is false as
            // well, and RadioStandard_ValueChanged sets it false again.
            m_DetectorTypeAutoMan.Value = false;

            m_maskLineState = DataDictionary.SafeGet<IBooleanParameter>("MaskLineState");
            m_DTMBChpMaskLineEngine = new DTMBChpMaskLineEngine();

            // Each shoulder trace list has one entry. The mask trace list has two entries, and
            // only index 1 is written. The failed-point list has three entries: frequency,
            // absolute power and relative power.
            m_DTMBLeftShoulderTraceDataObjects.Size = 1;
            m_DTMBRightShoulderTraceDataObjects.Size = 1;
            m_DTMBSpecMaskTraceDataObjects.Size = 2;

            m_SpecMaskFailPointsDataObjects.Size = 3;

            // The handler and its state factory receive the same MARKER_NUM and DataDictionary.
            // Initialize is called on the handler only after the factory has been added to the
            // manager.
            m_markerDataHandler = new DTMBChpMarkerDataHandler(MeasMode.DTMB, DTMBChpMarkerDataHandler.MARKER_NUM, DataDictionary);
            stateFactoryManager.Add(
                new DTMBChpMarkerParamsStateFactory(
                    this,
                    DTMBChpMarkerDataHandler.MARKER_NUM,
                    m_markerDataHandler,
                    ScpiName,
                    DataDictionary), true);
            m_markerDataHandler.Initialize();
        }

        /// <summary>
        /// After base binding, Radio BW and Device Type are looked up only in MeasMode.DTMB; in
        /// other modes both fields are null. RadioStandard_ValueChanged checks m_DTMBRadioBW for
        /// null before using it. A radio BW change calls RadioStandard_ValueChanged.
        /// </summary>
        protected override void BindModeSetupDataObjectsForEachMode() {
            base.BindModeSetupDataObjectsForEachMode();

            //DTMB Settings
            if ((MeasMode)m_measMode.Value == MeasMode.DTMB) {
                m_DTMBRadioBW = DataDictionary.SafeGet<IEnumParameter>("Radio BW");
                m_DTMBDeviceType = DataDictionary.SafeGet<IEnumParameter>("Device Type");
            } else {
                m_DTMBRadioBW = null;
                m_DTMBDeviceType = null;
            }

            if (null != m_DTMBRadioBW) {
                m_DTMBRadioBW.ValueChanged += new EventHandler(RadioStandard_ValueChanged);
            }
        }

        /// <summary>
        /// Creates the DTMB-only parameters and sets their keys, defaults and save/recall types.
        /// Result parameters use TransientMeasSetup, allow NaN and default to NaN, so a value never
        /// computed stays NaN. Trace lists and the failed-point data use InstState.
        /// </summary>
        private void CreateNewStateFactories() {
            //Result
            m_resultIsAvailableForDVB = new BooleanParameter();
            m_resultIsAvailableForDVB.Key = "ResultIsAvailableForDVB";
            m_resultIsAvailableForDVB.DefaultValue = true;
            m_resultIsAvailableForDVB.SaveRecallType = SaveRecallTypes.TransientMeasSetup;

            m_SpecMaskFailPointsDataObjects = new SAListParameterArray<double>();
            m_SpecMaskFailPointsDataObjects.Key = "SpecMaskFailedPoints";
            m_SpecMaskFailPointsDataObjects.SaveRecallType = SaveRecallTypes.InstState;

            // The default of 10 applies only until the first mask pass.
            // DoProcessResultsForVideoApps and GetResultsForMaskViewInDTMB then overwrite it with
            // 0 or with the engine's count.
            m_NumOfFailedPoints = new IntParameter();
            m_NumOfFailedPoints.Key = "NumOfFailedPoints";
            m_NumOfFailedPoints.DefaultValue = 10;
            m_NumOfFailedPoints.Value = m_NumOfFailedPoints.DefaultValue;
            m_NumOfFailedPoints.SaveRecallType = SaveRecallTypes.InstState;

            m_DTMBLeftShoulderTraceDataObjects = new SAListParameterArray<float>();
            m_DTMBLeftShoulderTraceDataObjects.Key = "DTMBLeftViewShoulderTrace";
            m_DTMBLeftShoulderTraceDataObjects.SaveRecallType = SaveRecallTypes.InstState;

            m_DTMBRightShoulderTraceDataObjects = new SAListParameterArray<float>();
            m_DTMBRightShoulderTraceDataObjects.Key = "DTMBRightViewShoulderTrace";
            m_DTMBRightShoulderTraceDataObjects.SaveRecallType = SaveRecallTypes.InstState;

            m_DTMBSpecMaskTraceDataObjects = new SAListParameterArray<float>();
            m_DTMBSpecMaskTraceDataObjects.Key = "DTMBMaskViewTraceArray";
            m_DTMBSpecMaskTraceDataObjects.SaveRecallType = SaveRecallTypes.InstState;



            // NaN is explicitly allowed and is set as both default and current value, so an
            // unmeasured result is distinguishable from 0. ScpiIndex3ResultsForDTMB returns these
            // values unchanged apart from unit conversion of the two powers.
            m_overallShouAttenResult = new DoubleParameter();
            m_overallShouAttenResult.Key = "OverallShouAttenResult";
            m_overallShouAttenResult.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_overallShouAttenResult.NanAllowed = true;
            m_overallShouAttenResult.DefaultValue = double.NaN;
            m_overallShouAttenResult.Value = m_overallShouAttenResult.DefaultValue;
            m_lowerShouAttenResult = new DoubleParameter();
            m_lowerShouAttenResult.Key = "LowerShouAttenResult";
            m_lowerShouAttenResult.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_lowerShouAttenResult.NanAllowed = true;
            m_lowerShouAttenResult.DefaultValue = double.NaN;
            m_lowerShouAttenResult.Value = m_lowerShouAttenResult.DefaultValue;
            m_upperShouAttenResult = new DoubleParameter();
            m_upperShouAttenResult.Key = "UpperShouAttenResult";
            m_upperShouAttenResult.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_upperShouAttenResult.NanAllowed = true;
            m_upperShouAttenResult.DefaultValue = double.NaN;
            m_upperShouAttenResult.Value = m_upperShouAttenResult.DefaultValue;

            // The maximum shoulder powers are amplitude parameters formatted in dBm.
            // MappingYAxisUnitParam later links them to the Y axis unit and impedance.
            m_lowerMaxShouPowerResult = new AmplitudeParameter();
            m_lowerMaxShouPowerResult.Key = "LowerMaxShouPowerResult";
            m_lowerMaxShouPowerResult.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_lowerMaxShouPowerResult.FormatString = "{0:F2}dBm";
            m_lowerMaxShouPowerResult.NanAllowed = true;
            m_lowerMaxShouPowerResult.DefaultValue = double.NaN;
            m_lowerMaxShouPowerResult.Value = m_lowerMaxShouPowerResult.DefaultValue;
            m_lowerMaxShouFreqResult = new DoubleParameter();
            m_lowerMaxShouFreqResult.Key = "LowerMaxShouFreqResult";
            m_lowerMaxShouFreqResult.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_lowerMaxShouFreqResult.NanAllowed = true;
            m_lowerMaxShouFreqResult.DefaultValue = double.NaN;
            m_lowerMaxShouFreqResult.Value = m_lowerMaxShouFreqResult.DefaultValue;

            m_upperMaxShouPowerResult = new AmplitudeParameter();
            m_upperMaxShouPowerResult.Key = "UpperMaxShouPowerResult";
            m_upperMaxShouPowerResult.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_upperMaxShouPowerResult.FormatString = "{0:F2}dBm";
            m_upperMaxShouPowerResult.NanAllowed = true;
            m_upperMaxShouPowerResult.DefaultValue = double.NaN;
            m_upperMaxShouPowerResult.Value = m_upperMaxShouPowerResult.DefaultValue;
            m_upperMaxShouFreqResult = new DoubleParameter();
            m_upperMaxShouFreqResult.Key = "UpperMaxShouFreqResult";
            m_upperMaxShouFreqResult.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_upperMaxShouFreqResult.NanAllowed = true;
            m_upperMaxShouFreqResult.DefaultValue = double.NaN;
            m_upperMaxShouFreqResult.Value = m_upperMaxShouFreqResult.DefaultValue;
            // CalculateShoulderAttenuationForDTMB sets both edge power results to the same
            // center-point power.
            m_lowerEdgePowerResult = new DoubleParameter();
            m_lowerEdgePowerResult.Key = "LowerEdgePowerResult";
            m_lowerEdgePowerResult.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_lowerEdgePowerResult.NanAllowed = true;
            m_lowerEdgePowerResult.DefaultValue = double.NaN;
            m_lowerEdgePowerResult.Value = m_lowerEdgePowerResult.DefaultValue;
            m_lowerEdgeFreqResult = new DoubleParameter();
            m_lowerEdgeFreqResult.Key = "LowerEdgeFreqResult";
            m_lowerEdgeFreqResult.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_lowerEdgeFreqResult.NanAllowed = true;
            m_lowerEdgeFreqResult.DefaultValue = double.NaN;
            m_lowerEdgeFreqResult.Value = m_lowerEdgeFreqResult.DefaultValue;
            m_upperEdgePowerResult = new DoubleParameter();
            m_upperEdgePowerResult.Key = "UpperEdgePowerResult";
            m_upperEdgePowerResult.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_upperEdgePowerResult.NanAllowed = true;
            m_upperEdgePowerResult.DefaultValue = double.NaN;
            m_upperEdgePowerResult.Value = m_upperEdgePowerResult.DefaultValue;
            m_upperEdgeFreqResult = new DoubleParameter();
            m_upperEdgeFreqResult.Key = "UpperEdgeFreqResult";
            m_upperEdgeFreqResult.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_upperEdgeFreqResult.NanAllowed = true;
            m_upperEdgeFreqResult.DefaultValue = double.NaN;
            m_upperEdgeFreqResult.Value = m_upperEdgeFreqResult.DefaultValue;

            m_lowerParallelLineBeginPower = new DoubleParameter();
            m_lowerParallelLineBeginPower.Key = "LowerParallelLineBeginPower";
            m_lowerParallelLineBeginPower.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_lowerParallelLineBeginPower.NanAllowed = true;
            m_lowerParallelLineBeginPower.DefaultValue = double.NaN;
            m_lowerParallelLineBeginPower.Value = m_lowerParallelLineBeginPower.DefaultValue;
            m_lowerParallelLineBeginFreq = new DoubleParameter();
            m_lowerParallelLineBeginFreq.Key = "LowerParallelLineBeginFreq";
            m_lowerParallelLineBeginFreq.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_lowerParallelLineBeginFreq.NanAllowed = true;
            m_lowerParallelLineBeginFreq.DefaultValue = double.NaN;
            m_lowerParallelLineBeginFreq.Value = m_lowerParallelLineBeginFreq.DefaultValue;

            m_lowerParallelLineEndPower = new DoubleParameter();
            m_lowerParallelLineEndPower.Key = "LowerParallelLineEndPower";
            m_lowerParallelLineEndPower.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_lowerParallelLineEndPower.NanAllowed = true;
            m_lowerParallelLineEndPower.DefaultValue = double.NaN;
            m_lowerParallelLineEndPower.Value = m_lowerParallelLineEndPower.DefaultValue;
            m_lowerParallelLineEndFreq = new DoubleParameter();
            m_lowerParallelLineEndFreq.Key = "LowerParallelLineEndFreq";
            m_lowerParallelLineEndFreq.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_lowerParallelLineEndFreq.NanAllowed = true;
            m_lowerParallelLineEndFreq.DefaultValue = double.NaN;
            m_lowerParallelLineEndFreq.Value = m_lowerParallelLineEndFreq.DefaultValue;

            m_lowerParallelLineMidPower = new DoubleParameter();
            m_lowerParallelLineMidPower.Key = "LowerParallelLineMidPower";
            m_lowerParallelLineMidPower.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_lowerParallelLineMidPower.NanAllowed = true;
            m_lowerParallelLineMidPower.DefaultValue = double.NaN;
            m_lowerParallelLineMidPower.Value = m_lowerParallelLineMidPower.DefaultValue;
            m_lowerParallelLineMidFreq = new DoubleParameter();
            m_lowerParallelLineMidFreq.Key = "LowerParallelLineMidFreq";
            m_lowerParallelLineMidFreq.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_lowerParallelLineMidFreq.NanAllowed = true;
            m_lowerParallelLineMidFreq.DefaultValue = double.NaN;
            m_lowerParallelLineMidFreq.Value = m_lowerParallelLineMidFreq.DefaultValue;

            m_upperParallelLineBeginPower = new DoubleParameter();
            m_upperParallelLineBeginPower.Key = "UpperParallelLineBeginPower";
            m_upperParallelLineBeginPower.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_upperParallelLineBeginPower.NanAllowed = true;
            m_upperParallelLineBeginPower.DefaultValue = double.NaN;
            m_upperParallelLineBeginPower.Value = m_upperParallelLineBeginPower.DefaultValue;
            m_upperParallelLineBeginFreq = new DoubleParameter();
            m_upperParallelLineBeginFreq.Key = "UpperParallelLineBeginFreq";
            m_upperParallelLineBeginFreq.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_upperParallelLineBeginFreq.NanAllowed = true;
            m_upperParallelLineBeginFreq.DefaultValue = double.NaN;
            m_upperParallelLineBeginFreq.Value = m_upperParallelLineBeginFreq.DefaultValue;

            m_upperParallelLineEndPower = new DoubleParameter();
            m_upperParallelLineEndPower.Key = "UpperParallelLineEndPower";
            m_upperParallelLineEndPower.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_upperParallelLineEndPower.NanAllowed = true;
            m_upperParallelLineEndPower.DefaultValue = double.NaN;
            m_upperParallelLineEndPower.Value = m_upperParallelLineEndPower.DefaultValue;
            m_upperParallelLineEndFreq = new DoubleParameter();
            m_upperParallelLineEndFreq.Key = "UpperParallelLineEndFreq";
            m_upperParallelLineEndFreq.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_upperParallelLineEndFreq.NanAllowed = true;
            m_upperParallelLineEndFreq.DefaultValue = double.NaN;
            m_upperParallelLineEndFreq.Value = m_upperParallelLineEndFreq.DefaultValue;

            m_upperParallelLineMidPower = new DoubleParameter();
            m_upperParallelLineMidPower.Key = "UpperParallelLineMidPower";
            m_upperParallelLineMidPower.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_upperParallelLineMidPower.NanAllowed = true;
            m_upperParallelLineMidPower.DefaultValue = double.NaN;
            m_upperParallelLineMidPower.Value = m_upperParallelLineMidPower.DefaultValue;
            m_upperParallelLineMidFreq = new DoubleParameter();
            m_upperParallelLineMidFreq.Key = "UpperParallelLineMidFreq";
            m_upperParallelLineMidFreq.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
            m_upperParallelLineMidFreq.NanAllowed = true;
            m_upperParallelLineMidFreq.DefaultValue = double.NaN;
            m_upperParallelLineMidFreq.Value = m_upperParallelLineMidFreq.DefaultValue;

            

            //DTMB Mode
            m_DTMBUsefulSignalBW = new FrequencyParameter();
            m_DTMBUsefulSignalBW.Key = "DTMBUsefulSignalBW";
            m_DTMBUsefulSignalBW.FormatString = "{0:A5}Hz";
            m_DTMBUsefulSignalBW.DefaultValue = 8.0e6;
            m_DTMBUsefulSignalBW.Value = m_DTMBUsefulSignalBW.DefaultValue;
            m_DTMBUsefulSignalBW.AllowReentrantCalls = true;
            m_DTMBUsefulSignalBW.StepProvider = new BriroDor.Measurements.ThreePPDStepProvider();
            m_DTMBUsefulSignalBW.RpgProvider = new BriroDor.Measurements.DigitStepProvider(3);
            m_DTMBUsefulSignalBW.SaveRecallType = SaveRecallTypes.TransientMeasSetup;
        }

        /// <summary>
        /// Empty override, so the base implementation is not called. Markers are instead set up by
        /// DTMBChpMarkerParamsStateFactory and DTMBChpMarkerDataHandler in Initialize.
        /// </summary>
        protected override void ConnectWithScpiAndSaveRecallMarker() {
        }

        /// <summary>
        /// Links the Y reference value and both maximum shoulder power results to the current Y
        /// axis unit and impedance.
        /// </summary>
        protected override void MappingYAxisUnitParam() {
            base.MappingYAxisUnitParam();

            IAmplitudeUnitParameter yUnit = (IAmplitudeUnitParameter)DataDictionary["Y Axis Unit"];
            IImpedanceParameter impedance = (IImpedanceParameter)DataDictionary["Impedance"];
            // Relinking happens only when both the unit and the impedance parameter are non-null;
            // otherwise the amplitude parameters keep their previous unit and impedance.
            if (yUnit != null && impedance != null) {
                IAmplitudeParameter param = DataDictionary.SafeGet<IAmplitudeParameter>("YRefValue");
                param.AmplitudeUnit = yUnit;
                param.Impedance = impedance;
                param = DataDictionary.SafeGet<IAmplitudeParameter>("LowerMaxShouPowerResult");
                param.AmplitudeUnit = yUnit;
                param.Impedance = impedance;
                param = DataDictionary.SafeGet<IAmplitudeParameter>("UpperMaxShouPowerResult");
                param.AmplitudeUnit = yUnit;
                param.Impedance = impedance;
            }
        }

        /// <summary>
        /// Mode-dependent defaults are applied through SetDefaultValues on this measurement's own
        /// DataDictionary.
        /// </summary>
        protected override void SetModeDependentDefaultValue() {
            SetDefaultValues(DataDictionary);
        }

        /// <summary>
        /// For each shared sweep parameter, sets the default and then copies it into the current
        /// value. Afterwards the live settings are: averaging 20, integration bandwidth 8 MHz, span
        /// 10 MHz, RBW 4 kHz with auto off, and VBW 40 kHz with auto on. The RRC filter is 7.56 MHz
        /// with alpha 0.05 and off, there are 2001 points, and detector auto is off.
        /// </summary>
        private void SetDefaultValues(IDataDictionary dictionary) {
            dictionary.SafeGet<IIntParameter>("Average Number").DefaultValue = 20;
            dictionary.SafeGet<IIntParameter>("Average Number").Value = dictionary.SafeGet<IIntParameter>("Average Number").DefaultValue;
            dictionary.SafeGet<IFrequencyParameter>("Integ BW").DefaultValue = 8e6;
            dictionary.SafeGet<IFrequencyParameter>("Integ BW").Value = dictionary.SafeGet<IFrequencyParameter>("Integ BW").DefaultValue;
            dictionary.SafeGet<IFrequencyParameter>("Span").DefaultValue = 10e6;
            dictionary.SafeGet<IFrequencyParameter>("Span").Value = dictionary.SafeGet<IFrequencyParameter>("Span").DefaultValue;
            dictionary.SafeGet<IFrequencyParameter>("Resolution Band Width").DefaultValue = 4e3;
            dictionary.SafeGet<IFrequencyParameter>("Resolution Band Width").Value = dictionary.SafeGet<IFrequencyParameter>("Resolution Band Width").DefaultValue;
            dictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto").DefaultValue = false;
            dictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto").Value = dictionary.SafeGet<IBooleanParameter>("Resolution Bandwidth Auto").DefaultValue;
            dictionary.SafeGet<IFrequencyParameter>("Video Bandwidth").DefaultValue = 40e3;
            dictionary.SafeGet<IFrequencyParameter>("Video Bandwidth").Value = dictionary.SafeGet<IFrequencyParameter>("Video Bandwidth").DefaultValue;
            dictionary.SafeGet<IBooleanParameter>("Video Bandwidth Auto").DefaultValue = true;
            dictionary.SafeGet<IBooleanParameter>("Video Bandwidth Auto").Value = dictionary.SafeGet<IBooleanParameter>("Video Bandwidth Auto").DefaultValue;
            dictionary.SafeGet<IFrequencyParameter>("RRC Filter BW").DefaultValue = 7.56e6;
            dictionary.SafeGet<IFrequencyParameter>("RRC Filter BW").Value = dictionary.SafeGet<IFrequencyParameter>("RRC Filter BW").DefaultValue;
            dictionary.SafeGet<IDoubleParameter>("RRC Filter Alpha").DefaultValue = 0.05;
            dictionary.SafeGet<IDoubleParameter>("RRC Filter Alpha").Value = dictionary.SafeGet<IDoubleParameter>("RRC Filter Alpha").DefaultValue;
            dictionary.SafeGet<IBooleanParameter>("RRC Filter State").DefaultValue = false;
            dictionary.SafeGet<IBooleanParameter>("RRC Filter State").Value = dictionary.SafeGet<IBooleanParameter>("RRC Filter State").DefaultValue;
            dictionary.SafeGet<IIntParameter>("Sweep Points").DefaultValue = 2001;
            dictionary.SafeGet<IIntParameter>("Sweep Points").Value = dictionary.SafeGet<IIntParameter>("Sweep Points").DefaultValue;
            dictionary.SafeGet<IBooleanParameter>("Detector Auto").DefaultValue = false;
            dictionary.SafeGet<IBooleanParameter>("Detector Auto").Value = dictionary.SafeGet<IBooleanParameter>("Detector Auto").DefaultValue;
        }

        /// <summary>
        /// Dependency rules are added before base.InitDependencyResolver in this order: DVB common
        /// rules, DTMB rules, the view switch rule and the shoulder offset rule. The shoulder
        /// offset rule receives the offset, Span, the useful signal bandwidth and the view
        /// parameter as they are when this method runs.
        /// </summary>
        protected override void InitDependencyResolver() {
            DVBUtilities.AddDependencyInfo(this, _dependencyResolver, DataDictionary);

            DTMBUtilities.AddDependencyInfo(_dependencyResolver, DataDictionary, this);
            _dependencyResolver.Add(new DTMBChpViewSwitchDepInfo(DataDictionary));
            _dependencyResolver.Add(new DTMBShoulderOffsetFrequencyDepInfo(m_DTMBShoulderOffsetFreq, Span, m_DTMBUsefulSignalBW, m_DTMBCurrentView));
            base.InitDependencyResolver();
        }
        #region Mac
        /// <summary>
        /// Only forwards to the base class.
        /// </summary>
        public override void ConstructRelationWithMac(string appName) {
            base.ConstructRelationWithMac(appName);
        }

		/// <summary>
		/// Copies the MAC measurement's status bits into this measurement's status bits before base
		/// processing runs.
		/// </summary>
		protected override void OnMacCompleted(object source, EventArgs e)
        {
            _statusBitsManager.SetStatusBits(MacMeas.StatusBits);
            base.OnMacCompleted(source, e);
        }
        #endregion 
        /// <summary>
        /// Only forwards to the base class; the DTMB work happens in DoProcessResultsForVideoApps.
        /// </summary>
        protected override void OnProcessResults() {
            base.OnProcessResults();
        }

        /// <summary>
        /// Post-sweep processing branches on the current view. SpectrumMask enforces a 24 MHz
        /// minimum span and runs the mask engine. ShoulderAtten enforces a minimum span that
        /// depends on the radio BW, computes shoulder results and tests them against the device
        /// limit. Any other view turns pass/fail off. On every path that does not return early,
        /// Calculate Climits Fail, when present, gets the inverse of the pass status or false.
        /// </summary>
        protected override void DoProcessResultsForVideoApps() {

            bool needNewSetup = false;

            // This flag may be absent, so every branch checks it for null before writing.
            IBooleanParameter limitFailForVideoApp = DataDictionary["Calculate Climits Fail"] as IBooleanParameter;

            if (enumViewSelectDTMB.SpectrumMask == (enumViewSelectDTMB)m_DTMBCurrentView.Value) {

                // A span below 24 MHz means the current trace was taken at a narrower span. The
                // span is raised and the method returns without touching any result, and the next
                // pass finds the span already at 24 MHz or more.
                if (Span.Value < 24e6) {
                    Span.Value = 24e6;
                    needNewSetup = true;
                }

                if (needNewSetup) {
                    return;
                }


                // In this view the mask line switch maps one-to-one onto m_activatePassFail.
                if (m_maskLineState.Value) {
                    m_activatePassFail.Value = true;
                } else {
                    m_activatePassFail.Value = false;
                }
                // The mask applies only to BW_8 and non-Exciter devices. Otherwise a
                // NoResultAvailable status bit with a custom message is raised, the pass status is
                // forced false and the result is flagged unavailable. That flag skips the mask
                // engine below.
                if(((DTMBModeParamStateFactory.enumRadioBW)m_DTMBRadioBW.Value) != DTMBModeParamStateFactory.enumRadioBW.BW_8) {
                    // set no mask for 6M signal
                    Hashtable table = new Hashtable();
                    table.Add(StatusQuestionableIntegrity.NoResultAvailable, "No mask for 6MHz");
                    _statusBitsManager.SetStatusBitsWithCustomMessage(table);
					m_passFailStatus.Value = false;
                    m_resultIsAvailableForDVB.Value = false;
                } else if(((DTMBModeParamStateFactory.enumDeviceType)m_DTMBDeviceType.Value) == DTMBModeParamStateFactory.enumDeviceType.Exciter) {
                    // set no mask for Exciter
                    Hashtable table = new Hashtable();
                    table.Add(StatusQuestionableIntegrity.NoResultAvailable, "No mask for Exciter");
                    _statusBitsManager.SetStatusBitsWithCustomMessage(table);
					m_passFailStatus.Value = false;
                    m_resultIsAvailableForDVB.Value = false;
                } else {
                    // Must be set back to true on every applicable pass, because an earlier pass
                    // with another radio BW or device type may have cleared it.
                    m_resultIsAvailableForDVB.Value = true;
                }

                // The engine receives the trace segment, center, span, channel power, trace
                // length, mechanical attenuation setting and preamp state. It also receives a
                // noise bandwidth equal to m_noiseBwRatio times the RBW. Its return value becomes
                // the pass status.
                if (m_activatePassFail.Value && m_resultIsAvailableForDVB.Value) {
                    IBooleanParameter preampParameter = DataDictionary["Internal Preamp"] as IBooleanParameter;
                    // The trace length is read from the published spectrum trace list, not from
                    // the segment.
                    int traceLength = (m_spectrumTraceDataObjects[0].Value).Length;
                    m_passFailStatus.Value = m_DTMBChpMaskLineEngine.PerformSpectrumMask(m_traceArraySegment, CenterFrequency.Value, Span.Value, m_chpResult.Value, traceLength, (m_noiseBwRatio * m_ResBW.Value), m_MechAtten.Value, preampParameter.Value);

                    if (null != limitFailForVideoApp) {
                        limitFailForVideoApp.Value = !m_passFailStatus.Value;
                    }
                    // Must follow PerformSpectrumMask, because it reads the mask array and the
                    // failed-point data the engine has just produced.
                    GetResultsForMaskViewInDTMB(traceLength);
                } else {
                    if (null != limitFailForVideoApp) {
                        limitFailForVideoApp.Value = false;
                    }

                    // When the mask is not evaluated, the failed count is set to 0 and each list
                    // holds one placeholder value. Query 7 then returns its -999 filler.
                    m_NumOfFailedPoints.Value = 0;
                    m_SpecMaskFailPointsDataObjects[0].Value = new SAListValue<double>(new double[] { -9.99e+08 });
                    m_SpecMaskFailPointsDataObjects[1].Value = new SAListValue<double>(new double[] { -999 });
                    m_SpecMaskFailPointsDataObjects[2].Value = new SAListValue<double>(new double[] { -999 });
                }
            } else if (enumViewSelectDTMB.ShoulderAtten == (enumViewSelectDTMB)m_DTMBCurrentView.Value) {

                // BW_6 gets a 6 MHz minimum span and no pass/fail; every other radio BW value gets
                // 8 MHz and pass/fail on. As in the mask branch, raising the span ends this pass
                // early without computing results.
                DTMBModeParamStateFactory.enumRadioBW radioBW = (DTMBModeParamStateFactory.enumRadioBW)m_DTMBRadioBW.Value;
                if(radioBW != DTMBModeParamStateFactory.enumRadioBW.BW_6) {
                    if(Span.Value < 8e6) {
                        Span.Value = 8e6;
                        needNewSetup = true;
                    }
                    m_activatePassFail.Value = true;
                } else {
                    if (Span.Value < 6e6) {
                        Span.Value = 6e6;
                        needNewSetup = true;
                    }
                    m_activatePassFail.Value = false;
                }
                if (needNewSetup) {
                    return;
                }



                // Shoulder results come from the same trace segment. The point count is taken from
                // the published trace list so the index arithmetic matches the sweep.
                CalculateShoulderAttenuationForDTMB(m_traceArraySegment, CenterFrequency.Value, Span.Value, m_DTMBUsefulSignalBW.Value, m_DTMBShoulderOffsetFreq.Value, m_spectrumTraceDataObjects[0].Value.Length);


                // Both segments are published even if the calculation returned at its range check.
                // In that case they still hold their contents from the last completed calculation.
                m_DTMBLeftShoulderTraceDataObjects[0].Value = ListValueUtil.GetSAListValue(m_lowerSpecArraySegment);
                m_DTMBRightShoulderTraceDataObjects[0].Value = ListValueUtil.GetSAListValue(m_upperSpecArraySegment);

                // The overall attenuation is compared against the device limit. A NaN result makes
                // the <= test false, so an uncomputed result counts as a fail.
                if (m_activatePassFail.Value) {
                    switch ((DTMBModeParamStateFactory.enumDeviceType)m_DTMBDeviceType.Value) {
                        case DTMBModeParamStateFactory.enumDeviceType.Transmitter:
                        default:
                            // For example, -40 passes here because -40 <= -36.
                            if (m_overallShouAttenResult.Value <= SHOULDER_ATTEN_LIMIT_TRANSMITTER) {
                                m_passFailStatus.Value = true;
                            } else {
                                m_passFailStatus.Value = false;
                            }
                            break;
                        case DTMBModeParamStateFactory.enumDeviceType.Exciter:
                            // For example, -40 fails here because -40 > -48; the result needs to
                            // reach -48 or below.
                            if (m_overallShouAttenResult.Value <= SHOULDER_ATTEN_LIMIT_EXCITER) {
                                m_passFailStatus.Value = true;
                            } else {
                                m_passFailStatus.Value = false;
                            }
                            break;
                    }
                    if (null != limitFailForVideoApp) {
                        limitFailForVideoApp.Value = !m_passFailStatus.Value;
                    }
                } else {
                    if (null != limitFailForVideoApp) {
                        limitFailForVideoApp.Value = false;
                    }
                }
            } else {
                // RFSpectrum and any other view value: no pass/fail, and the limit flag is
                // cleared.
                m_activatePassFail.Value = false;
                if (null != limitFailForVideoApp) {
                    limitFailForVideoApp.Value = false;
                }
            }
        }

        /// <summary>
        /// Maps frequency to point index linearly: the center is at (N-1)/2, and an offset f is f
        /// divided by span/(N-1) points, rounded up. With span 10 MHz, N = 4001 and offset 4.2 MHz,
        /// the spacing is 2500 Hz, the center is 2000 and the shoulders are at 320 and 3680. Each
        /// attenuation is shoulder power minus center power. It then copies the trace outside the
        /// edges into the lower and upper segments.
        /// </summary>
        private void CalculateShoulderAttenuationForDTMB(ArraySegmentEx<float> signalSpecTraceArray, double centerFreq, double span, double signalBW, double offsetPointFreq, int numDataPoints) {
            double freqSpacePerPoint = span / (numDataPoints - 1);
            // The center as a fractional index is 2000.0 for 4001 points and 1000.0 for 2001.
            // Every derived index uses Math.Ceiling, so 1000.5 becomes 1001.
            double offsetPointNumPointer = (numDataPoints - 1) / 2.0;
            int cheIndex = (int)(Math.Ceiling(offsetPointNumPointer));
            double lowerMaxD = offsetPointFreq / freqSpacePerPoint;
            double lowerMaxN = offsetPointNumPointer - lowerMaxD;
            int lowerMaxIndex = (int)(Math.Ceiling(lowerMaxN));
            double upperMaxD = offsetPointFreq / freqSpacePerPoint;
            double upperMaxN = offsetPointNumPointer + upperMaxD;
            int upperMaxIndex = (int)(Math.Ceiling(upperMaxN));
            // An offset that reaches past either end of the trace skips the whole calculation,
            // leaving every result and both segments unchanged. With span 8 MHz and 4001 points
            // (2000 Hz per point), a 4.2 MHz offset is 2100 points, so the lower index is -100 and
            // nothing is updated.
            if (lowerMaxIndex < 0 || upperMaxIndex > numDataPoints - 1) {
                return;
            }

            double lowerMaxShouPower = signalSpecTraceArray[lowerMaxIndex];
            m_lowerMaxShouPowerResult.Value = lowerMaxShouPower;
            // Reported shoulder frequencies are exactly center ± offset, not the frequency of the
            // rounded-up index.
            m_lowerMaxShouFreqResult.Value = centerFreq - offsetPointFreq;

            double upperMaxShouPower = signalSpecTraceArray[upperMaxIndex];
            m_upperMaxShouPowerResult.Value = upperMaxShouPower;
            m_upperMaxShouFreqResult.Value = centerFreq + offsetPointFreq;

            double centerPower = signalSpecTraceArray[cheIndex];

            // Both edge power results take the center-point power.
            m_lowerEdgePowerResult.Value = centerPower;
			m_upperEdgePowerResult.Value = centerPower;
            
            m_lowerShouAttenResult.Value = lowerMaxShouPower - centerPower;
            m_upperShouAttenResult.Value = upperMaxShouPower - centerPower;
            // Keeps the larger of the two attenuations, which is the less negative one when both
            // are negative. With lower -42 and upper -38 the overall result is -38.
            if (m_lowerShouAttenResult.Value >= m_upperShouAttenResult.Value) {
                m_overallShouAttenResult.Value = m_lowerShouAttenResult.Value;
            } else {
                m_overallShouAttenResult.Value = m_upperShouAttenResult.Value;
            }

            // Edges lie (signalBW/2 - REDUNDANCY) from center. For 8 MHz at 2500 Hz per point that
            // is 3.5 MHz, or 1400 points, giving a lower edge of 600 and an upper edge of 3400.
            double signalBWPointNumPointer = offsetPointNumPointer - (signalBW / 2 - REDUNDANCY) / freqSpacePerPoint;
            double anotherSignalBWPointNumPointer = offsetPointNumPointer + (signalBW / 2 - REDUNDANCY) / freqSpacePerPoint;
            int lowerEdgeIndex = (int)(Math.Ceiling(signalBWPointNumPointer));
            int upperEdgeIndex = (int)(Math.Ceiling(anotherSignalBWPointNumPointer));

            // The lower segment covers indexes 0 through lowerEdgeIndex inclusive, which is 601
            // points in the example.
            int lowerArraySize = lowerEdgeIndex + 1;
            if (null == m_lowerSpecArraySegment || m_lowerSpecArraySegment.Length != lowerArraySize) {
                m_lowerSpecArraySegment.Resize(lowerArraySize);
            }

            for (int i = 0; i < lowerArraySize; i++) {
                m_lowerSpecArraySegment[i] = signalSpecTraceArray[i];
            }

            // This equals numDataPoints - upperEdgeIndex, covering upperEdgeIndex through the last
            // point. In the example that is 4001 - 3400 = 601 points.
            int upperArraySize = numDataPoints - 1 - (upperEdgeIndex - 1);
            if (null == m_upperSpecArraySegment || m_upperSpecArraySegment.Length != upperArraySize) {
                m_upperSpecArraySegment.Resize(upperArraySize);
            }
            for (int i = 0; i < upperArraySize; i++) {
                m_upperSpecArraySegment[i] = signalSpecTraceArray[upperEdgeIndex + i];
            }
        }

        /// <summary>
        /// Publishes the mask line and the failed-point lists after PerformSpectrumMask. On a pass
        /// the count is 0 and the lists hold placeholders. On a fail, the engine's count and arrays
        /// are copied into the reused buffers, which are resized only when the count changes.
        /// </summary>
        private void GetResultsForMaskViewInDTMB(int traceLength) {

            // Copies the engine's mask array into m_maskArraySegment and publishes it at index 1,
            // whether the mask passed or failed.
            m_DTMBSpecMaskTraceDataObjects[1].Value = ListValueUtil.CopyAndGetSAListValue(m_DTMBChpMaskLineEngine.SpectrumMaskArray, m_maskArraySegment);

            if (m_passFailStatus.Value) {

                this.m_NumOfFailedPoints.Value = 0;
                this.m_SpecMaskFailPointsDataObjects[0].Value = new SAListValue<double>(new double[] { -9.99e+08 });
                this.m_SpecMaskFailPointsDataObjects[1].Value = new SAListValue<double>(new double[] { -999 });
                this.m_SpecMaskFailPointsDataObjects[2].Value = new SAListValue<double>(new double[] { -999 });

                return;
            }


            // The engine's count fixes the length of all three lists, and ScpiIndex7ResultsForDTMB
            // indexes each list up to this count.
            this.m_NumOfFailedPoints.Value = m_DTMBChpMaskLineEngine.NumOfFailPoints;

            if (null == m_failedPointsFreqArray || m_failedPointsFreqArray.Length != this.m_NumOfFailedPoints.Value) {
                m_failedPointsFreqArray = new double[this.m_NumOfFailedPoints.Value];
            }
            // When an engine array is null the copy is skipped. The buffer then keeps whatever it
            // held, or zeros if it was just allocated.
            if (null != m_DTMBChpMaskLineEngine.FailedPointsFreqArray) {
                for (int i = 0; i < this.m_NumOfFailedPoints.Value; i++) {
                    m_failedPointsFreqArray[i] = m_DTMBChpMaskLineEngine.FailedPointsFreqArray[i];
                }
            }
            this.m_SpecMaskFailPointsDataObjects[0].Value = new SAListValue<double>(m_failedPointsFreqArray);


            if (null == m_failedPointsPWRArray || m_failedPointsPWRArray.Length != this.m_NumOfFailedPoints.Value) {
                m_failedPointsPWRArray = new double[this.m_NumOfFailedPoints.Value];
            }
            if (null != m_DTMBChpMaskLineEngine.FailedPointsPowerArray) {
                for (int i = 0; i < this.m_NumOfFailedPoints.Value; i++) {
                    m_failedPointsPWRArray[i] = m_DTMBChpMaskLineEngine.FailedPointsPowerArray[i];
                }
            }
            this.m_SpecMaskFailPointsDataObjects[1].Value = new SAListValue<double>(m_failedPointsPWRArray);


            if (null == m_failedPointsRelPWRArray || m_failedPointsRelPWRArray.Length != this.m_NumOfFailedPoints.Value) {
                m_failedPointsRelPWRArray = new double[this.m_NumOfFailedPoints.Value];
            }
            if (null != m_DTMBChpMaskLineEngine.FailedPointsRelPWRArray) {
                for (int i = 0; i < this.m_NumOfFailedPoints.Value; i++) {
                    m_failedPointsRelPWRArray[i] = m_DTMBChpMaskLineEngine.FailedPointsRelPWRArray[i];
                }
            }
            this.m_SpecMaskFailPointsDataObjects[2].Value = new SAListValue<double>(m_failedPointsRelPWRArray);
        }


        /// <summary>
        /// After the base preset, the radio BW handler runs again so that the BW-specific spans,
        /// filters and offsets replace the preset values.
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e) {
            base.OnPresetted(sender, e);
            RadioStandard_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// After the base presetting step, every per-view store returns to its default. Later view
        /// switches then load defaults rather than settings from before the preset.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e) {
            base.OnPresetting(sender, e);
            ResetSpecialMeasurementParameterForDTMB();
        }

        /// <summary>
        /// Clears the mask engine's reference to its mask array before the base class releases the
        /// remaining resources.
        /// </summary>
        public override void ReleaseResources() {
            m_DTMBChpMaskLineEngine.SpectrumMaskArray = null;

            base.ReleaseResources();
        }

        /// <summary>
        /// Each working segment is allocated for the maximum sweep point count and then given
        /// length 0. The code that fills a segment later sets the length it needs.
        /// </summary>
        public override void PrepareResources() {
            base.PrepareResources();

            // Allocate trace array memory for the points count
            AllocSegment(m_lowerSpecArraySegment, (int)m_SweepPoints.MaxValue);
            m_lowerSpecArraySegment.Resize(0);

            // Allocate trace array memory for the points count
            AllocSegment(m_lowerAssistantLineArraySegment, (int)m_SweepPoints.MaxValue);
            m_lowerAssistantLineArraySegment.Resize(0);

            // Allocate trace array memory for the points count
            AllocSegment(m_lowerMixMaxArraySegment, (int)m_SweepPoints.MaxValue);
            m_lowerMixMaxArraySegment.Resize(0);

            // Allocate trace array memory for the points count
            AllocSegment(m_upperSpecArraySegment, (int)m_SweepPoints.MaxValue);
            m_upperSpecArraySegment.Resize(0);

            // Allocate trace array memory for the points count
            AllocSegment(m_upperAssistantLineArraySegment, (int)m_SweepPoints.MaxValue);
            m_upperAssistantLineArraySegment.Resize(0);

            // Allocate trace array memory for the points count
            AllocSegment(m_upperMixMaxArraySegment, (int)m_SweepPoints.MaxValue);
            m_upperMixMaxArraySegment.Resize(0);


            // Allocate trace array memory for the points count
            AllocSegment(m_maskArraySegment, (int)m_SweepPoints.MaxValue);
            m_maskArraySegment.Resize(0);
            

            // When the unit conversion parameter exists, its format string becomes {0:A4} followed
            // by the amplitude unit it has at this moment.
            if (DataDictionary.Contains("UnitConversionForYAxisUnit")) {
                IAmplitudeParameter yAxisUnitConv = DataDictionary.SafeGet<IAmplitudeParameter>("UnitConversionForYAxisUnit");
                yAxisUnitConv.FormatString = "{0:A4}" + ((IAmplitudeBaseParameter)yAxisUnitConv).AmplitudeUnit;
            }
        }
        #endregion method
        #region event handler
        /// <summary>
        /// Swaps sweep settings when the view changes: the live settings go into the store of the
        /// view being left, then the store of the new view is loaded. Span, detector, trace type,
        /// points, RBW, VBW, integration bandwidth and RRC settings are all covered, each with its
        /// auto or on/off state.
        /// </summary>
        private void DTMBCurrentView_ValueChanged(object sender, EventArgs e) {

            // Does nothing outside MeasMode.DTMB.
            if (((MeasMode)(m_measMode.Value)) != MeasMode.DTMB) {
                return;
            }

            if (null == m_DTMBCurrentView) {
                return;
            }

            // isDeferResolve is true only when this call started the deferral, and only then does
            // it call Resolve at the end. If a caller had already deferred resolution, that caller
            // decides when the rules are resolved.
            bool isDeferResolve = !_dependencyResolver.IsDeferResolve;
            if (isDeferResolve) {
                _dependencyResolver.DeferResolve();
            }

            // Backup the parameters 
            switch ((enumViewSelectDTMB)m_DTMBCurrentView.PreviousValue) {
                case enumViewSelectDTMB.RFSpectrum:
                default:
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForSpecView").Value = m_DetectorTypeAutoMan.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForSpecView").Value = Span.Value;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForSpecView").Value = m_DetectorType.Value;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForSpecView").Value = m_TraceType.Value;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForSpecView").Value = m_SweepPoints.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForSpecView").Value = m_ResBW.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForSpecView").Value = m_ResBWAutoMan.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForSpecView").Value = m_videoBw.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForSpecView").Value = m_videoBwAutoMan.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForSpecView").Value = m_IntegBW.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForSpecView").Value = m_RRCFilterOnOff.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForSpecView").Value = m_RRCFilterBW.Value;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForSpecView").Value = m_RRCFilterAlpha.Value;
                    break;
                case enumViewSelectDTMB.ShoulderAtten:
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForShouView").Value = m_DetectorTypeAutoMan.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForShouView").Value = Span.Value;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForShouView").Value = m_DetectorType.Value;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForShouView").Value = m_TraceType.Value;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForShouView").Value = m_SweepPoints.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForShouView").Value = m_ResBW.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForShouView").Value = m_ResBWAutoMan.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForShouView").Value = m_videoBw.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForShouView").Value = m_videoBwAutoMan.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForShouView").Value = m_IntegBW.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForShouView").Value = m_RRCFilterOnOff.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForShouView").Value = m_RRCFilterBW.Value;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForShouView").Value = m_RRCFilterAlpha.Value;
                    break;
                case enumViewSelectDTMB.SpectrumMask:
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForMaskView").Value = m_DetectorTypeAutoMan.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForMaskView").Value = Span.Value;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForMaskView").Value = m_DetectorType.Value;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForMaskView").Value = m_TraceType.Value;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForMaskView").Value = m_SweepPoints.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForMaskView").Value = m_ResBW.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForMaskView").Value = m_ResBWAutoMan.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForMaskView").Value = m_videoBw.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForMaskView").Value = m_videoBwAutoMan.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForMaskView").Value = m_IntegBW.Value;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForMaskView").Value = m_RRCFilterOnOff.Value;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForMaskView").Value = m_RRCFilterBW.Value;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForMaskView").Value = m_RRCFilterAlpha.Value;
                    break;
            }

            // Restore the parameters
            switch ((enumViewSelectDTMB)m_DTMBCurrentView.Value) {

                case enumViewSelectDTMB.RFSpectrum:
                default:
                    m_DetectorTypeAutoMan.Value = DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForSpecView").Value;
                    m_DetectorType.Value = DataDictionary.SafeGet<IEnumParameter>("DetectorForSpecView").Value;
                    m_TraceType.Value = DataDictionary.SafeGet<IEnumParameter>("TraceTypeForSpecView").Value;
                    m_SweepPoints.Value = DataDictionary.SafeGet<IIntParameter>("SweepPointsForSpecView").Value;
                    m_ResBW.Value = DataDictionary.SafeGet<IFrequencyParameter>("ResBWForSpecView").Value;
                    m_ResBWAutoMan.Value = DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForSpecView").Value;
                    m_videoBw.Value = DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForSpecView").Value;
                    m_videoBwAutoMan.Value = DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForSpecView").Value;
                    m_IntegBW.Value = DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForSpecView").Value;
                    // The span minimum is set from the newly loaded integration bandwidth before
                    // the stored span is applied. This way the stored span is set under the new
                    // view's lower bound, not the old one.
                    Span.MinValue = m_IntegBW.Value;
                    Span.Value = DataDictionary.SafeGet<IFrequencyParameter>("SpanForSpecView").Value;
                    m_RRCFilterOnOff.Value = DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForSpecView").Value;
                    m_RRCFilterBW.Value = DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForSpecView").Value;
                    m_RRCFilterAlpha.Value = DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForSpecView").Value;
                    break;

                case enumViewSelectDTMB.ShoulderAtten:
                    m_DetectorTypeAutoMan.Value = DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForShouView").Value;
                    m_DetectorType.Value = DataDictionary.SafeGet<IEnumParameter>("DetectorForShouView").Value;
                    m_TraceType.Value = DataDictionary.SafeGet<IEnumParameter>("TraceTypeForShouView").Value;
                    m_SweepPoints.Value = DataDictionary.SafeGet<IIntParameter>("SweepPointsForShouView").Value;
                    m_ResBW.Value = DataDictionary.SafeGet<IFrequencyParameter>("ResBWForShouView").Value;
                    m_ResBWAutoMan.Value = DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForShouView").Value;
                    m_videoBw.Value = DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForShouView").Value;
                    m_videoBwAutoMan.Value = DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForShouView").Value;
                    m_IntegBW.Value = DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForShouView").Value;
                    Span.MinValue = m_IntegBW.Value;
                    Span.Value = DataDictionary.SafeGet<IFrequencyParameter>("SpanForShouView").Value;
                    m_RRCFilterOnOff.Value = DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForShouView").Value;
                    m_RRCFilterBW.Value = DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForShouView").Value;
                    m_RRCFilterAlpha.Value = DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForShouView").Value;
                    break;

                case enumViewSelectDTMB.SpectrumMask:
                    m_DetectorTypeAutoMan.Value = DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForMaskView").Value;
                    m_DetectorType.Value = DataDictionary.SafeGet<IEnumParameter>("DetectorForMaskView").Value;
                    m_TraceType.Value = DataDictionary.SafeGet<IEnumParameter>("TraceTypeForMaskView").Value;
                    m_SweepPoints.Value = DataDictionary.SafeGet<IIntParameter>("SweepPointsForMaskView").Value;
                    m_ResBW.Value = DataDictionary.SafeGet<IFrequencyParameter>("ResBWForMaskView").Value;
                    m_ResBWAutoMan.Value = DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForMaskView").Value;
                    m_videoBw.Value = DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForMaskView").Value;
                    m_videoBwAutoMan.Value = DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForMaskView").Value;
                    m_IntegBW.Value = DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForMaskView").Value;
                    Span.MinValue = m_IntegBW.Value;
                    Span.Value = DataDictionary.SafeGet<IFrequencyParameter>("SpanForMaskView").Value;
                    m_RRCFilterOnOff.Value = DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForMaskView").Value;
                    m_RRCFilterBW.Value = DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForMaskView").Value;
                    m_RRCFilterAlpha.Value = DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForMaskView").Value;
                    break;
            }

            // Dependency rules resolve once, after every setting of the new view is in place.
            if (isDeferResolve) {
                _dependencyResolver.Resolve();
            }
        }
        #endregion event handler
        #region method
        /// <summary>
        /// Returns the spectrum, shoulder and mask stores to the defaults assigned in Initialize.
        /// </summary>
        private void ResetSpecialMeasurementParameterForDTMB() {
            DataDictionary.SafeGet<IFrequencyParameter>("SpanForSpecView").Value = DataDictionary.SafeGet<IFrequencyParameter>("SpanForSpecView").DefaultValue;
            DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForSpecView").Value = DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForSpecView").DefaultValue;
            DataDictionary.SafeGet<IEnumParameter>("DetectorForSpecView").Value = DataDictionary.SafeGet<IEnumParameter>("DetectorForSpecView").DefaultValue;
            DataDictionary.SafeGet<IEnumParameter>("TraceTypeForSpecView").Value = DataDictionary.SafeGet<IEnumParameter>("TraceTypeForSpecView").DefaultValue;
            DataDictionary.SafeGet<IIntParameter>("SweepPointsForSpecView").Value = DataDictionary.SafeGet<IIntParameter>("SweepPointsForSpecView").DefaultValue;
            DataDictionary.SafeGet<IFrequencyParameter>("ResBWForSpecView").Value = DataDictionary.SafeGet<IFrequencyParameter>("ResBWForSpecView").DefaultValue;
            DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForSpecView").Value = DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForSpecView").DefaultValue;
            DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForSpecView").Value = DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForSpecView").DefaultValue;
            DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForSpecView").Value = DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForSpecView").DefaultValue;
            DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForSpecView").Value = DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForSpecView").DefaultValue;
            DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForSpecView").Value = DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForSpecView").DefaultValue;
            DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForSpecView").Value = DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForSpecView").DefaultValue;
            DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForSpecView").Value = DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForSpecView").DefaultValue;

            DataDictionary.SafeGet<IFrequencyParameter>("SpanForShouView").Value = DataDictionary.SafeGet<IFrequencyParameter>("SpanForShouView").DefaultValue;
            DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForShouView").Value = DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForShouView").DefaultValue;
            DataDictionary.SafeGet<IEnumParameter>("DetectorForShouView").Value = DataDictionary.SafeGet<IEnumParameter>("DetectorForShouView").DefaultValue;
            DataDictionary.SafeGet<IEnumParameter>("TraceTypeForShouView").Value = DataDictionary.SafeGet<IEnumParameter>("TraceTypeForShouView").DefaultValue;
            DataDictionary.SafeGet<IIntParameter>("SweepPointsForShouView").Value = DataDictionary.SafeGet<IIntParameter>("SweepPointsForShouView").DefaultValue;
            DataDictionary.SafeGet<IFrequencyParameter>("ResBWForShouView").Value = DataDictionary.SafeGet<IFrequencyParameter>("ResBWForShouView").DefaultValue;
            DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForShouView").Value = DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForShouView").DefaultValue;
            DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForShouView").Value = DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForShouView").DefaultValue;
            DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForShouView").Value = DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForShouView").DefaultValue;
            DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForShouView").Value = DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForShouView").DefaultValue;
            DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForShouView").Value = DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForShouView").DefaultValue;
            DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForShouView").Value = DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForShouView").DefaultValue;
            DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForShouView").Value = DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForShouView").DefaultValue;

            DataDictionary.SafeGet<IFrequencyParameter>("SpanForMaskView").Value = DataDictionary.SafeGet<IFrequencyParameter>("SpanForMaskView").DefaultValue;
            DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForMaskView").Value = DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForMaskView").DefaultValue;
            DataDictionary.SafeGet<IEnumParameter>("DetectorForMaskView").Value = DataDictionary.SafeGet<IEnumParameter>("DetectorForMaskView").DefaultValue;
            DataDictionary.SafeGet<IEnumParameter>("TraceTypeForMaskView").Value = DataDictionary.SafeGet<IEnumParameter>("TraceTypeForMaskView").DefaultValue;
            DataDictionary.SafeGet<IIntParameter>("SweepPointsForMaskView").Value = DataDictionary.SafeGet<IIntParameter>("SweepPointsForMaskView").DefaultValue;
            DataDictionary.SafeGet<IFrequencyParameter>("ResBWForMaskView").Value = DataDictionary.SafeGet<IFrequencyParameter>("ResBWForMaskView").DefaultValue;
            DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForMaskView").Value = DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForMaskView").DefaultValue;
            DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForMaskView").Value = DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForMaskView").DefaultValue;
            DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForMaskView").Value = DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForMaskView").DefaultValue;
            DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForMaskView").Value = DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForMaskView").DefaultValue;
            DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForMaskView").Value = DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForMaskView").DefaultValue;
            DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForMaskView").Value = DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForMaskView").DefaultValue;
            DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForMaskView").Value = DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForMaskView").DefaultValue;
        }

        /// <summary>
        /// Applies settings that depend on the radio BW to the live sweep and to all three view
        /// stores, so later view switches load values consistent with that BW. BW_6 uses 6 MHz
        /// signal bandwidth, 5.67 MHz RRC and a 3.2 MHz offset (minimum 2.5 MHz). BW_8 uses 8 MHz,
        /// 7.56 MHz and 4.2 MHz (minimum 3.5 MHz). Other values change nothing.
        /// </summary>
        public override void RadioStandard_ValueChanged(object sender, EventArgs e) {

            if (((MeasMode)(m_measMode.Value)) != MeasMode.DTMB) {
                return;
            }

            if (null == m_DTMBRadioBW) {
                return;
            }

            // Uses the same deferral rule as DTMBCurrentView_ValueChanged.
            bool isDeferResolve = !_dependencyResolver.IsDeferResolve;
            if (isDeferResolve) {
                _dependencyResolver.DeferResolve();
            }

            switch ((DTMBModeParamStateFactory.enumRadioBW)m_DTMBRadioBW.Value) {
                case DTMBModeParamStateFactory.enumRadioBW.BW_6:
                    m_DTMBUsefulSignalBW.Value = 6.0e6;
                    m_DetectorTypeAutoMan.Value = false;
                    // Setting the 2.5 MHz minimum first means the 3.2 MHz value is never assigned
                    // while the BW_8 minimum of 3.5 MHz is still in force.
                    m_DTMBShoulderOffsetFreq.MinValue = 2.5e6;
                    m_DTMBShoulderOffsetFreq.DefaultValue = OFFSETFREQUENCY_6M_BW;
                    m_DTMBShoulderOffsetFreq.Value = m_DTMBShoulderOffsetFreq.DefaultValue;
                    m_RRCFilterBW.Value = 5.67e+6;
                    m_RRCFilterAlpha.Value = 0.05;
                    // Live settings follow the current view. The mask view gets RRC on,
                    // integration bandwidth equal to the RRC bandwidth and a 24 MHz span. The
                    // other views get RRC off, the full 6 MHz integration bandwidth and a 10 MHz
                    // span.
                    if (enumViewSelectDTMB.SpectrumMask == (enumViewSelectDTMB)m_DTMBCurrentView.Value) {
                        m_RRCFilterOnOff.Value = true;
                        m_IntegBW.Value = 5.67e+6;
                        Span.Value = 24e6;
                    } else {
                        m_RRCFilterOnOff.Value = false;
                        m_IntegBW.Value = 6.0e6;
                        Span.Value = 10e6;
                    }
                    // The shoulder view gets its 4001-point sweep with 3 kHz RBW and VBW and VBW
                    // state false. Other views get 2001 points, 3.9 kHz RBW and 39 kHz VBW with
                    // state true.
                    if (enumViewSelectDTMB.ShoulderAtten == (enumViewSelectDTMB)m_DTMBCurrentView.Value) {
                        m_SweepPoints.Value = 4001;
                        m_ResBW.Value = 3.0e+3;
                        m_ResBWAutoMan.Value = false;
                        m_videoBw.Value = 3.0e+3;
                        m_videoBwAutoMan.Value = false;
                        m_DetectorType.Value = Detector.RMS;
                        m_TraceType.Value = TraceType.Clear;
                    } else {
                        m_SweepPoints.Value = 2001;
                        m_ResBW.Value = 3.9e+3;
                        m_ResBWAutoMan.Value = false;
                        m_videoBw.Value = 39.0e+3;
                        m_videoBwAutoMan.Value = true;
                        m_DetectorType.Value = Detector.RMS;
                        m_TraceType.Value = TraceType.Clear;
                    }
                    // Each chained assignment writes the same value to every store in its chain.
                    // Together these lines put the BW_6 values into all three stores, matching
                    // what the live settings above got for each view.
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForSpecView").Value = DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForShouView").Value = 6.0e+6;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForMaskView").Value = 5.67e+6;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForSpecView").Value = DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForShouView").Value = 5.67e+6;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForMaskView").Value = 5.67e+6;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForSpecView").Value = DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForMaskView").Value = true;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForSpecView").Value = DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForShouView").Value = DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForMaskView").Value = 0.05;

                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForSpecView").Value = DataDictionary.SafeGet<IFrequencyParameter>("SpanForShouView").Value = 10.0e+6;
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForMaskView").Value = 24e6;
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForSpecView").Value = 3.9e+3;
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForShouView").Value = 3.0e+3;
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForMaskView").Value = 3.9e+3;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForSpecView").Value = DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForShouView").Value = DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForMaskView").Value = false;
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForSpecView").Value = 39.0e+3;
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForShouView").Value = 3.0e+3;
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForMaskView").Value = 39.0e+3;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForSpecView").Value = DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForMaskView").Value = true;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForShouView").Value = false;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForSpecView").Value = DataDictionary.SafeGet<IIntParameter>("SweepPointsForMaskView").Value = 2001;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForShouView").Value = 4001;
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForSpecView").Value = DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForShouView").Value = DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForMaskView").Value = false;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForSpecView").Value = DataDictionary.SafeGet<IEnumParameter>("DetectorForShouView").Value = DataDictionary.SafeGet<IEnumParameter>("DetectorForMaskView").Value = Detector.RMS;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForSpecView").Value = DataDictionary.SafeGet<IEnumParameter>("TraceTypeForShouView").Value = DataDictionary.SafeGet<IEnumParameter>("TraceTypeForMaskView").Value = TraceType.Clear;
                    // Sweep time auto is set to true for both radio BW values.
                    m_SweepTimeAutoMan.Value = true;

                    break;
                case DTMBModeParamStateFactory.enumRadioBW.BW_8:
                    m_DTMBUsefulSignalBW.Value = 8.0e6;
                    m_DetectorTypeAutoMan.Value = false;
                    // BW_8 counterpart: the 3.5 MHz minimum is set before the 4.2 MHz default is
                    // applied.
                    m_DTMBShoulderOffsetFreq.MinValue = 3.5e6;
                    m_DTMBShoulderOffsetFreq.DefaultValue = OFFSETFREQUENCY_8M_BW;
                    m_DTMBShoulderOffsetFreq.Value = m_DTMBShoulderOffsetFreq.DefaultValue;
                    m_RRCFilterBW.Value = 7.56e+6;
                    m_RRCFilterAlpha.Value = 0.05;
                    if (enumViewSelectDTMB.SpectrumMask == (enumViewSelectDTMB)m_DTMBCurrentView.Value) {
                        m_RRCFilterOnOff.Value = true;
                        m_IntegBW.Value = 7.56e+6;
                        Span.Value = 24e6;
                    } else {
                        m_RRCFilterOnOff.Value = false;
                        m_IntegBW.Value = 8.0e6;
                        Span.Value = 10e6;
                    }
                    if (enumViewSelectDTMB.ShoulderAtten == (enumViewSelectDTMB)m_DTMBCurrentView.Value) {
                        m_SweepPoints.Value = 4001;
                        m_ResBW.Value = 3.0e+3;
                        m_ResBWAutoMan.Value = false;
                        m_videoBw.Value = 3.0e+3;
                        m_videoBwAutoMan.Value = false;
                        m_DetectorType.Value = Detector.RMS;
                        m_TraceType.Value = TraceType.Clear;
                    } else {
                        m_SweepPoints.Value = 2001;
                        m_ResBW.Value = 3.9e+3;
                        m_ResBWAutoMan.Value = false;
                        m_videoBw.Value = 39.0e+3;
                        m_videoBwAutoMan.Value = true;
                        m_DetectorType.Value = Detector.RMS;
                        m_TraceType.Value = TraceType.Clear;
                    }
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForSpecView").Value = DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForShouView").Value = 8.0e+6;
                    DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForMaskView").Value = 7.56e+6;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForSpecView").Value = DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForShouView").Value = 7.56e+6;
                    DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForMaskView").Value = 7.56e+6;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForSpecView").Value = DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForShouView").Value = false;
                    DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForMaskView").Value = true;
                    DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForSpecView").Value = DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForShouView").Value = DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForMaskView").Value = 0.05;

                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForSpecView").Value = DataDictionary.SafeGet<IFrequencyParameter>("SpanForShouView").Value = 10.0e+6;
                    DataDictionary.SafeGet<IFrequencyParameter>("SpanForMaskView").Value = 24e6;
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForSpecView").Value = 3.9e+3;
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForShouView").Value = 3.0e+3;
                    DataDictionary.SafeGet<IFrequencyParameter>("ResBWForMaskView").Value = 3.9e+3;
                    DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForSpecView").Value = DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForShouView").Value = DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForMaskView").Value = false;
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForSpecView").Value = 39.0e+3;
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForShouView").Value = 3.0e+3;
                    DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForMaskView").Value = 39.0e+3;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForSpecView").Value = DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForMaskView").Value = true;
                    DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForShouView").Value = false;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForSpecView").Value = DataDictionary.SafeGet<IIntParameter>("SweepPointsForMaskView").Value = 2001;
                    DataDictionary.SafeGet<IIntParameter>("SweepPointsForShouView").Value = 4001;
                    DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForSpecView").Value = DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForShouView").Value = DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForMaskView").Value = false;
                    DataDictionary.SafeGet<IEnumParameter>("DetectorForSpecView").Value = DataDictionary.SafeGet<IEnumParameter>("DetectorForShouView").Value = DataDictionary.SafeGet<IEnumParameter>("DetectorForMaskView").Value = Detector.RMS;
                    DataDictionary.SafeGet<IEnumParameter>("TraceTypeForSpecView").Value = DataDictionary.SafeGet<IEnumParameter>("TraceTypeForShouView").Value = DataDictionary.SafeGet<IEnumParameter>("TraceTypeForMaskView").Value = TraceType.Clear;
                    m_SweepTimeAutoMan.Value = true;

                    break;
            }

            if (isDeferResolve) {
                _dependencyResolver.Resolve();
            }
        }
        #endregion method
        /// <summary>
        /// Answers the seven result indexes registered in the constructor; any other index returns
        /// null. Powers are converted from dBm to the Y Axis Unit whenever that parameter exists;
        /// attenuations and frequencies are returned as stored. Indexes tied to a view return a
        /// single -999 when the current view has no such result.
        /// </summary>
        protected override ListValue UpdateMeasReadFetchData(int index) {
            enumViewSelectDTMB viewSelectDTMB;
            switch (index) {
                case 1:// Total Chp and Density
                    // Returns channel power alone, density alone, or both with power first,
                    // depending on m_subNode. m_scpiIndex1 is reused and reallocated only when its
                    // length must switch between 1 and 2.
                    if (m_subNode == MeasReadFetchSubNode.Chpower) {
                        if (null == m_scpiIndex1 || m_scpiIndex1.Length != 1)
                            m_scpiIndex1 = new float[1];
                        if (DataDictionary.Contains("Y Axis Unit")) {
                            m_scpiIndex1[0] = (float)YAxisConversion.ConvertFromDbm(m_chpResult.Value, DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), DataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                        } else {
                            m_scpiIndex1[0] = (float)m_chpResult.Value;
                        }
                    } else if (m_subNode == MeasReadFetchSubNode.Density) {
                        if (null == m_scpiIndex1 || m_scpiIndex1.Length != 1)
                            m_scpiIndex1 = new float[1];
                        if (DataDictionary.Contains("Y Axis Unit")) {
                            m_scpiIndex1[0] = (float)YAxisConversion.ConvertFromDbm(m_psdResult.Value, DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), DataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                        } else {
                            m_scpiIndex1[0] = (float)m_psdResult.Value;
                        }
                    } else {
                        if (null == m_scpiIndex1 || m_scpiIndex1.Length != 2)
                            m_scpiIndex1 = new float[2];

                        if (DataDictionary.Contains("Y Axis Unit")) {
                            m_scpiIndex1[0] = (float)YAxisConversion.ConvertFromDbm(m_chpResult.Value, DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), DataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                            m_scpiIndex1[1] = (float)YAxisConversion.ConvertFromDbm(m_psdResult.Value, DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), DataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                        } else {
                            m_scpiIndex1[0] = (float)m_chpResult.Value;
                            m_scpiIndex1[1] = (float)m_psdResult.Value;
                        }
                    }
                    return new ListValue(m_scpiIndex1);
                // A missing spectrum trace returns a single 0.0 rather than the -999 filler.
                case 2:// RSpectrum trace
                    if (m_spectrumTraceDataObjects[0].Value != null)
                        return m_spectrumTraceDataObjects[0].Value;
                    return new ListValue(0.0);
                // Returns seven shoulder values; ScpiIndex3ResultsForDTMB fixes their order.
                case 3:// Index3 Result        
                    return new ListValue(ScpiIndex3ResultsForDTMB());
                // Left shoulder trace, available only in the ShoulderAtten view and only once the
                // list entry is non-null.
                case 4:// ShouldAtten Left Trace
                    viewSelectDTMB = (enumViewSelectDTMB)m_DTMBCurrentView.Value;
                    switch (viewSelectDTMB) {
                        case enumViewSelectDTMB.RFSpectrum:
                        case enumViewSelectDTMB.SpectrumMask:
                        default:
                            return new ListValue(-999d);
                        case enumViewSelectDTMB.ShoulderAtten:
                            if (null != m_DTMBLeftShoulderTraceDataObjects[0].Value) {
                                return m_DTMBLeftShoulderTraceDataObjects[0].Value;
                            }
                            return new ListValue(-999d);
                    }
                case 5:// ShouldAtten Right Trace
                    viewSelectDTMB = (enumViewSelectDTMB)m_DTMBCurrentView.Value;
                    switch (viewSelectDTMB) {
                        case enumViewSelectDTMB.RFSpectrum:
                        case enumViewSelectDTMB.SpectrumMask:
                        default:
                            return new ListValue(-999d);
                        case enumViewSelectDTMB.ShoulderAtten:
                            if (null != m_DTMBRightShoulderTraceDataObjects[0].Value) {
                                return m_DTMBRightShoulderTraceDataObjects[0].Value;
                            }
                            return new ListValue(-999d);
                    }
                // Mask line, returned only in the SpectrumMask view and only when the mask could
                // be applied.
                case 6:// Spectrum Mask Trace  
                    viewSelectDTMB = (enumViewSelectDTMB)m_DTMBCurrentView.Value;
                    switch (viewSelectDTMB) {
                        case enumViewSelectDTMB.RFSpectrum:
                        case enumViewSelectDTMB.ShoulderAtten:
                        default:
                            return new ListValue(-999d);
                        case enumViewSelectDTMB.SpectrumMask:
                            if (this.m_resultIsAvailableForDVB.Value) {
                                if (m_DTMBSpecMaskTraceDataObjects[1].Value != null) {
                                    return m_DTMBSpecMaskTraceDataObjects[1].Value;
                                }
                                return new ListValue(-999d);
                            }
                            return new ListValue(-999d);
                    }
                // Failed-point triples, returned only when the mask was applicable and failed. A
                // pass or an inapplicable mask gives a single -999.
                case 7:// Index7 Result   
                    if (this.m_resultIsAvailableForDVB.Value) {
                        if (this.m_passFailStatus.Value) {
                            return new ListValue(-999d);
                        }
                        return new ListValue(ScpiIndex7ResultsForDTMB());
                    }
                    return new ListValue(-999d);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns seven values in fixed order: overall, lower and upper attenuation, lower maximum
        /// power, lower frequency, upper maximum power and upper frequency. Only the two powers are
        /// unit-converted. Outside the ShoulderAtten view every slot is -999.
        /// </summary>
        internal double[] ScpiIndex3ResultsForDTMB() {
            int invalidDataForAll = -999;
            double[] frequencyArray3 = new double[7];
            switch ((enumViewSelectDTMB)m_DTMBCurrentView.Value) {
                case enumViewSelectDTMB.RFSpectrum:
                case enumViewSelectDTMB.SpectrumMask:
                default:
                    frequencyArray3[0] = invalidDataForAll;
                    frequencyArray3[1] = invalidDataForAll;
                    frequencyArray3[2] = invalidDataForAll;
                    frequencyArray3[3] = invalidDataForAll;
                    frequencyArray3[4] = invalidDataForAll;
                    frequencyArray3[5] = invalidDataForAll;
                    frequencyArray3[6] = invalidDataForAll;
                    break;
                case enumViewSelectDTMB.ShoulderAtten:
                    if (DataDictionary.Contains("Y Axis Unit")) {
                        frequencyArray3[0] = m_overallShouAttenResult.Value;
                        frequencyArray3[1] = m_lowerShouAttenResult.Value;
                        frequencyArray3[2] = m_upperShouAttenResult.Value;
                        frequencyArray3[3] = YAxisConversion.ConvertFromDbm(m_lowerMaxShouPowerResult.Value, DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), DataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                        frequencyArray3[4] = m_lowerMaxShouFreqResult.Value;
                        frequencyArray3[5] = YAxisConversion.ConvertFromDbm(m_upperMaxShouPowerResult.Value, DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), DataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                        frequencyArray3[6] = m_upperMaxShouFreqResult.Value;
                    } else {
                        frequencyArray3[0] = m_overallShouAttenResult.Value;
                        frequencyArray3[1] = m_lowerShouAttenResult.Value;
                        frequencyArray3[2] = m_upperShouAttenResult.Value;
                        frequencyArray3[3] = m_lowerMaxShouPowerResult.Value;
                        frequencyArray3[4] = m_lowerMaxShouFreqResult.Value;
                        frequencyArray3[5] = m_upperMaxShouPowerResult.Value;
                        frequencyArray3[6] = m_upperMaxShouFreqResult.Value;
                    }
                    break;
            }
            return frequencyArray3;
        }


        /// <summary>
        /// Returns failed points as interleaved triples of frequency, absolute power and relative
        /// power. With 2 failed points the array is f0, p0, r0, f1, p1, r1. Only absolute power is
        /// unit-converted. A count of 0 gives an empty array, and outside SpectrumMask all 3×count
        /// slots are -999.
        /// </summary>
        internal double[] ScpiIndex7ResultsForDTMB() {

            int invalidIntData = -999;
            int numOfOutFailedPoints = this.m_NumOfFailedPoints.Value;
            double[] scpiResult = new double[3 * numOfOutFailedPoints];
            enumViewSelectDTMB viewSelectDTMB = (enumViewSelectDTMB)m_DTMBCurrentView.Value;
            switch (viewSelectDTMB) {
                case enumViewSelectDTMB.RFSpectrum:
                case enumViewSelectDTMB.ShoulderAtten:
                default:
                    for (int i = 0; i < 3 * numOfOutFailedPoints; i++) {
                        scpiResult[i] = invalidIntData;
                    }
                    break;
                case enumViewSelectDTMB.SpectrumMask:
                    for (int i = 0; i < numOfOutFailedPoints; i++) {
                        scpiResult[3 * i] = (double)m_SpecMaskFailPointsDataObjects[0].Value[i];
                    }
                    if (DataDictionary.Contains("Y Axis Unit")) {
                        for (int i = 0; i < numOfOutFailedPoints; i++) {
                            scpiResult[3 * i + 1] = YAxisConversion.ConvertFromDbm((double)m_SpecMaskFailPointsDataObjects[1].Value[i], DataDictionary.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit"), DataDictionary.SafeGet<IImpedanceParameter>("Impedance"));
                        }
                    } else {
                        for (int i = 0; i < numOfOutFailedPoints; i++) {
                            scpiResult[3 * i + 1] = (double)m_SpecMaskFailPointsDataObjects[1].Value[i];
                        }
                    }

                    for (int i = 0; i < numOfOutFailedPoints; i++) {
                        scpiResult[3 * i + 2] = (double)m_SpecMaskFailPointsDataObjects[2].Value[i];
                    }
                    break;
            }
            return scpiResult;
        }

        /// <summary>
        /// Only forwards to the base class.
        /// </summary>
        protected override void ResetMacParametersOnSetup() {
            base.ResetMacParametersOnSetup();
        }
    }
}
