/*
 * Runs a power control measurement with three types: slot power, PRACH power and slot phase. It
 * builds its settings as data dictionary parameters, attaches change handlers and dependency
 * rules, copies the settings into a MAC measurement object at setup, runs it, and turns its output
 * into traces, result lists and SCPI read/fetch data. The state machine calls OnSetup,
 * OnAcquisition and OnProcessResults in turn. ConstructRelationWithMac must run before any of
 * them, because it creates the MAC object, results generator, setup assistant and serializer they
 * use. Many setting changes abort and restart the measurement, while a few slot timing settings
 * only reprocess held data in single mode.
 */
using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using BriroDor.Types;
using BriroDor.MAC;
using BriroDor.InstInterfaces;
using BriroDor.SmiTools;
using BriroDor.Data;
using BriroDor.Serialize;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.StateMachine;
using BriroDor.Instrument.Shared.Utils;

using BriroDor.Graph.DrawEngine;
using BriroDor.SystemInternal;
using BriroDor.Utils;
using BriroDor.Measurements.Misc;

using BriroDor.Measurements.TestModel;
using BriroDor.Measurements.WcdmaDeps;

using Common.DR;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;

using Keysight.SA.Data;

using Keysight.Ccl.Api.UI.Scpi;
using Agilent.Common.MemoryManager;
using ListParameter = Keysight.SA.Data.ListParameter;
using StringParameter = Keysight.SA.Data.StringParameter;

namespace BriroDor.Measurements.PowerStep
{
    /// <summary>
    /// Barebones class used to demonstrate the measurement framework completely independent
    /// from the measurement implementation.  This class contains the minimum required
    /// functionality to initialize and start the measurement.
    /// </summary>
    public class PowerStepMeas : MeasurementBase
    {
        /// <summary>
        /// Lock object exposed as SyncRoot. It is handed to the result serializer and held across
        /// OnSetup and most of OnProcessResults, so settings and results are not changed by both at
        /// once.
        /// </summary>
        private object m_lock = new object();

        #region Private Variables
        /// <summary>
        /// Upper bound on trace indices in GetCalcDataParameters, which accepts 0 to 15.
        /// ResetMacParametersOnSetup also sends this value, 16, as the preamble signature when the
        /// signature is in auto mode; that is one above the manual maximum of 15.
        /// </summary>
        public const int NUM_OF_MEAS_TRACES = 16;
        private const double MAX_ACQUISITION_TIME = 0.09266666666666666;
        private const int MERGIN_POINTS = 5000;
        /// <summary>
        /// Upper limit on acquisition points: the maximum acquisition time times the default
        /// sampling rate, truncated to int, plus a margin of 5000 points. It is given to the MAC as
        /// MaxAcqPoints, and PrepareResources sizes the IQ copy buffer at twice this count.
        /// </summary>
        private static readonly int MAX_ACQUISITION_POINTS = (int)(MAX_ACQUISITION_TIME * WcdmaDemodCommon.DEFAULT_SAMPLING_RATE) + MERGIN_POINTS;
        /// <summary>
        /// Second SCPI path for the chip phase trace state, registered on top of the VIEW1 path
        /// only when the multi-touch UI is active.
        /// </summary>
        private const string ChipPhaseTraceStateScpiCommandForMultiTouchUi = ":DISPlay:PCONtrol:WINDow4:TRACe:CPHase[:STATe]";

        // mac meas
        private BriroDor.MAC.PowerStep m_macMeas;

        /// <summary>
        /// Created in ConstructRelationWithMac. It pulls results out of the MAC measurement,
        /// computes the result lists for the chosen measurement type, and holds the traces, counts
        /// and peak values that OnProcessResults, UpdateMeasReadFetchData and GetScpiIndex1Result
        /// read.
        /// </summary>
        private ResultsGenerator m_resultsGenerator;
        /// <summary>
        /// Parameter groups keyed by group name, filled by AddGroupsToTable through reflection.
        /// Initialize walks it to collect each group's data objects into this measurement.
        /// </summary>
        private System.Collections.Hashtable m_paramGroups = new System.Collections.Hashtable();

        /// serializers
        private const Int32 NUMBER_OF_SCPI_RESULTS = 17;
        /// <summary>
        /// Scalar result serializer built in ConstructMeasResult and registered in DataSerializers.
        /// </summary>
        private PowerStepMeasResultSerializer m_xsb;

        // special meas setting item
        private TestModelWcdma m_testModelWcdma;

        private PreselectorParamEvents _preselectorEvents;
        private TriggerParamEvents _triggerParamEvents;

        // measurement setting data object
        public IEnumParameter<RadioDevice> m_device;
        private IEnumParameter m_measType;
        private IEnumParameter m_measMethod;
        private IDoubleParameter m_captureIntvl;
        private IEnumParameter m_captureIntvlEnum;
        private IIntParameter m_scrambleCode;
        private IStringParameter m_scrambleCodeHex;
        private IFrequencyParameter m_chipRate;
        private IEnumParameter m_ifFilterShape;
        private IFrequencyParameter m_infoBw;
        private IEnumParameter m_slotFormat;

        private IIntParameter m_syncStartSlot;
        private IBooleanParameter m_syncStartSlotState;
        private IDoubleParameter m_slotOffset;
        private IDoubleParameter m_measDelay;
        private IDoubleParameter m_measIntvl;
        private IDoubleParameter m_pcgLength;

        private IIntParameter m_preambleSignature;
        private IBooleanParameter m_preambleSignatureAuto;
        private IIntParameter m_detectedPreambleSignature;
        private IDoubleParameter m_preambleLength;
        private ITimeParameter m_messageLength;
        private IDoubleParameter m_measOffset;
        private IDoubleParameter m_offPowerIntvl;
        private IAmplitudeParameter m_prachNoiseFloor;

        private IEnumParameter m_symbolBoundaryMs;

        private IAmplitudeParameter m_prachThreshold;

        private IIntParameterArray m_customActiveChListMsSymbolRate;
        private IIntParameterArray m_customActiveChListMsCodeNumber;
        private IEnumParameterArray m_customActiveChListMsIqPhase;
        private IIntParameter m_numberOfCustomActiveChannelsMs;

        private IDoubleParameter m_measIntvlSlotPhase;
        private IEnumParameter m_transientPeriod;

        private IBooleanParameter m_ifGain;
        private IBooleanParameter m_ifGainAuto;

        private IDoubleParameter m_rrcFilterAlpha;
        private IBooleanParameter m_rrcFilterState;
        private IBooleanParameter m_rrcFilterAuto;

        private ITimeParameter m_xRefValue_RfEnv;
        private ITimeParameter m_xScalePerDiv_RfEnv;
        private IEnumParameter m_xRefPos_RfEnv;
        private IBooleanParameter m_xAutoScale_RfEnv;

        private IAmplitudeParameter m_yRefValue_RfEnv;
        private IRelativeAmplitudeParameter m_yScalePerDiv_RfEnv;
        private IEnumParameter m_yRefPos_RfEnv;
        private IBooleanParameter m_yAutoScale_RfEnv;

        private ITimeParameter m_xRefValue_PhaseErr;
        private ITimeParameter m_xScalePerDiv_PhaseErr;
        private IEnumParameter m_xRefPos_PhaseErr;
        private IBooleanParameter m_xAutoScale_PhaseErr;

        private IDoubleParameter m_yRefValue_PhaseErr;
        private IDoubleParameter m_yScalePerDiv_PhaseErr;
        private IEnumParameter m_yRefPos_PhaseErr;
        private IBooleanParameter m_yAutoScale_PhaseErr;

        private IBooleanParameter m_internalPreamp;
        private IEnumParameter m_internalPreampBand;
        private SetupAssistant m_setupAssistant;

        // for AutoFeGain
        private IRelativeAmplitudeParameter m_FeGain;
        private IEnumParameter m_FeGainMode;
        private IAmplitudeParameter m_rangeValue;

        /// <summary>
        /// Estimated input peak in dBm given to the AutoFeGain calculation: the range level minus
        /// amplitude corrections minus the selected external gain.
        /// </summary>
        private double m_EstiPeakPower = 0.0;

        /// <summary>
        /// Whether a multiport adapter is in use. ResetMacParametersOnSetup copies it from the data
        /// dictionary and AutoFeGain reads it.
        /// </summary>
        private bool m_useMPAdapter = false;
        private IBooleanParameter m_MPAdapterPreamp;

        /// <summary>
        /// AutoFeGain resets AmpCorrection to 0 before use, so the total correction it subtracts is
        /// MPARxAmpCorrection alone.
        /// </summary>
        public double AmpCorrection { get; set; }
        public double MPARxAmpCorrection { get; set; }
        public MultiportAdapterInputPort MPAdapterGlobalInputPort { get; set; }
        /// <summary>
        /// Success flag copied from the last AutoFeGain range calculation.
        /// </summary>
        protected bool m_AutoRangeState;

        /// <summary>
        /// Result of the last AutoFeGain calculation. AutoFeGain copies the gain, preamp state and
        /// success flag out of it after each call.
        /// </summary>
        private Measurements.MeasurementOperation.AutoFeGain.AutoRangeResults m_AutoRangeResults = default;
        /// <summary>
        /// Created in Initialize only when IoUtils.AutoFeGainAvailable() is true; otherwise it
        /// stays null and AutoFeGain skips the calculation.
        /// </summary>
        private Measurements.MeasurementOperation.AutoFeGain m_AutoFeGainMop;

        #region parameter for view tab

        private IFrequencyParameter m_centerFrequency;
        private ITimeParameter m_captureTime;
        // Slot Number
        private IEnumParameter m_viewType;
        /// <summary>
        /// Numeric twin of m_viewType: 1 slot power, 2 slot phase, 3 PRACH power, 4 slot phase and
        /// power. ViewType_ValueChanged and ViewTypeNum_ValueChanged keep the two in step.
        /// </summary>
        private IIntParameter m_viewTypeNum;
        private IEnumParameter m_slotNumber;
        //vector diagram
        private IBooleanParameter m_chipPhaseTraceState;

        private IBooleanParameter m_adcDither;

        //readback 
        private IDoubleParameter m_peakLevel;
        /// <summary>
        /// m_peakLevel and m_peakPhase are readbacks refreshed from the results generator on every
        /// processing pass. They feed the Y auto-scaling dependency rules, the relative RF burst
        /// trigger adjustment and the trigger level chosen at the next setup.
        /// </summary>
        private IDoubleParameter m_peakPhase;

        // for restart trace
        private IBooleanParameter m_measRestartedRfEnv;
        /// <summary>
        /// Set true at each setup so the Y dependency rules of the RF envelope and phase graphs see
        /// a fresh restart; both also default to true.
        /// </summary>
        private IBooleanParameter m_measRestartedPhase;
        /// <summary>
        /// When true, OnProcessResults skips fetching MAC results once and clears it. OnAcquisition
        /// clears it before each MAC execution, and InitializeOtherDataObjects starts it at false.
        /// </summary>
        private bool m_restartPendingState = false;

        #endregion

        // Param Groups
        private ParamGroupTimeFreq m_timeFreqParamGroup;
        private ParamGroupIF m_ifParamGroup;
        private ParamGroupDisplay m_displayParamGroup;
        private ParamGroupDataAcq m_dataAcqParamGroup;
        private ParamGroupTrace m_traceParamGroup;
        private ParamGroupMarker m_markerParamGroup;
        private ParamGroupDiagAcq m_diagDataAcqParamGroup;

        // Data Point for perf
        private IIntParameter m_firstSlotNumber;
        private IIntParameter m_numberOfActiveChannels;
        private IIntParameter m_numberOfSlots;
        private IIntParameter m_numberOfPrachPreamble;
        private IIntParameter m_numberOfPrachMessage;
        private IIntParameter m_syncSlotFormatUsed;

        private ListParameter m_slotIndex;
        private ListParameter m_IqRawDataTrace;
        private ListParameter m_scpiIndex1;

        private ListParameter m_RfEnvelopeTrace;
        private ListParameter m_slotAbsResults;
        private ListParameter m_prachPowerResults;
        private ListParameter m_slotDeltaResults;
        private ListParameter m_slotRelResults;

        private ListParameter m_PhaseTrace;
        private ListParameter m_PhaseBestFitTrace;
        private ListParameter m_slotPhaseDisconResults;
        private ListParameter m_slotPhaseErrResults;

        // Data point for result
        // phase error
        private ListParameter m_rmsEvmResults;
        private ListParameter m_rmsMagErrResults;
        private ListParameter m_rmsPhaseErrResults;
        private ListParameter m_iqOffsetResults;
        private ListParameter m_freqErrResults;
        private ListParameter m_activeChannelListResults;
        private ListParameter m_numOfActiveChannelsInEachSlot;

        // other instruments state
        private IEnumParameter m_refOscSrc;
        private IFrequencyParameter m_refFreq;
        private IEnumParameter m_rfSignalInput;
        private IEnumParameter m_inputCoupling;

        private IRelativeAmplitudeParameter m_extGainPreamp;
        private IRelativeAmplitudeParameter m_extGainMS;
        private IRelativeAmplitudeParameter m_extGainBTS;
        private IEnumParameter m_extGainValueSelection;

        // messageService
        private IMessageService m_messageService = null;
        /// <summary>
        /// True from OnReady until the end of OnProcessResults, marking a measurement pass in
        /// progress.
        /// </summary>
        private IBooleanParameter m_measuringFlag;

        // Power and Phase table update flag
        private IBooleanParameter m_powerTableUpdateNeeded;
        private IBooleanParameter m_phaseTableUpdateNeeded;

        /// <summary>
        /// Platform database taken from the application's data dictionary in the constructor and
        /// later handed to the MAC measurement in ConstructRelationWithMac.
        /// </summary>
        private System.Collections.Hashtable m_platformDb = null;

        // internal used variables
        private ArraySegmentEx<double> m_IqRawData_Copy = new ArraySegmentEx<double>();
        /// <summary>
        /// Copy buffers for IQ, RF envelope, phase and best-fit phase traces. PrepareResources
        /// gives them their capacity, and UpdateMeasReadFetchData copies the generator's traces
        /// into them before wrapping them as list values.
        /// </summary>
        private ArraySegmentEx<double> m_RfEnvelopeTrace_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PhaseTrace_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_PhaseBestFitTrace_Copy = new ArraySegmentEx<double>();
        #endregion


        #region Public variables

        public ParamGroupMarker MarkerPG { get { return m_markerParamGroup; } }

        /// <summary>
        /// Same object as m_lock, shared with the serializer.
        /// </summary>
        public object SyncRoot { get { return m_lock; } }
        #endregion




        #region Public and private functions

        /// <summary>
        /// Base class method for creating the measurement.  In this example we simply create an object
        /// that is currently derived in the same code.
        /// </summary>
        public PowerStepMeas(string name, IApplication app, Xsa.Measurement.Core.IMeasConfig measConfig) : base(name, app, measConfig)
        {
            // The cast throws InvalidCastException if the application does not implement
            // IDataContainer. m_platformDb is read later by ConstructRelationWithMac, and
            // m_messageService by the handlers, which check it for null before posting.
            IDataContainer appDataContainer = (IDataContainer)app;
            var dataContainer = appDataContainer.DataDictionary;
            m_platformDb = dataContainer.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            // ScpiName is set before Initialize because CreateStandardParameterGroups passes it to
            // the diagnostic group, MeasReadFetch and the trigger factory.
            ScpiName = "PCONtrol";
            DisplayName = "Power Control";

            HelpContext = 16000;

            // Runs before Initialize so the test model object is already in the data dictionary
            // when groups and data objects are collected.
            InitializeComponent();

            Initialize();
        }

        /// <summary>
        /// Initialize method creates the measurement data dictionary, any needed internal
        /// objects, as well as the front panel entries.
        /// </summary>
        protected override void Initialize()
        {
            // The order matters: groups must exist before their parameters are bound to fields,
            // and those fields plus the locally created parameters must exist before
            // base.Initialize and the later event and dependency wiring reference them.
            CreateParameterGroups();
            BindDataObjectsWithParamGroups();
            InitializeOtherDataObjects();
            // Range level read by AutoFeGain as its starting estimate; a change to it restarts the
            // measurement through the shared handler.
            m_rangeValue = this.DataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm");

            base.Initialize();

            this._viewAdapter.InitializeDisplayTitle("Power Control", MeasurementViewAdapter.DisplayTitleScpi.viewtype);

            // Each registered group's data objects are collected into this measurement with the
            // SCPI extender; the order follows Hashtable enumeration and is not fixed.
            foreach (string groupName in m_paramGroups.Keys)
            {
                DataCollector.Collect(m_paramGroups[groupName], this, false, ScpiExtender);
            }

            // Test Model
            m_testModelWcdma.Initialize();
            // The test model is initialized before it is collected, and its Symbol Boundary MS and
            // custom channel entries are looked up only after that.
            DataCollector.Collect(m_testModelWcdma, this, false, ScpiExtender);

            GetReferenceDataObjectsForTestModel();

            // Must follow GetReferenceDataObjectsForTestModel, because it subscribes to
            // m_symbolBoundaryMs, and precede InitializeDR, which builds rules from the same
            // fields.
            InitializeValueChangedEvents();
            InitializeDR();

            // The AutoFeGain operation is built only when the hardware supports it; OnSetup checks
            // the same condition before calling AutoFeGain, so on that path the operation is never
            // null.
            if (IoUtils.AutoFeGainAvailable())
            {
                m_AutoFeGainMop = new BriroDor.Measurements.MeasurementOperation.AutoFeGain(DataDictionary);
            }
        }

        /// <summary>
        /// Method to override in order to dispose of any additional object.  The derived class must call the base,
        /// as shown below, in order for the resources to be disposed of correctly.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup: the completion handler is detached before disposal so the MAC
            // object no longer calls back into this measurement.
            if (disposing)
            {
                if (m_macMeas != null)
                {
                    m_macMeas.Completed -= new EventHandler(OnMacCompleted);
                    m_macMeas.Dispose();
                }
            }

