/*
 * Sets up and tears down a TD-SCDMA modulation-accuracy measurement around a MAC engine
 * (m_macMeas) that the framework turns on in PrepareResources and off in ReleaseResources. The
 * constructor finds the message service, sets the SCPI and display names, runs a chain of
 * initialisation steps, and registers a capture-buffer serializer when the parent application
 * supports IQ capture. PrepareResources and ReleaseResources work as a pair around the BBIQ
 * range-auto shadow: the first saves it and the second restores it, so each prepare must be
 * matched by a release. OnAllocateArraySegments reserves a fixed capacity for each trace segment
 * and leaves it at length zero, and PrepareResources sets the lengths back to zero before each
 * run. Dispose unhooks the engine's event handlers before disposing the engine and the shared IQ
 * acquisition object.
 */
using System;
using System.Collections;

using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Serialize;
using BriroDor.Types;
using Agilent.SAPhysics;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TdEvm
{
    /// <summary />
    public partial class TdEvmMeasurement : MeasurementBase, IEvmMeasurement, IYAutoScalingRequester, IXAutoScalingRequester, IIQCaptureMeasurement
    {
        public const double PEAK_SEARCH_PERIOD_IN_SEC = 0.001;
        /// <summary>
        /// TD-SCDMA chip rate in chips per second, stored as a float; at 1.28e6 chips/s, one
        /// PEAK_SEARCH_PERIOD_IN_SEC of 0.001 s holds 1280 chips.
        /// </summary>
        public const float TDSCDMA_CHIP_RATE = 1.28e+06f;
        /// <summary>
        /// Sets two capacities in OnAllocateArraySegments: the raw float IQ segment gets twice this
        /// many floats (6,000,000), and the captured RF segment gets this many doubles (3,000,000).
        /// </summary>
        private const int MAX_POINTS = 3000000;
        /// <summary>
        /// Capacity, in doubles, reserved for m_FilteredSubFrameArray in OnAllocateArraySegments.
        /// </summary>
        private const int SUBFRAME_IQ_LENGTH = 25728;
        /// <summary>
        /// Base for the per-chip segment capacities: 2 × 1000 = 2000 for each polar IQ array, 1000
        /// for each error trace, and 2 × 4 × 1000 = 8000 for each I/Q polar trace array.
        /// </summary>
        private const int MAX_CHIPS = 1000;
        private const int INTERPOLATION_POINTS = 7;

        /// <summary>
        /// Engine that does the measurement work. PrepareResources and ReleaseResources turn it on
        /// and off through its MacEngineBase Enabled property. Dispose removes this object's
        /// Completed, IQErrorReport and BebopReport handlers, disposes it and sets it to null.
        /// </summary>
        private BriroDor.MAC.TdEvm m_macMeas;
        private bool m_acqCompleted;
        private bool m_needReprocess;
        private BriroDor.InstInterfaces.IMessageService m_messageService;
        private bool m_triggerRefErrorFlag;
        private TdEvmMeasResultSerializer m_xsb;
        private PreselectorParamEvents _preselectorEvents;
        private TriggerParamEvents _triggerParamEvents;
        private BriroDor.InstInterfaces.IDataDictionary m_appDataDictionary;
        private Hashtable m_platform;
        private DiagAcqParamEventHandlers m_diagAcqParamsEvents;

        private IFrequencyParameter m_centerFreq;
        private IFrequencyParameter m_centerFreqStep;
        private IBooleanParameter m_centerFreqStepState;
        private IRelativeAmplitudeParameter m_mechanicalAtten;
        private IDoubleParameter m_autoCalcMechAtten;
        private IBooleanParameter m_enableElectricalAtten;
        private IRelativeAmplitudeParameter m_electricalAtten;
        private IDoubleParameter m_autoCalcElecAtten;
        private IBooleanParameter m_elecAttBypass;
        private IBooleanParameter m_internalPreamp;
        private IEnumParameter m_internalPreampBand;
        private IEnumParameter m_preAdjustAtten;
        private IBooleanParameter m_enforceAutoAtten;
        private IRelativeAmplitudeParameter m_peakToMeanRatio;
        private IBooleanParameter m_elecAttenAvailable;
        private IEnumParameter m_optAttenMinClip;
        private IBooleanParameter m_MPAdapterPreamp;
        private IEnumParameter m_triggerSource;
        private IEnumParameter m_refOscSrc;
        private IFrequencyParameter m_refFreq;
        private IEnumParameter m_rfSignalInput;
        private IEnumParameter m_inputCoupling;
        private IRelativeAmplitudeParameter m_extGainPreamp;
        private IRelativeAmplitudeParameter m_extGainMs;
        private IRelativeAmplitudeParameter m_extGainBts;
        private IEnumParameter m_extGainValueSelection;
        private IIntParameter m_analysisSubframe;
        private IFrequencyParameter m_infoBw;
        private IBooleanParameter m_ifGainOnOff;
        private IBooleanParameter m_ifGainAutoMan;
        private IEnumParameter<RadioDevice> m_radioDevice;
        private IIntParameter m_resultInterval;

        private IDoubleParameterArray m_emsEvmArray;
        private IDoubleParameterArray m_peakEvmArray;
        private IDoubleParameterArray m_rhoArray;
        private IDoubleParameterArray m_peakCdeArray;
        private IDoubleParameterArray m_freqErrorArray;

        private IDoubleParameter m_filterAlpha;
        private IEnumParameter m_spectrum;
        private IEnumParameter m_analysisTimeslot;
        private IEnumParameter m_slotFreqRef;
        private IIntParameter m_uplinkSwitchPoint;
        private IIntParameter m_scrambleCode;
        private IIntParameter m_uplinkPilot;
        private IEnumParameter m_timingRef;
        private IIntParameter m_maxUserTS0;
        private IIntParameter m_maxUserTS1;
        private IIntParameter m_maxUserTS2;
        private IIntParameter m_maxUserTS3;
        private IIntParameter m_maxUserTS4;
        private IIntParameter m_maxUserTS5;
        private IIntParameter m_maxUserTS6;
        private IDoubleParameter m_activeSlotThreashold;
        private IDoubleParameter m_activeChannelThreashold;
        private IEnumParameter m_syncType;
        private IBooleanParameter m_hsdpa8psk;
        private IBooleanParameter m_modScheme;
        private IBooleanParameter m_activeChannelThreasholdState;
        private IEnumParameter m_evmResultIQOffset;
        private IBooleanParameter m_compensateIQImb;
        private IBooleanParameter m_compensateIQImbFreq;
        private IBooleanParameter m_rrcFilter;
        private IEnumParameterArray m_modFormatArray;
        private IBooleanParameter m_normalize;
        private IIntParameter m_spreadCodeLength;
        private IIntParameter m_codeChannel;
        private IBooleanParameter m_codeChanDet;
        private IBooleanParameterArray m_codeChanStatusArray;
        private IIntParameterArray m_midambleShiftNumberArray;
        private IBooleanParameter m_phaseShiftDetection;
        private IDoubleParameterArray m_phaseRotateNumberArray;
        private IBooleanParameter m_multiCarrierDemod;
        private IIntParameter m_demodCarrierNumber;
        private IIntParameter m_demodCarrierResult;
        private IEnumParameter m_FRCHannel;
        private IBooleanParameter m_calcClimitsFailResult;

        /// <summary>
        /// Scratch scalar results. Each name matches a parameter field declared further down, minus
        /// the "tmp" prefix, for example m_tmpRhoAvg and m_rhoAvg. Most come in Avg/Max pairs, and
        /// the last four are integer code-length and code-index positions.
        /// </summary>
        private double m_tmpRhoAvg;
        private double m_tmpRhoMax;
        private double m_tmpRmsEvmAvg;
        private double m_tmpRmsEvmMax;
        private double m_tmpPeakEvmAvg;
        private double m_tmpPeakEvmMax;
        private double m_tmpMagErrorAvg;
        private double m_tmpMagErrorMax;
        private double m_tmpPeakMagErrorAvg;
        private double m_tmpPeakMagErrorMax;
        private double m_tmpPhaseErrorAvg;
        private double m_tmpPhaseErrorMax;
        private double m_tmpPeakPhaseErrorAvg;
        private double m_tmpPeakPhaseErrorMax;
        private double m_tmpPeakCdeAvg;
        private double m_tmpPeakCdeMax;
        private double m_tmpPeakActiveCdeAvg;
        private double m_tmpPeakActiveCdeMax;
        private double m_tmpFreqErrorAvg;
        private double m_tmpFreqErrorMax;
        private double m_tmpIqOffsetAvg;
        private double m_tmpIqOffsetMax;
        private double m_tmpQuadErrorAvg;
        private double m_tmpQuadErrorMax;
        private double m_tmpGainImbalanceAvg;
        private double m_tmpGainImbalanceMax;
        private double m_tmpTimeOffsetAvg;
        private double m_tmpTimeOffsetMax;
        private int m_tmpPeakCdePosCodeLength;
        private int m_tmpPeakCdePosCodeIndex;
        private int m_tmpPeakActiveCdePosCodeLength;
        private int m_tmpPeakActiveCdePosCodeIndex;

        /// <summary>
        /// Published scalar result parameters. Most are Avg/Max pairs; frequency error is a
        /// frequency parameter and IQ offset a relative-amplitude parameter, so those values carry
        /// their own units.
        /// </summary>
        private IDoubleParameter m_rhoAvg;
        private IDoubleParameter m_rhoMax;
        private IDoubleParameter m_rmsEvmAvg;
        private IDoubleParameter m_rmsEvmMax;
        private IDoubleParameter m_peakEvmAvg;
        private IDoubleParameter m_peakEvmMax;
        private IDoubleParameter m_magErrorAvg;
        private IDoubleParameter m_magErrorMax;
        private IDoubleParameter m_peakMagErrorAvg;
        private IDoubleParameter m_peakMagErrorMax;
        private IDoubleParameter m_phaseErrorAvg;
        private IDoubleParameter m_phaseErrorMax;
        private IDoubleParameter m_peakPhaseErrorAvg;
        private IDoubleParameter m_peakPhaseErrorMax;
        private IDoubleParameter m_peakCdeAvg;
        private IDoubleParameter m_peakCdeMax;
        private IDoubleParameter m_peakActiveCdeAvg;
        private IDoubleParameter m_peakActiveCdeMax;
        private IFrequencyParameter m_freqErrorAvg;
        private IFrequencyParameter m_freqErrorMax;
        private IRelativeAmplitudeParameter m_iqOffsetAvg;
        private IRelativeAmplitudeParameter m_iqOffsetMax;
        private IDoubleParameter m_quadErrorAvg;
        private IDoubleParameter m_quadErrorMax;
        private IDoubleParameter m_gainImbalanceAvg;
        private IDoubleParameter m_gainImbalanceMax;
        private IDoubleParameter m_timeOffsetAvg;
        private IDoubleParameter m_timeOffsetMax;
        private IIntParameter m_peakCdePosCodeLength;
        private IIntParameter m_peakCdePosCodeIndex;
        private IIntParameter m_peakActiveCdePosCodeLength;
        private IIntParameter m_peakActiveCdePosCodeIndex;
        private IIntParameter m_numberOfActiveChannels;
        private IDoubleParameter m_totalDataPower;
        private IDoubleParameter m_cdpInDbm;
        private IDoubleParameter m_cdpInDb;
        private IDoubleParameter m_cdeInDbm;
        private IDoubleParameter m_cdeInDb;
        private IDoubleParameter m_peakActiveCde;
        private IIntParameter m_lengthPeakActiveCde;
        private IIntParameter m_noPeakActiveCde;
        private IDoubleParameter m_peakCde;
        private IIntParameter m_lengthPeakCde;
        private IIntParameter m_noPeakCde;
        private IIntParameter m_noUser;

        /// <summary>
        /// List-valued result parameters for traces and vectors, with m_resultsVectors as a
        /// list-parameter array.
        /// </summary>
        private SAListParameter<float> m_iqTraceVector;
        private SAListParameter<double> m_scalarResults;
        private SAListParameter<double> m_filterdSubframeVector;
        private SAListParameter<double> m_unnormalizedIqPolarVector;
        private SAListParameter<double> m_normalizedIqPolarVector;
        private SAListParameter<double> m_magErrorVector;
        private SAListParameter<double> m_phaseErrorVector;
        private SAListParameter<double> m_evmVector;
        private SAListParameter<double> m_codeLengthVector;
        private SAListParameter<double> m_channelActiveFlagVector;
        private SAListParameter<double> m_unnormalizedCdpVector;
        private SAListParameter<double> m_normalizedCdpVector;
        private SAListParameter<double> m_normalizedCDEVector;
        private SAListParameter<double> m_totalPowerVector;
        private SAListParameter<double> m_midamblePowerVector;
        private SAListParameter<double> m_dataPower1Vector;
        private SAListParameter<double> m_dataPower2Vector;
        private SAListParameter<double> m_timeOffsetVector;
        private SAListParameter<double> m_passFailVector;
        private SAListParameter<double> m_timeSlotActiveFlagVector;
        private SAListParameterArray<double> m_resultsVectors;

        private IBooleanParameter m_passFail;
        private IIntParameter m_acturalAcqPoints;
        private IDoubleParameter m_acturalAcqTime;
        private IDoubleParameter m_acturalSampleInterval;
        private IDoubleParameter m_acturalIfbw;

        /// <summary>
        /// List parameters for the polar, captured-RF, code-domain display, channel-list,
        /// midamble-shift and phase-shift results, plus an array for invalid results.
        /// </summary>
        private SAListParameter<double> m_iPolarVector;
        private SAListParameter<double> m_qPolarVector;
        private SAListParameter<double> m_iFullPolarVector;
        private SAListParameter<double> m_qFullPolarVector;
        private SAListParameter<double> m_capturedRf;
        private SAListParameter<double> m_displayCdpVector;
        private SAListParameter<double> m_displayCdActiveFlagVector;
        private SAListParameter<double> m_displayCdpBarWidthVector;
        private SAListParameter<double> m_channelListCodeLevelVector;
        private SAListParameter<double> m_channelListCodeIndexVector;
        private SAListParameter<double> m_channelListCdpInDbmVector;
        private SAListParameter<double> m_channelListCdpInDbVector;
        private SAListParameter<double> m_channelListCdeInDbVector;
        private SAListParameter<double> m_cdpMidambleShiftVector;
        private SAListParameter<double> m_phaseShiftVector;
        private SAListParameter<double> m_channelPhaseShiftVector;
        private SAListParameterArray<double> m_invalidResults;

        private IEnumParameter m_viewSwitch;
        private IIntParameter m_viewSwitchNum;

        /// <summary>
        /// Vertical scale settings for five traces (Mag, Phase, Evm, Cdp and CapTimeDataTrace),
        /// each with per-division, reference level, reference position and auto flag. The Cdp and
        /// capture-time per-division values are relative-amplitude parameters; the others are plain
        /// doubles.
        /// </summary>
        private IDoubleParameter m_yScaleDivMag;
        private IDoubleParameter m_yScaleDivPhase;
        private IDoubleParameter m_yScaleDivEvm;
        private IRelativeAmplitudeParameter m_yScaleDivCdp;
        private IRelativeAmplitudeParameter m_yScaleDivCapTimeDataTrace;
        private IDoubleParameter m_yScaleRefMag;
        private IDoubleParameter m_yScaleRefPhase;
        private IDoubleParameter m_yScaleRefEvm;
        private IDoubleParameter m_yScaleRefCdp;
        private IDoubleParameter m_yScaleRefCapTimeDataTrace;
        private IEnumParameter m_yScaleRefPosMag;
        private IEnumParameter m_yScaleRefPosPhase;
        private IEnumParameter m_yScaleRefPosEvm;
        private IEnumParameter m_yScaleRefPosCdp;
        private IEnumParameter m_yScaleRefPosCapTimeDataTrace;
        private IBooleanParameter m_yScaleAutoMag;
        private IBooleanParameter m_yScaleAutoPhase;
        private IBooleanParameter m_yScaleAutoEvm;
        private IBooleanParameter m_yScaleAutoCdp;
        private IBooleanParameter m_yScaleAutoCapTimeDataTrace;

        /// <summary>
        /// Horizontal scale settings with the same four-part pattern per trace. Cdp uses integer
        /// parameters and the capture-time trace uses time parameters, while Mag, Phase and Evm use
        /// doubles.
        /// </summary>
        private IDoubleParameter m_xScaleDivMag;
        private IDoubleParameter m_xScaleDivPhase;
        private IDoubleParameter m_xScaleDivEvm;
        private IIntParameter m_xScaleDivCdp;
        private ITimeParameter m_xScaleDivCapTimeDataTrace;
        private IDoubleParameter m_xScaleRefMag;
        private IDoubleParameter m_xScaleRefPhase;
        private IDoubleParameter m_xScaleRefEvm;
        private IIntParameter m_xScaleRefCdp;
        private ITimeParameter m_xScaleRefCapTimeDataTrace;
        private IEnumParameter m_xScaleRefPosMag;
        private IEnumParameter m_xScaleRefPosPhase;
        private IEnumParameter m_xScaleRefPosEvm;
        private IEnumParameter m_xScaleRefPosCdp;
        private IEnumParameter m_xScaleRefPosCapTimeDataTrace;
        private IBooleanParameter m_xScaleAutoMag;
        private IBooleanParameter m_xScaleAutoPhase;
        private IBooleanParameter m_xScaleAutoEvm;
        private IBooleanParameter m_xScaleAutoCdp;
        private IBooleanParameter m_xScaleAutoCapTimeDataTrace;

        private IIntParameter m_chipOffset;
        private IIntParameter m_iqChips;
        private IBooleanParameter m_interpolation;
        private IBooleanParameter m_fortyfiveDegRot;
        private IBooleanParameter m_fullVector;
        private IEnumParameter m_vecConstln;

        /// <summary>
        /// Marker state factory and data handler, exposed read-only through MarkerParam and
        /// MarkerDataHandler.
        /// </summary>
        TdscdmaEvmMarkerStateFactory m_markerStateFactory;
        TdscdmaEvmMarkerDataHandler m_markerDataHandler;

        private IEnumParameter m_dataSource;
        private IBooleanParameter m_isCaptureBufferValid;
        private IFrequencyParameter m_preselAdjust;

        protected SetupAssistant m_setupAssistantMac;
        /// <summary>
        /// Backing field for IsAutoRangingEnabled; that property has no setter.
        /// </summary>
        private bool m_isAutoRangingEnabled;

        /// <summary>
        /// Shared IQ acquisition engine. Dispose disposes it through IDisposable and then sets it
        /// to null.
        /// </summary>
        private IMacSyncEngine m_commonIQAcq;
        private AutoAttenuator m_autoAttenMop;
        private AutoPowerRanging m_autoPowerRangingMop;
        private AutoFeGain m_AutoFeGainMop;
        private IRelativeAmplitudeParameter m_FeGain;
        private IEnumParameter m_FeGainMode;

        private int[] m_modeFormatV;
        private int[] m_activeStatusV;
        private int[] m_midShiftV;
        private int[] m_midShiftCodeChannelV;
        private float[] m_phaseRotateCodeChannelV;

        /// <summary>
        /// The one lock object handed out by SyncRoot. Code that locks on SyncRoot is locking on
        /// this instance.
        /// </summary>
        readonly object m_lock = new object();

        /// <summary>
        /// This flag is reset to false in the constructor.
        /// </summary>
        private bool m_justDidAcq = false;

        private double[] m_PassFailArray = new double[5];

        /// <summary>
        /// Trace segments start empty here. Their capacity is reserved in OnAllocateArraySegments,
        /// and PrepareResources resizes each to zero before a run.
        /// </summary>
        private ArraySegmentEx<float> m_IqRawDataArray = new ArraySegmentEx<float>();
        private ArraySegmentEx<double> m_FilteredSubFrameArray = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_UnnormalizedIQPolarArray = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_NormalizedIQPolarArray = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_MagErrorTraceDouble = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PhaseErrorTraceDouble = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_EvmTraceDouble = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_IPolarTraceArray = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_QPolarTraceArray = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_IFullPolarTraceArray = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_QFullPolarTraceArray = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_CapturedRFArray = new ArraySegmentEx<double>();

        private double[] response1Array = new double[46];
        double[] readFetchScalarArray = new double[34];
        double[] readFetchTimeOffsetArray = new double[9];

        /// <summary>
        /// Returns the same m_lock instance on every call, so all callers that lock on it share one
        /// lock.
        /// </summary>
        public object SyncRoot
        {
            get { return m_lock; }
        }

        public TdscdmaEvmMarkerDataHandler MarkerDataHandler
        {
            get
            {
                return m_markerDataHandler;
            }
        }

        /// <summary>
        /// Read-only view of m_isAutoRangingEnabled.
        /// </summary>
        public bool IsAutoRangingEnabled {
            get { return m_isAutoRangingEnabled; }
        }

        public TdscdmaEvmMarkerStateFactory MarkerParam
        {
            get
            {
                return m_markerStateFactory;
            }
        }

        #region Constructors

        /// <summary />
        public TdEvmMeasurement(string name, BriroDor.Application.IApplication parent, Xsa.Measurement.Core.MeasConfig measConfig)
            :
            base(name, parent, measConfig)
        {
            // The message service is looked up before any other setup step, so it is already in
            // place when the initialisation calls below run.
            m_messageService = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();
            // SCPI name used to address this measurement.
            this.ScpiName = "EVM";
            this.DisplayName = "Mod Accuracy|(Composite EVM)";
            this.HelpContext = 26830;
            m_justDidAcq = false;

              
            // These setup steps run once, in this order, after the base constructor and the
            // message-service lookup. Each later step runs only after the earlier ones have
            // returned.
            GetAppDatabase();
            ConnectWithScpiAndSaveRecall();
            CreateStateFactories();
            CreateMeasReadFetch();
            Initialize();
            InitializeRefs();

            // Data object handlers are set up after all the initialisation steps above.
            InitializeDataObjectHandlers();

            // Data Serializers
            var iq = this.ParentApplication as BriroDor.Application.IIQCaptureApplication;
            // A capture serializer is registered only when the parent application implements
            // IIQCaptureApplication. Otherwise this constructor adds no Capture entry to
            // DataSerializers.
            if (iq != null)
            {
                // The serializer is built from the parent application's SCPI name, the IQ capture
                // application, and the "DataFloat" string.
                CaptureBufferSerializerBase srlzr = new CaptureBufferSerializerBase(this.ParentApplication.ApplicationInfo.ScpiName, iq, "DataFloat");
                // Stored under DataContainerType.Capture, so it can be looked up by container
                // type.
                this.DataSerializers.Add(DataContainerType.Capture, srlzr);
            }

            // License status is handled last, after all handlers and serializers are in place.
            SetupForLicenseStatus();
        }

        // overrides BriroDor.InstInterfaces.IDataContainer
        // Called by Framework for Preset action
        /// <summary />
        public override void PrepareResources()
        {
            // The base preparation runs first. After it, the engine is enabled, trigger levels are
            // bound to scale per division, and the range-auto shadow is saved for ReleaseResources
            // to restore.
            base.PrepareResources();

            ((MacEngineBase)m_macMeas).Enabled = true;

            // bind trigger level to scale per div.
            BindTriggerLevelsToScalePerDiv();

            // At Start of acq, always save the shadow
            // If user disables Autorange then returns to ON state, that change will be saved.
            BBIQRangeParamFactory.SaveRangeAutoShadow(base.DataDictionary);

            // Sets every trace segment back to length zero, as OnAllocateArraySegments does after
            // each allocation, so a new run starts with no entries left from the previous one.
            m_IqRawDataArray.Resize(0);
            m_FilteredSubFrameArray.Resize(0);

            m_UnnormalizedIQPolarArray.Resize(0);
            m_NormalizedIQPolarArray.Resize(0);

            m_MagErrorTraceDouble.Resize(0);
            m_PhaseErrorTraceDouble.Resize(0);
            m_EvmTraceDouble.Resize(0);

            m_IPolarTraceArray.Resize(0);
            m_QPolarTraceArray.Resize(0);
            m_IFullPolarTraceArray.Resize(0);
            m_QFullPolarTraceArray.Resize(0);
            m_CapturedRFArray.Resize(0);

            // Trigger parameter events are prepared last, after the segments are reset.
            _triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// Result arrays that start out null. ReleaseResources sets most of them back to null.
        /// </summary>
        private double[] soaTotalPwrArray = null;
        private double[] soaMidPwrArray = null;
        private double[] soaDataLPwrArray = null;
        private double[] soaDataRPwrArray = null;
        private double[] soaTimingArray = null;
        private double[] soaSlotActiveFlagArray = null;

        // CalculatedDispCdp’s related
        double[] calculatedDispCdpArray = null;
        double[] calculatedDispActFlagArray = null; // must be double to be plotted.
        double[] calculatedCodeBarWidthArray = null;

        // ChannelListResult’s related
        private double[] m_ChannelListCodeLevelArray = null;
        private double[] m_ChannelListCodeIndexArray = null;
        private double[] m_ChannelListCdpInDbmArray = null;
        private double[] m_ChannelListCdpInDbArray = null;
        private double[] m_ChannelListCdeInDbArray = null;

        // ChannelPhaseResult’s related
        double[] m_phaseShiftArray = null; // indicates 45 degree rotation
        double[] m_ChannelListPhaseShiftArray = null;

        // MidambleShift’s related
        double[] m_MidambleShiftArray = null;

        // CodeLength & MidambleCodeResult's related
        double[] m_CodeLengthArray = null;
        /// <summary>
        /// Flag values are kept as doubles, like the display active-flag array above.
        /// </summary>
        private double[] m_ChannelActiveFlagArray = null;

        double[] m_UnnormalizedCDPArray = null;
        private double[] m_NormalizedCDPArray = null;
        private double[] m_NormalizedCDEArray = null;


        /// <summary>
        /// Only can be called within TdEvm's MAC callback
        /// </summary>
        public bool m_Requested = false;

        // Called by framework for apply action
        /// <summary />
        public override void ReleaseResources()
        {
            // Drops the references to these result arrays, so after release they hold nothing from
            // the last run. The engine is then disabled and the range-auto state restored.
            soaTotalPwrArray = null;
            soaMidPwrArray = null;
            soaDataLPwrArray = null;
            soaDataRPwrArray = null;
            soaTimingArray = null;
            calculatedDispCdpArray = null;
            calculatedDispActFlagArray = null;
            calculatedCodeBarWidthArray = null;
            m_ChannelListCodeLevelArray = null;
            m_ChannelListCodeIndexArray = null;
            m_ChannelListCdpInDbmArray = null;
            m_ChannelListCdpInDbArray = null;
            m_ChannelListCdeInDbArray = null;
            m_phaseShiftArray = null;
            m_ChannelListPhaseShiftArray = null;
            m_MidambleShiftArray = null;
            m_CodeLengthArray = null;
            m_ChannelActiveFlagArray = null;
            m_UnnormalizedCDPArray = null;
            m_NormalizedCDPArray = null;
            m_NormalizedCDEArray = null;

            ((MacEngineBase)m_macMeas).Enabled = false;

            // Restores the range-auto state saved by SaveRangeAutoShadow in PrepareResources;
            // calling this without a matching prepare restores whatever shadow was saved last.
            BBIQRangeParamFactory.RestoreRangeAutoFromShadow(base.DataDictionary);

            // Base release runs last here, the reverse of PrepareResources, where the base call
            // comes first.
            base.ReleaseResources();
        }

        #endregion

        #region IDisposable Members

        /// <summary />
        protected override void Dispose(bool disposing)
        {
            // Handlers and owned engines are cleaned up only on an explicit dispose (disposing
            // true); the null assignments below run in both cases.
            if (disposing)
            {
                #region Remove Event Hooks

                // Handlers are removed before the engine is disposed, so the engine's events no
                // longer reach this object once it is torn down.
                if (m_macMeas != null)
                {
                    ((MacEngineBase)m_macMeas).Completed -= OnMacCompleted;
                    // IQErrorReport and BebopReport both route to OnIqErrorReport, so both
                    // subscriptions are removed.
                    m_macMeas.IQErrorReport -= OnIqErrorReport;
                    m_macMeas.BebopReport -= OnIqErrorReport;

                    ((DisposableMarshalByRefBase)m_macMeas).Dispose();
                }
                // The IQ acquisition object is disposed through an IDisposable cast, since the
                // field's declared type is IMacSyncEngine.
                if(m_commonIQAcq != null) {
                    ((IDisposable)m_commonIQAcq).Dispose();
                }

                #endregion
            }
            // Both references are cleared whether or not disposing is true, before base.Dispose
            // runs.
            m_macMeas = null;
            m_commonIQAcq = null;
            base.Dispose(disposing);
        }
        #endregion

        // Trigger level represents a different scale then the EVM vertical scale.
        protected void BindTriggerLevelsToScalePerDiv()
        {
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Mag Trigger Level", "YScalePerDivisionMag", true);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ I Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Q Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ I Input Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Q Input Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Aux Mag Trigger Level", "YScalePerDivisionMag", true);
        }

        protected override void OnAllocateArraySegments(object sender, EventArgs args)
        {
            // Base allocation runs first; each segment below is then allocated at a fixed capacity
            // and immediately resized to zero length.
            base.OnAllocateArraySegments(sender, args);

            // 2 × 3,000,000 = 6,000,000 floats for the raw IQ data, two floats per point.
            base.AllocSegment<float>(m_IqRawDataArray, 2 * MAX_POINTS).Resize(0);

            // 25,728 doubles for the filtered subframe.
            base.AllocSegment<double>(m_FilteredSubFrameArray, SUBFRAME_IQ_LENGTH).Resize(0);

            // 2 × 1000 = 2000 doubles for the unnormalized polar IQ data, two values per chip.
            base.AllocSegment<double>(m_UnnormalizedIQPolarArray, 2 * MAX_CHIPS).Resize(0);

            // Same 2000-double capacity for the normalized polar IQ data.
            base.AllocSegment<double>(m_NormalizedIQPolarArray, 2 * MAX_CHIPS).Resize(0);

            // One double per chip, 1000 in all, for the magnitude error trace; the phase error and
            // EVM traces below get the same size.
            base.AllocSegment<double>(m_MagErrorTraceDouble, MAX_CHIPS).Resize(0);

            base.AllocSegment<double>(m_PhaseErrorTraceDouble, MAX_CHIPS	).Resize(0);

            base.AllocSegment<double>(m_EvmTraceDouble, MAX_CHIPS).Resize(0);

            base.AllocSegment<double>(m_IPolarTraceArray, 2 * 4 * MAX_CHIPS).Resize(0);

            base.AllocSegment<double>(m_QPolarTraceArray, 2 * 4 * MAX_CHIPS).Resize(0);

            base.AllocSegment<double>(m_IFullPolarTraceArray, 2 * 4 * MAX_CHIPS).Resize(0);

            base.AllocSegment<double>(m_QFullPolarTraceArray, 2 * 4 * MAX_CHIPS).Resize(0);

            // 3,000,000 doubles for the captured RF trace, one per point, unlike the two floats
            // per point of the raw IQ segment.
            base.AllocSegment<double>(m_CapturedRFArray, MAX_POINTS).Resize(0);
        }

    }
}
