/*
 * Extends the channel power measurement for the digital video mode. The constructor wires SCPI
 * read/fetch to UpdateMeasReadFetchData and registers a channel plan serializer under
 * configurations, and ConstructMeasResults registers a result serializer under results. Initialize
 * registers state factories, seeds defaults for three views (spectrum, shoulder and mask), and
 * runs CreateNewStateFactories and base.Initialize with those defaults in place. After that it
 * hooks view changes, binds the shoulder offset frequencies to SCPI, sizes the trace holders and
 * builds the marker handler. BindModeSetupDataObjectsForEachMode hooks Radio BW changes only while
 * the mode is DigitalVideo.
 */
using System;
using System.Diagnostics;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.MacUtilities;
using BriroDor.Measurements;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Keysight.SA.Hooks;
using Keysight.SA.InstConfInterfaces;
using Keysight.SAPhysics.Interfaces30;
using Xsa.Measurement.Core;
using MeasCore;
using InstConfiguration;


namespace BriroDor.Measurements.ChannelPower
{
    using TraceType = BriroDor.Types.TraceType;
    public partial class DigitalVideoChpMeasurement : ChpMeasurement
    {
        #region Public Properties
        /// <summary>
        /// Gives callers the marker handler that Initialize creates and initializes.
        /// </summary>
        public DigitalVideoChpMarkerDataHandler MarkerDataHandler
        {
            get
            {
                return m_markerDataHandler;
            }
        }
        #endregion

        #region Constructors
        public DigitalVideoChpMeasurement(
            IApplication parent, 
            IMeasConfig measConfig,
            MeasMode measMode) : base(parent, measConfig, measMode)
        {
            // The delegate is called back to supply the list values for read and fetch queries
            // under this measurement's SCPI name.
            _measReadFetch = new MeasReadFetch(ScpiName, 7, false, new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));

            // The cast to the concrete DataDictionary type throws if the dictionary is another
            // implementation. Registering under Configurations keeps channel plans with
            // configuration data rather than with results.
            m_ChanPlanSerializer = new DigitalVideoChanelPlanSerializer((DataDictionary)DataDictionary, ParentApplication.ApplicationInfo.ScpiName);
            DataSerializers.Add(DataContainerType.Configurations, m_ChanPlanSerializer);
        }        
        #endregion

        #region Private Constants
        private const double REDUNDANCY = 500e+3;
        #endregion

        #region ChpMeasurement abstract method overrides
        protected override void ConstructMeasResults()
        {
            // Each entry is a dictionary key used elsewhere in this class, such as "View
            // Selection" and the two shoulder offset names bound in Initialize, so a renamed key
            // must be renamed here too.
            string[] delExcludeNames = {"Center Frequency","Span","Internal Preamp",
                                  "Internal Preamp Band","Detector",
                                  "Trace Type","Resolution Band Width","Resolution Bandwidth Shape",
                                  "Video Bandwidth", "Average Number","Average State",
                                  "Average Mode","Integ BW","IFGainAuto","IFGain","RRC Filter State"
                                  ,"RRC Filter BW","RRC Filter Alpha","PSD Unit","TriggerSource",
                                  "Sweep Time","Sweep Time Auto","Auto Sweep Time Rules","Sweep Points",
                                  "Y Axis Unit", "Impedance", "ShoulderOffsetStartFrequency", "ShoulderOffsetStopFrequency", "View Selection"};

            // The serializer shares SyncRoot with the measurement and is tagged "CHP" along with
            // the application's SCPI name.
            DVBTHChpMeasResultSerializer resLstSerializer = new DVBTHChpMeasResultSerializer(SyncRoot, delExcludeNames, (DataDictionary)DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "CHP");
            DataSerializers.Add(DataContainerType.Results, resLstSerializer);
        }

        protected override void SetAmpCorrEnabledMode()
        {
            // Amplitude corrections are enabled for the DigitalVideo mode in this measurement.
            m_ampcorEnabledMeasMode = MeasMode.DigitalVideo;
        }