            // Cleared on both the disposing and finalizer paths, so no path keeps a reference to
            // the disposed MAC object.
            m_macMeas = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Standard Meas Method to manage the allocation or clear out any internal allocated memory. 
        /// </summary>
        public override void PrepareResources()
        {
            // Needs ConstructRelationWithMac to have run, since m_macMeas and m_resultsGenerator
            // are dereferenced here.
            base.PrepareResources();
            m_macMeas.Enabled = true;
            m_resultsGenerator.PrepareResources();

            // Each buffer is allocated once at full capacity and then resized to length 0, so
            // later trace copies fill existing memory up to that capacity. The IQ buffer holds two
            // doubles per acquisition point, matching index 0 being reported as complex.
            this.AllocSegment(m_IqRawData_Copy, 2 * MAX_ACQUISITION_POINTS);
            m_IqRawData_Copy.Resize(0);

            this.AllocSegment(m_RfEnvelopeTrace_Copy, 345600);
            m_RfEnvelopeTrace_Copy.Resize(0);
            this.AllocSegment(m_PhaseTrace_Copy, 345600);
            m_PhaseTrace_Copy.Resize(0);
            this.AllocSegment(m_PhaseBestFitTrace_Copy, 345600);
            m_PhaseBestFitTrace_Copy.Resize(0);

            // Trigger parameter events prepare their own resources after this measurement's
            // buffers are allocated.
            _triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// Standard Meas Method to manage the allocation or clear out any arm'd or internal allocated memory. 
        /// </summary>
        public override void ReleaseResources()
        {
            // Reverse of PrepareResources: the MAC is disabled and the generator released before
            // the base class releases its own resources, whereas PrepareResources calls the base
            // first.
            m_macMeas.Enabled = false;
            m_resultsGenerator.ReleaseResources();
            base.ReleaseResources();
        }

        private void ConstructMeasResult()
        {
            // Data dictionary keys handed to the serializer as its preset-dependent list. The
            // names must match the keys exactly, for example "Filter Alpha" and "Meas Intvl Slot
            // Phase" as set on the parameters built in InitializeOtherDataObjects.
            string[] varyUponPresetResults =
                               {
                                     "Center Frequency"
                                     ,"Radio Device"
                                     ,"TotalAtten"
                                     ,"Electrical Atten Bypass"
                                     ,"Electrical Atten"
                                     ,"Electrical Atten Auto"
                                     ,"Electrical Atten State"
                                     ,"Mechanical Atten"
                                     ,"Mechanical Atten Auto"
                                     ,"Internal Preamp"
                                     ,"Internal Preamp Band"
                                     ,"Internal Preamp Mode"
                                     ,"PreampHighBandGainDb"
                                     ,"PreampLowBandGainDb"

                                        // Trigger
                                        ,"TriggerSource"

                                        ,"Video Trigger Delay"
                                        ,"Video Trigger Delay State"
                                        ,"Video Trigger Level"
                                        ,"Video Trigger Slope"

                                        ,"Line Trigger Delay"
                                        ,"Line Trigger Delay State"
                                        ,"Line Trigger Level"
                                        ,"Line Trigger Slope"

                                        ,"External1 Trigger Delay"
                                        ,"External1 Trigger Delay State"
                                        ,"External1 Trigger Level"
                                        ,"External1 Trigger Slope"

                                        ,"External2 Trigger Delay"
                                        ,"External2 Trigger Delay State"
                                        ,"External2 Trigger Level"
                                        ,"External2 Trigger Slope"

                                        ,"RFBurst Trigger Delay"
                                        ,"RFBurst Trigger Delay State"
                                        ,"RFBurst Trigger Level Abs"
                                        ,"RFBurst Trigger Level Rel"
                                        ,"RFBurst Trigger Level Type"
                                        ,"RFBurst Trigger Slope"

                                        ,"Periodic Timer Offset"
                                        ,"Periodic Timer Period"
                                        ,"Periodic Timer Sync Source"
                                        ,"Periodic Timer Trigger Delay"
                                        ,"Periodic Timer Trigger Delay State"

                                        ,"Automatic Trigger Time"
                                        ,"Automatic Trigger Time State"

                                        ,"Trigger Holdoff"
                                        ,"Trigger Holdoff State"

                                        //  IF
                                        ,"Filter Type"
                                        ,"IFGain"
                                        ,"IFGainAuto"
                                        ,"Info BW"

                                        // in Power Control measurement
                                        ,"Capture Interval"
                                        ,"Chip Phase Trace State"
                                        ,"Chip Rate"
                                        ,"Detected Preamble Sig"
                                        ,"Meas Delay"
                                        ,"Meas Intvl"
                                        ,"Meas Method"
                                        ,"Meas Offset"
                                        ,"Meas Type"
                                        ,"Message Length"
                                        ,"Off Power Intvl"
                                        ,"PCG Length"
                                        ,"PRACH Noise Floor"
                                        ,"PRACH Threshold"
                                        ,"Preamble Length"
                                        ,"Preamble Sig"
                                        ,"Preamble Sig Auto"
                                        ,"Filter Alpha"
                                        ,"RRC Filter Auto"
                                        ,"RRC Filter State"
                                        ,"Scramble Code"
                                        ,"Slot Format"
                                        ,"Slot Offset"
                                        ,"Sync Slot Format Used"
                                        ,"Sync Start Slot"
                                        ,"Sync Start Slot State"
                                        ,"Meas Intvl Slot Phase"
                                        ,"Transient Period"
                               };

            // The serializer shares SyncRoot with OnSetup and OnProcessResults and is given the
            // application SCPI name and the "PCON" prefix.
            m_xsb = new PowerStepMeasResultSerializer(SyncRoot,
                                                    varyUponPresetResults,
                                                     (DataDictionary)DataDictionary,
                                                     base.ParentApplication.ApplicationInfo.ScpiName,
                                                     "PCON");

            // Needs m_resultsGenerator, which is why ConstructMeasResult is the last step of
            // ConstructRelationWithMac.
            m_xsb.Initialize(m_resultsGenerator);

            // Registered as the scalar-data serializer for this measurement.
            DataSerializers.Add(DataContainerType.scalar, m_xsb);
        }

        /// <summary>
        /// Adds the WCDMA test model under the key "Test Modle Wcdma" and marks the wideband RF
        /// burst trigger source as visible but disabled for this measurement.
        /// </summary>
        private void InitializeComponent()
        {     
            // Test Model
            m_testModelWcdma = new TestModelWcdma(this);
            DataDictionary.Add("Test Modle Wcdma", m_testModelWcdma);

            // add group to manage the override of Trigger Measurement Support
            TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary,
                TriggerSource.RfBurstWideBand, TriggerUtils.MeasurementSupportLevel.DisabledButVisible);

        }


        /// <summary>
        /// Creates and configures the MAC measurement, its setup assistant, amplitude-correction
        /// handling, results generator and serializer. It must be called after construction and
        /// before PrepareResources, OnSetup or any setting handler, because all of them dereference
        /// objects made here. appName selects the MAC instance together with the fixed type name
        /// and "MeasScience".
        /// </summary>
        public void ConstructRelationWithMac(string appName)
        {
            MacFactory factory = MacMetaFactory.Create();
            // A direct cast, so a factory result of any other type throws InvalidCastException
            // here.
            m_macMeas = (BriroDor.MAC.PowerStep)factory.CreateMeasurement("BriroDor.MAC.PowerStep", appName, "MeasScience");

            // mac meas to array manager, for arb trace timestamp get correctly
            this.m_macMeas.AddParentArrayManagerObserver(ArrayManagerObserver);

            //escape for allocated memory problem
            m_macMeas.MaxAcqPoints = MAX_ACQUISITION_POINTS;
            // Limits on the MAC's internal allocation: MAX_ACQUISITION_POINTS for acquisition
            // points and a fixed count of 135 slots.
            m_macMeas.MaxTotalNumSlots = 135;
            // Completion calls OnMacCompleted, which reports a stop to the state machine; Dispose
            // detaches this handler.
            m_macMeas.Completed += new EventHandler(OnMacCompleted);

            // The MAC gets the physics server host, the platform database and the server service
            // before Initialize(null) is called, so initialization sees the full configuration.
            IPhysicsRequestFactories pf = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            m_macMeas.PhysicsServerLocation = pf.HostName;
            m_macMeas.PlatformDatabase = m_platformDb;

            m_macMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            m_macMeas.Initialize(null);

            // The setup assistant wraps the MAC measurement; OnSetup runs it twice on every setup.
            m_setupAssistant = new SetupAssistant(this, m_macMeas);

            // Add Additional Operation
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                // Added only when RF input power ranging is supported, the same condition OnSetup
                // checks before copying the range level.
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }

            // setup assistant init
            AmplitudeCorrectionUtilities.InitSetupAssistant(m_setupAssistant, m_macMeas.AmpcorHandler,
               MeasConfig, null);

            // The setup assistant is prepared for amplitude correction before the correction state
            // is applied to the MAC's handler; both are driven by the measurement config.
            AmplitudeCorrectionUtilities.SetApplyCorrectionState(m_macMeas.AmpcorHandler, MeasConfig);

            // The generator reads from the MAC and writes into this measurement's float and double
            // array managers.
            m_resultsGenerator = new ResultsGenerator(m_macMeas, this.DataDictionary, this.GetArrayManagerMeas<float>(), this.GetArrayManagerMeas<double>());

            ConstructMeasResult();
        }

        #endregion


        #region Over-ridden virtuals
        /// <summary>
        /// Method to configure the measurement based on the state of the system.  This is called
        /// prior to running the first time as well as used when the "Restart" button is played.  It
        /// is critical that the user place all set up type calls into this method because the system
        /// will invoke the method without a recall.
        /// </summary>
        protected override void OnSetup()
        {
            // The whole setup holds m_lock, so the locked part of result processing cannot run
            // against half-applied settings.
            lock (m_lock)
            {
                // initialize 
                if (m_FeGainMode.Value.Equals(ManualAutoOff.AutoOn))
                {
                    // Call AutoFeGain if mode is set to Auto
                    if (IoUtils.AutoFeGainAvailable())
                    {
                        // AutoFeGain runs before ResetMacParametersOnSetup, so the multiport
                        // adapter flag and port and the MAC center frequency it reads are those
                        // stored by the previous setup, or their initial values on the first.
                        AutoFeGain();
                    }

                    if (IoUtils.RFInputPowerRangingAvailable)
                    {
                        // With power ranging available, the range level is copied into the peak
                        // level readback; ResetMacParametersOnSetup then passes it to the trigger
                        // setup when it lies between -900 and 30.
                        m_peakLevel.Value = this.DataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm").Value;
                    }
                }

                // MAC settings are copied from the parameters before the setup assistant runs,
                // since the assistant works on the MAC measurement.
                ResetMacParametersOnSetup();

                m_setupAssistant.Run();

                // re-evaultion ref level again
                m_setupAssistant.Run();

                // MAC Setup follows both assistant passes; the old traces are then cleared so
                // stale data is not shown with the new settings.
                m_macMeas.Setup();

                m_resultsGenerator.ClearTrace();

                //is the measurement just restarted?
                m_measRestartedRfEnv.Value = true;
                // Both restart flags go true so the Y dependency rules of both graphs can react to
                // the first results after this setup.
                m_measRestartedPhase.Value = true;
            }
        }

        /// <summary>
        /// Estimates the input peak and asks the AutoFeGain operation for a front-end gain and
        /// multiport adapter preamp state. Example: RangeInDbm 0, adapter correction 2 dB and a
        /// selected external gain of 10 dB give 0 - 2 - 10 = -12 dBm. The gain, preamp state and
        /// success flag are then copied from m_AutoRangeResults, which is only recalculated when
        /// the operation exists.
        /// </summary>
        protected void AutoFeGain()
        {
            AmpCorrection = 0;
            MPARxAmpCorrection = 0;
            // The adapter correction depends on the MAC center frequency and the global input
            // port; without the adapter it stays 0.
            if (m_useMPAdapter)
            {
                MPAdapterAmplitudeCorrections MPACorrections = new MPAdapterAmplitudeCorrections();
                MultiportAdapterInputPort globalInputPort = MPAdapterGlobalInputPort;
                MPARxAmpCorrection = MPACorrections.GetMPAdapterAmplitudeCorrection(m_macMeas.CenterFrequency, globalInputPort);
            }

            double totalAmpCorrection;
            totalAmpCorrection = AmpCorrection + MPARxAmpCorrection;

            m_EstiPeakPower = m_rangeValue.Value - totalAmpCorrection - GetExtGainValue();

            if (m_AutoFeGainMop != null)
            {
                // The operation's center frequency and gain calculation run under the shared data
                // object lock, which is taken inside m_lock when called from OnSetup.
                lock (DataObject.SyncRoot)
                {
                    m_AutoFeGainMop.CentFreq = m_macMeas.CenterFrequency;

                    m_AutoRangeResults = m_AutoFeGainMop.CalcFeGain(m_EstiPeakPower);

                }
            }
            // The front-end gain written here is what ResetMacParametersOnSetup later sends to the
            // MAC as FeGain in the same setup.
            m_FeGain.Value = m_AutoRangeResults.FeGain;
            m_MPAdapterPreamp.Value = m_AutoRangeResults.MpaPreAmpState;
            m_AutoRangeState = m_AutoRangeResults.RangeSuccess;

        }

        protected override void OnReady()
        {
            // Marks a pass as running once the state machine is ready; OnProcessResults clears it
            // at its end.
            m_measuringFlag.Value = true;
        }

        protected override void OnAcquisition()
        {
            // Clears any pending-restart flag before running the MAC, so the results of this
            // acquisition are fetched.
            m_restartPendingState = false;
            m_macMeas.Execute();
        }

