/*
 * Runs the 1xEV-DO reverse-link modulation accuracy measurement through a MAC measurement object
 * and a results generator. The constructor fetches parameters, wires change handlers and builds
 * dependency rules; ConstructRelationWithMac must then create the MAC objects before setup. Each
 * cycle, OnSetup optionally ranges attenuation, front-end gain or input power and pushes settings
 * to the MAC, OnAcquisition runs it, OnMacCompleted signals processing, and OnProcessResults
 * reruns a fast post-process until a settings snapshot matches the live values. m_lock guards the
 * abort flag and processing; DataObject.SyncRoot guards parameter reads.
 */
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Application.CDMA1XEVDO;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements.Interfaces;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using System;
using System.Collections;
using System.Linq;
using CodeOrder = BriroDor.MAC.EVDO.CodeOrder;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    /// <summary>
    /// Also acts as an IQ capture measurement, copying its raw acquisition into the parent
    /// application's capture buffer, and as a Y auto-scaling requester through
    /// YAutoScalingRequested.
    /// </summary>
    public class RLRhoCdma1xevMeasurement : BriroDor.Application.MeasurementBase
            , BriroDor.Application.IIQCaptureMeasurement, IYAutoScalingRequester
    {
        #region Constant Area

        /// <summary>
        /// Value given to the CDP X scale division when the subtype is SubType01; every other
        /// subtype gets 32 in Subtype_ValueChanged.
        /// </summary>
        public const int MAX_TOTAL_SLOTS_NUMBER_RHO = 16;

        /// <summary>
        /// Exclusive upper bound on trace indices in GetCalcDataParameters; index 6 and above
        /// always yield false there.
        /// </summary>
        private const int NUM_OF_MEAS_TRACES = 6;

        #region EVDO Acquisition Spectrum Inversion Mode

        /// <summary>
        /// Format codes written into the user-entry format vector sent to the MAC; in this class
        /// only PSK8 (22) is written, for the ST2_3 8PSK 4+2 data channel choice.
        /// </summary>
        private enum ModFormat
        {
            NOT_SPECIFIED = 0,  //Pilot w/MAC for F-PDCCH under ST DIV subtypes(used by A5.2.7)
            NONE = 1,
            DEFAULT = 2,
            BPSK_I = 11,
            BPSK_Q = 12,
            BPSK_PLUS45 = 13,
            BPSK_MINUS45 = 14,
            QPSK = 20,
            QPSK_PLUS45 = 21,
            PSK8 = 22,
            QAM8 = 30,
            QAM8_PLUS45 = 31,
            QAM16 = 32,
            QAM32 = 33,
            QAM64 = 34,
            QAM128 = 35,
            QAM256 = 36,
            QAM4 = 37,

            PAM4_I = 41,
            PAM4_Q = 42,

            TBD = 90,
            DETECTION_FAILED = 92,
            NOT_EXIST = 99
        }

        /// <summary>
        /// Mode codes sent to the MAC as ActiveIDMode and ModFormatIDMode; FULL_AUTO to
        /// MANUAL_THRESHOLD take 0 to 2 and USER_ENTRY is 9, so the values sent are not contiguous.
        /// </summary>
        private enum ActionModeID
        {
            FULL_AUTO,
            SEMI_AUTO,
            MANUAL_THRESHOLD,
            USER_ENTRY = 9	//Action Mode ID for predefined mode - access for RIZ and MANUAL THRESHOLD supported
        }
        #endregion

        #region defined variable

        /// <summary>
        /// Length of both user-entry vectors; the highest index written into them is 116, so every
        /// write stays inside the 256 entries.
        /// </summary>
        private const int ACTIVE_ID_USER_ENTRY_DATA_ALLOC_SIZE = 256;

        #endregion

        #endregion

        #region private field area

        /// <summary>
        /// Exposes m_lock so the result serializer built in ConstructMeasResult locks on the same
        /// object that guards the abort flag and result processing.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return m_lock;
            }
        }
        private object m_lock = new object();
        /// <summary>
        /// MAC measurement that acquires and demodulates; created in ConstructRelationWithMac and
        /// set to null in Dispose, so every method using it assumes that call already happened.
        /// </summary>
        private BriroDor.MAC.RLRhoCdma1xevMac m_MacMeas;
        /// <summary>
        /// Turns MAC output into result traces and values; shares m_MacMeas and is driven once per
        /// processing pass by Go.
        /// </summary>
        private ResultsGenerator m_ResultsGenerator;
        /// <summary>
        /// Snapshot of post-process settings taken under DataObject.SyncRoot; OnProcessResults
        /// compares it with live values on every pass.
        /// </summary>
        private PostProcessParameterGroup m_PostProcessParameterGroup;

        /// <summary>
        /// Boxed flag set true when the MAC reports completion; OnMacCompleted also uses it as its
        /// lock object.
        /// </summary>
        private object m_JustDidAcq = (Boolean)false;
        /// <summary>
        /// True from a MAC completion until the next OnProcessResults pass hands it to
        /// ResultsGenerator.Go; OnSetup clears it, so a fast post-process over the same data
        /// reports false.
        /// </summary>
        private Boolean m_AcqCompleted = false;

        /// <summary>
        /// Double copy of the raw IQ trace for SCPI fetches; reserved in OnAllocateArraySegments,
        /// emptied in PrepareResources and refilled by PutDoubleResultToListArrayManager.
        /// </summary>
        private Agilent.Common.MemoryManager.ArraySegmentEx<double> m_IqRawDataArray = new Agilent.Common.MemoryManager.ArraySegmentEx<double>();

        private BriroDor.InstInterfaces.IMessageService m_messageService;
        /// <summary>
        /// Runs extra setup operations just before the MAC's Setup in ResetMacParametersOnSetup.
        /// </summary>
        private SetupAssistant m_setupAssistant;
        private RLRhoCdma1xevMeasResultSerializer m_xsb;
        /// <summary>
        /// Starts true in the constructor, set false under m_lock by OnSetup and true again by
        /// OnAbort; OnProcessResults publishes nothing while it is true.
        /// </summary>
        private bool m_isAborted;
        private PreselectorParamEvents _preselectorEvents;
        private TriggerParamEvents _triggerParamEvents;

        private BriroDor.InstInterfaces.IDataDictionary m_AppDataDictionary;
        private System.Collections.Hashtable m_Platform;
        /// <summary>
        /// Diagnostic acquisition group whose UpdateDiagAcqData event redirects the MAC's data
        /// source and restarts the measurement.
        /// </summary>
        private ParamGroupDiagAcq m_diagDataAcqParamGroup;

        private IFrequencyParameter m_CenterFreq;
        private IFrequencyParameter m_CenterFreqStep;
        private IBooleanParameter m_CenterFreqStepState;
        private IFrequencyParameter m_InfoBw;
        private IDoubleParameter m_sampleRate;

        private IRelativeAmplitudeParameter m_MechanicalAtten;
        private IDoubleParameter m_autoCalcMechAtten;
        private IBooleanParameter m_EnableElectricalAtten;
        private IRelativeAmplitudeParameter m_ElectricalAtten;
        private IDoubleParameter m_autoCalcElecAtten;
        private IBooleanParameter m_ElecAttBypass;
        private IBooleanParameter m_InternalPreamp;
        private IEnumParameter m_InternalPreampBand;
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
        private IEnumParameter m_dataSource;

        /// <summary>
        /// Mode-level subtype; it decides code levels, user-entry slot layout, sync mode and the
        /// CDP X scale.
        /// </summary>
        private IEnumParameter m_PlSubType;
        private IEnumParameter m_AvgSlots;
        private IIntParameter m_CapInterval;
        private IFrequencyParameter m_ChipRate;
        private IEnumParameter m_Spectrum;
        private IBooleanParameter m_SyncStartSltState;
        private IIntParameter m_SyncStartSlt;
        private IEnumParameter m_ActiveCodeChan;
        private IRelativeAmplitudeParameter m_ActiveSetTh;
        private IBooleanParameter m_ActiveSetThState;
        private IOnOffParameter m_PilotRRIChan;
        private IOnOffParameter m_DRCChan;
        private IOnOffParameter m_ACKChan;
        private IOnOffParameter m_DataChan;
        private IOnOffParameter m_RRIChan;
        private IOnOffParameter m_ACKDSCChan;
        private IOnOffParameter m_AuxPilotChan;
        private IEnumParameter m_DataChanST23;
        /// <summary>
        /// Long code masks are doubles here and are truncated to long before being split into bits
        /// in SetLongCodeMaskIqComplexBitV.
        /// </summary>
        private IDoubleParameter m_ILongCodeMask;
        private IDoubleParameter m_QLongCodeMask;
        private IOnOffParameter m_MultiChannelEstimator;
        private IEnumParameter m_TimingEstimation;
        private IEnumParameter m_FreqErrorTolRange;
        private IEnumParameter m_SyncType;
        private IBooleanParameter m_EVMResultIQOffset;
        private IDoubleParameter m_FilterAlpha;
        private IBooleanParameter m_IFGainAutoMan;
        private IBooleanParameter m_IFGainState;

        /// <summary>
        /// Limit and offset parameters from here down change only post-processing, so their changes
        /// signal RestartProcessResults instead of a full restart.
        /// </summary>
        private IDoubleParameter m_MeasOffset;
        private IDoubleParameter m_RMSEVMST01;
        private IDoubleParameter m_PeakEvmST01;
        private IDoubleParameter m_RhoST01;
        private IRelativeAmplitudeParameter m_PeakCDEST01;
        private IFrequencyParameter m_FreqErrorST01;
        private ITimeParameter m_PilotOffsetST01;
        private IRelativeAmplitudeParameter m_InactiveCDPST01;
        private IRelativeAmplitudeParameter m_RRIPltPwrToleranceST01;
        private IRelativeAmplitudeParameter m_ActiveCDPToleranceST01;
        private IRelativeAmplitudeParameter m_DRCChanGainST01;
        private IRelativeAmplitudeParameter m_ACKChanGainST01;
        private IRelativeAmplitudeParameter m_DataChanGainST01;
        private IDoubleParameter m_RMSEVMST23;
        private IDoubleParameter m_PeakEvmST23;
        private IDoubleParameter m_RhoST23;
        private IRelativeAmplitudeParameter m_PeakCDEST23;
        private IFrequencyParameter m_FreqErrorST23;
        private ITimeParameter m_PilotOffsetST23;
        private IRelativeAmplitudeParameter m_InactiveCDPST23;
        private IRelativeAmplitudeParameter m_ActiveCDPToleranceST23;
        private IRelativeAmplitudeParameter m_DRCChanGainST23;
        private IRelativeAmplitudeParameter m_RRIChanGainST23;
        private IRelativeAmplitudeParameter m_ACKChanGainST23;
        private IRelativeAmplitudeParameter m_DSCChanGainST23;
        private IRelativeAmplitudeParameter m_T2PTotalST23;
        private IRelativeAmplitudeParameter m_AuxPilotGainST23;

        private IIntParameter m_MeasInterval;
        /// <summary>
        /// Radio device parameter; it may be a local fallback built in CreateStateFactories when
        /// the dictionary has none.
        /// </summary>
        private IEnumParameter<RadioDevice> m_RadioDevice;
        private IFrequencyParameter m_PreselAdjust;
        /// <summary>
        /// Result lists returned by UpdateMeasReadFetchData for result indices 1 to 11.
        /// </summary>
        private SAListParameterArray<double> m_ResultsVectors;
        /// <summary>
        /// IQ trace list returned for result index 0, rebuilt from the MAC's raw data on every
        /// fetch.
        /// </summary>
        private IListParameter m_vresIqTrace;

        /// <summary>
        /// View selection and view number, kept in step by ViewEnumDepInfo and ViewNumDepInfo.
        /// </summary>
        private IEnumParameter m_ViewSwitch;
        private IIntParameter m_ViewSwitchNum;

        /// <summary>
        /// Per-view Y scale settings for magnitude error, phase error, EVM and code domain power;
        /// each group is tied together by its own dependency rules.
        /// </summary>
        private IDoubleParameter m_yScaleDivMag;
        private IDoubleParameter m_yScaleDivPhase;
        private IDoubleParameter m_yScaleDivEvm;
        private IDoubleParameter m_yScaleDivCdp;
        private IDoubleParameter m_yScaleRefMag;
        private IDoubleParameter m_yScaleRefPhase;
        private IDoubleParameter m_yScaleRefEvm;
        private IDoubleParameter m_yScaleRefCdp;
        private IEnumParameter m_yScaleRefPosMag;
        private IEnumParameter m_yScaleRefPosPhase;
        private IEnumParameter m_yScaleRefPosEvm;
        private IEnumParameter m_yScaleRefPosCdp;
        private IBooleanParameter m_yScaleAutoMag;
        private IBooleanParameter m_yScaleAutoPhase;
        private IBooleanParameter m_yScaleAutoEvm;
        private IBooleanParameter m_yScaleAutoCdp;

        private IDoubleParameter m_xScaleDivMag;
        private IDoubleParameter m_xScaleDivPhase;
        private IDoubleParameter m_xScaleDivEvm;
        /// <summary>
        /// The CDP X scale uses integer parameters, unlike the double X scales of the other views;
        /// its division is set by Subtype_ValueChanged.
        /// </summary>
        private IIntParameter m_xScaleDivCDP;
        private IDoubleParameter m_xScaleRefMag;
        private IDoubleParameter m_xScaleRefPhase;
        private IDoubleParameter m_xScaleRefEvm;
        private IIntParameter m_xScaleRefCDP;
        private IEnumParameter m_xScaleRefPosMag;
        private IEnumParameter m_xScaleRefPosPhase;
        private IEnumParameter m_xScaleRefPosEvm;
        private IEnumParameter m_xScaleRefPosCDP;
        private IBooleanParameter m_xScaleAutoMag;
        private IBooleanParameter m_xScaleAutoPhase;
        private IBooleanParameter m_xScaleAutoEvm;

        private IIntParameter m_ChipOffset;
        private IIntParameter m_IqChips;
        private IOnOffParameter m_Interpolation;
        private IOnOffParameter m_FortyfiveDegRot;
        private IOnOffParameter m_FullVector;
        private IEnumParameter m_VecConstln;
        private IOnOffParameter m_IQCombined;
        private IEnumParameter m_CodeOrder;

        /// <summary>
        /// Marker arrays shared by the marker dependency rules; CodeOrder_ValueChanged also
        /// rewrites marker X values in place.
        /// </summary>
        private IIntParameter m_selectedMarker;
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
        /// Frequency and span values used by the marker rules instead of real sweep settings.
        /// </summary>
        private IDoubleParameter m_fakeCenterFreq;
        private IDoubleParameter m_fakeSpan;
        private IIntParameterArray m_fakeMarkerTraceArray;

        private IBooleanParameter m_MPAdapterPreamp;
        private IBooleanParameter m_isAutoRangingEnabled;
        /// <summary>
        /// Peak power holder; the ranging steps write the measured peak or -999, and OnSetup hands
        /// it to the trigger setup.
        /// </summary>
        private IDoubleParameter m_peakPowerHolder;
        /// <summary>
        /// IQ acquisition engine shared by whichever ranging operation ConstructRelationWithMac
        /// creates; when it is null, auto ranging is switched off.
        /// </summary>
        private BriroDor.MAC.IMacSyncEngine m_CommonIqAcq;
        /// <summary>
        /// Only one of the attenuator, front-end gain and power ranging operations is created; the
        /// result fields keep the last run's output.
        /// </summary>
        private BriroDor.Measurements.MeasurementOperation.AutoAttenuator m_AutoAttenMop;
        private IRelativeAmplitudeParameter m_FeGain;
        private IEnumParameter m_FeGainMode;
        private BriroDor.Measurements.MeasurementOperation.AutoFeGain m_AutoFeGainMop;
        private BriroDor.Measurements.MeasurementOperation.AutoFeGain.AutoRangeResults m_AutoRangeResults;
        private BriroDor.Measurements.MeasurementOperation.AutoPowerRanging m_autoPowerRangingMop;
        private BriroDor.Measurements.MeasurementOperation.AutoPowerRanging.AutoRangeResults m_autoPowerRangingResults;
        private BriroDor.Measurements.MeasurementOperation.AutoAttenuator.AttenAndMaxPowerValueResult m_AttenAndMaxPower;

        #endregion

        #region protected field area

        protected double[] m_iqPolarTrace;

        /// <summary>
        /// Set true under m_lock each time OnSetup runs; it is not set back to false in this class.
        /// </summary>
        public bool m_Requested;

        /// <summary>
        /// Wraps m_isAborted, the same flag OnAbort sets and OnSetup clears.
        /// </summary>
        protected bool IsAborted
        {
            get
            {
                return m_isAborted;
            }
            set
            {
                m_isAborted = value;
            }
        }

        /// <summary>
        /// Returns the base class's message service reference, not the m_messageService field
        /// fetched in the constructor; OnSetup uses this one and DoAutoCouple uses the field.
        /// </summary>
        public BriroDor.InstInterfaces.IMessageService MessageService
        {
            get
            {
                return _messageServiceRef;
            }
        }

        public IEnumParameter ViewSwitch
        {
            get
            {
                return m_ViewSwitch;
            }
        }

        /// <summary>
        /// Raised at the end of StoreRawdataToCaptureBuffer, only when the acquisition table had
        /// all three required entries and a non-zero sample interval.
        /// </summary>
        public event EventHandler CaptureBufferDepInfoOnChangedEvent;

        #endregion

        #region constructor area
        /// <summary>
        /// The construction steps depend on each other's output, so their order matters: the
        /// platform table, then parameter fields, then references, then handlers and dependency
        /// rules. The MAC objects are not created here; ConstructRelationWithMac must run before
        /// resources are prepared or setup begins.
        /// </summary>
        public RLRhoCdma1xevMeasurement(string name, BriroDor.Application.IApplication parent, Xsa.Measurement.Core.MeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            // May be null; DoAutoCouple checks it before posting or clearing messages.
            m_messageService = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();

            #region Xaml Initialize
            ScpiName = "TRHO";
            // Second SCPI name under which the same measurement is reachable.
            _scpiAliasNames.Add("RHO:MS");
            DisplayName = "Reverse Link|Mod Accuracy|(Waveform Quality)";
            HelpContext = 28734;
            m_JustDidAcq = false;
            #endregion

            // Must come first: m_Platform, filled here, is passed to the input and result state
            // factories in CreateStateFactories.
            GetAppDatabase();
            ConnectWithScpiAndSaveRecall();

            // Base initialization plus the display title, before any state factory is added.
            Initialize();
            CreateStateFactories();
            // InitializeRefs fetches input and trigger output parameters that
            // InitializeDataObjectHandlers subscribes to next, so these two calls cannot swap.
            InitializeRefs();
            // Subscribes change handlers and ends by building the dependency rules, which need
            // fields from both earlier steps.
            InitializeDataObjectHandlers();
            CreateMeasReadFetch();

            // Starts aborted so that OnProcessResults ignores any call before the first OnSetup.
            m_isAborted = true;
            // Snapshot holder compared on each processing pass.
            m_PostProcessParameterGroup = new PostProcessParameterGroup();
        }
        #endregion

        #region Resources

        /// <summary>
        /// Re-enables the MAC and empties the IQ fetch buffer so a stale trace from an earlier
        /// activation is not fetched. The BBIQ range auto settings are saved here and restored in
        /// ReleaseResources, so the two calls must stay paired.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();
            m_ResultsGenerator.PrepareResources();
            m_MacMeas.Enabled = true;
            m_IqRawDataArray.Resize(0);
            // Rebinds the trigger level step providers, as the constructor did, each time the
            // measurement becomes active.
            BindTriggerLevelsToScalePerDiv();
            BBIQRangeParamFactory.SaveRangeAutoShadow(DataDictionary);
            _triggerParamEvents.PrepareResources();
        }

        public override void ReleaseResources()
        {
            // Mirrors PrepareResources in reverse: MAC off, results generator released, BBIQ range
            // auto restored from the saved shadow, then the base class.
            m_MacMeas.Enabled = false;
            m_ResultsGenerator.ReleaseResources();
            BBIQRangeParamFactory.RestoreRangeAutoFromShadow(DataDictionary);
            base.ReleaseResources();
        }

        #endregion

        #region IDisposable override
        /// <summary>
        /// Unhooks OnMacCompleted before disposing the MAC so a late completion cannot reach this
        /// object; the references are cleared whether or not disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_MacMeas != null)
                {
                    m_MacMeas.Completed -= OnMacCompleted;
                    m_MacMeas.Dispose();
                }
                if (m_CommonIqAcq != null)
                {
                    m_CommonIqAcq.Dispose();
                }
            }

            m_MacMeas = null;
            m_CommonIqAcq = null;
            base.Dispose(disposing);
        }
        #endregion

        #region protected method area

        protected void BindTriggerLevelsToScalePerDiv()
        {
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Mag Trigger Level", "YScalePerDivisionMag", true);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ I Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Q Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ I Input Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Q Input Trigger Level", "YScalePerDivisionIQ", false);
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Aux Mag Trigger Level", "YScalePerDivisionMag", true);
        }


        #endregion

        #region private method area


        /// <summary>
        /// Adds the display title without a SCPI title binding, after the base initialization.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            _viewAdapter.InitializeDisplayTitle("Reverse Link Mod Accuracy",
                                                Application.MeasurementViewAdapter.DisplayTitleScpi.False);
        }
        /// <summary>
        /// Fetches the application data dictionary and its platform table; throws when the parent
        /// is not an IDataContainer, which aborts construction, since later steps read m_Platform.
        /// </summary>
        private void GetAppDatabase()
        {
            BriroDor.InstInterfaces.IDataContainer dataContainer = this._parentApp as BriroDor.InstInterfaces.IDataContainer;
            if (null != dataContainer)
            {
                this.m_AppDataDictionary = dataContainer.DataDictionary;
                this.m_Platform = this.m_AppDataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            }
            else
            {
                throw new Exception("Could not cast m_parentApp into IDataContainer");
            }
        }

        /// <summary>
        /// Reserves 900200 doubles for the IQ fetch copy but sets its visible length to 0;
        /// PutDoubleResultToListArrayManager resizes it when a trace is fetched.
        /// </summary>
        protected override void OnAllocateArraySegments(object sender, EventArgs args)
        {
            base.OnAllocateArraySegments(sender, args);
            AllocSegment(m_IqRawDataArray, 900200).Resize(0);
        }

        /// <summary>
        /// Adds the state factories that create this measurement's parameters, then fetches each
        /// needed parameter into a field. Each fetch follows the Add of the factory that creates
        /// its parameter, so moving a fetch above its factory leaves the field without the
        /// parameter. The manager is disposed once every factory has been added.
        /// </summary>
        void CreateStateFactories()
        {
            #region Create State factory
            BriroDor.Application.StateFactoryManager stateFactoryManager
                = new BriroDor.Application.StateFactoryManager(_dataDictionary, _scpiExtender);

            #region Initialize Mode State factory
            // The subtype parameter belongs to the mode, not to this measurement.
            m_PlSubType = DataDictionary.SafeGet<IEnumParameter>("CDMA1XEVDO_Mode_Physical Layer SubType");
            #endregion

            #region Initialize Plugin Data Acquisition

            // The diagnostic group is tied to the RHO:MS SCPI name and raises UpdateDiagAcqData
            // when its settings change.
            m_diagDataAcqParamGroup = new ParamGroupDiagAcq("RHO:MS");
            m_diagDataAcqParamGroup.ConnectScpi(_scpiExtender);
            m_diagDataAcqParamGroup.UpdateDiagAcqData += new EventHandler(DiagDataAcqParamGroup_UpdateDiagAcqData);

            #endregion

            #region Initialize Trigger State factory
            const bool rfBurstSupported = true;
            // One trigger source slot is passed, and the periodic sync source starts as FreeRun
            // before the override further down.
            stateFactoryManager.Add(new TriggerParamFactory(_dataDictionary,
                                                            "RHO:MS",
                                                            true,
                                                            true,
                                                            MeasConfig.SupportBBIQ,
                                                            new BriroDor.Types.TriggerSource[1],
                                                            PeriodTrigSyncSource.FreeRun,
                                                            false,
                                                            rfBurstSupported,
                                                            false
                ),
                true);
            // Trigger events object whose PrepareResources runs from this class's
            // PrepareResources.
            _triggerParamEvents = new TriggerParamEvents(_dataDictionary, EventsManager);

            // First binding of trigger level steps; PrepareResources repeats it on every
            // activation.
            BindTriggerLevelsToScalePerDiv();

            // The trigger source gets two alias paths, and its RF and baseband sub-parameters each
            // get their own command and query path.
            var trigSrcParam = _dataDictionary.SafeGet<TriggerSourceSetParameter>("TriggerSource");
            _scpiExtender.SetScpiAlias(trigSrcParam, "[:SENSe]:TRHO:TRIGger:SOURce");
            _scpiExtender.SetScpiAlias(trigSrcParam, "TRIGger:TRHO:SEQuence:SOURce");
            _scpiExtender.SetScpiCommand(trigSrcParam.GetTrigSrcParm(SignalInput.RF), "TRIGger:TRHO:SEQuence:RF:SOURce");
            _scpiExtender.SetScpiQuery(trigSrcParam.GetTrigSrcParm(SignalInput.RF), "TRIGger:TRHO:SEQuence:RF:SOURce");
            _scpiExtender.SetScpiCommand(trigSrcParam.GetTrigSrcParm(SignalInput.Baseband), "TRIGger:TRHO:SEQuence:IQ:SOURce");
            _scpiExtender.SetScpiQuery(trigSrcParam.GetTrigSrcParm(SignalInput.Baseband), "TRIGger:TRHO:SEQuence:IQ:SOURce");

            // The RF burst flag passed here is the same constant given to the trigger factory, so
            // trigger rules and trigger parameters agree.
            TriggerDepFactory.AddDeps(_dependencyResolver, _dataDictionary, true, true, true, rfBurstSupported);

            ITimeParameter periodicTimerPeriod = _dataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period");
            // Default period is 16 × 2048 / 1228800 = 32768 / 1228800 ≈ 0.02667 s; the current
            // value is then set to that default.
            periodicTimerPeriod.DefaultValue = 16 * 2048 / 1228800.0;
            periodicTimerPeriod.Value = periodicTimerPeriod.DefaultValue;
            
            IEnumParameter periodTrigSyncSource = _dataDictionary.SafeGet<IEnumParameter>("Periodic Timer Sync Source");
            // Default and current value both become ZC, replacing the FreeRun passed to the
            // trigger factory.
            periodTrigSyncSource.DefaultValue = BriroDor.Types.PeriodTrigSyncSource.ZC;
            periodTrigSyncSource.Value = BriroDor.Types.PeriodTrigSyncSource.ZC;

            #endregion

            #region Input State Factory
            stateFactoryManager.Add(
                new InputStateFactory(m_Platform, ScpiName, DataDictionary),
                true); //We need to use the reference clock dependency

            // Sample rate parameter that StoreRawdataToCaptureBuffer updates from the
            // acquisition's sample interval.
            m_sampleRate = DataDictionary.SafeGet<IDoubleParameter>("SampleRate");
            #endregion

            #region Measurement State factory

            // Creates the setup parameters fetched just below.
            stateFactoryManager.Add(new StateFactory_RLRhoCdma1xev_Meas_MeasSetup(DataDictionary), true);

            m_AvgSlots = DataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Avg Slots");
            m_CapInterval = DataDictionary.SafeGet<IIntParameter>("RLRhoCdma1xev_Meas_Capture Intvl");
            m_ChipRate = DataDictionary.SafeGet<IFrequencyParameter>("RLRhoCdma1xev_Meas_Chip Rate");
            m_Spectrum = DataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Spectrum");
            m_SyncStartSltState = DataDictionary.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_Sync Start Slt State");
            m_SyncStartSlt = DataDictionary.SafeGet<IIntParameter>("RLRhoCdma1xev_Meas_Sync Start Slt");

            m_ActiveCodeChan = DataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Active Code Chan");
            m_ActiveSetTh = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Active Set Th");
            m_ActiveSetThState = DataDictionary.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_Active Set Th State");
            m_PilotRRIChan = DataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_Pilot/RRI Chan");
            m_DRCChan = DataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_DRC Chan");
            m_ACKChan = DataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_ACK Chan");
            m_DataChan = DataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_Data Chan");
            m_RRIChan = DataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_RRI Chan");
            m_ACKDSCChan = DataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_ACK/DSC Chan");
            m_AuxPilotChan = DataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_Aux-Pilot Chan");
            m_DataChanST23 = DataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Data Chan ST2_3");
            m_ILongCodeMask = DataDictionary.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_I Long Code Mask");
            m_QLongCodeMask = DataDictionary.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Q Long Code Mask");

            m_MultiChannelEstimator = DataDictionary.SafeGet<IOnOffParameter>("RLRhoCdma1xev_Meas_Multi Channel Estimator");
            m_TimingEstimation = DataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Timing Estimation");
            m_FreqErrorTolRange = DataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Freq Error Tol Range");
            m_SyncType = DataDictionary.SafeGet<IEnumParameter>("RLRhoCdma1xev_Meas_Sync Type");
            m_EVMResultIQOffset = DataDictionary.SafeGet<IBooleanParameter>("RLRhoCdma1xev_Meas_EVM Result I/Q Offset");
            m_FilterAlpha = DataDictionary.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Filter Alpha");
            // IF gain parameters use shared keys, unlike the prefixed measurement keys above.
            m_IFGainAutoMan = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");
            m_IFGainState = DataDictionary.SafeGet<IBooleanParameter>("IFGain");
            
            // From here down the parameters only affect post-processing;
            // InitializeDataObjectHandlers wires them to RestartProcessResults.
            m_MeasOffset = DataDictionary.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Meas Offset");
            m_RMSEVMST01 = DataDictionary.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_RMS EVM ST0_1");
            m_PeakEvmST01 = DataDictionary.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Peak Evm ST0_1");
            m_RhoST01 = DataDictionary.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Rho ST0_1");
            m_PeakCDEST01 = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Peak CDE ST0_1");
            m_FreqErrorST01 = DataDictionary.SafeGet<IFrequencyParameter>("RLRhoCdma1xev_Meas_Freq Error ST0_1");
            m_PilotOffsetST01 = DataDictionary.SafeGet<ITimeParameter>("RLRhoCdma1xev_Meas_Pilot Offset ST0_1");
            m_InactiveCDPST01 = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Inactive CDP ST0_1");
            m_RRIPltPwrToleranceST01 = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_RRI/Plt Pwr Tolerance ST0_1");
            m_ActiveCDPToleranceST01 = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Active CDP Tolerance ST0_1");
            m_DRCChanGainST01 = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_DRC Chan Gain ST0_1");
            m_ACKChanGainST01 = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_ACK Chan Gain ST0_1");
            m_DataChanGainST01 = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Data Chan Gain ST0_1");

            m_RMSEVMST23 = DataDictionary.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_RMS EVM ST2_3");
            m_PeakEvmST23 = DataDictionary.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Peak Evm ST2_3");
            m_RhoST23 = DataDictionary.SafeGet<IDoubleParameter>("RLRhoCdma1xev_Meas_Rho ST2_3");
            m_PeakCDEST23 = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Peak CDE ST2_3");
            m_FreqErrorST23 = DataDictionary.SafeGet<IFrequencyParameter>("RLRhoCdma1xev_Meas_Freq Error ST2_3");
            m_PilotOffsetST23 = DataDictionary.SafeGet<ITimeParameter>("RLRhoCdma1xev_Meas_Pilot Offset ST2_3");
            m_InactiveCDPST23 = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Inactive CDP ST2_3");
            m_ActiveCDPToleranceST23 = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Active CDP Tolerance ST2_3");
            m_DRCChanGainST23 = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_DRC Chan Gain ST2_3");
            m_RRIChanGainST23 = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_RRI Chan Gain ST2_3");
            m_ACKChanGainST23 = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_ACK Chan Gain ST2_3");
            m_DSCChanGainST23 = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_DSC Chan Gain ST2_3");
            m_T2PTotalST23 = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_T2P Total ST2_3");
            m_AuxPilotGainST23 = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("RLRhoCdma1xev_Meas_Aux Pilot Gain ST2_3");
            
            #endregion

            #region Attenuation State Factory
            stateFactoryManager.Add(
                new AttenParamFactory(DataDictionary),
                true); //We need to use the reference clock dependency
            stateFactoryManager.Add(new FeGainStateFactory(DataDictionary), true);

            // Mechanical auto attenuation starts off, as both default and current value.
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;
            m_ElectricalAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten");
            m_autoCalcElecAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            m_EnableElectricalAtten = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            m_ElecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass");
            m_MechanicalAtten = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_autoCalcMechAtten = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
            DataDictionary.SafeGet<IBooleanParameter>("Mechanical Atten Auto");
            DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten Step Size");
            DataDictionary.SafeGet<IEnumParameter>("MechanicalAttenStepEnum");
            
            m_FeGain = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            m_FeGainMode = DataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
            m_MPAdapterPreamp = DataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");

            IRelativeAmplitudeParameter totalAttenValue = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
            m_EnforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            m_ElecAttenAvailable = DataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            m_PreAdjustAtten = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            // Falls back to a standalone pre-adjust parameter when the dictionary has none, so
            // AutoAtten always has a value to cast.
            if (m_PreAdjustAtten == null)
            {
                m_PreAdjustAtten = new EnumParameter<PreAdjustAttenMethod>(true);
            }
            m_PeakToMeanRatio = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
            m_OptAttenMinClip = DataDictionary.SafeGet<IEnumParameter>("Optimize Mechanical Atten Range");
            m_isAutoRangingEnabled = DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
            // Auto ranging is switched off when either the peak-to-mean ratio or the optimize
            // range parameter is missing; DoAutoAttenation reads m_PeakToMeanRatio.
            if ((null == m_PeakToMeanRatio) || (null == m_OptAttenMinClip))
            {
                m_isAutoRangingEnabled.Value = false;
            }
            #endregion

            m_MeasInterval = DataDictionary.SafeGet<IIntParameter>("MeasInterval");
            m_RadioDevice = DataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");

            // Without a dictionary entry, a local radio device parameter is built with MS as
            // default and current value and wrap-around enabled; it is not added to the dictionary
            // here.
            if (null == m_RadioDevice)
            {
                m_RadioDevice = new EnumParameter<RadioDevice>(true);
                m_RadioDevice.AllowReentrantCalls = false;
                ((IScpiFactoryObject)m_RadioDevice).CustomerVisible = true;
                m_RadioDevice.DefaultValue = RadioDevice.MS;
                ((IScpiFactoryObject)m_RadioDevice).DisabledErrorMessage = "";
                m_RadioDevice.FormatProvider = null;
                m_RadioDevice.Key = "Radio Device";
                m_RadioDevice.Value = RadioDevice.MS;
                m_RadioDevice.WrapAround = true;
                m_RadioDevice.SaveRecallType = 0x16;
            }
            #region Input & Output State Factory
            m_CenterFreq = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
            m_CenterFreqStep = DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency Step");
            m_CenterFreqStepState = DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");
            m_InfoBw = DataDictionary.SafeGet<IFrequencyParameter>("InfoBw");
            m_InternalPreamp = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            m_InternalPreampBand = DataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");
            // Preselector parameters must exist before Preselector Adjust is fetched on the next
            // line.
            stateFactoryManager.Add(new PreselectorParamStateFactory(DataDictionary), true); //We need to use the reference clock dependency
            m_PreselAdjust = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);
            #endregion

            #region Display State Factory

            // Display factories create the view, scale and chip display parameters fetched below.
            stateFactoryManager.Add(new DisplayStateFactory(), true);
            stateFactoryManager.Add(new StateFactory_RhoCdma1xev_Disp(DataDictionary), true);
            m_ViewSwitch = DataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_View Display");
            m_ViewSwitchNum = DataDictionary.SafeGet<IIntParameter>("RhoCdma1xev_Disp_View Display Number");
            m_IqChips = DataDictionary.SafeGet<IIntParameter>("RhoCdma1xev_Disp_IQ Chips");
            m_ChipOffset = DataDictionary.SafeGet<IIntParameter>("RhoCdma1xev_Disp_Chip Offset");
            m_Interpolation = DataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Interpolation");
            m_FortyfiveDegRot = DataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Rot 45 degree");
            m_FullVector = DataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_Full Vector");
            m_VecConstln = DataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_IQ Polar Vec Constln");
            m_IQCombined = DataDictionary.SafeGet<IOnOffParameter>("RhoCdma1xev_Disp_I/Q Combined Power Bar");
            m_CodeOrder = DataDictionary.SafeGet<IEnumParameter>("RhoCdma1xev_Disp_Code Order");

            #region Auto & RefLevel & Div for Y
            // Y scale parameters per view: division, reference value, reference position and auto
            // flag.
            m_yScaleDivMag = DataDictionary.SafeGet<IDoubleParameter>("YScaleDivMag");
            m_yScaleDivPhase = DataDictionary.SafeGet<IDoubleParameter>("YScaleDivPhase");
            m_yScaleDivEvm = DataDictionary.SafeGet<IDoubleParameter>("YScaleDivEvm");
            m_yScaleDivCdp = DataDictionary.SafeGet<IDoubleParameter>("YScaleDivCDP");

            m_yScaleRefMag = DataDictionary.SafeGet<IDoubleParameter>("YScaleRefMag");
            m_yScaleRefPhase = DataDictionary.SafeGet<IDoubleParameter>("YScaleRefPhase");
            m_yScaleRefEvm = DataDictionary.SafeGet<IDoubleParameter>("YScaleRefEvm");
            m_yScaleRefCdp = DataDictionary.SafeGet<IDoubleParameter>("YScaleRefCDP");

            m_yScaleRefPosMag = DataDictionary.SafeGet<IEnumParameter>("YScaleRefPosMag");
            m_yScaleRefPosCdp = DataDictionary.SafeGet<IEnumParameter>("YScaleRefPosCDP");
            m_yScaleRefPosPhase = DataDictionary.SafeGet<IEnumParameter>("YScaleRefPosPhase");
            m_yScaleRefPosEvm = DataDictionary.SafeGet<IEnumParameter>("YScaleRefPosEvm");

            m_yScaleAutoMag = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoMag");
            m_yScaleAutoPhase = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoPhase");
            m_yScaleAutoEvm = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoEvm");
            m_yScaleAutoCdp = DataDictionary.SafeGet<IBooleanParameter>("YScaleAutoCDP");
            #endregion
            #region Auto & RefLevel & Div for X
            // X scale parameters for the magnitude, phase and EVM views are doubles; the CDP ones
            // follow as integers.
            m_xScaleDivMag = DataDictionary.SafeGet<IDoubleParameter>("XScaleDivMag");
            m_xScaleDivPhase = DataDictionary.SafeGet<IDoubleParameter>("XScaleDivPhase");
            m_xScaleDivEvm = DataDictionary.SafeGet<IDoubleParameter>("XScaleDivEvm");

            m_xScaleRefMag = DataDictionary.SafeGet<IDoubleParameter>("XScaleRefMag");
            m_xScaleRefPhase = DataDictionary.SafeGet<IDoubleParameter>("XScaleRefPhase");
            m_xScaleRefEvm = DataDictionary.SafeGet<IDoubleParameter>("XScaleRefEvm");
            m_xScaleRefPosMag = DataDictionary.SafeGet<IEnumParameter>("XScaleRefPosMag");
            m_xScaleRefPosPhase = DataDictionary.SafeGet<IEnumParameter>("XScaleRefPosPhase");
            m_xScaleRefPosEvm = DataDictionary.SafeGet<IEnumParameter>("XScaleRefPosEvm");

            m_xScaleAutoMag = DataDictionary.SafeGet<IBooleanParameter>("XScaleAutoMag");
            m_xScaleAutoPhase = DataDictionary.SafeGet<IBooleanParameter>("XScaleAutoPhase");
            m_xScaleAutoEvm = DataDictionary.SafeGet<IBooleanParameter>("XScaleAutoEvm");

            m_xScaleDivCDP = DataDictionary.SafeGet<IIntParameter>("XScaleDivCDP");
            m_xScaleRefCDP = DataDictionary.SafeGet<IIntParameter>("XScaleRefCDP");
            m_xScaleRefPosCDP = DataDictionary.SafeGet<IEnumParameter>("XScaleRefPosCDP");
            #endregion

            #endregion

            #region Marker hard coding

            // The marker factory gets both SCPI names and this measurement, which raises its peak
            // search events.
            stateFactoryManager.Add(new MarkerStateFactory(this, "TRHO", "RHO:MS"), true);

            #region set-up Marker Chip
            m_markerInChip = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerChip");
            #endregion


            #region TVAL for the first time
            m_isMarkerFctnOnArray = DataDictionary.SafeGet<IBooleanParameterArray>(NameStringMarker.IsMarkerFctnOn);
            m_fakeCenterFreq = DataDictionary.SafeGet<IDoubleParameter>(NameStringMarker.FakeCenterFreq);
            m_fakeSpan = DataDictionary.SafeGet<IDoubleParameter>(NameStringMarker.FakeSpan);
            m_markerXArray = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");
            m_markerAbsXArray = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerAbsX");
            m_markerXIndexArray = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerXPosition");
            m_markerYArray = DataDictionary.SafeGet<IDoubleParameterArray>("MarkerYValue");
            m_selectedMarker = DataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            m_markerType = DataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            m_markerTrace = DataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            m_fakeMarkerTraceArray = DataDictionary.SafeGet<IIntParameterArray>("FakeMarkerTrace");
            m_markerRefArray = DataDictionary.SafeGet<IIntParameterArray>("ReferenceTo");
            m_markerStateArray = DataDictionary.SafeGet<IBooleanParameterArray>("MarkerState");
            m_markerCoupling = DataDictionary.SafeGet<IBooleanParameter>("CoupleMarkers");
            m_isAnyMarkerOn = DataDictionary.SafeGet<IBooleanParameter>("IsAnyMarkerOn");

            // Each marker chip position steps by the amount ChipStepProvider derives from the
            // measurement interval.
            foreach (IDoubleParameter p in m_markerInChip)
            {
                p.StepProvider = new ChipStepProvider(m_MeasInterval);
            }
            #endregion
            #endregion

            #region Result State Factory
            // Result factory creates the result lists and IQ list fetched below.
            stateFactoryManager.Add(
                new RLRhoResultStateFactory(m_Platform),
                true); //We need to use the reference clock dependency

            m_ResultsVectors = DataDictionary.SafeGet<SAListParameterArray<double>>("MeasReadFetchResults");
            m_vresIqTrace = _dataDictionary.SafeGet<IListParameter>("RLRHO_IQDATA");
            // Sets 2048 as default for measurement interval and IQ chips, once both parameters
            // exist.
            SetEvdoDefaultValue();
            #endregion

            m_dataSource = DataDictionary.SafeGet<IEnumParameter>("DataSource");

            #region Microwave Path

            stateFactoryManager.Add(new MicrowavePathStateFactory(DataDictionary), true);

            #endregion

            //State factory for BBIQ Dynamic Range for MDO (MODCDMA_Arch_803)
            stateFactoryManager.Add(new BBIQRangeParamFactory(_dataDictionary, false, "RHO"), true);

            // Disposes the manager once every factory has been added; nothing after this line adds
            // factories.
            stateFactoryManager.Dispose();
            #endregion
        }

        /// <summary>
        /// Gives the set-point count and counter recall behavior of type
        /// InstrumentRecallButUninstantiableMeas, removes their SCPI command and query, and sets
        /// their dictionary keys.
        /// </summary>
        private void ConnectWithScpiAndSaveRecall()
        {
            //Instrument recall
            _numSetPoints.SaveRecallType = Agilent.CommonUtilities.SCPI.Recall.RecallType.InstrumentRecallButUninstantiableMeas;
            _scpiExtender.SetScpiCommand(_numSetPoints, null);
            _scpiExtender.SetScpiQuery(_numSetPoints, null);
            _numSetPoints.Key = SAKeys.Curves.NumberOfSetPoints;

            //Instrument recall
            _setPointCounter.SaveRecallType = Agilent.CommonUtilities.SCPI.Recall.RecallType.InstrumentRecallButUninstantiableMeas;
            _scpiExtender.SetScpiCommand(_setPointCounter, null);
            _scpiExtender.SetScpiQuery(_setPointCounter, null);
            _setPointCounter.Key = SAKeys.Curves.SetPointCounter;
        }

        private void CreateMeasReadFetch()
        {
            // The read/fetch object calls UpdateMeasReadFetchData with a result index to build
            // each SCPI answer; the MEASure, READ and FETCh query aliases are routed to the base
            // class commands.
            _measReadFetch = new RhoMeasReadFetch(ScpiName, "MS",
                                              (int)Enum_RhoCdma1xev_ResCategory.FinishableWithReadQuery,
                                              true,
                                              UpdateMeasReadFetchData);
            var rhoMeasReadFetch = _measReadFetch as RhoMeasReadFetch;
            rhoMeasReadFetch.OnMeasureQueryAlias += MeasCommand;
            rhoMeasReadFetch.OnReadQueryAlias += ReadCommand;
            rhoMeasReadFetch.OnFetchQueryAlias += FetchCommand;
        }

        /// <summary>
        /// Reports whether a trace may be rescaled for the given command: trace 1 allows X and Y,
        /// trace 0 only Y, every other index neither. Examples: index 1 with XAxisRescaling gives
        /// true; index 0 with XAxisRescaling gives false; index 3 with YAxisRescaling gives false.
        /// </summary>
        protected override bool GetCalcDataParameters(BriroDor.Application.CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
        {
            // Both outputs are set before the index check, so they hold values even when the
            // method returns false.
            xMagnifier = GetXMagnifierOfTrace(index);
            isComplex = IsComplexTrace(index);

            // m_MAX_NUM_MEAS_TRACES : IQ Acq and Demod Results
            bool res = (index >= 0) && index < (int)NUM_OF_MEAS_TRACES;

            // Enable X-Axis Rescaling after Acq trigger state for IQ Acq (only)
            bool bAfterTrigOnly = (index == 1);

            // Enable  Y-Axis Rescaling after Acq trigger state
            bool bYRescalingEnabled = bAfterTrigOnly || (index == 0);

            // Combines the range check with the command test; either rescaling kind alone is
            // enough when its trace condition holds.
            res &= ((commandType == BriroDor.Application.CalcDataCommandType.XAxisRescaling) && bAfterTrigOnly)
                || ((commandType == BriroDor.Application.CalcDataCommandType.YAxisRescaling) && bYRescalingEnabled);

            return res;
        }

        /// <summary>
        /// Trace 0 uses 1 / SampleTime of the MAC as X magnifier, for example 1e6 for a 1e-6 s
        /// sample time; every other index uses 1.
        /// </summary>
        protected virtual double GetXMagnifierOfTrace(int index)
        {
            double xMagnifier;
            switch (index)
            {
                case 0:
                    xMagnifier = (1 / m_MacMeas.SampleTime);
                    break;
                default:
                    xMagnifier = 1;
                    break;
            };
            return xMagnifier;
        }

        /// <summary>
        /// Traces 0 and 5 are complex; all others, including out-of-range indices, are real.
        /// </summary>
        protected virtual bool IsComplexTrace(int index)
        {
            bool isComplex;
            switch (index)
            {
                case 0:
                case 5:
                    isComplex = true;
                    break;
                case 1:
                case 2:
                case 3:
                case 4:
                default:
                    isComplex = false;
                    break;
            }
            return isComplex;
        }

        /// <summary>
        /// Builds the dependency rules. The resolver's lock becomes DataObject.SyncRoot first, the
        /// same lock taken when settings are read during processing. Init runs once, after every
        /// rule has been added.
        /// </summary>
        void InitDependencyResolver()
        {
            #region Dependenct Information
            #region Resolver's lock
            DependencyResolver.StateLock = DataObject.SyncRoot;
            #endregion


            DependencyResolver.Add(new RLRhoCdma1xev_Disp_IQChipsDepInfo(DataDictionary));
            DependencyResolver.Add(new RLRhoCdma1xev_Disp_ChipOffsetDepInfo(DataDictionary));
            DependencyResolver.Add(new RLRhoCdma1xev_Disp_InterpolationDepInfo(DataDictionary));
            DependencyResolver.Add(new RLRhoCdma1xev_Disp_xDeltaDepInfo(DataDictionary));
            DependencyResolver.Add(new RLRhoCdma1xev_Disp_IQCombineDepInfo(DataDictionary));
            DependencyResolver.Add(new RLRhoCdma1xev_Meas_ILongCodeMaskDepInfo(DataDictionary));
            DependencyResolver.Add(new RLRhoCdma1xev_Meas_IHexStrDepInfo(DataDictionary));
            DependencyResolver.Add(new RLRhoCdma1xev_Meas_QLongCodeMaskDepInfo(DataDictionary));
            DependencyResolver.Add(new RLRhoCdma1xev_Meas_QHexStrDepInfo(DataDictionary));

            // A standalone span parameter with save/recall type 0 fills the span argument of the
            // center frequency rule; it is never added to the data dictionary here.
            IFrequencyParameter dummySpan = new FrequencyParameter();
            dummySpan.Key = "dummySpan";
            dummySpan.SaveRecallType = 0;
            DependencyResolver.Add(new CenterFreqIqMeasDepInfo(m_CenterFreq, m_CenterFreqStep, dummySpan));
            DependencyResolver.Add(new InfoBwDepInfo(m_InfoBw, m_CenterFreq));
            DependencyResolver.Add(new RefOscDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtFreqRefDepInfo(DataDictionary));
           
            //=====================Overrideing Resolve Chain Functions====================//
            #region Dependency information for InfoBwDepInfo Class

            DependencyResolver.Add(new IfGainAutoManDepInfo(m_IFGainAutoMan));
            #region Dependency information for IfGainStateDepInfo Class

            // IF gain state rule reads the auto flag, total attenuation, preamp, center frequency
            // and info bandwidth.
            DependencyResolver.Add(new IfGainStateDepInfo(
                                    m_IFGainState, m_IFGainAutoMan, DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten"),
                                    m_InternalPreamp, m_CenterFreq, m_InfoBw));

            #endregion
            #endregion

            // Measurement interval rule; the X scale rules for the magnitude, phase and EVM views
            // below also take this interval.
            DependencyResolver.Add(new MeasIntervalDepInfo(m_MeasInterval));
            
            #region Y Scale
            DependencyResolver.Add(new XAutoScalingMagErrorDepInfo(this.m_xScaleAutoMag));
            DependencyResolver.Add(new XScaleDivMagErrorDepInfo(this.m_xScaleDivMag, this.m_xScaleAutoMag, m_MeasInterval));
            DependencyResolver.Add(new XScaleRefMagErrorDepInfo(this.m_xScaleRefMag, this.m_xScaleRefPosMag, this.m_xScaleAutoMag, m_MeasInterval));
            DependencyResolver.Add(new XScaleRefPosMagErrorDepInfo(this.m_xScaleRefPosMag));

            DependencyResolver.Add(new XAutoScalingPhaseErrorDepInfo(this.m_xScaleAutoPhase));
            DependencyResolver.Add(new XScaleDivPhaseErrorDepInfo(this.m_xScaleDivPhase, this.m_xScaleAutoPhase, m_MeasInterval));
            DependencyResolver.Add(new XScaleRefPhaseErrorDepInfo(this.m_xScaleRefPhase, this.m_xScaleRefPosPhase, this.m_xScaleAutoPhase, m_MeasInterval));
            DependencyResolver.Add(new XScaleRefPosPhaseErrorDepInfo(this.m_xScaleRefPosPhase));

            DependencyResolver.Add(new XAutoScalingEvmDepInfo(this.m_xScaleAutoEvm));
            DependencyResolver.Add(new XScaleDivEvmDepInfo(this.m_xScaleDivEvm, this.m_xScaleAutoEvm, m_MeasInterval));
            DependencyResolver.Add(new XScaleRefEvmDepInfo(this.m_xScaleRefEvm, this.m_xScaleRefPosEvm, this.m_xScaleAutoEvm, m_MeasInterval));
            DependencyResolver.Add(new XScaleRefPosEvmDepInfo(this.m_xScaleRefPosEvm));

            DependencyResolver.Add(new XScaleDivCDPDepInfo(this.m_xScaleDivCDP));
            DependencyResolver.Add(new XScaleRefPosCDPDepInfo(this.m_xScaleRefPosCDP));
            DependencyResolver.Add(new XScaleRefCDPDepInfo(this.m_xScaleRefCDP, this.m_xScaleDivCDP, this.m_xScaleRefPosCDP));

            // View enum and view number rules point at each other, each keeping one in step with
            // the other.
            DependencyResolver.Add(new ViewEnumDepInfo(this.m_ViewSwitch, this.m_ViewSwitchNum));
            DependencyResolver.Add(new ViewNumDepInfo(this.m_ViewSwitchNum, this.m_ViewSwitch));

            DependencyResolver.Add(new ResultTraceDepInfo(m_ResultsVectors));
            DependencyResolver.Add(new MarkerCouplingDepInfo(this.m_markerAbsXArray, this.m_markerStateArray, this.m_markerCoupling));

            DependencyResolver.Add(new FakeMarkerTraceArrayDepInfo(this.m_markerTrace, this.m_fakeMarkerTraceArray, this.m_markerXArray, this.m_IQCombined));

            DependencyResolver.Add(new MarkerTraceArrayDepInfo(this.m_fakeMarkerTraceArray));
            //add Relative / Absolute arrays resolve chain dependency
            DependencyResolver.Add(new MarkerStateArrayDepInfo(this.m_markerStateArray, this.m_markerYArray, this.m_markerXIndexArray, this.m_markerType));
            DependencyResolver.Add(new IsAnyMarkerOnDepInfo(this.m_isAnyMarkerOn, this.m_markerStateArray));

            // Marker Y rule reads the result lists, marker arrays and the combined power bar
            // setting.
            DependencyResolver.Add(new RhoMarkerYDepInfo(this.m_ResultsVectors, this.m_markerYArray, this.m_markerAbsXArray, this.m_fakeMarkerTraceArray, this.m_markerStateArray, this.m_markerType, this.m_markerRefArray, m_isMarkerFctnOnArray, m_isAnyMarkerOn, m_fakeCenterFreq, m_fakeSpan, this.m_IQCombined));

            DependencyResolver.Add(new RhoMarkerTypeArrayDepInfo(this.m_markerType, this.m_markerAbsXArray, this.m_markerXArray, this.m_markerRefArray, this.m_markerStateArray, this.m_markerCoupling, this.m_fakeCenterFreq, this.m_markerTrace));


            DependencyResolver.Add(new RhoMarkerAbsXArrayDepInfo(this.m_markerAbsXArray, this.m_markerXArray, this.m_markerXIndexArray, this.m_markerStateArray, this.m_fakeMarkerTraceArray, this.m_markerType, this.m_ResultsVectors, this.m_markerRefArray, this.m_fakeCenterFreq, this.m_fakeSpan, this.m_IQCombined));

            DependencyResolver.Add(new MarkerRelXArrayDepInfo(this.m_markerXArray, this.m_markerAbsXArray, this.m_markerType, this.m_markerRefArray));

            DependencyResolver.Add(new MarkerRelAbsResolveDepInfo(this.m_markerAbsXArray, this.m_markerXArray, this.m_markerType, this.m_markerRefArray));

            DependencyResolver.Add(new RhoMarkerXIndexArrayDepInfo(this.m_markerXIndexArray, this.m_markerAbsXArray, this.m_markerStateArray, this.m_fakeMarkerTraceArray, this.m_ResultsVectors, this.m_isAnyMarkerOn, this.m_fakeCenterFreq, this.m_fakeSpan, this.m_IQCombined));

            DependencyResolver.Add(new RelativeToArrayDepInfo(this.m_markerRefArray));

            DependencyResolver.Add(new MarkerInChipDepInfo(this.m_markerInChip, this.m_fakeMarkerTraceArray));

            DependencyResolver.Add(new RhoMarkerStateArrayDepInfo(this.m_markerStateArray));

            DependencyResolver.Add(new RhoMarkerXArrayDepInfo(this.m_markerStateArray, this.m_markerXArray));

            // Rule that takes this measurement itself.
            DependencyResolver.Add(new TraceUpdatedDepInfo(this));

            DependencyResolver.Add(new YAutoScalingMagErrorDepInfo(this.m_yScaleAutoMag));
            DependencyResolver.Add(new YScaleDivMagErrorDepInfo(this.m_yScaleDivMag, this.m_yScaleRefMag, this.m_yScaleRefPosMag,
                this.m_yScaleAutoMag, _dataDictionary.SafeGet<IListParameter>("RLRHO_MAG_ERR")));
            DependencyResolver.Add(new YScaleRefMagErrorDepInfo(this.m_yScaleRefMag, this.m_yScaleDivMag, this.m_yScaleRefPosMag,
                this.m_yScaleAutoMag));
            DependencyResolver.Add(new YScaleRefPosMagErrorDepInfo(this.m_yScaleRefPosMag));

            DependencyResolver.Add(new YAutoScalingPhaseErrorDepInfo(this.m_yScaleAutoPhase));
            DependencyResolver.Add(new YScaleDivPhaseErrorDepInfo(this.m_yScaleDivPhase, this.m_yScaleRefPhase, this.m_yScaleRefPosPhase,
                this.m_yScaleAutoPhase, _dataDictionary.SafeGet<IListParameter>("RLRHO_PHASE_ERR")));
            DependencyResolver.Add(new YScaleRefPhaseErrorDepInfo(this.m_yScaleRefPhase, this.m_yScaleDivPhase, this.m_yScaleRefPosPhase,
                this.m_yScaleAutoPhase));
            DependencyResolver.Add(new YScaleRefPosPhaseErrorDepInfo(this.m_yScaleRefPosPhase));

            DependencyResolver.Add(new YAutoScalingEvmDepInfo(this.m_yScaleAutoEvm));
            DependencyResolver.Add(new YScaleDivEvmDepInfo(this.m_yScaleDivEvm, this.m_yScaleRefEvm, this.m_yScaleRefPosEvm,
                this.m_yScaleAutoEvm, _dataDictionary.SafeGet<IListParameter>("RLRHO_EVM")));
            DependencyResolver.Add(new YScaleRefEvmDepInfo(this.m_yScaleRefEvm, this.m_yScaleDivEvm, this.m_yScaleRefPosEvm,
                this.m_yScaleAutoEvm));
            DependencyResolver.Add(new YScaleRefPosEvmDepInfo(this.m_yScaleRefPosEvm));

            DependencyResolver.Add(new YAutoScalingCDPDepInfo(this.m_yScaleAutoCdp));
            DependencyResolver.Add(new YScaleDivCDPDepInfo(this.m_yScaleDivCdp, this.m_yScaleRefCdp, this.m_yScaleRefPosCdp,
                this.m_yScaleAutoCdp, _dataDictionary.SafeGet<IListParameter>("RLRHO_CODE_POWERS")));
            DependencyResolver.Add(new YScaleRefCDPDepInfo(this.m_yScaleRefCdp, this.m_yScaleDivCdp, this.m_yScaleRefPosCdp,
                this.m_yScaleAutoCdp, _dataDictionary.SafeGet<IListParameter>("RLRHO_CODE_POWERS")));
            DependencyResolver.Add(new YScaleRefPosCDPDepInfo(this.m_yScaleRefPosCdp));
            #endregion
            // Band-zero rule is given the center frequency and info bandwidth rule types, which it
            // takes as dependencies.
            _dependencyResolver.Add(new IsBandZeroDepInfo(DataDictionary,
                m_InfoBw,
                new System.Type[] { typeof(CenterFreqIqMeasDepInfo), typeof(InfoBwDepInfo) }));
            _dependencyResolver.Add(new AdcDitherStateDepInfo(DataDictionary));
            _dependencyResolver.Add(new SignalInputPortDepInfo(DataDictionary));
            _dependencyResolver.Add(new BbiqSignalInputDepInfo(DataDictionary));
            _dependencyResolver.Add(new IfBwDepInfo(DataDictionary));

            BBIQRangeParamFactory.AddBbiqRangeDepInfos(_dataDictionary, _dependencyResolver);
            BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(_dataDictionary, _dependencyResolver, this);

            #region Attenuation
            DependencyResolver.Add(new InternalPreampOnOffDepInfo(DataDictionary));
            DependencyResolver.Add(new InternalPreampBandDepInfo(DataDictionary));
            DependencyResolver.Add(new ExtGainPreampDepInfo(DataDictionary));
            // Front-end gain rules are added only when the hardware reports front-end gain.
            if (BriroDor.Utils.IoUtils.FeGainAvailable())
            {
                FeGainStateFactory.AddFeGainDepInfo(DataDictionary, DependencyResolver);
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(DataDictionary, DependencyResolver, this);
            }

            // Attenuation rules take two dependency type lists, both starting with the center
            // frequency and info bandwidth rules.
            AttenParamFactory.AddAttenDepInfos(DataDictionary,
                                                DependencyResolver,
                                                m_InfoBw,
                                                new[] { typeof(CenterFreqIqMeasDepInfo),
                                                        typeof(InfoBwDepInfo),
                                                        typeof(InternalPreampOnOffDepInfo)},
                                                new[] { typeof(CenterFreqIqMeasDepInfo),
                                                        typeof(InfoBwDepInfo),
                                                        typeof(ElecAttenOnDepInfo)});
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, m_InfoBw);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(DataDictionary, DependencyResolver, this, true);
            #endregion

            Application.CDMA1XEVDO.CDMA1XEVDO_Mode_DepInfo_Helper.AddModeDependencyInfo(
                DependencyResolver, DataDictionary, this, false);

            // General abort-and-restart rule depending on TriggerRestartDepInfo.
            DependencyResolver.Add(new global::Common.DR.GeneralAbortAndRestartDepInfo(
                this, new[] { typeof(TriggerRestartDepInfo) }));


            Type[] dependencies = { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(CenterFreqIqMeasDepInfo) };
            // Low band switch bypass rule depends on the preamp and center frequency rules.
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, new LowBandSwitchBypassDepInfo(DataDictionary, dependencies));

            // Tracing is switched off before Init.
            DependencyResolver.TracingOff();
            DependencyResolver.Init();
            #endregion
        }

        /// <summary>
        /// Creates the MAC objects this measurement drives; PrepareResources, OnSetup and the
        /// processing methods use m_MacMeas without null checks, so this must run first. MAC
        /// completion is routed to OnMacCompleted, and the results generator shares the MAC object.
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            BriroDor.MAC.MacFactory macFactory = BriroDor.MAC.MacMetaFactory.Create();

            BriroDor.InstInterfaces.IPhysicsRequestFactories factory =
                BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IPhysicsRequestFactories>();

            m_MacMeas = (BriroDor.MAC.RLRhoCdma1xevMac)macFactory.CreateMeasurement("BriroDor.MAC.RLRhoCdma1xevMac", appName, "MeasScience");
            m_MacMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);
            this.m_MacMeas.Completed += this.OnMacCompleted;
            this.m_ResultsGenerator = new ResultsGenerator(this.m_MacMeas, _dataDictionary);
            m_ResultsGenerator.AddParentArrayManagerObserver(this.ArrayManagerObserver);

            // Fetched again because it is switched off below when no IQ engine is available.
            m_isAutoRangingEnabled = DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");

            // One ranging operation is created, checked in order: front-end gain if available,
            // else RF input power ranging, else the attenuator. Without an IQ engine none is
            // created and auto ranging is turned off.
            m_CommonIqAcq = (BriroDor.MAC.IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler",
                appName, "MeasScience", factory.HostName);
            if (m_CommonIqAcq != null)
            {
                m_CommonIqAcq.AddParentArrayManagerObserver(this.ArrayManagerObserver);
                if (BriroDor.Utils.IoUtils.AutoFeGainAvailable())
                {
                    m_AutoFeGainMop = new BriroDor.Measurements.MeasurementOperation.AutoFeGain(m_CommonIqAcq, DataDictionary);
                }
                else if (BriroDor.Utils.IoUtils.RFInputPowerRangingAvailable)
                {
                    m_autoPowerRangingMop = new BriroDor.Measurements.MeasurementOperation.AutoPowerRanging(m_CommonIqAcq, DataDictionary);
                }
                else
                {
                    m_AutoAttenMop = new BriroDor.Measurements.MeasurementOperation.AutoAttenuator(m_CommonIqAcq, DataDictionary);
                }
            }
            else
            {
                m_isAutoRangingEnabled.Value = false;
            }
            // The MAC gets the physics host and the platform table before Initialize.
            m_MacMeas.PhysicsServerLocation = factory.HostName;
            m_MacMeas.PlatformDatabase = _dataDictionary.SafeGet("PlatformDatabase") as Hashtable;
            m_MacMeas.Initialize(null);

            // The power range assign operation is added only on hardware with RF input power
            // ranging.
            m_setupAssistant = new SetupAssistant(this, m_MacMeas);
            if (BriroDor.Utils.IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }
            // The result serializer needs ParentApplication's SCPI name, which this method already
            // relies on.
            ConstructMeasResult();

            // Only a parent that supports IQ capture gets a capture buffer serializer reading the
            // DataFloat entry.
            BriroDor.Application.IIQCaptureApplication iqAcqApp = ParentApplication as BriroDor.Application.IIQCaptureApplication;
            if (iqAcqApp != null)
            {
                BriroDor.Application.CaptureBufferSerializerBase serialize = new BriroDor.Application.CaptureBufferSerializerBase
                    (base.ParentApplication.ApplicationInfo.ScpiName, iqAcqApp, "DataFloat");
                this.DataSerializers.Add(BriroDor.Serialize.DataContainerType.IqRawDataIn, serialize);
            }
        }

        /// <summary>
        /// Lists the data dictionary keys saved with each measurement result and registers the
        /// serializer, which locks on SyncRoot, the same m_lock used in processing.
        /// </summary>
        private void ConstructMeasResult()
        {
           var MeasResultKeys = new string[]
            {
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
               "Trigger Holdoff Type",
               "MeasInterval",
               "InfoBw",
               "IFGain",
               "IFGainAuto",
            };

            m_xsb = new RLRhoCdma1xevMeasResultSerializer(SyncRoot,
                                                   MeasResultKeys,
                                                   DataDictionary,
                                                   base.ParentApplication.ApplicationInfo.ScpiName, "RHO");
            this.DataSerializers.Add(BriroDor.Serialize.DataContainerType.MeasResult, m_xsb);
        }

        /// <summary>
        /// Fetches input, reference and trigger output parameters plus the external gains;
        /// InitializeDataObjectHandlers subscribes to these.
        /// </summary>
        void InitializeRefs()
        {
            BriroDor.InstInterfaces.IDataDictionary dataDictionary = this.DataDictionary;

            m_refOscSrc = dataDictionary.SafeGet<IEnumParameter>("Reference Oscillator");
            m_refFreq = dataDictionary.SafeGet<IFrequencyParameter>("Ext. FreqRef");
            m_rfSignalInput = dataDictionary.SafeGet<IEnumParameter>("RF Signal Input");
            m_inputCoupling = dataDictionary.SafeGet<IEnumParameter>("Input Coupling");

            m_trigger1OutMode = dataDictionary.SafeGet<IEnumParameter>("Trig1Out");
            m_trigger1OutPolarity = dataDictionary.SafeGet<IEnumParameter>("Trig1OutPolarity");
            m_trigger2OutMode = dataDictionary.SafeGet<IEnumParameter>("Trig2Out");
            m_trigger2OutPolarity = dataDictionary.SafeGet<IEnumParameter>("Trig2OutPolarity");

            GetReferenceOfExtGains();
            // AutoAtten, AutoFeGain and AutoPowerRanging store measured peak power here, or -999
            // when no ranging ran.
            m_peakPowerHolder = dataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
        }

        /// <summary>
        /// Registers with restart handler
        /// </summary>
        void InitializeDataObjectHandlers()
        {
            //restart related (all measParams should be here)
            RegisterWithRestartHandler(m_CenterFreq);
            RegisterWithRestartHandler(m_CenterFreqStep);
            RegisterWithRestartHandler(m_CenterFreqStepState);

            // Averaging settings restart the measurement through the base restart handler, like
            // the setup parameters below.
            RegisterWithRestartHandler(_averageMode);
            RegisterWithRestartHandler(_averageState);
            RegisterWithRestartHandler(_averageNumber);

            // Settings that change acquisition or demodulation are registered with the restart
            // handler.
            RegisterWithRestartHandler(m_AvgSlots);
            RegisterWithRestartHandler(m_ChipRate);
            RegisterWithRestartHandler(m_CapInterval);
            RegisterWithRestartHandler(m_Spectrum);
            RegisterWithRestartHandler(m_SyncStartSlt);
            RegisterWithRestartHandler(m_SyncStartSltState);
            RegisterWithRestartHandler(m_ActiveSetThState);
            RegisterWithRestartHandler(m_ActiveSetTh);
            RegisterWithRestartHandler(m_PilotRRIChan);
            RegisterWithRestartHandler(m_DRCChan);
            RegisterWithRestartHandler(m_ACKChan);
            RegisterWithRestartHandler(m_DataChan);
            RegisterWithRestartHandler(m_RRIChan);
            RegisterWithRestartHandler(m_ACKDSCChan);
            RegisterWithRestartHandler(m_AuxPilotChan);
            RegisterWithRestartHandler(m_DataChanST23);
            RegisterWithRestartHandler(m_MultiChannelEstimator);
            RegisterWithRestartHandler(m_TimingEstimation);
            RegisterWithRestartHandler(m_FreqErrorTolRange);
            RegisterWithRestartHandler(m_SyncType);
            RegisterWithRestartHandler(m_EVMResultIQOffset);
            RegisterWithRestartHandler(m_FilterAlpha);
            RegisterWithRestartHandler(m_ActiveCodeChan);
            RegisterWithRestartHandler(m_ILongCodeMask);
            RegisterWithRestartHandler(m_QLongCodeMask);

            RegisterWithRestartHandler(m_IFGainAutoMan);
            RegisterWithRestartHandler(m_IFGainState);
            RegisterWithRestartHandler(m_InternalPreamp);
            RegisterWithRestartHandler(m_InternalPreampBand);
            RegisterWithRestartHandler(m_PreselAdjust);
            // Subtype changes set the CDP X scale and then abort and restart.
            m_PlSubType.ValueChanged += new EventHandler(Subtype_ValueChanged);
            // Display and limit parameters below only need results recomputed. They signal a
            // results restart; on the next OnProcessResults pass the changed value differs from
            // the snapshot and triggers a fast post-process of the data already acquired.
            EventHandler restartProcessResultsDelegate = new EventHandler(RestartProcessResults);
            m_ChipOffset.ValueChanged += restartProcessResultsDelegate;
            m_IqChips.ValueChanged += restartProcessResultsDelegate;
            m_Interpolation.ValueChanged += restartProcessResultsDelegate;
            m_VecConstln.ValueChanged += restartProcessResultsDelegate;
            m_FortyfiveDegRot.ValueChanged += restartProcessResultsDelegate;
            m_FullVector.ValueChanged += restartProcessResultsDelegate;
            m_IQCombined.ValueChanged += restartProcessResultsDelegate;
            // Code order has its own handler, which also remaps CDP marker positions before
            // signaling the same results restart.
            EventHandler CodeOrderDelegate = new EventHandler(CodeOrder_ValueChanged);
            m_CodeOrder.ValueChanged += CodeOrderDelegate;
            m_MeasOffset.ValueChanged += restartProcessResultsDelegate;
            m_RMSEVMST01.ValueChanged += restartProcessResultsDelegate;
            m_PeakEvmST01.ValueChanged += restartProcessResultsDelegate;
            m_RhoST01.ValueChanged += restartProcessResultsDelegate;
            m_PeakCDEST01.ValueChanged += restartProcessResultsDelegate;
            m_FreqErrorST01.ValueChanged += restartProcessResultsDelegate;
            m_PilotOffsetST01.ValueChanged += restartProcessResultsDelegate;
            m_InactiveCDPST01.ValueChanged += restartProcessResultsDelegate;
            m_RRIPltPwrToleranceST01.ValueChanged += restartProcessResultsDelegate;
            m_ActiveCDPToleranceST01.ValueChanged += restartProcessResultsDelegate;
            m_DRCChanGainST01.ValueChanged += restartProcessResultsDelegate;
            m_ACKChanGainST01.ValueChanged += restartProcessResultsDelegate;
            m_DataChanGainST01.ValueChanged += restartProcessResultsDelegate;
            m_RMSEVMST23.ValueChanged += restartProcessResultsDelegate;
            m_PeakEvmST23.ValueChanged += restartProcessResultsDelegate;
            m_RhoST23.ValueChanged += restartProcessResultsDelegate;
            m_PeakCDEST23.ValueChanged += restartProcessResultsDelegate;
            m_FreqErrorST23.ValueChanged += restartProcessResultsDelegate;
            m_PilotOffsetST23.ValueChanged += restartProcessResultsDelegate;
            m_InactiveCDPST23.ValueChanged += restartProcessResultsDelegate;
            m_ActiveCDPToleranceST23.ValueChanged += restartProcessResultsDelegate;
            m_DRCChanGainST23.ValueChanged += restartProcessResultsDelegate;
            m_RRIChanGainST23.ValueChanged += restartProcessResultsDelegate;
            m_ACKChanGainST23.ValueChanged += restartProcessResultsDelegate;
            m_DSCChanGainST23.ValueChanged += restartProcessResultsDelegate;
            m_T2PTotalST23.ValueChanged += restartProcessResultsDelegate;
            m_AuxPilotGainST23.ValueChanged += restartProcessResultsDelegate;

            // The optimize range parameter may be missing; when present, touching it forces auto
            // attenuation on the next setup.
            if (m_OptAttenMinClip != null)
            {
                m_OptAttenMinClip.DataTouched += optAttenMinClip_DataTouched;
            }

            // Attenuation, input path, trigger output and reference changes need a new
            // acquisition, so they abort and restart.
            AttenParamFactory.RestartAttenParameterValueChanged += AbortAndRestartMeas;
            AttenParamFactory.InitializeEvents(this);
            m_rfSignalInput.ValueChanged += AbortAndRestartMeas;
            m_inputCoupling.ValueChanged += AbortAndRestartMeas;

            m_trigger1OutMode.ValueChanged += AbortAndRestartMeas;
            m_trigger1OutPolarity.ValueChanged += AbortAndRestartMeas;
            m_trigger2OutMode.ValueChanged += AbortAndRestartMeas;
            m_trigger2OutPolarity.ValueChanged += AbortAndRestartMeas;
            m_refOscSrc.ValueChanged += AbortAndRestartMeas;
            RegisterWithRestartHandler(m_dataSource);

            // External gain handlers restart only when the changed gain is the selected one.
            InitializeExtGainEvents();

            m_refFreq.ValueChanged += AbortAndRestartMeas;

            // The center frequency's step provider, set next, is built from the step parameter's
            // value at this moment.
            SubscribeToFrequencyChangeEvents(m_CenterFreq, m_InfoBw);

            // we need to cast what the constant step provider will return since the RPG and 'Up\Down' functionality 
            // will always return a floating value...
            m_CenterFreq.StepProvider = new ConstantStepProvider(m_CenterFreqStep.Value);

            // Dependency rules are built last, once every field they take has been fetched.
            InitDependencyResolver();
        }

        /// <summary>
        /// Prepares the MAC before each acquisition. A base station radio device only posts an
        /// error; setup continues. Front-end gain mode picks the ranging path: AUTO runs auto
        /// attenuation, MANUAL stores -999 and uses the stored detected peak, and any other mode
        /// runs power ranging and front-end gain where available. The abort flag is cleared under
        /// m_lock at the end, after the MAC is set up.
        /// </summary>
        protected override void OnSetup()
        {
            BriroDor.Types.RadioDevice radioDevice = DataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device").Value;
            //Reverse link measurement is not supported for base station
            if (radioDevice == RadioDevice.BTS && MessageService != null)
            {
                // Posts an incomplete-experiment error with the base-station message but does not
                // return.
                MessageService.PostErrorMsg(Agilent.CommonUtilities.SCPI.Status.StatusCodeEnums.INCOMPLETE_EXPERIMENT,
                                            Application.ApplicationResourceHelper.GetResourceManager(Application.ResourceCatalog.files.Common.CommonResources.IncompleteExperimentMsg_BaseStation),
                                            Application.ResourceCatalog.files.Common.CommonResources.IncompleteExperimentMsg_BaseStation);
            }
            // Cleared so that only a completion from the coming acquisition marks results as
            // fresh.
            m_AcqCompleted = false;

            /////////////////////////////////////////////////////////////////
            // put acquisition setup to mac                                //
            /////////////////////////////////////////////////////////////////
            InputOutputUtility.SetOutputValues(_dataDictionary, m_MacMeas);

            if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.AUTO)
            {
                AutoAtten();
            }
            else if ((ManualAutoOff)m_FeGainMode.Value == ManualAutoOff.MANUAL)
            {
                // m_peakPowerHolder was fetched under the same key read on the next line, so
                // peakPower comes from that key right after -999 was stored.
                m_peakPowerHolder.Value = -999;
                double peakPower = DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value;
                TriggerUtils.SetMacParameters(m_MacMeas, DataDictionary, peakPower);
            }
            else
            {
                // Power ranging and front-end gain each run only when their hardware is present;
                // both may run, with front-end gain last.
                if (BriroDor.Utils.IoUtils.RFInputPowerRangingAvailable)
                {
                    AutoPowerRanging();
                }
                if (BriroDor.Utils.IoUtils.AutoFeGainAvailable())
                {
                    AutoFeGain();
                }
                // Uses whatever peak the ranging steps stored; if neither ran, the holder keeps
                // its previous value.
                TriggerUtils.SetMacParameters(m_MacMeas, DataDictionary, m_peakPowerHolder.Value);
            }


            // The abort flag and request flag change under the processing lock, so a pass already
            // waiting on m_lock sees the new setup.
            lock (m_lock)
            {
                m_isAborted = false;
                m_Requested = true;
                ResetMacParametersOnSetup();
            }
        }

        /// <summary>
        /// Copies every MAC-relevant setting into the MAC and ends with m_MacMeas.Setup. OnSetup
        /// calls it under m_lock, and OnProcessResults calls it again under DataObject.SyncRoot
        /// before a fast post-process, so it reads only settings, never fresh acquisition data.
        /// </summary>
        private void ResetMacParametersOnSetup()
        {
            m_MacMeas.DataSource = GetDataSourceTypeValue((DataSourceSoapp)m_dataSource.Value);
            // With a live source the MAC takes the parent's capture buffer and derives its
            // sampling frequency from SampleInterval, for example 1 / 8e-7 = 1.25e6 Hz; without a
            // buffer or interval the MAC keeps its previous values.
            if ((DataSourceSoapp)m_dataSource.Value == DataSourceSoapp.Live)
            {
                if ((ParentApplication as BriroDor.Application.IIQCaptureApplication).CaptureBuffer != null)
                {
                    if ((ParentApplication as BriroDor.Application.IIQCaptureApplication).IQDataTable["SampleInterval"] != null)
                    {
                        m_MacMeas.CaptureBuffer = (ParentApplication as BriroDor.Application.IIQCaptureApplication).CaptureBuffer;
                        double dblSampleInterval = (double)(ParentApplication as BriroDor.Application.IIQCaptureApplication).IQDataTable["SampleInterval"];
                        m_MacMeas.SamplingFrequency = 1 / dblSampleInterval;
                    }
                }
            }
            
            // SubType01 maps to 0, SubType2 to 2 and SubType3 to 3; any other value stays 0.
            int evdoUpSubtype = 0;
            Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType selectedPhysicalLayerSubType =
                (Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)m_PlSubType.Value;
            switch (selectedPhysicalLayerSubType)
            {
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01:
                    evdoUpSubtype = 0;
                    break;
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType2:
                    evdoUpSubtype = 2;
                    break;
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType3:
                    evdoUpSubtype = 3;
                    break;
            }
            m_MacMeas.EVDOUpSubtype = evdoUpSubtype;

            // The capture interval is the slot count; IsResultReady sizes the expected sample
            // count from the same parameter.
            m_MacMeas.TotalNumSlots = m_CapInterval.Value;

            m_MacMeas.SignalChipRate = (float)m_ChipRate.Value;
            m_MacMeas.TimingEstimationNumChipsScalingFactor = 10;

            // Both the peak code domain error level and the maximum code level come from
            // GetMaxCodeLevel: 4 for SubType01, 5 otherwise.
            m_MacMeas.CodeLevelForPkCDE = GetMaxCodeLevel();
            // Normal spectrum sets the MAC's SpectralInversion to true and Inverted sets it to
            // false; the flag's sense is the MAC's own.
            if ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_Spectrum)m_Spectrum.Value == RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_Spectrum.Normal)
            {
                m_MacMeas.SpectralInversion = true;
            }
            else //Inverted
            {
                m_MacMeas.SpectralInversion = false;
            }
            
            //Min and Max code level is determined by sub type
            m_MacMeas.MaximumCodeLevel = GetMaxCodeLevel();
            // Minimum code level is 2 for SubType01, 1 otherwise.
            m_MacMeas.MinimumCodeLevel = GetMinCodeLevel();

            //Sync Start Slot State and Sync Start Slot
            if (m_SyncStartSltState.Value)
            {
                // Sync start on selects analysis mode 1 with a desired index of twice the slot,
                // for example slot 3 gives 6; off selects mode 0 and leaves DesiredSlotIndex as
                // last set.
                m_MacMeas.AnalysisMode = 1;
                m_MacMeas.DesiredSlotIndex = m_SyncStartSlt.Value * 2;
            }
            else
            {
                m_MacMeas.AnalysisMode = 0;
            }

            //Active Code Channel, Active Set Threshold, Pilot/RRI, DRC, ACK,
            //Data, RRI, ACK/DSC, Aux-Pilot, Data Chanel ST2/ST3
            SetBebopPredefActiveParams();

            // Masks are truncated from double to long before being split into bits.
            SetLongCodeMaskIqComplexBitV((long)m_ILongCodeMask.Value, (long)m_QLongCodeMask.Value);

            //Multi Channel Estimator
            m_MacMeas.UseMultiChannelEstimator = (m_MultiChannelEstimator.Value == OnOffValue.ON) ? true : false;
            //Timing Estimation
            if (m_TimingEstimation.Value == RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_TimingEstimation.Ch_by_Ch)
            {
                // Channel-by-channel timing estimation enables per-channel timing compensation;
                // any other choice disables it.
                m_MacMeas.EnableMultiChannelTimingCompensation = true;
            }
            else
            {
                m_MacMeas.EnableMultiChannelTimingCompensation = false;
            }
            //Freq Error Tol
            bool preFreqEstOn = false;
            // Narrow gives sync config 2 without pre-estimation, Normal gives 1 without, Wide
            // gives 1 with pre-frequency estimation; an unknown value behaves like Normal.
            int syncConfig = 1;
            switch ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange)m_FreqErrorTolRange.Value)
            {
                case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange.Narrow:
                    preFreqEstOn = false;
                    syncConfig = 2;
                    break;
                case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange.Normal:
                    preFreqEstOn = false;
                    syncConfig = 1;
                    break;
                case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_FreqErrorTolRange.Wide:
                    preFreqEstOn = true;
                    syncConfig = 1;
                    break;
                default:
                    preFreqEstOn = false;
                    syncConfig = 1;
                    break;

            }
            m_MacMeas.DoPreFrequencyEstimationFlag = preFreqEstOn;
            m_MacMeas.SyncConfig = syncConfig;

            //Sync Type
            int syncModeSelection = 0;
            // Sync mode is 4 only for a subtype other than SubType01 with AuxPilot sync; every
            // other case gets 0, so the sync type has no effect under SubType01.
            if ((int)m_PlSubType.Value != (int)Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01)
            {
                if (m_SyncType.Value == RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_SyncType.AuxPilot)
                {
                    syncModeSelection = 4;
                }
                else
                {
                    syncModeSelection = 0;
                }
            }
            m_MacMeas.SyncModeSelection = syncModeSelection;

            if (m_EVMResultIQOffset.Value == true)
            {
                m_MacMeas.EvmIncludingIQOffset = true;
            }
            else
            {
                m_MacMeas.EvmIncludingIQOffset = false;
            }

            // Filter alpha and measurement offset are narrowed from double to float for the MAC.
            m_MacMeas.Alpha = (float)m_FilterAlpha.Value;

            m_MacMeas.MeasOffset = (float)m_MeasOffset.Value;

            // BitReverse display order maps to the MAC's bit-reverse order; anything else to
            // normal.
            if ((Enum_RhoCdma1xev_Disp_CodeOrder)m_CodeOrder.Value ==
                Enum_RhoCdma1xev_Disp_CodeOrder.BitReverse)
            {
                m_MacMeas.DispCodeOrder = CodeOrder.BitReverse;
            }
            else
            {
                m_MacMeas.DispCodeOrder = CodeOrder.Normal;
            }

            // Combined I/Q power bar on or off is passed as a boolean.
            m_MacMeas.IQCombined = ((m_IQCombined.Value) == OnOffValue.ON) ? true : false;

            // Acquisition hardware settings come after the demodulation settings and before the
            // preselector and bypass settings.
            AcquisitionSetup();

            m_MacMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
            m_MacMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);

            //BBIQ dynamic range
            IEnumParameter BBIQIRange = _dataDictionary.SafeGet<IEnumParameter>(BBIQRangeParamNames.BBIQIRange);
            IEnumParameter BBIQQRange = _dataDictionary.SafeGet<IEnumParameter>(BBIQRangeParamNames.BBIQQRange);
            // BBIQ range enum values are cast directly to the MAC gain range type, so the two
            // enums must keep matching numeric values.
            m_MacMeas.BbiqIRange = (BriroDor.Types.BbiqGainRange)BBIQIRange.Value;
            m_MacMeas.BbiqQRange = (BriroDor.Types.BbiqGainRange)BBIQQRange.Value;

            //ADC Dither
            bool bDitherOn = _dataDictionary.SafeGet<IBooleanParameter>("EVDO Rho AdcDitherState").Value;
            // ADC dither follows a boolean fetched by key on each setup rather than a stored
            // field.
            if (bDitherOn)
            {
                m_MacMeas.ADCDither = BriroDor.MAC.PhysicsEnums.AdcDither.On;
            }
            else
            {
                m_MacMeas.ADCDither = BriroDor.MAC.PhysicsEnums.AdcDither.Off;
            }

            // The setup assistant's operations run before the MAC's own Setup.
            m_setupAssistant.Run();
            m_MacMeas.Setup();
        }

        /// <summary>
        /// Chooses how the MAC identifies active code channels and their formats. Auto means full
        /// auto, or a manual power threshold when the threshold state is off; Combination means
        /// semi auto; Predefined means user entry. Only Combination and Predefined build and send
        /// the two 256-entry user vectors, marking each enabled channel's slot with flag 1 and a
        /// default format code.
        /// </summary>
        void SetBebopPredefActiveParams()
        {
            int actionMode = 0;
            int modFormatMode = 0;
            bool bTestResultsAvailable = false;
            float[] vfActiveFlagUserEntry = new float[ACTIVE_ID_USER_ENTRY_DATA_ALLOC_SIZE];
            float[] vfModFormatUserEntry = new float[ACTIVE_ID_USER_ENTRY_DATA_ALLOC_SIZE];

            switch ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan)m_ActiveCodeChan.Value)
            {
                case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan.Auto:
                    // Threshold state on gives FULL_AUTO (0); off gives MANUAL_THRESHOLD (2) and
                    // sends the user threshold in dB. The format mode is FULL_AUTO either way.
                    if (m_ActiveSetThState.Value)
                    {
                        actionMode = (int)ActionModeID.FULL_AUTO;
                    }
                    else
                    {
                        actionMode = (int)ActionModeID.MANUAL_THRESHOLD;
                        m_MacMeas.ActiveIDPowerThresholdInDB = (float)m_ActiveSetTh.Value;
                    }
                    modFormatMode = (int)ActionModeID.FULL_AUTO;
                    bTestResultsAvailable = false;
                    break;
                case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan.Combination:
                    actionMode = (int)ActionModeID.SEMI_AUTO;
                    modFormatMode = (int)ActionModeID.SEMI_AUTO;
                    bTestResultsAvailable = true;
                    break;
                case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_ActiveCodeChan.Predefined:
                    //Predefined on the GUI corresponds to User Entry in code
                    actionMode = (int)ActionModeID.USER_ENTRY;
                    modFormatMode = (int)ActionModeID.USER_ENTRY;
                    bTestResultsAvailable = true;
                    break;
                // An unrecognized value leaves both modes at 0 and sends no user vectors.
                default:
                    break;
            }


            m_MacMeas.ActiveIDMode = actionMode;
            m_MacMeas.ModFormatIDMode = modFormatMode;
            // ActiveAutoMan is true exactly when no user vectors are sent: for Auto or an
            // unrecognized value.
            m_MacMeas.ActiveAutoMan = !bTestResultsAvailable;

            if (bTestResultsAvailable)
            {
                for (int i = 0; i < ACTIVE_ID_USER_ENTRY_DATA_ALLOC_SIZE; i++)
                {
                    vfActiveFlagUserEntry[i] = 0.0f;
                    vfModFormatUserEntry[i] = 0.0f;
                }


                int iMinCodeLevel = GetMinCodeLevel();
                int iMaxCodeLevel = GetMaxCodeLevel();
                int iNumOfCode = 0;
                for (int level = iMinCodeLevel; level <= iMaxCodeLevel; level++)
                {
                    iNumOfCode += (int)Math.Pow(2, level);
                }
                // Default format codes written beside each active flag; several channels share 11
                // or 12, and the ST2_3 QPSK choices use 20.
                const int DATA_SID_CODE_DEFAULT = 12;
                const int PILOT_RRI_SID_CODE_DEFAULT = 11;
                const int DRC_SID_CODE_DEFAULT = 12;
                const int ACK_SID_CODE_DEFAULT = 11;
                const int ACKDSC_SID_CODE_DEFAULT = 11;
                const int AUX_PILOT_SID_CODE_DEFAULT = 11;
                const int DSC_SID_CODE_DEFAULT = 20;

                switch ((Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)m_PlSubType.Value)
                {
                    case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01:
                        // SubType01 uses slots 24, 41, 16 and 5; the data channel also writes a
                        // format code at slot 4 without setting that slot's active flag.
                        if (m_PilotRRIChan.Value == OnOffValue.ON)
                        {
                            vfActiveFlagUserEntry[24] = 1;
                            vfModFormatUserEntry[24] = PILOT_RRI_SID_CODE_DEFAULT;
                        }

                        if (m_DRCChan.Value == OnOffValue.ON)
                        {
                            vfActiveFlagUserEntry[41] = 1;
                            vfModFormatUserEntry[41] = DRC_SID_CODE_DEFAULT;
                        }

                        if (m_ACKChan.Value == OnOffValue.ON)
                        {
                            vfActiveFlagUserEntry[16] = 1;
                            vfModFormatUserEntry[16] = ACK_SID_CODE_DEFAULT;
                        }

                        if (m_DataChan.Value == OnOffValue.ON)
                        {
                            vfActiveFlagUserEntry[5] = 1;
                            vfModFormatUserEntry[4] = PILOT_RRI_SID_CODE_DEFAULT;
                            vfModFormatUserEntry[5] = DATA_SID_CODE_DEFAULT;
                        }
                        break;
                    case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType2:
                    case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType3:
                        // SubType2 and SubType3 share one layout: slots 28, 45, 36, 84 and 116 for
                        // the on/off channels, then slots 8, 9 and 2 for the data channel choice.
                        if (m_PilotRRIChan.Value == OnOffValue.ON)
                        {
                            vfActiveFlagUserEntry[28] = 1;
                            vfModFormatUserEntry[28] = PILOT_RRI_SID_CODE_DEFAULT;
                        }

                        if (m_DRCChan.Value == OnOffValue.ON)
                        {
                            vfActiveFlagUserEntry[45] = 1;
                            vfModFormatUserEntry[45] = DRC_SID_CODE_DEFAULT;
                        }
                        if (m_RRIChan.Value == OnOffValue.ON)
                        {
                            vfActiveFlagUserEntry[36] = 1;
                            vfModFormatUserEntry[36] = PILOT_RRI_SID_CODE_DEFAULT;
                        }
                        if (m_ACKDSCChan.Value == OnOffValue.ON)
                        {
                            vfActiveFlagUserEntry[84] = 1;
                            vfModFormatUserEntry[84] = ACKDSC_SID_CODE_DEFAULT;
                        }
                        if (m_AuxPilotChan.Value == OnOffValue.ON)
                        {
                            vfActiveFlagUserEntry[116] = 1;
                            vfModFormatUserEntry[116] = AUX_PILOT_SID_CODE_DEFAULT;
                        }
                        // B4 activates 9 and writes formats at 8 and 9; Q4 activates 8; Q2
                        // activates 2; Q4Q2 activates 8 and 2 with code 20; E4E2 activates 8 and 2
                        // with PSK8 (22); Off writes nothing.
                        switch ((RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23)m_DataChanST23.Value)
                        {
                            case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23.B4:
                                //Binary 4
                                vfActiveFlagUserEntry[9] = 1;
                                vfModFormatUserEntry[8] = PILOT_RRI_SID_CODE_DEFAULT;
                                vfModFormatUserEntry[9] = DATA_SID_CODE_DEFAULT;
                                break;
                            case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23.Q4:
                                //QPSK 4
                                vfActiveFlagUserEntry[8] = 1;
                                vfModFormatUserEntry[8] = DSC_SID_CODE_DEFAULT;
                                break;
                            case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23.Q2:
                                //QPSK 2
                                vfActiveFlagUserEntry[2] = 1;
                                vfModFormatUserEntry[2] = DSC_SID_CODE_DEFAULT;
                                break;
                            case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23.Q4Q2:
                                //QPSK 4+2
                                vfActiveFlagUserEntry[8] = 1;
                                vfModFormatUserEntry[8] = DSC_SID_CODE_DEFAULT;
                                vfActiveFlagUserEntry[2] = 1;
                                vfModFormatUserEntry[2] = DSC_SID_CODE_DEFAULT;
                                break;
                            case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23.E4E2:
                                //8PSK 4+2
                                vfActiveFlagUserEntry[8] = 1;
                                vfModFormatUserEntry[8] = (float)ModFormat.PSK8;
                                vfActiveFlagUserEntry[2] = 1;
                                vfModFormatUserEntry[2] = (float)ModFormat.PSK8;
                                break;
                            case RLRhoCdma1xevEnum_RLRhoCdma1xev_Meas_DataChanST23.Off:
                            default:
                                break;
                        };
                        break;
                    // Unknown subtypes leave both vectors all zero, and they are still sent below.
                    default:
                        break;
                }
                // The vectors go to the MAC only in Combination and Predefined modes; otherwise
                // the MAC keeps whatever vectors it last received.
                m_MacMeas.ActiveFlagUserEntryV = vfActiveFlagUserEntry;
                m_MacMeas.ModFormatUserEntryV = vfModFormatUserEntry;
            }
        }

        /// <summary>
        /// SubType01 gives 2 and any other subtype 1; with GetMaxCodeLevel this bounds the code
        /// levels to 2..4 for SubType01 and 1..5 otherwise.
        /// </summary>
        int GetMinCodeLevel()
        {
            int iMinCodeLevel = 0;
            Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType selectedPhysicalLayerSubType =
                (Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)m_PlSubType.Value;
            switch (selectedPhysicalLayerSubType)
            {
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01:
                    iMinCodeLevel = 2;
                    break;
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType2:
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType3:
                    iMinCodeLevel = 1;
                    break;
                default:
                    iMinCodeLevel = 1;
                    break;
            }
            return iMinCodeLevel;
        }

        /// <summary>
        /// SubType01 gives 4 and any other subtype 5; the same split drives the CDP X scale in
        /// Subtype_ValueChanged and the base level in CodeOrder_ValueChanged.
        /// </summary>
        int GetMaxCodeLevel()
        {
            int iMaxCodeLevel = 0;
            Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType ePhysicalLayerSubType =
                (Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType)m_PlSubType.Value;
            switch (ePhysicalLayerSubType)
            {
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01:
                    iMaxCodeLevel = 4;
                    break;
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType2:
                case Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType3:
                    iMaxCodeLevel = 5;
                    break;
                default:
                    iMaxCodeLevel = 5;
                    break;
            }
            return iMaxCodeLevel;
        }

        void SetLongCodeMaskIqComplexBitV(long mshI, long mshQ)
        {
            int[] ILCBits = new int[42];
            int[] QLCBits = new int[42];

            ILCBits = BriroDor.Utils.CalculateUtil.GetBinLongCodeMask(mshI);
            QLCBits = BriroDor.Utils.CalculateUtil.GetBinLongCodeMask(mshQ);

            bool[] LongCodeMaskIqComplexBitV = new bool[42 * 2];
            for (int i = 0; i < 42; i++)
            {
                if (ILCBits[i] == 0)
                {
                    LongCodeMaskIqComplexBitV[2 * i] = false;
                }
                else
                {
                    LongCodeMaskIqComplexBitV[2 * i] = true;
                }

                if (QLCBits[i] == 0)
                {
                    LongCodeMaskIqComplexBitV[2 * i + 1] = false;
                }
                else
                {
                    LongCodeMaskIqComplexBitV[2 * i + 1] = true;
                }
            }
            m_MacMeas.EVDOUpLongCodeMaskBV = LongCodeMaskIqComplexBitV;
        }

        /// <summary>
        /// Sets the acquisition hardware on the MAC: center frequency, log power data, manual IF at
        /// the info bandwidth, a 6.7e6 Hz prefilter left disabled, Gaussian filter shape, IF gain,
        /// attenuation, front-end gain, preamp, preselector offset and LO mode.
        /// </summary>
        void AcquisitionSetup()
        {
            AssignOperationUtility.SetupCenterFrequency(m_MacMeas, DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"));

            m_MacMeas.DataFormat = Agilent.SAPhysics.SweptBuckets.DataFormat.LogPower;
            m_MacMeas.IFTypeAuto = BriroDor.MAC.MiscEnums.IFAutomationType.Manual;
            m_MacMeas.IFBW = m_InfoBw.Value;
            m_MacMeas.PreFilterBW = 6.7e6;
            m_MacMeas.PreFilterEnable = BriroDor.MAC.PhysicsEnums.PreFilterEnable.PreFilterDisable;
            m_MacMeas.FilterShape = BriroDor.MAC.PhysicsEnums.RBWType.Gaussian;

            // IF gain on uses the platform's maximum IF gain in dB; off uses 0.
            if (m_IFGainState.Value == true)
            {
                Hashtable ht = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
                m_MacMeas.IFGain = ht.SafeGet<double>("MaxIfGainInDb");
            }
            else
            {
                m_MacMeas.IFGain = 0;
            }

            m_MacMeas.ElecAttBypass = m_ElecAttBypass.Value;
            m_MacMeas.MechAttenuation = m_MechanicalAtten.Value;
            m_MacMeas.ElecAttenuation = m_ElectricalAtten.Value;
            // External gain enters as negative attenuation: 10 dB of external gain becomes -10 dB.
            m_MacMeas.ExternalAtten = -GetExtGainValue();

            m_MacMeas.FeGain = m_FeGain.Value;
            m_MacMeas.FeGainMode = (BriroDor.Types.ManualAutoOff)m_FeGainMode.Value;
            // The internal preamp flag selects between the SCPI-specified preamp gain and no
            // preamp.
            if (m_InternalPreamp.Value)
            {
                m_MacMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.ScpiSpecifiedPreAmpGain;
            }
            else
            {
                m_MacMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.ScpiSpecifiedNoPreAmp;
            }
            m_MacMeas.PreSelectorOffset = m_PreselAdjust.Value;
            m_MacMeas.LOMode =
                LOModeUtilities.LOModeForDemodMeas(_dataDictionary, BriroDor.Types.PhaseNoiseOpt.Default);
        }

        /// <summary>
        /// Runs auto attenuation when AttenParamFactory says it is required, then clears the
        /// enforce flag so a forced run happens once, stores the measured peak and hands it to the
        /// trigger setup. Otherwise stores -999 and hands over the detected peak read under the
        /// same key.
        /// </summary>
        void AutoAtten()
        {
            if (AttenParamFactory.AutoAttenRequired(m_Platform,
                                                                                 m_ElecAttenAvailable.Value,
                                                                                 m_EnableElectricalAtten.Value,
                                                                                 m_EnforceAutoAtten.Value,
                                                                                 (PreAdjustAttenMethod)m_PreAdjustAtten.Value,
                                                                                 m_InternalPreamp.Value, m_isAutoRangingEnabled.Value))
            {
                AttenCombinationType attCombType =
                    AttenParamFactory.GetAttenCombinationType(m_ElecAttenAvailable.Value,
                                                              m_EnableElectricalAtten.Value,
                                                              m_EnforceAutoAtten.Value,
                                                              (PreAdjustAttenMethod)m_PreAdjustAtten.Value);
                DoAutoAttenation(attCombType);
                m_EnforceAutoAtten.Value = false;
                m_peakPowerHolder.Value = m_AttenAndMaxPower.PeakPower;
                TriggerUtils.SetMacParameters(m_MacMeas, DataDictionary, m_peakPowerHolder.Value);
            }
            else
            {
                m_peakPowerHolder.Value = -999;
                double peakPower = DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel").Value;
                TriggerUtils.SetMacParameters(m_MacMeas, DataDictionary, peakPower);

            }
        }

        /// <summary>
        /// Configures the attenuator for an IQ-pair, average-power search over 0.002 s at the
        /// platform's maximum IF bandwidth, runs it and writes the electrical and mechanical
        /// attenuation it found into the auto-calculated parameters. It uses m_AutoAttenMop, which
        /// ConstructRelationWithMac creates only when neither front-end gain nor power ranging is
        /// available.
        /// </summary>
        private void DoAutoAttenation(AttenCombinationType attCombType)
        {
            m_AutoAttenMop.AcqDataType = AcquisitionDataType.IQPairs;
            m_AutoAttenMop.PowerSearchMode = PowerSearchModeType.modeAVG;
            m_AutoAttenMop.CentFreq = m_CenterFreq.Value;
            // When the center frequency holds per-input values, the RF input's frequency replaces
            // the plain value written just above.
            Keysight.SA.Data.InputFreqSetParameter freqSetParam = m_CenterFreq as Keysight.SA.Data.InputFreqSetParameter;
            if (freqSetParam == null)
            {
                m_AutoAttenMop.CentFreq = m_CenterFreq.Value;
            }
            else
            {
                m_AutoAttenMop.CentFreq = ((Keysight.SA.Data.FrequencySetParameter)freqSetParam).GetFreqParm(SignalInput.RF).Value;
            }
            m_AutoAttenMop.IfBw = (double)m_Platform["MaxIFBW"];
            m_AutoAttenMop.IqAcqTime = 0.002;
            m_AutoAttenMop.MAttenInitValue = m_MechanicalAtten.Value;
            m_AutoAttenMop.IfGainHigh = m_IFGainState.Value;
            m_AutoAttenMop.InfoBw = m_InfoBw.Value;
            m_AutoAttenMop.AttenCombination = attCombType;
            m_AutoAttenMop.IsDitherOn = false;
            m_AutoAttenMop.ExtAttenValue = 0;
            m_AutoAttenMop.IsPartialCalc = false;
            m_AutoAttenMop.PeakToMeanMode = BriroDor.Measurements.MeasurementOperation.PeakToMeanType.Measured;
            m_AutoAttenMop.PeakToMeanRatio = m_PeakToMeanRatio.Value;
            // External gain is passed as an amplitude adjustment here, whereas AcquisitionSetup
            // passes it as negative external attenuation.
            m_AutoAttenMop.AmplitudeAdjustment = GetExtGainValue();

            // The result keeps the peak power that AutoAtten stores after this returns.
            m_AttenAndMaxPower = m_AutoAttenMop.Operate();
            m_autoCalcElecAtten.Value = m_AttenAndMaxPower.EAttenValue;
            m_autoCalcMechAtten.Value = m_AttenAndMaxPower.MAttenValue;
        }

        /// <summary>
        /// To update the Frontend Gain
        /// </summary>
        protected void AutoFeGain()
        {
            // Returns without ranging when no front-end gain operation exists; the gain and peak
            // holder then keep their previous values.
            if (m_AutoFeGainMop == null)
            {
                AssertUtil.DebugAssert("Unable to create m_AutoFeGainMop.", (m_AutoFeGainMop != null));
                return;
            }
            // Parameter values are read together under the data object lock; the operation itself
            // runs outside the lock.
            lock (Keysight.SA.Data.DataObject.SyncRoot)
            {
                m_AutoFeGainMop.CentFreq = m_CenterFreq.Value;
                m_AutoFeGainMop.IfBw = (double)m_Platform["MaxIFBW"];
                m_AutoFeGainMop.IfGainHigh = m_IFGainState.Value;
                m_AutoFeGainMop.InfoBw = m_InfoBw.Value;
                m_AutoFeGainMop.AmplitudeAdjustment = GetExtGainValue();
            }
            m_AutoFeGainMop.AcqDataType = AcquisitionDataType.IQPairs;
            const double LOCAL_ACQ_TIME = 0.002;
            m_AutoFeGainMop.IqAcqTime = LOCAL_ACQ_TIME;

            // Invoke the operation 
            m_AutoRangeResults = m_AutoFeGainMop.Operate();

            bool rangeSuccess = m_AutoRangeResults.RangeSuccess;
            // The chosen gain and adapter preamp state are written back to their parameters, and
            // the peak goes to the holder for trigger setup.
            m_FeGain.Value = m_AutoRangeResults.FeGain;
            m_MPAdapterPreamp.Value = m_AutoRangeResults.MpaPreAmpState;

            m_peakPowerHolder.Value = m_AutoRangeResults.PeakPower;
        }

        /// <summary>
        /// Runs power ranging only when AttenParamFactory requires it, then clears the enforce flag
        /// and stores the measured peak; otherwise stores -999.
        /// </summary>
        void AutoPowerRanging()
        {
            Hashtable platformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            IBooleanParameter isEnforceAutoAtten = DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            IEnumParameter preAdjustAutoAtten = DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten");
            bool isAutoPowerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(platformDatabase,
                                                                                         isEnforceAutoAtten.Value,
                                                                                         (PreAdjustAttenMethod)preAdjustAutoAtten.Value,
                                                                                         m_isAutoRangingEnabled.Value);
            if (isAutoPowerRangingRequired)
            {
                DoPowerRanging();
                isEnforceAutoAtten.Value = false;
                m_peakPowerHolder.Value = m_autoPowerRangingResults.PeakPower;
            }
            else
            {
                m_peakPowerHolder.Value = -999;
            }
        }

        /// <summary>
        /// Reads the RF center frequency, info bandwidth and current range under the data object
        /// lock, sets a 0.002 s acquisition, runs the operation outside the lock and publishes the
        /// resulting peak to AutoCalcRFInputPowerRange.
        /// </summary>
        private void DoPowerRanging()
        {
            double freq;
            lock (DataObject.SyncRoot)
            {
                freq = 0;
                Keysight.SA.Data.InputFreqSetParameter freqSetParam = m_CenterFreq as Keysight.SA.Data.InputFreqSetParameter;

                if (freqSetParam == null)
                {
                    freq = m_CenterFreq.Value;
                }
                else
                {
                    freq = ((Keysight.SA.Data.FrequencySetParameter)freqSetParam).GetFreqParm(SignalInput.RF).Value;
                }

                m_autoPowerRangingMop.GeneralSetup(MeasMode.CDMA1XEVDO, freq, false, m_InfoBw.Value);
                m_autoPowerRangingMop.AcquisitionTime = 0.002;
                m_autoPowerRangingMop.PeakPower = DataDictionary.SafeGetValue<double>("RangeInDbm");
            }

            // Invoke the operation 
            m_autoPowerRangingResults = m_autoPowerRangingMop.Operate();

            IDoubleParameter autoCalcValue = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
            autoCalcValue.Value = m_autoPowerRangingResults.PeakPower;
        }

        /// <summary>
        /// Sets the abort flag before aborting the MAC, so a processing pass that takes m_lock
        /// afterwards returns without publishing.
        /// </summary>
        protected override void OnAbort(BriroDor.StateMachine.MeasStateMachine.MeasState lastState)
        {
            m_isAborted = true;
            m_MacMeas.Abort();
        }

        #endregion

        #region Acquisition Section (for Mac execution)

        /// <summary>
        /// Runs the MAC in acquisition mode; completion arrives later through OnMacCompleted.
        /// </summary>
        protected override void OnAcquisition()
        {
            /////////////////////////////////////////////////////////////////
            // begin acquisition                                           //
            /////////////////////////////////////////////////////////////////

            m_MacMeas.DemodExecutionMode = BriroDor.MAC.EVDO.DemodExecutionMode.Acquisition;
            m_MacMeas.Execute();
        }

        #endregion

        #region Measurement Mechanision & Results Processing

        /// <summary>
        /// Triggers for RLRho Measurement
        /// </summary>
        protected override void OnReady()
        {
            // Restarts the results generator only at the start of an averaging run, when the
            // counter is 0.
            if (AverageCounter.Value == 0)
            {
                m_ResultsGenerator.RestartGo();
            }
        }

        /// <summary>
        /// Publishes results for the last acquisition. Under m_lock it returns early when aborted
        /// or when the MAC has fewer points than IsResultReady expects. While the snapshot differs
        /// from live settings it re-pushes settings, retakes the snapshot and runs a fast
        /// post-process, looping until a pass finds no change. The dirty marker is cleared only on
        /// the path that reaches the end.
        /// </summary>
        protected override void OnProcessResults()
        {
            lock (m_lock)
            {
                if (m_isAborted) return;

                if (!IsResultReady()) return;

                while (!IsPostprocessParamGroupConsistent())
                {
                    // Marks displayed results as stale while a rerun is in progress.
                    _dirtyMarker.Value = true;
                    // Settings and snapshot are taken together under the data object lock, so
                    // nothing changes between them; a later change is caught by the next loop
                    // test.
                    lock (DataObject.SyncRoot)
                    {
                        ResetMacParametersOnSetup();
                        TakePostprocessParamGroupSnapShot();
                    }
                    m_MacMeas.DemodExecutionMode = BriroDor.MAC.EVDO.DemodExecutionMode.FastPostProcess;

                    // Fast post-process reuses the data already acquired; no new acquisition
                    // starts here.
                    m_MacMeas.Execute();
                }

                ((IStatusBitsManager)_statusBitsManager).SetStatusBitsWithCustomMessage(m_MacMeas.StatusBits);
                // Tells the generator whether this pass follows a new acquisition, then clears the
                // flag so later passes over the same data report false.
                m_ResultsGenerator.Go(m_AcqCompleted);
                m_AcqCompleted = false;
                // A failed post-process returns with the dirty marker still in its current state
                // and skips the auto-scale request.
                if (!m_ResultsGenerator.IsPassOnPostProcess)
                {
                    return;
                }

                // Auto-scale request fires only after a passing post-process.
                DoFireAutoScalingEvent();
            }
            _dirtyMarker.Value = false;
        }

        /// <summary>
        /// Copies every live value that IsPostprocessParamGroupConsistent compares. A field copied
        /// here but not compared is never checked; a field compared but not copied never matches,
        /// so the loop in OnProcessResults keeps rerunning.
        /// </summary>
        private void TakePostprocessParamGroupSnapShot()
        {
            m_PostProcessParameterGroup.AckChan.Value = this.m_ACKChan.Value;
            m_PostProcessParameterGroup.AckChanGainSt01.Value = this.m_ACKChanGainST01.Value;
            m_PostProcessParameterGroup.AckChanGainSt23.Value = this.m_ACKChanGainST23.Value;
            m_PostProcessParameterGroup.AckdscChan.Value = this.m_ACKDSCChan.Value;
            m_PostProcessParameterGroup.ActiveCdpToleranceSt01.Value = this.m_ActiveCDPToleranceST01.Value;
            m_PostProcessParameterGroup.ActiveCdpToleranceSt23.Value = this.m_ActiveCDPToleranceST23.Value;
            m_PostProcessParameterGroup.ActiveCodeChan.Value = this.m_ActiveCodeChan.Value;
            m_PostProcessParameterGroup.ActiveSetTh.Value = this.m_ActiveSetTh.Value;
            m_PostProcessParameterGroup.ActiveSetThState.Value = this.m_ActiveSetThState.Value;
            m_PostProcessParameterGroup.AuxPilotChan.Value = this.m_AuxPilotChan.Value;
            m_PostProcessParameterGroup.AuxPilotGainSt23.Value = this.m_AuxPilotGainST23.Value;
            // Averaging values come from the base class fields, while the check reads them back
            // from the data dictionary by key.
            m_PostProcessParameterGroup.AverageMode.Value = this._averageMode.Value;
            m_PostProcessParameterGroup.AverageNumber.Value = this._averageNumber.Value;
            m_PostProcessParameterGroup.AverageState.Value = this._averageState.Value;
            m_PostProcessParameterGroup.AvgSlots.Value = this.m_AvgSlots.Value;
            m_PostProcessParameterGroup.CaptureInterval.Value = this.m_CapInterval.Value;
            m_PostProcessParameterGroup.ChipOffset.Value = this.m_ChipOffset.Value;
            m_PostProcessParameterGroup.ChipRate.Value = this.m_ChipRate.Value;
            m_PostProcessParameterGroup.CodeOrder.Value = this.m_CodeOrder.Value;
            m_PostProcessParameterGroup.DataChan.Value = this.m_DataChan.Value;
            m_PostProcessParameterGroup.DataChanGainSt01.Value = this.m_DataChanGainST01.Value;
            m_PostProcessParameterGroup.DataChanSt23.Value = this.m_DataChanST23.Value;
            m_PostProcessParameterGroup.DrcChan.Value = this.m_DRCChan.Value;
            m_PostProcessParameterGroup.DrcChanGainSt01.Value = this.m_DRCChanGainST01.Value;
            m_PostProcessParameterGroup.DrcChanGainSt23.Value = this.m_DRCChanGainST23.Value;
            m_PostProcessParameterGroup.DscChanGainSt23.Value = this.m_DSCChanGainST23.Value;
            m_PostProcessParameterGroup.EvmResultIqOffset.Value = this.m_EVMResultIQOffset.Value;
            m_PostProcessParameterGroup.FilterAlpha.Value = this.m_FilterAlpha.Value;
            m_PostProcessParameterGroup.FortyfiveDegRot.Value = this.m_FortyfiveDegRot.Value;
            m_PostProcessParameterGroup.FreqErrorSt01.Value = this.m_FreqErrorST01.Value;
            m_PostProcessParameterGroup.FreqErrorSt23.Value = this.m_FreqErrorST23.Value;
            m_PostProcessParameterGroup.FreqErrorTolRange.Value = this.m_FreqErrorTolRange.Value;
            m_PostProcessParameterGroup.FullVector.Value = this.m_FullVector.Value;
            m_PostProcessParameterGroup.IfGainAutoMan.Value = this.m_IFGainAutoMan.Value;
            m_PostProcessParameterGroup.IfGainState.Value = this.m_IFGainState.Value;
            m_PostProcessParameterGroup.ILongCodeMask.Value = this.m_ILongCodeMask.Value;
            m_PostProcessParameterGroup.InactiveCdpst01.Value = this.m_InactiveCDPST01.Value;
            m_PostProcessParameterGroup.InactiveCdpst23.Value = this.m_InactiveCDPST23.Value;
            m_PostProcessParameterGroup.Interpolation.Value = this.m_Interpolation.Value;
            m_PostProcessParameterGroup.IqChips.Value = this.m_IqChips.Value;
            m_PostProcessParameterGroup.IqCombined.Value = this.m_IQCombined.Value;
            m_PostProcessParameterGroup.IqPolarVecConstln.Value = this.m_VecConstln.Value;
            m_PostProcessParameterGroup.MeasOffset.Value = this.m_MeasOffset.Value;
            m_PostProcessParameterGroup.MultiChannelEstimator.Value = this.m_MultiChannelEstimator.Value;
            m_PostProcessParameterGroup.PeakCdest01.Value = this.m_PeakCDEST01.Value;
            m_PostProcessParameterGroup.PeakCdest23.Value = this.m_PeakCDEST23.Value;
            m_PostProcessParameterGroup.PeakEvmSt01.Value = this.m_PeakEvmST01.Value;
            m_PostProcessParameterGroup.PeakEvmSt23.Value = this.m_PeakEvmST23.Value;
            m_PostProcessParameterGroup.PilotOffsetSt01.Value = this.m_PilotOffsetST01.Value;
            m_PostProcessParameterGroup.PilotOffsetSt23.Value = this.m_PilotOffsetST23.Value;
            m_PostProcessParameterGroup.PilotRriChan.Value = this.m_PilotRRIChan.Value;
            m_PostProcessParameterGroup.QLongCodeMask.Value = this.m_QLongCodeMask.Value;
            m_PostProcessParameterGroup.RhoSt01.Value = this.m_RhoST01.Value;
            m_PostProcessParameterGroup.RhoSt23.Value = this.m_RhoST23.Value;
            m_PostProcessParameterGroup.Rmsevmst01.Value = this.m_RMSEVMST01.Value;
            m_PostProcessParameterGroup.Rmsevmst23.Value = this.m_RMSEVMST23.Value;
            m_PostProcessParameterGroup.RriChan.Value = this.m_RRIChan.Value;
            m_PostProcessParameterGroup.RriChanGainSt23.Value = this.m_RRIChanGainST23.Value;
            m_PostProcessParameterGroup.RriPltPwrToleranceSt01.Value = this.m_RRIPltPwrToleranceST01.Value;
            m_PostProcessParameterGroup.Spectrum.Value = this.m_Spectrum.Value;
            m_PostProcessParameterGroup.SyncStartSlot.Value = this.m_SyncStartSlt.Value;
            m_PostProcessParameterGroup.SyncStartSlotState.Value = this.m_SyncStartSltState.Value;
            m_PostProcessParameterGroup.SyncType.Value = this.m_SyncType.Value;
            m_PostProcessParameterGroup.T2PTotalSt23.Value = this.m_T2PTotalST23.Value;
            m_PostProcessParameterGroup.TimingEstimation.Value = this.m_TimingEstimation.Value;
        }

        /// <summary>
        /// Returns false at the first field whose snapshot differs from the live value, and true
        /// only when all of them match.
        /// </summary>
        private bool IsPostprocessParamGroupConsistent()
        {
            if (m_PostProcessParameterGroup.AckChan.Value != this.m_ACKChan.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.AckChanGainSt01.Value != this.m_ACKChanGainST01.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.AckChanGainSt23.Value != this.m_ACKChanGainST23.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.AckdscChan.Value != this.m_ACKDSCChan.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.ActiveCdpToleranceSt01.Value != this.m_ActiveCDPToleranceST01.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.ActiveCdpToleranceSt23.Value != this.m_ActiveCDPToleranceST23.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.ActiveCodeChan.Value != this.m_ActiveCodeChan.Value)      //Enum, so compared with object scope, not value
            {
                return false;
            }
            if (m_PostProcessParameterGroup.ActiveSetTh.Value != this.m_ActiveSetTh.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.ActiveSetThState.Value != this.m_ActiveSetThState.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.AuxPilotChan.Value != this.m_AuxPilotChan.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.AuxPilotGainSt23.Value != this.m_AuxPilotGainST23.Value)
            {
                return false;
            }
            // DDUtil.NullCheck fetches the averaging parameters by key on every check.
            IExpRepeatParameter averageModeParam = (IExpRepeatParameter)DDUtil.NullCheck(this.DataDictionary, "Average Mode");
            if (m_PostProcessParameterGroup.AverageMode.Value != averageModeParam.Value)
            {
                return false;
            }
            IIntParameter averageNumberParam = (IIntParameter)DDUtil.NullCheck(this.DataDictionary, "Average Number");
            if (m_PostProcessParameterGroup.AverageNumber.Value != averageNumberParam.Value)
            {
                return false;
            }
            IBooleanParameter averageStateParam = (IBooleanParameter)DDUtil.NullCheck(this.DataDictionary, "Average State");
            if (m_PostProcessParameterGroup.AverageState.Value != averageStateParam.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.AvgSlots.Value != this.m_AvgSlots.Value)      //Enum, so compared with object scope, not value
            {
                return false;
            }
            if (m_PostProcessParameterGroup.CaptureInterval.Value != this.m_CapInterval.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.ChipOffset.Value != this.m_ChipOffset.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.ChipRate.Value != this.m_ChipRate.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.CodeOrder.Value != this.m_CodeOrder.Value)      //Enum, so compared with object scope, not value
            {
                return false;
            }
            if (m_PostProcessParameterGroup.DataChan.Value != this.m_DataChan.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.DataChanGainSt01.Value != this.m_DataChanGainST01.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.DataChanSt23.Value != this.m_DataChanST23.Value)      //Enum, so compared with object scope, not value
            {
                return false;
            }
            if (m_PostProcessParameterGroup.DrcChan.Value != this.m_DRCChan.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.DrcChanGainSt01.Value != this.m_DRCChanGainST01.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.DrcChanGainSt23.Value != this.m_DRCChanGainST23.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.DscChanGainSt23.Value != this.m_DSCChanGainST23.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.EvmResultIqOffset.Value != this.m_EVMResultIQOffset.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.FilterAlpha.Value != this.m_FilterAlpha.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.FortyfiveDegRot.Value != this.m_FortyfiveDegRot.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.FreqErrorSt01.Value != this.m_FreqErrorST01.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.FreqErrorSt23.Value != this.m_FreqErrorST23.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.FreqErrorTolRange.Value != this.m_FreqErrorTolRange.Value)      //Enum, so compared with object scope, not value
            {
                return false;
            }
            if (m_PostProcessParameterGroup.FullVector.Value != this.m_FullVector.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.IfGainAutoMan.Value != this.m_IFGainAutoMan.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.IfGainState.Value != this.m_IFGainState.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.ILongCodeMask.Value != this.m_ILongCodeMask.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.InactiveCdpst01.Value != this.m_InactiveCDPST01.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.InactiveCdpst23.Value != this.m_InactiveCDPST23.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.Interpolation.Value != this.m_Interpolation.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.IqChips.Value != this.m_IqChips.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.IqCombined.Value != this.m_IQCombined.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.IqPolarVecConstln.Value != this.m_VecConstln.Value)      //Enum, so compared with object scope, not value
            {
                return false;
            }
            if (m_PostProcessParameterGroup.MeasOffset.Value != this.m_MeasOffset.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.MultiChannelEstimator.Value != this.m_MultiChannelEstimator.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.PeakCdest01.Value != this.m_PeakCDEST01.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.PeakCdest23.Value != this.m_PeakCDEST23.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.PeakEvmSt01.Value != this.m_PeakEvmST01.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.PeakEvmSt23.Value != this.m_PeakEvmST23.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.PilotOffsetSt01.Value != this.m_PilotOffsetST01.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.PilotOffsetSt23.Value != this.m_PilotOffsetST23.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.PilotRriChan.Value != this.m_PilotRRIChan.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.QLongCodeMask.Value != this.m_QLongCodeMask.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.RhoSt01.Value != this.m_RhoST01.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.RhoSt23.Value != this.m_RhoST23.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.Rmsevmst01.Value != this.m_RMSEVMST01.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.Rmsevmst23.Value != this.m_RMSEVMST23.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.RriChan.Value != this.m_RRIChan.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.RriChanGainSt23.Value != this.m_RRIChanGainST23.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.RriPltPwrToleranceSt01.Value != this.m_RRIPltPwrToleranceST01.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.Spectrum.Value != this.m_Spectrum.Value)      //Enum, so compared with object scope, not value
            {
                return false;
            }
            if (m_PostProcessParameterGroup.SyncStartSlot.Value != this.m_SyncStartSlt.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.SyncStartSlotState.Value != this.m_SyncStartSltState.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.SyncType.Value != this.m_SyncType.Value)      //Enum, so compared with object scope, not value
            {
                return false;
            }
            if (m_PostProcessParameterGroup.T2PTotalSt23.Value != this.m_T2PTotalST23.Value)
            {
                return false;
            }
            if (m_PostProcessParameterGroup.TimingEstimation.Value != this.m_TimingEstimation.Value)      //Enum, so compared with object scope, not value
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Expected points are slots × 2048 × (MAC sample rate / chip rate), truncated to int. For
        /// example, 16 slots at 1.25e6 samples per second and 1e6 chips per second give 16 × 2048 ×
        /// 1.25 = 40960; fewer acquired points means no results on this pass.
        /// </summary>
        private bool IsResultReady()
        {
            double chipRateHz = DDUtil.ExtractDoubleVal(_dataDictionary, "RLRhoCdma1xev_Meas_Chip Rate");
            int totalNumOfSlots = DDUtil.ExtractIntVal(_dataDictionary, "RLRhoCdma1xev_Meas_Capture Intvl");
            int expectedValidSamples = (int)(totalNumOfSlots * 2048 * (m_MacMeas.SampleRateSr / chipRateHz));

            if (m_MacMeas.ActualAcquisitionPointsSr < expectedValidSamples)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// On a sync error the average counter is set to its target so averaging counts as
        /// complete, and completion is raised, so the measurement stops waiting for further
        /// averages.
        /// </summary>
        protected override void ExitProcessResults()
        {
            if (m_ResultsGenerator.IsSyncError)
            {
                AverageCounter.Value = AverageNumber.Value;    //This is for Avg. complete condition
                OnMeasureCompleted(this, EventArgs.Empty);
            }
        }

        #endregion

        #region IIQCaptureMeasurement Member

        /// <summary>
        /// Fires a request to have bring up and auto scale the views.
        /// </summary>
        public event EventHandler YAutoScalingRequested;

        /// <summary>
        /// Raises the auto-scaling request with null event arguments when anyone is subscribed.
        /// </summary>
        private void DoFireAutoScalingEvent()
        {
            if (YAutoScalingRequested != null)
            {
                YAutoScalingRequested(this, null);
            }
        }

        #endregion

        #region IqMeas Application Level Changes

        /// <summary>
        /// This method is the platform hook to implement auto coupling.  This method is called by the
        /// platform after creating the measurement using the CreateMeasurement method.  This method
        /// is called also when Auto Couple fromthe rightmenu for IqMeas Application.
        /// </summary>
        /// <param name="option">Can be either All ( 0 ) or they may just want to implement CenterFreqStepSize ( 1 )</param>
        public override void DoAutoCouple(CoupleType option)
        {
            // All turns on center frequency step coupling and IF gain auto; any other option turns
            // both off. Resolution is deferred so both changes resolve in one pass.
            bool turnOn = (option == CoupleType.All);

            DependencyResolver.DeferResolve();
            // call the method that all reference when setting the options
            m_CenterFreqStepState.Value = turnOn;
            m_IFGainAutoMan.Value = turnOn;
            DependencyResolver.Resolve();
            if (m_messageService != null)
            {
                // Posts the auto-couple advisory when coupling was turned on, otherwise clears the
                // message line.
                if (turnOn)
                {
                    m_messageService.PostAdvisoryMsg(
                        Application.ApplicationResourceHelper.GetMessage(
                        BriroDor.Application.ResourceCatalog.files.Common.CommonResources.AutoCoupleMsg));
                }
                else
                {
                    m_messageService.ClearMsgLine();
                }
            }
        }
        #endregion

        /// <summary>
        /// Records that a fresh acquisition is ready and asks the state machine to process results.
        /// </summary>
        private void OnMacCompleted(object sender, EventArgs e)
        {
            lock (m_JustDidAcq)
            {
                m_JustDidAcq = true;
                m_AcqCompleted = true;
                SignalMeasControlEv(MeasControlEv.ProcessMeasurement);
            }
        }

        /// <summary>
        /// Re-enables the electrical attenuation state parameter after the base preset.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);
            var electricalAttenState = this.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            electricalAttenState.Enabled = true;
        }

        /// <summary>
        /// SubType01 sets the CDP X scale division to 16 (MAX_TOTAL_SLOTS_NUMBER_RHO); any other
        /// subtype to 32. The measurement restarts because code levels and slot layouts in setup
        /// follow the subtype.
        /// </summary>
        void Subtype_ValueChanged(object sender, EventArgs e)
        {
            if ((int)m_PlSubType.Value == (int)Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01)
            {
                m_xScaleDivCDP.Value = MAX_TOTAL_SLOTS_NUMBER_RHO;
            }
            else
            {
                m_xScaleDivCDP.Value = 32;
            }
            this.AbortAndRestart();
        }

        /// <summary>
        /// Copies the diagnostic data source location, type and simulation type to the MAC and,
        /// when present, to the IQ engine's variables, then restarts so the next acquisition uses
        /// them.
        /// </summary>
        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            DiagAcqEventArgs diagAcqArgs = e as DiagAcqEventArgs;

            m_MacMeas.DataSourceLocationType = diagAcqArgs.PhysicsSourceLocationType;
            m_MacMeas.DataSourceLocation = diagAcqArgs.PhysicsSourceLocation;
            m_MacMeas.DataSourceSimulationType = diagAcqArgs.SimulationType;

            if (m_CommonIqAcq != null)
            {
                m_CommonIqAcq.Variables["DataSourceLocation"].Value = diagAcqArgs.PhysicsSourceLocation;
                m_CommonIqAcq.Variables["DataSourceLocationType"].Value = diagAcqArgs.PhysicsSourceLocationType;
                m_CommonIqAcq.Variables["DataSourceSimulationType"].Value = diagAcqArgs.SimulationType;
            }
            AbortAndRestart();
        }

        /// <summary>
        /// Synthetic maps to the MAC's synthetic source; every other choice, Live included, maps to
        /// the capture buffer source.
        /// </summary>
        private BriroDor.MAC.CaptureBufferEnums.DataSourceType GetDataSourceTypeValue(DataSourceSoapp dataSourceUi)
        {
            if (dataSourceUi == DataSourceSoapp.Synthetic)
            {
                return BriroDor.MAC.CaptureBufferEnums.DataSourceType.Synthetic;
            }
            else
            {
                return BriroDor.MAC.CaptureBufferEnums.DataSourceType.CaptureBuffer;
            }
        }

        private void GetReferenceOfExtGains()
        {
            m_extGainPreamp = DataDictionary.SafeGet<IRelativeAmplitudeParameter>
                (NameStringAtten.ExtGainPreampDb);
            m_extGainMS = DataDictionary.SafeGet<IRelativeAmplitudeParameter>
                (NameStringAtten.ExtGainMsDb);
            m_extGainBTS = DataDictionary.SafeGet<IRelativeAmplitudeParameter>
                (NameStringAtten.ExtGainBtsDb);
            m_extGainValueSelection = DataDictionary.SafeGet<IEnumParameter>
                (NameStringAtten.ExternalGainValueSelection);
        }

        /// <summary>
        /// Returns external gain in dB for the selected source: Preamp, Bts, or MS for any other
        /// selection. A missing selection or gain parameter gives 0.
        /// </summary>
        private double GetExtGainValue()
        {
            if (m_extGainValueSelection != null)
            {
                if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Preamp)
                {
                    if (m_extGainPreamp == null)
                    {
                        return 0;
                    }
                    else
                    {
                        return m_extGainPreamp.Value;
                    }
                }

                if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Bts)
                {
                    if (m_extGainBTS == null)
                    {
                        return 0;
                    }
                    else
                    {
                        return m_extGainBTS.Value;
                    }
                }

                if (m_extGainMS == null)
                {
                    return 0;
                }
                else
                {
                    return m_extGainMS.Value;
                }
            }
            return 0;
        }

        /// <summary>
        /// Subscribes only when a selection parameter exists; each handler restarts only when its
        /// gain is the selected one.
        /// </summary>
        private void InitializeExtGainEvents()
        {
            if (m_extGainValueSelection != null)
            {
                if (m_extGainPreamp != null)
                {
                    m_extGainPreamp.ValueChanged += ExtGainPreamp_ValueChanged;
                }

                if (m_extGainMS != null)
                {
                    m_extGainMS.ValueChanged += ExtGainMs_ValueChanged;
                }

                if (m_extGainBTS != null)
                {
                    m_extGainBTS.ValueChanged += ExtGainBts_ValueChanged;
                }
            }
        }

        private void ExtGainPreamp_ValueChanged(object sender, EventArgs e)
        {
            if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Preamp)
            {
                AbortAndRestart();
            }
        }
        private void ExtGainMs_ValueChanged(object sender, EventArgs e)
        {
            if ((ExtGain)m_extGainValueSelection.Value == ExtGain.MS)
            {
                AbortAndRestart();
            }
        }

        private void ExtGainBts_ValueChanged(object sender, EventArgs e)
        {
            if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Bts)
            {
                AbortAndRestart();
            }
        }

        private void AbortAndRestartMeas(object sender, EventArgs e)
        {
            AbortAndRestart();
        }

        /// <summary>
        /// Forces auto attenuation on the next setup and restarts; AutoAtten or AutoPowerRanging
        /// clears the enforce flag again after the forced run.
        /// </summary>
        void optAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            m_EnforceAutoAtten.Value = true;
            this.AbortAndRestart(true);
        }

        /// <summary>
        /// Only signals a results restart; no new acquisition starts.
        /// </summary>
        void RestartProcessResults(object sender, EventArgs e)
        {
            this.SignalMeasControlEv(MeasControlEv.RestartProcessResults);
        }

        /// <summary>
        /// Remaps CDP marker X positions between normal and bit-reversed order while keeping each
        /// fractional part. Base level is 4 for SubType01 and 5 otherwise. Example at level 5 with
        /// X = 3.4: fraction 0.4, ReverseOrder(5, 3) = 24, new X = 24.4. Bit reversal is its own
        /// inverse, so switching back restores the positions.
        /// </summary>
        void CodeOrder_ValueChanged(object sender, EventArgs e)
        {
            double fractionalPart = 0;
            int baseCodeLevel = 0;
            if ((int)m_PlSubType.Value == (int)Enum_CDMA1XEVDO_Mode_PhysicalLayerSubType.SubType01)
            {
                baseCodeLevel = 4;
            }
            else
            {
                baseCodeLevel = 5;
            }

            #region Tval for the first time
            for (int i = 0; i < 12; i++)
            {
                if (m_markerStateArray[i].Value)
                {
                    if ((MarkerTrace)m_markerTrace[(int)m_selectedMarker.Value - 1].Value == MarkerTrace.CDPower)
                    {
                        // For positive X the fractional part is X minus its floor; the integer
                        // part passed on is the int cast of X.
                        fractionalPart = Math.Abs((m_markerXArray[i].Value) - Math.Floor(m_markerXArray[i].Value));
                        m_markerXArray[i].Value = ReverseOrder(baseCodeLevel, (int)m_markerXArray[i].Value) + fractionalPart;
                    }
                }
            }
            this.SignalMeasControlEv(MeasControlEv.RestartProcessResults);
            #endregion
        }

        /// <summary>
        /// ReverseOrder Markable as a private method in Meas not coupled with any PGS module
        /// </summary>
        /// <param name="baseCodeLevel"></param>
        /// <param name="codeIndex"></param>
        /// <returns></returns>
        private int ReverseOrder(int baseCodeLevel, int codeIndex)
        {
            // Reverses the lowest baseCodeLevel bits of codeIndex. Binary digits are collected
            // least significant first into bitResults, stopping once the quotient is 0 or 1 and
            // storing that quotient as the next digit, then read back with the first digit as most
            // significant. Level 4, index 1: digits 1,0,0,0 give 8. Level 5, index 3: digits
            // 1,1,0,0,0 give 24. Level 1 returns the index unchanged.
            int returnRank = 0;
            int[] bitResults = new int[baseCodeLevel];
            int j = codeIndex;

            if (baseCodeLevel == 1)
            {
                returnRank = codeIndex;
            }
            else
            {
                for (int i = 0; i < baseCodeLevel; i++)
                {
                    int remainder = 0;
                    int result = Math.DivRem(j, 2, out remainder);
                    if (result <= 1)
                    {
                        bitResults[i] = remainder;
                        bitResults[i + 1] = result;
                        break;
                    }
                    else
                    {
                        bitResults[i] = remainder;
                        j = result;
                        continue;
                    }
                }

                for (int j1 = 0; j1 < baseCodeLevel; j1++)
                {
                    returnRank = returnRank + (bitResults[j1] * (int)Math.Pow(2, baseCodeLevel - j1 - 1));
                }
            }
            return returnRank;
        }

        /// <summary>
        /// Index 0 rebuilds the IQ trace from the MAC's raw data; indices 1 to 11 return the stored
        /// result lists; 12 and above return a single NaN.
        /// </summary>
        private ListValue UpdateMeasReadFetchData(int index)
        {
            if (index >= 12) return new ListValue(Double.NaN);
            if (index == 0)
            {
                PutDoubleResultToListArrayManager(m_vresIqTrace, m_IqRawDataArray, m_MacMeas.IqRawDataVr, 25000);
                return m_vresIqTrace.Value;
            }
            else
            {
                return m_ResultsVectors[index].Value;
            }
        }

        /// <summary>
        /// Copies 2 × ActualAcquisitionPointsSr floats into the double buffer when that count is at
        /// least invalidLen, otherwise fills invalidLen entries with NaN. With invalidLen 25000:
        /// 15000 points copy 30000 values, while 10000 points give 20000, so 25000 NaNs are
        /// returned.
        /// </summary>
        private void PutDoubleResultToListArrayManager(IListParameter list, ArraySegmentEx<double> doubleArray, ArraySegmentEx<float> floatArray, int invalidLen)
        {
            //Set Valid flag to validArray
            int overLap = m_MacMeas.ActualAcquisitionPointsSr * 2;
            bool valid = (overLap >= invalidLen) ? true : false;

            if (valid)
            {
                doubleArray.Resize(overLap);
                for (int i = 0; i < overLap; i++)
                {
                    doubleArray[i] = (double)floatArray[i];
                }
            }
            else
            {
                doubleArray.Resize(invalidLen);
                for (int i = 0; i < invalidLen; i++)
                {
                    doubleArray[i] = Double.NaN;
                }
            }
            list.Value = (ListValue)BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue(doubleArray);
        }

        /// <summary>
        /// update data in capture buffer
        /// </summary>
        public void StoreRawdataToCaptureBuffer()
        {
            // Pauses the measurement while copying the MAC's IQ acquisition into the parent's
            // capture buffer; every exit path calls Resume, so a new early return must as well.
            Pause();

            BriroDor.Application.IIQCaptureApplication parentApp = ParentApplication as BriroDor.Application.IIQCaptureApplication;

            if (parentApp == null)
            {
                Resume();
                return;
            }

            if (m_MacMeas.IQAcquisitionTable == null)
            {
                Resume();
                return;
            }

            // The parent's table is replaced before the key check, so it refers to the MAC's table
            // even when the copy below is skipped.
            parentApp.IQDataTable = m_MacMeas.IQAcquisitionTable;

            if (m_MacMeas.IQAcquisitionTable.Contains("DataFloat")
                && m_MacMeas.IQAcquisitionTable.Contains("ActualAcquisitionPoints")
                && m_MacMeas.IQAcquisitionTable.Contains("SampleInterval"))
            {
                double dblSampleInterval = (double)m_MacMeas.IQAcquisitionTable["SampleInterval"];

                // A zero interval would give an infinite sample rate, so the copy stops here.
                if (dblSampleInterval == 0)
                {
                    Resume();
                    return;
                }

                m_sampleRate.Value = 1 / dblSampleInterval;

                float[] dataVals = m_MacMeas.IQAcquisitionTable["DataFloat"] as float[];
                int actualLen = (int)m_MacMeas.IQAcquisitionTable["ActualAcquisitionPoints"];

                // Copies only when the float array holds at least 2 × actualLen values; the buffer
                // is created when missing, resized to that length, and the table's DataFloat entry
                // then refers to the buffer.
                if (dataVals != null && dataVals.Length >= (actualLen * 2))
                {
                    if (parentApp.CaptureBuffer == null)
                    {
                        parentApp.CaptureBuffer = new Keysight.NativeMemory.Arrays.SingleArray(actualLen * 2);
                    }
                    parentApp.CaptureBuffer.Resize(actualLen * 2);
                    Keysight.NativeMemory.Arrays.NativeArray.CopyFrom(parentApp.CaptureBuffer, dataVals, 0, 0, actualLen * 2, false);
                    parentApp.IQDataTable["DataFloat"] = parentApp.CaptureBuffer;
                }
            }
            else
            {
                Resume();
                return;
            }
            //Send event to Capture Buffer Dependency Timespan
            if (CaptureBufferDepInfoOnChangedEvent != null)
            {
                CaptureBufferDepInfoOnChangedEvent(this, null);
            }

            Resume();
        }

        /// <summary>
        /// Sets 2048 as the default measurement interval and IQ chip count; current values are not
        /// changed here.
        /// </summary>
        private void SetEvdoDefaultValue()
        {
            m_MeasInterval.DefaultValue = 2048;
            m_IqChips.DefaultValue = 2048;
        }

        /// <summary>
        /// Event that is fired when Marker->Max is selected.
        /// </summary>
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerMax;

        /// <summary>
        /// Event that is fired when Marker->Next->Lower is selected.
        /// </summary>
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextLower;

        /// <summary>
        /// Event that is fired when Marker->Next->Higher is selected.
        /// </summary>
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextHigher;

        /// <summary>
        /// Event that is fired when Marker->Next->Left is selected.
        /// </summary>
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextLeft;

        /// <summary>
        /// Event that is fired when Marker->Next->Right is selected.
        /// </summary>
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerNextRight;

        /// <summary>
        /// Event that is fired when Marker->Min is selected.
        /// </summary>
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerMin;

        /// <summary>
        /// Event that is fired when Marker->Pk->Pk is selected.
        /// </summary>
        internal event MarkerStateFactory.PeakSearchDelegate OnMarkerPkToPk;

        #region Utilities
        /// <summary>
        /// Do marker->max
        /// </summary>
        public void MarkerMax(int markerNum)
        {
            // Forwards the marker number to the subscribed peak search handler; with none
            // subscribed the request does nothing.
            if (this.OnMarkerMax != null)
            {
                this.OnMarkerMax(markerNum);
            }
        }

        /// <summary>
        /// Do marker->next->lower
        /// </summary>
        public void MarkerNextLower(int markerNum)
        {
            // Same forwarding pattern as MarkerMax, here and in the other marker search methods
            // below.
            if (this.OnMarkerNextLower != null)
            {
                this.OnMarkerNextLower(markerNum);
            }
        }

        /// <summary>
        /// Do marker->next->higher
        /// </summary>
        public void MarkerNextHigher(int markerNum)
        {
            if (this.OnMarkerNextHigher != null)
            {
                this.OnMarkerNextHigher(markerNum);
            }
        }

        /// <summary>
        /// Do marker->next->left
        /// </summary>
        public void MarkerNextLeft(int markerNum)
        {
            if (this.OnMarkerNextLeft != null)
            {
                this.OnMarkerNextLeft(markerNum);
            }
        }

        /// <summary>
        /// Do marker->next->right
        /// </summary>
        public void MarkerNextRight(int markerNum)
        {
            if (this.OnMarkerNextRight != null)
            {
                this.OnMarkerNextRight(markerNum);
            }
        }

        /// <summary>
        /// Do marker->min
        /// </summary>
        public void MarkerMin(int markerNum)
        {
            if (this.OnMarkerMin != null)
            {
                this.OnMarkerMin(markerNum);
            }
        }

        /// <summary>
        /// Do marker->pk->pk
        /// </summary>
        public void MarkerPkToPk(int markerNum)
        {
            if (this.OnMarkerPkToPk != null)
            {
                this.OnMarkerPkToPk(markerNum);
            }
        }

        #endregion
        #region measurement entry from mma disk file
        /// <summary>
        /// SwappedIn method. When this measurement is swapped in, power ranging LEDs should be updated.
        /// </summary>
        protected override void SwappedIn()
        {
            // Reads the implemented microwave path table from the data dictionary and hands it to
            // UpdateValidSettings after the base swap-in.
            base.SwappedIn();
            ///If the FE Gain or MPA or Preselector has been set through the GUI, this needs 
            ///to be reflected in the LED's, for which we need to do this check.
            System.Collections.Hashtable implementedMicrowavePaths = _dataDictionary.SafeGet<System.Collections.Hashtable>(MicrowavePathParamNames.MicrowavePathImplemented);
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, implementedMicrowavePaths);
        }

        #endregion
    }
}