        protected override void Initialize()
        {
            // One manager collects every factory added in this method, including the marker
            // factory added at the end.
            StateFactoryManager stateFactories = new StateFactoryManager(DataDictionary, ScpiExtender);

            // Factories are added from the most general to the most specific: common DVB, then DVB
            // channel power, then the DigitalVideo one.
            stateFactories.Add(new DVBCommonStateFactory(DataDictionary), true);
            stateFactories.Add(new DVBChpCommonStateFactory(), true);
            stateFactories.Add(new DigitalVideoChpStateFactory(MeasMode.DigitalVideo), true);
            
            // Every parameter fetched here is dereferenced at once with no null check, so each
            // "...ForSpecView" key must already exist at this point.
            IFrequencyParameter spectrumViewSpan = DataDictionary.SafeGet<IFrequencyParameter>("SpanForSpecView");
            IEnumParameter spectrumViewDetector = DataDictionary.SafeGet<IEnumParameter>("DetectorForSpecView");
            IBooleanParameter spectrumViewDetectorState = DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForSpecView");
            IEnumParameter spectrumViewTraceType = DataDictionary.SafeGet<IEnumParameter>("TraceTypeForSpecView");
            IIntParameter spectrumViewSweepPoints = DataDictionary.SafeGet<IIntParameter>("SweepPointsForSpecView");
            IFrequencyParameter spectrumViewResBW = DataDictionary.SafeGet<IFrequencyParameter>("ResBWForSpecView");
            IBooleanParameter spectrumViewResBWState = DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForSpecView");
            IFrequencyParameter spectrumViewVideoBW = DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForSpecView");
            IBooleanParameter spectrumViewVideoBWState = DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForSpecView");
            IFrequencyParameter spectrumViewIntegBW = DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForSpecView");
            IBooleanParameter spectrumViewRRCFilterOnOff = DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForSpecView");
            IFrequencyParameter spectrumViewRRCFilterBW = DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForSpecView");
            IDoubleParameter spectrumViewRRCFilterAlpha = DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForSpecView");

            // Spectrum view defaults: a 10 MHz span over 2001 points gives 10e6 / 2000 = 5 kHz per
            // point. VBW at 39 kHz is ten times the 3.9 kHz RBW. Integration and RRC bandwidths
            // are both 7.61 MHz.
            spectrumViewSpan.DefaultValue = 10.0e6;
            spectrumViewDetector.DefaultValue = Detector.RmsAverage;
            spectrumViewDetectorState.DefaultValue = false;
            spectrumViewTraceType.DefaultValue = TraceType.ClearWrite;
            spectrumViewSweepPoints.DefaultValue = 2001;
            spectrumViewResBW.DefaultValue = 3900;
            spectrumViewResBWState.DefaultValue = false;
            spectrumViewVideoBW.DefaultValue = 39.0e+3;
            spectrumViewVideoBWState.DefaultValue = true;
            spectrumViewIntegBW.DefaultValue = 7.61e+6;
            spectrumViewRRCFilterOnOff.DefaultValue = false;
            spectrumViewRRCFilterBW.DefaultValue = 7.61e+6;
            spectrumViewRRCFilterAlpha.DefaultValue = 0.22;

            // The shoulder view reads the same set of parameters under "...ForShouView" keys, and
            // they are dereferenced just as directly.
            IFrequencyParameter shoulderViewSpan = DataDictionary.SafeGet<IFrequencyParameter>("SpanForShouView");
            IEnumParameter shoulderViewDetector = DataDictionary.SafeGet<IEnumParameter>("DetectorForShouView");
            IBooleanParameter shoulderViewDetectorState = DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForShouView");
            IEnumParameter shoulderViewTraceType = DataDictionary.SafeGet<IEnumParameter>("TraceTypeForShouView");
            IIntParameter shoulderViewSweepPoints = DataDictionary.SafeGet<IIntParameter>("SweepPointsForShouView");
            IFrequencyParameter shoulderViewResBW = DataDictionary.SafeGet<IFrequencyParameter>("ResBWForShouView");
            IBooleanParameter shoulderViewResBWState = DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForShouView");
            IFrequencyParameter shoulderViewVideoBW = DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForShouView");
            IBooleanParameter shoulderViewVideoBWState = DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForShouView");
            IFrequencyParameter shoulderViewIntegBW = DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForShouView");
            IBooleanParameter shoulderViewRRCFilterOnOff = DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForShouView");
            IFrequencyParameter shoulderViewRRCFilterBW = DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForShouView");
            IDoubleParameter shoulderViewRRCFilterAlpha = DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForShouView");

            // Shoulder view defaults differ from the spectrum view: positive peak with max hold,
            // 4001 points over 10 MHz (10e6 / 4000 = 2.5 kHz per point), and VBW equal to RBW at
            // 43 kHz with its state off.
            shoulderViewSpan.DefaultValue = 10.0e6;
            shoulderViewDetector.DefaultValue = Detector.PositivePeak;
            shoulderViewDetectorState.DefaultValue = false;
            shoulderViewTraceType.DefaultValue = TraceType.MaxHold;
            shoulderViewSweepPoints.DefaultValue = 4001;
            shoulderViewResBW.DefaultValue = 43000;
            shoulderViewResBWState.DefaultValue = false;
            shoulderViewVideoBW.DefaultValue = 43.0e+3;
            shoulderViewVideoBWState.DefaultValue = false;
            shoulderViewIntegBW.DefaultValue = 7.61e6;
            shoulderViewRRCFilterOnOff.DefaultValue = false;
            shoulderViewRRCFilterBW.DefaultValue = 7.61e6;
            shoulderViewRRCFilterAlpha.DefaultValue = 0.22;

            // The mask view reads the same set under "...ForMaskView" keys.
            IFrequencyParameter maskViewSpan = DataDictionary.SafeGet<IFrequencyParameter>("SpanForMaskView");
            IEnumParameter maskViewDetector = DataDictionary.SafeGet<IEnumParameter>("DetectorForMaskView");
            IBooleanParameter maskViewDetectorState = DataDictionary.SafeGet<IBooleanParameter>("DetectorStateForMaskView");
            IEnumParameter maskViewTraceType = DataDictionary.SafeGet<IEnumParameter>("TraceTypeForMaskView");
            IIntParameter maskViewSweepPoints = DataDictionary.SafeGet<IIntParameter>("SweepPointsForMaskView");
            IFrequencyParameter maskViewResBW = DataDictionary.SafeGet<IFrequencyParameter>("ResBWForMaskView");
            IBooleanParameter maskViewResBWState = DataDictionary.SafeGet<IBooleanParameter>("ResBWStateForMaskView");
            IFrequencyParameter maskViewVideoBW = DataDictionary.SafeGet<IFrequencyParameter>("VideoBWForMaskView");
            IBooleanParameter maskViewVideoBWState = DataDictionary.SafeGet<IBooleanParameter>("VideoBWStateForMaskView");
            IFrequencyParameter maskViewIntegBW = DataDictionary.SafeGet<IFrequencyParameter>("IntegBWForMaskView");
            IBooleanParameter maskViewRRCFilterOnOff = DataDictionary.SafeGet<IBooleanParameter>("RRCFilterOnOffForMaskView");
            IFrequencyParameter maskViewRRCFilterBW = DataDictionary.SafeGet<IFrequencyParameter>("RRCFilterBWForMaskView");
            IDoubleParameter maskViewRRCFilterAlpha = DataDictionary.SafeGet<IDoubleParameter>("RRCFilterAlphaForMaskView");

            // Mask view defaults match the spectrum view except the span, where 24 MHz over 2001
            // points gives 24e6 / 2000 = 12 kHz per point.
            maskViewSpan.DefaultValue = 24.0e6;
            maskViewDetector.DefaultValue = Detector.RmsAverage;
            maskViewDetectorState.DefaultValue = false;
            maskViewTraceType.DefaultValue = TraceType.ClearWrite;
            maskViewSweepPoints.DefaultValue = 2001;
            maskViewResBW.DefaultValue = 3900;
            maskViewResBWState.DefaultValue = false;
            maskViewVideoBW.DefaultValue = 39.0e+3;
            maskViewVideoBWState.DefaultValue = true;
            maskViewIntegBW.DefaultValue = 7.61e+6;
            maskViewRRCFilterOnOff.DefaultValue = false;
            maskViewRRCFilterBW.DefaultValue = 7.61e+6;
            maskViewRRCFilterAlpha.DefaultValue = 0.22;

            // All three view default sets are in place before this call and base.Initialize run,
            // so anything these calls read sees those defaults.
            CreateNewStateFactories();

            base.Initialize();

            // View Selection is fetched and hooked only after base.Initialize, so the handler is
            // attached once setup by the base class has finished.
            m_DVBTHCurrentView = DataDictionary.SafeGet<IEnumParameter>("View Selection");
            m_DVBTHCurrentView.ValueChanged += new EventHandler(DVBTHCurrentView_ValueChanged);

            // This assignment comes after base.Initialize, so it replaces any value the base call
            // left in this flag.
            m_DetectorTypeAutoMan.Value = false;

            m_DVBTHShoulderOffsetStartFreq = DataDictionary.SafeGet<IFrequencyParameter>("ShoulderOffsetStartFrequency");
            m_DVBTHShoulderOffsetStopFreq = DataDictionary.SafeGet<IFrequencyParameter>("ShoulderOffsetStopFrequency");

            // Command and query share one SCPI path, so a value written over SCPI is read back
            // from the same parameter.
            ScpiExtender.SetScpiCommand(m_DVBTHShoulderOffsetStartFreq, "[:SENSe]:CHPower:SHOUlder:OFFSet:FREQuency:STARt");
            ScpiExtender.SetScpiQuery(m_DVBTHShoulderOffsetStartFreq, "[:SENSe]:CHPower:SHOUlder:OFFSet:FREQuency:STARt");
            m_DVBTHShoulderOffsetStartFreq.DefaultValue = 300003.805;
            // The value is set explicitly so the start offset equals its default straight away.
            // Defaults of 300003.805 Hz and 700003.805 Hz leave a 400 kHz window between start and
            // stop.
            m_DVBTHShoulderOffsetStartFreq.Value = m_DVBTHShoulderOffsetStartFreq.DefaultValue;

            ScpiExtender.SetScpiCommand(m_DVBTHShoulderOffsetStopFreq, "[:SENSe]:CHPower:SHOUlder:OFFSet:FREQuency:STOP");
            ScpiExtender.SetScpiQuery(m_DVBTHShoulderOffsetStopFreq, "[:SENSe]:CHPower:SHOUlder:OFFSet:FREQuency:STOP");
            m_DVBTHShoulderOffsetStopFreq.DefaultValue = 700003.805;
            m_DVBTHShoulderOffsetStopFreq.Value = m_DVBTHShoulderOffsetStopFreq.DefaultValue;

            // The mask line state and a new mask line engine are taken or built here, for use
            // elsewhere in the class.
            m_maskLineState = DataDictionary.SafeGet<IBooleanParameter>("MaskLineState");
            m_chpMaskLineEngine = new ChpMaskLineEngine();
           
            // Size is set directly on these objects, so they must already be assigned when this
            // runs. Each trace holder gets two entries and the failed-points holder gets three.
            m_DVBTHLeftShoulderTraceDataObjects.Size = 2;
            m_DVBTHRightShoulderTraceDataObjects.Size = 2;
            m_DVBTHSpecMaskTraceDataObjects.Size = 2;
            m_SpecMaskFailPointsDataObjects.Size = 3;

            // The marker handler gets the DigitalVideo mode, the fixed marker count and the shared
            // dictionary.
            m_markerDataHandler = new DigitalVideoChpMarkerDataHandler(MeasMode.DigitalVideo, DigitalVideoChpMarkerDataHandler.MARKER_NUM, DataDictionary);
            // The marker parameter factory shares the same handler instance and marker count, so
            // both work on one set of marker data.
            stateFactories.Add(new DigitalVideoChpMarkerParamsStateFactory(this, DigitalVideoChpMarkerDataHandler.MARKER_NUM, m_markerDataHandler, ScpiName, DataDictionary), true);

            // The handler is initialized only after its state factory has been added to the
            // manager.
            m_markerDataHandler.Initialize();
        }

