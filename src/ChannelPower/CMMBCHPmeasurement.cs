/*
 * Runs the CMMB channel power measurement, which adds a shoulder-attenuation view beside the RF
 * spectrum view. Each view keeps its own slot of sweep settings. Changing the view stores the live
 * settings in the slot of the view being left and loads the slot of the view entered. The
 * radio-standard handler rewrites the live settings and both slots for the 8 MHz bandwidth. After
 * a sweep in the shoulder view, three trace points give the lower, upper and overall shoulder
 * attenuation, which is judged against a limit chosen by device type. The remote read/fetch
 * callbacks return these results, with powers converted from dBm when a Y axis unit exists.
 */
using System;

using BriroDor.Vsa;

namespace BriroDor.Measurements.ChannelPower
{
    /// <summary>
    /// Channel power measurement for the CMMB mode.
    /// </summary>
    public class CMMBChpMeasurement : ChpMeasurement
    {
        #region Member Variables

        #region CMMB
        /// <summary>
        /// Distance from the center frequency at which the two shoulder power points are read. Its
        /// default is 4.2 MHz, and the radio-standard handler sets its minimum to 3.5 MHz.
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_CMMBShoulderOffsetFreq;
        /// <summary>
        /// Selects the shoulder-attenuation view or the RF spectrum view. Its ValueChanged handler
        /// swaps the live sweep settings between the per-view slots.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_CMMBCurrentView;
        /// <summary>
        /// Useful signal bandwidth, set to 7.512 MHz for the 8 MHz radio bandwidth. The shoulder
        /// calculation uses it to find where the trace portions outside the signal band begin.
        /// </summary>
        private Keysight.SA.Data.IFrequencyParameter m_CMMBUsefulSignalBW;
        /// <summary>
        /// Device type from the mode setup. It picks the exciter limit or the transmitter limit in
        /// the pass/fail check, and a change to it reruns the radio-standard handler.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_CMMBDeviceType;

        /// <summary>
        /// Radio bandwidth from the mode setup, bound only in CMMB mode. Only its 8 MHz value makes
        /// the radio-standard handler change any setting.
        /// </summary>
        private Keysight.SA.Data.IEnumParameter m_CMMBRadioBW;
        /// <summary>
        /// Single-element list arrays. They hold the trace below the lower signal edge and the
        /// trace above the upper signal edge, for display and for remote read indexes 4 and 5.
        /// </summary>
        private Keysight.SA.Data.SAListParameterArray<Single> m_CMMBLeftShoulderTraceDataObjects;
        private Keysight.SA.Data.SAListParameterArray<Single> m_CMMBRightShoulderTraceDataObjects;
        /// <summary>
        /// Overall shoulder attenuation: the larger of the lower and upper results. This is the
        /// value compared with the device-type limit.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_overallShouAttenResult;
        private Keysight.SA.Data.IDoubleParameter m_lowerShouAttenResult;
        private Keysight.SA.Data.IDoubleParameter m_upperShouAttenResult;
        /// <summary>
        /// Shoulder power results are amplitude parameters. MappingYAxisUnitParam can therefore
        /// attach the current Y axis unit and impedance to them.
        /// </summary>
        private Keysight.SA.Data.IAmplitudeParameter m_lowerMaxShouPowerResult;
        private Keysight.SA.Data.IDoubleParameter m_lowerMaxShouFreqResult;
        private Keysight.SA.Data.IAmplitudeParameter m_upperMaxShouPowerResult;
        private Keysight.SA.Data.IDoubleParameter m_upperMaxShouFreqResult;
        /// <summary>
        /// Edge frequency and power results, created with NaN defaults. The shoulder calculation
        /// writes the center-point power into both edge power results.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_lowerEdgeFreqResult;
        private Keysight.SA.Data.IDoubleParameter m_lowerEdgePowerResult;
        private Keysight.SA.Data.IDoubleParameter m_upperEdgeFreqResult;
        private Keysight.SA.Data.IDoubleParameter m_upperEdgePowerResult;
        /// <summary>
        /// Begin, end and mid points on each side, all created with NaN defaults in
        /// CreateNewStateFactories.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameter m_lowerParallelLineBeginFreq;
        private Keysight.SA.Data.IDoubleParameter m_lowerParallelLineBeginPower;
        private Keysight.SA.Data.IDoubleParameter m_lowerParallelLineEndFreq;
        private Keysight.SA.Data.IDoubleParameter m_lowerParallelLineEndPower;
        private Keysight.SA.Data.IDoubleParameter m_lowerParallelLineMidFreq;
        private Keysight.SA.Data.IDoubleParameter m_lowerParallelLineMidPower;
        private Keysight.SA.Data.IDoubleParameter m_upperParallelLineBeginFreq;
        private Keysight.SA.Data.IDoubleParameter m_upperParallelLineBeginPower;
        private Keysight.SA.Data.IDoubleParameter m_upperParallelLineEndFreq;
        private Keysight.SA.Data.IDoubleParameter m_upperParallelLineEndPower;
        private Keysight.SA.Data.IDoubleParameter m_upperParallelLineMidFreq;
        private Keysight.SA.Data.IDoubleParameter m_upperParallelLineMidPower;

        // 8M CMMB offset frequency
        private const double OFFSETFREQUENCY_8M_BW_CMMB = 4.2e+6;// 4.2M

        // 0.5M for CMMB mode the redundancy for the shoulder attenuation calculation
        private const double REDUNDANCY_CMMB_SHOULDERATTEN = 0.5E6;

        // 8M shoulder attenuation limit -50dB
        private const double SHOULDER_ATTEN_LIMIT_EXCITER_CMMB = -50.0;
        // 8M shoulder attenuation limit -35dB
        private const double SHOULDER_ATTEN_LIMIT_TRANSMITTER_CMMB = -35.0;

        #endregion CMMB

        /// <summary>
        /// Marker handler created in Initialize after base initialization and exposed through
        /// MarkerDataHandler.
        /// </summary>
        private CMMBChpMarkerDataHandler m_markerDataHandler;
        /// <summary>
        /// Reused buffers for the trace portions outside the signal band. They are sized to the
        /// largest sweep-point count in PrepareResources and resized by the shoulder calculation
        /// when their length differs.
        /// </summary>
        private global::Common.MemoryManager.ArraySegmentEx<Single> m_lowerSpecArraySegment = new global::Common.MemoryManager.ArraySegmentEx<Single>();
        private global::Common.MemoryManager.ArraySegmentEx<Single> m_upperSpecArraySegment = new global::Common.MemoryManager.ArraySegmentEx<Single>();

        /// <summary>
        /// Channel plan serializer, registered in the constructor under the Measurement data
        /// container.
        /// </summary>
        private Measurements.DigitalVideoChanelPlanSerializer m_ChanPlanSerializer;
        #endregion Member Variables

        /// <summary>
        /// Null until Initialize has run, because the handler is created there.
        /// </summary>
        public CMMBChpMarkerDataHandler MarkerDataHandler
        {
            get { return m_markerDataHandler; }
        }

        #region Constructor

        public CMMBChpMeasurement(BriroDor.Application.IApplication parent, Xsa.Measurement.Core.IMeasConfig measConfig, BriroDor.Measurements.MeasMode measMode)
            : base(parent, measConfig, measMode)
        {
            // The read/fetch helper calls back into UpdateMeasReadFetchData with an index to build
            // each remote result list.
            _measReadFetch = new BriroDor.Application.MeasReadFetch(this.ScpiName, 6, false,
                                                                      new BriroDor.Application.MeasReadFetch.ListValueQueryDelagate(this.UpdateMeasReadFetchData));
            m_ChanPlanSerializer = new Measurements.DigitalVideoChanelPlanSerializer((Keysight.SA.Data.DataDictionary)DataDictionary, ParentApplication.ApplicationInfo.ScpiName);
            // Registering the serializer here makes the channel plan part of what the measurement
            // container serializes.
            DataSerializers.Add(Serialize.DataContainerType.Measurement, m_ChanPlanSerializer);
        }


        #endregion

        #region Abstract Member Functions
        protected override void ConstructMeasResults()
        {
            // Keys of the setup parameters saved under the MeasureSetup container. The list
            // includes ShoulderOffsetFrequency and View Selection, so the CMMB view and offset are
            // saved with the rest of the setup.
            string[] list = new string[]
							{
								"Center Frequency",
								"Span",
								"Internal Preamp",
								"Internal Preamp Band",
								"Detector",
								"Trace Type",
								"Resolution Band Width",
								"Resolution Bandwidth Shape",
								"Video Bandwidth",
								"Average Number",
								"Average State",
								"Average Mode",
								"Integ BW",
								"IFGainAuto",
								"IFGain",
								"RRC Filter State",
								"RRC Filter BW",
								"RRC Filter Alpha",
								"PSD Unit",							
								"TriggerSource",
								"Sweep Time",
								"Sweep Time Auto",
                                "Auto Sweep Time Rules",
								"Sweep Points",
								"Y Axis Unit",
								"Impedance",
							    "ShoulderOffsetFrequency",
                                "View Selection"};


            // The serializer shares the measurement's SyncRoot, so saving the setup is coordinated
            // with other users of that lock.
            CMMBChpMeasResultSerializer tmp = new CMMBChpMeasResultSerializer(this.SyncRoot, list,
                                                    (Keysight.SA.Data.DataDictionary)this.DataDictionary,
                                                    ParentApplication.ApplicationInfo.ScpiName, "CHP");

            this.DataSerializers.Add(Serialize.DataContainerType.MeasureSetup, tmp);  
        }

