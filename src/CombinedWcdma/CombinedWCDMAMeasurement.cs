/*
 * Runs a combined WCDMA measurement by driving a capture engine created by a MAC factory and
 * turning its output into parameter values, traces and per-frequency result lists. The constructor
 * builds state in a fixed order: it reads the platform database, creates data objects and state
 * factories in the data dictionary, fetches references back from it, wires event handlers and the
 * dependency resolver, and builds the SAM result catalog last. ConstructRelationWithMac must then
 * be called from outside to create the engines, SetupMac and ResultsGenerator, which the resource,
 * setup, acquisition and results methods all dereference. At run time OnSetup configures the
 * engine and OnAcquisition executes it. The engine's Completed event sets m_isAcquisitionExecuted
 * and signals ProcessResults, and OnProcessResults then builds results under the SAM manager's UI
 * lock unless the run was aborted or the radio device changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Measurements.QpskEvm;
using BriroDor.Measurements.TestModel;
using BriroDor.Measurements.WcdmaDeps;
using BriroDor.Measurements.WcdmaRho;
using BriroDor.Serialize;
using BriroDor.Types;
using BriroDor.Vsa;
using BriroDor.Vsa.HardwareExtensions;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using Common.DR;
using Keysight.SA.InstConfInterfaces;
using Keysight.SA.Hooks;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Measurements.VSA;
using CoupleType = BriroDor.Types.CoupleType;
using Xsa.Measurement.Core;
using Keysight.Ccl.Api;
using EvmResultIqOffsetDepInfo = BriroDor.Measurements.WcdmaRho.EvmResultIqOffsetDepInfo;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements.CombinedWcdma
{
    /// <summary>
    /// Combined WCDMA measurement class (BTS and MS).
    /// </summary>
    public class CombinedWcdmaMeasurement : MeasurementBase, IEvmMeasurement, IYAutoScalingRequester, ISAMMeasurement
    {
        #region Private Fields

        /// <summary>
        /// Capture engine for the measurement. It is created in ConstructRelationWithMac and
        /// disposed and nulled in Dispose, so every method that touches it assumes
        /// ConstructRelationWithMac has already run.
        /// </summary>
        private BriroDor.MAC.CombinedWcdma m_MacMeas;
        /// <summary>
        /// Pushes data dictionary settings into the capture engine during OnSetup. Its
        /// SetMacOnSetup return value becomes m_RadioDevicePrevious.
        /// </summary>
        private SetupMac m_SetupMac;
        /// <summary>
        /// Turns capture engine output into data dictionary results when OnProcessResults calls Go.
        /// It follows the measurement's PrepareResources and ReleaseResources calls.
        /// </summary>
        private ResultsGenerator m_ResultsGenerator;
        /// <summary>
        /// Fetched once in the constructor. It posts the settings-conflict error in OnSetup and the
        /// coupling advisory in DoAutoCouple, and DoAutoCouple tolerates it being null.
        /// </summary>
        private IMessageService m_messageService;
        /// <summary>
        /// Built by InitializeSAMManager at the end of the constructor. Its UIUpdateSyncRoot is the
        /// lock taken by OnProcessResults and is also handed to the result serializer, so result
        /// generation and serialization share one lock.
        /// </summary>
        private SAMManager m_samManager;

        /// <summary>
        /// Reused buffer into which UpdateMeasReadFetchData copies the engine's raw IQ data for
        /// index 0. PrepareResources allocates its storage.
        /// </summary>
        private ArraySegmentEx<float> m_IQRawDataTrace_Copy = new ArraySegmentEx<float>();

        /// <summary>
        /// Set to true only by OnMacCompleted, and cleared by OnSetup and after each result
        /// generation. ResultsGenerator.Go receives it to learn whether a new acquisition lies
        /// behind the current results pass.
        /// </summary>
        private bool m_isAcquisitionExecuted = false;
        /// <summary>
        /// The constructor sets this to true, so OnProcessResults does nothing until the first
        /// OnSetup clears it. OnAbort sets it again, which makes any later results pass in that run
        /// return early.
        /// </summary>
        private bool m_isAborted;
        /// <summary>
        /// Platform database hashtable read from the data dictionary. It must be loaded before
        /// InitializeDataObjects, which uses it to set the IF bandwidth maximum, and before the
        /// factories that take it.
        /// </summary>
        private Hashtable m_Platform; // Platform Database

        // For microwave path
        private PreselectorParamEvents _preselectorEvents;

        // For trigger
        private TriggerParamEvents _triggerParamEvents;

        // For diagnosing acquisition
        private ParamGroupDiagAcq m_diagDataAcqParamGroup;

        // For Internal Source
        private IFrequencyParameter m_CenterFreq;
        private IFrequencyParameter m_CenterFreqStep;
        private IBooleanParameter m_CenterFreqStepState;
        private IFrequencyParameter m_ifBw;
        /// <summary>
        /// Current radio device. OnProcessResults compares it with m_RadioDevicePrevious and drops
        /// results when the device has changed since setup. IsComplexTrace also reads it for trace
        /// 8.
        /// </summary>
        private IEnumParameter<RadioDevice> m_radioDevice;
        private IBooleanParameter m_InternalPreamp;
        /// <summary>
        /// May be null. When it is, auto ranging is reported as disabled and no DataTouched handler
        /// is attached.
        /// </summary>
        private IEnumParameter m_OptAttenMinClip;
        /// <summary>
        /// Set to true in optAttenMinClip_DataTouched just before the measurement is aborted and
        /// restarted.
        /// </summary>
        private IBooleanParameter m_EnforceAutoAtten;

        // For TestModelWcdma
        private TestModelWcdma m_TestModelWcdma;
        //BTS
        private IEnumParameter m_symbolBoundaryBs;
        /// <summary>
        /// BTS custom active channel settings fetched from the data dictionary for the test model.
        /// GetReferenceDataObjectsForTestModel fills them, and any missing key fails there through
        /// NullCheck.
        /// </summary>
        private IIntParameterArray m_customActiveChListBsSymbolRate;
        private IIntParameterArray m_customActiveChListBsCodeNumber;
        private IEnumParameterArray m_customActiveChListBsModScheme;
        private IIntParameter m_numberOfCustomActiveChannelsBs;

        //MS
        private IEnumParameter m_symbolBoundaryMs;
        /// <summary>
        /// MS custom active channel settings fetched in the same way as the BTS set.
        /// </summary>
        private IIntParameterArray m_customActiveChListMsSymbolRate;
        private IIntParameterArray m_customActiveChListMsCodeNumber;
        private IEnumParameterArray m_customActiveChListMsIqPhase;
        private IIntParameter m_numberOfCustomActiveChannelsMs;

        //Data objects for meas/read/fetch fast
        private IListParameterArray m_MeasReadFetchResults;

        // For DP-keys

        private IListParameterArray m_traceArray;
        /// <summary>
        /// Result vectors produced into the data dictionary. SetupTraceArray copies their values
        /// into the trace array.
        /// </summary>
        private IListParameter m_EvmVector;
        private IListParameter m_MagErrorVector;
        private IListParameter m_PhaseErrorVector;
        private IListParameter m_IqTraceVector;
        private IListParameter m_PassFailList;
        private IListParameter m_OvsfResultsVector;
        private IListParameter m_SingleSlotCdpVector;
        private IListParameter m_RmsEvmVectorPerSlot;
        private IListParameter m_FreqErrorVectorPerSlot;

        /// <summary>
        /// View selection enum and its numeric twin. ViewEnumDepInfo and ViewNumDepInfo are
        /// registered as a pair so that changing either one updates the other.
        /// </summary>
        private IEnumParameter m_ViewSwitch;
        private IIntParameter m_ViewSwitchNum;

        /// <summary>
        /// Chip offset and IQ chip count. InitializeDataObjectEventHandlers caps them at 2559 and
        /// 2560, so the largest offset is one less than the largest chip count.
        /// </summary>
        private IIntParameter m_ChipOffset;
        private IIntParameter m_IqChips;

        // DiagAcq
        private IMacSyncEngine m_commonIQAcq;
        private IMacSyncEngine m_commonSweepAcq;

        /// <summary>
        /// Radio device recorded at the most recent setup. It starts as the parameter's value at
        /// construction.
        /// </summary>
        private RadioDevice m_RadioDevicePrevious;
        /// <summary>
        /// Defaults to true. InitializeRefs clears it when the peak-to-mean parameter or the
        /// mechanical attenuation range parameter is missing, and nothing in this class sets it
        /// back to true.
        /// </summary>
        private bool m_IsAutoRangingEnabled = true;
        #endregion

        #region Public Properties
        public bool IsAutoRangingEnabled { get { return m_IsAutoRangingEnabled; } }

        /// <summary>
        /// Wraps m_isAborted. It is set by the constructor and OnAbort and cleared by OnSetup.
        /// </summary>
        protected bool IsAborted
        {
            get { return m_isAborted; }
            set { m_isAborted = value; }
        }

        #region ISAMMeasurement Members
        public SAMManager SAMManager
        {
            get
            {
                return m_samManager;
            }
        }
        #endregion
        #endregion

        #region IThreadingMeasurement Members

        /// <summary>
        /// Returns null, so this property offers no lock object. Result updates lock
        /// m_samManager.UIUpdateSyncRoot instead.
        /// </summary>
        public object SyncRoot
        {
            get { return null; }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Requires ConstructRelationWithMac to have run first, because it enables the capture
        /// engine and prepares the results generator and trigger events after the base resources
        /// are ready.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();
            // Reserves room for 7,999,992 floats from the base segment allocator. The next line
            // sets the length to zero, so the buffer holds no samples until
            // UpdateMeasReadFetchData copies data into it.
            base.AllocSegment<float>(m_IQRawDataTrace_Copy, 7999992);
            m_IQRawDataTrace_Copy.Resize(0);

            m_MacMeas.Enabled = true;
            m_ResultsGenerator.PrepareResources();
            _triggerParamEvents.PrepareResources();
        }

        /// <summary>
        /// Undoes PrepareResources in reverse order: the results generator is released and the
        /// engine disabled before the base resources go.
        /// </summary>
        public override void ReleaseResources()
        {
            m_ResultsGenerator.ReleaseResources();
            m_MacMeas.Enabled = false;

            base.ReleaseResources();
        }
        #endregion

        #region Constructors

        /// <summary>
        /// The call order below matters. GetAppDatabase supplies m_Platform for the data objects
        /// and factories. The factories must populate the dictionary before InitializeRefs and
        /// GetReferenceDataObjectsForTestModel look keys up. Event wiring, which also builds the
        /// dependency resolver, needs all of those references.
        /// </summary>
        public CombinedWcdmaMeasurement(string name, IApplication parent, IMeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            // Used as the SCPI prefix for the test model, the factories and MeasReadFetch. The
            // same literal appears in CreateDiagAcqCommand and AddScpi.
            ScpiName = "CWCDma";
            DisplayName = "Combined|WCDMA";

            //GetAppDatabase() must be called before InitializeRefs()
            GetAppDatabase();

            //DataObject objects
            InitializeDataObjects();

            //Deal with the Scpi & Save/Recall issue
            ConnectWithScpiAndSaveRecall();

            // The test model takes the "CWCDma:RHO" prefix. It must exist before Initialize, which
            // initializes it and collects its data into this measurement.
            m_TestModelWcdma = new TestModelWcdma(this.ScpiName + ":" + "RHO", this.ScpiExtender, this.DataDictionary);
            Initialize();
            CreateStateFactories();
            InitializeRefs();
            GetReferenceDataObjectsForTestModel();
            InitializeDataObjectEventHandlers();

            // Meas/read/fetch support calls UpdateMeasReadFetchData by index, and index 0 returns
            // the raw IQ copy.
            _measReadFetch = new MeasReadFetch(ScpiName, 3, true, this.UpdateMeasReadFetchData);

            CreateDiagAcqCommand();

            // Marks the measurement as aborted until the first OnSetup, so an early ProcessResults
            // signal produces nothing.
            m_isAborted = true;

            /* setup smam, must be called after CreateStateFactories */
            InitializeSAMManager();
        }

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The Completed handler is detached before the engine is disposed, so the engine
            // cannot call OnMacCompleted on a measurement being torn down. The three fields are
            // nulled whether or not disposing is true.
            if (disposing)
            {
                if (m_MacMeas != null)
                {
                    m_MacMeas.Completed -= new EventHandler(OnMacCompleted);
                    m_MacMeas.Dispose();
                }

                if (m_commonIQAcq != null)
                {
                    m_commonIQAcq.Dispose();
                }

                if (m_commonSweepAcq != null)
                {
                    m_commonSweepAcq.Dispose();
                }
            }

            m_MacMeas = null;
            m_commonIQAcq = null;
            m_commonSweepAcq = null;

            base.Dispose(disposing);
        }
        #endregion

        #region Methods derived from MeasurementBase

        /// <summary>
        /// Gets the platform database.
        /// </summary>
        private void GetAppDatabase()
        {
            // The parent application must be an IDataContainer, or construction fails with an
            // exception. The database itself is read from this measurement's own data dictionary
            // under "PlatformDatabase", and NullCheck guards that lookup.
            IDataContainer parentAppDD = _parentApp as IDataContainer;
            if (parentAppDD != null)
            {
                m_Platform = (Hashtable)DDUtil.NullCheck(_dataDictionary, "PlatformDatabase");
            }
            else
            {
                throw new Exception("Could not cast m_parentApp into IDataContainer");
            }
        }

        /// <summary>
        /// Declare data objects.
        /// </summary>
        private void InitializeDataObjects()
        {
            // Sixteen trace slots that are never saved; SetupTraceArray later fills some of them.
            m_traceArray = new ListParameterArray();
            m_traceArray.Key = NameStrings.TraceArray;
            m_traceArray.Size = 16;
            m_traceArray.SaveRecallType = SaveRecallType.NoSave;

            m_ifBw = new FrequencyParameter();
            m_ifBw.Key = NameStrings.IfBw;
            m_ifBw.FormatString = "{0:A5} Hz";  //EQ FMT 2 digits of precision
            {
                // The upper limit comes from the platform database, which is why GetAppDatabase
                // runs before this method.
                m_ifBw.MaxValue = InfoBwUtils.GetMaxInfoBW(m_Platform);
            }
            // Range starts at 10 Hz, and the value starts at the 25 MHz default.
            m_ifBw.MinValue = 10;
            m_ifBw.DefaultValue = 25000000;
            m_ifBw.Value = m_ifBw.DefaultValue;
        }

        /// <summary>
        /// Combine the state factories of each state.
        /// 
        /// InitializedParams: GlobalPresetFactory
        ///                  & FrequencyPresetFactory
        ///                  & NumberPresetFactory
        /// </summary>
        private void CreateStateFactories()
        {
            // Create StateFactoryManager with data dictionary.
            StateFactoryManager sfm = new StateFactoryManager(_dataDictionary, ScpiExtender);

            //----------------------------------------
            // Initialized State
            //----------------------------------------
            AverageStateFactoryQpsk f_avg = new AverageStateFactoryQpsk(_dataDictionary, ScpiName);
            // Adds the QPSK averaging factory, then removes the average type from its
            // subscriptions. The fetched average parameters are hidden from the user, and
            // averaging defaults to off.
            sfm.Add(f_avg, true); // Add the factory to zero or dupilicated key
            sfm.Unsubscribe("Average Type"); // turn off average type
            _averageMode = (IExpRepeatParameter)DDUtil.NullCheck(_dataDictionary, "Average Mode");
            _averageState = (IBooleanParameter)DDUtil.NullCheck(_dataDictionary, "Average State");
            _averageNumber = (IIntParameter)DDUtil.NullCheck(_dataDictionary, "Average Number");
            _averageCounter = (IIntParameter)DDUtil.NullCheck(_dataDictionary, "Average Counter");
            // Only the display name changes here; the parameter itself stays hidden.
            _averageNumber.DisplayName = "Avg/Hold Number";
            _averageMode.CustomerVisible = false;
            _averageState.CustomerVisible = false;
            _averageState.DefaultValue = false;
            _averageNumber.CustomerVisible = false;


            //----------------------------------------
            // Sense State
            //----------------------------------------
            SenseStateFactory f_sense = new SenseStateFactory(m_Platform, ScpiName);
            // The sense factory supplies the center frequency, its step and step state, and the
            // internal preamp parameters fetched just below.
            sfm.Add(f_sense, true);

            // Center Frequency
            m_CenterFreq = (IFrequencyParameter)DDUtil.NullCheck(_dataDictionary, "Center Frequency");
            // The step value seeds the center frequency's ConstantStepProvider in
            // InitializeDataObjectEventHandlers.
            m_CenterFreqStep = (IFrequencyParameter)DDUtil.NullCheck(_dataDictionary, "Center Frequency Step");
            m_CenterFreqStepState = (IBooleanParameter)DDUtil.NullCheck(_dataDictionary, "Center Frequency Step State");

            m_InternalPreamp = (IBooleanParameter)DDUtil.NullCheck(_dataDictionary, "Internal Preamp");

            // Adds the attenuation parameters. The mechanical-attenuation-auto option is then
            // forced off, both as default and as current value.
            AttenParamFactory f_atten = new AttenParamFactory(_dataDictionary);
            sfm.Add(f_atten, true);

            IBooleanParameter useMechAttenAuto = (IBooleanParameter)DDUtil.NullCheck(_dataDictionary, "UseMechAttenAuto");
            useMechAttenAuto.DefaultValue = false;
            useMechAttenAuto.Value = false;
            // Held so that optAttenMinClip_DataTouched can set it to true before restarting.
            m_EnforceAutoAtten = (IBooleanParameter)DDUtil.NullCheck(_dataDictionary, "_EnforceAutoAtten");

            PreselectorParamStateFactory f_preSele = new PreselectorParamStateFactory(base.DataDictionary);
            sfm.Add(f_preSele, true);
            // Preselector events are created after the preselector factory has added its
            // parameters to the dictionary.
            _preselectorEvents = new PreselectorParamEvents(base.DataDictionary, base.EventsManager);

            MicrowavePathStateFactory f_microwavePath = new MicrowavePathStateFactory(_dataDictionary);
            sfm.Add(f_microwavePath, true);

            // Swept parameters use the ":ACPower" SCPI prefix. Their auto flags are unsubscribed,
            // and bandwidth, sweep time, window and points are hidden with fixed defaults of 100
            // kHz RBW, 1 MHz VBW and 0.029 s sweep time.
            SweptCommonParamFactory f_scpf = new SweptCommonParamFactory(_dataDictionary, ScpiName + ":ACPower", true, true);
            sfm.Add(f_scpf, true);
            sfm.Unsubscribe((ICollection)new string[] {
                  "Resolution Bandwidth Auto"
                , "Video Bandwidth Auto"
                , "Sweep Time Auto"
            });

            IFrequencyParameter rbw = _dataDictionary.SafeGet<IFrequencyParameter>("Resolution Band Width");
            rbw.CustomerVisible = false;
            rbw.DefaultValue = 100000.0;

            IFrequencyParameter vbw = _dataDictionary.SafeGet<IFrequencyParameter>("Video Bandwidth");
            vbw.CustomerVisible = false;
            vbw.DefaultValue = 1000000.0;

            ITimeParameter ss = _dataDictionary.SafeGet<ITimeParameter>("Sweep Time");
            ss.CustomerVisible = false;
            ss.DefaultValue = 0.029;

            IEnumParameter sweepWindowType = _dataDictionary.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
            sweepWindowType.CustomerVisible = false;

            IIntParameter samples = _dataDictionary.SafeGet<IIntParameter>("Sweep Points");
            samples.CustomerVisible = false;

            // The detector comes under the same ":ACPower" prefix, with auto unsubscribed, hidden
            // and defaulting to Normal.
            DetectorParamFactory f_sdwd =
                new DetectorParamFactory(ScpiName + ":ACPower", null);
            sfm.Add(f_sdwd, true);
            sfm.Unsubscribe("Detector Auto");
            IEnumParameter detector = _dataDictionary.SafeGet<IEnumParameter>("Detector");
            detector.CustomerVisible = false;
            detector.DefaultValue = Detector.Normal;

            // Calculation parameters use the ":RHO" prefix. The limits hidden below are still read
            // by InitializeSAMManager as limit keys for RMS EVM, Peak EVM, frequency error, Rho,
            // Peak CDE and CPICH tolerance.
            CalcParamFactory calcParams = new CalcParamFactory(m_Platform, ScpiName + ":RHO");
            sfm.Add(calcParams, true);
            _dataDictionary.SafeGet<IIntParameter>("Meas Offset").CustomerVisible = false;

            _dataDictionary.SafeGet<IDoubleParameter>("RMS EVM Limit").CustomerVisible = false;
            _dataDictionary.SafeGet<IDoubleParameter>("Peak EVM Limit").CustomerVisible = false;
            _dataDictionary.SafeGet<IDoubleParameter>("Rho (Composite) Limit").CustomerVisible = false;
            _dataDictionary.SafeGet<IDoubleParameter>("Peak CDE Limit").CustomerVisible = false;
            _dataDictionary.SafeGet<IDoubleParameter>("Frequency Error Limit").CustomerVisible = false;
            _dataDictionary.SafeGet<IDoubleParameter>("CPICH Reference Power").CustomerVisible = false;
            _dataDictionary.SafeGet<IDoubleParameter>("CPICH Tolerance").CustomerVisible = false;
            _dataDictionary.SafeGet<IDoubleParameter>("Active Set Threshold").DisplayName = "Active Set Threshold";

            CalcStateFactory f_calc = new CalcStateFactory(ScpiName);
            sfm.Add(f_calc, true);

            // Trigger events are created after the trigger factory so they find its parameters,
            // and PrepareResources prepares them each run.
            TriggerParamFactory f_trig = new TriggerParamFactory(base.DataDictionary, ScpiName, true, true, base.MeasConfig.SupportBBIQ, new TriggerSource[1], PeriodTrigSyncSource.None, false, true, false);
            sfm.Add(f_trig, true);
            _triggerParamEvents = new TriggerParamEvents(base.DataDictionary, base.EventsManager);

            //Cleanup unused RFBurst Rel Param
            IScpiFactoryObject p = (IScpiFactoryObject)_dataDictionary.SafeGet<IRelativeAmplitudeParameter>("RFBurst Trigger Level Rel");
            // Only visibility is changed; the parameters stay registered and still appear among
            // the serialized tags.
            p.CustomerVisible = false;
            p = (IScpiFactoryObject)_dataDictionary.SafeGet<IEnumParameter>("RFBurst Trigger Level Type");
            p.CustomerVisible = false;

            DisplayStateFactory f_displayState = new DisplayStateFactory(m_Platform, ScpiName);
            sfm.Add(f_displayState, true);

            // Add SAM Factory,
            SAMDisplayStateFactory f_samDisplayState = new SAMDisplayStateFactory(null, null, ScpiName);
            sfm.Add(f_samDisplayState, true);

            // NullCheck fails construction if any of these view or chip keys is missing.
            m_ViewSwitch = (IEnumParameter)DDUtil.NullCheck(_dataDictionary, SAMParameterNameString.ViewSelect);

            m_ViewSwitchNum = (IIntParameter)DDUtil.NullCheck(_dataDictionary, "ViewSwitchNum");
            m_IqChips = (IIntParameter)DDUtil.NullCheck(_dataDictionary, "IqChips");
            m_ChipOffset = (IIntParameter)DDUtil.NullCheck(_dataDictionary, "ChipOffset");
            m_ViewSwitchNum.CustomerVisible = false;

            ResultStateFactory f_displayResult = new ResultStateFactory(m_Platform);
            sfm.Add(f_displayResult, true);

            // Data objects for meas/read/fetch fast
            m_MeasReadFetchResults = _dataDictionary.SafeGet<IListParameterArray>("MEAS/READ/FETC Results");

            // These vectors are filled by result generation and copied into trace slots 2 to 5, 8,
            // 9 and 11.
            m_EvmVector = _dataDictionary.SafeGet<IListParameter>("EVM Vector");
            m_MagErrorVector = _dataDictionary.SafeGet<IListParameter>("Mag Error Vector");
            m_PhaseErrorVector = _dataDictionary.SafeGet<IListParameter>("Phase Error Vector");
            m_IqTraceVector = _dataDictionary.SafeGet<IListParameter>("IQ Trace Vector");
            m_PassFailList = _dataDictionary.SafeGet<IListParameter>("Pass/Fail List");
            m_OvsfResultsVector = _dataDictionary.SafeGet<IListParameter>("OVSF Results Vector");
            m_SingleSlotCdpVector = _dataDictionary.SafeGet<IListParameter>("CDP Vector of Single Slot");
            m_RmsEvmVectorPerSlot = _dataDictionary.SafeGet<IListParameter>("RMS EVM Vector per Slot");
            m_FreqErrorVectorPerSlot = _dataDictionary.SafeGet<IListParameter>("Frequency Error per Slot");
            //DiagAcq
            DiagAcqStateFactory f_diagAcq = new DiagAcqStateFactory(ScpiName);
            sfm.Add(f_diagAcq, true);
            // The factory's data source change and the diagnostic parameter group both land in
            // DiagDataAcqParamGroup_UpdateDiagAcqData, which always ends in AbortAndRestart.
            f_diagAcq.DataSourceChanged += this.DiagDataAcqParamGroup_UpdateDiagAcqData;
        }//End of CreateStateFactories()

        /// <summary>
        /// ConnectWithScpiAndSaveRecall
        /// </summary>
        private void ConnectWithScpiAndSaveRecall()
        {
            // Set-point counters from the base get no SCPI command or query, are left unchanged by
            // save and recall, and are given new keys.
            _numSetPoints.SaveRecallType = SaveRecallType.NoSaveNoRecallChange;
            ScpiExtender.SetScpiCommand(_numSetPoints, (string)null);
            ScpiExtender.SetScpiQuery(_numSetPoints, (string)null);
            _numSetPoints.Key = "Number of Set Points";

            _setPointCounter.SaveRecallType = SaveRecallType.NoSaveNoRecallChange;
            ScpiExtender.SetScpiCommand(_setPointCounter, (string)null);
            ScpiExtender.SetScpiQuery(_setPointCounter, (string)null);
            _setPointCounter.Key = "Counter of Set Points";
        }

        /// <summary>
        /// Create a ParmGroup to issue Producer commands
        /// </summary>
        private void CreateDiagAcqCommand()
        {
            // The diagnostic acquisition parameter group is tied to the "CWCDma" SCPI subtree, and
            // its update event shares the handler used by the DiagAcq factory.
            m_diagDataAcqParamGroup = new ParamGroupDiagAcq("CWCDma");
            m_diagDataAcqParamGroup.ConnectScpi(ScpiExtender);

            m_diagDataAcqParamGroup.UpdateDiagAcqData += new EventHandler(DiagDataAcqParamGroup_UpdateDiagAcqData);
        }//End of CreateDiagAcqCommand()

        /// <summary>
        /// Runs at the end of InitializeDataObjectEventHandlers, because many dependency infos take
        /// parameter references fetched earlier. The dependency infos are all added first, and Init
        /// is called last.
        /// </summary>
        private void InitializeDependencyResolver()
        {
            TriggerDepFactory.AddDeps(
                  base.DependencyResolver
                , base.DataDictionary
                , true
                , true
                , true // Add NosignalValueChanged
                , true // Add SweepTimeValueChanged
                );

            _dependencyResolver.Add(new RecallEventDepInfo(_dataDictionary));

            _dependencyResolver.Add(new WcdmaDeps.DeviceSelectionDepInfo(_dataDictionary));

            // A separate span parameter keyed "dummySpan" and excluded from save is created here.
            // It is held only by the center frequency dependency info.
            IFrequencyParameter temp = new FrequencyParameter();
            temp.Key = "dummySpan";
            temp.SaveRecallType = SaveRecallType.NoSave;
            _dependencyResolver.Add(new CenterFreqIqMeasDepInfo(m_CenterFreq, m_CenterFreqStep, temp));

            _dependencyResolver.Add(new CwcdInfoBwDepInfo(_dataDictionary));

            _dependencyResolver.Add(new WcdmaRho.SyncModeSelectionBtsDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.SyncStartSlotEnableDepInfo(_dataDictionary));

            _dependencyResolver.Add(new RefOscDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ExtFreqRefDepInfo(_dataDictionary));

            _dependencyResolver.Add(new IfGainAutoManDepInfo(
                (IBooleanParameter)DDUtil.NullCheck(_dataDictionary, "IFGainAuto")));

            // IF gain state depends on IF gain, its auto flag, total attenuation, preamp, center
            // frequency and IF bandwidth, all passed as references.
            _dependencyResolver.Add(new IfGainStateDepInfo(
                (IBooleanParameter)DDUtil.NullCheck(_dataDictionary, "IFGain"),
                (IBooleanParameter)DDUtil.NullCheck(_dataDictionary, "IFGainAuto"),
                (IRelativeAmplitudeParameter)DDUtil.NullCheck(_dataDictionary, "TotalAtten"),
                m_InternalPreamp, m_CenterFreq, m_ifBw));

#region RHO
            _dependencyResolver.Add(new MeasIntervalDepInfo(_dataDictionary.SafeGet<IIntParameter>("MeasInterval")));
            _dependencyResolver.Add(new WcdmaRho.SyncTypeMsDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.PrimaryScrambleCodeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.SlotFormatDepInfo(_dataDictionary));
            // Chip offset is linked to the IQ chip count by the IqChipsDepInfo type.
            _dependencyResolver.Add(new WcdmaRho.RhoChipOffsetDepInfo(m_ChipOffset, m_IqChips, typeof(IqChipsDepInfo)));
            _dependencyResolver.Add(new WcdmaRho.RhoIqChipsDepInfo(m_IqChips));
            _dependencyResolver.Add(new IsBandZeroDepInfo(_dataDictionary,
                                                           m_ifBw,
                                                           typeof(CenterFreqIqMeasDepInfo)));

            // Registered as a pair so that the view enum and view number stay consistent in both
            // directions.
            _dependencyResolver.Add(new ViewEnumDepInfo(m_ViewSwitch, m_ViewSwitchNum));
            _dependencyResolver.Add(new ViewNumDepInfo(m_ViewSwitchNum, m_ViewSwitch));

            _dependencyResolver.Add(new WcdmaRho.SyncSymbolRateBtsDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.SyncCodeNumberBtsDepInfo(_dataDictionary));

            _dependencyResolver.Add(new RadioDeviceDepInfo(base.DataDictionary));
            _dependencyResolver.Add(new WcdmaRho.SyncModeSelectionDownlinkDepInfo(_dataDictionary));
#endregion RHO
            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(_dataDictionary));
            _dependencyResolver.Add(new InternalPreampBandDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ExtGainPreampDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ExtGainBtsDepInfo(_dataDictionary));
            _dependencyResolver.Add(new ExtGainMsDepInfo(_dataDictionary));
            // Abort-and-restart behavior for external gain is tied to the two gain dependency
            // infos added just above.
            _dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, true,
                typeof(ExtGainBtsDepInfo),
                typeof(ExtGainMsDepInfo)));
            #region Atten
            // Type lists passed to the attenuation factory with the IF bandwidth to build its
            // attenuation dependency infos.
            Type[] centerFreqAndInternalPreampDepInfos = new Type[] {
                typeof(CenterFreqIqMeasDepInfo),
                typeof(InternalPreampOnOffDepInfo)
            };
            Type[] centerFreqDepInfos = new Type[] {
                typeof(CenterFreqIqMeasDepInfo),
                typeof( ElecAttenOnDepInfo)
            };
            AttenParamFactory.AddAttenDepInfos(_dataDictionary,
                                               _dependencyResolver,
                                               m_ifBw,
                                               centerFreqAndInternalPreampDepInfos,
                                               centerFreqDepInfos
                );
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(_dataDictionary, _dependencyResolver, m_ifBw);
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(_dataDictionary, _dependencyResolver, this, true);
            #endregion
            #region Microwave Path
            Type[] depInfoTypes = {
                typeof(InternalPreampOnOffDepInfo),
                typeof(InternalPreampBandDepInfo),
                typeof(CenterFreqIqMeasDepInfo)
            };
            // The low-band bypass dependency info is given the preamp and center frequency types,
            // then handed to the microwave path utility.
            LowBandSwitchBypassDepInfo lowBandSwitchBypassDepInfo = new LowBandSwitchBypassDepInfo(_dataDictionary, depInfoTypes);
            MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver, this, null, true, true, lowBandSwitchBypassDepInfo);
            #endregion

            //PrachPreambleSignatureBaf is either autonomous or controlled by a list parameter
            //when in autonomous mode, PrachPreambleSignatureBaf responds to autonomous results
            //              otherwise it gets its value from user entry
            //PrachPreambleSignatureBafAuto is autonomously updated by the acquisition and impacted
            //              by aborts/restarts by other components for dependency reasons, but does not respond
            //              to changes by other components directly
            //PrachPreambleSignatureBafDepInfo sets the values of the arrays
            _dependencyResolver.Add(new WcdmaDeps.PrachPreambleSignatureBafAutoDepInfo(_dataDictionary, "Preamble Signature Auto"));
            // The signature dependency info ties the user entry, the auto flag and the result key
            // named here.
            _dependencyResolver.Add(new WcdmaDeps.PrachPreambleSignatureBafDepInfo(_dataDictionary,
                                                                               "Preamble Signature",
                                                                               "Preamble Signature Auto",
                                                                               "Wcdma Preamble Signature Result"));
            _dependencyResolver.Add(new WcdmaDeps.HsdpaEnableDepInfo(_dataDictionary));  //Handles autonomous picks
            _dependencyResolver.Add(new InputCouplingDepInfo(_dataDictionary)); //Handles autonomous picks

            _dependencyResolver.Add(new WcdmaRho.ScrambleCodeOffsetDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.ScrambleCodeMsDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.ScrambleCodeTypeDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.TransientPeriodExcludeDepInfo(_dataDictionary));//Handles autonomous picks
            _dependencyResolver.Add(new WcdmaRho.SpectrumInversionDepInfo(_dataDictionary));//Handles autonomous picks

            _dependencyResolver.Add(new WcdmaRho.RrcFilterDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.AlphaDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.ChipRateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.PichCodeNumberDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.SyncStartSlotDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.SyncStartSlotStateDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.MichCodeNumberDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.MichCodeNumberStateDepInfo(_dataDictionary));

            _dependencyResolver.Add(new WcdmaRho.RmsEvmLimitDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.PeakEvmLimitDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.RhoLimitDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.PeakCdeLimitDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.FreqErrorLimitDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.CpichReferenceDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.CpichToleranceDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.EvmResultIqOffsetDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.ActiveSetThresholdDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.ActiveSetThresholdAutoDepInfo(_dataDictionary));
            _dependencyResolver.Add(new WcdmaRho.DtxBurstDetectDepInfo(_dataDictionary));
            _dependencyResolver.Add(new StepCaptureIntervalDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcquisitionMethodDepInfo(_dataDictionary));
            _dependencyResolver.Add(new HoppingFreqListDepInfo(_dataDictionary, _parentApp));
            // Hardware-accelerated acquisition support is probed once here and passed to the
            // hopping state list dependency info.
            bool hwAccEnabled = false;
            if (IFPathStateHelpers.IsHWAccAcquisitionSupported(_dataDictionary))
            {
                hwAccEnabled = true;
            }
            _dependencyResolver.Add(new HoppingStateListDepInfo(_dataDictionary, hwAccEnabled));
            // Instigation infos are identified by name strings. The same NameStrings values appear
            // in CreateRestartDepInfoList, which is how the general restart info refers to them.
            _dependencyResolver.Add(new InstigationDepInfo(_dataDictionary.SafeGet<IParameter>("ListAcqGateSource"), NameStrings.GateSourceDepInfo));
            _dependencyResolver.Add(new InstigationDepInfo(_dataDictionary.SafeGet<IParameter>("ListAcqGateRecovery"), NameStrings.GateRecoveryTimeDepInfo));

            _dependencyResolver.Add(new RhoEnableDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RhoEnableArrayDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RhoResultSelectionListDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RhoResultSelectionArrayDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RhoCalcLengthDepInfo(_dataDictionary));
            _dependencyResolver.Add(new RhoCalcOffsetDepInfo(_dataDictionary));
            _dependencyResolver.Add(new MeasOffsetDepInfo(_dataDictionary));
            _dependencyResolver.Add(new InstigationDepInfo(_dataDictionary.SafeGet<IParameter>("Timing Estimation"), NameStrings.TimingEstimationDepInfo));
            _dependencyResolver.Add(new InstigationDepInfo(_dataDictionary.SafeGet<IParameter>("Multi Channel Estimator"), NameStrings.MultiChannelEstimatorDepInfo));
            _dependencyResolver.Add(new EvmqEnableDepInfo(_dataDictionary));

            _dependencyResolver.Add(new EvmqEnableArrayDepInfo(_dataDictionary));
            _dependencyResolver.Add(new EvmqResultSelectionListDepInfo(_dataDictionary));
            _dependencyResolver.Add(new EvmqResultSelectionArrayDepInfo(_dataDictionary));
            _dependencyResolver.Add(new EvmqCalcLengthDepInfo(_dataDictionary));
            _dependencyResolver.Add(new EvmqCalcOffsetDepInfo(_dataDictionary));
            _dependencyResolver.Add(new InstigationDepInfo(_dataDictionary.SafeGet<IParameter>("EvmResultIQOffset"), NameStrings.EvmqResultIqOffsetDepInfo));
            _dependencyResolver.Add(new InstigationDepInfo(_dataDictionary.SafeGet<IParameter>("Chip Rate (QPSK EVM)"), NameStrings.EvmqChipRateDepInfo));

            _dependencyResolver.Add(new AcpEnableDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcpEnableArrayDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcpResultSelectionListDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcpResultSelectionArrayDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcpCalcLengthDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcpCalcOffsetDepInfo(_dataDictionary));
            _dependencyResolver.Add(new AcpMeasMethodDepInfo(_dataDictionary));

            _dependencyResolver.Add(new FftLengthDepInfo(_dataDictionary));

            AmplitudeCorrectionUtilities.AddDepInfos(MeasConfig, this, _dependencyResolver);

            // Makes ViewSelect a one-way superior parameter, as the false flag marks.
            _dependencyResolver.Add(new PureSuperiorDepInfo(
                  DataDictionary
                , SAMParameterNameString.ViewSelect
                , false // Unidirectional
            ));

            // Maps each SAM view to the window title it shows.
            _dependencyResolver.Add(new WpfSimpleViewSwitchDepInfo(this.DataDictionary, SAMParameterNameString.ViewSelect)
            {
                Measinfo = this.MeasurementInfo,
                ViewSwitchDataKey = SAMParameterNameString.ViewSelect,
                ViewNameTable = new Dictionary<Enum, string>
                {
                    { SAMDisplayStateFactory.ViewSelect.Summary  , "Measurement List" },
                    { SAMDisplayStateFactory.ViewSelect.Parameter, "Parameter List" },
                    { SAMDisplayStateFactory.ViewSelect.Result   , "Result Metrics" }
                }
                //Ui automation will compare the result metric view of old application by string.
                //Keep using the fixed string, before the Ui team finishes their automation.
            });
            // Added after the dependency infos whose names the restart list holds, so a change
            // through any of them aborts and restarts the measurement.
            _dependencyResolver.Add(new GeneralAbortAndRestartDepInfo(
                                         this
                                     , CreateRestartDepInfoList().ToArray()
                                     ));
            // Called once, after every dependency info has been added.
            _dependencyResolver.Init();
        }

        private List<string> CreateRestartDepInfoList()
        {
            // Names are taken from Type.Name, so they carry no namespace. EvmResultIqOffsetDepInfo
            // resolves through the file's alias to the WcdmaRho type. Entries given as NameStrings
            // values match the InstigationDepInfo names added in InitializeDependencyResolver.
            List<string> restartDepInfoList = new List<string>(new string[] 
            {
                typeof(HsdpaEnableDepInfo).Name, 
                typeof(RadioDeviceDepInfo).Name, 
                typeof(RefOscDepInfo).Name, 
                typeof(ExtFreqRefDepInfo).Name, 
                typeof(SignalInputDepInfo).Name, 
                typeof(InputCouplingDepInfo).Name, 
                typeof(TriggerRestartDepInfo).Name,
                typeof(SyncModeSelectionDownlinkDepInfo).Name,
                typeof(SyncSymbolRateBtsDepInfo).Name,
                typeof(SyncCodeNumberBtsDepInfo).Name,
                typeof(SyncTypeMsDepInfo).Name,
                typeof(PrimaryScrambleCodeDepInfo).Name,
                typeof(SlotFormatDepInfo).Name,
                typeof(PrachPreambleSignatureBafDepInfo).Name,
                typeof(PrachPreambleSignatureBafAutoDepInfo).Name,
                typeof(ScrambleCodeOffsetDepInfo).Name,
                typeof(ScrambleCodeMsDepInfo).Name,
                typeof(ScrambleCodeTypeDepInfo).Name,
                typeof(SpectrumInversionDepInfo).Name,
                typeof(RrcFilterDepInfo).Name,
                typeof(AlphaDepInfo).Name,
                typeof(ChipRateDepInfo).Name,
                typeof(IfGainStateDepInfo).Name,
                typeof(PichCodeNumberDepInfo).Name,
                typeof(WcdmaRho.SyncStartSlotDepInfo).Name,
                typeof(WcdmaRho.SyncStartSlotStateDepInfo).Name,
                typeof(MichCodeNumberDepInfo).Name,
                typeof(MichCodeNumberStateDepInfo).Name,
                typeof(EvmResultIqOffsetDepInfo).Name,
                typeof(ActiveSetThresholdDepInfo).Name,
                typeof(DtxBurstDetectDepInfo).Name,
                typeof(DataSourceDepInfo).Name,
                typeof(TransientPeriodExcludeDepInfo).Name,
                typeof(MicrowavePathControlDepInfo).Name,
                typeof(StepCaptureIntervalDepInfo).Name,
                typeof(AcquisitionMethodDepInfo).Name,
                typeof(HoppingFreqListDepInfo).Name,
                typeof(HoppingStateListDepInfo).Name,
                NameStrings.GateSourceDepInfo,
                NameStrings.GateRecoveryTimeDepInfo,
                typeof(RhoEnableDepInfo).Name,
                typeof(RhoResultSelectionListDepInfo).Name,
                typeof(RhoCalcLengthDepInfo).Name,
                typeof(RhoCalcOffsetDepInfo).Name,
                NameStrings.TimingEstimationDepInfo,
                NameStrings.MultiChannelEstimatorDepInfo,
                typeof(EvmqEnableDepInfo).Name,
                typeof(EvmqResultSelectionListDepInfo).Name,
                typeof(EvmqCalcLengthDepInfo).Name,
                typeof(EvmqCalcOffsetDepInfo).Name,
                NameStrings.EvmqResultIqOffsetDepInfo,
                NameStrings.EvmqChipRateDepInfo,
                typeof(AcpEnableDepInfo).Name,
                typeof(AcpResultSelectionListDepInfo).Name,
                typeof(AcpCalcLengthDepInfo).Name,
                typeof(AcpCalcOffsetDepInfo).Name,
                typeof(AcpMeasMethodDepInfo).Name, 
                typeof(FftLengthDepInfo).Name
            });

            return restartDepInfoList;
        }

        /// <summary>
        /// AddScpi
        /// </summary>
        /// <param name="theTree"></param>
        public override void AddScpi(ScpiTree theTree)
        {
            // The test model's SCPI branch is added under "CWCDma" "RHO" after the base tree, and
            // is skipped when the test model is null.
            base.AddScpi(theTree);
            if (m_TestModelWcdma != null)
            {
                m_TestModelWcdma.AddScpi("CWCDma", "RHO", theTree);
            }
        }

        protected override void Initialize()
        {
            // Runs from the constructor after m_TestModelWcdma exists. DataCollector gathers the
            // test model's data into this measurement's container.
            base.Initialize();

            _viewAdapter.InitializeDisplayTitle("Combined WCDMA", MeasurementViewAdapter.DisplayTitleScpi.Askip);

            m_TestModelWcdma.Initialize();
            DataCollector.Collect(m_TestModelWcdma, this /* as IDataContainer */, false, ScpiExtender);
            // Installs the Rho key-renaming table on the dictionary.
            DataDictionary.KeyConversionTable = KeyConversions.RhoKeyNameChangedList;
        }//End of 'Initialize()'

        /// <summary>
        /// InitializeRefs
        /// </summary>
        private void InitializeRefs()
        {
            //Recall devices list from Platform DB
            m_radioDevice = (IEnumParameter<RadioDevice>)DDUtil.NullCheck(_dataDictionary, "Radio Device");
            // Seeds the previous device so that OnProcessResults has a value to compare against
            // before the first setup.
            m_RadioDevicePrevious = m_radioDevice.Value;

            m_OptAttenMinClip = (IEnumParameter)DDUtil.NullCheck(_dataDictionary, "Optimize Mechanical Atten Range");

            // Auto ranging needs both the peak-to-mean parameter and the mechanical attenuation
            // range option.
            if (_dataDictionary["Peak To Mean Ratio For Standard"] == null || m_OptAttenMinClip == null)
            {
                m_IsAutoRangingEnabled = false;
            }
        }

        /// <summary>
        /// GetReferenceDataObjectsForTestModel
        /// </summary>
        private void GetReferenceDataObjectsForTestModel()
        {
            //BTS
            m_symbolBoundaryBs = (IEnumParameter)DDUtil.NullCheck(_dataDictionary, "Symbol Boundary BTS");
            // Each lookup goes through NullCheck, so a missing BTS or MS key stops construction
            // here.
            m_customActiveChListBsSymbolRate = (IIntParameterArray)DDUtil.NullCheck(_dataDictionary, "Custom Active Ch List SymbolRate BTS");
            m_customActiveChListBsCodeNumber = (IIntParameterArray)DDUtil.NullCheck(_dataDictionary, "Custom Active Ch List CodeNumber BTS");
            m_customActiveChListBsModScheme = (IEnumParameterArray)DDUtil.NullCheck(_dataDictionary, "Custom Active Ch List ModScheme BTS");
            m_numberOfCustomActiveChannelsBs = (IIntParameter)DDUtil.NullCheck(_dataDictionary, "Number Of Custom Active Channels BTS");

            //MS
            m_symbolBoundaryMs = (IEnumParameter)DDUtil.NullCheck(_dataDictionary, "Symbol Boundary MS");
            m_customActiveChListMsSymbolRate = (IIntParameterArray)DDUtil.NullCheck(_dataDictionary, "Custom Active Ch List Symbol Rate MS");
            m_customActiveChListMsCodeNumber = (IIntParameterArray)DDUtil.NullCheck(_dataDictionary, "Custom Active Ch List Code Number MS");
            m_customActiveChListMsIqPhase = (IEnumParameterArray)DDUtil.NullCheck(_dataDictionary, "Custom Active Ch List IQ Phase MS");
            m_numberOfCustomActiveChannelsMs = (IIntParameter)DDUtil.NullCheck(_dataDictionary, "Number Of Custom Active Channels Ms");
        }

        /// <summary>
        /// Two kinds of event argument are handled. DiagAcqEventArgs sets the IQ data source, and
        /// CwcdDiagAcqEventArgs sets the sweep data source. Any argument, including one of another
        /// type, still ends in AbortAndRestart.
        /// </summary>
        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            if (e is DiagAcqEventArgs)
            {
                DiagAcqEventArgs diagAcqEventArgs = e as DiagAcqEventArgs;
                // The IQ data source is copied to the capture engine and, when it exists, mirrored
                // into the IQ sync engine's variables under the same names.
                m_MacMeas.DataSourceLocationType = diagAcqEventArgs.PhysicsSourceLocationType;
                m_MacMeas.DataSourceLocation = diagAcqEventArgs.PhysicsSourceLocation;
                m_MacMeas.DataSourceSimulationType = diagAcqEventArgs.SimulationType;
                if (m_commonIQAcq != null)
                {
                    m_commonIQAcq.Variables["DataSourceLocation"].Value = diagAcqEventArgs.PhysicsSourceLocation;
                    m_commonIQAcq.Variables["DataSourceLocationType"].Value = diagAcqEventArgs.PhysicsSourceLocationType;
                    m_commonIQAcq.Variables["DataSourceSimulationType"].Value = diagAcqEventArgs.SimulationType;
                }

            }
            else if (e is CwcdDiagAcqEventArgs)
            {
                CwcdDiagAcqEventArgs diagAcqEventArgs = (CwcdDiagAcqEventArgs)e;
                // Only Frame Capture mode supports 'List File Location'.
                if (diagAcqEventArgs.DataSourceLocationType == PhysicsEnums.LocationType.File)
                {
                    // A file location comes from the event itself. For other location types the
                    // location is taken from the diagnostic parameter group.
                    m_MacMeas.DataSourceLocationSweep = diagAcqEventArgs.DataSourceLocation;
                }
                else
                {
                    m_MacMeas.DataSourceLocationSweep = m_diagDataAcqParamGroup.PhysicsSourceLocation;
                }
                m_MacMeas.DataSourceLocationTypeSweep = diagAcqEventArgs.DataSourceLocationType;
                m_MacMeas.DataSourceSimulationTypeSweep = diagAcqEventArgs.DataSourceSimulationType;
            }

            //Wcdma takes the data when the measurement is in the Quiet state because
            //we cannot change data during meas execute so it takes the data in 
            //meas Setup state. It is converted by DataDictionary changing in 
            //Setup state.
            //Therefore it's Abort timing at this.
            AbortAndRestart();
        }//End of 'DiagDataAcqParamGroup_UpdateDiagAcqData'

        /// <summary>
        /// InitializeDataObjectEventHandlers
        /// </summary>
        private void InitializeDataObjectEventHandlers()
        {
            // Handlers exist only when the optional attenuation range parameter does.
            if (m_OptAttenMinClip != null)
            {
                m_OptAttenMinClip.DataTouched += new EventHandler(optAttenMinClip_DataTouched);
            }

            // Restart-worthy attenuation changes go through AbortAndRestartMeas, like radio device
            // changes.
            AttenParamFactory.RestartAttenParameterValueChanged += new EventHandler(AbortAndRestartMeas);
            AttenParamFactory.InitializeEvents(this);

            m_radioDevice.ValueChanged += new EventHandler(AbortAndRestartMeas);

            // The base restart handler is registered for center frequency, preamp, both symbol
            // boundaries and preselector adjust.
            RegisterWithRestartHandler(m_CenterFreq);
            RegisterWithRestartHandler(m_InternalPreamp);

            RegisterWithRestartHandler(m_symbolBoundaryBs);
            RegisterWithRestartHandler(m_symbolBoundaryMs);
            RegisterWithRestartHandler(
                _dataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust"));

            // These three parameters only signal Restart instead of calling AbortAndRestart.
            EventHandler restartProcessResults = this.RestartProcessResults;

            _dataDictionary.SafeGet<IIntParameter>("Meas Offset").ValueChanged += restartProcessResults;
            _dataDictionary.SafeGet<IIntParameter>("FrequencyIndex").ValueChanged += restartProcessResults;
            _dataDictionary.SafeGet<IEnumParameter>("Time Offset Unit").ValueChanged += restartProcessResults;

            SubscribeToFrequencyChangeEvents(m_CenterFreq, m_ifBw);

            // The step provider uses the step value as read at this point.
            m_CenterFreq.StepProvider = new ConstantStepProvider(m_CenterFreqStep.Value);

            // Up to 2560 IQ chips with an offset of at most 2559.
            m_IqChips.MaxValue = 2560;
            m_ChipOffset.MaxValue = 2559;
            // Built last, because the dependency infos need the references and handlers set up
            // above.
            InitializeDependencyResolver();
        }//End of 'InitializeDataObjectEventHandlers'

        /// <summary>
        /// Setup Measurement SAMManager
        /// </summary>
        private void InitializeSAMManager()
        {
            //DPG constants
            string[] wcdmaRhoResultKeys = new string[] 
            { 
                "RhoEnableArray",
                "RhoResultSelectionArray" 
            };
            // Each result family uses an enable array and a selection array as its SAM keys.
            string[] wcdmaEvmqResultKeys = new string[] 
            { 
                "EvmqEnableArray",
                "EvmqResultSelectionArray"
            };
            string[] wcdmaAcpResultKeys = new string[] 
            { 
                "AcpEnableArray",
                "AcpResultSelectionArray"
            };

            //Create measurement category and item for sam manager:
            //Create measurement for each frequency index.
            string resultItemList;
            // Counts and indexes pass unit3 ("G") as the format string with an empty unit.
            string unit = "dB";
            string unit1 = "dBm";
            string unit2 = "V";
            string unit3 = "G";
            string formatString2 = "F2";
            string formatString3 = "F3";
            string formatString5 = "F5";
            

            // Twelve frequency indices each get 18 Rho, 6 QPSK EVM and 9 ACP items, which is 33
            // items per index and 396 in total. measIndex 0, 1 and 2 select Rho, EVMQ and ACP, and
            // resultIndex is the item's position in its family.
            m_samManager = new SAMManager(_dataDictionary);
            for (int freqIndex = 0; freqIndex < 12; freqIndex++)
            {

                // RHO measurements associated with this frequency index
                resultItemList = "Rho (Frequency " + freqIndex.ToString() + ")";
                // Items whose limit key is not null are checked against that dictionary limit. For
                // example, Rho RMS EVM at index 0 uses "RMS EVM Limit".
                m_samManager.AddMeasInfo( GetMeasurementInfo(resultItemList, "RMS EVM", "%", formatString2, wcdmaRhoResultKeys, "RMS EVM Limit", freqIndex, 0, 0 ));
                m_samManager.AddMeasInfo( GetMeasurementInfo(resultItemList, "Peak EVM", "%", formatString2, wcdmaRhoResultKeys, "Peak EVM Limit", freqIndex, 0, 1 ));
                m_samManager.AddMeasInfo( GetMeasurementInfo(resultItemList, "Magnitude error", "%", formatString2, wcdmaRhoResultKeys, null, freqIndex, 0, 2 )); 
                m_samManager.AddMeasInfo( GetMeasurementInfo(resultItemList, "Phase error", "°", formatString2, wcdmaRhoResultKeys, null,  freqIndex, 0, 3 ));
                m_samManager.AddMeasInfo( GetMeasurementInfo(resultItemList, "I/Q Offset", unit, formatString2, wcdmaRhoResultKeys, null, freqIndex, 0, 4 ));
                m_samManager.AddMeasInfo( GetMeasurementInfo(resultItemList, "Frequency error", "Hz", formatString2, wcdmaRhoResultKeys, "Frequency Error Limit", freqIndex, 0, 5 ));
                m_samManager.AddMeasInfo( GetMeasurementInfo(resultItemList, "Rho", "", formatString5, wcdmaRhoResultKeys, "Rho (Composite) Limit", freqIndex, 0, 6 ));
                m_samManager.AddMeasInfo( GetMeasurementInfo(resultItemList, "Peak CDE", unit, formatString2, wcdmaRhoResultKeys, "Peak CDE Limit", freqIndex, 0, 7 ));
                m_samManager.AddMeasInfo( GetMeasurementInfo(resultItemList, "Peak CDE channel number", "", unit3, wcdmaRhoResultKeys, null, freqIndex, 0, 8 ));
                m_samManager.AddMeasInfo( GetMeasurementInfo(resultItemList, "Number of active channels", "", unit3, wcdmaRhoResultKeys, null, freqIndex, 0, 9 ));
                m_samManager.AddMeasInfo( GetMeasurementInfo(resultItemList, "Time Offset Result", "chips", formatString3, wcdmaRhoResultKeys, null, freqIndex, 0, 10 ));
                m_samManager.AddMeasInfo( GetMeasurementInfo(resultItemList, "CPICH Power over a Slot", unit, formatString2, wcdmaRhoResultKeys, "CPICH Tolerance", freqIndex, 0, 11 ));
                m_samManager.AddMeasInfo( GetMeasurementInfo(resultItemList, "Total Power over a Slot", unit, formatString2, wcdmaRhoResultKeys, null, freqIndex, 0, 12 ));
                m_samManager.AddMeasInfo( GetMeasurementInfo(resultItemList, "First Slot Number", "", unit3, wcdmaRhoResultKeys, null, freqIndex, 0, 13 ));
                m_samManager.AddMeasInfo( GetMeasurementInfo(resultItemList, "Dpcch Slot Format Detected", "", unit3, wcdmaRhoResultKeys, null, freqIndex, 0, 14 ));
                m_samManager.AddMeasInfo( GetMeasurementInfo(resultItemList, "Prach Preamble Signature Detected", "", unit3, wcdmaRhoResultKeys, null, freqIndex, 0, 15 ));
                m_samManager.AddMeasInfo( GetMeasurementInfo(resultItemList, "I Offset", unit2, formatString5, wcdmaRhoResultKeys, null, freqIndex, 0, 16 ));
                m_samManager.AddMeasInfo( GetMeasurementInfo(resultItemList, "Q Offset", unit2, formatString5, wcdmaRhoResultKeys, null, freqIndex, 0, 17 ));

                //EVMQ measurements associated with this frequency index
                resultItemList = "QPSK EVM (Frequency " + freqIndex.ToString() + ")";
                m_samManager.AddMeasInfo(GetMeasurementInfo(resultItemList, "RMS EVM", "%", formatString2, wcdmaEvmqResultKeys, null, freqIndex, 1, 0));
                m_samManager.AddMeasInfo(GetMeasurementInfo(resultItemList, "Peak EVM", "%", formatString2, wcdmaEvmqResultKeys, null, freqIndex, 1, 1));
                m_samManager.AddMeasInfo(GetMeasurementInfo(resultItemList, "Magnitude error", "%", formatString2, wcdmaEvmqResultKeys, null, freqIndex, 1, 2));
                m_samManager.AddMeasInfo(GetMeasurementInfo(resultItemList, "Phase error", "°", formatString2, wcdmaEvmqResultKeys, null, freqIndex, 1, 3));
                m_samManager.AddMeasInfo(GetMeasurementInfo(resultItemList, "Frequency error", "Hz", formatString2, wcdmaEvmqResultKeys, null, freqIndex, 1, 4));
                m_samManager.AddMeasInfo(GetMeasurementInfo(resultItemList, "I/Q Offset", unit, formatString2, wcdmaEvmqResultKeys, null, freqIndex, 1, 5));

                //ACP measurements associated with this frequency index
                resultItemList = "ACP (Frequency " + freqIndex.ToString() + ")";
                m_samManager.AddMeasInfo(GetMeasurementInfo(resultItemList, "Carrier Power", unit1, formatString2, wcdmaAcpResultKeys, null, freqIndex, 2, 0));
                m_samManager.AddMeasInfo(GetMeasurementInfo(resultItemList, "-5MHz Offset Rel Power", unit, formatString2, wcdmaAcpResultKeys, null, freqIndex, 2, 1));
                m_samManager.AddMeasInfo(GetMeasurementInfo(resultItemList, "-5MHz Offset Abs Power", unit1, formatString2, wcdmaAcpResultKeys, null, freqIndex, 2, 2));
                m_samManager.AddMeasInfo(GetMeasurementInfo(resultItemList, "+5MHz Offset Rel Power", unit, formatString2, wcdmaAcpResultKeys, null, freqIndex, 2, 3));
                m_samManager.AddMeasInfo(GetMeasurementInfo(resultItemList, "+5MHz Offset Abs Power", unit1, formatString2, wcdmaAcpResultKeys, null, freqIndex, 2, 4));
                m_samManager.AddMeasInfo(GetMeasurementInfo(resultItemList, "-10MHz Offset Rel Power", unit, formatString2, wcdmaAcpResultKeys, null, freqIndex, 2, 5));
                m_samManager.AddMeasInfo(GetMeasurementInfo(resultItemList, "-10MHz Offset Abs Power", unit1, formatString2, wcdmaAcpResultKeys, null, freqIndex, 2, 6));
                m_samManager.AddMeasInfo(GetMeasurementInfo(resultItemList, "+10MHz Offset Rel Power", unit, formatString2, wcdmaAcpResultKeys, null, freqIndex, 2, 7));
                m_samManager.AddMeasInfo(GetMeasurementInfo(resultItemList, "+10MHz Offset Abs Power", unit1, formatString2, wcdmaAcpResultKeys, null, freqIndex, 2, 8));
            }

            // SCPI commands are generated once, after every item has been added.
            m_samManager.AddScpiCommands(base.DataDictionary, ScpiExtender);
        }

        /// <summary>
        /// Get Measurement from the dd
        /// </summary>
        /// <param name="categoryName"></param>
        /// <param name="itemName"></param>
        /// <param name="unit"></param>
        /// <param name="formatString"></param>
        /// <param name="keys"></param>
        /// <param name="limitKey"></param>
        /// <param name="freqIndex"></param>
        /// <param name="measIndex"></param>
        /// <param name="resultIndex"></param>
        /// <returns></returns>
        private MeasurementInfo GetMeasurementInfo(
              string categoryName
            , string itemName
            , string unit
            , string formatString
            , string[] keys
            , string limitKey
            , int freqIndex
            , int measIndex
            , int resultIndex
        )
        {
            // Category, item, formatting, keys, limit and the three indices are handed to
            // MeasurementInfoMediator, which builds the returned MeasurementInfo.
            MeasurementInfoMediator mediator = new MeasurementInfoMediator(
                  categoryName
                , itemName
                , unit
                , formatString
                , _dataDictionary
                , keys
                , limitKey
                , freqIndex, measIndex, resultIndex
            );

            return mediator.MeasurementInfo;
        }

        /// <summary>
        /// Construct the relation of measurement and Mac side
        /// </summary>
        /// <param name="appName">My application name</param>
        /// <remarks>
        /// See Also - PA.StandardPresentatin.ApplicationManger
        /// </remarks>
        public void ConstructRelationWithMac(string appName)
        {
            // Must be called after construction and before PrepareResources, OnSetup or any
            // results pass, since those dereference the engine, SetupMac and ResultsGenerator.
            IPhysicsRequestFactories physicsRequestFactories = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

            // Capture engine
            MacFactory f = BriroDor.MAC.MacMetaFactory.Create();
            // The engine is created by type name, and its Completed event drives OnMacCompleted.
            m_MacMeas = (BriroDor.MAC.CombinedWcdma)f.CreateMeasurement("BriroDor.MAC.CombinedWcdma", appName, "MeasScience");
            m_MacMeas.Completed += new EventHandler(OnMacCompleted);

            // Common Iq capture mac
            m_commonIQAcq =
                (IMacSyncEngine)f.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler",
                                        appName,
                                        "MeasScience",
                                        new object[] { physicsRequestFactories.HostName });

            // Common diagosnis capture mac
            m_commonSweepAcq = (IMacSyncEngine)f.CreateSyncMeasurement("BriroDor.MAC.SASweepAcqHandler",
                                                       appName,
                                                       "MeasScience",
                                                       new object[] { physicsRequestFactories.HostName });

            
            // SetupMac gets the IQ and sweep engines only when both were created; otherwise the
            // shorter constructor is used. Either path casts the parent application to
            // IIQCaptureApplication.
            if (m_commonIQAcq != null && m_commonSweepAcq != null)
            {
                m_commonIQAcq.AddParentArrayManagerObserver(base.ArrayManagerObserver);
                m_commonSweepAcq.AddParentArrayManagerObserver(base.ArrayManagerObserver);

                m_SetupMac = new SetupMac(this, m_MacMeas, _dataDictionary, (IIQCaptureApplication)this._parentApp,
                                          m_commonIQAcq, m_commonSweepAcq, m_TestModelWcdma);
            }
            else
            {
                m_SetupMac = new SetupMac(this, m_MacMeas, _dataDictionary, (IIQCaptureApplication)this._parentApp,
                                          m_TestModelWcdma);
            }


            // The results generator writes through the base array managers for doubles and floats.
            m_ResultsGenerator = new ResultsGenerator(m_MacMeas, _dataDictionary, m_messageService, 
                                                      base.GetArrayManagerMeas<double>(), 
                                                      base.GetArrayManagerMeas<float>());

            // Host, platform database, server and initialize mode are set on the engine before
            // Initialize is called.
            m_MacMeas.PhysicsServerLocation = physicsRequestFactories.HostName;
            m_MacMeas.PlatformDatabase = m_Platform;
            m_MacMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            m_MacMeas.InitializeMode = BriroDor.MAC.WcdmaDemodCommon.InitializeModeType.InitializeComputationArrays;

            // Before TSW changes to new mechanism, user of 'PhysicsTransactionMaster' must call 'Initialize()'.
            // Now, TSW team updates mechanism.
            m_MacMeas.Initialize(null);

            //Binds Input Array of Mac Engine to Observer so it can handle relocations
            m_MacMeas.AddParentArrayManagerObserver(base.ArrayManagerObserver);
            // Needs m_samManager, which the constructor has already built, to supply the
            // serializer's lock.
            ConstructMeasResult();
        }//End of 'ConstructRelationWithMac(string appName)'

        /// <summary>
        /// ConstructMeasResult
        /// </summary>
        private void ConstructMeasResult()
        {
            // Dictionary keys written by the measurement-result serializer. Each tag has to be a
            // key present in the dictionary.
            string[] paramTags = new string[] 
            {
                "Center Frequency",
                "Radio Device",
                "Hsdpa Enable",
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
                "AcquisitionMethod",
                "Alpha",
                "IFGain",
                "IFGainAuto",
                "IfGainLowHigh",
                "Step Capture Interval",
                "ListAcqGateSource",
                "ListAcqGateRecovery",
                "Hopping Frequency List",
                "Hopping State List",
                "Rho Measurement State",
                "Rho Result Selection",
                "Rho Calc Length",
                "Rho Calc Offset",
                "Frame Capture Interval",
                "MeasInterval",
                "Sync Type for BTS",
                "Synchronization Symbol Rate",
                "Synchronization Code Number",
                "Sync Type for MS",
                "Primary Scramble Code",
                "Slot Format",
                "Preamble Signature",
                "Preamble Signature Auto",
                "Scramble Code Offset",
                "Scramble Code",
                "Scramble Code Hex",
                "Scramble Code Type",
                "Transient Period Exclude",
                "Spectrum Inversion",
                "Chip Rate",
                "PICH Code Number",
                "Timing Estimation",
                "Multi Channel Estimator",
                "Frequency Error Tolerance Range",
                "Symbol Boundary Custom Active Channel List (BTS)",
                "Symbol Boundary Custom Active Channel List - The Number of Entries (BTS)",
                "Symbol Boundary Custom Active Channel List - Load Preset",
                "Custom Active Channel (MS) - The Number of Entries",
                "Sync Start Slot",
                "Sync Start Slot State",
                "MICH Code Number",
                "MICH Code Number State",
                "Symbol Boundary BTS",
                "Symbol Boundary MS",
                "QPSK EVM Measurement State",
                "QPSK EVM Result Selection",
                "QPSK EVM Calc Length",
                "QPSK EVM Calc Offset",
                "Chip Rate (QPSK EVM)",
                "ACP Measurement State",
                "ACP Result Selection",
                "ACP Calc Length",
                "ACP Calc Offset",
                "FFT Length",
                "Meas Offset",
                "EVM Result I/Q Offset Limit",
                "Active Set Threshold",
                "Active Set Threshold Auto",
                "DTX/Burst Detect",
                "EvmResultIQOffset"                //To reflect EvmResultIqOffsetDepInfo
             };
            // The serializer shares the SAM UI lock, so it cannot interleave with OnProcessResults
            // writing results.
            CwcdMeasResultSerializer s_measResult = new CwcdMeasResultSerializer(
                  this.m_samManager.UIUpdateSyncRoot
                , paramTags
                , (DataDictionary)this._dataDictionary
                , this.ParentApplication.ApplicationInfo.ScpiName
                , ScpiName
            );
            this.DataSerializers.Add(DataContainerType.MeasResult, s_measResult);
        }//End of 'ConstructMeasResult()'

        /// <summary>
        /// Get Xmagn and complex type parameters for each trace
        /// </summary>
        /// <param name="commandType"></param>
        /// <param name="index"></param>
        /// <param name="xMagnifier"></param>
        /// <param name="isComplex"></param>
        /// <returns></returns>
        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index,
            out double xMagnifier, out bool isComplex)
        {
            xMagnifier = GetXMagnifierOfTrace(index);
            isComplex = IsComplexTrace(index);

            // Only indices 0 to 5 can ever be active. For X data, time traces are dropped, which
            // leaves 0, 2, 3, 4 and 5. For Y data, index 0 and the time traces are dropped, which
            // leaves 2 to 5. For any other command type, 0 to 5 stay active.
            bool traceActiveStatus = (index >= 0) && (index < 6);
            // Of the time-trace indices, only 1 falls inside the active range, so the other
            // indices listed here do not change the result.
            bool timeTrace = (index == 1)
                                    || (index == 6) || (index == 7)
                                    || (index == 10) || (index == 14)
                                    || (index == 15);
            bool uiTrace = timeTrace || (index == 0);

            // Update which traces are active based on the number of symbols per slot
            if (commandType == CalcDataCommandType.CalcXData)
            {
                traceActiveStatus &= !timeTrace;
            }
            if (commandType == CalcDataCommandType.CalcYData)
            {
                traceActiveStatus &= !uiTrace;
            }

            return traceActiveStatus;
        }//End of 'GetCalcDataParameters'

        /// <summary>
        /// Get Xmagnifier of each trace
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected virtual double GetXMagnifierOfTrace(int index)
        {
            // Index 0 scales by 1 / SampleTime, the engine's sample rate. A 1e-6 s sample time
            // gives 1e6, and every other index gives 1.
            double wcdmaIQRes; //magnifier of the dimension of the time data
            switch (index)
            {
                case 0:
                    wcdmaIQRes = 1 / m_MacMeas.SampleTime;
                    break;
                default:
                    wcdmaIQRes = 1;
                    break;
            }
            return wcdmaIQRes;
        }

        /// <summary>
        /// Is Each trace Complex
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        protected virtual bool IsComplexTrace(int index)
        {
            // Load data from WCDMA to AnalysisTraces
            bool isComplex;
            // Traces 0 and 5 are complex. Trace 8 is complex only when the radio device is BTS,
            // and every other trace is real.
            switch (index)
            {
                case (int)WcdmaTraceType.IqTrace://(0) IQ Trace
                case (int)WcdmaTraceType.MeasIqData://(5) IQAllRaw	IQ Estimation Results (including IQ Origin Offset)
                    isComplex = true;
                    break;
                case (int)WcdmaTraceType.DemodBits://(8) Presumbaly complex for FDD only.
                    isComplex = (m_radioDevice.Value == RadioDevice.BTS);
                    break;
                default:
                    isComplex = false;
                    break;
            }
            return isComplex;
        }

        /// <summary>
        /// Called during OnSetup().
        /// </summary>
        protected override void OnSetup()
        {
            // Clears both flags so that this run's results are processed and start without a
            // completed acquisition.
            m_isAborted = false;
            m_isAcquisitionExecuted = false;

            // SetupMac pushes settings and returns the device in use, which OnProcessResults
            // compares against later.
            m_RadioDevicePrevious = m_SetupMac.SetMacOnSetup();
            m_MacMeas.Setup();
            // Exception of the following code can be generated inside of the OnSetup() called by m_MacMeas.Setup()
            // when b.b. segment memory length is too small, etc. because of the illegal parameter settings
            if (m_MacMeas.IsSettingInvalid)
            {
                // There is no good error number.
                m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, string.Empty);
            }
        }

        /// <summary>
        /// Sets the abort flag before aborting the engine, so a results pass that runs afterward
        /// returns early.
        /// </summary>
        protected override void OnAbort(BriroDor.StateMachine.MeasStateMachine.MeasState lastState)
        {
            m_isAborted = true;
            m_MacMeas.Abort();
        }

        protected override void OnAcquisition()
        {
            // Starts the engine. Completion arrives asynchronously through OnMacCompleted, which
            // signals ProcessResults.
            m_MacMeas.Execute();
        }

        protected override void OnProcessResults()
        {
            // The lock serializes result writes with the serializer and any other holder of
            // UIUpdateSyncRoot.
            lock (m_samManager.UIUpdateSyncRoot)
            {
                // Both early returns leave the whole method, so results, auto scaling and the
                // dirty marker are skipped, and m_isAcquisitionExecuted stays set.
                if (m_isAborted == true) { return; }
                if(m_RadioDevicePrevious != m_radioDevice.Value) { return; }

                // The trace array is refreshed after Go has written the vectors, and the flag is
                // cleared so a later pass without a new acquisition reports false.
                m_ResultsGenerator.Go(m_isAcquisitionExecuted);
                SetupTraceArray();
                m_isAcquisitionExecuted = false;
            }
            // Set outside the lock, followed by the Y auto-scaling request.
            m_samManager.ResultsUpdated = true;
            FireAutoScalingEvent();

            // reset dirty marker after results update
            _dirtyMarker.Value = false;
        }//End of 'OnProcessResults()'

        //Called after results complete
        //update trace and new scpi commands
        private void SetupTraceArray()
        {
            // Slots 2 to 5, 8, 9 and 11 come from cached vectors, while slot 10 is looked up by
            // key on each call. The other slots are left untouched here.
            m_traceArray[2].Value = m_EvmVector.Value;
            m_traceArray[3].Value = m_MagErrorVector.Value;
            m_traceArray[4].Value = m_PhaseErrorVector.Value;
            m_traceArray[5].Value = m_IqTraceVector.Value;
            m_traceArray[8].Value = m_SingleSlotCdpVector.Value;
            m_traceArray[9].Value = m_RmsEvmVectorPerSlot.Value;
            m_traceArray[10].Value = _dataDictionary.SafeGet<IListParameter>("Slot Peak CDE Value").Value;
            m_traceArray[11].Value = m_FreqErrorVectorPerSlot.Value;
        }

        private void FireAutoScalingEvent()
        {
            // Raised with this measurement as sender and null arguments, and skipped when nobody
            // subscribes.
            if (YAutoScalingRequested != null)
            {
                YAutoScalingRequested(this, null);
            }
        }

        /// <summary>
        /// Override the DoAutoCouple to define the coupled settings.
        /// </summary>
        /// <param name="option"></param>
        public override void DoAutoCouple(CoupleType option)
        {
            // IF gain auto, active set threshold auto and the center frequency step state all
            // follow the coupling choice.
            bool coupleOn = (option == CoupleType.On);
            IBooleanParameter ifGainAutoCoupler = (IBooleanParameter)DDUtil.NullCheck(_dataDictionary, "IFGainAuto");
            IBooleanParameter ActiveSetThresholdAutoCoupler = (IBooleanParameter)DDUtil.NullCheck(_dataDictionary, "Active Set Threshold Auto");

            // Resolution is deferred so that all the changes below are resolved together by the
            // single Resolve call.
            _dependencyResolver.DeferResolve();

            m_CenterFreqStepState.Value = coupleOn;
            ifGainAutoCoupler.Value = coupleOn;
            ActiveSetThresholdAutoCoupler.Value = coupleOn;
            if (coupleOn == true)
            {
                // Coupling on sets both symbol boundaries to Auto. Coupling off sets fixed
                // choices, with a BTS test model and a custom MS list.
                m_symbolBoundaryBs.Value = TestModelWcdmaBsType.Auto;
                m_symbolBoundaryMs.Value = TestModelWcdmaMsType.Auto;
            }
            else
            {
                m_symbolBoundaryBs.Value = TestModelWcdmaBsType.TM1w16DpchwSccpch;
                m_symbolBoundaryMs.Value = TestModelWcdmaMsType.Custom;

            }
            _dependencyResolver.Resolve();

            if (m_messageService != null)
            {
                // An advisory is shown when coupling is turned on, and the message line is cleared
                // when it is turned off.
                if (coupleOn)
                {
                    m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(
                        CommonResources.TeleCoupleChangedMessage));

                }
                else
                {
                    m_messageService.ClearMsgLine();
                }
            }
        }//End of 'DoAutoCouple'

        /// <summary>
        /// Engine status bits are passed on to the status manager before results are requested.
        /// </summary>
        private void OnMacCompleted(object sender, EventArgs e)
        {
            // Filtering errors from state bits is too specific to callee, push definition
            // to caller. For now I think measurement should Aggregate the state bits received
            // from its macs and pass the aggregate list to the next level.
            _statusBitsManager.SetStatusBits(m_MacMeas.StatusBits);

            // Must be set before the signal, so that the following results pass tells
            // ResultsGenerator an acquisition has completed.
            m_isAcquisitionExecuted = true;
            SignalMeasControlEv(MeasControlEv.ProcessResults);
        }

        //Adding this special case event to test DataSource dependency change
        //do not abort and restart when dependency changes do not break and restart due
        //to autonomous decisions in transactions such as hsdpa, prach preamble signature, etc
        private void AbortAndRestartMeas(object sender, EventArgs e)
        {
            AbortAndRestart();
        }

        private void optAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            //This is for allowing the controling parameter in auto changing to 
            //restart the irreplular mechanical attenuation's change of value.
            m_EnforceAutoAtten.Value = true;
            // Forces auto attenuation to be enforced, then aborts and restarts through the
            // overload that takes true.
            AbortAndRestart(true);
        }

        private void RestartProcessResults(object sender, EventArgs e)
        {
            // Signals a Restart event instead of calling AbortAndRestart.
            SignalMeasControlEv(MeasControlEv.Restart);
        }

        private ListValue UpdateMeasReadFetchData(int index)
        {
            ListValue measReadFetchResult;
            // Index 0 copies the engine's raw IQ data into the reusable buffer. Other indices read
            // the meas/read/fetch result array. A null or empty result is replaced by a ListValue
            // built from 0.0.
            if (index == 0)
            {
                measReadFetchResult = 
                    ListValueUtil.CopyAndGetSAListValue(m_MacMeas.IqRawDataAllVr, m_IQRawDataTrace_Copy);
            }
            else
            {
                measReadFetchResult = m_MeasReadFetchResults[index].Value;
            }

            if (measReadFetchResult != null && measReadFetchResult.Length != 0)
            {
                return measReadFetchResult;
            }

            return new ListValue(0.0);
        }

        #endregion

        /// <summary>
        /// Raised by FireAutoScalingEvent after each completed results pass.
        /// </summary>
        public event EventHandler YAutoScalingRequested;
        #region IEvmMeasurement Members

        /// <summary>
        /// Explicit implementation that exposes the base ScpiExtender through IEvmMeasurement.
        /// </summary>
        Keysight.SA.AppCommon.ScpiExtender IEvmMeasurement.ScpiExtender
        {
            get { return ScpiExtender; }
        }

        #endregion

        #region InterruptLOCS When Preselector is off
        
        /// <summary>
        /// OnPresetting
        /// After the base presetting, enables the electrical attenuation state.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            // After the base preset, the electrical attenuation state is re-enabled.
            base.OnPresetting(sender, e);

            IBooleanParameter ElectricalAttenuationState = base.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
            {
                ElectricalAttenuationState.Enabled = true;
            }
        }

        protected override void SwappedIn()
        {
            // After the base swap-in, the microwave path's valid settings are recomputed from the
            // platform's implemented paths.
            base.SwappedIn();
            
            // Modifies the Microwave valid settings when switched to the measurement.
            Hashtable hash = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, hash);
        }

        #endregion
    }
}