        /// <summary>
        /// Runs the base binding first, then binds the channel plan Radio BW parameter for the
        /// current mode.
        /// </summary>
        protected override void BindModeSetupDataObjectsForEachMode()
        {
            base.BindModeSetupDataObjectsForEachMode();
            
            //
            // Channel Plan
            //
            if ((MeasMode)m_measMode.Value == MeasMode.DigitalVideo)
            {
                m_DVBTHRadioBW = DataDictionary.SafeGet<IEnumParameter>("Radio BW");
            }
            else
            {
                m_DVBTHRadioBW = null;
            }

            //
            // Channel Plan hooks
            //
            if (m_DVBTHRadioBW != null)
            {
                // Radio BW changes are routed to RadioStandard_ValueChanged.
                m_DVBTHRadioBW.ValueChanged += new EventHandler(RadioStandard_ValueChanged);
            }
        }
        #endregion

        #region Private and protected fields
        private IBooleanParameter m_resultIsAvailableForDVB;
        private IBooleanParameter m_maskLineState;
        private ChpMaskLineEngine m_chpMaskLineEngine;
        /// <summary>
        /// Holds the View Selection parameter hooked in Initialize.
        /// </summary>
        private IEnumParameter m_DVBTHCurrentView;

        #region lvm temp variable
        /// <summary>
        /// Set per mode in BindModeSetupDataObjectsForEachMode, and null outside DigitalVideo mode.
        /// </summary>
        private IEnumParameter m_DVBTHRadioBW;