        protected override void Initialize()
        {
            // State factories are added in order: the common DVB factory, the DVB channel power
            // factory, then the CMMB channel power factory.
            Application.StateFactoryManager factory = new Application.StateFactoryManager(this.DataDictionary, this.ScpiExtender);
            factory.Add(new Measurements.DVBCommonStateFactory(DataDictionary), true);
            factory.Add(new DVBChpCommonStateFactory(), true);

            factory.Add(new CMMBChpStateFactory(Measurements.MeasMode.CMMB), true);
            #region InitDefaultValueForSpecView
            // The spectrum-view slot parameters are fetched here only to set their defaults. The
            // view-change handler and the preset reset read them again by key.
            Keysight.SA.Data.IFrequencyParameter spanForSpecView = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("SpanForSpecView");
            Keysight.SA.Data.IEnumParameter detectorForSpecView = DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("DetectorForSpecView");
            Keysight.SA.Data.IBooleanParameter detectorStateForSpecView = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("DetectorStateForSpecView");
            Keysight.SA.Data.IEnumParameter traceTypeForSpecView = DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("TraceTypeForSpecView");
            Keysight.SA.Data.IIntParameter sweepPointsForSpecView = DataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SweepPointsForSpecView");
            Keysight.SA.Data.IFrequencyParameter resBWForSpecView = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ResBWForSpecView");
            Keysight.SA.Data.IBooleanParameter resBWStateForSpecView = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("ResBWStateForSpecView");

            Keysight.SA.Data.IFrequencyParameter videoBWForSpecView = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("VideoBWForSpecView");
            Keysight.SA.Data.IBooleanParameter videoBWStateForSpecView = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("VideoBWStateForSpecView");
            Keysight.SA.Data.IFrequencyParameter integBWForSpecView = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("IntegBWForSpecView");

            Keysight.SA.Data.IBooleanParameter rrcFilterOnOffForSpecView = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("RRCFilterOnOffForSpecView");
            Keysight.SA.Data.IFrequencyParameter rrcFilterBWForSpecView = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("RRCFilterBWForSpecView");
            Keysight.SA.Data.IDoubleParameter rrcFilterAlphaForSpecView = DataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("RRCFilterAlphaForSpecView");

            // Spectrum-view defaults: 10 MHz span, average detector, 2001 points, 3.9 kHz RBW, 39
            // kHz VBW (auto), 8 MHz integration bandwidth, and the RRC filter off at 7.512 MHz
            // with alpha 0.22.
            spanForSpecView.DefaultValue = 1.0e+7;
            detectorForSpecView.DefaultValue = Types.Detector.Average;
            detectorStateForSpecView.DefaultValue = false;
            traceTypeForSpecView.DefaultValue = Types.TraceType.Normal;
            sweepPointsForSpecView.DefaultValue = 2001;
            resBWForSpecView.DefaultValue = 3900;
            resBWStateForSpecView.DefaultValue = false;

            videoBWForSpecView.DefaultValue = 39000;
            videoBWStateForSpecView.DefaultValue = true;
            integBWForSpecView.DefaultValue = 8.0e+6;

            rrcFilterOnOffForSpecView.DefaultValue = false;
            rrcFilterBWForSpecView.DefaultValue = 7.512e+6;
            rrcFilterAlphaForSpecView.DefaultValue = 0.22;
            #endregion InitDefaultValueForSpecView
            #region InitDefaultValueForShouView
            // The shoulder-view slot mirrors the spectrum slot, but its defaults differ.
            Keysight.SA.Data.IFrequencyParameter spanForShouView = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("SpanForShouView");
			Keysight.SA.Data.IEnumParameter detectorForShouView = DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("DetectorForShouView");
			Keysight.SA.Data.IBooleanParameter detectorStateForShouView = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("DetectorStateForShouView");
			Keysight.SA.Data.IEnumParameter traceTypeForShouView = DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("TraceTypeForShouView");
			Keysight.SA.Data.IIntParameter sweepPointsForShouView = DataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SweepPointsForShouView");
			Keysight.SA.Data.IFrequencyParameter resBWForShouView = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ResBWForShouView");
			Keysight.SA.Data.IBooleanParameter resBWStateForShouView = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("ResBWStateForShouView");

			Keysight.SA.Data.IFrequencyParameter videoBWForShouView = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("VideoBWForShouView");
			Keysight.SA.Data.IBooleanParameter videoBWStateForShouView = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("VideoBWStateForShouView");
			Keysight.SA.Data.IFrequencyParameter integBWForShouView = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("IntegBWForShouView");

			Keysight.SA.Data.IBooleanParameter rrcFilterOnOffForShouView = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("RRCFilterOnOffForShouView");
			Keysight.SA.Data.IFrequencyParameter rrcFilterBWForShouView = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("RRCFilterBWForShouView");
			Keysight.SA.Data.IDoubleParameter rrcFilterAlphaForShouView = DataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("RRCFilterAlphaForShouView");

			// Shoulder-view defaults differ from the spectrum view in three ways: a normal
			// detector, a 3 kHz RBW, and a 3 kHz VBW that is not auto. The other values match the
			// spectrum slot.
			spanForShouView.DefaultValue = 1.0e+7;
            detectorForShouView.DefaultValue = Types.Detector.Normal;
			detectorStateForShouView.DefaultValue = false;
			traceTypeForShouView.DefaultValue = Types.TraceType.Normal;
			sweepPointsForShouView.DefaultValue = 2001;
			resBWForShouView.DefaultValue = 3000;
			resBWStateForShouView.DefaultValue = false;

            videoBWForShouView.DefaultValue = 3000;
			videoBWStateForShouView.DefaultValue = false;
			integBWForShouView.DefaultValue = 8.0e+6;

			rrcFilterOnOffForShouView.DefaultValue = false;
			rrcFilterBWForShouView.DefaultValue = 7.512e+6;
			rrcFilterAlphaForShouView.DefaultValue = 0.22;
            #endregion InitDefaultValueForShouView

            // Must run before the trace arrays are sized below, because this call creates those
            // arrays and all the NaN result parameters.
            CreateNewStateFactories();
            base.Initialize();
            // Looked up after base.Initialize, then given SCPI command and query strings and set
            // to its 4.2 MHz default.
            m_CMMBShoulderOffsetFreq = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ShoulderOffsetFrequency");
            this.ScpiExtender.SetScpiCommand(m_CMMBShoulderOffsetFreq, "[:SENSe]:CHPower:SHOUlder:OFFSet:FREQuency");
            this.ScpiExtender.SetScpiQuery(m_CMMBShoulderOffsetFreq, "[:SENSe]:CHPower:SHOUlder:OFFSet:FREQuency");
            m_CMMBShoulderOffsetFreq.DefaultValue = OFFSETFREQUENCY_8M_BW_CMMB;
            m_CMMBShoulderOffsetFreq.Value = m_CMMBShoulderOffsetFreq.DefaultValue;

            m_CMMBCurrentView = DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("View Selection");
            // Subscribing here means every later change of view swaps the stored per-view
            // settings.
            m_CMMBCurrentView.ValueChanged += new EventHandler(CMMBCurrentView_ValueChanged);

            m_CMMBUsefulSignalBW = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("CMMBUsefulSignalBW");
            // Each trace array holds one list value, which is read and written as element 0.
            m_CMMBLeftShoulderTraceDataObjects.Size = 1;
            m_CMMBRightShoulderTraceDataObjects.Size = 1;
            // The marker handler is created after base initialization. Its state factory is added
            // to the same factory manager used above, and the handler is then initialized.
            m_markerDataHandler = new CMMBChpMarkerDataHandler(Measurements.MeasMode.CMMB, CMMBChpMarkerDataHandler.MARKER_NUM, DataDictionary);
            factory.Add(new CMMBChpMarkerParamsStateFactory(this, CMMBChpMarkerDataHandler.MARKER_NUM, m_markerDataHandler, ScpiName, DataDictionary), true);
            m_markerDataHandler.Initialize();
        }

