using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Keysight.SA.Data;
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Measurements.Misc;
using BriroDor.Application;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using BriroDor.Graph.DrawEngine;
using Keysight.SA.InstConfInterfaces;
using MeasLib = BriroDor.Measurement;
using Agilent.Vsa.Assets.Interop;
using Agilent.Vsa.Measurement.Interop;
using Agilent.Vsa.Trace.Interop;
using BriroDor.Types;
using BriroDor.MAC;
using BriroDor.Dsp;
using BriroDor.Graph.DrawEngine.Wpf;
using Agilent.Common.MemoryManager;
using Agilent.Vsa.Steps.Interop;
using Keysight.Ccl.Api.UI;
using Xsa.Measurement.Core;
using BriroDor.Measurements.TestModel;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// The CdpWcdmaMeasurement Class represents the Wcdma CDP Application
    /// </summary>
    public partial class CdpWcdmaMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        #region declarations

        /// <summary>
        /// Downlink symbol rates in symbols per second. Each entry is double the one before it,
        /// from 7.5 k to 960 k, eight steps in all. These values feed the downlink step provider,
        /// so the step keys move along this list.
        /// </summary>
        public readonly double[] symbolRateTableDownlink = {
                                                                  7500.0,
                                                                  15000.0,
                                                                  30000.0,
                                                                  60000.0,
                                                                  120000.0,
                                                                  240000.0,
                                                                  480000.0,
                                                                  960000.0
                                                              };
        /// <summary>
        /// Uplink symbol rates run one octave higher than the downlink ones, from 15 k to 1.92 M.
        /// The uplink step provider uses these values in the same way.
        /// </summary>
        public readonly double[] symbolRateTableUplink = {
                                                                  15000.0,
                                                                  30000.0,
                                                                  60000.0,
                                                                  120000.0,
                                                                  240000.0,
                                                                  480000.0,
                                                                  960000.0,
                                                                  1920000.0
                                                              };

        /// <summary>
        /// Lock that guards changes to the custom active-channel list.
        /// </summary>
        private readonly object m_isCustomActiveChanneListChangedLock = new object();

        /// <summary>
        /// Lock that guards value updates.
        /// </summary>
        private readonly object m_lockValue = new object();

        /// <summary>Used while calc other results related to screenshot dump.</summary>
        private readonly double[] m_traceScalarResults = new double[44];
        /// <summary>Used while calc other results related to screenshot dump(for 15-slot)</summary>
        private readonly double[] m_traceScalarResults15 = new double[10];

        #endregion declarations

        /// <summary>
        /// These copies of the result vectors are used for the screenshot dump. Each one starts
        /// empty until results are copied into it.
        /// </summary>
        private ArraySegmentEx<double> m_ActiveStateVr_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_CodeDomainErrorVr_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_CodeDomainPowerVr_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<float> m_IQRawDataTrace_Copy = new ArraySegmentEx<float>();
        private ArraySegmentEx<double> m_SymbolRateVr_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_SymbolWidthVr_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_chipPowerVr_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_correctedIqVr_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<float> m_demodBitsAllVr_Copy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_demodBitsPackedVr_Copy = new ArraySegmentEx<float>();
        private ArraySegmentEx<float> m_demodBitsVr_Copy = new ArraySegmentEx<float>();
        private ArraySegmentEx<double> m_symbolEvmVr_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_symbolMagErrorVr_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_symbolPhaseErrorVr_Copy = new ArraySegmentEx<double>();
        private ArraySegmentEx<double> m_symbolPowerVr_Copy = new ArraySegmentEx<double>();

        /// <summary>Used while clear xdata values related to screenshot dump.</summary>
        private readonly double[] m_invalidArrayDouble = new double[] { -999 };
        /// <summary>Used while clear xdata values related to screenshot dump.</summary>
        private readonly float[] m_invalidArrayFloat = new float[] { -999 };

        #region constructor and dispose

        /// <summary>
        /// Constructor.
        /// </summary>
        public CdpWcdmaMeasurement(string name, IApplication parent, MeasConfig measConfig)
            : base(name, parent, measConfig)
        {
            // This is also the serializer tag used below.
            ScpiName = "CDPower";
            DisplayName = "Code Domain";
            HelpContext = 16500;
            // Data collection is skipped for this measurement.
            SkipDataCollect = true;

            InitializeComponent();

            // The data objects must exist before the platform database lookup and
            // InitializeDataObject, which read from the same data dictionary.
            CreateDataObjects();

            // This throws if the parent does not implement IDataContainer or has no hashtable
            // under this key.
            m_platformDB = (Hashtable)(((IDataContainer)parent).DataDictionary["PlatformDatabase"]);

            InitializeDataObject();
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

            // MeasReadFetch
            _measReadFetch = new MeasReadFetch(ScpiName, 16, true, new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));

            // diag:dataacq parameter
            m_diagDataAcqParamGroup = new ParamGroupDiagAcq("CDPower");
            // SCPI is connected before the update handler is attached.
            m_diagDataAcqParamGroup.ConnectScpi(ScpiExtender);
            m_diagDataAcqParamGroup.UpdateDiagAcqData += new EventHandler(DiagDataAcqParamGroup_UpdateDiagAcqData);

            // Creates the mode and post-process parameter groups.
            m_modeParameterGroup = new ModeParameterGroup();
            m_postProcessParamGroup = new PostProcessParameterGroup();

            // The test model is built in hardware-test mode.
            bool forHwTestMode = true;
            m_testModelWcdma = new TestModelWcdma(this, forHwTestMode);

            //Attenuator parameters
            InitializeAttenuatorParameters();

            //Y - scale parameters
            InitializeDisplayParameters();

            // The measurement starts out marked as aborted, so the first run begins from a stopped
            // state instead of resuming.
            m_isAborted = true;
            
            // This must run after the test model, attenuator and display parameters above have
            // been created, because Initialize collects and subscribes to them.
            Initialize();

            // Save/Recall data serializer
            CdpWcdmaMeasResultSerializer serializer =
               new CdpWcdmaMeasResultSerializer(SyncRoot, m_keysInParameterArray,
                   (Keysight.SA.Data.DataDictionary)(object)DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "CDPower");
            // Measurement results are saved and recalled under the "CDPower" key together with the
            // listed parameter keys.
            DataSerializers.Add(DataContainerType.MeasResult, serializer);

            // Capture data can only be saved and recalled when the parent application supports IQ
            // capture; otherwise no capture serializer is registered.
            IIQCaptureApplication captureApp = this.ParentApplication as IIQCaptureApplication;
            if (captureApp != null)
            {
                // The capture buffer is serialized under the "DataFloat" name.
                CaptureBufferSerializerBase captureBufferSerializer = new CaptureBufferSerializerBase(this.ParentApplication.ApplicationInfo.ScpiName, captureApp, "DataFloat");
                DataSerializers.Add(DataContainerType.CaptureData, captureBufferSerializer);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The completion handler is detached before disposal so a late completion cannot
                // call back into a disposed measurement.
                if (m_macMeas != null)
                {
                    m_macMeas.Completed -= OnMacCompleted;
                    m_macMeas.Dispose();
                }

                if (m_commonIQAcq != null)
                {
                    m_commonIQAcq.Dispose();
                }
            }

            // The references are cleared even when not disposing, so a second Dispose call finds
            // them null and skips disposal.
            m_macMeas = null;
            m_commonIQAcq = null;

            base.Dispose(disposing);
        }
        #endregion  constructor and dispose

        #region Component Designer generated code

        /// <summary>
        /// Configures save/recall and SCPI access of the average and set point parameters.
        /// </summary>
        private void InitializeComponent()
        {
            // Measurement AverageMode parameter
            _averageMode.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasResAndProcConstant;
            ScpiExtender.SetScpiCommand(_averageMode, null);
            ScpiExtender.SetScpiQuery(_averageMode, null);

            // Measurement AverageState parameter
            _averageState.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasResAndProcConstant;
            ScpiExtender.SetScpiCommand(_averageState, null);
            ScpiExtender.SetScpiQuery(_averageState, null);

            // Measurement AverageNumber parameter
            _averageNumber.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasResAndProcConstant;
            ScpiExtender.SetScpiCommand(_averageNumber, null);
            ScpiExtender.SetScpiQuery(_averageNumber, null);

            // Measurement Average Counter parameter
            _averageCounter.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasResOnly;
            ScpiExtender.SetScpiCommand(_averageCounter, null);
            ScpiExtender.SetScpiQuery(_averageCounter, null);

            // Measurement NumSetPoints parameter
            _numSetPoints.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasResAndProcConstant;
            ScpiExtender.SetScpiCommand(_numSetPoints, null);
            ScpiExtender.SetScpiQuery(_numSetPoints, null);

            // Measurement SetPoint Counter parameter
            _setPointCounter.SaveRecallType = Keysight.SA.Data.SaveRecallType.MeasResOnly;
            ScpiExtender.SetScpiCommand(_setPointCounter, null);
            ScpiExtender.SetScpiQuery(_setPointCounter, null);
        }

        #endregion // Component Designer generated code

        #region Measurement Initialize

        /// <summary>
        /// Create measurementbase's dataobjects here.
        /// </summary>
        private void CreateDataObjects()
        {
            // StateFactory
            using (StateFactoryManager stateFactoryManager = new StateFactoryManager(DataDictionary, ScpiExtender))
            {
                // Shared by multi-measurement
                Hashtable platformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

                // Adding the local state factory first lets the parameters fetched below be
                // resolved from the shared platform database.
                stateFactoryManager.Add(new LocalStateFactory(platformDatabase), true);

                // Measurement Local Center Frequency parameter
                _centerFrequency = DataDictionary.SafeGet<InputFreqSetParameter>("Center Frequency");
                // SCPI commands for center frequency are registered at measurement scope.
                _centerFrequency.CreateScpi(ScpiExtender);

                // Measurement Center Frequency Step Auto parameter
                _centerFrequencyStepAuto = DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State");

                // Measurement IF Bandwidth parameter
                _ifBw = DataDictionary.SafeGet<IFrequencyParameter>(NameStrings.IfBw);

                // Measurement Internal Preamp Band parameter
                _internalPreampBand = DataDictionary.SafeGet<IEnumParameter>("Internal Preamp Band");

                // Measurement Internal Preamp parameter
                _internalPreampOnOff = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");

                // Measurement IF Gain Auto/Man parameter
                _ifGainAutoMan = DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto");

                // Measurement IF Gain On/Off parameter
                _ifGainState = DataDictionary.SafeGet<IBooleanParameter>("IFGain");

                // Measurement parameters
                stateFactoryManager.Add(new CdpWcdmaParameterStateFactory(), true);

                // Attenuator Auto Parameter
                stateFactoryManager.Add(new AttenParamFactory(DataDictionary), true);

                // Gain factory
                stateFactoryManager.Add(new FeGainStateFactory(DataDictionary), true);

                // UseMechAttenAuto
                var useMechAttenAuto = DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto");
                // must not apply value
                useMechAttenAuto.DefaultValue = false;
                // Forced to false at construction so the mechanical-attenuator auto path starts
                // disabled no matter what the factory defaulted it to; the DefaultValue is set too
                // so a preset returns to the same state.
                useMechAttenAuto.Value = false;
                
                // Preselector
                stateFactoryManager.Add(new PreselectorParamStateFactory(DataDictionary), true);
                // Measurement Preselector Adjust parameter
                m_preselAdjust = DataDictionary.SafeGet<IFrequencyParameter>("Preselector Adjust");
                // This local is only constructed here, so its work has to happen inside the
                // constructor, which presumably hooks the data dictionary and events manager.
                PreselectorParamEvents m_preselectorParamEvents = new PreselectorParamEvents(DataDictionary, EventsManager);

                // Microwave Path
                stateFactoryManager.Add(new MicrowavePathStateFactory(DataDictionary), true);

                // Add Trigger parameter.
                stateFactoryManager.Add(new TriggerParamFactory(DataDictionary, ScpiName, true, true, MeasConfig.SupportBBIQ, new TriggerSource[1]), true);
                // Constrain TriggerParamParts events
                _triggerParamEvents = new TriggerParamEvents(DataDictionary, EventsManager);

                // Does not support Periodic Timer trigger source
                TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary,
                    TriggerSource.PeriodicTimer, TriggerUtils.MeasurementSupportLevel.DisabledAndInvisible);

                // External Delay trigger source is shown but disabled
                TriggerUtils.SetMeasurementSupportsTriggerSource(DataDictionary,
                    TriggerSource.ExternalDelay, TriggerUtils.MeasurementSupportLevel.DisabledButVisible );

                // Wcdma Peak Search Handler
                _wcdmaCdpWcdmaPeakHandler = new CdpWcdmaPeakSearchHandler(this);

                // Measurement Marker factory.
                stateFactoryManager.Add(new MarkerStateFactory(this), true);
                // Measurement common marker actions factory
                stateFactoryManager.Add(new CdpMarkerActionFactory(_wcdmaCdpWcdmaPeakHandler, MarkerAOff), true);

                // Measurement Marker X and Y array parameter
                m_markerXArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerXPosition);
                // The marker arrays are cached once here, so later code assumes MarkerStateFactory
                // has already registered every one of these names.
                m_markerAbsXArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerAbsXPosition);
                m_markerXIndexArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerXIndex);
                m_markerYArray = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerYPosition);
                m_selectedMarker = DataDictionary.SafeGet<IIntParameter>("SelectedMarker");
                m_markerType = DataDictionary.SafeGet<IEnumParameterArray>(NameStrings.MarkerType);
                m_markerTrace = DataDictionary.SafeGet<IEnumParameterArray>(NameStrings.MarkerTrace);
                m_fakeMarkerTraceArray = DataDictionary.SafeGet<IIntParameterArray>(NameStrings.FakeMarkerTrace);
                m_markerRefArray = DataDictionary.SafeGet<IIntParameterArray>(NameStrings.MarkerRefTrace);
                m_markerStateArray = DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.MarkerState);
                m_markerCoupling = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.MarkerCoupling);
                m_isAnyMarkerOn = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.IsAnyMarkerOn);
                m_markerInSymbol = DataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerInSymbol);
                m_isMarkerFctnOnArray = DataDictionary.SafeGet<IBooleanParameterArray>(NameStrings.IsMarkerFctnOn);
                m_fakeCenterFreq = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.FakeCenterFreq);
                m_fakeSpan = DataDictionary.SafeGet<IDoubleParameter>(NameStrings.FakeSpan);

                // StepProvider
                m_stepProviderScalePerDiv = WcdmaCommonUtil.CreateScalePDivStepProvider();

                // Ycale factory
                stateFactoryManager.Add(new CdpWcdmaDisplayParameterStateFactory(m_stepProviderScalePerDiv), true);

                //BBIQ Range Factory
                stateFactoryManager.Add(new BBIQRangeParamFactory(DataDictionary, false, "CDP"), true);

                // Result
                stateFactoryManager.Add(new CdpWcdmaResultStateFactory(), true);
                // The trace array is only available after CdpWcdmaResultStateFactory has been
                // added just above.
                m_traceArray = DataDictionary.SafeGet<SAListParameterArray<double>>(NameStrings.TraceArray);
            }

            // These step providers are built outside the factory scope because they depend only on
            // the fixed rate tables.
            ExplicitSequence downlinkSequence = new ExplicitSequence(symbolRateTableDownlink);
            m_stepProviderSymbolRateDownlink = new ExplicitSequenceProvider(downlinkSequence);

            ExplicitSequence uplinkSequence = new ExplicitSequence(symbolRateTableUplink);
            m_stepProviderSymbolRateUplink = new ExplicitSequenceProvider(uplinkSequence);
        }

        /// <summary>
        /// This method initialize the MeasurementBase.
        /// </summary>
        protected override void Initialize()
        {
            // Configure Measurement MeasurementViewAdapter
            base.Initialize();
            // No SCPI access is exposed for the display title.
            _viewAdapter.InitializeDisplayTitle("Code Domain", MeasurementViewAdapter.DisplayTitleScpi.None);

            // Initialize the data dictionary which Test Model also uses
            IDataContainer iDataContainerMe = this;
            // The test model reads parameters from this dictionary, so it must be assigned before
            // the test model is initialized.
            m_data = iDataContainerMe.DataDictionary;

            // Initialize test model
            m_testModelWcdma.Initialize();

            // Collect measurement dataobjects for testmodel
            DataCollector.Collect(m_testModelWcdma, this, false, ScpiExtender);

            // Measurement Get the data objects used by the TestModel
            GetReferenceDataObjectsForTestModel();

            // Subscribe new event
            SubscribeEventToParameter();

            // Initialize dependency resolver and add all rules.
            InitalizeDependencyResolver();

            // Initialize setting marker when marker switched.
            MarkerDepInfos.SelectMarkerSwitcher selectMarkerSwitcher =
                new MarkerDepInfos.SelectMarkerSwitcher(m_selectedMarker, m_markerStateArray, m_markerType);

            // State recall is handled at the parent-application level, so a recall anywhere in the
            // application reaches this measurement.
            base.ParentApplication.StateRecalled += new EventHandler(OnRecalled);

            //these parameters can be changed after restart or after tune&take
            AddNonClippingForSaveRecall();
            
            // check license and set the proper 
            SetupForLicenseStatus();
        }

        /// <summary>
        /// Subscribe the event to the parameters
        /// </summary>
        private void SubscribeEventToParameter()
        {
            // One shared handler instance is used for every parameter that restarts the
            // measurement, so all of those subscriptions route through AbortAndRestartMeas.
            EventHandler Restart = new EventHandler(AbortAndRestartMeas);

            // RDS-2642 - Subscribe DeviceSelection_ValueChanged after DepMgr so that width and symbolrate is updated correctly
            m_radioDevice.ValueChanged += new EventHandler(DeviceSelection_ValueChanged);

            // RDS-2642 - Subscribe HsdpaEnable_ValueChanged after DepMgr so that width and symbolrate is updated correctly
            m_hsdpaEnable.ValueChanged += new EventHandler(HsdpaEnable_ValueChanged);

            // Measurement Center frequency has a measurement level validator/event
            _centerFrequency.ValueChanged += new EventHandler(CenterFrequency_ValueChanged);

            // Measurement ViewSwitch has a measurement level validator/event
            m_ViewSwitch.ValueChanged += new EventHandler(ViewSwitch_ValueChanged);
            // Both the view selector and its numeric form share one handler, so a change through
            // either path updates the view the same way.
            m_ViewSwitchNum.ValueChanged += new EventHandler(ViewSwitch_ValueChanged);

            // Measurement Meastype has a measurement level validator/event
            m_measType.ValueChanged += new EventHandler(measType_ValueChanged);

            // Measurement Symbol Rate has a measurement level validator/event
            m_symbolRate.ValueChanged += new EventHandler(symbolRate_ValueChanged);

            // Measurement Code Number has a measurement level validator/event
            m_codeNumber.ValueChanged += new EventHandler(codeNumber_ValueChanged);

            // Measurement Modulation Scheme has a measurement level validator/event
            m_modScheme.ValueChanged += new EventHandler(modScheme_ValueChanged);

            // Measurement IQ Branch has a measurement level validator/event
            m_iqBranch.ValueChanged += new EventHandler(iqBranch_ValueChanged);

            // Measurement Meas Interval has a measurement level validator/event
            m_measInterval.ValueChanged += new EventHandler(measInterval_ValueChanged);

            // Measurement Meas Offset has a measurement level validator/event
            m_measOffset.ValueChanged += new EventHandler(measOffset_ValueChanged);

            // Measurement Synch Type has a measurement level validator/event
            m_syncTypeBs.ValueChanged += new EventHandler(syncTypeBs_ValueChanged);
            // BS and MS sync type have separate handlers because they belong to different
            // radio-device parameters.
            m_syncTypeMs.ValueChanged += new EventHandler(syncTypeMs_ValueChanged);

            // Measurement Synch Symbol Rate has a measurement level validator/event
            m_syncSymbolRate.ValueChanged += new EventHandler(syncSymbolRate_ValueChanged);

            // Measurement Synch Code Number has a measurement level validator/event
            m_syncCodeNumber.ValueChanged += new EventHandler(syncCodeNumber_ValueChanged);

            // Measurement Slot Format has a measurement level validator/event
            m_slotFormat.ValueChanged += new EventHandler(slotFormat_ValueChanged);

            // Measurement PRACH Preamble Signature has a measurement level validator/event
            m_prachPreambleSignature.ValueChanged += new EventHandler(prachPreambleSignature_ValueChanged);

            // Measurement PRACH Preamble Signature Auto has a measurement level validator/event
            m_prachPreambleSignatureAuto.ValueChanged += new EventHandler(prachPreambleSignatureAuto_ValueChanged);

            // Measurement Primary Scramble Code Auto has a measurement level validator/event
            m_primaryScrambleCodeAuto.ValueChanged += new EventHandler(primaryScrambleCodeAuto_ValueChanged);

            // Measurement Primary Scramble Code has a measurement level validator/event
            m_primaryScrambleCode.ValueChanged += new EventHandler(primaryScrambleCode_ValueChanged);

            // Measurement Scramble Code Offset has a measurement level validator/event
            m_scrambleCodeOffset.ValueChanged += new EventHandler(scrambleCodeOffset_ValueChanged);

            // Measurement Scramble Code Type has a measurement level validator/event
            m_scrambleCodeType.ValueChanged += new EventHandler(scrambleCodeType_ValueChanged);

            // Measurement Scramble Code has a measurement level validator/event
            m_scrambleCode.ValueChanged += new EventHandler(scrambleCode_ValueChanged);

            // Measurement Symbol Boundary has a measurement level validator/event
            m_symbolBoundaryBs.ValueChanged += new EventHandler(symbolBoundary_ValueChanged);
            // BS and MS symbol boundary share one handler; the radio device decides which of the
            // two is in effect.
            m_symbolBoundaryMs.ValueChanged += new EventHandler(symbolBoundary_ValueChanged);

            // Measurement Capture Interval has a measurement level validator/event
            m_captureIntervalScpi.ValueChanged += new EventHandler(captureIntervalScpi_ValueChanged);

            //  Measurement Spectrum Type has a measurement level validator/event
            m_spectrum.ValueChanged += new EventHandler(spectrum_ValueChanged);

            // Measurement Active Set Threshold has a measurement level validator/event
            m_activeSetThreshold.ValueChanged += new EventHandler(activeSetThreshold_ValueChanged);
            // The threshold value and its auto flag have separate handlers.
            m_activeSetThresholdAuto.ValueChanged += new EventHandler(activeSetThresholdAuto_ValueChanged);

            //  Measurement dtxBurstDetect Type has a measurement level validator/event
            m_dtxBurstDetect.ValueChanged += new EventHandler(dtxBurstDetect_ValueChanged);

            // The front-panel and SCPI forms of the Tx diversity IQ rotation have separate
            // handlers.
            m_txDiversityIqAxisRotationFp.ValueChanged += new EventHandler(txDiversityIqAxisRotationFp_ValueChanged);
            m_txDiversityIqAxisRotationScpi.ValueChanged += new EventHandler(txDiversityIqAxisRotationScpi_ValueChanged);

            // Filter alpha and RRC filter state share a handler because changing either one alters
            // the same receive filter.
            m_filterAlpha.ValueChanged += new EventHandler(rrcFilter_ValueChanged);
            m_rrcFilter.ValueChanged += new EventHandler(rrcFilter_ValueChanged);

            // Chip rate gets its own handler.
            m_chipRate.ValueChanged += new EventHandler(chipRate_ValueChanged);
            // The MICH code number is wired to the PICH handler, and the MICH enable and PICH code
            // number are wired to the MICH handler, so each of these three changes runs the other
            // channel's handler.
            m_michCodeNumber.ValueChanged += new EventHandler(pichCodeNumber_ValueChanged);
            m_michCodeNumberEnable.ValueChanged += new EventHandler(michCodeNumber_ValueChanged);
            m_pichCodeNumber.ValueChanged += new EventHandler(michCodeNumber_ValueChanged);
            // Compensation and tolerance settings each have their own handler.
            m_frequencyCompensation.ValueChanged += new EventHandler(frequencyCompensation_ValueChanged);
            m_phaseCompensation.ValueChanged += new EventHandler(phaseCompensation_ValueChanged);
            m_frequencyErrorToleranceRange.ValueChanged += new EventHandler(frequencyErrorToleranceRange_ValueChanged);
            m_schSuppression.ValueChanged += new EventHandler(schSuppression_ValueChanged);

            // The start-slot value and its enable flag share a handler, so toggling the enable
            // re-applies the current slot.
            m_syncStartSlot.ValueChanged += new EventHandler(syncStartSlot_ValueChanged);
            m_syncStartSlotEnable.ValueChanged += new EventHandler(syncStartSlot_ValueChanged);

            // Estimator settings each have their own handler.
            m_multiChannelEstimator.ValueChanged += new EventHandler(multiChannelEstimator_ValueChanged);
            m_timingEstimation.ValueChanged += new EventHandler(timingEstimation_ValueChanged);

            // tDPCH and its auto flag have separate handlers; tHS-DPCCH has its own.
            m_tDpch.ValueChanged += new EventHandler(tDpch_ValueChanged);
            m_tDpchAuto.ValueChanged += new EventHandler(tDpchAuto_ValueChanged);
            m_tHsDpcch.ValueChanged += new EventHandler(tHsDpcch_ValueChanged);

            // Packed mode gets its own handler.
            m_packedMode.ValueChanged += new EventHandler(packedMode_ValueChanged);

            // The composite setting and its symbol rate have separate handlers.
            m_codeDomainComposite.ValueChanged += new EventHandler(codeDomainComposite_ValueChanged);
            m_codeDomainCompositeSymbolRate.ValueChanged += new EventHandler(codeDomainCompositeSymbolRate_ValueChanged);

            // Uplink DPCH configuration gets its own handler.
            m_uplinkDpchConfig.ValueChanged += new EventHandler(UplinkDpchConfig_ValueChanged);

            // Active Channel List specific events
        	EventHandler customActiveChListChanged = new EventHandler(customActiveChList_ValueChanged);
        	m_testModelWcdma.CustomActiveChListBsInitEvent += customActiveChListChanged;
        	m_testModelWcdma.CustomActiveChListBsAppendEvent += customActiveChListChanged;
        	m_testModelWcdma.CustomActiveChListBsReplaceEvent += customActiveChListChanged;
        	m_testModelWcdma.CustomActiveChListBsPresetEvent += customActiveChListChanged;
        	m_testModelWcdma.CustomActiveChListMsInitEvent += customActiveChListChanged;
        	m_testModelWcdma.CustomActiveChListMsAppendEvent += customActiveChListChanged;
        	m_testModelWcdma.CustomActiveChListMsReplaceEvent += customActiveChListChanged;

            // Attenuator-Parameter valuechanged
            if (m_optAttenMinClip != null)
            {
                m_optAttenMinClip.DataTouched += new EventHandler(optAttenMinClip_DataTouched);
            }

            // The restart hook is registered before InitializeEvents is called.
            AttenParamFactory.RestartAttenParameterValueChanged += Restart;
            AttenParamFactory.InitializeEvents(this);

            // Preselector-Parameter valuechanged
            EventHandler intPreamp_valuechanged = new EventHandler(IntPreamp_ValueChanged);
            // Preamp on/off and preamp band share a handler; preselector adjust restarts the
            // measurement directly.
            _internalPreampOnOff.ValueChanged += intPreamp_valuechanged;
            _internalPreampBand.ValueChanged += intPreamp_valuechanged;
            m_preselAdjust.ValueChanged += Restart;

            // IF gain changes go through ForceRestart instead of the shared Restart handler used
            // by the attenuator and microwave-path parameters.
            EventHandler forceRestart = new EventHandler(ForceRestart);
            // IF Gain Auto/Man and IF Gain Auto/Man parameters enents
            _ifGainAutoMan.ValueChanged += forceRestart;
            _ifGainState.ValueChanged += forceRestart;

            // Microwave Path parameters enents
            m_rfSignalInput.ValueChanged += Restart;
            m_inputCoupling.ValueChanged += Restart;
            m_refOscSrc.ValueChanged += Restart;
            m_refFreq.ValueChanged += Restart;
            // This wires the external gain parameters.
            InitializeExtGainEvents();

            // The center frequency and IF bandwidth are passed in here to receive frequency-change
            // notifications.
            SubscribeToFrequencyChangeEvents(_centerFrequency, _ifBw);

            // Changing the data source restarts the measurement.
            m_dataSource.ValueChanged += Restart;
        }
        #endregion Measurement Initialize
    }
}