        private IFrequencyParameter m_DVBTHUsefulSignalBW;
        /// <summary>
        /// Shoulder offset window bounds in hertz, bound to SCPI and defaulted in Initialize.
        /// </summary>
        private IFrequencyParameter m_DVBTHShoulderOffsetStartFreq;
        private IFrequencyParameter m_DVBTHShoulderOffsetStopFreq;

        /// <summary>
        /// Trace holders whose sizes are fixed in Initialize: two entries each for the shoulder and
        /// mask traces, and three for failed points.
        /// </summary>
        private SAListParameterArray<float> m_DVBTHLeftShoulderTraceDataObjects;
        private SAListParameterArray<float> m_DVBTHRightShoulderTraceDataObjects;
        private SAListParameterArray<float> m_DVBTHSpecMaskTraceDataObjects;
        private SAListParameterArray<double> m_SpecMaskFailPointsDataObjects;

        private IIntParameter m_NumOfFailedPoints;
        /// <summary>
        /// These segments get inline initializers, so they are non-null from construction onward,
        /// before Initialize runs. Lower and upper sides each have spec, assistant line and min/max
        /// segments, and the mask has one more.
        /// </summary>
        private ArraySegmentEx<float> m_lowerSpecArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_lowerAssistantLineArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_lowerMixMaxArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_upperSpecArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_upperAssistantLineArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_upperMixMaxArraySegment = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_maskArraySegment = new ArraySegmentEx<float>();