        protected override void BindModeSetupDataObjectsForEachMode()
        {
            // The base binding runs first; then, in CMMB mode only, the radio bandwidth and device
            // type objects are fetched.
            base.BindModeSetupDataObjectsForEachMode();
            if ((Measurements.MeasMode)this.m_measMode.Value == Measurements.MeasMode.CMMB)
			{
				m_CMMBRadioBW = DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Radio BW");
                m_CMMBDeviceType = DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("Device Type");
			}
            // Both parameters feed the same handler, so a change to either reapplies the
            // radio-standard settings. Outside CMMB mode the fields can stay null, and the null
            // checks skip subscription.
            if (null != m_CMMBRadioBW)
			{
                m_CMMBRadioBW.ValueChanged += new EventHandler(RadioStandard_ValueChanged);
			}

            if (null != m_CMMBDeviceType)
            {
                m_CMMBDeviceType.ValueChanged += new EventHandler(RadioStandard_ValueChanged);
            }
        }

        /// <summary>
        /// Creates the CMMB result parameters and the two shoulder trace arrays. Each result starts
        /// at NaN with NaN allowed, so a value that has not been computed reads as NaN rather than
        /// 0. Results use the AllExceptCal save/recall type, and the trace arrays use None, so
        /// trace data is not saved.
        /// </summary>
        private void CreateNewStateFactories()
        {
            m_overallShouAttenResult = new Keysight.SA.Data.DoubleParameter();
            m_overallShouAttenResult.Key = "OverallShouAttenResult";
            m_overallShouAttenResult.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_overallShouAttenResult.NanAllowed = true;
            m_overallShouAttenResult.DefaultValue = Double.NaN;
            m_overallShouAttenResult.Value = m_overallShouAttenResult.DefaultValue;

            m_lowerShouAttenResult = new Keysight.SA.Data.DoubleParameter();
            m_lowerShouAttenResult.Key = "LowerShouAttenResult";
            m_lowerShouAttenResult.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_lowerShouAttenResult.NanAllowed = true;
            m_lowerShouAttenResult.DefaultValue = Double.NaN;
            m_lowerShouAttenResult.Value = m_lowerShouAttenResult.DefaultValue;

            m_upperShouAttenResult = new Keysight.SA.Data.DoubleParameter();
            m_upperShouAttenResult.Key = "UpperShouAttenResult";
            m_upperShouAttenResult.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_upperShouAttenResult.NanAllowed = true;
            m_upperShouAttenResult.DefaultValue = Double.NaN;
            m_upperShouAttenResult.Value = m_upperShouAttenResult.DefaultValue;

            m_lowerMaxShouPowerResult = new Keysight.SA.Data.AmplitudeParameter();
            m_lowerMaxShouPowerResult.Key = "LowerMaxShouPowerResult";
            m_lowerMaxShouPowerResult.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            // Amplitude results carry a dBm format string; their unit and impedance are replaced
            // in MappingYAxisUnitParam.
            m_lowerMaxShouPowerResult.FormatString = "{0:F2}dBm";
            m_lowerMaxShouPowerResult.NanAllowed = true;
            m_lowerMaxShouPowerResult.DefaultValue = Double.NaN;
            m_lowerMaxShouPowerResult.Value = m_lowerMaxShouPowerResult.DefaultValue;

            m_lowerMaxShouFreqResult = new Keysight.SA.Data.DoubleParameter();
            m_lowerMaxShouFreqResult.Key = "LowerMaxShouFreqResult";
            m_lowerMaxShouFreqResult.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_lowerMaxShouFreqResult.NanAllowed = true;
            m_lowerMaxShouFreqResult.DefaultValue = Double.NaN;
            m_lowerMaxShouFreqResult.Value = m_lowerMaxShouFreqResult.DefaultValue;

            m_upperMaxShouPowerResult = new Keysight.SA.Data.AmplitudeParameter();
            m_upperMaxShouPowerResult.Key = "UpperMaxShouPowerResult";
            m_upperMaxShouPowerResult.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_upperMaxShouPowerResult.FormatString = "{0:F2}dBm";
            m_upperMaxShouPowerResult.NanAllowed = true;
            m_upperMaxShouPowerResult.DefaultValue = Double.NaN;
            m_upperMaxShouPowerResult.Value = m_upperMaxShouPowerResult.DefaultValue;

            m_upperMaxShouFreqResult = new Keysight.SA.Data.DoubleParameter();
            m_upperMaxShouFreqResult.Key = "UpperMaxShouFreqResult";
            m_upperMaxShouFreqResult.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_upperMaxShouFreqResult.NanAllowed = true;
            m_upperMaxShouFreqResult.DefaultValue = Double.NaN;
            m_upperMaxShouFreqResult.Value = m_upperMaxShouFreqResult.DefaultValue;

            m_lowerEdgePowerResult = new Keysight.SA.Data.DoubleParameter();
            m_lowerEdgePowerResult.Key = "LowerEdgePowerResult";
            m_lowerEdgePowerResult.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_lowerEdgePowerResult.NanAllowed = true;
            m_lowerEdgePowerResult.DefaultValue = Double.NaN;
            m_lowerEdgePowerResult.Value = m_lowerEdgePowerResult.DefaultValue;


            m_lowerEdgeFreqResult = new Keysight.SA.Data.DoubleParameter();
            m_lowerEdgeFreqResult.Key = "LowerEdgeFreqResult";
            m_lowerEdgeFreqResult.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_lowerEdgeFreqResult.NanAllowed = true;
            m_lowerEdgeFreqResult.DefaultValue = Double.NaN;
            m_lowerEdgeFreqResult.Value = m_lowerEdgeFreqResult.DefaultValue;

            m_upperEdgePowerResult = new Keysight.SA.Data.DoubleParameter();
            m_upperEdgePowerResult.Key = "UpperEdgePowerResult";
            m_upperEdgePowerResult.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_upperEdgePowerResult.NanAllowed = true;
            m_upperEdgePowerResult.DefaultValue = Double.NaN;
            m_upperEdgePowerResult.Value = m_upperEdgePowerResult.DefaultValue;

            m_upperEdgeFreqResult = new Keysight.SA.Data.DoubleParameter();
            m_upperEdgeFreqResult.Key = "UpperEdgeFreqResult";
            m_upperEdgeFreqResult.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_upperEdgeFreqResult.NanAllowed = true;
            m_upperEdgeFreqResult.DefaultValue = Double.NaN;
            m_upperEdgeFreqResult.Value = m_upperEdgeFreqResult.DefaultValue;

            m_lowerParallelLineBeginPower = new Keysight.SA.Data.DoubleParameter();
            m_lowerParallelLineBeginPower.Key = "LowerParallelLineBeginPower";
            m_lowerParallelLineBeginPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_lowerParallelLineBeginPower.NanAllowed = true;
            m_lowerParallelLineBeginPower.DefaultValue = Double.NaN;
            m_lowerParallelLineBeginPower.Value = m_lowerParallelLineBeginPower.DefaultValue;

            m_lowerParallelLineBeginFreq = new Keysight.SA.Data.DoubleParameter();
            m_lowerParallelLineBeginFreq.Key = "LowerParallelLineBeginFreq";
            m_lowerParallelLineBeginFreq.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_lowerParallelLineBeginFreq.NanAllowed = true;
            m_lowerParallelLineBeginFreq.DefaultValue = Double.NaN;
            m_lowerParallelLineBeginFreq.Value = m_lowerParallelLineBeginFreq.DefaultValue;

            m_lowerParallelLineEndPower = new Keysight.SA.Data.DoubleParameter();
            m_lowerParallelLineEndPower.Key = "LowerParallelLineEndPower";
            m_lowerParallelLineEndPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_lowerParallelLineEndPower.NanAllowed = true;
            m_lowerParallelLineEndPower.DefaultValue = Double.NaN;
            m_lowerParallelLineEndPower.Value = m_lowerParallelLineEndPower.DefaultValue;

            m_lowerParallelLineEndFreq = new Keysight.SA.Data.DoubleParameter();
            m_lowerParallelLineEndFreq.Key = "LowerParallelLineEndFreq";
            m_lowerParallelLineEndFreq.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_lowerParallelLineEndFreq.NanAllowed = true;
            m_lowerParallelLineEndFreq.DefaultValue = Double.NaN;
            m_lowerParallelLineEndFreq.Value = m_lowerParallelLineEndFreq.DefaultValue;

            m_lowerParallelLineMidPower = new Keysight.SA.Data.DoubleParameter();
            m_lowerParallelLineMidPower.Key = "LowerParallelLineMidPower";
            m_lowerParallelLineMidPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_lowerParallelLineMidPower.NanAllowed = true;
            m_lowerParallelLineMidPower.DefaultValue = Double.NaN;
            m_lowerParallelLineMidPower.Value = m_lowerParallelLineMidPower.DefaultValue;

            m_lowerParallelLineMidFreq = new Keysight.SA.Data.DoubleParameter();
            m_lowerParallelLineMidFreq.Key = "LowerParallelLineMidFreq";
            m_lowerParallelLineMidFreq.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_lowerParallelLineMidFreq.NanAllowed = true;
            m_lowerParallelLineMidFreq.DefaultValue = Double.NaN;
            m_lowerParallelLineMidFreq.Value = m_lowerParallelLineMidFreq.DefaultValue;

            m_upperParallelLineBeginPower = new Keysight.SA.Data.DoubleParameter();
            m_upperParallelLineBeginPower.Key = "UpperParallelLineBeginPower";
            m_upperParallelLineBeginPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_upperParallelLineBeginPower.NanAllowed = true;
            m_upperParallelLineBeginPower.DefaultValue = Double.NaN;
            m_upperParallelLineBeginPower.Value = m_upperParallelLineBeginPower.DefaultValue;

            m_upperParallelLineBeginFreq = new Keysight.SA.Data.DoubleParameter();
            m_upperParallelLineBeginFreq.Key = "UpperParallelLineBeginFreq";
            m_upperParallelLineBeginFreq.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_upperParallelLineBeginFreq.NanAllowed = true;
            m_upperParallelLineBeginFreq.DefaultValue = Double.NaN;
            m_upperParallelLineBeginFreq.Value = m_upperParallelLineBeginFreq.DefaultValue;

            m_upperParallelLineEndPower = new Keysight.SA.Data.DoubleParameter();
            m_upperParallelLineEndPower.Key = "UpperParallelLineEndPower";
            m_upperParallelLineEndPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_upperParallelLineEndPower.NanAllowed = true;
            m_upperParallelLineEndPower.DefaultValue = Double.NaN;
            m_upperParallelLineEndPower.Value = m_upperParallelLineEndPower.DefaultValue;

            m_upperParallelLineEndFreq = new Keysight.SA.Data.DoubleParameter();
            m_upperParallelLineEndFreq.Key = "UpperParallelLineEndFreq";
            m_upperParallelLineEndFreq.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_upperParallelLineEndFreq.NanAllowed = true;
            m_upperParallelLineEndFreq.DefaultValue = Double.NaN;
            m_upperParallelLineEndFreq.Value = m_upperParallelLineEndFreq.DefaultValue;

            m_upperParallelLineMidPower = new Keysight.SA.Data.DoubleParameter();
            m_upperParallelLineMidPower.Key = "UpperParallelLineMidPower";
            m_upperParallelLineMidPower.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_upperParallelLineMidPower.NanAllowed = true;
            m_upperParallelLineMidPower.DefaultValue = Double.NaN;
            m_upperParallelLineMidPower.Value = m_upperParallelLineMidPower.DefaultValue;

            m_upperParallelLineMidFreq = new Keysight.SA.Data.DoubleParameter();
            m_upperParallelLineMidFreq.Key = "UpperParallelLineMidFreq";
            m_upperParallelLineMidFreq.SaveRecallType = Keysight.SA.Data.SaveRecallType.AllExceptCal;
            m_upperParallelLineMidFreq.NanAllowed = true;
            m_upperParallelLineMidFreq.DefaultValue = Double.NaN;
            m_upperParallelLineMidFreq.Value = m_upperParallelLineMidFreq.DefaultValue;

            // The arrays get their keys here; their size is set to 1 later in Initialize.
            m_CMMBLeftShoulderTraceDataObjects = new Keysight.SA.Data.SAListParameterArray<float>();
            m_CMMBLeftShoulderTraceDataObjects.Key = "CMMBShoulderLeftWindowSpecTrace";
            m_CMMBLeftShoulderTraceDataObjects.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
            m_CMMBRightShoulderTraceDataObjects = new Keysight.SA.Data.SAListParameterArray<float>();
            m_CMMBRightShoulderTraceDataObjects.Key = "CMMBShoulderRightWindowSpecTrace";
            m_CMMBRightShoulderTraceDataObjects.SaveRecallType = Keysight.SA.Data.SaveRecallType.None;
        }

