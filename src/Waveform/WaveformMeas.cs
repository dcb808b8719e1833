using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;

using BriroDor.Application;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;

using Keysight.SA.Data;
using Keysight.SA.Graph.DrawEngine;
using BriroDor.Graph.DrawEngine;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.StateMachine;
using BriroDor.SystemInternal;
using BriroDor.Types;
using BriroDor.Dsp;
using BriroDor.Measurements.Misc;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Utils;
using Common.DR;
using BriroDor.Serialize;
using Agilent.SAPhysics.ResourceLock;
using Xsa.Measurement.Core;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;
namespace BriroDor.Measurements.Waveform
{
    using Waveform = BriroDor.MAC.Waveform;
    /// <summary>
    /// This file defines the class for the IQ Waveform measurement.
    /// 
    /// </summary>
    public class WaveformMeas : MeasurementBase
    {
        #region MAC
        /// <summary>
        /// The waveform engine created in ConstructRelationWithMac; null until then, and set back
        /// to null by Dispose.
        /// </summary>
        protected Waveform m_MacMeas;
        #endregion

        /// <summary>
        /// Result serializer built in InitializeMeasResultSerializer once the results generator
        /// exists, then registered in DataSerializers.
        /// </summary>
        private WaveformMeasResultSerializer m_xsb = null;

        #region Internal Components

        protected SetupMac m_SetupMac;
        protected ResultsGenerator m_ResultsGenerator;
        /// <summary>
        /// Creates ResultGenerator
        /// </summary>
        public ResultsGenerator ResultsGen
        {
            get
            {
                return m_ResultsGenerator;
            }
        }


        /// <summary>
        /// Marker Param Group for the Waveform measurement.
        /// </summary>
        protected MarkerParamGroup m_MarkerParamGroup;
        /// <summary>
        /// Marker Param Group for the Waveform measurement.
        /// </summary>
        public MarkerParamGroup MarkerParamGroup
        {
            get
            {
                return m_MarkerParamGroup;
            }
        }

        protected DiagAcqParamEventHandlers m_diagDataAcqEventHandlers;
        protected IEnumParameter m_IFGain;
        protected IBooleanParameter m_IFGainHw;
        private IBooleanParameter m_ResultsUpdated;

        private ErrorsAndWarningsTable m_ErrorsAndWarningsTable;
        private IMessageService m_messageService;
	
        protected TriggerParamEvents _triggerParamEvents;
        protected Dictionary<string, double> _defaultValueData;
        /// <summary>
        /// Flag that indicates if measurement is restarting a pending state.
        /// </summary>
        private bool m_restartPendingState;
        /// <summary>
        /// Used to determine if a reset is needed
        /// </summary>
        private bool m_ResetIQParams;

        /// <summary>
        /// Number of CalcData trace indexes; GetCalcDataParameters accepts only indexes 0 to
        /// NUM_TRACES - 1.
        /// </summary>
        private const int NUM_TRACES = 3;

        #region MeasMode

        /// <summary>
        /// Stays null unless the first constructor is given a mode; DoAutoAttenuation and
        /// DoAutoPowerRanging read .Value, so those paths need a mode set.
        /// </summary>
        protected MeasMode? m_measMode = null; //coverity 10480, no default value

        #endregion

        #region Auto Atten

        protected IBooleanParameter m_enforceAutoAtten;

        protected IRelativeAmplitudeParameter m_peakToMeanRatio;
        protected IEnumParameter m_optAttenMinClip;
        protected IRelativeAmplitudeParameter m_mechAtten;
        protected IDoubleParameter m_autoCalcElecAtten;
        protected IDoubleParameter m_autoCalcMechAtten;
        protected SetupAssistant m_setupAssistant;
        protected AutoAttenuator m_autoAttenMop;
        protected AutoPowerRanging m_autoPowerRangingMop;
        protected IBooleanParameter m_isAutoRangingEnabled;
        #endregion

        #region Shared Mac

        /// <summary>
        /// This is the shared IQ Acquisition mac object.
        /// </summary>
        protected IMacSyncEngine m_commonIQAcq;

        #endregion

        /// <summary>
        /// Used by auto attenuators
        /// </summary>
        protected IDoubleParameter m_peakPowerHolder;

        #endregion
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="app">app</param>
        public WaveformMeas(IApplication app, WaveformMeasConfig measConfig, MeasMode? measMode = null)
            : base("WAV", app, measConfig)
        {
            // The message service may be null; DoAutoCouple checks for that before posting, but
            // CheckLimits does not.
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            base.ScpiName = "WAVeform";
            base.DisplayName = "IQ Waveform";
            base.HelpContext = 9500;
            // Without a mode m_measMode stays null, and the auto attenuation and power ranging
            // steps would throw on m_measMode.Value.
            if (measMode.HasValue)
            {
                m_measMode = measMode.Value;
            }

            // Must come after the names are set, because Initialize builds the display title and
            // the SCPI commands from this state.
            Initialize();
        }        

        public WaveformMeas(IApplication app, WaveformMeasConfig measConfig)
		: base("WAV", app, measConfig)
        {
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            // This constructor also builds the status bits manager; the first constructor relies
            // on the one the base class provides.
            _statusBitsManager = new MeasurementStatusBitsManager(_name, m_messageService, base.NoResultsBitsManager, null);
            base.ScpiName = "WAVeform";
            base.DisplayName = "IQ Waveform";
            base.HelpContext = 9500;

            Initialize();
        }

        protected override void Initialize()
        {
            base.Initialize();
            _viewAdapter.InitializeDisplayTitle("IQ Waveform",
                MeasurementViewAdapter.DisplayTitleScpi.RfFixed);
            // The IF database must be in the dictionary before the state factories are created,
            // since they look it up under "ActiveIFDB".
            ActiveIFDatabase activeIFs =
                new ActiveIFDatabase(_dataDictionary, IFPathSelection.Main, base.MeasConfig.SupportAuxWB);
            _dataDictionary["ActiveIFDB"] = activeIFs;
            InitActiveIFDatabase(activeIFs);
            // Disposing the manager ends registration, so every factory has to be added inside
            // this block.
            using (StateFactoryManager factoryManager = new StateFactoryManager(base.DataDictionary, base.ScpiExtender))
            {
                CreateStateFactory(factoryManager);
            }
            // Order matters: the data objects cached here, and the marker group made by the
            // factories, must exist before the dependency resolver and the events use them.
            InitializeOtherDataObjects();
            InitializeDR();
            InitializeEvents();
            // Must come after InitializeDR, because toggling the auto flag goes through the
            // dependency that computes the phase noise value.
            CheckPhaseNoiseOptAvailability();
            // Runs last, so the stored defaults are the values left after all dependencies have
            // been resolved once.
            SaveDefaultValues();
        }


        #region Dispose Pattern

        /// <summary>
        /// Disposes the Waveform measurement
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (null != m_MacMeas)
                {
                    // Unhook the handler before disposing, so a late completion cannot signal a
                    // measurement that is going away.
                    m_MacMeas.Completed -= OnMacCompleted;
                    m_MacMeas.Dispose();
                }
                if (null != m_commonIQAcq)
                {
                    m_commonIQAcq.Dispose();
                }
            }

            // Cleared even when disposing is false, so later calls see null rather than a disposed
            // engine.
            m_MacMeas = null;
            m_commonIQAcq = null;