        /// <summary>
        /// These arrays have no initializer and stay null until something assigns them.
        /// </summary>
        private double[] m_failedPointsFreqArray;
        private double[] m_failedPointsPWRArray;
        private double[] m_failedPointsRelPWRArray;
        
        
        /// <summary>
        /// Shoulder attenuation results, kept as overall, lower and upper values.
        /// </summary>
        private IDoubleParameter m_overallShouAttenResult;
        private IDoubleParameter m_lowerShouAttenResult;
        private IDoubleParameter m_upperShouAttenResult;

        /// <summary>
        /// Per-side maximum shoulder power and its frequency, plus per-side edge frequency and
        /// power.
        /// </summary>
        private IAmplitudeParameter m_lowerMaxShouPowerResult;
        private IDoubleParameter m_lowerMaxShouFreqResult;
        private IAmplitudeParameter m_upperMaxShouPowerResult;
        private IDoubleParameter m_upperMaxShouFreqResult;
        private IDoubleParameter m_lowerEdgeFreqResult;
        private IDoubleParameter m_lowerEdgePowerResult;
        private IDoubleParameter m_upperEdgeFreqResult;
        private IDoubleParameter m_upperEdgePowerResult;

        /// <summary>
        /// Begin, end and mid points, as frequency and power, of the lower parallel line.
        /// </summary>
        private IDoubleParameter m_lowerParallelLineBeginFreq;
        private IDoubleParameter m_lowerParallelLineBeginPower;
        private IDoubleParameter m_lowerParallelLineEndFreq;
        private IDoubleParameter m_lowerParallelLineEndPower;
        private IDoubleParameter m_lowerParallelLineMidFreq;
        private IDoubleParameter m_lowerParallelLineMidPower;

        /// <summary>
        /// The same three points for the upper parallel line.
        /// </summary>
        private IDoubleParameter m_upperParallelLineBeginFreq;
        private IDoubleParameter m_upperParallelLineBeginPower;
        private IDoubleParameter m_upperParallelLineEndFreq;
        private IDoubleParameter m_upperParallelLineEndPower;
        private IDoubleParameter m_upperParallelLineMidFreq;
        private IDoubleParameter m_upperParallelLineMidPower;

        /// <summary>
        /// Start positions of the lower and upper shoulders.
        /// </summary>
        private IDoubleParameter m_lowerShoulderStart;
        private IDoubleParameter m_upperShoulderStart;
        private DigitalVideoChpMarkerDataHandler m_markerDataHandler;
        #endregion  lvm temp variable

        /// <summary>
        /// Created in the constructor and registered there under Configurations.
        /// </summary>
        private BriroDor.Measurements.DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;
        #endregion
    }
}