        /// <summary>
        /// This override has no body and does not call the base method, so the base marker SCPI and
        /// save/recall hookup does not run for this measurement.
        /// </summary>
        protected override void ConnectWithScpiAndSaveRecallMarker()
        {
        }


        /// <summary>
        /// After the base mapping, the reference value and both shoulder power results are bound to
        /// the current Y axis unit and impedance. Their displayed values then follow the unit the
        /// user selects. Nothing changes when either parameter is missing.
        /// </summary>
        protected override void MappingYAxisUnitParam()
        {
            base.MappingYAxisUnitParam();
            Keysight.SA.Data.IAmplitudeUnitParameter yAxisUnit = DataDictionary["Y Axis Unit"] as Keysight.SA.Data.IAmplitudeUnitParameter;
            Keysight.SA.Data.IImpedanceParameter impedance = DataDictionary["Impedance"] as Keysight.SA.Data.IImpedanceParameter;

            if ((null != yAxisUnit) && (null != impedance))
            {               
                Keysight.SA.Data.IAmplitudeParameter yRefValue = DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("YRefValue");
                yRefValue.AmplitudeUnit = yAxisUnit;
                yRefValue.Impedance = impedance;              
                Keysight.SA.Data.IAmplitudeParameter lowerMaxShouPowerResult = DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("LowerMaxShouPowerResult");
                lowerMaxShouPowerResult.AmplitudeUnit = yAxisUnit;
                lowerMaxShouPowerResult.Impedance = impedance;
                Keysight.SA.Data.IAmplitudeParameter upperMaxShouPowerResult = DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("UpperMaxShouPowerResult");
                upperMaxShouPowerResult.AmplitudeUnit = yAxisUnit;
                upperMaxShouPowerResult.Impedance = impedance;
            }
        }

        /// <summary>
        /// Mode-dependent defaults for CMMB come from SetDefaultValues.
        /// </summary>
        protected override void SetModeDependentDefaultValue()
        {
            SetDefaultValues(DataDictionary);
        }

        /// <summary>
        /// Changes default values for the CMMB channel power measurement.
        /// </summary>
        /// <param name="dictionary">DataDictionary</param>
        private void SetDefaultValues(BriroDor.InstInterfaces.IDataDictionary dictionary)
        {
            //m_avgNum
            {
                // Each block sets a parameter's default and then copies it into the value, so the
                // live setting matches the new default at once.
                Keysight.SA.Data.IIntParameter avgNum = dictionary.SafeGet<Keysight.SA.Data.IIntParameter>("Average Number");
                avgNum.DefaultValue = 10;
                avgNum.Value = avgNum.DefaultValue;
            }

            {
                Keysight.SA.Data.IFrequencyParameter integBW = dictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Integ BW");
                integBW.DefaultValue = 8.0e+6;
                integBW.Value = integBW.DefaultValue;
            }

            //m_span
            {
                Keysight.SA.Data.IFrequencyParameter span = dictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Span");
                span.DefaultValue = 1.0e+7;
                span.Value = span.DefaultValue;
            }

            //resBW
            {
                // The RBW is fixed at 3.9 kHz with auto off; the VBW of 39 kHz is left on auto.
                Keysight.SA.Data.IFrequencyParameter resBW = dictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Resolution Band Width");
                resBW.DefaultValue = 3900;
                resBW.Value = resBW.DefaultValue;

                Keysight.SA.Data.IBooleanParameter resBWAutoMan = dictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Resolution Bandwidth Auto");
                resBWAutoMan.DefaultValue = false;
                resBWAutoMan.Value = resBWAutoMan.DefaultValue;
            }

            //videoBW
            {
                Keysight.SA.Data.IFrequencyParameter videoBW = dictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("Video Bandwidth");
                videoBW.DefaultValue = 39000;
                videoBW.Value = videoBW.DefaultValue;

                Keysight.SA.Data.IBooleanParameter videoBWAutoMan = dictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Video Bandwidth Auto");
                videoBWAutoMan.DefaultValue = true;
                videoBWAutoMan.Value = videoBWAutoMan.DefaultValue;
            }

            //rrcFilter
            {
                // RRC filter defaults match the per-view slots: 7.512 MHz bandwidth, alpha 0.22,
                // filter off.
                Keysight.SA.Data.IFrequencyParameter filterBW = dictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("RRC Filter BW");
                filterBW.DefaultValue = 7.512e+6;
                filterBW.Value = filterBW.DefaultValue;

                Keysight.SA.Data.IDoubleParameter filterAlpha = dictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("RRC Filter Alpha");
                filterAlpha.DefaultValue = 0.22;
                filterAlpha.Value = filterAlpha.DefaultValue;

                Keysight.SA.Data.IBooleanParameter filterOnOff = dictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("RRC Filter State");
                filterOnOff.DefaultValue = false;
                filterOnOff.Value = filterOnOff.DefaultValue;
            }

            //sweepPoints
            {
                Keysight.SA.Data.IIntParameter sweepPoints = dictionary.SafeGet<Keysight.SA.Data.IIntParameter>("Sweep Points");
                sweepPoints.DefaultValue = 2001;
                sweepPoints.Value = sweepPoints.DefaultValue;
            }

            //DetectorTypeAutoMan
            {
                // Auto detector selection is off by default, so the detector chosen by the view
                // settings stays in force.
                Keysight.SA.Data.IBooleanParameter detectorTypeAutoMan = dictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Detector Auto");
                detectorTypeAutoMan.DefaultValue = false;
                detectorTypeAutoMan.Value = detectorTypeAutoMan.DefaultValue;
            }
        }