            base.Dispose(disposing);
        }

        #endregion

        public override void SetupSystemParamsStepRpgProviders()
        {
            //Note that this method uses the BlockIqInRelPwr32, which is derived from the IF gain, due to the
            //IF gain correction being decoupled from the main IF gain.
            base.SetupSystemParamsStepRpgProviders();
            // Binds the external gain step and knob providers to the RF envelope Y scale per
            // division.
            SetupExtGainStepRpgProviders("WAV_YScalePerDiv_RfEnv", "Y Scale Type");
        }

        #region Recalling State interface

        /// <summary>
        /// Handles recalling state. It checks the object <c>data</c> and check if the Recalling state is from an old waveform
        /// measurement who's filter key was "IFFilter Type", if it is, it fix it before it goes to the base class's recall
        /// </summary>
        /// <param name="data">old state data</param>
        public override void RecallingState(Hashtable data)
        {
            //CCLApplication must keep it as true because of this magic
            _dataDictionary.SafeGet<IBooleanParameter>("Recall").Value = true;

	        // Older saved states use the key "WAV_IFFilterType"; it is moved to
	        // "WAV_IFFilterShape" before the base recall sees the table.
	        if((data.Contains("WAV_IFFilterType")))
            {           
                data["WAV_IFFilterShape"] = data["WAV_IFFilterType"];
                data.Remove("WAV_IFFilterType");
            }
            // The marker arrays are copied straight from the table first, and the base recall then
            // handles the remaining keys.
            MarkerRecallingState(data);
            base.RecallingState(data);
        }

 
        /// <summary>
        /// Handle state recalled
        /// </summary>
        /// <param name="sender">object that created the event</param>
        /// <param name="e">state recalled event arguments</param>
        protected override void OnStateRecalled(object sender, EventArgs e)
        {
            base.OnStateRecalled(sender, e);
            // Toggle the results flag so that listeners redraw with the recalled state.
            FireResultsUpdatedEvent();
            // Cleared only after the base recall has finished, so dependencies see the recall as
            // in progress for its whole length.
            _dataDictionary.SafeGet<IBooleanParameter>("Recall").Value = false;
        }

        /// <summary>
        /// Adds the SCPI commands of the measurement, the marker Y query and the diagnostic store commands.
        /// </summary>
        /// <param name="theTree"></param>
        public override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);

            // Adds the per-marker Y query, which the generic tree does not provide.
            this.CreateMarkerYNode(theTree);

            StoreBebopInfo.AddDiagStoreBebopCommands(theTree, this.ScpiName, 
                this.StoreBebopParams,
                this.StoreBebopOutputs,
                null,
                this.StoreBebopAdhXml);
        }

        #endregion


        #region Scpi


        /// <summary>
        /// StoreBebopParams for debugging.
        /// </summary>
        /// <param name="filePath"></param>
        private void StoreBebopParams(string filePath)
        {
            // An empty path falls back to a fixed default folder; a null path is passed on
            // unchanged.
            if(filePath == string.Empty)
            {
                filePath = @"C:\temp";
            }

            // Needs ConstructRelationWithMac to have run first, or m_MacMeas is null.
            m_MacMeas.StoreBebopParams(filePath);
        }

        /// <summary>
        /// StoreBebopOutputs for debugging.
        /// </summary>
        /// <param name="filePath"></param>
        public void StoreBebopOutputs(string filePath)
        {
            if (filePath == string.Empty)
            {
                filePath = @"C:\temp";
            }

            m_MacMeas.StoreBebopOutputs(filePath);
        }

        public void StoreBebopAdhXml(string filename)
        {
            if (filename == string.Empty)
            {
                filename = @"C:\temp\waveformBebop.xml";
            }

            m_MacMeas.StoreBebopAdhXml(filename);
        }

    #endregion

    #region Private

    /// <summary>
    /// Create the Mac and establish mac/measurement level relationship.
    /// </summary>
    /// <param name="appName">A string containing a name of the application. Which will be used for physics engine.</param>
    public void ConstructRelationWithMac(string appName)
        {
            // Called from outside after construction; until then m_MacMeas, the setup helper and
            // the results generator are all null.
            IPhysicsRequestFactories physicsSvcRqstFactory = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
            MacFactory macMeasFactory = MacMetaFactory.Create();

            //Create the IQ Waveform from tags file
            m_MacMeas =
                (Waveform)macMeasFactory.CreateMeasurement("BriroDor.MAC.Waveform",
                                                           appName,
                                                           "MeasScience");

            // Both engines report array updates to the same observer, so the two result streams
            // are fed into one manager.
            m_MacMeas.AddParentArrayManagerObserver(ArrayManagerObserver);

            //Create the common IQAcq object
            m_commonIQAcq = (IMacSyncEngine)macMeasFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler",
                                                                                 appName,
                                                                                 "MeasScience",
                                                                                 physicsSvcRqstFactory.HostName);
            // Each available range mechanism is set up: hardware auto front-end gain needs no
            // helper object, RF input power ranging and the attenuator do.
            if (null != m_commonIQAcq)
            {
                (m_commonIQAcq as IArrayManager).AddParentArrayManagerObserver(ArrayManagerObserver);
                
                // This branch creates no helper object.
                if (IoUtils.AutoFeGainAvailable())
                {
                    //Hardware supports auto power ranging
                    m_isAutoRangingEnabled.Value = true;
                }
                if (IoUtils.RFInputPowerRangingAvailable)
                {
                    m_autoPowerRangingMop = new AutoPowerRanging(m_commonIQAcq, _dataDictionary);
                    m_isAutoRangingEnabled.Value = true;
                }
                if (IoUtils.AttenIsAvailable)
                {
                    m_autoAttenMop = new AutoAttenuator(m_commonIQAcq, _dataDictionary);
                    m_isAutoRangingEnabled.Value = true;
                }
                else if (!IoUtils.AutoFeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable)
                {
                    m_isAutoRangingEnabled.Value = false;
                }
            }
            else
            {
                //common IQAcq not available,so don't allow Auto range
                m_isAutoRangingEnabled.Value = false;
            }


            // The setup assistant runs its operations on every OnSetup, just before the engine is
            // set up.
            m_setupAssistant = new SetupAssistant(this, m_MacMeas);
            if (IoUtils.RFInputPowerRangingAvailable)
            {
                m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
            }

            // Subscribe before Initialize, so a completion raised during setup still reaches
            // OnMacCompleted.
            m_MacMeas.Completed += OnMacCompleted;
            m_MacMeas.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
            m_MacMeas.PhysicsServerLocation = physicsSvcRqstFactory.HostName;
            m_MacMeas.PlatformDatabase = _dataDictionary.SafeGet("PlatformDatabase") as Hashtable;
            m_MacMeas.Initialize();
            
            m_ErrorsAndWarningsTable = macMeasFactory.GetErrorsAndWarnignsTable();
            // Must come after m_MacMeas.Initialize, because both helpers keep a reference to the
            // engine.
            CreateSetupMacAndResultGenerator();
            // Must come after CreateSetupMacAndResultGenerator, because the serializer is
            // initialized with m_ResultsGenerator.
            InitializeMeasResultSerializer();
        }

        /// <summary>
        /// The setup helper and the results generator share the engine and the data dictionary with
        /// this measurement.
        /// </summary>
        private void CreateSetupMacAndResultGenerator()
        {
            m_SetupMac = new SetupMac(this, m_MacMeas, _dataDictionary, MeasConfig);
            m_ResultsGenerator = new ResultsGenerator(m_MacMeas, _dataDictionary, _statusBitsManager, MeasConfig , GetArrayManagerMeas<float>());
        }

        /// <summary>
        /// Setup
        /// </summary>
        protected override void OnSetup()
        {
            // Marks the setup window; it is cleared again at the end, but not if a step in between
            // throws.
            DataDictionary.SafeGet<IBooleanParameter>("WAV_IsSettingUp").Value = true; // AR #54222

            IEnumParameter feGainAutoManual = _dataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
            //Front End Gain setting
            if (IoUtils.HwRxCFreqAndPwrRangeSettable() && IoUtils.IsIfioAsRfio)
            {
                // AR #54222 - V1.1 Desktop SA rev 2.20 - M1720A firmware integration
                // DO autoattan and/or auto power ranging here.

                #region The difference part from VSA's   
                if ((ManualAutoOff)feGainAutoManual.Value == ManualAutoOff.Auto)
                {
                    AutoAtten();
                }
                else if ((ManualAutoOff)feGainAutoManual.Value != ManualAutoOff.Off) // Manual
                {
                    if (IoUtils.RFInputPowerRangingAvailable)
                    {
                        AutoPowerRanging();
                    }
                }

                // The trigger parameters are set from the peak power found by the ranging step
                // above.
                TriggerUtils.SetMacParameters(m_MacMeas, base.DataDictionary, m_peakPowerHolder.Value);
                #endregion
            }

            // The state lock keeps parameter changes from happening while the engine is being set
            // up.
            lock (DataObject.SyncRoot)
            {

                // Errors here are only logged, so setup goes on with whatever engine state is
                // left.
                ResetMacParametersOnSetup();
                //get setup for fast capture if supported by measurement
                if (base.MeasConfig.SupportFastCapture)
                {
                    FastCaptureSetupAdditionalParams();
                }

                m_setupAssistant.Run();

                // CheckLimits reads the sample interval the engine chose, so it must run after
                // Setup.
                m_MacMeas.Setup();
                CheckLimits();
                // OnAcquisition hands this flag to the engine once and then clears it, so only the
                // first capture after a setup resets the IQ parameters.
                m_ResetIQParams = true;
            }

            DataDictionary.SafeGet<IBooleanParameter>("WAV_IsSettingUp").Value = false; // AR #54222
        }


        /// <summary>
        /// Called once state machine has informed Menu Class it's ok to restart the measurement
        /// and measurement has gone to ready state.
        /// </summary>
        protected override void OnReady()
        {

        }


        /// <summary>
        /// Start Acquisition
        /// </summary>
        protected override void OnAcquisition()
        {
            lock (DataObject.SyncRoot)
            {
                //Get average count for Mac.
                m_MacMeas.AverageCount = _dataDictionary.SafeGet<IIntParameter>("Average Counter").Value + 1;
                //reset the flag
                m_restartPendingState = false;
                // Reads the flag and clears it right away, so it is used once per setup.
                m_MacMeas.ResetIQParams = m_ResetIQParams;
                m_ResetIQParams = false;
                // Copies the IF gain the engine actually applied into the hardware gain parameter.
                m_IFGainHw.Value = m_MacMeas.IFHighGain; // AR #54222
                m_MacMeas.PipelinedAcqEnabled = PipelinedAcqSuitable;
            }
            //don't need to lock at physics level
            m_MacMeas.Execute();
        }

        /// <summary>
        /// Processes the results delivered by the Mac.
        /// </summary>
        protected override void OnProcessResults()
        {
            //update overload bitmap
            _statusBitsManager.SetStatusBits(m_MacMeas.StatusBits);

            // On an ADC overload the hardware high IF gain is reported as off.
            if (_statusBitsManager.AdcOverloadState)
            {
                m_IFGainHw.Value = false;
            }
            lock (DisplaySyncRoot)
            {
                // When a restart is pending, the fetch of new results is skipped, and the flag is
                // cleared so the next pass takes results again.
                if (!m_restartPendingState)
                {
                    // Delegate regular processing to helper object.
                    m_ResultsGenerator.GetMacResults();
                    IBooleanParameter dpdEnable = base.DataDictionary.SafeGet<IBooleanParameter>("dpdEnable");
                    // With DPD on, the DPD results are served by UpdateMeasReadFetchData, so
                    // drawing, the update event and the trigger adjustment are all skipped.
                    if (dpdEnable.Value)
                    {
                        return;
                    }
                }
                else
                {
                    m_restartPendingState = false;
                }
                //Force to display what we get.
                m_ResultsGenerator.Go(); // AR #54222
                //Fire the data updated event.
                FireResultsUpdatedEvent(); // AR #54222

                // Needs the new WAV_MaxCurPwr, so it must run after the results are in.
                this.UpdateRelRfBurstTrig();
            }
        }

        /// <summary>
        /// This function Fills the display buffer
        /// with the invalid values. It is to be used
        /// by all those measurments that are introduced partially
        /// and we want it to have the functionality to fill the display buffer
        /// with invalid parts.
        /// </summary>
        protected override void OnMeasInvalidProcessResults()
        {
            lock (DataObject.SyncRoot)
            {
                // Fills the raw IQ trace from the NaN list so the display shows no valid data.
                m_ResultsGenerator.FillWithInvalidValues();
                IBooleanParameter resultprm = _dataDictionary.SafeGet<IBooleanParameter>("WAV_ResultsUpdated");
                // Set to true rather than toggled, so a listener that only reacts to a change sees
                // nothing if the flag is already true.
                resultprm.Value = true;
                _dirtyMarker.Value = false;
            }

            base.OnMeasInvalidProcessResults();
        }

        #endregion

        #region Handler for Abort

        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {
            m_MacMeas.Abort();

                // Fast capture keeps physics locks and turns auto alignment off; abort must give
                // both back.
                if (base.MeasConfig.SupportFastCapture)
                {
                    FastCaptureAbort();
                }
        }

        protected override void ExitMeasOff()
        {
            base.ExitMeasOff();
            // Flipping the value fires the restart hook dependency on every exit.
            DDUtil.ToggleBooleanParam(_dataDictionary, "RestartHook");
        }
        #endregion

        #region SwapWhen

        /// <summary>
        /// Prepare resources
        /// </summary>
        public override void PrepareResources()
        {   
            base.PrepareResources();
            m_ResultsGenerator.PrepareResources();

            //Put physics object into a "post close, but active for results" mode
            m_MacMeas.Enabled = true;
            // Rebinds the trigger level step sizes, which can be lost while the measurement is
            // swapped out.
            BindTriggerLevelsToScalePerDiv();
            _triggerParamEvents.PrepareResources();

        }

        /// <summary>
        /// Release resources
        /// </summary>
        public override void ReleaseResources()
        {

            m_MacMeas.Enabled = false; // GoDone #57181 - Waveform meas Abort flow: to be reviewed as part of redesigning.
            //Release untouched physics object

            m_ResultsGenerator.ReleaseResources(); // AR #54222
            base.ReleaseResources();
        }

        #endregion

        #region CalcData
        /// <summary>
        /// Get CalcData setup values.
        /// </summary>
        /// <param name="commandType">CalcData command type</param>
        /// <param name="index">Data index</param>
        /// <param name="xMagnifier"></param>
        /// <param name="isComplex"></param>
        /// <returns>CalcData setup values</returns>
        protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
        {
            // Both outputs are set even when the method returns false.
            xMagnifier = GetXMagnifierOfTrace(index);
            isComplex = IsComplexTrace(index);

            bool hasParam = (index >= 0 && index < NUM_TRACES) ;
            // Index 1 holds scalar results, so a CalcData processing command on it is rejected.
            if (commandType != CalcDataCommandType.CMD_NONE && index == 1)
            {
                hasParam = false;
            }
            return hasParam;
        }

        /// <summary>
        /// Get xMagnifier of given trace index.
        /// Sub class can override this function. 
        /// </summary>
        /// <param name="index">trace index</param>
        /// <returns>xMagnifier value</returns>
        protected virtual double GetXMagnifierOfTrace(int index)
        {
            double xMagnifier;
            double _sampleIntv = _dataDictionary.SafeGet<ITimeParameter>("WAV_SampleInterval").Value;
            // The I/Q trace (0) and the RF envelope (2) are sampled in time, so X is scaled by the
            // sample rate; index 1 is scalar, so it uses 1.
            if (index == 0 || index == 2)
            {
                xMagnifier = IFBwUtilities.GetSampleRate(_sampleIntv);
            }
	        else {
                xMagnifier = 1;
            }

            return xMagnifier;
        }

        /// <summary>
        /// Check if given trace is complex trace of not
        /// Sub class can override this function. 
        /// </summary>
        /// <param name="index">trace index</param>
        /// <returns></returns>
        protected virtual bool IsComplexTrace(int index)
        {
            bool isComplex;
            if(index == 0)
            {
                // IQ complex
                isComplex = true;
            }
            else
            {
                // RF Envelope is not Complexi
                isComplex = false;
            }
            return isComplex;
        }
        #endregion

        #region DoSoftKeyAutoCouple

        /// <summary>
        /// DoAutoCouple() is called when a softkey is pressed.
        /// </summary>
        public override void DoAutoCouple(CoupleType option)
        {
            // Only a dynamic couple turns the three auto settings on; any other option turns them
            // off.
            bool autoCoupled = (option == CoupleType.Dynamic) ? true : false;
            // Defers the dependency resolve, so the three changes are resolved once together
            // instead of one by one.
            DependencyResolver.DeferResolve();
            DataDictionary.SafeGet<IBooleanParameter>("WAV_AdcDitherAuto").Value = autoCoupled;
            DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto").Value = autoCoupled;	
            // BBIQ range auto is only set where it is present and supported; otherwise it is left
            // alone.
            if (DataDictionary.Contains("BBIQ Range Auto Supported") && DataDictionary.SafeGet<IBooleanParameter>("BBIQ Range Auto Supported").Value && DataDictionary.Contains("BBIQ Range Auto"))
            {
                DataDictionary.SafeGet<IOnOffParameter>("BBIQ Range Auto").Value = autoCoupled ? OnOffValue.On : OnOffValue.Off;
            }
            DependencyResolver.Resolve();

            if (m_messageService != null)
            {
                if (autoCoupled)
                {
                    m_messageService.PostAdvisoryMsg(MessageResource.Common_AutoCoupled);
                }
                else
                {
                    m_messageService.ClearMsgLine();
                }
            }
        }
        #endregion

        #region Event Handlers for Data objects
        /// <summary>
        /// Handles Mac Completed Event
        /// </summary>
        /// <param name="source">event source</param>
        /// <param name="args">Mac Completed event arguments</param>
        private void OnMacCompleted(object source, EventArgs args)
        {
            Trace.WriteLineIf(MeasurementBase._debug.TraceInfo, "OnMacCompleted", _name);
            // The engine signals the end of a capture; this moves the state machine on to result
            // processing.
            SignalMeasControlEv(MeasControlEv.MeasDone);
        }

            /// <summary>
            /// Event handler while Radio Device combobox value change
            /// </summary>
            private void DoAbortAndRestart(object sender, EventArgs e)
            {
                AbortAndRestart();
            }

        private void DirtyMarker_Update(object sender, EventArgs e)
        {
                    // Marks the marker values as stale, so they are worked out again against the
                    // new data.
                    _dirtyMarker.Value = true;
            }
            
            private void SignalInput_ValueChanged(object sender, EventArgs e)
            {
            // Resetting Max RBW is needed here because of the dependencies with FreqRpg and WAV_InfoBw. These two parameters have direct controls causing changed events when its values are changed from there. While this measurement doesn't launch DR on orientation change (probably thru some mechanism), it would never be able to adapt to the IFGain parameter changes that cause min-max limits on FreqRpg and WAV_InfoBw. This adaptation thus need to be forced thru this method. A better alternative would be to trigger DR on orientation change and make this method public so that it can be invoked from MeasurementBase.
            // AR:48436
            ActiveIFDatabase ifDb = _dataDictionary.SafeGet<ActiveIFDatabase>("ActiveIFDB");
            IFrequencyParameter infoBw = _dataDictionary.SafeGet<IFrequencyParameter>("WAV_InfoBw");
            IFrequencyParameter freqRpg = _dataDictionary.SafeGet<IFrequencyParameter>("FreqRpg");
            // The maximums of both controls are rebuilt from the active IF paths, because a change
            // of signal path moves the limits.
            InfoBwUtils.AdjustMaxValue(infoBw, ifDb);
            InfoBwUtils.AdjustMaxValue(freqRpg, ifDb);
        }
        #endregion

        #region Basic Initialization
        /// <summary>
        /// Caches the dictionary parameters used in setup and acquisition; the keys must already
        /// exist from the factories.
        /// </summary>
        protected virtual void InitializeOtherDataObjects()
        {
            // initialize data member
            m_restartPendingState = false;

            m_IFGain = _dataDictionary.SafeGet<IEnumParameter>("WAV_IFGain");
            m_IFGainHw = _dataDictionary.SafeGet<IBooleanParameter>("WAV_IFGainHW");
            m_ResultsUpdated = _dataDictionary.SafeGet<IBooleanParameter>("WAV_ResultsUpdated");

            #region Auto Atten
            m_enforceAutoAtten = base.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
            m_peakToMeanRatio = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
            // A plain cast gives null when the key is missing, and the parameter is then created
            // locally.
            m_optAttenMinClip = base.DataDictionary["Optimize Mechanical Atten Range"] as IEnumParameter;
                
            if(m_optAttenMinClip == null)
            {
                //Create OptAtten Command parameters-- above.
                m_optAttenMinClip = this.CreatePowRagneOptCommand();
			}

            m_isAutoRangingEnabled = base.DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
            m_autoCalcElecAtten = base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
            m_mechAtten = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_autoCalcMechAtten = base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");

            m_peakPowerHolder = base.DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
            #endregion

            // View counters between 1 and 2 that are not saved or recalled with the state.
            _viewAdapter.Add("IQ Waveform", new IntParameter
                                                                  {
                                                                      Key = "IQ Waveform",
                                                                      MinValue = 1,
                                                                      MaxValue = 2,
                                                                      Value = 1,
                                                                      DefaultValue = 1,
                                                                      SaveRecallType = SaveRecallType.None
                                                                  });
            _viewAdapter.Add("RF Envelope", new IntParameter
                                                                {
                                                                    Key = "RF Envelope",
                                                                    MinValue = 1,
                                                                    MaxValue = 2,
                                                                    Value = 1,
                                                                    DefaultValue = 1,
                                                                    SaveRecallType = SaveRecallType.None
                                                                });
        }
        #endregion

        #region Dependency Resolver
        private void InitializeDR()
        {
            // The resolver shares the state lock, so its resolves cannot interleave with setup and
            // acquisition.
            _dependencyResolver.TracingOff();
            _dependencyResolver.StateLock = DataObject.SyncRoot;
            AddDependencyInfos();
            // Init must come after every dependency has been added.
            _dependencyResolver.Init();
        }

        protected virtual void AddDependencyInfos()
        {
            IDataDictionary d = _dataDictionary;

            AddTriggerDependencyInfo();

            ///These are shared dependencies declared here to avoid issues with
            ///array ordering in the dependency resolver
            IFrequencyParameter infoBw = d.SafeGet<IFrequencyParameter>("WAV_InfoBw");
            Type centerFreqType = typeof(CenterFrequencyDepInfo);
            Type infoBwType = typeof(InfoBWDepInfo);
            Type[] internalPreampChanges = new Type[] { centerFreqType, infoBwType, typeof(InternalPreampOnOffDepInfo) };
            Type[] elecAttenuatorOnChanges = new Type[] { centerFreqType, infoBwType, typeof(ElecAttenOnDepInfo) };
            Type[] rfInputPortChangesChanges = new Type[] { centerFreqType, infoBwType, typeof(RFInputPortDepInfo) };
            Type[] microwaveBypassChanges = new Type[] { typeof(MicrowavePathControlDepInfo) , typeof(LowBandSwitchBypassWaveformDepInfo), };
            List<string> elecAttenuatorDeps = new List<string>();
            elecAttenuatorDeps.Add(centerFreqType.Name);
            elecAttenuatorDeps.Add(infoBwType.Name);

            //Declares all the dependencies
            IAmplitudeParameter clipLvlParam = d.SafeGet<IAmplitudeParameter>("ClippingLevel");
            // Clipping level changes mark the markers dirty.
            Type[] slaveClipDepinfo = new Type[] { typeof(DirtyMarkerDepInfo) };

            //Add InstState dependencies
            DependencyResolver.Add(new RecallEventDepInfo(d));
            _dependencyResolver.Add(new RFInputPortDepInfo(d));
            _dependencyResolver.Add(new SignalInputPortDepInfo(d));
            _dependencyResolver.Add(new ImpedanceDepInfo(d));
            _dependencyResolver.Add(new BbiqSignalInputDepInfo(d));

            //Add Parameter critical for flatness and latency calculations
            _dependencyResolver.Add(new CenterFrequencyDepInfo(d));
	        // Center frequency limits from preselector, preamp and attenuator apply only when the
	        // IF port is used as the RF port.
	        if (IoUtils.IsIfioAsRfio)
	        {
                // center frequency range restriction due to presel center, internal preamp path, and elec atten.
                CenterFrequencyRestrictDepFactory.AddCfRelatedDependInfo(_dependencyResolver, d);
	        }
            _dependencyResolver.Add(new CurrentCFMinMaxDepInfo(d));
            _dependencyResolver.Add(new EXMCFMinMaxDepInfo(d));

            //Add WaveformState dependencies
            _dependencyResolver.Add(new CaptureTimeDepInfo(d));
            _dependencyResolver.Add(new UsedCaptureTimeDepInfo(d));
            _dependencyResolver.Add(new UsedAcqPointsDepInfo(d));
            _dependencyResolver.Add(new SampleIntervalDepInfo(d));
            _dependencyResolver.Add(new DeltaTimeDepInfo(d));
            _dependencyResolver.Add(new AvgTypeDepInfo(d));
            _dependencyResolver.Add(new AvgTypeAutoDepInfo(d));
            _dependencyResolver.Add(new AvgModeDepInfo(d));
            _dependencyResolver.Add(new AvgStateDepInfo(d));
            _dependencyResolver.Add(new AvgNumberDepInfo(d));
            _dependencyResolver.Add(new HwAveragingDepInfo(d));
            _dependencyResolver.Add(new HwAveragingAutoDepInfo(d));
            _dependencyResolver.Add(new WavTriggerSourceDepInfo(d));
            _dependencyResolver.Add(new WavPeriodicTriggerPeriodDepInfo(d));
            _dependencyResolver.Add(new RefOscDepInfo(d));
            _dependencyResolver.Add(new ExtFreqRefDepInfo(d));
            _dependencyResolver.Add(new SignalInputDepInfo(d));
            _dependencyResolver.Add(new InputCouplingDepInfo(d));
            _dependencyResolver.Add(new CommonPreselectorAdjustDepInfo(d, infoBw, rfInputPortChangesChanges));
            _dependencyResolver.Add(new IsBandZeroDepInfo(d, infoBw, rfInputPortChangesChanges));
            _dependencyResolver.Add(new IsHyraxBandDepInfo(d, infoBw, rfInputPortChangesChanges));
            IFPathStateHelpers.AddIFPathSelectionDepInfos(
            d, _dependencyResolver, infoBw, typeof(InfoBWDepInfo),
            base.ParentApplication, base.Name, base.MeasConfig.SupportExtDif);
            _dependencyResolver.Add(new LoModeDepInfo(d));
            _dependencyResolver.Add(new InfoBWDepInfo(d));
            _dependencyResolver.Add(new SampleRateDepInfo(d));
            _dependencyResolver.Add(new PrioritizeSampleRateDepInfo(d));
            _dependencyResolver.Add(new InfoBWTypeDepInfo(d));
            _dependencyResolver.Add(new InfoBWTypeBwccDepInfo(d));
            _dependencyResolver.Add(new ChannelFilterBwDepInfo(d));
            _dependencyResolver.Add(new ChannelFilterBwAutoDepInfo(d));
            _dependencyResolver.Add(new ChannelFilterBwRatioDepInfo(d));
            _dependencyResolver.Add(new ChannelFilterAlphaDepInfo(d));
            _dependencyResolver.Add(new PreAdcFilterBwDepInfo(d));
            _dependencyResolver.Add(new PreAdcFilterOnOffDepInfo(d));
            _dependencyResolver.Add(new ExtendIfFlatnessDepInfo(d));
            _dependencyResolver.Add(new IFGainDepInfo(d));
            _dependencyResolver.Add(new IFGainAutoDepInfo(d));
            _dependencyResolver.Add(new IFGainHWDepInfo(d));
            _dependencyResolver.Add(new IFGainOffsetDepInfo(d));
            _dependencyResolver.Add(new DigitalBusLvdsOutDepInfo(d));
            _dependencyResolver.Add(new AdcDitherAutoDepInfo(d));
            _dependencyResolver.Add(new AdcDitherStateDepInfo(d));
            _dependencyResolver.Add(new AdcCorrectionStateDepInfo(d));
            _dependencyResolver.Add(new LoDitherDepInfo(d));
            _dependencyResolver.Add(new LoMixingMode(d));
            _dependencyResolver.Add(new InternalPreampOnOffDepInfo(d));
            _dependencyResolver.Add(new InternalPreampBandDepInfo(d));
            _dependencyResolver.Add(new ClippingLevelDepInfo(d, clipLvlParam, slaveClipDepinfo));
            _dependencyResolver.Add(new PhaseNoiseOptIQDepInfo(d, _parentApp, base.ScpiName, infoBw, new Type[] { typeof(InfoBWDepInfo), typeof(PhaseNoiseOptAutoIQDepInfo), typeof(LoDitherDepInfo) }));
            _dependencyResolver.Add(new PhaseNoiseOptAutoIQDepInfo(d));

            _dependencyResolver.Add(new DirectADCDepInfo(d));

            //Add concurrent restart hook dependency
            _dependencyResolver.Add(new RestartHookDepInfo(d));

            //Adds atten dependencies
            AttenParamFactory.AddAttenDepInfos(d, _dependencyResolver,
                base.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"),
                infoBw,
                base.DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp"),
                internalPreampChanges,
                elecAttenuatorOnChanges,
                elecAttenuatorDeps);
            // Attenuator changes abort and restart the measurement.
            AttenParamFactory.AddAttenAbortAndRestartDepInfos(d, _dependencyResolver, this, false);
            AttenParamFactory.AddPreAdjustAutoAttenDepInfos(base.DataDictionary, DependencyResolver, infoBw);

            //This must be before the Ext Gain Block/BTS/MS, because their dependencies need to
            //cause an abort and restart in order to take effect.
            if (IoUtils.FeGainAvailable())
            {
                FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(d, _dependencyResolver, this);
                FeGainStateFactory.AddFeGainDepInfo(d, _dependencyResolver);

                _dependencyResolver.Add(new RangeDepInfoForFeGain(d));
            }
            
            //Add the peak to mean ratio dependency about RestartHook to
            //Abort and Restart WAV measurement if necessary.
            _dependencyResolver.Add(new PeakToMeanRatioDepInfo(d));

            //add deps for the Microwave Path Bypass
            if (_dataDictionary.Contains("Microwave Path Control") &&
                _dataDictionary.Contains("LowBand Switch Bypass"))
            {
                MicrowavePathStateUtility.AddMACSpecificDepInfos(
                    _dependencyResolver,
                    this,
                    null,   //If an Hx based measurement, this is used.
                    true,   //This depInfo pertains the top-level control only, so inidicate that there's more stuff below.
                    true,   //This argument makes the dependency leaf for microwave path abort and restart.
                    new LowBandSwitchBypassWaveformDepInfo(d)
                    );
            }

            #region Scales

            //Add dependencies for ext gain if it's supported
            //Not sure why this depInfo was only being added for MSA and not EXA.
            if (MeasConfig.UseExtGainBtsMs)
            {
                _dependencyResolver.Add(new ExtGainMsDepInfo(d));
                _dependencyResolver.Add(new ExtGainBtsDepInfo(d));
                _dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, true, new Type[] { typeof(ExtGainBtsDepInfo), typeof(ExtGainMsDepInfo) }));
            }
            else
            {
                _dependencyResolver.Add(new ExtGainPreampDepInfo(d));
                _dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, false, new Type[] { typeof(ExtGainPreampDepInfo) }));
            }

            _dependencyResolver.Add(new XScaleRefLevelRfEnvDepInfo(d));
            _dependencyResolver.Add(new XScaleDivRfEnvDepInfo(d));
            _dependencyResolver.Add(new XScaleRefPosRfEnvDepInfo(d));
            _dependencyResolver.Add(new XAutoScalingRfEnvDepInfo(d));
            _dependencyResolver.Add(new YScaleRefLevelRfEnvDepInfo(d));
            _dependencyResolver.Add(new YScaleDivRfEnvDepInfo(d));
            _dependencyResolver.Add(new YScaleRefPosRfEnvDepInfo(d));
            _dependencyResolver.Add(new YAutoScalingRfEnvDepInfo(d));
            _dependencyResolver.Add(new DoYAutoScaleDepInfo(d));
            _dependencyResolver.Add(new XScaleRefLevelIQDepInfo(d));
            _dependencyResolver.Add(new XScaleDivIQDepInfo(d));
            _dependencyResolver.Add(new XScaleRefPosIQDepInfo(d));
            _dependencyResolver.Add(new XAutoScalingIQDepInfo(d));
            _dependencyResolver.Add(new YScaleRefLevelIQDepInfo(d));
            _dependencyResolver.Add(new YScaleDivIQDepInfo(d));
            _dependencyResolver.Add(new YScaleRefPosIQDepInfo(d));
            _dependencyResolver.Add(new YAutoScalingIQDepInfo(d));
            _dependencyResolver.Add(new DoYAutoScaleIQDepInfo(d));

            _dependencyResolver.Add(new DirtyMarkerDepInfo(d,this));
            _dependencyResolver.Add(new ResultsUpdatedDepInfo(d));
            _dependencyResolver.Add(new WaveformRestartDepInfo(this));

            _dependencyResolver.Add(new ViewTypeDepInfo(d));
            _dependencyResolver.Add(new ViewTypeNumberDepInfo(d));
            _dependencyResolver.Add(new AnalogFilterBwccStateDepInfo(d));
            _dependencyResolver.Add(new AnalogFilterBwccAutoDepInfo(d));
            _dependencyResolver.Add(new TriggerInterpolateBwccDepInfo(d));
            _dependencyResolver.Add(new BSizeDepInfo(d));
            _dependencyResolver.Add(new VideoDecimationDepInfo(d));
            _dependencyResolver.Add(new VideoDecimationOnOffDepInfo(d));

            _dependencyResolver.Add(new BbiqActiveWindowDepInfo(d, "WAV_ViewType"));

            //Setup the one dependency to set BBIQ Range Auto based on Y scale for RFENVELOPE view
            BbiqRangeAutoFromYScaleCalculator bbiqRangeAutoYScaleCalcRfenv = new BbiqRangeAutoFromYScaleCalculator(
                d["BBIQ Range Auto"] as IOnOffParameter,
                d["WAV_YRefLevel_RfEnv"] as IAmplitudeParameter, typeof(YScaleRefLevelRfEnvDepInfo),
                d["WAV_YRefPosition_RfEnv"] as IEnumParameter, typeof(YScaleRefPosRfEnvDepInfo),
                d["WAV_YScalePerDiv_RfEnv"] as IQuantityParameter, typeof(YScaleDivRfEnvDepInfo), 10);

            //Setup the one dependency to set BBIQ Range Auto based on Y scale for IQ view
            BbiqRangeAutoFromYScaleCalculator bbiqRangeAutoYScaleCalcIQ = new BbiqRangeAutoFromYScaleCalculator(
                d["BBIQ Range Auto"] as IOnOffParameter,
                d["WAV_YRefLevel_IQ"] as IAmplitudeParameter, typeof(YScaleRefLevelIQDepInfo),
                d["WAV_YRefPosition_IQ"] as IEnumParameter, typeof(YScaleRefPosIQDepInfo),
                d["WAV_YScalePerDiv_IQ"] as IQuantityParameter, typeof(YScaleDivIQDepInfo), 10);

            //Setup the multi window calculator, appropriate for the Waveform measurement.
            BbiqRangeAutoMultWindowCalculator bbiqRangeAutoFromYScaleMultiWin = new BbiqRangeAutoMultWindowCalculator(
                d["BBIQ Range Auto"] as IOnOffParameter,
                d["WAV_ViewType"] as IEnumParameter, typeof(BbiqActiveWindowDepInfo), new object[] { ViewType.RFENVELOPE, ViewType.IQ },
                new BbiqRangeAutoValueCalculator[] { bbiqRangeAutoYScaleCalcRfenv, bbiqRangeAutoYScaleCalcIQ });

            //In this function we add the dependency for the BBIQ range.
            BBIQRangeParamFactory.AddBbiqRangeDepInfos(d, _dependencyResolver,
                bbiqRangeAutoFromYScaleMultiWin);

            BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(d, _dependencyResolver, this);
            #endregion Auto Y Scale

            // MarkerParamGroup.
            m_MarkerParamGroup.InitializeDR(this);
            _dependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, typeof(CommonPreselectorAdjustDepInfo)));

            AmplitudeCorrectionUtilities.AddDepInfos(MeasConfig, this, DependencyResolver);
            AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(MeasConfig, this, DependencyResolver);

            //Create dependency to switch measurements when the new XSpecBwcc is powered on/off
            _dependencyResolver.Add(new ScpiViewSwitchDepInfo(
                base.DataDictionary.SafeGet<IParameter>("WAV_ViewType"),
                "ScpiViewSwitchDepInfo"));

            // Maps each view to the name of the view counter added in InitializeOtherDataObjects.
            Dictionary<Enum, string> viewNameTable = new Dictionary<Enum, string>();
            viewNameTable.Add(ViewType.RFENVELOPE, "RF Envelope");
            viewNameTable.Add(ViewType.IQ, "IQ Waveform");

            _dependencyResolver.Add(new WpfSimpleViewSwitchDepInfo(base.DataDictionary, new string[] {"ScpiViewSwitchDepInfo"})
            {
                Measinfo = base.MeasurementInfo,
                ViewSwitchDataKey = "WAV_ViewType",
                ViewNameTable = viewNameTable
            });

            /// Create dependency to let GUI get notified when the new External Differential Input power is on.
            _dependencyResolver.Add(new ExternalDifReadyDepInfo(d));
        }

        protected virtual void AddTriggerDependencyInfo()
        {
            TriggerDepFactory.AddDeps(_dependencyResolver, _dataDictionary, true, false, true, true);
        }
	
        #endregion

        #region Events and default values

        /// <summary>
        /// Subscribes the measurement to the parameter events it reacts on.
        /// </summary>
        protected virtual void InitializeEvents()
        {
            EventHandler abortAndRestartHandler = new EventHandler(DoAbortAndRestart);
            EventHandler dirtyMarkerHandler = new EventHandler(DirtyMarker_Update);
            // The handlers are added in this order, so the markers are flagged as dirty before the
            // restart.
            AttenParamFactory.RestartAttenParameterValueChanged += dirtyMarkerHandler;
            AttenParamFactory.RestartAttenParameterValueChanged += abortAndRestartHandler;
            AttenParamFactory.InitializeEvents(this);
            m_diagDataAcqEventHandlers.UpdateDiagAcqData += dirtyMarkerHandler;
            m_diagDataAcqEventHandlers.UpdateDiagAcqData += abortAndRestartHandler;

            IFrequencyParameter centerFreq = _dataDictionary["Center Frequency"] as IFrequencyParameter;
            IFrequencyParameter infoBw = _dataDictionary["WAV_InfoBw"] as IFrequencyParameter;
            SubscribeToFrequencyChangeEvents(centerFreq, infoBw);

            IEnumParameter<RadioDevice> radioDevice = base.DataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
            if (radioDevice != null)
            {
                radioDevice.ValueChanged += DoAbortAndRestart;
            }
            if (m_optAttenMinClip != null)
            {
                m_optAttenMinClip.DataTouched += OptAttenMinClip_DataTouched;
            }
            // Signal path changes run SignalInput_ValueChanged, which rebuilds the bandwidth
            // limits.
            IoUtils.SubscribeToSignalPathValueChanges(SignalInput_ValueChanged);
        }

        /// <summary>
        /// Forces the phase noise optimization to be recalculated and keeps the result as its default value.
        /// </summary>
        private void CheckPhaseNoiseOptAvailability()
        {
            IIntParameter phaseNoiseOpt = _dataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            IBooleanParameter phaseNoiseOptAuto = _dataDictionary.SafeGet<IBooleanParameter>("Phase Noise Opt Auto");
            // Setting false then true forces a change event, so the auto value is worked out and
            // kept as the default.
            phaseNoiseOptAuto.Value = false;
            phaseNoiseOptAuto.Value = true;
            phaseNoiseOpt.DefaultValue = phaseNoiseOpt.Value;
        }

        /// <summary>
        /// Stores the default values of center frequency, information bandwidth and capture time.
        /// </summary>
        protected void SaveDefaultValues()
        {
            double centerFreq = _dataDictionary.SafeGetValue<double>("Center Frequency");
            double infoBw = _dataDictionary.SafeGetValue<double>("WAV_InfoBw");
            double captureTime = _dataDictionary.SafeGetValue<double>("WAV_CaptureTime");
            _defaultValueData = new Dictionary<string, double>();
            _defaultValueData.Add("Center Frequency", centerFreq);
            _defaultValueData.Add("WAV_InfoBw", infoBw);
            _defaultValueData.Add("WAV_CaptureTime", captureTime);
            // The dictionary Add runs once per instance; a second call on the same dictionary may
            // clash over the key.
            _dataDictionary.Add("Waveform Default Values", _defaultValueData);
        }

        /// <summary>
        /// Turns the electrical attenuator on when presetting.
        /// </summary>
        protected override void OnPresetting(object sender, EventArgs e)
        {
            base.OnPresetting(sender, e);
            // After the base preset, the electrical attenuator is turned back on.
            _dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State").Value = true;
        }

        /// <summary>
        /// Creates the serializer for the measurement results.
        /// </summary>
        private void InitializeMeasResultSerializer()
        {
            // These keys are written as the header of the serialized results.
            string[] headerKeys = new string[] { "Center Frequency", "WAV_Used_CaptureTime", "WAV_InfoBw", "Input Port" };
            m_xsb = new WaveformMeasResultSerializer(DataObject.SyncRoot, headerKeys,
                _dataDictionary as Keysight.SA.Data.DataDictionary,
                base.ParentApplication.ApplicationInfo.ScpiName, "WAV");
            m_xsb.Initialize(m_ResultsGenerator);
            DataSerializers.Add(DataContainerType.MeasurementResult, m_xsb);
        }

        #endregion

        #region State factories
        protected virtual void CreateStateFactory(StateFactoryManager factoryManager)
        {
            // Index 5 is the highest one served by UpdateMeasReadFetchData.
            _measReadFetch = new MeasReadFetch(base.ScpiName, 5, true, this.UpdateMeasReadFetchData);

            factoryManager.Add(new IQCommonParamFactory(_dataDictionary));            

            factoryManager.Add(new DiagAcqParamFactory(_dataDictionary, ScpiName, null));
            // Made together with the diagnostic factory; InitializeEvents subscribes to it later.
            m_diagDataAcqEventHandlers = new DiagAcqParamEventHandlers(base.DataDictionary, base.ScpiName);

            factoryManager.Add(new StateFactoryAverage(
                base.DataDictionary, base.ScpiName, IFPathStateHelpers.IsHWVectorAverageAvailable || IFPathStateHelpers.IsHWVectorAverageAvailableForUpgrade));

            factoryManager.Add(new StateFactoryDataAcq(_dataDictionary));
            factoryManager.Add(new StateFactoryIF(_dataDictionary));
            factoryManager.Add(new StateFactoryTrace());
            factoryManager.Add(new StateFactoryTimeFreq(_dataDictionary, base.ParentApplication, base.MeasConfig.SupportBBIQ, base.MeasConfig.SupportExternalMixing, base.MeasConfig.UseCFStep));
            factoryManager.Add(new StateFactoryDisplay(_dataDictionary));
            factoryManager.Add(new PreselectorParamStateFactory(base.DataDictionary));
            PreselectorParamEvents preselParamEvents = new PreselectorParamEvents(base.DataDictionary, base.EventsManager);

            // Must come before AddDependencyInfos, which calls the group's InitializeDR.
            m_MarkerParamGroup = new MarkerParamGroup(this, factoryManager);
            CreateTriggerParams(factoryManager);
            SetSupportedTriggerSource();
            // The trigger factory above must be added first, because the bindings look up its
            // level parameters.
            BindTriggerLevelsToScalePerDiv();
            factoryManager.Add(new AttenParamFactory(_dataDictionary));
            factoryManager.Add(new BBIQRangeParamFactory(_dataDictionary, "WAV"));

            factoryManager.Add(new PhaseNoiseOptionStateFactory(base.DataDictionary, base.ScpiName, true));

            // Mechanical attenuation starts in manual for this measurement.
            base.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
            base.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;

            // With no gain, ranging or attenuator hardware, auto ranging is off by default as well
            // as now.
            if (!IoUtils.FeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable && !IoUtils.AttenIsAvailable)
            {
                //valid for in to out conversion
                base.DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled").DefaultValue = false;
                base.DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled").Value = false;
            }

            if (IoUtils.IsIfioAsRfio)
            {
                // M1970a Use single RFIO, so no substitute path and no atten by-pass
                (base.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten")).DefaultValue = PreAdjustAttenMethod.PreAdjust_9_30GHz;
                (base.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten")).Value = PreAdjustAttenMethod.PreAdjust_9_30GHz;
            }
            
            factoryManager.Add(new FeGainStateFactory(_dataDictionary));

            //This factory is included in some bands on High Performance, but we don't
            //want to confuse headless users and make them think that it's supported
            //and create an expectation of consistent behavior.
            //On EXMSW01137751
            if (!_dataDictionary.Parent.Contains("IFPathMode"))
            {
                factoryManager.Add(new IFPathSelectionStateFactory(_dataDictionary, false));
            }

            if (m_measMode == MeasMode.WLAN)
            {
                factoryManager.Add(new MicrowavePathStateFactory(_dataDictionary, /* append path colon y */ false, /*include asterisk*/ true, /*include HxImpl*/ true));
            }
            else
            {
                factoryManager.Add(new MicrowavePathStateFactory(_dataDictionary, /* append path colon y */ false, /*include asterisk*/ true));
            }

            // I do this step here in all measurements because they all need to turn on ElecAttenuator initially.
            // The intuitive approach was to modify StateFactoryIfGainFreqPath's Initialize function, but that one
            // is included in so many measurements, and I dont know if all require an electrically attenuated power path default state. so I just do it
            // individually for each measurement.
            //
            InitializeCommonParams();
        }

        protected virtual void CreateTriggerParams(StateFactoryManager factoryManager)
        {
            TriggerParamFactory triggerParamFac = new TriggerParamFactory(
                base.DataDictionary, base.ScpiName, base.MeasConfig.SupportBBIQ);
            factoryManager.Add(triggerParamFac);
            _triggerParamEvents = new TriggerParamEvents(base.DataDictionary, base.EventsManager);
        }

        /// <summary>
        /// WAV's scale per div has 10 divs. 
        /// Other measurements may have different number of divs which may need the function in TriggerParamFactory be overloaded.
        /// </summary>
        protected void BindTriggerLevelsToScalePerDiv()
        {
            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ Mag Trigger Level", "WAV_YScalePerDiv_RfEnv", true);

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ I Trigger Level", "WAV_YScalePerDiv_IQ", false);

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ Q Trigger Level", "WAV_YScalePerDiv_IQ", false);

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ I Input Trigger Level", "WAV_YScalePerDiv_IQ", false);

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ Q Input Trigger Level", "WAV_YScalePerDiv_IQ", false);

            TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(
                _dataDictionary, "BBIQ Aux Mag Trigger Level", "WAV_YScalePerDiv_RfEnv", true);
        }
    
	    protected void InitializeCommonParams()	
	    {
            IBooleanParameter elecAttenAvailable =
                 _dataDictionary.SafeGet<IBooleanParameter>("ElecAttenuationAvailable");
            // Leaves the state alone when no electrical attenuator exists.
            if (elecAttenAvailable.Value)
            {
                // Setting this parameter to '0' immediately causes an issue
                (_dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State")).DefaultValue = true;
                (_dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State")).Value = true;
            }
        }

        #endregion

        #region Private helper functions
        private void InitActiveIFDatabase(ActiveIFDatabase activeIfDb)
        {
            //initializing MinIFBw value of each IF path in the Waveform meas
            //to 10Hz as it's supported by the MAC wave measurement
            const double MinIFBwHz = 10;
            // Every IF path gets a 10 Hz minimum IF bandwidth.
            activeIfDb.SetValueToAllDifCapabilities<double>("MinIFBw", MinIFBwHz);
        }

        private void ResetMacParametersOnSetup()
        {

            try
            {
                m_SetupMac.SetMacOnSetup();
            }
            catch (Exception e)
            {
                MessageLogger.Instance.Publish("WaveformMeas.ResetMacParametersOnSetup", EventLogEntryType.Error, e.ToString());
            }
        }

        protected ListValue UpdateMeasReadFetchData( int index)
        {
            IBooleanParameter dpdEnable = base.DataDictionary.SafeGet<IBooleanParameter>("dpdEnable");

            if (dpdEnable.Value)
            {
                return this.GetDPDMeasReadFetchData(index);
            }

            switch (index)
            {
                case 0:
                    return _dataDictionary.SafeGet<NativeSingleListParameter>("WAV_RawIQDataTrace").Value;
                case 1:
                    // Index 1 is built freshly from the overload, uncal and protected flags on
                    // each query.
                    return (new NativeDoubleListValue(m_ResultsGenerator.ScpiIndex1Results));
                case 2:
                    // RFEnv Trace
                    return _dataDictionary.SafeGet<NativeSingleListParameter>("WAV_RfEnvelopeTrace").Value;
                // Indexes 3 to 5 hold DPD results; without DPD they return the invalid trace.
                case 3:
                case 4:
                case 5:
                    // get the trace with invalid value
                    return _dataDictionary.SafeGet<NativeSingleListParameter>("InvalidTrace").Value;
                default:
                    // Unknown index returns null.
                    return null;
            }
        }

        private ListValue GetDPDMeasReadFetchData(int index)
        {
            switch (index)
            {
                case 0:
                case 1:
                case 2:
                    // get the trace with invalid value
                    return _dataDictionary.SafeGet<NativeSingleListParameter>("InvalidTrace").Value;
                case 3:
                    //AmAM
                    return _dataDictionary.SafeGet<NativeSingleListParameter>("dpdLutAmAmV").Value;
                case 4:
                    // am pm
                    return _dataDictionary.SafeGet<NativeSingleListParameter>("dpdLutAmPmV").Value;
                case 5:
                    //Scalar Results
                    return _dataDictionary.SafeGet<NativeSingleListParameter>("ScalarResults").Value;
                default:
                    return null;
            }
        }

        /// <summary>
        /// a search range of the given center frequency
        /// </summary>
        /// <returns></returns>
        protected override double GetStartFrequency(double cf)
        {
            IFrequencyParameter infoBw = _dataDictionary["WAV_InfoBw"] as IFrequencyParameter;
            // Start is half the info bandwidth below center; e.g. cf 1 GHz and bw 10 MHz give 995
            // MHz.
            double RefFreq = cf - (infoBw.Value / 2);
            return RefFreq;
        }

        private void CheckLimits()
        {
            double MaxSampleReached = 0;
            ITimeParameter captTime = _dataDictionary.SafeGet<ITimeParameter>("WAV_CaptureTime");
            double macSR = m_MacMeas.SampleInterval;
            double sampleRate = _dataDictionary.SafeGet<IFrequencyParameter>("WAV_SampleRate").Value;
            double ctrlSR = 0;
            
            // A zero sample rate leaves ctrlSR at 0, which then mismatches and is corrected below.
            if (sampleRate != 0)
            {
                ctrlSR = IFBwUtilities.GetSampleInterval(sampleRate);
            }

            // If the engine chose another interval, its rate is written back, but the prioritize
            // flag is kept.
            if (!MathUtilities.Equals(ctrlSR, macSR, 0.0001))
            {
                bool prioritizeSR = _dataDictionary.SafeGet<IBooleanParameter>("WAV_PrioritizeSampleRate").Value;
                sampleRate = IFBwUtilities.GetSampleRate(macSR);
                _dataDictionary.SafeGet<IFrequencyParameter>("WAV_SampleRate").Value = sampleRate;
                _dataDictionary.SafeGet<IBooleanParameter>("WAV_PrioritizeSampleRate").Value = prioritizeSR;
            }
            

            // e.g. 1 ms at 10 MHz gives 10,000 points; above MaxIQPoints the capture time is cut
            // to MaxIQPoints * interval.
            double actualPointsCount = captTime.Value * sampleRate;

            if (actualPointsCount > IoUtils.MaxIQPoints)
            {

                m_messageService.PostErrorMsg(ScpiStatusNumber.OutOfMemory, "Memory limit caused Data Acquisition to be truncated");
                MaxSampleReached = IoUtils.MaxIQPoints * macSR;
                captTime.Value = MaxSampleReached;
            }
            // Runs after any capture time cut, so the engine sees the final settings.
            m_SetupMac.ResetMacAfterPredictSettings();
            
        }

        private void UpdateRelRfBurstTrig()
        {
            // AR#55479 Update RFBurst level when rel unit and results are updated.
            if (TriggerUtils.IsRfBurstRel(_dataDictionary))
            {
                TriggerUtils.AdjustRfBurstRel(m_MacMeas, _dataDictionary, _dataDictionary.SafeGet<IAmplitudeParameter>("WAV_MaxCurPwr").Value);
            }
        }
        /// <summary>
        /// Listeners watch for a change, so the value is flipped, never simply set.
        /// </summary>
        private void FireResultsUpdatedEvent()
        {
            // Inverting value of m_ResultsUpdated parameter change the flag value to true/false..., ( this will helps to notify others.. )
            if (m_ResultsUpdated.Value)
            {
                m_ResultsUpdated.Value = false;
            }
            else
            {
                m_ResultsUpdated.Value = true;
            }
        }

        protected virtual void SetSupportedTriggerSource()
        {
        }
        private void MarkerRecallingState(Hashtable data)
        {
            if (data == null)
            {
                return;
            }
            // States with fewer than 12 entries or no marker mode are skipped; each array expects
            // 12 markers.
            if (data.Count < 12 || data["WAV_MarkerMode"] == null)
            {
                return;
            }
            // Saves the defer state so it can be set again once the marker values are written.
            bool deferResovle = _dependencyResolver.IsDeferResolve;

            string[] str =
                new string[]
                    {
                        "WAV_MarkerTrace", "WAV_MarkerXPositionDiff", "WAV_MarkerXValueAbs", "WAV_MarkerXValue", "WAV_MarkerXPosition"
                        , "WAV_MarkerXPositionAbs", "WAV_RelativeTo", "WAV_IsRelativeToMarker", "WAV_MarkerFunctionType",
                        "WAV_MarkerFunctionBandWidth",
                        "WAV_MarkerFunctionBandLeft", "WAV_MarkerFunctionBandRight", "WAV_MarkerMode"
                    };
            foreach (string markerParamKey in str)
            {
                object[] markerObj = (object[])data[markerParamKey];
                IParameterArray markerParamArray = _dataDictionary[markerParamKey] as IParameterArray;
                if (markerObj != null && (null != markerParamArray))
                {
                    // The first 12 markers are copied; each stored array must hold at least 12.
                    for (int i = 0; i < 12; i++)
                    {
                        markerParamArray[i].Value = markerObj[i];
                    }
                }
            }
            // A missing selected marker key would throw on unboxing.
            int selMarker = (int)data["WAV_SelectedMarker"];
            IIntParameter selectMarkerPrm = _dataDictionary.SafeGet<IIntParameter>("WAV_SelectedMarker");
            selectMarkerPrm.Value = selMarker;

            if (deferResovle)
            {
                _dependencyResolver.DeferResolve();
            }
        }

        private void CreateMarkerYNode(ScpiTree theTree)
        {
            ScpiNode markerNode = theTree.FindNode(@":CALCulate:WAVeform:MARKer");
            if (markerNode != null)
            {
                ScpiNode YNode = theTree.FindNode("Y");
                if (YNode == null)
                {
                    DoubleDataElement DblElement = new DoubleDataElement(0, AccuracyFactory.Relative(10));
                    ScpiNumericParameter ReadBackPrm = new ScpiNumericParameter(DblElement);
                    ListParameter YParam = new ListParameter(new ListDataElement(new double[1]));
                    YParam.OutputFormat = ListResponseFormat.CommaSeparated;
                    YParam.OutputParameter = ReadBackPrm;

                    Func<int, ListValue> provider = (indexOne) =>
                    {
                        // The SCPI suffix starts at 1; the arrays start at 0.
                        int index = indexOne - 1; 
                        IEnumParameterArray markerTracePrm = _dataDictionary.SafeGet<IEnumParameterArray>("WAV_MarkerTrace");
                        MarkerTraceType markerTrace = (MarkerTraceType)markerTracePrm[index].Value; 
                        ListValue lv;
                        IDoubleParameterArray yParamArray = _dataDictionary.SafeGet<IDoubleParameterArray>("WAV_MarkerYValue");
                        lv = new ListValue(yParamArray[index].Value);
                        if (markerTrace == MarkerTraceType.IQ)
                        {
                            IDoubleParameterArray iParamArray = _dataDictionary.SafeGet<IDoubleParameterArray>("WAV_MarkerIValue");
                            IDoubleParameterArray qParamArray = _dataDictionary.SafeGet<IDoubleParameterArray>("WAV_MarkerQValue");
                            double[] dummyvalue = new double[] { iParamArray[index].Value, qParamArray[index].Value };
                            lv = new ListValue(dummyvalue);
                        }
                        return lv;
                    };
                    var queryAction = new QueryUIAction(provider, YParam.DataElement, markerNode.NumericSuffix);
			        ScpiQuery ScpiQ = new ScpiQuery(null, queryAction, YParam);

                    YNode = markerNode.AddChild("Y", null, ScpiQ);
                }
            }
        }

        protected override void SwappedIn()
        {
            base.SwappedIn();
            Hashtable microwavePathImplementedState = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, microwavePathImplementedState);
        }

        private IEnumParameter CreatePowRagneOptCommand()
        {
            IEnumParameter optAtten = new EnumParameter<PowRfRangeOptCommandType>(true);
            optAtten.DefaultValue = PowRfRangeOptCommandType.ClippingLevel;
            optAtten.Key = "Optimize Mechanical Atten Range";
            optAtten.Value = optAtten.DefaultValue;
            optAtten.SaveRecallType = SaveRecallType.None;
	    return optAtten;
        }


        /// <summary>
        /// A touch on the optimize setting forces auto attenuation on the next setup.
        /// </summary>
        private void OptAttenMinClip_DataTouched(object sender, EventArgs e)
        {
            m_enforceAutoAtten.Value = true;
            AbortAndRestart(true);
        }

        private void AutoAtten()
        {
            bool autoAttenRequired = AttenParamFactory.AutoAttenRequired(DataDictionary);
            if (autoAttenRequired)
            {
                AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(DataDictionary); 
                DoAutoAttenuation(attCombType);
                // Cleared only after it has run, so the flag holds until attenuation is really
                // done.
                m_enforceAutoAtten.Value = false;
            }
        }

        private void DoAutoAttenuation(AttenCombinationType attCombType)
        {
            lock (DataObject.SyncRoot)
            {
                m_autoAttenMop.GeneralSetup(
                    m_measMode.Value,
                    DataDictionary.SafeGetValue<double>("Center Frequency"),
                    m_mechAtten.Value,
                    m_peakToMeanRatio.Value,
                    false, // not calibration
                    InputOutputUtility.GetExtGainValue(DataDictionary),
                    DataDictionary.SafeGetValue<double>("WAV_InfoBw"));
            }
            // Runs outside the lock, so the state stays free while the hardware measures.
            AutoAttenuator.AttenAndMaxPowerValueResult attenResult = m_autoAttenMop.Operate();
            lock (DataObject.SyncRoot)
            {
                m_autoCalcElecAtten.Value = attenResult.EAttenValue;
                m_autoCalcMechAtten.Value = attenResult.MAttenValue;
            }

            m_peakPowerHolder.Value = attenResult.PeakPower; 
        }
        
        private void AutoPowerRanging()
        {
            bool autoPowerRangingRequired = AttenParamFactory.AutoPowerRangingRequired(DataDictionary);
            if (autoPowerRangingRequired)
            {
                DoAutoPowerRanging();
                m_enforceAutoAtten.Value = false;
            }
            else
            {
                double range = DataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm").Value;
                TriggerUtils.SetMacParameters(m_MacMeas, _dataDictionary, range);
            }
        }
        
        private void DoAutoPowerRanging()
        {
            lock (DataObject.SyncRoot)
            {
                m_autoPowerRangingMop.GeneralSetup(m_measMode.Value,
                    DataDictionary.SafeGetValue<double>("Center Frequency"),
                    false, // not calibration
                    DataDictionary.SafeGetValue<double>("WAV_InfoBw"));
            }

            // The current range is passed in as the starting peak power.
            m_autoPowerRangingMop.PeakPower = DataDictionary.SafeGetValue<double>("RangeInDbm");

            AutoPowerRanging.AutoRangeResults rangeResult = m_autoPowerRangingMop.Operate();

            IDoubleParameter range = DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
            // The measured peak power becomes the automatic power range.
            range.Value = rangeResult.PeakPower;

            m_peakPowerHolder.Value = rangeResult.PeakPower;

        }
        #endregion

        public override ListValue GetFastCaptureData()
        {
            ListValue arrayOut;
            lock(DataObject.SyncRoot)
            {
                arrayOut = ListValueUtil.GetSAListValue(FastCaptureCommon.GetFastCaptureData(_dataDictionary, m_MacMeas));
            }
            return arrayOut;
        }
        
        protected override List<ResourcesToAcquireEnum> GetRequiredPhysicsResourceList(List<ResourcesToAcquireEnum> requiredPhysicsResourceList)
        {                                                                                 	                                                                                        
            //Need to acquire a basic set of physics resources lock to be able to setup. 
            requiredPhysicsResourceList = base.GetRequiredPhysicsResourceList(requiredPhysicsResourceList);
            // The base class may return null; an empty list is used instead.
            if (requiredPhysicsResourceList == null)
            {
                requiredPhysicsResourceList = new List<ResourcesToAcquireEnum>();
	        }
            if (base.MeasConfig.SupportFastCapture && _dataDictionary.SafeGet<IBooleanParameter>("FastCaptureActivated").Value)
            {
                requiredPhysicsResourceList = FastCaptureCommon.GetRequiredPhysicsResourceList(requiredPhysicsResourceList);
	        }
            return requiredPhysicsResourceList;
        }

        /// <summary>
        /// Set up fast capture parameters specific to WAV, this allows a more thorough
        /// when triggering on PEAK power
        /// </summary>
        private void FastCaptureSetupAdditionalParams()
        {
            if (_dataDictionary.SafeGet<IBooleanParameter>("FastCaptureActivated").Value)
            {
                // Auto alignment is off during fast capture, so alignments cannot break the
                // continuous capture.
                AutoAlignAllowed = false;

                // Lock the physics to prevent any other measurement from sweeping
                IAlignmentService AlignmentService =
                    InstrumentServiceProvider.GetService<IAlignmentService>();
                // Waits for running alignments before the locks are taken.
                AlignmentService.WaitForAutoAlignments(false);

                ClaimPhysicsLocks();
                // The engine uses the lock id claimed just above.
                m_MacMeas.ResourceLock = (Guid)_dataDictionary["ResourceLock"];
            }
            else
            {   
                FastCaptureReleaseLocksAndAlignments();
            }
        }

        /// <summary>
        /// Abort the fast capture and release the resources and auto alignments
        /// </summary>
        private void FastCaptureAbort()
        {
            FastCaptureCommon.AbortFastCapture(_dataDictionary);
            FastCaptureReleaseLocksAndAlignments();
        }

        /// <summary>
        /// Release the fast capture locks and auto alignments
        /// </summary>
        private void FastCaptureReleaseLocksAndAlignments()
        {
            // Release & reclaim physics lock for fast/continuous capturing and releases the auto alignments.
            if (((Guid)_dataDictionary["ResourceLock"]) != Guid.Empty) 
            {
                //We have locks, unclaim them
                IPhysicsResourceLockProvider physicsResourceLockProvider =
                    InstrumentServiceProvider.GetService<IPhysicsResourceLockProvider>();
                List<ResourcesToAcquireEnum> requiredSystemResourceList = FastCaptureCommon.GetRequiredPhysicsResourceList(new List<ResourcesToAcquireEnum>());

                List<Enum> requiredSystemMeasResourceList = ToListEnum(requiredSystemResourceList);
                physicsResourceLockProvider.ReleaseFromSystemResourceLocks(requiredSystemMeasResourceList, false);
            }

            IEnumParameter autoAlignType = _dataDictionary.SafeGet<IEnumParameter>("Auto Align Type");
            // If AutoAlign is on and current meas is not allowed for AutoAlign, enable RAN for all sweeping SW
            if ( (AutoAlignType)autoAlignType.Value != AutoAlignType.NoAlign )
            {
                // Auto alignment is allowed again only if it was blocked and alignment is not off.
                if ( !AutoAlignAllowed ) 
                {
                    AutoAlignAllowed = true;
                }
            }
        }

    }//end of class Waveform
}//end of namespace BriroDor.Measurements.Waveform