        /// <summary>
        /// Copies the MAC status bits, fetches MAC results, runs the result computation for the
        /// current measurement type, then refreshes the peak readbacks, the SCPI index values and
        /// the relative RF burst trigger. The status copy runs outside m_lock; the rest holds it,
        /// and the measuring and dirty flags are cleared after it is released.
        /// </summary>
        protected override void OnProcessResults()
        {
            // Status 
            m_resultsGenerator.StatusBitsTable.Clear();
            // The table is cleared and refilled so bits from an earlier run do not linger.
            foreach (StatusBit stat in m_macMeas.StatusBits.Keys)
            {
                m_resultsGenerator.StatusBitsTable.Add(stat, m_macMeas.StatusBits[stat]);
            }

            lock (m_lock)
            {
                // Data update
                if (!m_restartPendingState)
                {
                    // Skipped once while a restart is pending, which leaves the previous results
                    // in the generator for this pass.
                    m_resultsGenerator.GetMacResults();
                }
                else
                {
                    m_restartPendingState = false;
                }

                // SlotPower and any unlisted type compute slot power. SlotPhase computes phase
                // first and then slot power, so both result sets are fresh for the combined view.
                switch ((BriroDor.MAC.PowerStep.MeasTypeEnum)m_measType.Value)
                {
                    case BriroDor.MAC.PowerStep.MeasTypeEnum.SlotPower:
                    default:
                        m_resultsGenerator.GoSlotPower();
                        break;
                    case BriroDor.MAC.PowerStep.MeasTypeEnum.PRACHPower:
                        m_resultsGenerator.GoPRACHPower();
                        break;
                    case BriroDor.MAC.PowerStep.MeasTypeEnum.SlotPhase:
                        m_resultsGenerator.GoSlotPhase();
                        m_resultsGenerator.GoSlotPower();
                        break;
                }

                // Status bits are published after the result computation steps.
                _statusBitsManager.SetStatusBitsWithCustomMessage(m_resultsGenerator.StatusBitsTable);

                // Peak values feed the Y auto-scaling rules and AdjustRfBurstRel below, so they
                // are updated first.
                m_peakLevel.Value = m_resultsGenerator.MaxPwr.Value;
                m_peakPhase.Value = m_resultsGenerator.MaxPhase.Value;

                // Rebuilds the six-value SCPI summary from the new counts.
                m_scpiIndex1.Value = new ListValue(GetScpiIndex1Result());

                AdjustRfBurstRel();

            }

            // Cleared outside the lock; the dirty marker is reset so the shown results count as
            // current.
            m_measuringFlag.Value = false;
            _dirtyMarker.Value = false;
        }

        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            // Only the MAC is stopped; the last state is not used.
            m_macMeas.Abort();
        }

        /// <summary>
        /// Reports whether a trace index can be read, its X scale factor and whether it is complex.
        /// Indices outside 0 to 15 are never readable. Trace commands allow 0, 2, 7 and 8; Calc
        /// commands allow only 2, 7 and 8; other command types allow every index in range. Example:
        /// index 0 with Trace gives true, a sample-rate magnifier and complex data; the same index
        /// with Calc gives false.
        /// </summary>
        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
        {
            xMagnifier = GetXMagnifierOfTrace(index);
            isComplex = IsComplexTrace(index);

            bool isCalcable = false;
            if (index >= 0 && index < NUM_OF_MEAS_TRACES)
            {
                isCalcable = true;
            }
            if (commandType == CalcDataCommandType.Trace)
            {
                switch (index)
                {
                    case 1:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                        isCalcable = false;
                        break;
                }
            }

            if (commandType == CalcDataCommandType.Calc)
            {
                switch (index)
                {
                    case 0:
                    case 1:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                        isCalcable = false;
                        break;
                    default:
                        break;
                }

            }

            return isCalcable;

        }

        protected virtual double GetXMagnifierOfTrace(int index)
        {
            double factor = 1.0;
            // Indices 0 and 2, the IQ raw data and RF envelope in UpdateMeasReadFetchData, are
            // scaled by the current sample rate, read on every call; every other index uses 1.
            if (index == 0 || index == 2)
            {
                factor = _dataDictionary.SafeGet<IDoubleParameter>(NameStringTimeFreq.SampleRate).Value;
            }
            else
            {
                factor = 1;
            }

            return factor;
        }

        protected virtual bool IsComplexTrace(int index)
        {
            // Only index 0, the IQ raw data, is complex.
            return (index == 0) ? true : false;
        }
        #endregion

        #region AddScpi
        public override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);


            // Test model SCPI nodes are added after the base tree.
            m_testModelWcdma.AddScpi(theTree);
        }
        #endregion


        #region Auto Couple

        /// <summary>
        /// The auto couple function automatically adjusts these parameters:
        ///		Center Frequency Step State
        ///		IF Gain Auto
        ///		RRC Filter Auto
        ///		Symbol Boundary
        /// </summary>
        public override void DoAutoCouple(CoupleType option)
        {
            // Sets the four coupled settings to auto or manual together.
            bool auto = option == BriroDor.Types.CoupleType.Auto;

            // Deferring resolution lets all four changes land before the dependency rules run once
            // at Resolve.
            DependencyResolver.DeferResolve();

            // Step size
            this.DataDictionary.SafeGet<Keysight.SA.Data.IBooleanParameter>("Center Frequency Step State").Value = auto;

            //IF Gain
            this.m_ifGainAuto.Value = auto;

            //RRC Filter 
            this.m_rrcFilterAuto.Value = auto;

            //Symbol Boundary
            if (auto)
            {
                // Auto sets the MS symbol boundary to Auto and manual sets Custom;
                // ResetMacParametersOnSetup uses this value to choose the MAC active channel mode.
                m_symbolBoundaryMs.Value = TestModelWcdmaMsType.Auto;
            }
            else
            {
                m_symbolBoundaryMs.Value = TestModelWcdmaMsType.Custom;
            }

            DependencyResolver.Resolve();


            // On auto an advisory message is posted; on manual the message line is cleared.
            // Nothing is sent when the message service is absent.
            if (m_messageService != null)
            {
                if (auto)
                {
                    m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(CommonResources.AutoCouplingCompleteInfo));
                }
                else
                {
                    m_messageService.ClearMsgLine();
                }
            }
        }
        #endregion AutoCouple

        private void OnMacCompleted(object source, EventArgs args)
        {
            // MAC completion reports a successful stop to the measurement state machine.
            SignalMeasControlEv(MeasControlEv.ImStopOk);
        }

        /// <summary>
        /// Adapter that gives AbortAndRestart an EventHandler signature, used as the shared handler
        /// in InitializeValueChangedEvents.
        /// </summary>
        private void DoAbortAndRestart(object sender, EventArgs e)
        {
            AbortAndRestart();
        }


        /// <summary>
        /// Copies references to group-owned parameters into fields so handlers and dependency rules
        /// can use them. It must run after CreateStandardParameterGroups has built the groups, or
        /// every read here throws.
        /// </summary>
        private void BindDataObjectsWithParamGroups()
        {
            // ADC Dither
            m_adcDither = m_dataAcqParamGroup.AdcDither;

            // center freq
            m_centerFrequency = m_timeFreqParamGroup.CenterFrequency;

            // Capture Time
            m_captureTime = m_timeFreqParamGroup.CaptureTime;

            // Info BW
            m_infoBw = m_ifParamGroup.InfoBw;

            // IF Filter Shape
            m_ifFilterShape = m_ifParamGroup.IfFilterShape;

            // IF Gain
            m_ifGain = m_ifParamGroup.IfGain;

            // IF Gain Auto
            m_ifGainAuto = m_ifParamGroup.IfGainAuto;

            // xScale / Div In RF Envelope Graph
            m_xRefValue_RfEnv = m_displayParamGroup.XRefValue_RfEnv;
            m_xScalePerDiv_RfEnv = m_displayParamGroup.XScalePerDiv_RfEnv;
            m_xRefPos_RfEnv = m_displayParamGroup.XRefPos_RfEnv;
            m_xAutoScale_RfEnv = m_displayParamGroup.XAutoScale_RfEnv;


            // yScale / Div In RF Envelope Graph
            m_yRefValue_RfEnv = m_displayParamGroup.YRefValue_RfEnv;
            m_yScalePerDiv_RfEnv = m_displayParamGroup.YScalePerDiv_RfEnv;
            m_yRefPos_RfEnv = m_displayParamGroup.YRefPos_RfEnv;
            m_yAutoScale_RfEnv = m_displayParamGroup.YAutoScale_RfEnv;


            // xScale / Div In Phase Scaling Graph
            m_xRefValue_PhaseErr = m_displayParamGroup.XRefValue_PhaseErr;
            m_xScalePerDiv_PhaseErr = m_displayParamGroup.XScalePerDiv_PhaseErr;
            m_xRefPos_PhaseErr = m_displayParamGroup.XRefPosition_PhaseErr;
            m_xAutoScale_PhaseErr = m_displayParamGroup.XAutoScale_PhaseErr;


            // yScale / Div In Phase Scaling Graph
            m_yRefValue_PhaseErr = m_displayParamGroup.YRefValue_PhaseErr;
            m_yScalePerDiv_PhaseErr = m_displayParamGroup.YScalePerDiv_PhaseErr;
            m_yRefPos_PhaseErr = m_displayParamGroup.YRefPosition_PhaseErr;
            m_yAutoScale_PhaseErr = m_displayParamGroup.YAutoScale_PhaseErr;

            // int ViewType into view mode
            m_viewType = m_displayParamGroup.ViewType;
            m_viewTypeNum = m_displayParamGroup.ViewTypeNum;


        }

        /// <summary>
        /// Creates this measurement's own parameters with ranges, defaults, step sizes and SCPI
        /// paths, and fetches shared entries from the data dictionary. Most parameters take their
        /// Value from DefaultValue right after it is set, so their starting state equals the preset
        /// default. Readbacks have no SCPI path of their own and are not saved.
        /// </summary>
        private void InitializeOtherDataObjects()
        {
            // -999 means no measured peak yet; ResetMacParametersOnSetup treats any level below
            // -900 as absent when setting the trigger.
            m_peakLevel = new DoubleParameter();
            m_peakLevel.DefaultValue = -999;
            m_peakLevel.Value = m_peakLevel.DefaultValue;

            m_peakPhase = new DoubleParameter();
            m_peakPhase.DefaultValue = 0;
            m_peakPhase.Value = m_peakPhase.DefaultValue;

            m_measRestartedRfEnv = new BooleanParameter();
            m_measRestartedRfEnv.DefaultValue = true;
            m_measRestartedRfEnv.Value = m_measRestartedRfEnv.DefaultValue;
            m_measRestartedPhase = new BooleanParameter();
            m_measRestartedPhase.DefaultValue = true;
            m_measRestartedPhase.Value = m_measRestartedPhase.DefaultValue;

            // Relative or absolute slot numbering for the window 1 text display.
            m_slotNumber = new EnumParameter<AbsRelEnum>(false);
            m_slotNumber.Members.Add(new EnumMemberInfo(AbsRelEnum.Relative, "Relative", "RELative", 0, true, true));
            m_slotNumber.Members.Add(new EnumMemberInfo(AbsRelEnum.Absolute, "Absolute", "ABSolute", 1, true, true));
            m_slotNumber.Key = "Slot Number";
            m_slotNumber.SaveRecallType = EnumSaveRecallType.State;
            m_slotNumber.DefaultValue = AbsRelEnum.Relative;
            m_slotNumber.Value = m_slotNumber.DefaultValue;
            m_slotNumber.WrapAround = true;
            m_slotNumber.DisabledErrorMessage = "";

            ScpiExtender.SetScpiCommand(m_slotNumber, ":DISPlay:PCONtrol:WINDow1:TEXT:SNUMber");
            ScpiExtender.SetScpiQuery(m_slotNumber, ":DISPlay:PCONtrol:WINDow1:TEXT:SNUMber");

            m_chipPhaseTraceState = new BooleanParameter();
            m_chipPhaseTraceState.Key = "Chip Phase Trace State";
            m_chipPhaseTraceState.SaveRecallType = EnumSaveRecallType.State;
            m_chipPhaseTraceState.DefaultValue = false;
            m_chipPhaseTraceState.Value = m_chipPhaseTraceState.DefaultValue;
            m_chipPhaseTraceState.WrapAround = true;
            m_chipPhaseTraceState.AllowReentrantCalls = false;
            m_chipPhaseTraceState.CustomerVisible = true;
            m_chipPhaseTraceState.FormattedValue = m_chipPhaseTraceState.Value ? "On" : "Off";
            m_chipPhaseTraceState.DisabledErrorMessage = "";

#pragma warning disable
            ScpiExtender.SetScpiCommand(m_chipPhaseTraceState, ":DISPlay:PCONtrol:VIEW1:WINDow:TRACe:CPHase[:STATe]");
            ScpiExtender.SetScpiQuery(m_chipPhaseTraceState, ":DISPlay:PCONtrol:VIEW1:WINDow:TRACe:CPHase[:STATe]");
            // In the multi-touch UI the same parameter is also registered with the window 4 SCPI
            // path.
            if (IsMultiTouchUi())
            {
                ScpiExtender.SetScpiCommand(m_chipPhaseTraceState, ChipPhaseTraceStateScpiCommandForMultiTouchUi);
                ScpiExtender.SetScpiQuery(m_chipPhaseTraceState, ChipPhaseTraceStateScpiCommandForMultiTouchUi);
            }
#pragma warning restore

            m_internalPreamp = new BooleanParameter();
            m_internalPreamp.Key = "Internal Preamp";
            m_internalPreamp.SaveRecallType = EnumSaveRecallType.State;
            m_internalPreamp.DefaultValue = false;
            m_internalPreamp.Value = m_internalPreamp.DefaultValue;
            m_internalPreamp.WrapAround = true;
            m_internalPreamp.AllowReentrantCalls = false;
            m_internalPreamp.CustomerVisible = true;
            m_internalPreamp.FormattedValue = m_internalPreamp.Value ? "On" : "Off";
            m_internalPreamp.DisabledErrorMessage =
                    ApplicationResourceHelper.GetMessage(CommonResources.RFMCPathFeatureUnavailableInfoMessage);
            // Only register SCPI functionality if ESA internal preamp is available
            if (IoUtils.InternalPreampAvailable)
            {
                // Without the internal preamp these parameters exist but get no SCPI command or
                // query.
                ScpiExtender.SetScpiCommand(m_internalPreamp, ScpiStrings.SensPowRfGainStat);
                ScpiExtender.SetScpiQuery(m_internalPreamp, ScpiStrings.SensPowRfGainStat);
            }

            // The band only matters when the preamp is on: ResetMacParametersOnSetup maps Low to
            // the low-band mode and any other band to full band.
            m_internalPreampBand = new EnumParameter<PreampBand>(false);
            m_internalPreampBand.Members.Add(new EnumMemberInfo(PreampBand.Low, "Low", "LOW", 1, true, true));
            m_internalPreampBand.Members.Add(new EnumMemberInfo(PreampBand.Full, "Full", "FULL", 2, true, true));
            m_internalPreampBand.Key = "Internal Preamp Band";
            m_internalPreampBand.SaveRecallType = EnumSaveRecallType.State;
            m_internalPreampBand.DefaultValue = PreampBand.Low;
            m_internalPreampBand.Value = m_internalPreampBand.DefaultValue;
            m_internalPreampBand.WrapAround = true;
            m_internalPreampBand.AllowReentrantCalls = true;
            m_internalPreampBand.CustomerVisible = true;
            m_internalPreampBand.FormattedValue = "Full";
            m_internalPreampBand.DisabledErrorMessage = "";
            // Only register SCPI functionality if ESA internal preamp is available
            if (IoUtils.InternalPreampAvailable)
            {
                ScpiExtender.SetScpiCommand(m_internalPreampBand, ScpiStrings.SensPowRfGainBand);
                ScpiExtender.SetScpiQuery(m_internalPreampBand, ScpiStrings.SensPowRfGainBand);
            }

            // The measurement type drives the MAC type, the result computation in OnProcessResults
            // and the view chosen by MeasType_ValueChanged.
            m_measType = new EnumParameter<BriroDor.MAC.PowerStep.MeasTypeEnum>(false);
            m_measType.Members.Add(new EnumMemberInfo(BriroDor.MAC.PowerStep.MeasTypeEnum.SlotPower, "Slot Power", "SPOWer", 0, true, true));
            m_measType.Members.Add(new EnumMemberInfo(BriroDor.MAC.PowerStep.MeasTypeEnum.PRACHPower, "PRACH Power", "PRACh", 1, true, true));
            m_measType.Members.Add(new EnumMemberInfo(BriroDor.MAC.PowerStep.MeasTypeEnum.SlotPhase, "Slot Phase", "SPHase", 2, true, true));
            m_measType.Key = "Meas Type";
            m_measType.SaveRecallType = EnumSaveRecallType.State;
            m_measType.DefaultValue = BriroDor.MAC.PowerStep.MeasTypeEnum.SlotPower;
            m_measType.Value = m_measType.DefaultValue;
            m_measType.WrapAround = true;
            m_measType.DisabledErrorMessage = "";

            ScpiExtender.SetScpiCommand(m_measType, "[:SENSe]:PCONtrol:TYPE");
            ScpiExtender.SetScpiQuery(m_measType, "[:SENSe]:PCONtrol:TYPE");

            m_measMethod = new EnumParameter<BriroDor.MAC.PowerStep.MeasMethodEnum>(true);
            m_measMethod.Key = "Meas Method";
            m_measMethod.SaveRecallType = EnumSaveRecallType.State;
            m_measMethod.DefaultValue = BriroDor.MAC.PowerStep.MeasMethodEnum.Sync;
            m_measMethod.Value = m_measMethod.DefaultValue;
            m_measMethod.WrapAround = true;
            m_measMethod.DisabledErrorMessage = "";

            ScpiExtender.SetScpiCommand(m_measMethod, "[:SENSe]:PCONtrol:METHod");
            ScpiExtender.SetScpiQuery(m_measMethod, "[:SENSe]:PCONtrol:METHod");

            m_slotFormat = new EnumParameter<BriroDor.MAC.PowerStep.SlotFormatEnum>(true);
            m_slotFormat.Key = "Slot Format";
            m_slotFormat.SaveRecallType = EnumSaveRecallType.State;
            m_slotFormat.DefaultValue = BriroDor.MAC.PowerStep.SlotFormatEnum.None;
            m_slotFormat.Value = m_slotFormat.DefaultValue;
            m_slotFormat.WrapAround = true;
            m_slotFormat.DisabledErrorMessage = "";

            ScpiExtender.SetScpiCommand(m_slotFormat, "[:SENSe]:PCONtrol:SLOT:FORMat");
            ScpiExtender.SetScpiQuery(m_slotFormat, "[:SENSe]:PCONtrol:SLOT:FORMat");

            // Sync start slot from 0 to 14 in steps of 1; the MAC receives both this slot and its
            // on/off state.
            m_syncStartSlot = new IntParameter();
            m_syncStartSlot.Key = "Sync Start Slot";
            m_syncStartSlot.DisplayName = "Sync Start Slot";
            m_syncStartSlot.CustomerVisible = true;
            m_syncStartSlot.AllowReentrantCalls = false;
            m_syncStartSlot.MinValue = 0;
            m_syncStartSlot.MaxValue = 14;
            m_syncStartSlot.FormattedValue = "10";
            m_syncStartSlot.DefaultValue = 0;
            m_syncStartSlot.Value = m_syncStartSlot.DefaultValue;
            m_syncStartSlot.FormatString = "{0:A2}";
            m_syncStartSlot.StepProvider = new ConstantStepProvider(1);
            m_syncStartSlot.DisabledErrorMessage = "";

            m_syncStartSlot.RpgProvider = new ConstantStepProvider(1);
            m_syncStartSlot.StepProvider = new ConstantStepProvider(1);

            ScpiExtender.SetScpiCommand(m_syncStartSlot, "[:SENSe]:PCONtrol:SSLot:NUMBer");
            ScpiExtender.SetScpiQuery(m_syncStartSlot, "[:SENSe]:PCONtrol:SSLot:NUMBer");
            m_syncStartSlot.SaveRecallType = EnumSaveRecallType.State;


            m_syncStartSlotState = new BooleanParameter();
            m_syncStartSlotState.Key = "Sync Start Slot State";
            m_syncStartSlotState.SaveRecallType = EnumSaveRecallType.State;
            m_syncStartSlotState.DefaultValue = false;
            m_syncStartSlotState.Value = m_syncStartSlotState.DefaultValue;
            m_syncStartSlotState.WrapAround = true;
            m_syncStartSlotState.DisabledErrorMessage = "";

            ScpiExtender.SetScpiCommand(m_syncStartSlotState, "[:SENSe]:PCONtrol:SSLot[:STATe]");
            ScpiExtender.SetScpiQuery(m_syncStartSlotState, "[:SENSe]:PCONtrol:SSLot[:STATe]");

            // Slot offset in chips, 0 to 5120. In single mode with clean results a change is sent
            // to the MAC and slot power is reprocessed without a new acquisition.
            m_slotOffset = new DoubleParameter();
            m_slotOffset.FormatString = "{0:F1}";
            m_slotOffset.FormattedValue = "0.0";
            m_slotOffset.DisplayName = "Slot Offset";
            m_slotOffset.NanAllowed = false;
            m_slotOffset.MinValue = 0;
            m_slotOffset.MaxValue = 5120;
            m_slotOffset.Key = "Slot Offset";
            m_slotOffset.FormattedValueSuffix = "chips";
            m_slotOffset.DefaultValue = 0.0;
            m_slotOffset.Value = m_slotOffset.DefaultValue;
            m_slotOffset.AllowReentrantCalls = false;
            m_slotOffset.DynamicMax = null;
            m_slotOffset.DynamicMin = null;
            m_slotOffset.Accuracy = AccuracyFactory.Fixed(2);
            m_slotOffset.DisabledErrorMessage = "";

            m_slotOffset.RpgProvider = new ConstantStepProvider(0.1);
            m_slotOffset.StepProvider = new ConstantStepProvider(10);

            ScpiExtender.SetScpiCommand(m_slotOffset, ":CALCulate:PCONtrol:SLOT:OFFSet");
            ScpiExtender.SetScpiQuery(m_slotOffset, ":CALCulate:PCONtrol:SLOT:OFFSet");
            m_slotOffset.SaveRecallType = EnumSaveRecallType.State;

            // Meas delay, meas interval and PCG length are linked: their handlers keep delay plus
            // interval no greater than PCG length. The defaults 96 + 2368 = 2464 fit within 2560.
            m_measDelay = new DoubleParameter();
            m_measDelay.FormatString = "{0:F1}";
            m_measDelay.FormattedValue = "0.0";
            m_measDelay.DisplayName = "Meas Delay";
            m_measDelay.NanAllowed = false;
            m_measDelay.MinValue = 0;
            m_measDelay.MaxValue = 25599;
            m_measDelay.Key = "Meas Delay";
            m_measDelay.FormattedValueSuffix = "chips";
            m_measDelay.DefaultValue = 96;
            m_measDelay.Value = m_measDelay.DefaultValue;
            m_measDelay.AllowReentrantCalls = true;
            m_measDelay.DynamicMax = null;
            m_measDelay.DynamicMin = null;
            m_measDelay.Accuracy = AccuracyFactory.Fixed(2);
            m_measDelay.DisabledErrorMessage = "";

            m_measDelay.RpgProvider = new ConstantStepProvider(0.1);
            m_measDelay.StepProvider = new ConstantStepProvider(1);

            ScpiExtender.SetScpiCommand(m_measDelay, ":CALCulate:PCONtrol:SLOT:DELay");
            ScpiExtender.SetScpiQuery(m_measDelay, ":CALCulate:PCONtrol:SLOT:DELay");
            m_measDelay.SaveRecallType = EnumSaveRecallType.State;

            // Interval from 1 to 25600 chips; its handler can lower it to PCG length minus delay.
            m_measIntvl = new DoubleParameter();
            m_measIntvl.FormatString = "{0:F1}";
            m_measIntvl.FormattedValue = "0.0";
            m_measIntvl.DisplayName = "Meas Intvl";
            m_measIntvl.NanAllowed = false;
            m_measIntvl.MinValue = 1;
            m_measIntvl.MaxValue = 25600;
            m_measIntvl.Key = "Meas Intvl";
            m_measIntvl.FormattedValueSuffix = "chips";
            m_measIntvl.DefaultValue = 2368;
            m_measIntvl.Value = m_measIntvl.DefaultValue;
            m_measIntvl.AllowReentrantCalls = true;
            m_measIntvl.DynamicMax = null;
            m_measIntvl.DynamicMin = null;
            m_measIntvl.Accuracy = AccuracyFactory.Fixed(2);
            m_measIntvl.DisabledErrorMessage = "";

            m_measIntvl.RpgProvider = new ConstantStepProvider(0.1);
            m_measIntvl.StepProvider = new ConstantStepProvider(1);

            ScpiExtender.SetScpiCommand(m_measIntvl, ":CALCulate:PCONtrol:SLOT:INTerval");
            ScpiExtender.SetScpiQuery(m_measIntvl, ":CALCulate:PCONtrol:SLOT:INTerval");
            m_measIntvl.SaveRecallType = EnumSaveRecallType.State;

            // PCG length from 768 chips up; setting it below delay plus interval makes its handler
            // raise it back to that sum.
            m_pcgLength = new DoubleParameter();
            m_pcgLength.FormatString = "{0:F1}";
            m_pcgLength.FormattedValue = "0.0";
            m_pcgLength.DisplayName = "PCG Length";
            m_pcgLength.NanAllowed = false;
            m_pcgLength.MinValue = 768;
            m_pcgLength.MaxValue = 25600;
            m_pcgLength.Key = "PCG Length";
            m_pcgLength.FormattedValueSuffix = "chips";
            m_pcgLength.DefaultValue = 2560;
            m_pcgLength.Value = m_pcgLength.DefaultValue;
            m_pcgLength.AllowReentrantCalls = true;
            m_pcgLength.DynamicMax = null;
            m_pcgLength.DynamicMin = null;
            m_pcgLength.Accuracy = AccuracyFactory.Fixed(2);
            m_pcgLength.DisabledErrorMessage = "";

            m_pcgLength.RpgProvider = new ConstantStepProvider(0.1);
            m_pcgLength.StepProvider = new ConstantStepProvider(10);

            ScpiExtender.SetScpiCommand(m_pcgLength, ":CALCulate:PCONtrol:SLOT:LENGth");
            ScpiExtender.SetScpiQuery(m_pcgLength, ":CALCulate:PCONtrol:SLOT:LENGth");
            m_pcgLength.SaveRecallType = EnumSaveRecallType.State;

            // Manual preamble signature 0 to 15, sent only when auto signature is off.
            m_preambleSignature = new IntParameter();
            m_preambleSignature.Key = "Preamble Sig";
            m_preambleSignature.DisplayName = "Preamble Signature";
            m_preambleSignature.CustomerVisible = true;
            m_preambleSignature.AllowReentrantCalls = false;
            m_preambleSignature.MinValue = 0;
            m_preambleSignature.MaxValue = 15;
            m_preambleSignature.FormatString = "{0:D}";
            m_preambleSignature.DefaultValue = 0;
            m_preambleSignature.Value = m_preambleSignature.DefaultValue;
            m_preambleSignature.DisabledErrorMessage = "";

            ScpiExtender.SetScpiCommand(m_preambleSignature, "[:SENSe]:PCONtrol:PRACh:SIGNature");
            ScpiExtender.SetScpiQuery(m_preambleSignature, "[:SENSe]:PCONtrol:PRACh:SIGNature");
            m_preambleSignature.SaveRecallType = EnumSaveRecallType.State;

            m_preambleSignatureAuto = new BooleanParameter();
            m_preambleSignatureAuto.Key = "Preamble Sig Auto";
            m_preambleSignatureAuto.DefaultValue = true;
            m_preambleSignatureAuto.Value = m_preambleSignatureAuto.DefaultValue;
            m_preambleSignatureAuto.WrapAround = true;
            m_preambleSignatureAuto.DisabledErrorMessage = "";

            ScpiExtender.SetScpiCommand(m_preambleSignatureAuto, "[:SENSe]:PCONtrol:PRACh:SIGNature:AUTO");
            ScpiExtender.SetScpiQuery(m_preambleSignatureAuto, "[:SENSe]:PCONtrol:PRACh:SIGNature:AUTO");
            m_preambleSignatureAuto.SaveRecallType = EnumSaveRecallType.State;

            // Detected signature readback with no SCPI path and no save/recall; -999 is its lower
            // bound.
            m_detectedPreambleSignature = new IntParameter();
            m_detectedPreambleSignature.Key = "Detected Preamble Sig";
            m_detectedPreambleSignature.CustomerVisible = true;
            m_detectedPreambleSignature.AllowReentrantCalls = false;
            m_detectedPreambleSignature.MinValue = -999;
            m_detectedPreambleSignature.MaxValue = 15;
            m_detectedPreambleSignature.DefaultValue = 0;
            m_detectedPreambleSignature.Value = m_detectedPreambleSignature.DefaultValue;
            m_detectedPreambleSignature.DisabledErrorMessage = "";

            ScpiExtender.SetScpiCommand(m_detectedPreambleSignature, null);
            ScpiExtender.SetScpiQuery(m_detectedPreambleSignature, null);
            m_detectedPreambleSignature.SaveRecallType = EnumSaveRecallType.None;

            // Preamble length in chips, 4000 to 4200, default 4096, stepped by 0.1.
            m_preambleLength = new DoubleParameter();
            m_preambleLength.FormatString = "{0:F1}";
            m_preambleLength.FormattedValue = "0.0";
            m_preambleLength.DisplayName = "Preamble Length";
            m_preambleLength.NanAllowed = false;
            m_preambleLength.MinValue = 4000;
            m_preambleLength.MaxValue = 4200;
            m_preambleLength.Key = "Preamble Length";
            m_preambleLength.FormattedValueSuffix = "chips";
            m_preambleLength.DefaultValue = 4096;
            m_preambleLength.Value = m_preambleLength.DefaultValue;
            m_preambleLength.AllowReentrantCalls = false;
            m_preambleLength.DynamicMax = null;
            m_preambleLength.DynamicMin = null;
            m_preambleLength.Accuracy = AccuracyFactory.Fixed(2);
            m_preambleLength.DisabledErrorMessage = "";

            m_preambleLength.RpgProvider = new ConstantStepProvider(0.1);
            m_preambleLength.StepProvider = new ConstantStepProvider(0.1);

            ScpiExtender.SetScpiCommand(m_preambleLength, ":CALCulate:PCONtrol:PRACh:PLENgth");
            ScpiExtender.SetScpiQuery(m_preambleLength, ":CALCulate:PCONtrol:PRACh:PLENgth");
            m_preambleLength.SaveRecallType = EnumSaveRecallType.State;

            // Message length in seconds, 10 ms to 20 ms, default 20 ms.
            m_messageLength = new TimeParameter();
            m_messageLength.DisplayName = "Message Length";
            m_messageLength.NanAllowed = false;
            m_messageLength.MinValue = 0.01;
            m_messageLength.MaxValue = 0.02;
            m_messageLength.Key = "Message Length";
            m_messageLength.DefaultValue = 0.02;
            m_messageLength.Value = m_messageLength.DefaultValue;
            m_messageLength.AllowReentrantCalls = false;
            m_messageLength.DynamicMax = null;
            m_messageLength.DynamicMin = null;
            m_messageLength.Accuracy = AccuracyFactory.Fixed(2);
            m_messageLength.DisabledErrorMessage = "";

            m_messageLength.RpgProvider = new ConstantStepProvider(0.01);
            m_messageLength.StepProvider = new ConstantStepProvider(0.01);

            ScpiExtender.SetScpiCommand(m_messageLength, ":CALCulate:PCONtrol:PRACh:MLENgth");
            ScpiExtender.SetScpiQuery(m_messageLength, ":CALCulate:PCONtrol:PRACh:MLENgth");
            m_messageLength.SaveRecallType = EnumSaveRecallType.State;

            // PRACH measurement offset in chips, 0 to 200, default 96.
            m_measOffset = new DoubleParameter();
            m_measOffset.FormatString = "{0:F1}";
            m_measOffset.FormattedValue = "0.0";
            m_measOffset.DisplayName = "Meas Offset";
            m_measOffset.NanAllowed = false;
            m_measOffset.MinValue = 0;
            m_measOffset.MaxValue = 200;
            m_measOffset.Key = "Meas Offset";
            m_measOffset.FormattedValueSuffix = "chips";
            m_measOffset.DefaultValue = 96;
            m_measOffset.Value = m_measOffset.DefaultValue;
            m_measOffset.AllowReentrantCalls = false;
            m_measOffset.DynamicMax = null;
            m_measOffset.DynamicMin = null;
            m_measOffset.Accuracy = AccuracyFactory.Fixed(2);
            m_measOffset.DisabledErrorMessage = "";

            m_measOffset.RpgProvider = new ConstantStepProvider(0.1);
            m_measOffset.StepProvider = new ConstantStepProvider(0.1);

            ScpiExtender.SetScpiCommand(m_measOffset, ":CALCulate:PCONtrol:PRACh:OFFSet");
            ScpiExtender.SetScpiQuery(m_measOffset, ":CALCulate:PCONtrol:PRACh:OFFSet");
            m_measOffset.SaveRecallType = EnumSaveRecallType.State;

            // Off power interval in chips, 1 to 12800; a change restarts the measurement.
            m_offPowerIntvl = new DoubleParameter();
            m_offPowerIntvl.FormatString = "{0:F1}";
            m_offPowerIntvl.FormattedValue = "0.0";
            m_offPowerIntvl.DisplayName = "Off Power Intvl";
            m_offPowerIntvl.NanAllowed = false;
            m_offPowerIntvl.MinValue = 1;
            m_offPowerIntvl.MaxValue = 12800;
            m_offPowerIntvl.Key = "Off Power Intvl";
            m_offPowerIntvl.FormattedValueSuffix = "chips";
            m_offPowerIntvl.DefaultValue = 2368;
            m_offPowerIntvl.Value = m_offPowerIntvl.DefaultValue;
            m_offPowerIntvl.AllowReentrantCalls = false;
            m_offPowerIntvl.DynamicMax = null;
            m_offPowerIntvl.DynamicMin = null;
            m_offPowerIntvl.Accuracy = AccuracyFactory.Fixed(2);
            m_offPowerIntvl.DisabledErrorMessage = "";

            m_offPowerIntvl.RpgProvider = new ConstantStepProvider(0.1);
            m_offPowerIntvl.StepProvider = new ConstantStepProvider(10);

            ScpiExtender.SetScpiCommand(m_offPowerIntvl, ":CALCulate:PCONtrol:PRACh:INTerval");
            ScpiExtender.SetScpiQuery(m_offPowerIntvl, ":CALCulate:PCONtrol:PRACh:INTerval");
            m_offPowerIntvl.SaveRecallType = EnumSaveRecallType.State;


            // RRC filter roll-off from 0.01 to 0.5, default 0.22. The filter on/off state is sent
            // to the MAC inverted as SkipRxFilter.
            m_rrcFilterAlpha = new DoubleParameter();
            m_rrcFilterAlpha.FormatString = "{0:F2}";
            m_rrcFilterAlpha.FormattedValue = "0.0";
            m_rrcFilterAlpha.DisplayName = BriroDor.Application.ResourceCatalog.SoftpanelResources.FilterAlpha;
            m_rrcFilterAlpha.NanAllowed = false;
            m_rrcFilterAlpha.MinValue = 0.01;
            m_rrcFilterAlpha.MaxValue = 0.5;
            m_rrcFilterAlpha.Key = "Filter Alpha";
            m_rrcFilterAlpha.DefaultValue = 0.22;
            m_rrcFilterAlpha.Value = m_rrcFilterAlpha.DefaultValue;
            m_rrcFilterAlpha.AllowReentrantCalls = false;
            m_rrcFilterAlpha.DynamicMax = null;
            m_rrcFilterAlpha.DynamicMin = null;
            m_rrcFilterAlpha.Accuracy = AccuracyFactory.Fixed(2);
            m_rrcFilterAlpha.DisabledErrorMessage = "";

            m_rrcFilterAlpha.RpgProvider = new ConstantStepProvider(0.01);
            m_rrcFilterAlpha.StepProvider = new ConstantStepProvider(0.01);
            m_rrcFilterAlpha.SaveRecallType = EnumSaveRecallType.State;

            ScpiExtender.SetScpiCommand(m_rrcFilterAlpha, "[:SENSe]:PCONtrol:FILTer[:RRC]:ALPHa");
            ScpiExtender.SetScpiQuery(m_rrcFilterAlpha, "[:SENSe]:PCONtrol:FILTer[:RRC]:ALPHa");

            m_rrcFilterState = new BooleanParameter();
            m_rrcFilterState.Key = "RRC Filter State";
            m_rrcFilterState.SaveRecallType = EnumSaveRecallType.State;
            m_rrcFilterState.DefaultValue = false;
            m_rrcFilterState.Value = m_rrcFilterState.DefaultValue;
            m_rrcFilterState.WrapAround = true;
            m_rrcFilterState.DisabledErrorMessage = "";

            ScpiExtender.SetScpiCommand(m_rrcFilterState, "[:SENSe]:PCONtrol:FILTer[:RRC][:STATe]");
            ScpiExtender.SetScpiQuery(m_rrcFilterState, "[:SENSe]:PCONtrol:FILTer[:RRC][:STATe]");

            // Auto switch for the RRC filter state, linked by name through RRCFilterAutoDepInfo
            // and set by DoAutoCouple.
            m_rrcFilterAuto = new BooleanParameter();
            m_rrcFilterAuto.Key = "RRC Filter Auto";
            m_rrcFilterAuto.DefaultValue = true;
            m_rrcFilterAuto.Value = m_rrcFilterAuto.DefaultValue;
            m_rrcFilterAuto.WrapAround = true;
            m_rrcFilterAuto.DisabledErrorMessage = "";

            ScpiExtender.SetScpiCommand(m_rrcFilterAuto, "[:SENSe]:PCONtrol:FILTer[:RRC]:AUTO");
            ScpiExtender.SetScpiQuery(m_rrcFilterAuto, "[:SENSe]:PCONtrol:FILTer[:RRC]:AUTO");
            m_rrcFilterAuto.SaveRecallType = EnumSaveRecallType.State;

            // Capture interval in frames, 1 to 8, stepped by 2; its handler maps it to a capture
            // time and the frame enum.
            m_captureIntvl = new DoubleParameter();
            m_captureIntvl.FormatString = "{0:F2}";
            m_captureIntvl.FormattedValue = "0";
            m_captureIntvl.DisplayName = "Capture Intvl";
            m_captureIntvl.NanAllowed = false;
            m_captureIntvl.MinValue = 1;
            m_captureIntvl.MaxValue = 8;
            m_captureIntvl.Key = "Capture Interval";
            m_captureIntvl.DefaultValue = 4;
            m_captureIntvl.Value = m_captureIntvl.DefaultValue;
            m_captureIntvl.AllowReentrantCalls = false;
            m_captureIntvl.DynamicMax = null;
            m_captureIntvl.DynamicMin = null;
            m_captureIntvl.Accuracy = AccuracyFactory.Fixed(2);
            m_captureIntvl.DisabledErrorMessage = "";

            m_captureIntvl.RpgProvider = new ConstantStepProvider(2);
            m_captureIntvl.StepProvider = new ConstantStepProvider(2);

            ScpiExtender.SetScpiCommand(m_captureIntvl, "[:SENSe]:PCONtrol:CAPTure:TIME[:FRAMe]");
            ScpiExtender.SetScpiQuery(m_captureIntvl, "[:SENSe]:PCONtrol:CAPTure:TIME[:FRAMe]");
            m_captureIntvl.SaveRecallType = EnumSaveRecallType.State;

            // Enum twin of the capture interval and not saved; the two are kept in step by their
            // change handlers.
            m_captureIntvlEnum = new EnumParameter<CaptureIntervalEnum>(true);
            m_captureIntvlEnum.Key = "Capture Interval Enum";
            m_captureIntvlEnum.DefaultValue = CaptureIntervalEnum.FourFrames;
            m_captureIntvlEnum.Value = m_captureIntvlEnum.DefaultValue;
            m_captureIntvlEnum.WrapAround = true;
            m_captureIntvlEnum.DisabledErrorMessage = "";
            m_captureIntvlEnum.SaveRecallType = EnumSaveRecallType.None;


            // Uplink long scrambling code number from 0 to 0xFFFFFF, sent to the MAC as
            // UplinkLongScramblingCodeNumber.
            m_scrambleCode = new IntParameter();
            m_scrambleCode.Key = "Scramble Code";
            m_scrambleCode.DisplayName = "Scramble Code";
            m_scrambleCode.CustomerVisible = true;
            m_scrambleCode.AllowReentrantCalls = false;
            m_scrambleCode.MinValue = 0;
            m_scrambleCode.MaxValue = 0xffffff;
            m_scrambleCode.FormatString = "{0:D}";
            m_scrambleCode.FormattedValue = "0";
            m_scrambleCode.DefaultValue = 0;
            m_scrambleCode.Value = m_scrambleCode.DefaultValue;
            m_scrambleCode.DisabledErrorMessage = "";

            m_scrambleCode.RpgProvider = new ConstantStepProvider(1);
            m_scrambleCode.StepProvider = new ConstantStepProvider(1);

            ScpiExtender.SetScpiCommand(m_scrambleCode, "[:SENSe]:PCONtrol:SYNC:SCRamble");
            ScpiExtender.SetScpiQuery(m_scrambleCode, "[:SENSe]:PCONtrol:SYNC:SCRamble");
            m_scrambleCode.SaveRecallType = EnumSaveRecallType.State;

            // Text form of the scramble code; only its key and default are set here.
            m_scrambleCodeHex = new StringParameter();
            m_scrambleCodeHex.Key = "Scramble Code Hex";
            m_scrambleCodeHex.DefaultValue = "0";


            // Chip rate in Hz, 3.456 to 4.224 MHz, default 3.84 MHz, stepped by 1 kHz; it is sent
            // to the MAC as a float.
            m_chipRate = new FrequencyParameter();
            m_chipRate.DisplayName = "Chip Rate";
            m_chipRate.FormattedValue = "1.000 GHz";
            m_chipRate.NanAllowed = false;
            m_chipRate.MinValue = 3.456e+6;
            m_chipRate.MaxValue = 4.224e+6;
            m_chipRate.Key = "Chip Rate";
            m_chipRate.FormatString = "{0:A6}Hz";

            m_chipRate.DefaultValue = 3840000.0;
            m_chipRate.Value = m_chipRate.DefaultValue;

            m_chipRate.DynamicMax = null;
            m_chipRate.DynamicMin = null;

            m_chipRate.RpgProvider = new ConstantStepProvider(1e+3);
            m_chipRate.StepProvider = new ConstantStepProvider(1e+3);
            m_chipRate.DisabledErrorMessage = "";

            ScpiExtender.SetScpiCommand(m_chipRate, "[:SENSe]:PCONtrol:CRATe");
            ScpiExtender.SetScpiQuery(m_chipRate, "[:SENSe]:PCONtrol:CRATe");

            m_chipRate.SaveRecallType = EnumSaveRecallType.State;

            // PRACH noise floor in dBm, -156 to -36, default -69.
            m_prachNoiseFloor = new AmplitudeParameter();
            m_prachNoiseFloor.Accuracy = AccuracyFactory.Fixed(2);
            m_prachNoiseFloor.FormatString = "{0:A3}dBm";
            m_prachNoiseFloor.FormattedValue = "0.00 dBm";
            m_prachNoiseFloor.DisplayName = "PRACH Noise Floor";
            m_prachNoiseFloor.NanAllowed = false;
            m_prachNoiseFloor.MinValue = -156;
            m_prachNoiseFloor.MaxValue = -36;
            m_prachNoiseFloor.Key = "PRACH Noise Floor";
            m_prachNoiseFloor.DefaultValue = -69;
            m_prachNoiseFloor.Value = m_prachNoiseFloor.DefaultValue;
            m_prachNoiseFloor.AllowReentrantCalls = false;
            m_prachNoiseFloor.DynamicMax = null;
            m_prachNoiseFloor.DynamicMin = null;
            m_prachNoiseFloor.DisabledErrorMessage = "";

            m_prachNoiseFloor.RpgProvider = new ConstantStepProvider(0.1);
            m_prachNoiseFloor.StepProvider = new ConstantStepProvider(1);

            ScpiExtender.SetScpiCommand(m_prachNoiseFloor, "[:SENSe]:PCONtrol:PRACh:NFLoor");
            ScpiExtender.SetScpiQuery(m_prachNoiseFloor, "[:SENSe]:PCONtrol:PRACh:NFLoor");
            m_prachNoiseFloor.SaveRecallType = EnumSaveRecallType.State;

            // parameter for measurement Interval Slot Phase
            m_measIntvlSlotPhase = new DoubleParameter();
            m_measIntvlSlotPhase.FormatString = "{0:F1}";
            m_measIntvlSlotPhase.FormattedValue = "0.0";
            m_measIntvlSlotPhase.DisplayName = "Meas Intvl";
            m_measIntvlSlotPhase.NanAllowed = false;
            m_measIntvlSlotPhase.MinValue = 0.5;
            m_measIntvlSlotPhase.MaxValue = 1;
            m_measIntvlSlotPhase.Key = "Meas Intvl Slot Phase";
            m_measIntvlSlotPhase.DefaultValue = 1;
            m_measIntvlSlotPhase.Value = m_measIntvl.DefaultValue;
            m_measIntvlSlotPhase.AllowReentrantCalls = true;
            m_measIntvlSlotPhase.DynamicMax = null;
            m_measIntvlSlotPhase.DynamicMin = null;
            m_measIntvlSlotPhase.Accuracy = AccuracyFactory.Fixed(2);
            m_measIntvlSlotPhase.DisabledErrorMessage = "";

            m_measIntvlSlotPhase.RpgProvider = new ConstantStepProvider(0.5);
            m_measIntvlSlotPhase.StepProvider = new ConstantStepProvider(0.5);

            ScpiExtender.SetScpiCommand(m_measIntvlSlotPhase, "[:SENSe]:PCONtrol:MINTerval");
            ScpiExtender.SetScpiQuery(m_measIntvlSlotPhase, "[:SENSe]:PCONtrol:MINTerval");
            m_measIntvlSlotPhase.SaveRecallType = EnumSaveRecallType.State;


            // Transient period: Exclude makes the MAC compute EVM without head and tail, Include
            // with them.
            m_transientPeriod = new EnumParameter<TransientType>(true);
            m_transientPeriod.Key = "Transient Period";

            m_transientPeriod.DefaultValue = TransientType.Exclude;
            m_transientPeriod.Value = TransientType.Include;


            ScpiExtender.SetScpiCommand(m_transientPeriod, "[:SENSe]:PCONtrol:SWEep:TIME:TRANsient");
            ScpiExtender.SetScpiQuery(m_transientPeriod, "[:SENSe]:PCONtrol:SWEep:TIME:TRANsient");
            m_transientPeriod.SaveRecallType = EnumSaveRecallType.State;

            m_prachThreshold = new AmplitudeParameter();
            m_prachThreshold.NanAllowed = false;
            m_prachThreshold.MinValue = -999;
            m_prachThreshold.MaxValue = 999;
            m_prachThreshold.Key = "PRACH Threshold";
            m_prachThreshold.DefaultValue = -999;
            m_prachThreshold.Value = m_prachThreshold.DefaultValue;
            m_prachThreshold.AllowReentrantCalls = false;
            m_prachThreshold.DynamicMax = null;
            m_prachThreshold.DynamicMin = null;
            m_prachThreshold.Accuracy = AccuracyFactory.Fixed(2);
            m_prachThreshold.DisabledErrorMessage = "";

            // This is a readonly parameter.
            ScpiExtender.SetScpiQuery(m_prachThreshold, "[:SENSe]:PCONtrol:PRACh:THReshold");
            //without SaveRecall,because the ReadOnly parameter will set value in measurement code
            //everytime which affects the recall.
            m_prachThreshold.SaveRecallType = EnumSaveRecallType.None;

            // The counts below are readbacks with no SCPI path and no save/recall.
            // GetScpiIndex1Result uses this first slot number, while its other counts come from
            // the results generator.
            m_firstSlotNumber = new IntParameter();
            m_firstSlotNumber.Key = "First Slot Number";
            m_firstSlotNumber.DefaultValue = 0;
            m_firstSlotNumber.Value = m_firstSlotNumber.DefaultValue;
            m_firstSlotNumber.CustomerVisible = true;
            m_firstSlotNumber.AllowReentrantCalls = false;
            m_firstSlotNumber.MinValue = 0;
            m_firstSlotNumber.MaxValue = 120;
            m_firstSlotNumber.FormatString = "{0:A1}";
            m_firstSlotNumber.FormattedValue = "0";
            m_firstSlotNumber.DisabledErrorMessage = "";

            ScpiExtender.SetScpiCommand(m_firstSlotNumber, null);
            ScpiExtender.SetScpiQuery(m_firstSlotNumber, null);
            m_firstSlotNumber.SaveRecallType = EnumSaveRecallType.None;

            m_numberOfActiveChannels = new IntParameter();
            m_numberOfActiveChannels.Key = "Number Of Active Channels";
            m_numberOfActiveChannels.DefaultValue = 0;
            m_numberOfActiveChannels.Value = m_numberOfActiveChannels.DefaultValue;
            m_numberOfActiveChannels.CustomerVisible = true;
            m_numberOfActiveChannels.AllowReentrantCalls = false;
            m_numberOfActiveChannels.MinValue = 0;
            m_numberOfActiveChannels.MaxValue = 120;
            m_numberOfActiveChannels.FormatString = "{0:A1}";
            m_numberOfActiveChannels.FormattedValue = "0";
            m_numberOfActiveChannels.DisabledErrorMessage = "";

            ScpiExtender.SetScpiCommand(m_numberOfActiveChannels, null);
            ScpiExtender.SetScpiQuery(m_numberOfActiveChannels, null);
            m_numberOfActiveChannels.SaveRecallType = EnumSaveRecallType.None;

            m_numberOfSlots = new IntParameter();
            m_numberOfSlots.Key = "Number Of Slots";
            m_numberOfSlots.DefaultValue = 0;
            m_numberOfSlots.Value = m_numberOfSlots.DefaultValue;
            m_numberOfSlots.CustomerVisible = true;
            m_numberOfSlots.AllowReentrantCalls = false;
            m_numberOfSlots.MinValue = 0;
            m_numberOfSlots.MaxValue = 400;
            m_numberOfSlots.FormatString = "{0:A1}";
            m_numberOfSlots.FormattedValue = "0";
            m_numberOfSlots.DisabledErrorMessage = "";

            ScpiExtender.SetScpiCommand(m_numberOfSlots, null);
            ScpiExtender.SetScpiQuery(m_numberOfSlots, null);
            m_numberOfSlots.SaveRecallType = EnumSaveRecallType.None;

            m_numberOfPrachPreamble = new IntParameter();
            m_numberOfPrachPreamble.Key = "Number Of PRACH Preamble";
            m_numberOfPrachPreamble.DefaultValue = 0;
            m_numberOfPrachPreamble.Value = m_numberOfPrachPreamble.DefaultValue;
            m_numberOfPrachPreamble.CustomerVisible = true;
            m_numberOfPrachPreamble.AllowReentrantCalls = false;
            m_numberOfPrachPreamble.MinValue = 0;
            m_numberOfPrachPreamble.MaxValue = 120;
            m_numberOfPrachPreamble.FormatString = "{0:A1}";
            m_numberOfPrachPreamble.FormattedValue = "0";
            m_numberOfPrachPreamble.DisabledErrorMessage = "";

            ScpiExtender.SetScpiCommand(m_numberOfPrachPreamble, null);
            ScpiExtender.SetScpiQuery(m_numberOfPrachPreamble, null);
            m_numberOfPrachPreamble.SaveRecallType = EnumSaveRecallType.None;

            m_numberOfPrachMessage = new IntParameter();
            m_numberOfPrachMessage.Key = "Number Of PRACH Message";
            m_numberOfPrachMessage.DefaultValue = 0;
            m_numberOfPrachMessage.Value = m_numberOfPrachMessage.DefaultValue;
            m_numberOfPrachMessage.CustomerVisible = true;
            m_numberOfPrachMessage.AllowReentrantCalls = false;
            m_numberOfPrachMessage.MinValue = 0;
            m_numberOfPrachMessage.MaxValue = 120;
            m_numberOfPrachMessage.FormatString = "{0:A1}";
            m_numberOfPrachMessage.FormattedValue = "0";
            m_numberOfPrachMessage.DisabledErrorMessage = "";

            ScpiExtender.SetScpiCommand(m_numberOfPrachMessage, null);
            ScpiExtender.SetScpiQuery(m_numberOfPrachMessage, null);
            m_numberOfPrachMessage.SaveRecallType = EnumSaveRecallType.None;

            // This is a readback value of the last sync slot format
            m_syncSlotFormatUsed = new IntParameter();
            m_syncSlotFormatUsed.DefaultValue = 0;
            m_syncSlotFormatUsed.Value = m_syncSlotFormatUsed.DefaultValue;
            m_syncSlotFormatUsed.CustomerVisible = true;
            m_syncSlotFormatUsed.AllowReentrantCalls = false;
            m_syncSlotFormatUsed.MinValue = -999;
            m_syncSlotFormatUsed.MaxValue = 10;
            m_syncSlotFormatUsed.Key = "Sync Slot Format Used";
            m_syncSlotFormatUsed.DisabledErrorMessage = "";
            ScpiExtender.SetScpiCommand(m_syncSlotFormatUsed, null);
            ScpiExtender.SetScpiQuery(m_syncSlotFormatUsed, null);
            m_syncSlotFormatUsed.SaveRecallType = EnumSaveRecallType.None;


            // Slot Index 
            m_slotIndex = new ListParameter();
            m_slotIndex.Key = "Slot Index";
            m_slotIndex.CustomerVisible = true;
            m_slotIndex.DisabledErrorMessage = "";
            m_slotIndex.SaveRecallType = EnumSaveRecallType.State;


            // IQ Raw Data
            m_IqRawDataTrace = new ListParameter();
            // Trace list parameters start as empty lists and are not saved;
            // UpdateMeasReadFetchData replaces their value on each query.
            m_IqRawDataTrace.Key = "IqRawDataTrace";
            m_IqRawDataTrace.CustomerVisible = true;
            m_IqRawDataTrace.DisabledErrorMessage = "";
            m_IqRawDataTrace.DefaultValue = new SAListValue(new double[0]);
            m_IqRawDataTrace.SaveRecallType = EnumSaveRecallType.None;

            // initialize SCPI Index In Meas Commands
            // no command
            m_scpiIndex1 = new ListParameter();
            // Holds the six values from GetScpiIndex1Result; refreshed after processing and on
            // read/fetch index 1.
            m_scpiIndex1.DisabledErrorMessage = "";
            m_scpiIndex1.FormattedValue = "ListValue";
            m_scpiIndex1.Key = "ScpiIndex1";
            m_scpiIndex1.SaveRecallType = EnumSaveRecallType.None;
            this.ScpiExtender.SetScpiCommand(m_scpiIndex1, null);
            this.ScpiExtender.SetScpiQuery(m_scpiIndex1, null);


            // RF Envelopes
            m_RfEnvelopeTrace = new ListParameter();
            m_RfEnvelopeTrace.Key = "RfEnvelopeTrace";
            m_RfEnvelopeTrace.CustomerVisible = true;
            m_RfEnvelopeTrace.DisabledErrorMessage = "";
            m_RfEnvelopeTrace.DefaultValue = new SAListValue(new double[0]);
            m_RfEnvelopeTrace.SaveRecallType = EnumSaveRecallType.None;

            // Slot Abs
            m_slotAbsResults = new ListParameter();
            // Result lists for read/fetch indices 3 to 6 and 9 to 17 are returned as stored,
            // without copying.
            m_slotAbsResults.Key = "Slot Abs Results";
            m_slotAbsResults.CustomerVisible = true;
            m_slotAbsResults.DisabledErrorMessage = "";
            m_slotAbsResults.SaveRecallType = EnumSaveRecallType.None;

            // PRACH Power
            m_prachPowerResults = new ListParameter();
            m_prachPowerResults.Key = "PRACH Power Results";
            m_prachPowerResults.CustomerVisible = true;
            m_prachPowerResults.DisabledErrorMessage = "";
            m_prachPowerResults.SaveRecallType = EnumSaveRecallType.None;

            // Slot Delta
            m_slotDeltaResults = new ListParameter();
            m_slotDeltaResults.Key = "Slot Delta Results";
            m_slotDeltaResults.CustomerVisible = true;
            m_slotDeltaResults.DisabledErrorMessage = "";
            m_slotDeltaResults.SaveRecallType = EnumSaveRecallType.None;

            // Slot Rel
            m_slotRelResults = new ListParameter();
            m_slotRelResults.Key = "Slot Rel Results";
            m_slotRelResults.CustomerVisible = true;
            m_slotRelResults.DisabledErrorMessage = "";
            m_slotRelResults.SaveRecallType = EnumSaveRecallType.None;

            // Phase Trace 
            m_PhaseTrace = new ListParameter();
            m_PhaseTrace.Key = "PhaseTrace";
            m_PhaseTrace.CustomerVisible = true;
            m_PhaseTrace.DisabledErrorMessage = "";
            m_PhaseTrace.DefaultValue = new SAListValue(new double[0]);
            m_PhaseTrace.SaveRecallType = EnumSaveRecallType.None;

            // Phase Best Fit Trace 
            m_PhaseBestFitTrace = new ListParameter();
            m_PhaseBestFitTrace.Key = "PhaseBestFitTrace";
            m_PhaseBestFitTrace.CustomerVisible = true;
            m_PhaseBestFitTrace.DisabledErrorMessage = "";
            m_PhaseBestFitTrace.DefaultValue = new SAListValue(new double[0]);
            m_PhaseBestFitTrace.SaveRecallType = EnumSaveRecallType.None;

            // Slot Phase Disconinuous
            m_slotPhaseDisconResults = new ListParameter();
            m_slotPhaseDisconResults.Key = "Slot Phase Disconinuous Results";
            m_slotPhaseDisconResults.CustomerVisible = true;
            m_slotPhaseDisconResults.DisabledErrorMessage = "";
            m_slotPhaseDisconResults.SaveRecallType = EnumSaveRecallType.None;

            // Slot Phase Error
            m_slotPhaseErrResults = new ListParameter();
            m_slotPhaseErrResults.Key = "Slot Phase Error Results";
            m_slotPhaseErrResults.CustomerVisible = true;
            m_slotPhaseErrResults.DisabledErrorMessage = "";
            m_slotPhaseErrResults.SaveRecallType = EnumSaveRecallType.None;

            // RMS Evm
            m_rmsEvmResults = new ListParameter();
            m_rmsEvmResults.Key = "RMS EVM Results";
            m_rmsEvmResults.CustomerVisible = true;
            m_rmsEvmResults.DisabledErrorMessage = "";
            m_rmsEvmResults.SaveRecallType = EnumSaveRecallType.None;

            // RMS Magnitude Error
            m_rmsMagErrResults = new ListParameter();
            m_rmsMagErrResults.Key = "RMS Magnitude Error Results";
            m_rmsMagErrResults.CustomerVisible = true;
            m_rmsMagErrResults.DisabledErrorMessage = "";
            m_rmsMagErrResults.SaveRecallType = EnumSaveRecallType.None;

            // RMS Phase Error
            m_rmsPhaseErrResults = new ListParameter();
            m_rmsPhaseErrResults.Key = "RMS Phase Error Results";
            m_rmsPhaseErrResults.CustomerVisible = true;
            m_rmsPhaseErrResults.DisabledErrorMessage = "";
            m_rmsPhaseErrResults.SaveRecallType = EnumSaveRecallType.None;

            // IQ Offset
            m_iqOffsetResults = new ListParameter();
            m_iqOffsetResults.Key = "IQ Offset Results";
            m_iqOffsetResults.CustomerVisible = true;
            m_iqOffsetResults.DisabledErrorMessage = "";
            m_iqOffsetResults.SaveRecallType = EnumSaveRecallType.None;

            // Frequency Error
            m_freqErrResults = new ListParameter();
            m_freqErrResults.Key = "Frequency Error Results";
            m_freqErrResults.CustomerVisible = true;
            m_freqErrResults.DisabledErrorMessage = "";
            m_freqErrResults.SaveRecallType = EnumSaveRecallType.None;

            // Active Channel List Results
            m_activeChannelListResults = new ListParameter();
            m_activeChannelListResults.Key = "ActiveChannelListResults";
            m_activeChannelListResults.CustomerVisible = true;
            m_activeChannelListResults.DisabledErrorMessage = "";
            m_activeChannelListResults.SaveRecallType = EnumSaveRecallType.None;

            // Num Of Active Channels In Each Slot
            m_numOfActiveChannelsInEachSlot = new ListParameter();
            m_numOfActiveChannelsInEachSlot.Key = "NumOfActiveChannelsInEachSlot";
            m_numOfActiveChannelsInEachSlot.CustomerVisible = true;
            m_numOfActiveChannelsInEachSlot.DisabledErrorMessage = "";
            m_numOfActiveChannelsInEachSlot.SaveRecallType = EnumSaveRecallType.None;

            // gain wizard
            m_device = (IEnumParameter<RadioDevice>)DataDictionary["Radio Device"];

            // other instruments state
            this.m_refOscSrc = DataDictionary["Reference Oscillator"] as IEnumParameter;
            // The `as` casts leave a field null when the entry has another type. A null here makes
            // the subscription step in InitializeValueChangedEvents throw; that is caught and
            // logged, and later subscriptions are skipped.
            this.m_refFreq = DataDictionary["Ext. FreqRef"] as FrequencyParameter;
            this.m_rfSignalInput = DataDictionary["RF Signal Input"] as IEnumParameter;

            this.m_inputCoupling = DataDictionary["Input Coupling"] as IEnumParameter;
            // External gain references are needed by GetExtGainValue and InitializeExtGainEvents.
            GetReferenceOfExtGains();

            // Restart parameter
            m_restartPendingState = false;

            //IqMeas States
            m_measuringFlag = new BooleanParameter();
            // These three flags are saved with application scope rather than measurement state.
            m_measuringFlag.Key = "Measuring Flag";
            m_measuringFlag.DefaultValue = false;
            m_measuringFlag.SaveRecallType = EnumSaveRecallType.Appl;

            this.m_powerTableUpdateNeeded = new BooleanParameter();
            this.m_powerTableUpdateNeeded.Key = "Power Table Update Needed";
            this.m_powerTableUpdateNeeded.DefaultValue = true;
            this.m_powerTableUpdateNeeded.SaveRecallType = EnumSaveRecallType.Appl;

            this.m_phaseTableUpdateNeeded = new BooleanParameter();
            this.m_phaseTableUpdateNeeded.Key = "Phase Table Update Needed";
            this.m_phaseTableUpdateNeeded.DefaultValue = true;
            this.m_phaseTableUpdateNeeded.SaveRecallType = EnumSaveRecallType.Appl;
        }

        /// <summary>
        /// True when the current UI type is multi-touch; used when registering the chip phase trace
        /// SCPI path.
        /// </summary>
        private static bool IsMultiTouchUi()
        {
            return EnumUtils.CurrentUiType == UiType.MultiTouch;
        }

        // reference to external gains
        private void GetReferenceOfExtGains()
        {
            // Missing or differently typed entries become null, which GetExtGainValue treats as 0
            // dB gain.
            m_extGainPreamp = DataDictionary["ExtGainPreampDb"] as IRelativeAmplitudeParameter;
            m_extGainMS = DataDictionary["ExtGainMsDb"] as IRelativeAmplitudeParameter;
            m_extGainBTS = DataDictionary["ExtGainBtsDb"] as IRelativeAmplitudeParameter;

            m_extGainValueSelection = DataDictionary["ExternalGainValueSelection"] as IEnumParameter;
        }

        // get the external gain value currently
        private double GetExtGainValue()
        {
            // Picks the gain that matches the selection: Preamp or Bts, with any other value
            // falling through to MS. A null selection or null gain parameter gives 0. Example:
            // selection Bts with ExtGainBtsDb at 15 returns 15, and with that parameter absent
            // returns 0.
            if (m_extGainValueSelection != null)
            {
                if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Preamp)
                {
                    if (m_extGainPreamp == null)
                        return 0.0;

                    return m_extGainPreamp.Value;
                }
                else if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Bts)
                {
                    if (m_extGainBTS == null)
                        return 0.0;
                    return m_extGainBTS.Value;
                }
                else
                {
                    if (m_extGainMS == null)
                        return 0.0;
                    return m_extGainMS.Value;
                }
            }
            return 0.0;
        }

        //Function to register ExtGain Value changed events
        private void InitializeExtGainEvents()
        {
            // Handlers are attached only when the selection exists, since each handler reads it to
            // decide whether to restart.
            if (m_extGainValueSelection != null)
            {
                if (m_extGainPreamp != null)
                {
                    m_extGainPreamp.ValueChanged += new EventHandler(this.ExtGainPreamp_ValueChanged);
                }
                if (m_extGainMS != null)
                {
                    m_extGainMS.ValueChanged += new EventHandler(this.ExtGainMs_ValueChanged);
                }

                if (m_extGainBTS != null)
                {
                    m_extGainBTS.ValueChanged += new EventHandler(this.ExtGainBts_ValueChanged);
                }
            }
        }

        /// <summary>
        /// Whenever ExtGainPreamp set to changed, abort and restart the measurement.
        /// </summary>
        private void ExtGainPreamp_ValueChanged(object sender, System.EventArgs e)
        {
            // Only a change to the selected gain restarts; changes to unselected gains leave the
            // measurement running.
            if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Preamp)
            {
                AbortAndRestart();
            }
        }

        /// <summary>
        /// Whenever ExtGainMs set to changed, abort and restart the measurement.
        /// </summary>
        private void ExtGainMs_ValueChanged(object sender, System.EventArgs e)
        {
            if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Ms)
            {
                AbortAndRestart();
            }
        }


        /// <summary>
        /// Whenever ExtGainBts set to changed, abort and restart the measurement.
        /// </summary>
        private void ExtGainBts_ValueChanged(object sender, System.EventArgs e)
        {
            if ((ExtGain)m_extGainValueSelection.Value == ExtGain.Bts)
            {
                AbortAndRestart();
            }
        }


        /// <summary>
        /// Test model entries are looked up after the test model has been initialized and
        /// collected; InitializeValueChangedEvents and ResetMacParametersOnSetup use them.
        /// </summary>
        private void GetReferenceDataObjectsForTestModel()
        {
            // Get access to any required test model data objects
            m_symbolBoundaryMs = this.DataDictionary.SafeGet<IEnumParameter>("Symbol Boundary MS");

            this.m_customActiveChListMsSymbolRate = this.DataDictionary.SafeGet<IIntParameterArray>("Custom Active Ch List Symbol Rate MS");
            this.m_customActiveChListMsCodeNumber = this.DataDictionary.SafeGet<IIntParameterArray>("Custom Active Ch List Code Number MS");
            this.m_customActiveChListMsIqPhase = this.DataDictionary.SafeGet<IEnumParameterArray>("Custom Active Ch List IQ Phase MS");
            this.m_numberOfCustomActiveChannelsMs = this.DataDictionary.SafeGet<IIntParameter>("Number Of Custom Active Channels Ms");
        }

        /// <summary>
        /// The MAC trigger is re-adjusted from the latest peak level only when the trigger is an RF
        /// burst with a relative level.
        /// </summary>
        private void AdjustRfBurstRel()
        {
            //trigger if necessary
            if (TriggerUtils.IsRfBurstRel(DataDictionary))
            {
                TriggerUtils.AdjustRfBurstRel((IMacEngine)m_macMeas, DataDictionary, m_peakLevel.Value);
            }
        }

        #region Initialize ValueChanged And Events

        /// <summary>
        /// Subscribes the setting handlers. Many settings share one handler that aborts and
        /// restarts; view, type, capture interval, IF gain, slot timing and scale settings have
        /// their own. An exception is logged and swallowed, so subscriptions after the failing one
        /// are never made.
        /// </summary>
        private void InitializeValueChangedEvents()
        {
            try
            {
                // One delegate instance shared by many parameters.
                var abortAndRestartHandler = new System.EventHandler(DoAbortAndRestart);
                m_centerFrequency.ValueChanged += abortAndRestartHandler;

                // IF Gain
                m_ifGain.ValueChanged += new EventHandler(IFGain_ValueChanged);
                // IF Gain
                m_ifGainAuto.ValueChanged += new EventHandler(IFGainAuto_ValueChanged);
                // IF Filter Shape
                m_ifFilterShape.ValueChanged += abortAndRestartHandler;
                // IF Info BW
                m_infoBw.ValueChanged += abortAndRestartHandler;
                // Internal Preamp
                m_internalPreamp.ValueChanged += abortAndRestartHandler;

                // Internal Preamp Band
                m_internalPreampBand.ValueChanged += abortAndRestartHandler;              

                // Attenuation
                m_rangeValue.ValueChanged += abortAndRestartHandler;

                // radio device
                m_device.ValueChanged += abortAndRestartHandler;

                // Meas Type
                m_measType.ValueChanged += new EventHandler(MeasType_ValueChanged);

                // Meas Method
                m_measMethod.ValueChanged += abortAndRestartHandler;

                // Scramble Code
                m_scrambleCode.ValueChanged += abortAndRestartHandler;

                // RRC Filter
                m_rrcFilterAlpha.ValueChanged += abortAndRestartHandler;
                m_rrcFilterState.ValueChanged += abortAndRestartHandler;
                m_rrcFilterAuto.ValueChanged += abortAndRestartHandler;

                // Chip Rate
                m_chipRate.ValueChanged += abortAndRestartHandler;

                // PRACH Noise Floor
                m_prachNoiseFloor.ValueChanged += abortAndRestartHandler;

                // Slot Format
                m_slotFormat.ValueChanged += abortAndRestartHandler;

                // Sync State
                m_syncStartSlot.ValueChanged += abortAndRestartHandler;
                m_syncStartSlotState.ValueChanged += abortAndRestartHandler;

                // Slot Offset
                m_slotOffset.ValueChanged += new EventHandler(SlotOffset_ValueChanged);

                // Meas Delay
                m_measDelay.ValueChanged += new EventHandler(MeasDelay_ValueChanged);

                // Meas Intvl
                m_measIntvl.ValueChanged += new EventHandler(MeasIntvl_ValueChanged);

                // PCG Length
                m_pcgLength.ValueChanged += new EventHandler(PCGLength_ValueChanged);

                // Preamble Sig
                m_preambleSignature.ValueChanged += abortAndRestartHandler;
                m_preambleSignatureAuto.ValueChanged += abortAndRestartHandler;

                // Preamble Length
                m_preambleLength.ValueChanged += abortAndRestartHandler;

                // Message Length
                m_messageLength.ValueChanged += abortAndRestartHandler;

                // Meas Offset
                m_measOffset.ValueChanged += abortAndRestartHandler;

                // Off Power Intvl
                m_offPowerIntvl.ValueChanged += abortAndRestartHandler;

                // Capture Time
                m_captureIntvl.ValueChanged += new EventHandler(CaptureIntvl_ValueChanged);
                // Interval and enum each update the other; the capture time change they cause
                // restarts through the shared handler.
                m_captureIntvlEnum.ValueChanged += new EventHandler(CaptureIntvlEnum_ValueChanged);
                m_captureTime.ValueChanged += abortAndRestartHandler;

                m_symbolBoundaryMs.ValueChanged += abortAndRestartHandler;

                // view type changed
                m_viewType.ValueChanged += new EventHandler(ViewType_ValueChanged);
                m_viewTypeNum.ValueChanged += new EventHandler(ViewTypeNum_ValueChanged);

                // Attenuation changes arrive through the factory event, wired to the restart
                // handler before the factory's own events are set up.
                AttenParamFactory.RestartAttenParameterValueChanged += abortAndRestartHandler;
                AttenParamFactory.InitializeEvents(this);

                m_rfSignalInput.ValueChanged += abortAndRestartHandler;
                m_inputCoupling.ValueChanged += abortAndRestartHandler;
                m_refOscSrc.ValueChanged += abortAndRestartHandler;
                m_refFreq.ValueChanged += abortAndRestartHandler;

                SubscribeToFrequencyChangeEvents(m_centerFrequency, m_infoBw);

                // A scale-per-division change resets the step size of the matching reference
                // value; see the handlers at the end of the Control region.
                m_displayParamGroup.XScalePerDiv_RfEnv.ValueChanged += new EventHandler(XScalePerDiv_RFEnv_ValueChanged);
                m_displayParamGroup.YScalePerDiv_RfEnv.ValueChanged += new EventHandler(YScalePerDiv_RFEnv_ValueChanged);

                m_displayParamGroup.XScalePerDiv_PhaseErr.ValueChanged += new EventHandler(XScalePerDiv_PhaseErr_ValueChanged);
                m_displayParamGroup.YScalePerDiv_PhaseErr.ValueChanged += new EventHandler(YScalePerDiv_PhaseErr_ValueChanged);

                // Diagnostic acquisition updates restart the measurement.
                m_diagDataAcqParamGroup.UpdateDiagAcqData += abortAndRestartHandler;
                InitializeExtGainEvents();
            }
            catch (Exception e)
            {
                MessageLogger.Instance.Publish("PowerStepMeas.InitializeEvents", EventLogEntryType.Error, e.ToString());
            }
        }

        /// <summary>
        /// Registers dependency rules with the resolver and calls Init last. Rules are linked by
        /// string names: each lists the names it depends on and gives its own, so
        /// XAutoScalingDepInfoRfEnv depends on XRefValueDepInfoRfEnv and XScaleDivDepInfoRfEnv. The
        /// RF envelope and phase error windows get mirrored sets under their own names. An
        /// exception is logged, leaving only the rules added before it.
        /// </summary>
        private void InitializeDR()
        {
            var dataContainer = (IDataContainer)this;
            var dataDictionary = dataContainer.DataDictionary;

            try
            {
                DependencyResolver.Add(new RecallEventDepInfo(this.DataDictionary));

                DependencyResolver.Add(new HsdpaEnableDepInfo(this.DataDictionary));

                DependencyResolver.Add(new UsedCaptureTimeDepInfo(this.DataDictionary));

                // Display Control
                DependencyResolver.Add(new XRefValueDepInfo(DataDictionary,
                    NameStringDisplay.XRefValue_RFEnv, NameStringDisplay.XRefPosition_RFEnv,  NameStringDisplay.XAutoScale_RFEnv, NameStringTimeFreq.CaptureTime,
                    new string[] { "XRefPosDepInfoRfEnv", "XAutoScalingDepInfoRfEnv", "CaptureTimeDepInfoRfEnv"}, "XRefValueDepInfoRfEnv"));

                DependencyResolver.Add(new XScaleDivDepInfo(DataDictionary, NameStringDisplay.XScalePerDiv_RFEnv,  NameStringDisplay.XAutoScale_RFEnv, NameStringTimeFreq.CaptureTime,
                    new string[] { "XAutoScalingDepInfoRfEnv", "CaptureTimeDepInfoRfEnv" }, "XScaleDivDepInfoRfEnv"));

                DependencyResolver.Add(new XRefPosDepInfoRfEnv(m_xRefPos_RfEnv));

                DependencyResolver.Add(new XAutoScalingDepInfo(DataDictionary,
                    NameStringDisplay.XRefValue_RFEnv, NameStringDisplay.XScalePerDiv_RFEnv,  NameStringDisplay.XAutoScale_RFEnv, NameStringTimeFreq.CaptureTime,
                    new string[] { "XRefValueDepInfoRfEnv", "XScaleDivDepInfoRfEnv" }, "XAutoScalingDepInfoRfEnv"));

                DependencyResolver.Add(new CaptureTimeDepInfo(DataDictionary, NameStringDisplay.XScalePerDiv_RFEnv,  NameStringDisplay.XAutoScale_RFEnv, NameStringTimeFreq.CaptureTime, "CaptureTimeDepInfoRfEnv"));

                DependencyResolver.Add(new XRefValueDepInfo(DataDictionary,
                    NameStringDisplay.XRefValue_PhaseErr, NameStringDisplay.XRefPosition_PhaseErr,  NameStringDisplay.XAutoScale_PhaseErr, NameStringTimeFreq.CaptureTime,
                    new string[] { "XRefPosDepInfoPhaseErr", "XAutoScalingDepInfoPhaseErr", "CaptureTimeDepInfoPhaseErr" }, "XRefValueDepInfoPhaseErr"));

                DependencyResolver.Add(new XScaleDivDepInfo(DataDictionary, NameStringDisplay.XScalePerDiv_PhaseErr,  NameStringDisplay.XAutoScale_PhaseErr, NameStringTimeFreq.CaptureTime,
                    new string[] { "XAutoScalingDepInfoPhaseErr", "CaptureTimeDepInfoPhaseErr" }, "XScaleDivDepInfoPhaseErr"));

                DependencyResolver.Add(new XRefPosDepInfoPhaseErr(m_xRefPos_PhaseErr));

                DependencyResolver.Add(new XAutoScalingDepInfo(DataDictionary,
                    NameStringDisplay.XRefValue_PhaseErr, NameStringDisplay.XScalePerDiv_PhaseErr,  NameStringDisplay.XAutoScale_PhaseErr, NameStringTimeFreq.CaptureTime,
                    new string[] { "XRefValueDepInfoPhaseErr", "XScaleDivDepInfoPhaseErr" }, "XAutoScalingDepInfoPhaseErr"));

                DependencyResolver.Add(new CaptureTimeDepInfo(DataDictionary, NameStringDisplay.XScalePerDiv_PhaseErr,  NameStringDisplay.XAutoScale_PhaseErr, NameStringTimeFreq.CaptureTime, "CaptureTimeDepInfoPhaseErr"));

                // RF Envelop
                DependencyResolver.Add(new YRefValueRfEnvDepInfo(m_yRefValue_RfEnv, m_yScalePerDiv_RfEnv, m_yRefPos_RfEnv, m_yAutoScale_RfEnv, m_peakLevel, m_measRestartedRfEnv));
                // The RF envelope Y rules take the peak level readback and the RF envelope restart
                // flag set in OnSetup.
                DependencyResolver.Add(new YScaleDivRfEnvDepInfo(m_yAutoScale_RfEnv, m_yScalePerDiv_RfEnv));
                DependencyResolver.Add(new YRefPosRfEnvDepInfo(m_yRefPos_RfEnv));
                DependencyResolver.Add(new YAutoScalingRfEnvDepInfo(m_yRefValue_RfEnv, m_yScalePerDiv_RfEnv, m_yRefPos_RfEnv, m_yAutoScale_RfEnv, m_peakLevel));
                DependencyResolver.Add(new YMaxRfEnvDepInfo(m_peakLevel));

                // Phase Control
                DependencyResolver.Add(new YRefValuePhaseDepInfo(m_yRefValue_PhaseErr));
                // The phase window Y rules mirror the envelope ones but use the peak phase and the
                // phase restart flag.
                DependencyResolver.Add(new YScaleDivPhaseDepInfo(m_yRefValue_PhaseErr, m_yScalePerDiv_PhaseErr, m_yRefPos_PhaseErr, m_yAutoScale_PhaseErr, m_peakPhase, m_measRestartedPhase));
                DependencyResolver.Add(new YRefPosPhaseDepInfo(m_yRefPos_PhaseErr));
                DependencyResolver.Add(new YAutoScalingPhaseDepInfo(m_yRefValue_PhaseErr, m_yScalePerDiv_PhaseErr, m_yRefPos_PhaseErr, m_yAutoScale_PhaseErr, m_peakPhase));
                DependencyResolver.Add(new YMaxPhaseDepInfo(m_peakPhase));

                // Center Freq Gain Update
                DependencyResolver.Add(new CenterFreqIqMeasDepInfo(m_centerFrequency, m_infoBw));


                // Tracing is turned off and the shared data object lock becomes the resolver's
                // state lock before the platform rules are added.
                DependencyResolver.TracingOff();
                DependencyResolver.StateLock = DataObject.SyncRoot;

                DependencyResolver.Add(new InfoBwDepInfo(dataDictionary));
                DependencyResolver.Add(new InfoBwTypeDepInfo(dataDictionary));
                DependencyResolver.Add(new PreAdcFilterBwDepInfo(dataDictionary));
                DependencyResolver.Add(new PreAdcFilterOnOffDepInfo(dataDictionary));
                DependencyResolver.Add(new RefOscDepInfo(dataDictionary));
                DependencyResolver.Add(new ExtFreqRefDepInfo(dataDictionary));

                // for internal preamp
                DependencyResolver.Add(new InternalPreampOnOffDepInfo(this.DataDictionary));
                DependencyResolver.Add(new InternalPreampBandDepInfo(this.DataDictionary));

                // The attenuation rules get two separate lists of rule types they depend on.
                AttenParamFactory.AddAttenDepInfos(dataDictionary, DependencyResolver, m_infoBw,
                    new System.Type[] {
                            typeof(CenterFreqIqMeasDepInfo),
                            typeof(InfoBwDepInfo),
                            typeof(InternalPreampOnOffDepInfo),}
                    , new System.Type[] {
                            typeof(CenterFreqIqMeasDepInfo),
                            typeof(InfoBwDepInfo),
                            typeof(ElecAttenOnDepInfo)});

                AttenParamFactory.AddAttenAbortAndRestartDepInfos(dataDictionary, DependencyResolver, this, false);

                // Front-end gain rules, and the link between TotalAtten validity and RangeInDbm,
                // are added only on hardware with front-end gain.
                if (IoUtils.FeGainAvailable())
                {
                    FeGainStateFactory.AddFeGainDepInfo(dataDictionary, DependencyResolver);
                    FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(dataDictionary, DependencyResolver, this);
                    // Relationship Between Validity Of TotalAtten Adn RangeInDbm
                    DependencyResolver.Add(new RangeDepInfoForFeGain(this.DataDictionary));
                }

                m_markerParamGroup.Initialize(_dataDictionary, DependencyResolver);
                // Relationship Between IFGainAuto_VS_IFGain
                DependencyResolver.Add(new IfGainAutoManDepInfo(m_ifGainAuto));
                // IF gain state depends on its auto mode, total attenuation, internal preamp,
                // center frequency and info bandwidth.
                DependencyResolver.Add(new IfGainStateDepInfo(m_ifGain, m_ifGainAuto, DataDictionary.SafeGet<IRelativeAmplitudeParameter>("TotalAtten"), m_internalPreamp, m_centerFrequency, m_infoBw));

                DependencyResolver.Add(new IsBandZeroDepInfo(this.DataDictionary, m_infoBw,
                    new System.Type[] { typeof(CenterFreqIqMeasDepInfo), 
                            typeof(InfoBwDepInfo)
                    }));

                DependencyResolver.Add(new MeasIntvlSlotPhaseDepInfo(this.DataDictionary, "Meas Intvl Slot Phase"));
                DependencyResolver.Add(new TransientPeriodDepInfo(this.DataDictionary, "Transient Period"));

                DependencyResolver.Add(new MeasTypeDepInfo(this.DataDictionary, "Meas Type"));
                DependencyResolver.Add(new MeasMethodDepInfo(this.DataDictionary, "Meas Method"));
                var autoSwitch = new string[] { "RRCFilterStateDepInfo" };
                // The RRC filter auto switch drives RRCFilterStateDepInfo by name.
                DependencyResolver.Add(new AutoSwitchDepInfo(m_rrcFilterAuto, autoSwitch, "RRCFilterAutoDepInfo"));
                DependencyResolver.Add(new RRCFilterStateDepInfo(DataDictionary, "RRC Filter State"));

                // Rule types the low-band switch bypass rule depends on.
                System.Type[] imDepInfoDependency = new System.Type[]{
                                    typeof(InternalPreampOnOffDepInfo),
                                    typeof(InternalPreampBandDepInfo),
                                    typeof(CenterFreqIqMeasDepInfo),
                                    typeof(InfoBwDepInfo)};

                MicrowavePathStateUtility.AddMACSpecificDepInfos(
                    DependencyResolver,
                    this,
                    null,
                    true,
                    true,
                    new LowBandSwitchBypassDepInfo(DataDictionary, imDepInfoDependency));

                // Rule types whose changes abort and restart through
                // GeneralAbortAndRestartDepInfo, which is added last before Init.
                List<System.Type> AbAndReDepInfo = new List<System.Type>(new System.Type[] { 
                    typeof(HsdpaEnableDepInfo),
                    typeof(TriggerRestartDepInfo),
                    typeof(MicrowavePathControlDepInfo),
                    typeof(MeasIntvlSlotPhaseDepInfo),
                    typeof(TransientPeriodDepInfo),
                });

                AmplitudeCorrectionUtilities.AddDepInfos(MeasConfig, (IMeasurement)this, DependencyResolver);

                DependencyResolver.Add(new ScpiViewSwitchDepInfo(this.DataDictionary.SafeGet<IParameter>(NameStringDisplay.ViewType), "ScpiViewSwitchDepInfo"));

                // mapping viewtype enum to trace name
                var nameTable = new System.Collections.Generic.Dictionary<Enum, string>();
                // Maps each view enum to its display trace name for the view switch rule, which
                // depends on ScpiViewSwitchDepInfo.
                nameTable.Add(EnumViewType.SlotPower, "Slot Power");
                nameTable.Add(EnumViewType.PRACHPower, "PRACH Power");
                nameTable.Add(EnumViewType.SlotPhase, "Slot Phase");
                nameTable.Add(EnumViewType.SlotPhasePower, "Slot Phase Pwr Graph");

                DependencyResolver.Add(new WpfSimpleViewSwitchDepInfo(this.DataDictionary, new string[] { "ScpiViewSwitchDepInfo" })
                {
                    Measinfo = MeasurementInfo,
                    ViewSwitchDataKey = NameStringDisplay.ViewType,
                    ViewNameTable = nameTable
                });

                DependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, AbAndReDepInfo.ToArray()));

                // Init runs after every rule has been added.
                DependencyResolver.Init();
            }
            catch (Exception e)
            {
                MessageLogger.Instance.Publish("PowerStepMeas.InitializeDR", EventLogEntryType.Error, e.ToString());
            }
        }
        #endregion


        #region Measurements

        /// <summary>
        /// Creates and adds the parameter groups defined by derived measurements to the
        /// current measurement.
        /// </summary>
        protected virtual void CreateParameterGroups()
        {
            // Create the standard parameter groups
            CreateStandardParameterGroups();

            // Groups are gathered into m_paramGroups after creation, then each is connected to
            // SCPI and recall.
            AddGroupsToTable();

            // Now connect all of the parameter groups.
            foreach (object obj in m_paramGroups.Values)
            {
                // The cast cannot fail for entries from AddGroupsToTable, which stores only
                // DataGroup subclasses.
                DataGroup group = (DataGroup)obj;
                string name = group.Name;
                group.ConnectScpi(ScpiExtender);
                group.ConnectRecall();
            }

            // The diagnostic acquisition source is set to the microwave path and RF input.
            m_diagDataAcqParamGroup.PhysicsSourceLocationType = BriroDor.MAC.PhysicsEnums.LocationType.Microwave;
            m_diagDataAcqParamGroup.SignalInput = Types.SignalInput.Rf;
        }

        /// <summary>
        /// Creates the parameter groups for this measurement.  If new param groups are added
        /// to this measurement then the derived CreateParameterGroups method must be overridden
        /// to create and add the new param groups.
        /// </summary>
        protected virtual void CreateStandardParameterGroups()
        {
            // Each group field must be assigned here, because AddGroupsToTable reads the fields by
            // reflection and reading Name on a null group throws.
            m_timeFreqParamGroup = new ParamGroupTimeFreq(DataDictionary);
            m_ifParamGroup = new ParamGroupIF(DataDictionary);
            m_displayParamGroup = new ParamGroupDisplay(_dataDictionary);

            m_dataAcqParamGroup = new ParamGroupDataAcq();
            m_traceParamGroup = new ParamGroupTrace();

            m_markerParamGroup = new ParamGroupMarker(this);

            m_diagDataAcqParamGroup = new ParamGroupDiagAcq(ScpiName);

            // Read/fetch handling with 17 results, answered by UpdateMeasReadFetchData.
            _measReadFetch = new MeasReadFetch(ScpiName, NUMBER_OF_SCPI_RESULTS, true, new MeasReadFetch.ListValueQueryDelagate(this.UpdateMeasReadFetchData));

            //Fe Gain
            StateFactoryManager manager = new StateFactoryManager(DataDictionary, ScpiExtender);
            // State factories add their parameters through the manager; the front-end gain and
            // adapter entries read at the end are looked up after all factories are added.
            manager.Add(new FeGainStateFactory(_dataDictionary), true);

            //create the ParamGroup and parameter events
            manager.Add(new TriggerParamFactory(DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ,
                new TriggerSource[1], PeriodTrigSyncSource.Trigger1, false, true, false), true);

            // Trigger events and dependency rules are set up right after the trigger factory is
            // added.
            _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);
            TriggerDepFactory.AddDeps(DependencyResolver, DataDictionary, true, true, true, true);

            //Preselector
            manager.Add(new PreselectorParamStateFactory(DataDictionary), true);
            _preselectorEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

            //Attenuation
            manager.Add(new AttenParamFactory(_dataDictionary), true);
            // Both the default and the current value are forced off, so a preset does not turn
            // mechanical attenuation auto back on.
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;

            //Microwave path implemented
            manager.Add(new MicrowavePathStateFactory(DataDictionary), true);

            m_FeGain = this.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("FrontEnd Gain");
            m_FeGainMode = this.DataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");

            m_MPAdapterPreamp = this.DataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Preamp");
        }

        /// <summary>
        /// Finds each private or other non-public instance field of the runtime type whose type
        /// derives from DataGroup and stores its value by group name. A later group with the same
        /// name replaces an earlier one, and a field declared exactly as DataGroup is skipped by
        /// IsSubclassOf.
        /// </summary>
        protected void AddGroupsToTable()
        {
            Type select = GetType();
            FieldInfo[] fields = select.GetFields(BindingFlags.Instance | BindingFlags.NonPublic);
            Type dataGroup = typeof(DataGroup);
            foreach (FieldInfo f in fields)
            {
                Type fieldType = f.FieldType;
                if (fieldType.IsSubclassOf(dataGroup))
                {
                    DataGroup group = (DataGroup)f.GetValue(this);
                    m_paramGroups[group.Name] = group;
                }
            }
        }
        /// <summary>
        /// Copies every setting the MAC needs from the parameters; OnSetup calls it before the
        /// setup assistant runs. An exception is logged and swallowed, leaving the MAC with the
        /// settings applied up to that point, and setup continues.
        /// </summary>
        private void ResetMacParametersOnSetup()
        {
            try
            {
                // input/output
                InputOutputUtility.SetOutputValues(this._dataDictionary, m_macMeas);

                m_macMeas.CenterFrequency = m_centerFrequency.Value;
                m_macMeas.MechAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten").Value;
                m_macMeas.ElecAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten").Value;

                // Stored for the next AutoFeGain call.
                m_useMPAdapter = DataDictionary.SafeGet<IBooleanParameter>("Multiport Adapter Used").Value;
                MPAdapterGlobalInputPort = (MultiportAdapterInputPort)DataDictionary.SafeGet<IEnumParameter>("Multiport Adapter Input Port").Value;

                m_macMeas.HsdpaEnabled = DataDictionary.SafeGetValue<bool>("Hsdpa Enable");
                // The electrical attenuator is bypassed when its state is off.
                if (DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State").Value)
                    m_macMeas.ElecAttBypass = false;
                else
                    m_macMeas.ElecAttBypass = true;

                // Microwave path states
                m_macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(this.DataDictionary);
                m_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(this.DataDictionary);

                // External gain is sent as negative attenuation: a selected gain of 10 dB becomes
                // -10 dB.
                m_macMeas.ExternalAtten = -GetExtGainValue();

                // Preamp off gives Off; on with band Low gives LowBand; on with any other band
                // gives FullBand.
                if (m_internalPreamp.Value)
                {
                    if (m_internalPreampBand.Value.Equals(PreampBand.Low))
                    {
                        m_macMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.LowBand;
                    }
                    else
                    {
                        m_macMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.FullBand;
                    }
                }
                else
                {
                    m_macMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.Off;
                }

                m_macMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(DataDictionary, true);
                m_macMeas.IFBW = m_infoBw.Value;
                m_macMeas.FilterShape = (BriroDor.MAC.PhysicsEnums.RBWType)m_ifFilterShape.Value;
                m_macMeas.PreFilterEnable = BriroDor.MAC.PhysicsEnums.PreFilterEnable.Off;
                // The pre-filter is off with a fixed 10 MHz bandwidth, and ADC dither is sent as
                // off whatever m_adcDither holds.
                m_macMeas.PreFilterBW = 10e6;
                m_macMeas.AcquisitionTime = m_captureTime.Value;
                m_macMeas.ADCDither = BriroDor.MAC.PhysicsEnums.AdcDither.Off;

                // IF gain on sends the maximum IF gain from the platform database; off sends 0 dB.
                if (m_ifGain.Value)
                {
                    var platformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

                    m_macMeas.IFGain = platformDatabase.SafeGet<double>("MaxIfGainInDb");
                }
                else
                {
                    m_macMeas.IFGain = 0.0;
                }

                m_macMeas.TimeCorrections = (MAC.MiscEnums.OnOff)DataDictionary.SafeGet<IEnumParameter>(NameStringIF.IFFlatnessOnOff).Value;

                // A peak level outside -900 to 30, such as the -999 default, selects the trigger
                // setup without a peak; otherwise the peak is passed in. Example: a peak of -20
                // takes the second branch.
                if (m_peakLevel == null || m_peakLevel.Value < -900.0 || m_peakLevel.Value > 30)
                {
                    TriggerUtils.SetMacParameters(m_macMeas, DataDictionary);
                }
                else
                {
                    TriggerUtils.SetMacParameters(m_macMeas, DataDictionary, m_peakLevel.Value);
                }

                // acquisition set-up
                m_macMeas.DataSourceLocationType = m_diagDataAcqParamGroup.PhysicsSourceLocationType;
                m_macMeas.DataSourceLocation = m_diagDataAcqParamGroup.PhysicsSourceLocation;
                m_macMeas.DataSourceSimulationType = m_diagDataAcqParamGroup.SimulationType;

                // Measurement control settings
                m_macMeas.MeasType = (BriroDor.MAC.PowerStep.MeasTypeEnum)m_measType.Value;
                m_macMeas.MeasMethod = (BriroDor.MAC.PowerStep.MeasMethodEnum)m_measMethod.Value;
                m_macMeas.UplinkLongScramblingCodeNumber = m_scrambleCode.Value;
                m_macMeas.RRCFilterAlpha = m_rrcFilterAlpha.Value;
                m_macMeas.SkipRxFilter = !m_rrcFilterState.Value;
                m_macMeas.SignalChipRate = (float)m_chipRate.Value;
                m_macMeas.SyncStartSlot = m_syncStartSlot.Value;
                m_macMeas.SyncStartSlotState = m_syncStartSlotState.Value;
                m_macMeas.SlotFormat = (BriroDor.MAC.PowerStep.SlotFormatEnum)m_slotFormat.Value;
                m_macMeas.SlotOffset = m_slotOffset.Value;
                m_macMeas.MeasDelay = m_measDelay.Value;
                m_macMeas.MeasInterval = m_measIntvl.Value;
                m_macMeas.PCGLength = m_pcgLength.Value;
                // Auto signature sends 16, one above the manual range of 0 to 15; manual sends the
                // chosen signature.
                if (m_preambleSignatureAuto.Value)
                {
                    m_macMeas.PreambleSignature = NUM_OF_MEAS_TRACES;
                }
                else
                {
                    m_macMeas.PreambleSignature = m_preambleSignature.Value;
                }
                m_macMeas.PreambleLength = m_preambleLength.Value;
                m_macMeas.MessageLength = m_messageLength.Value;
                m_macMeas.MeasOffset = m_measOffset.Value;
                m_macMeas.OffPowerInterval = m_offPowerIntvl.Value;
                m_macMeas.PrachNoiseFloor = m_prachNoiseFloor.Value;
                m_macMeas.FeGain = m_FeGain.Value;
                m_macMeas.FeGainMode = (ManualAutoOff)m_FeGainMode.Value;

                // Symbol Boundary
                TestModelWcdmaMsType testMode = (TestModelWcdmaMsType)m_symbolBoundaryMs.Value;
                // The custom active flag is fixed at Auto, so with an Auto symbol boundary the
                // inner test always holds and mode 0 is set. Any other boundary sets mode 9 along
                // with the QPSK custom active flags from the test model.
                AutoMan enableCustomActiveFlag = AutoMan.Auto;
                // Only QPSK logic now

                if (testMode == TestModelWcdmaMsType.Auto)
                {
                    if (enableCustomActiveFlag == AutoMan.Auto)
                    {
                        m_macMeas.ActiveIDMode = 0;
                    }
                }
                else
                {
                    m_macMeas.ActiveIDMode = 9;
                    m_macMeas.ActiveFlagUserEntryV = m_testModelWcdma.GetCustomActiveFlagUserEntryV(false, (int)ModulationTypeUsedWcdma.QPSK);
                }

                // Half-slot mode, judged from the slot phase measurement interval, sets an EVM
                // length of 1280 chips; otherwise -1 is sent.
                if (!PowerStepMeasUtils.IsHalfslotMode(m_measIntvlSlotPhase.Value))
                {
                    m_macMeas.EvmLengthInChips = -1;
                }
                else
                {
                    m_macMeas.EvmLengthInChips = 1280;
                }

                // Exclude turns on EVM without head and tail; Include turns it off.
                if ((TransientType)m_transientPeriod.Value == TransientType.Exclude)
                {
                    m_macMeas.CalculateEVMWithoutHeadAndTail = true;
                }
                else
                {
                    m_macMeas.CalculateEVMWithoutHeadAndTail = false;
                }

                // To configure Transmit chain LO settings
                m_macMeas.LOMode = LOModeUtilities.LOModeForDemodMeas(_dataDictionary, PhaseNoiseOpt.ResolutionBandwidthHigh);           

            }
            catch (Exception e)
            {
                MessageLogger.Instance.Publish("PowerStepMeas.ResetMacParametersOnSetup", EventLogEntryType.Error, e.ToString());
            }

        }

        // Handle the ReadFeature's ListVaue query delegate
        // The index is inserted by the manual query handlers in the front panel
        private ListValue UpdateMeasReadFetchData(int index)
        {
            // Returns the list for a read/fetch index. Indices 0, 2, 7 and 8 copy the current
            // generator trace into the preallocated buffer and store it in the matching parameter;
            // index 1 rebuilds the six-value summary; 3 to 6 and 9 to 17 return stored result
            // lists. Any other index returns null.
            switch (index)
            {
                case 0:     // IqRaw Data
                    m_IqRawDataTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_resultsGenerator.IqRawData, m_IqRawData_Copy);
                    return m_IqRawDataTrace.Value;
                case 1:     // MeasureRead Data
                    m_scpiIndex1.Value = new ListValue(GetScpiIndex1Result());
                    return m_scpiIndex1.Value;
                case 2:
                    m_RfEnvelopeTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_resultsGenerator.RfEnvelopeTrace, m_RfEnvelopeTrace_Copy);
                    return m_RfEnvelopeTrace.Value;
                case 3:
                    return m_slotAbsResults.Value;
                case 4:
                    return m_prachPowerResults.Value;
                case 5:
                    return m_slotDeltaResults.Value;
                case 6:
                    return m_slotRelResults.Value;

                case 7:
                    this.m_PhaseTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_resultsGenerator.PhaseTrace, m_PhaseTrace_Copy);
                    return this.m_PhaseTrace.Value;

                case 8:
                    this.m_PhaseBestFitTrace.Value = ListValueUtil.CopyAndGetSAListValue(m_resultsGenerator.PhaseBestFitTrace, m_PhaseBestFitTrace_Copy);
                    return this.m_PhaseBestFitTrace.Value;

                case 9:
                    return m_slotPhaseDisconResults.Value;
                case 10:
                    return m_slotPhaseErrResults.Value;
                case 11:
                    return m_rmsEvmResults.Value;
                case 12:
                    return m_rmsMagErrResults.Value;
                case 13:
                    return m_rmsPhaseErrResults.Value;
                case 14:
                    return m_iqOffsetResults.Value;
                case 15:
                    return m_freqErrResults.Value;
                case 16:
                    return m_activeChannelListResults.Value;
                case 17:
                    return m_numOfActiveChannelsInEachSlot.Value;
                default: return null;
            }
        }

        /// <summary>
        /// Six values in fixed order: number of slots, PRACH preambles, PRACH messages, first slot
        /// number, sync slot format used and detected preamble signature; only the fourth comes
        /// from this class's own parameter.
        /// </summary>
        private double[] GetScpiIndex1Result()
        {
            double[] retArray = { m_resultsGenerator.NumberOfSlots.Value,
                                  m_resultsGenerator.NumberOfPrachPreamble.Value,
                                  m_resultsGenerator.NumberOfPrachMessage.Value,
                                  m_firstSlotNumber.Value,
                                  m_resultsGenerator.SyncSlotFormatUsed.Value,
                                  m_resultsGenerator.DetectedPreambleSignature.Value
                              };
            return retArray;
        }

        #endregion


        #region Control
        /// <summary>
        /// Maps the view to its number, with SlotPower and unknown views as 1, SlotPhase 2,
        /// PRACHPower 3 and SlotPhasePower 4, then restarts.
        /// </summary>
        private void ViewType_ValueChanged(object sender, EventArgs e)
        {
            switch ((EnumViewType)m_viewType.Value)
            {
                case EnumViewType.SlotPower:                    // SlotPower
                default:
                    m_viewTypeNum.Value = 1;
                    break;
                case EnumViewType.PRACHPower:                     // PrachPower
                    m_viewTypeNum.Value = 3;
                    break;
                case EnumViewType.SlotPhase:                    // Slot Phase
                    m_viewTypeNum.Value = 2;
                    break;
                case EnumViewType.SlotPhasePower:               // Slot Phase Power
                    m_viewTypeNum.Value = 4;
                    break;
            }

            AbortAndRestart();
        }

        /// <summary>
        /// Maps the number back to a view, writing only when it differs, so the echo from
        /// ViewType_ValueChanged finds a view that already matches. Numbers other than 2 to 4
        /// select SlotPower.
        /// </summary>
        private void ViewTypeNum_ValueChanged(object sender, EventArgs e)
        {
            switch (m_viewTypeNum.Value)
            {
                case 1:     // Power View
                default:
                    if ((EnumViewType)m_viewType.Value != EnumViewType.SlotPower)
                    {
                        m_viewType.Value = EnumViewType.SlotPower;      // SlotPower
                    }
                    break;
                case 2:     // Phase View
                    if ((EnumViewType)m_viewType.Value != EnumViewType.SlotPhase)
                    {
                        m_viewType.Value = EnumViewType.SlotPhase;
                    }
                    break;
                case 3:     // PRACH View
                    if ((EnumViewType)m_viewType.Value != EnumViewType.PRACHPower)
                    {
                        m_viewType.Value = EnumViewType.PRACHPower;
                    }
                    break;
                case 4:     // Power and Phase View
                    if ((EnumViewType)m_viewType.Value != EnumViewType.SlotPhasePower)
                    {
                        m_viewType.Value = EnumViewType.SlotPhasePower;
                    }
                    break;
            }

            AbortAndRestart();
        }

        /// <summary>
        /// The measurement type chooses the view; SlotPhase keeps SlotPhasePower when it is already
        /// shown, and other types replace the view outright.
        /// </summary>
        private void MeasType_ValueChanged(object sender, EventArgs e)
        {
            switch ((BriroDor.MAC.PowerStep.MeasTypeEnum)m_measType.Value)
            {
                case BriroDor.MAC.PowerStep.MeasTypeEnum.SlotPower:
                default:
                    m_viewType.Value = EnumViewType.SlotPower;
                    break;
                case BriroDor.MAC.PowerStep.MeasTypeEnum.PRACHPower:
                    m_viewType.Value = EnumViewType.PRACHPower;
                    break;
                case BriroDor.MAC.PowerStep.MeasTypeEnum.SlotPhase:
                    if ((EnumViewType)m_viewType.Value != EnumViewType.SlotPhasePower)
                    {
                        m_viewType.Value = EnumViewType.SlotPhase;
                    }
                    break;
            }

            AbortAndRestart();
        }

        // handing for beyond requirement
        private void IFGain_ValueChanged(object sender, System.EventArgs e)
        {
            AbortAndRestart();
        }

        private void IFGainAuto_ValueChanged(object sender, System.EventArgs e)
        {
            AbortAndRestart();
        }

        // Capture Time
        private void CaptureIntvl_ValueChanged(object sender, System.EventArgs e)
        {
            // Truncates the interval to whole frames: 1, 2 and 8 map to 10, 20 and 80 ms, and 4 or
            // any other value to 40 ms. Example: 3 becomes 40 ms and FourFrames, and the enum
            // handler then writes 4 back to the interval.
            int intervalFrames = (int)m_captureIntvl.Value;
            switch (intervalFrames)
            {
                case 1:
                    m_captureTime.Value = 0.01;
                    m_captureIntvlEnum.Value = CaptureIntervalEnum.OneFrame;
                    break;
                case 2:
                    m_captureTime.Value = 0.02;
                    m_captureIntvlEnum.Value = CaptureIntervalEnum.TwoFrames;
                    break;
                case 4:
                default:
                    m_captureTime.Value = 0.04;
                    m_captureIntvlEnum.Value = CaptureIntervalEnum.FourFrames;
                    break;
                case 8:
                    m_captureTime.Value = 0.08;
                    m_captureIntvlEnum.Value = CaptureIntervalEnum.EightFrames;
                    break;
            }

            // Coupled Marker X Value
            for (int i = 0; i < 12; i++)
            {
                // Each of the 12 marker X values steps by one tenth of the capture time, 4 ms for
                // 40 ms, with a fine knob step of 1 microsecond.
                MarkerPG.MarkerXValue[i].RpgProvider = new LinearSequenceProvider(1e-6);
                MarkerPG.MarkerXValue[i].StepProvider = new LinearSequenceProvider(m_captureTime.Value / 10);
            }

            AbortAndRestart();
        }

        private void CaptureIntvlEnum_ValueChanged(object sender, System.EventArgs e)
        {
            // Enum back to a frame count; an unknown member gives 4.
            switch ((CaptureIntervalEnum)m_captureIntvlEnum.Value)
            {
                case CaptureIntervalEnum.OneFrame:
                    m_captureIntvl.Value = 1;
                    break;
                case CaptureIntervalEnum.TwoFrames:
                    m_captureIntvl.Value = 2;
                    break;
                case CaptureIntervalEnum.FourFrames:
                default:
                    m_captureIntvl.Value = 4;
                    break;
                case CaptureIntervalEnum.EightFrames:
                    m_captureIntvl.Value = 8;
                    break;
            }
        }

        // Slot Offset
        private void SlotOffset_ValueChanged(object sender, System.EventArgs e)
        {
            // In single mode with clean results, the new value goes to the MAC and slot power is
            // recomputed from held data without a new acquisition; otherwise it waits for the next
            // setup.
            if (ContinuousMode.Value == false && IsDirty.Value == false)
            {
                m_macMeas.SlotOffset = m_slotOffset.Value;
                m_resultsGenerator.GoPostProcSlotPower();
            }
        }

        // Meas Delay & Meas Interval range check
        private void MeasDelay_ValueChanged(object sender, EventArgs e)
        {
            // Delay is capped at PCG length minus interval. Example: PCG 2560 and interval 2368
            // cap delay at 192, so a request of 300 becomes 192 with a warning.
            if (m_measDelay.Value > m_pcgLength.Value - m_measIntvl.Value)
            {
                m_measDelay.Value = m_pcgLength.Value - m_measIntvl.Value;
                if (m_messageService != null)
                {
                    m_messageService.PostWarningMsg(ScpiStatusNumber.ScpiErrorValueAdjused,
                        ApplicationResourceHelper.GetResourceManager(CommonResources.NumberBoundToLimit), CommonResources.NumberBoundToLimit);
                }
            }

            if (ContinuousMode.Value == false && IsDirty.Value == false)
            {
                m_macMeas.MeasDelay = m_measDelay.Value;
                m_resultsGenerator.GoPostProcSlotPower();
            }
        }

        private void MeasIntvl_ValueChanged(object sender, EventArgs e)
        {
            // Interval is capped at PCG length minus delay: with PCG 2560 and delay 96, a request
            // of 3000 becomes 2464.
            if (m_measIntvl.Value > m_pcgLength.Value - m_measDelay.Value)
            {
                m_measIntvl.Value = m_pcgLength.Value - m_measDelay.Value;
                if (m_messageService != null)
                {
                    m_messageService.PostWarningMsg(ScpiStatusNumber.ScpiErrorValueAdjused,
                        ApplicationResourceHelper.GetResourceManager(CommonResources.GroupboundToLimit), CommonResources.GroupboundToLimit);
                }
            }

            if (ContinuousMode.Value == false && IsDirty.Value == false)
            {
                m_macMeas.MeasInterval = m_measIntvl.Value;
                m_resultsGenerator.GoPostProcSlotPower();
            }
        }

        // PCG Length
        private void PCGLength_ValueChanged(object sender, EventArgs e)
        {
            // PCG length is raised back to delay plus interval when set below it: delay 96 and
            // interval 2368 turn 2000 into 2464.
            if (m_pcgLength.Value < m_measDelay.Value + m_measIntvl.Value)
            {
                m_pcgLength.Value = m_measDelay.Value + m_measIntvl.Value;
                if (m_messageService != null)
                {
                    m_messageService.PostWarningMsg(ScpiStatusNumber.ScpiErrorValueAdjused,
                        ApplicationResourceHelper.GetResourceManager(CommonResources.PcgLengthAdjust), CommonResources.PcgLengthAdjust);
                }
            }

            if (ContinuousMode.Value == false && IsDirty.Value == false)
            {
                m_macMeas.PCGLength = m_pcgLength.Value;
                m_resultsGenerator.GoPostProcSlotPower();
            }
        }

        // WaveForm X Limit
        private void XScalePerDiv_RFEnv_ValueChanged(object sender, EventArgs e)
        {
            // The reference value steps by one division, following the current scale per division.
            m_displayParamGroup.XRefValue_RfEnv.StepProvider = new LinearSequenceProvider(m_displayParamGroup.XScalePerDiv_RfEnv.Value);    
        }

        private void YScalePerDiv_RFEnv_ValueChanged(object sender, EventArgs e)
        {
            m_displayParamGroup.YRefValue_RfEnv.StepProvider = new LinearSequenceProvider(m_displayParamGroup.YScalePerDiv_RfEnv.Value);
        }

        private void XScalePerDiv_PhaseErr_ValueChanged(object sender, EventArgs e)
        {
            m_displayParamGroup.XRefValue_PhaseErr.StepProvider = new LinearSequenceProvider(m_displayParamGroup.XScalePerDiv_PhaseErr.Value);
        }

        private void YScalePerDiv_PhaseErr_ValueChanged(object sender, EventArgs e)
        {
            m_displayParamGroup.YRefValue_PhaseErr.StepProvider = new LinearSequenceProvider(m_displayParamGroup.YScalePerDiv_PhaseErr.Value);
        }
        #endregion


        #region Event Handling

        /// <summary>
        /// An event handler that gets called once the system is informed the measurement
        /// is presetting.  The code should set whatever is needed for the presetting
        /// event, including the states of the various SCPI commands.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);

            // For EXA, we need to set the state of ElectricalAttenState
            IBooleanParameter electricalAttenState = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            electricalAttenState.Enabled = true;
        }

        /// <summary>
        /// Framework override to handle any specific operations needed at this point.
        /// </summary>
        protected override void SwappedIn()
        {
            base.SwappedIn();

            // Update the Microwave Path parameters with Swapped-In MC's implemented hashtable
            Hashtable localMicrowavePathImplemented = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            // Microwave path valid settings are refreshed from the hashtable present after
            // swap-in.
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, localMicrowavePathImplemented);
        }
        #endregion
    }
}