        protected override void InitDependencyResolver()
        {            
            // DVB and CMMB shared dependency information is added first, then the view switch and
            // shoulder offset dependencies. The base resolver setup runs last.
            Measurements.DVBUtilities.AddDependencyInfo(this, this._dependencyResolver, DataDictionary);
            Measurements.CMMBUtilities.AddDependencyInfo(this._dependencyResolver, DataDictionary, this);

            this._dependencyResolver.Add(new CMMBChpViewSwitchDepInfo(this.DataDictionary));
            // Links the shoulder offset to span, useful signal bandwidth and current view, so a
            // change in any of them reaches the offset through the resolver.
            this._dependencyResolver.Add(new CMMBShoulderOffsetFrequencyDepInfo(m_CMMBShoulderOffsetFreq, Span,
                m_CMMBUsefulSignalBW, m_CMMBCurrentView));

            base.InitDependencyResolver();
        }
        #endregion Abstract Member Functions

        /// <summary>
        /// Adds nothing to the base result processing; the CMMB work is done in
        /// DoProcessResultsForVideoApps.
        /// </summary>
        protected override void OnProcessResults()
        {
            base.OnProcessResults();
        }

        #region Other Functions
        /// <summary>
        /// Runs the shoulder calculation and pass/fail judgment only in the shoulder-attenuation
        /// view. In any other view, pass/fail is turned off and the fail flag is cleared.
        /// </summary>
        protected override void DoProcessResultsForVideoApps()
        {
            // The fail flag may be missing from the dictionary; every write to it is guarded
            // against null.
            Keysight.SA.Data.IBooleanParameter chpFailTmp = DataDictionary["Calculate Climits Fail"] as Keysight.SA.Data.IBooleanParameter;
            {
                if (enumViewSelectCMMB.ShoulderAtten == (enumViewSelectCMMB)m_CMMBCurrentView.Value)
                {
                    // Spans below 7 MHz are raised to 7 MHz and that pass skips the calculation.
                    // At 7 MHz with 2001 points each point covers 3.5 kHz, so the 3.5 MHz minimum
                    // offset lands exactly on points 0 and 2000.
                    if(Span.Value < 7.0e+6)
                    {
                        Span.Value = 7.0e+6;
                    } else
                    {
                        m_activatePassFail.Value = true;
				        // Uses the current trace, center frequency, span, useful bandwidth and
				        // offset. The point count comes from the length of the first spectrum
				        // trace.
				        CalculateShoulderAttenuationForCMMB(m_traceArraySegment, CenterFrequency.Value, Span.Value, m_CMMBUsefulSignalBW.Value, m_CMMBShoulderOffsetFreq.Value, m_spectrumTraceDataObjects[0].Value.Length);
				        // call the CMMB pass/fail judge method
				        m_CMMBLeftShoulderTraceDataObjects[0].Value = Instrument.Shared.Utils.ListValueUtil.GetSAListValue<Single>((global::Common.MemoryManager.IArraySegmentEx<Single>)this.m_lowerSpecArraySegment);
				        // The two out-of-band segments filled by the calculation are copied into
				        // the display and SCPI trace arrays.
				        m_CMMBRightShoulderTraceDataObjects[0].Value = Instrument.Shared.Utils.ListValueUtil.GetSAListValue<Single>((global::Common.MemoryManager.IArraySegmentEx<Single>)this.m_upperSpecArraySegment);
				        if (m_activatePassFail.Value == true)
				        {
					        // Pass means the overall attenuation is at or below the limit. For
					        // example, lower −52 dB and upper −48 dB give an overall −48 dB. That
					        // fails the −50 dB exciter limit but passes the −35 dB transmitter
					        // limit.
					        switch ((Measurements.CMMBModeParamStateFactory.enumDeviceType)this.m_CMMBDeviceType.Value)
					        {
							        case Measurements.CMMBModeParamStateFactory.enumDeviceType.Exciter:
						        {
							        if (this.m_overallShouAttenResult.Value <= SHOULDER_ATTEN_LIMIT_EXCITER_CMMB)
							        {
								        this.m_passFailStatus.Value = true;
							        }
							        else
							        {
								        this.m_passFailStatus.Value = false;
							        }
						        }
						        break;
							        case Measurements.CMMBModeParamStateFactory.enumDeviceType.Transmitter:
							        // Any device type other than Exciter is judged with the
							        // transmitter limit.
							        default:
						        {
							        if (this.m_overallShouAttenResult.Value <= SHOULDER_ATTEN_LIMIT_TRANSMITTER_CMMB)
							        {
								        this.m_passFailStatus.Value = true;
							        }
							        else
							        {
								        this.m_passFailStatus.Value = false;
							        }
						        }
						        break;
					        }

					        if (chpFailTmp != null)
					        {
						        // The fail flag is the inverse of the pass status.
						        chpFailTmp.Value = !m_passFailStatus.Value;
					        }
				        }
				        else
				        {
					        if (chpFailTmp != null)
					        {
						        chpFailTmp.Value = false;
					        }
				        }
                    }
				}
				else
				{
					// Leaving the shoulder view turns pass/fail off and clears the fail flag.
					m_activatePassFail.Value = false;
					if (chpFailTmp != null)
					{
						chpFailTmp.Value = false;
					}
				}
            }

        }

        /// <summary>
        /// Reads three trace points: the center and one point on each side at the offset frequency.
        /// Each shoulder attenuation is its shoulder power minus the center power. The trace up to
        /// the lower signal edge and from the upper signal edge are copied into the two segments.
        /// If a shoulder point falls outside the trace, it returns at once and leaves all results
        /// unchanged.
        /// </summary>
        private void CalculateShoulderAttenuationForCMMB(global::Common.MemoryManager.ArraySegmentEx<Single> signalSpecTraceArray, double centerFreq, double span, double signalBW,
            double offsetPointFreq, int numDataPoints)
        {
            // span per pixel
            double spanPerPoint = span / (numDataPoints - 1.0);
            // Fractional center index. For 2001 points it is 1000. For an even count such as 2000
            // it is 999.5, and center1 rounds it up to 1000.
            double center = (numDataPoints - 1.0) / 2.0;
            int center1 = (int)Math.Ceiling((center));

            // Get the offset point position
            double offsetPointPosition = offsetPointFreq / spanPerPoint;


            // Example: span 10 MHz and 2001 points give 5 kHz per point. A 4.2 MHz offset is 840
            // points, so the shoulder points are 1000 − 840 = 160 and 1000 + 840 = 1840.
            double low_pos = center - offsetPointPosition;
            // if the position is not the integral, here round off
            int low_pos1 = (int)Math.Ceiling(low_pos);
            double high_pos = center + offsetPointPosition;
            // if the position is not the integral, here round off.
            int high_pos1 = (int)Math.Ceiling(high_pos);

            // An offset larger than half the span puts a shoulder point off the trace, so nothing
            // is computed.
            if ((low_pos1 < 0) || (high_pos1 > (numDataPoints - 1)))
            {
                return;
            }

            double signalSpecTraceArrayTemp = signalSpecTraceArray[low_pos1];


            //Shoulder Atten's result
            m_lowerMaxShouPowerResult.Value = signalSpecTraceArrayTemp;
            // The reported shoulder frequencies are exact offsets from the center, not the
            // frequencies of the rounded trace points.
            m_lowerMaxShouFreqResult.Value = centerFreq - offsetPointFreq;

            double signalSpecTraceArrayTemp1 = signalSpecTraceArray[high_pos1];
            m_upperMaxShouPowerResult.Value = signalSpecTraceArrayTemp1;
            m_upperMaxShouFreqResult.Value = centerFreq + offsetPointFreq;

            //Edge Atten
            double signalSpecTraceArrayTemp2 = signalSpecTraceArray[center1];

            // Both edge power results take the same center-point value.
            m_lowerEdgePowerResult.Value = signalSpecTraceArrayTemp2;
            m_upperEdgePowerResult.Value = signalSpecTraceArrayTemp2;

            // Get the result of the lower shoulder atten
            m_lowerShouAttenResult.Value = signalSpecTraceArrayTemp - signalSpecTraceArrayTemp2;
            // Get the result of the upper shoulder atten
            m_upperShouAttenResult.Value = signalSpecTraceArrayTemp1 - signalSpecTraceArrayTemp2;

            // Get the overall result
            if (m_lowerShouAttenResult.Value >= m_upperShouAttenResult.Value)
            {
                m_overallShouAttenResult.Value = m_lowerShouAttenResult.Value;
            }
            else
            {
                m_overallShouAttenResult.Value = m_upperShouAttenResult.Value;
            }



            // for CMMB Pass or Fail, here we use the 0.5M as the redundancy during the spectrum
            double signalLowEdge = center - (signalBW / 2 - REDUNDANCY_CMMB_SHOULDERATTEN) / spanPerPoint;
            // The signal edges lie 0.5 MHz inside half the useful bandwidth. With 7.512 MHz and 5
            // kHz per point: (3.756 − 0.5) MHz / 5 kHz = 651.2 points, so the edges are at 348.8
            // and 1651.2. They round up to 349 and 1652.
            double signalHighEdge = center + (signalBW / 2 - REDUNDANCY_CMMB_SHOULDERATTEN) / spanPerPoint;

            int signalLowEdge1 = (int)Math.Ceiling((signalLowEdge));
            int signalHighEdge1 = (int)Math.Ceiling((signalHighEdge));

            // The lower segment covers indices 0 through the lower edge, so 349 + 1 = 350 points
            // in the example.
            int numDataPoint = signalLowEdge1 + 1;

            if ((m_lowerSpecArraySegment == null) || m_lowerSpecArraySegment.Length != numDataPoint)
            {
                // Resizing happens only when the length differs, so repeated sweeps with the same
                // settings reuse the buffer.
                m_lowerSpecArraySegment.Resize(numDataPoint);
            }

            for (int i = 0; i < numDataPoint; i++)
            {
                m_lowerSpecArraySegment[i] = signalSpecTraceArray[i];
            }

            // The upper segment runs from the upper edge to the last point. In the example 2000 −
            // 1651 = 349 points, indices 1652 to 2000.
            numDataPoint = (numDataPoints - 1) - (signalHighEdge1 - 1);

            if ((m_upperSpecArraySegment == null) || m_upperSpecArraySegment.Length != numDataPoint)
            {
                m_upperSpecArraySegment.Resize(numDataPoint);
            }

            for (int i = 0; i < numDataPoint; i++)
            {
                // The copy starts at the rounded upper edge, so segment element 0 is trace point
                // 1652 in the example.
                m_upperSpecArraySegment[i] = signalSpecTraceArray[signalHighEdge1 + i];
            }
        }

        /// <summary>
        /// After the base preset finishes, the radio-standard settings are reapplied so the live
        /// and per-view values match the current bandwidth.
        /// </summary>
        protected override void OnPresetted(object sender, EventArgs e)
        {
            base.OnPresetted(sender, e);
            RadioStandard_ValueChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The per-view slots are reset to their defaults during presetting, before the
        /// radio-standard handler runs on the presetted event.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);
            ResetSpecialMeasurementParameterForCMMB();
        }

        public override void PrepareResources()
        {
            base.PrepareResources();
            // Both segments are allocated for the largest sweep-point count the sweep-points
            // parameter allows.
            AllocSegment(m_lowerSpecArraySegment, (int)this.m_SweepPoints.MaxValue);
            AllocSegment(m_upperSpecArraySegment, (int)this.m_SweepPoints.MaxValue);
            if (DataDictionary.Contains("UnitConversionForYAxisUnit"))
            {
                Keysight.SA.Data.IAmplitudeParameter tmp = DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeParameter>("UnitConversionForYAxisUnit");
                // When present, the unit conversion result's format string is rebuilt from its
                // current amplitude unit.
                tmp.FormatString = "{0:A4}" + tmp.AmplitudeUnit.ToString();
            }
        }

        /// <summary>
        /// Swaps the live sweep settings when the view changes. The settings of the view being left
        /// are written into its slot, then the slot of the new view is loaded into the live
        /// parameters. Any value other than the shoulder view uses the spectrum slot, in both the
        /// save and the load.
        /// </summary>
        private void CMMBCurrentView_ValueChanged(object sender, EventArgs e)
		{
            if (Measurements.MeasMode.CMMB != (Measurements.MeasMode)this.m_measMode.Value)
			{
				return;
			}

			if (null == this.m_CMMBCurrentView)
			{
				return;
			}

			// Resolution is deferred only if no caller has already deferred it, and only then
			// resolved at the end. An outer deferral therefore stays in force, and the many writes
			// below are resolved together once.
			bool needEndDefer = !(this._dependencyResolver.IsDeferResolve);
			if (needEndDefer)
			{
				this._dependencyResolver.DeferResolve();
			}
			// PreviousValue identifies the view being left, so its slot receives the settings that
			// were live until now.
			switch ((enumViewSelectCMMB)this.m_CMMBCurrentView.PreviousValue)
			{
				case enumViewSelectCMMB.ShoulderAtten:
				{
					// for detector
					(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("DetectorStateForShouView")).Value = this.m_DetectorTypeAutoMan.Value;

					// for span
					(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("SpanForShouView")).Value = this.Span.Value;

					((DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("DetectorForShouView"))).Value = this.m_DetectorType.Value;

					((DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("TraceTypeForShouView"))).Value = this.m_TraceType.Value;

					((DataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SweepPointsForShouView"))).Value = this.m_SweepPoints.Value;

					((DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ResBWForShouView"))).Value = this.m_ResBW.Value;

					(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("ResBWStateForShouView")).Value = (this.m_ResBWAutoMan.Value);

					(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("VideoBWForShouView")).Value = this.m_videoBw.Value;

					(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("VideoBWStateForShouView")).Value = this.m_videoBwAutoMan.Value;

					(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("IntegBWForShouView")).Value = this.m_IntegBW.Value;

					(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("RRCFilterOnOffForShouView")).Value = this.m_RRCFilterOnOff.Value;

					(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("RRCFilterBWForShouView")).Value = this.m_RRCFilterBW.Value;

					(DataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("RRCFilterAlphaForShouView")).Value = this.m_RRCFilterAlpha.Value;
				}
				break;
				case enumViewSelectCMMB.RFSpectrum:
				default:
				{
					// for detector
					(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("DetectorStateForSpecView")).Value = this.m_DetectorTypeAutoMan.Value;

					// for span
					(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("SpanForSpecView")).Value = (this.Span.Value);

					((DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("DetectorForSpecView"))).Value = this.m_DetectorType.Value;

					((DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("TraceTypeForSpecView"))).Value = this.m_TraceType.Value;

					((DataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SweepPointsForSpecView"))).Value = this.m_SweepPoints.Value;

					((DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ResBWForSpecView"))).Value = this.m_ResBW.Value;

					(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("ResBWStateForSpecView")).Value = this.m_ResBWAutoMan.Value;

					(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("VideoBWForSpecView")).Value = this.m_videoBw.Value;

					(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("VideoBWStateForSpecView")).Value = this.m_videoBwAutoMan.Value;

					(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("IntegBWForSpecView")).Value = this.m_IntegBW.Value;

					(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("RRCFilterOnOffForSpecView")).Value = this.m_RRCFilterOnOff.Value;

					(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("RRCFilterBWForSpecView")).Value = this.m_RRCFilterBW.Value;

					(DataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("RRCFilterAlphaForSpecView")).Value = this.m_RRCFilterAlpha.Value;
				}
				break;
			}

			// The new view's slot is loaded into the live parameters. Span is loaded after the
			// bandwidth and integration settings, and the RRC filter settings last.
			switch ((enumViewSelectCMMB)this.m_CMMBCurrentView.Value)
			{
				case enumViewSelectCMMB.ShoulderAtten:
				{					
					m_DetectorTypeAutoMan.Value = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("DetectorStateForShouView").Value;

					m_DetectorType.Value = DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("DetectorForShouView").Value;

					this.m_TraceType.Value = DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("TraceTypeForShouView").Value;

					this.m_SweepPoints.Value = DataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SweepPointsForShouView").Value;

					this.m_ResBW.Value = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ResBWForShouView").Value;

					this.m_ResBWAutoMan.Value = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("ResBWStateForShouView").Value;

					this.m_videoBw.Value = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("VideoBWForShouView").Value;

					this.m_videoBwAutoMan.Value = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("VideoBWStateForShouView").Value;

					this.m_IntegBW.Value = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("IntegBWForShouView").Value;

					this.Span.Value = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("SpanForShouView").Value;

					this.m_RRCFilterOnOff.Value = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("RRCFilterOnOffForShouView").Value;

					this.m_RRCFilterBW.Value = (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("RRCFilterBWForShouView")).Value;

					this.m_RRCFilterAlpha.Value = (DataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("RRCFilterAlphaForShouView")).Value;

				}
				break;
				case enumViewSelectCMMB.RFSpectrum:
				default:
				{
					m_DetectorTypeAutoMan.Value = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("DetectorStateForSpecView").Value;

					m_DetectorType.Value = DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("DetectorForSpecView").Value;

					this.m_TraceType.Value = DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("TraceTypeForSpecView").Value;

					this.m_SweepPoints.Value = DataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SweepPointsForSpecView").Value;

					this.m_ResBW.Value = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ResBWForSpecView").Value;

					this.m_ResBWAutoMan.Value = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("ResBWStateForSpecView").Value;

					this.m_videoBw.Value = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("VideoBWForSpecView").Value;

					this.m_videoBwAutoMan.Value = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("VideoBWStateForSpecView").Value;

					this.m_IntegBW.Value = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("IntegBWForSpecView").Value;

					this.Span.Value = DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("SpanForSpecView").Value;

					this.m_RRCFilterOnOff.Value = DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("RRCFilterOnOffForSpecView").Value;

					this.m_RRCFilterBW.Value = (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("RRCFilterBWForSpecView")).Value;

					this.m_RRCFilterAlpha.Value = (DataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("RRCFilterAlphaForSpecView")).Value;

				}
				break;
			}
			if (needEndDefer)
			{
				// Resolves once for all the writes above, only when this handler began the
				// deferral.
				this._dependencyResolver.Resolve();
			}
		}

		/// <summary>
		/// Restores every slot parameter to its default for the spectrum, shoulder and mask views.
		/// The live parameters are not changed here.
		/// </summary>
		private void ResetSpecialMeasurementParameterForCMMB()
		{       
			//for span, resBW, detector
			#region InitParamForSpecView

		    (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("SpanForSpecView")).Value
			    = (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("SpanForSpecView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("DetectorStateForSpecView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("DetectorStateForSpecView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("DetectorForSpecView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("DetectorForSpecView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("TraceTypeForSpecView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("TraceTypeForSpecView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SweepPointsForSpecView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SweepPointsForSpecView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ResBWForSpecView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ResBWForSpecView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("ResBWStateForSpecView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("ResBWStateForSpecView")).DefaultValue;

			(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("VideoBWForSpecView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("VideoBWForSpecView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("VideoBWStateForSpecView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("VideoBWStateForSpecView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("IntegBWForSpecView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("IntegBWForSpecView")).DefaultValue;

			(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("RRCFilterOnOffForSpecView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("RRCFilterOnOffForSpecView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("RRCFilterBWForSpecView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("RRCFilterBWForSpecView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("RRCFilterAlphaForSpecView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("RRCFilterAlphaForSpecView")).DefaultValue;
			#endregion InitParamForSpecView
			#region InitParamForShouView
			(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("SpanForShouView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("SpanForShouView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("DetectorStateForShouView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("DetectorStateForShouView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("DetectorForShouView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("DetectorForShouView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("TraceTypeForShouView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("TraceTypeForShouView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SweepPointsForShouView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SweepPointsForShouView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ResBWForShouView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ResBWForShouView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("ResBWStateForShouView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("ResBWStateForShouView")).DefaultValue;

			(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("VideoBWForShouView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("VideoBWForShouView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("VideoBWStateForShouView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("VideoBWStateForShouView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("IntegBWForShouView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("IntegBWForShouView")).DefaultValue;

			(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("RRCFilterOnOffForShouView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("RRCFilterOnOffForShouView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("RRCFilterBWForShouView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("RRCFilterBWForShouView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("RRCFilterAlphaForShouView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("RRCFilterAlphaForShouView")).DefaultValue;
			#endregion InitParamForShouView

			#region InitParamForMaskView
			(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("SpanForMaskView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("SpanForMaskView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("DetectorStateForMaskView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("DetectorStateForMaskView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("DetectorForMaskView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("DetectorForMaskView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("TraceTypeForMaskView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("TraceTypeForMaskView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SweepPointsForMaskView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SweepPointsForMaskView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ResBWForMaskView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ResBWForMaskView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("ResBWStateForMaskView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("ResBWStateForMaskView")).DefaultValue;

			(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("VideoBWForMaskView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("VideoBWForMaskView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("VideoBWStateForMaskView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("VideoBWStateForMaskView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("IntegBWForMaskView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("IntegBWForMaskView")).DefaultValue;

			(DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("RRCFilterOnOffForMaskView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("RRCFilterOnOffForMaskView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("RRCFilterBWForMaskView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("RRCFilterBWForMaskView")).DefaultValue;
			(DataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("RRCFilterAlphaForMaskView")).Value
				= (DataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("RRCFilterAlphaForMaskView")).DefaultValue;
			#endregion InitParamForMaskView
		}
        /// <summary>
        /// Code to be executed when the Radio Standard parameter has been changed. This code checks the value and sets the parameters for the selected bandwidth.
        /// </summary>
        /// <param name="sender">Reference to the object that sent the event</param>
        /// <param name="e">Empty Event Arguments</param>
        public override void RadioStandard_ValueChanged(object sender, EventArgs e)
        {
            // Does nothing outside CMMB mode, or before both the device type and radio bandwidth
            // are bound.
            if(Measurements.MeasMode.CMMB != (Measurements.MeasMode)this.m_measMode.Value)
            {
                return;
            }

            if ((null == this.m_CMMBDeviceType) || (null == this.m_CMMBRadioBW))
            {
                return;
            }

            // Deferral works as in the view handler: only the outermost caller resolves, once,
            // after all writes.
            bool needEndDefer = !(this._dependencyResolver.IsDeferResolve);
			
            if (needEndDefer)
            {
                this._dependencyResolver.DeferResolve();
            }

            Measurements.CMMBModeParamStateFactory.enumRadioBW curBW = (Measurements.CMMBModeParamStateFactory.enumRadioBW)this.m_CMMBRadioBW.Value;

            {
                // Only the 8 MHz bandwidth has a case. Any other value skips all writes, though
                // automatic scaling is still turned on below.
                switch (curBW)
                {
                case Measurements.CMMBModeParamStateFactory.enumRadioBW.BW_8:
                    {
                        // Sets the useful bandwidth to 7.512 MHz and the shoulder offset minimum
                        // to 3.5 MHz, and turns auto detector off.
                        m_CMMBUsefulSignalBW.Value = 7.512e+6;
                        m_DetectorTypeAutoMan.Value = false;
                        m_CMMBShoulderOffsetFreq.MinValue = 3.5e6;                        
						// The live settings follow the view currently shown. The shoulder view
						// uses 3 kHz RBW and VBW with auto VBW off; the spectrum view uses 3.9 kHz
						// RBW and 39 kHz VBW with auto VBW on. Both use 2001 points, the normal
						// detector and a normal trace.
						if(enumViewSelectCMMB.ShoulderAtten==(enumViewSelectCMMB)m_CMMBCurrentView.Value)
						{
							m_SweepPoints.Value = 2001;
							m_ResBW.Value = 3000;
							m_ResBWAutoMan.Value = false;
							m_videoBw.Value = 3000;
							m_videoBwAutoMan.Value = false;
							m_DetectorType.Value = Types.Detector.Normal;
							m_TraceType.Value = Types.TraceType.Normal;
						}
						else
						{
							m_SweepPoints.Value = 2001;
							m_ResBW.Value = 3900;
							m_ResBWAutoMan.Value = false;
							m_videoBw.Value = 39000;
							m_videoBwAutoMan.Value = true;
							m_DetectorType.Value = Types.Detector.Normal;
							m_TraceType.Value = Types.TraceType.Normal;
						}

                        (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("IntegBWForSpecView")).Value = 8.0e+6;
                        (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("IntegBWForShouView")).Value = 8.0e+6;

                        (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("RRCFilterBWForSpecView")).Value = 7.512e+6;
                        (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("RRCFilterBWForShouView")).Value = 7.512e+6;
                        
                        (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("RRCFilterOnOffForSpecView")).Value = false;
                        (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("RRCFilterOnOffForShouView")).Value = false;
                        
                        (DataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("RRCFilterAlphaForSpecView")).Value = 0.22;
                        (DataDictionary.SafeGet<Keysight.SA.Data.IDoubleParameter>("RRCFilterAlphaForShouView")).Value = 0.22;
                        
                        (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("SpanForSpecView")).Value = 1.0e+7;
                        (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("SpanForShouView")).Value = 1.0e+7;

                        (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ResBWForSpecView")).Value = 3900;
                        (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("ResBWForShouView")).Value = 3000;
						
                        (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("ResBWStateForSpecView")).Value = false;
                        (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("ResBWStateForShouView")).Value = false;
						
                        (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("VideoBWForSpecView")).Value = 39000;
                        (DataDictionary.SafeGet<Keysight.SA.Data.IFrequencyParameter>("VideoBWForShouView")).Value = 3000;

                        (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("VideoBWStateForSpecView")).Value = true;
                        (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("VideoBWStateForShouView")).Value = false;

                        (DataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SweepPointsForSpecView")).Value = 2001;
                        (DataDictionary.SafeGet<Keysight.SA.Data.IIntParameter>("SweepPointsForShouView")).Value = 2001;
						
                        (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("DetectorStateForSpecView")).Value = false;
                        (DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("DetectorStateForShouView")).Value = false;


                        (DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("DetectorForSpecView")).Value =
                            (Types.Detector.Normal);
                        (DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("DetectorForShouView")).Value =
                            (Types.Detector.Normal);
                        (DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("TraceTypeForSpecView")).Value =
                            (Types.TraceType.Normal);
                        (DataDictionary.SafeGet<Keysight.SA.Data.IEnumParameter>("TraceTypeForShouView")).Value =
                            (Types.TraceType.Normal);

                        // Sweep time is switched to auto after the per-view slots have been
                        // overwritten with the 8 MHz settings.
                        m_SweepTimeAutoMan.Value = true;
                    }
                    break;
                }
            }
            if (needEndDefer)
            {
                this._dependencyResolver.Resolve();
            }            
			// Automatic scaling is turned on after resolution, whatever the radio bandwidth.
			m_AutoScalingOnOff.Value = true;
        }

        /// <summary>
        /// Builds the list returned for one remote result index. Index 1 gives channel power,
        /// density or both. Index 2 gives the spectrum trace. Index 3 gives the seven shoulder
        /// values. Indexes 4 and 5 give the lower and upper out-of-band traces. Any other index
        /// returns null.
        /// </summary>
        protected override Keysight.Ccl.Api.UI.ListValue UpdateMeasReadFetchData(int index)
        {
            switch (index)
            {
                case 1:
                    // The channel-power subnode returns one value; when a Y axis unit exists it is
                    // converted from dBm to that unit.
                    if (m_subNode == MeasReadFetchSubNode.Chpower)
                    {
                        // The buffer is reused while its length matches the needed count and
                        // replaced otherwise. A switch between one-value and two-value answers
                        // allocates a new array.
                        if (m_scpiIndex1 == null || m_scpiIndex1.Length != 1)
                        {
                            m_scpiIndex1 = new float[1];
                        }

                        if (DataDictionary.Contains("Y Axis Unit"))
                        {
                            m_scpiIndex1[0] = (float)Measurements.YAxisConversion.ConvertFromDbm(m_chpResult.Value, DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeUnitParameter>("Y Axis Unit"),
                                DataDictionary.SafeGet<Keysight.SA.Data.IImpedanceParameter>("Impedance"));
                        }
                        else
                        {
                            m_scpiIndex1[0] = (float)m_chpResult.Value;
                        }
                    }
                    else if (m_subNode == MeasReadFetchSubNode.Density)
                    {
                        if (m_scpiIndex1 == null || m_scpiIndex1.Length != 1)
                        {
                            m_scpiIndex1 = new float[1];
                        }

                        if (DataDictionary.Contains("Y Axis Unit"))
                        {
                            m_scpiIndex1[0] = (float)Measurements.YAxisConversion.ConvertFromDbm(m_psdResult.Value, DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeUnitParameter>("Y Axis Unit"),
                                DataDictionary.SafeGet<Keysight.SA.Data.IImpedanceParameter>("Impedance"));
                        }
                        else
                        {
                            m_scpiIndex1[0] = (float)m_psdResult.Value;
                        }
                    }
                    else
                    {
                        // Any other subnode returns two values: channel power first, then density,
                        // both converted when a Y axis unit exists.
                        if (m_scpiIndex1 == null || m_scpiIndex1.Length != 2)
                        {
                            m_scpiIndex1 = new float[2];
                        }

                        if (DataDictionary.Contains("Y Axis Unit"))
                        {
                            m_scpiIndex1[0] = (float)Measurements.YAxisConversion.ConvertFromDbm(m_chpResult.Value, DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeUnitParameter>("Y Axis Unit"),
                                DataDictionary.SafeGet<Keysight.SA.Data.IImpedanceParameter>("Impedance"));

                            m_scpiIndex1[1] = (float)Measurements.YAxisConversion.ConvertFromDbm(m_psdResult.Value, DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeUnitParameter>("Y Axis Unit"),
                                DataDictionary.SafeGet<Keysight.SA.Data.IImpedanceParameter>("Impedance"));
                        }
                        else
                        {
                            m_scpiIndex1[0] = (float)m_chpResult.Value;
                            m_scpiIndex1[1] = (float)m_psdResult.Value;
                        }
                    }
                    return new Keysight.Ccl.Api.UI.ListValue(m_scpiIndex1);

                case 2:

                    // Before any trace is stored, a single 0.0 is returned instead of a trace.
                    if (null != m_spectrumTraceDataObjects[0].Value)
                    {
                        return m_spectrumTraceDataObjects[0].Value;
                    }
                    else
                    {
                        return new Keysight.Ccl.Api.UI.ListValue(0.0);
                    }
                //SCPI MEAS? CPOWer again
                case 3:
                    return new Keysight.Ccl.Api.UI.ListValue(ScpiIndex3ResultsForCMMB());

                case 4:
                    // Outside the shoulder view, and when no trace is stored, the answer is a
                    // single −999.
                    if (enumViewSelectCMMB.ShoulderAtten != (enumViewSelectCMMB)m_CMMBCurrentView.Value)
                    {
                        return new Keysight.Ccl.Api.UI.ListValue(-999.0);
                    }
                    if (null != m_CMMBLeftShoulderTraceDataObjects[0].Value)
                    {
                        return m_CMMBLeftShoulderTraceDataObjects[0].Value;
                    }
                    else
                    {
                        return new Keysight.Ccl.Api.UI.ListValue(-999.0);
                    }

                case 5:
                    if (enumViewSelectCMMB.ShoulderAtten != (enumViewSelectCMMB)m_CMMBCurrentView.Value)
                    {
                        return new Keysight.Ccl.Api.UI.ListValue(-999.0);
                    }
                    if (null != m_CMMBRightShoulderTraceDataObjects[0].Value)
                    {
                        return m_CMMBRightShoulderTraceDataObjects[0].Value;
                    }
                    else
                    {
                        return new Keysight.Ccl.Api.UI.ListValue(-999.0);
                    }
            }
            return null;
        }

        /// <summary>
        /// Returns seven values in this order: overall, lower and upper attenuation, lower shoulder
        /// power, lower shoulder frequency, upper shoulder power, upper shoulder frequency. Outside
        /// the shoulder view all seven are −999.
        /// </summary>
        internal double[] ScpiIndex3ResultsForCMMB()
        {
            int invalidValue = -999;
            double[] tmpRet = new double[7];

            if (enumViewSelectCMMB.ShoulderAtten != (enumViewSelectCMMB)m_CMMBCurrentView.Value)
            {
                tmpRet[0] = invalidValue;
                tmpRet[1] = invalidValue;
                tmpRet[2] = invalidValue;
                tmpRet[3] = invalidValue;
                tmpRet[4] = invalidValue;
                tmpRet[5] = invalidValue;
                tmpRet[6] = invalidValue;
            }
            else
			{
				// Only the two shoulder powers are converted from dBm to the Y axis unit.
				// Attenuations stay in dB and frequencies in hertz.
				if (DataDictionary.Contains("Y Axis Unit"))
				{
					tmpRet[0] = this.m_overallShouAttenResult.Value;
					tmpRet[1] = this.m_lowerShouAttenResult.Value;
					tmpRet[2] = this.m_upperShouAttenResult.Value;
					tmpRet[3] = Measurements.YAxisConversion.ConvertFromDbm(this.m_lowerMaxShouPowerResult.Value,
								DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeUnitParameter>("Y Axis Unit"),
								DataDictionary.SafeGet<Keysight.SA.Data.IImpedanceParameter>("Impedance"));
					tmpRet[4] = this.m_lowerMaxShouFreqResult.Value;
					tmpRet[5] = Measurements.YAxisConversion.ConvertFromDbm(this.m_upperMaxShouPowerResult.Value,
								DataDictionary.SafeGet<Keysight.SA.Data.IAmplitudeUnitParameter>("Y Axis Unit"),
								DataDictionary.SafeGet<Keysight.SA.Data.IImpedanceParameter>("Impedance"));
					tmpRet[6] = this.m_upperMaxShouFreqResult.Value;
				}
				else
				{
					// Without a Y axis unit, the powers are returned in dBm as stored.
					tmpRet[0] = m_overallShouAttenResult.Value;
					tmpRet[1] = m_lowerShouAttenResult.Value;
					tmpRet[2] = m_upperShouAttenResult.Value;
					tmpRet[3] = m_lowerMaxShouPowerResult.Value;
					tmpRet[4] = m_lowerMaxShouFreqResult.Value;
					tmpRet[5] = m_upperMaxShouPowerResult.Value;
					tmpRet[6] = m_upperMaxShouFreqResult.Value;
				}
            }

            return tmpRet;
        }

        #endregion Other Functions



    }
}
