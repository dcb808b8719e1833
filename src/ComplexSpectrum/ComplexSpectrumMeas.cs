/*
 * Runs one complex-spectrum measurement on top of MeasurementBase. Construction fills the data
 * dictionary with parameters, state factories, dependency infos and event hooks.
 * ConstructRelationWithMac must then be called to create the MAC measurement, the IQ sync engine,
 * the setup helpers, the two delta trace holders and the results generator that the state-machine
 * callbacks use. Each cycle runs OnSetup, then OnAcquisition; the MAC's Completed event signals
 * Done, and then OnProcessResults and ExitProcessResults build results, run continuous peak search
 * and toggle the results-updated flag. Results reach SCPI through an index-based fetch table and
 * two hand-built marker query nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security.Permissions;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using BriroDor.Application;
using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.Serialize;
using BriroDor.SystemInternal;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces13;
using Agilent.SAPhysics.ResourceLock;
using Agilent.TMFrameworkInternal.DataVisualization;
using Xsa.Measurement.Core;
using System.Xml.Serialization;
using Common.DR;
using Agilent.SAPhysics.Interfaces1;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Instrument;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.ComplexSpectrum
{
	public class ComplexSpectrumMeas : MeasurementBase
	{
		#region member variables

		/// <summary>
		/// Passed to MeasReadFetch as the trace count. GetCalcDataParameters accepts indices 0
		/// through this value inclusive, and UpdateMeasReadFetchData has cases 0 through 17, so
		/// both treat it as the highest trace index.
		/// </summary>
		public const int NUM_OF_MEAS_TRACES = 17;

		/// <summary>
		/// Created in ConstructRelationWithMac and null before it, so every setup, acquisition,
		/// abort and resource callback assumes that call has happened. Its Completed event is the
		/// only shown path that signals MeasControlEv.Done.
		/// </summary>
		private MAC.ComplexSpectrum _MacMeas;
		/// <summary>
		/// Built in InitializeMeasResultSerializer over _ResultsGenerator and registered as the
		/// ANALYSIS data serializer.
		/// </summary>
		private ComplexSpectrumMeasResultSerializer _xsb;
		/// <summary>
		/// Applies dictionary settings to the MAC: SetMacOnSetup runs inside
		/// ResetMacParametersOnSetup and SetupAfterPredictSettings runs after _MacMeas.Setup in
		/// OnSetup.
		/// </summary>
		private SetupMac _SetupMac;
		private ResultsGenerator _ResultsGenerator;
		/// <summary>
		/// Holds the left and right delta traces, created in ConstructRelationWithMac and shared
		/// with _ResultsGenerator. PrepareResources and ReleaseResources walk the whole array.
		/// </summary>
		private SpecDeltaTraceHolder[] _ResultTraceHolders;
		private IMessageService _messageService;

		private IFrequencyParameter _SampleRate;
		private IEnumParameter _IFGain;
		private IBooleanParameter _IFGainHw;
		private IEnumParameter _AutoFeGainMode;
		/// <summary>
		/// Cached SPEC_ResultsUpdated parameter. FireResultsUpdatedEvent flips it instead of
		/// setting it, so its value changes on every call.
		/// </summary>
		private IBooleanParameter _ResultsUpdated;
		/// <summary>
		/// Cleared under the state lock in OnAcquisition and again under the display lock in
		/// OnProcessResults.
		/// </summary>
		private bool _restartPendingState;
		/// <summary>
		/// Set true at the end of OnSetup and handed to the MAC in OnAcquisition, where it is
		/// cleared at once, so only the first acquisition after a setup carries the reset request.
		/// </summary>
		private bool _ResetIQParams;		// reset the MACs segmented array manager memory parameters
		private MarkerParamGroup _MarkerParamGroup;
		private DiagAcqParamEventHandlers _diagAcqParamsEvents;
		private ErrorsAndWarningsTable _ErrorsAndWarningsTable;
		private PreselectorParamEvents _preselectorEvents;
		private TriggerParamEvents _triggerParamEvents;
		private AcqCombinedManager _acqCombinedMgr;
		/// <summary>
		/// Optional mode from the constructor. DoAutoAttenuation and DoAutoPowerRanging read its
		/// Value, so those paths need it to hold a value.
		/// </summary>
		protected MeasMode? m_measMode = null;

		/// <summary>
		/// Set true when the Optimize Mechanical Atten Range parameter is touched. It is cleared
		/// after an auto-attenuation or auto power-ranging run that was required.
		/// </summary>
		protected IBooleanParameter m_enforceAutoAtten = null;
		protected IRelativeAmplitudeParameter m_peakToMeanRatio = null;
		protected IEnumParameter m_optAttenMinClip = null;
		protected IRelativeAmplitudeParameter m_mechAtten = null;
		protected IDoubleParameter m_autoCalcElecAtten = null;
		protected IDoubleParameter m_autoCalcMechAtten = null;
		protected SetupAssistant m_setupAssistant = null;
		/// <summary>
		/// Created only when the sync engine exists and an attenuator is available; AutoAtten uses
		/// it from OnSetup.
		/// </summary>
		protected AutoAttenuator m_autoAttenMop = null;
		/// <summary>
		/// Created only when the sync engine exists and RF input power ranging is available.
		/// </summary>
		protected AutoPowerRanging m_autoPowerRangingMop = null;
		protected IBooleanParameter m_isAutoRangingEnabled = null;
		/// <summary>
		/// IQ acquisition sync engine shared by the AutoAttenuator and AutoPowerRanging operations.
		/// When it is null, neither operation is created and _IsAutoAttenEnabled is forced false.
		/// </summary>
		protected IMacSyncEngine m_commonIQAcq = null;
		/// <summary>
		/// Peak power found by the last auto-attenuation or power-ranging run. OnSetup passes it to
		/// TriggerUtils.SetMacParameters.
		/// </summary>
		protected IDoubleParameter m_peakPowerHolder = null;

		#endregion member variables

		#region member properties

		/// <summary>
		/// Raised at the start of every OnSetup, before any attenuation work or MAC setup.
		/// </summary>
		public event EventHandler AutoScale;

		public ResultsGenerator ResultsGen
		{
			get { return _ResultsGenerator; }
		}

		public SpecDeltaTraceHolder[] ResultTraceHolders
		{
			get { return _ResultTraceHolders; }
		}

		public MarkerParamGroup MarkerParamGroup
		{
			get
			{
				return _MarkerParamGroup;
			}
		}

		#endregion member properties

		#region -- Construction / Initialization --

		/// <summary>
		/// Sets the SCPI name, display name and optional mode before calling Initialize, so
		/// Initialize and the methods it calls already see m_measMode.
		/// </summary>
		public ComplexSpectrumMeas(IApplication app, Xsa.Measurement.Core.MeasConfig measConfig, MeasMode? measMode = null)
			: base("SPEC", app, measConfig)
		{
			_messageService = InstrumentServiceProvider.GetService<IMessageService>();
			ScpiName = "SPECtrum";
			DisplayName = "Complex|Spectrum";
			HelpContext = 10000;
			if (measMode != null)
			{
				m_measMode = measMode.Value;
			}
			Initialize();
		}

		/// <summary>
		/// Order matters here. The ActiveIFDB entry is stored before the dictionary is used
		/// further, and CreateStateFactory creates the parameters fetched by the SafeGet calls
		/// below. It also creates _MarkerParamGroup and _diagAcqParamsEvents, which InitializeDR
		/// and InitializeEvents use afterwards. _acqCombinedMgr must exist before InitializeDR,
		/// because several dependency infos are given it.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			_viewAdapter.InitializeDisplayTitle("Complex Spectrum", MeasurementViewAdapter.DisplayTitleScpi.No);

			// The active IF database starts on the differential baseband IQ path and is stored
			// under ActiveIFDB. SignalInput_ValueChanged reads it back under that key.
			ActiveIFDatabase activeIFDb = new ActiveIFDatabase(_dataDictionary, IFPathSelection.BB_IQ_Differential, base.MeasConfig.SupportAuxWB);
			_dataDictionary["ActiveIFDB"] = activeIFDb;
			InitActiveIFDatabase(activeIFDb);

			CreateStateFactory();

			// Adds a view parameter limited to 1..2 with default 1, which save/recall does not
			// persist.
			base.ViewAdapter.Add("Normal", new IntParameter { SaveRecallType = SaveRecallType.None, Key = "Normal", MinValue = 1, MaxValue = 2, Value = 1, DefaultValue = 1 });

			_SampleRate = _dataDictionary.SafeGet<IFrequencyParameter>("SPEC_SampleRate");
			_IFGain = _dataDictionary.SafeGet<IEnumParameter>("SPEC_IFGainState");
			_IFGainHw = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_IFGainHW");
			_AutoFeGainMode = _dataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
			_ResultsUpdated = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_ResultsUpdated");
			m_enforceAutoAtten = base.DataDictionary.SafeGet<IBooleanParameter>("_EnforceAutoAtten");
			m_peakToMeanRatio = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak To Mean Ratio For Standard");
			// Fetched with the indexer and 'as', so a missing or differently typed entry gives
			// null. In that case a standalone parameter is created; it is not added to the
			// dictionary here.
			m_optAttenMinClip = base.DataDictionary["Optimize Mechanical Atten Range"] as IEnumParameter;
			if (m_optAttenMinClip == null)
			{
				m_optAttenMinClip = CreatePowRagneOptCommand();
			}
			m_isAutoRangingEnabled = base.DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled");
			m_autoCalcElecAtten = base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcElecAttenValue");
			m_mechAtten = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
			m_autoCalcMechAtten = base.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcMechAttenValue");
			m_peakPowerHolder = base.DataDictionary.SafeGet<IDoubleParameter>("DetectedPeakPowerLevelRFBurstRel");
			_acqCombinedMgr = new AcqCombinedManager(_dataDictionary);
			SpecStateHelpers.UpdateObjectReference(_dataDictionary);

			_restartPendingState = false;
			InitializeDR();
			InitializeEvents();
			CheckPhaseNoiseOptAvailability();

			// The default span is 8 MHz, or 1.85 GHz when IF I/O is used as RF I/O. The IF
			// bandwidth below is derived from this span, and the default sample rate is derived
			// from that bandwidth.
			double spanDefValue = 8.0E6;
			if (IoUtils.IsIfioAsRfio)
			{
				spanDefValue = 1.85E9;
			}

			double specIFBw = SpecStateHelpers.GetIFBwFromSpan(_dataDictionary, spanDefValue);

			// Store off the defaults for measurement-specific parameters
			double defaultSampleRate = IFBwUtilities.GetSampleRateFromIFBW(activeIFDb, specIFBw);
			ITimeParameter defaultCaptureTime = _dataDictionary.SafeGet<ITimeParameter>("SPEC_SweepTime");
			IIntParameter defaultWindowLength = _dataDictionary.SafeGet<IIntParameter>("SPEC_FftWindowLength");

			// Runs the combined acquisition calculation as if resolution bandwidth had changed.
			// This leaves SPEC_SweepTime and SPEC_FftWindowLength holding the values it chose, so
			// it must come before the two default assignments that follow.
			_acqCombinedMgr.Update(AcqCombinedManager.Instigators.ResBw);

			// Overwrite the default capture time and window length with values chosen by acqCombinedMgr
			defaultCaptureTime.DefaultValue = defaultCaptureTime.Value;
			defaultWindowLength.DefaultValue = defaultWindowLength.Value;
		}

		/// <summary>
		/// Unsubscribes OnMacCompleted before disposing the MAC, so a late completion cannot call
		/// back into this object. Both references are nulled whether or not disposing is true.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_MacMeas != null)
				{
					_MacMeas.Completed -= OnMacCompleted;
					_MacMeas.Dispose();
				}
				if (m_commonIQAcq != null)
				{
					m_commonIQAcq.Dispose();
				}
			}
			_MacMeas = null;
			m_commonIQAcq = null;
			base.Dispose(disposing);
		}

		public override void SetupSystemParamsStepRpgProviders()
		{
			base.SetupSystemParamsStepRpgProviders();
			// Ties the external-gain step and RPG providers to the YScalePerDiv and Y Scale Type
			// parameters.
			SetupExtGainStepRpgProviders("YScalePerDiv", "Y Scale Type");
		}

		/// <summary>
		/// The Recall flag is raised before the markers and base state are restored, so anything
		/// reading it during the recall sees it set. OnStateRecalled lowers it after toggling the
		/// results-updated flag.
		/// </summary>
		public override void RecallingState(Hashtable data)
		{
			// Persist data items
			IBooleanParameter recall = _dataDictionary.SafeGet<IBooleanParameter>("Recall");
			recall.Value = true;

			// 1. Handle MarkerParamArray > marker_t
			MarkerRecallingState(data);

			base.RecallingState(data);
		}


		/// <summary>
		/// Toggles the results flag before clearing Recall, so listeners of SPEC_ResultsUpdated
		/// still see Recall as true.
		/// </summary>
		protected override void OnStateRecalled(object sender, EventArgs e)
		{
			base.OnStateRecalled(sender, e);
			FireResultsUpdatedEvent();
			IBooleanParameter recall = _dataDictionary.SafeGet<IBooleanParameter>("Recall");
			recall.Value = false;
		}

		/// <summary>
		/// Together with OnDataDictionary_Presetted, this brackets a dictionary preset with the
		/// Presetting flag set to true.
		/// </summary>
		private void OnDataDictionary_Presetting(object sender, EventArgs e)
		{
			IBooleanParameter presetting = _dataDictionary.SafeGet<IBooleanParameter>("Presetting");
			presetting.Value = true;
		}

		private void OnDataDictionary_Presetted(object sender, EventArgs e)
		{
			IBooleanParameter presetting = _dataDictionary.SafeGet<IBooleanParameter>("Presetting");
			presetting.Value = false;
		}

		/// <summary>
		/// The two marker queries are added after the base tree is built, because they look up the
		/// :CALCulate:SPECtrum:MARKer node that the base tree provides; if that node is absent,
		/// nothing is added.
		/// </summary>
		public override void AddScpi(ScpiTree theTree)
		{
			base.AddScpi(theTree);

			CreateMarkerYNode(theTree);
			CreateMarkerPhaseNode(theTree);
		}

		/// <summary>
		/// Must run before the first setup. It creates the MAC measurement and the IQ sync engine,
		/// registers the array-manager observer on both, and decides _IsAutoAttenEnabled. The flag
		/// ends true when auto FE gain, RF power ranging or an attenuator is available. It ends
		/// false when none is available or the sync engine is null. For example, with no attenuator
		/// but auto FE gain, the else-if fails and the flag stays true.
		/// </summary>
		public void ConstructRelationWithMac(string appName)
		{
			IPhysicsRequestFactories factory = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();
			MacFactory macFactory = MacMetaFactory.Create();
			_MacMeas = (MAC.ComplexSpectrum)macFactory.CreateMeasurement("BriroDor.MAC.ComplexSpectrum", appName, "MeasScience");
			_MacMeas.AddParentArrayManagerObserver(ArrayManagerObserver);
			m_commonIQAcq = (IMacSyncEngine)macFactory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", factory.HostName);
			if (m_commonIQAcq != null)
			{
				m_commonIQAcq.AddParentArrayManagerObserver(ArrayManagerObserver);
				if (IoUtils.AutoFeGainAvailable())
				{
					m_isAutoRangingEnabled.Value = true;
				}
				if (IoUtils.RFInputPowerRangingAvailable)
				{
					m_autoPowerRangingMop = new AutoPowerRanging(m_commonIQAcq, base.DataDictionary);
					m_isAutoRangingEnabled.Value = true;
				}
				if (IoUtils.AttenIsAvailable)
				{
					m_autoAttenMop = new AutoAttenuator(m_commonIQAcq, base.DataDictionary);
					m_isAutoRangingEnabled.Value = true;
				}
				else if (!IoUtils.AutoFeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable)
				{
					m_isAutoRangingEnabled.Value = false;
				}
			}
			else
			{
				m_isAutoRangingEnabled.Value = false;
			}
			// The setup assistant runs on every OnSetup. The RF input power-range operation is
			// added only when power ranging is available.
			m_setupAssistant = new SetupAssistant(this, _MacMeas);
			if (IoUtils.RFInputPowerRangingAvailable)
			{
				m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
			}
			// Links MAC completion to the state machine through OnMacCompleted.
			_MacMeas.Completed += OnMacCompleted;
			_MacMeas.PhysicsServerLocation = factory.HostName;
			_MacMeas.PlatformDatabase = _dataDictionary.SafeGet("PlatformDatabase") as Hashtable;
			// Initialize runs only after the server location and platform database have been
			// assigned; SetupMac is built after it.
			_MacMeas.Initialize(null);
			_ErrorsAndWarningsTable = macFactory.GetErrorsAndWarnignsTable();
			_SetupMac = new SetupMac(this, _MacMeas, _dataDictionary, base.MeasConfig);

			// Create the left and right delta traces
			_ResultTraceHolders = new SpecDeltaTraceHolder[]
				{
					new SpecDeltaTraceHolder(GetArrayManagerMeas<float>()),
					new SpecDeltaTraceHolder(GetArrayManagerMeas<float>())
				};

			// The generator gets the same trace holders and status-bits manager as this class. The
			// serializer is set up afterwards because it needs the generator.
			_ResultsGenerator = new ResultsGenerator(_MacMeas, _dataDictionary, _ResultTraceHolders, _statusBitsManager, base.MeasConfig);
			InitializeMeasResultSerializer();
		}

		#endregion -- Construction / Initialization --

		#region -- Event Handlers --

		/// <summary>
		/// Auto-attenuation or power ranging runs before the state lock is taken, and only when the
		/// receiver frequency and power range are settable and IF I/O is used as RF I/O. AutoSweep
		/// selects auto attenuation; any mode other than Manual selects power ranging, if
		/// available. The MAC setup, sample-rate readback and post-predict setup then run under the
		/// state lock. SPEC_IsSettingUp stays true for the whole sequence.
		/// </summary>
		protected override void OnSetup()
		{
			Trace.WriteLineIf(_debug.TraceInfo, "OnSetup", _name);
			// pre-setup operations
			IBooleanParameter isSettingUp = base.DataDictionary.SafeGet<IBooleanParameter>("SPEC_IsSettingUp");
			isSettingUp.Value = true;
			if (this.AutoScale != null)
			{
				this.AutoScale(this, EventArgs.Empty);
			}

			IEnumParameter autoFeGainModeCheck = _dataDictionary.SafeGet<IEnumParameter>("FrontEnd Gain Mode");
			if (IoUtils.HwRxCFreqAndPwrRangeSettable() && IoUtils.IsIfioAsRfio)
			{
				if (autoFeGainModeCheck.Value.Equals(ManualAutoOff.AutoSweep))
				{
					// enable Auto atten
					AutoAtten();
				}
				else if (!autoFeGainModeCheck.Value.Equals(ManualAutoOff.Manual) && IoUtils.RFInputPowerRangingAvailable)
				{
					AutoPowerRanging();
				}
				// Uses the peak power just found by AutoAtten or AutoPowerRanging, or the value
				// left by an earlier run.
				TriggerUtils.SetMacParameters(_MacMeas, base.DataDictionary, m_peakPowerHolder.Value);
			}

			lock (DataObject.SyncRoot)  // may not affect MacMeas
			{
				// Failures here are logged and swallowed, so setup always continues to the setup
				// assistant and _MacMeas.Setup.
				ResetMacParametersOnSetup();
				if (MeasConfig.SupportFastCapture)
				{
					FastCaptureSetupAdditionalParams();
				}
				m_setupAssistant.Run();

				_MacMeas.Setup();

				// Unless the ExternalDif_Sim feature is enabled, SPEC_SampleRate and
				// SPEC_SampleInterval are refreshed from the interval the MAC chose during Setup.
				if (!UnsupportedFeature.Enabled("ExternalDif_Sim"))
				{
					double oldSampleRate = _SampleRate.Value;
					_SampleRate.Value = IFBwUtilities.GetSampleRate(_MacMeas.SampleInterval);
					IDoubleParameter sampleInterval = _dataDictionary.SafeGet<IDoubleParameter>("SPEC_SampleInterval");
					sampleInterval.Value = _MacMeas.SampleInterval;  // needed if the window type has changed
				}
				_SetupMac.SetupAfterPredictSettings();
			}

			// Arms a one-shot reset of the MAC IQ parameters for the next OnAcquisition.
			_ResetIQParams = true;
			isSettingUp.Value = false;
		}

		protected override void OnReady()
		{
			Trace.WriteLineIf(_debug.TraceInfo, "OnReady", _name);
			// Clears any deferred restart once the measurement is ready.
			IBooleanParameter deferRestart = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_DeferRestart");
			deferRestart.Value = false;
		}

		/// <summary>
		/// The pending flags are copied to the MAC under the state lock. Execute runs after the
		/// lock is released, so the state lock is not held while the MAC runs.
		/// </summary>
		protected override void OnAcquisition()
		{
			Trace.WriteLineIf(_debug.TraceInfo, "OnAcquisition", _name);
			lock (DataObject.SyncRoot)   // Claim the state lock because we will be identifying pending actions
			{
				_restartPendingState = false;
				_MacMeas.ResetIQParams = _ResetIQParams;
				_ResetIQParams = false;
				// Reports the MAC's IF high-gain choice back into SPEC_IFGainHW.
				_IFGainHw.Value = _MacMeas.IFHighGain;
				_MacMeas.PipelinedAcqEnabled = PipelinedAcqSuitable;
			}
			_MacMeas.Execute();
		}


		protected override void OnProcessResults()
		{
			Trace.WriteLineIf(_debug.TraceInfo, "OnProcessResults", _name);
			// Status bits are copied from the MAC before the display lock is taken.
			_statusBitsManager.SetStatusBits(_MacMeas.StatusBits);
			// Claim the display lock so we don't trample other threads
			lock (DisplaySyncRoot)
			{
				if (_restartPendingState)
				{
					_restartPendingState = false;
				}

				// Generate all the results
				_ResultsGenerator.Go();			// calculate and fire the result updates.
				DoContinuousPeakSearch();
			}
		}

		protected override void ExitProcessResults()
		{
			// thread safe everything. To avoid a deadlock in case the user selected a file load from
			// MEASURE that recalls data and then triggers the restart of the measurement.
			lock (DataObject.SyncRoot)
			{
				// The results-updated toggle and the RF burst trigger update follow
				// base.ExitProcessResults inside the same lock. The trigger update uses the
				// MaxFftPwr from this pass.
				base.ExitProcessResults();

				// Fire the results updated event
				FireResultsUpdatedEvent();

				// Update RelRfBurstTrig from detected peak power
				UpdateRelRfBurstTrig();
			}
		}

		/// <summary>
		/// Unlike FireResultsUpdatedEvent, this sets SPEC_ResultsUpdated to true outright and
		/// clears the dirty-marker flag after filling results with invalid values.
		/// </summary>
		protected override void OnMeasInvalidProcessResults()
		{
			lock (DataObject.SyncRoot)
			{
				// invalidate all results 
				_ResultsGenerator.FillWithInvalidValues();
				IBooleanParameter resultUpdated = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_ResultsUpdated");
				resultUpdated.Value = true;
				_dirtyMarker.Value = false;
			}
			base.OnMeasInvalidProcessResults();
		}

		/// <summary>
		/// Aborts the MAC and, when fast capture is supported, also aborts the capture and releases
		/// its locks and alignment hold.
		/// </summary>
		protected override void OnAbort(MeasStateMachine.MeasState lastState)
		{
			Trace.WriteLineIf(_debug.TraceInfo, "OnAbort", _name);
			_MacMeas.Abort();
			if (MeasConfig.SupportFastCapture)
			{
				FastCaptureAbort();
			}
		}

		/// <summary>
		/// Exit MeasOff, restart acquisition
		/// </summary>
		protected override void ExitMeasOff()
		{
			base.ExitMeasOff();
			// The restart is requested by toggling RestartHook; a RestartHookDepInfo for it is
			// registered in InitializeDR.
			DDUtil.ToggleBooleanParam(_dataDictionary, "RestartHook");
		}

		/// <summary>
		/// Enables the MAC and prepares the generator and both trace holders before rebinding the
		/// trigger levels.
		/// </summary>
		public override void PrepareResources()
		{
			base.PrepareResources();
			_MacMeas.Enabled = true;

			_ResultsGenerator.PrepareResources();

			for (int i = 0; i < _ResultTraceHolders.Length; i++)
			{
				_ResultTraceHolders[i].PrepareResources();
			}

			// Set up the triggerlevel bindings at the beginning of the Measurement. StepRpgProvider are not initialized until the measurement starts!
			BindTriggerLevelsToScalePerDiv();

			// The parameter is read with 'as' and dereferenced, so it must exist. When range auto
			// is not supported, the shadow saved here is restored in ReleaseResources, and the two
			// calls always pair on the same flag.
			IBooleanParameter bbiqShadowSupported = _dataDictionary["BBIQ Range Auto Supported"] as IBooleanParameter;
			if (!bbiqShadowSupported.Value)
			{
				BBIQRangeParamFactory.SaveRangeAutoShadow(_dataDictionary);
			}

			_triggerParamEvents.PrepareResources();
		}

		/// <summary>
		/// Mirrors PrepareResources: it disables and releases the MAC, the generator and the trace
		/// holders, and restores the BBIQ range-auto shadow before the base release.
		/// </summary>
		public override void ReleaseResources()
		{
			_MacMeas.Enabled = false;
			_MacMeas.ReleaseResources();

			_ResultsGenerator.ReleaseResources();

			for (int i = 0; i < _ResultTraceHolders.Length; i++)
			{
				_ResultTraceHolders[i].ReleaseResources();
			}

			IBooleanParameter bbiqShadowSupported = _dataDictionary["BBIQ Range Auto Supported"] as IBooleanParameter;
			if (!bbiqShadowSupported.Value)
			{
				BBIQRangeParamFactory.RestoreRangeAutoFromShadow(_dataDictionary);
			}
			base.ReleaseResources();
		}
		
		#endregion -- Event Handlers --

		#region -- Utilities --

		/// <summary>
		/// xMagnifier and isComplex are filled for any index, but the return value follows these
		/// rules. Indices 0..17 are valid; 6 and 8 are never valid. Indices 1 and 13 are valid only
		/// for Normal commands. Indices above 13 are valid only when SPEC_MagPhsDeltaEnabled is on.
		/// Examples: index 13 with a non-Normal command gives false, index 15 with delta off gives
		/// false, and index 18 gives false.
		/// </summary>
		protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
		{
			xMagnifier = GetXMagnifierOfTrace(index);
			isComplex = IsComplexTrace(index);
			bool ret;
			if (index >= 0 && index <= NUM_OF_MEAS_TRACES)
			{
				ret = true;
			}
			else
			{
				ret = false;
			}
			if (index == 6 || index == 8) //  do not include 6 & 8
			{
				ret = false;
			}
			if (commandType != CalcDataCommandType.Normal)
			{
				if (index == 1 || index == 13) // exclude peaks for flatness and peak trace
				{
					ret = false;
				}
			}
			IBooleanParameter deltaPhase = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_MagPhsDeltaEnabled");
			if ((!deltaPhase.Value) && (index > 13)) // if Phase delta is not true then remove the delta total traces
			{
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// Traces 0, 2, 3 and 5 scale their x axis by the current sample rate; every other trace
		/// uses 1.0. For example, at a 10 MHz sample rate trace 2 gets 1.0E7.
		/// </summary>
		protected virtual double GetXMagnifierOfTrace(int index)
		{
			double magnifier;
			switch (index)
			{
				case 0:
				case 2:
				case 3:
				case 5:
					magnifier = _dataDictionary.SafeGet<IFrequencyParameter>("SPEC_SampleRate").Value;
					break;
				default:
					magnifier = 1.0;
					break;
			}
			return magnifier;
		}

		/// <summary>
		/// Only traces 0 and 3 are complex; UpdateMeasReadFetchData returns the IQ voltage data for
		/// both.
		/// </summary>
		protected virtual bool IsComplexTrace(int index)
		{
			bool isComplexTrace;
			switch (index)
			{
				case 0:
				case 3:
					isComplexTrace = true;
					break;
				default:
					isComplexTrace = false;
					break;
			}
			return isComplexTrace;
		}

		/// <summary>
		/// DeferResolve batches the coupling writes below into the single Resolve call that
		/// follows. BBIQ Range Auto is changed only when its support flag exists and is true and
		/// the parameter itself exists. Without a message service, nothing is posted or cleared.
		/// </summary>
		public override void DoAutoCouple(CoupleType option)
		{
			bool auto = option == CoupleType.Auto;
			DependencyResolver.DeferResolve();	// Optimize all the setting that may occur here into one dependency Resolve
			base.DataDictionary.SafeGet<IBooleanParameter>("SPEC_ResBwAutoMan").Value = auto;
			base.DataDictionary.SafeGet<IBooleanParameter>("SPEC_IFBWAutoMan").Value = auto;
			base.DataDictionary.SafeGet<IBooleanParameter>("SPEC_FftLengthAuto").Value = auto;
			base.DataDictionary.SafeGet<IBooleanParameter>("SPEC_AdcDitherAuto").Value = auto;
			base.DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto").Value = auto;

			if (base.DataDictionary.Contains("BBIQ Range Auto Supported") && ((IBooleanParameter)base.DataDictionary.SafeGet("BBIQ Range Auto Supported")).Value && base.DataDictionary.Contains("BBIQ Range Auto"))
			{
				((IOnOffParameter)base.DataDictionary["BBIQ Range Auto"]).Value = auto ? OnOffValue.On : OnOffValue.Off;
			}

			DependencyResolver.Resolve();
			if (_messageService != null)
			{
				if (auto)
				{
					_messageService.PostAdvisoryMsg(MessageResource.Common_AutoCoupled);
				}
				else
				{
					_messageService.ClearMsgLine();
				}
			}
		}

		/// <summary>
		/// Runs when the MAC raises Completed and moves the state machine on to result processing.
		/// </summary>
		private void OnMacCompleted(object source, EventArgs args)
		{
			Trace.WriteLineIf(_debug.TraceInfo, "OnMacCompleted", _name);
			SignalMeasControlEv(MeasControlEv.Done);
		}

		private void DoAbortAndRestart(object sender, EventArgs e)
		{
			AbortAndRestart();
		}

		/// <summary>
		/// Subscribed to attenuator and diagnostic-acquisition changes; it marks markers as needing
		/// an update.
		/// </summary>
		private void DirtyMarker_Update(object sender, EventArgs e)
		{
			_dirtyMarker.Value = true;
		}

		/// <summary>
		/// The resolver is first bound to the same state lock used by OnSetup and OnAcquisition.
		/// All dependency infos are then registered, and Init evaluates them at the end. Some infos
		/// are added only under conditions: the CF restriction infos only when IF I/O is used as RF
		/// I/O, the FE gain infos only when FE gain is available, and the microwave-path infos only
		/// when both path parameters exist. _MarkerParamGroup must already exist, since it
		/// registers its own infos here.
		/// </summary>
		private void InitializeDR()
		{
			_dependencyResolver.StateLock = DataObject.SyncRoot;

			IDataDictionary dictionary = base.DataDictionary;

			_dependencyResolver.TracingOff();
			IFrequencyParameter span = dictionary.SafeGet<IFrequencyParameter>("SPEC_Span");
			IFrequencyParameter freqRefPreFftBw = dictionary.SafeGet<IFrequencyParameter>("SPEC_Pre-FFT BW");
			// These type lists name the dependency infos whose changes feed the attenuator and
			// preselector min/max calculations passed in further down.
			var cfMinMaxTypes = new Type[] { typeof(CenterFrequencyDepInfo), typeof(SpanDepInfo), typeof(InternalPreampOnOffDepInfo) };
			var elecAttenMinMaxTypes = new Type[] { typeof(CenterFrequencyDepInfo), typeof(SpanDepInfo), typeof(ElecAttenOnDepInfo) };
			var rfPortMinMaxTypes = new Type[] { typeof(CenterFrequencyDepInfo), typeof(SpanDepInfo), typeof(RFInputPortDepInfo) };
			var mwpcMinMaxTypes = new Type[] { typeof(MicrowavePathControlDepInfo), typeof(LowBandSwitchBypassComplexSpectrumDepInfo) };
			List<string> centerParameters = new List<string>();
			centerParameters.Add(typeof(CenterFrequencyDepInfo).Name);
			centerParameters.Add(typeof(SpanDepInfo).Name);

			IAmplitudeParameter internalClip = dictionary.SafeGet<IAmplitudeParameter>("ClippingLevel");

			// The clipping-level info is given DirtyMarkerDepInfo as an extra input.
			var unmodifiedPeakToMean = new Type[] { typeof(DirtyMarkerDepInfo) };

			TriggerDepFactory.AddDeps(_dependencyResolver, dictionary, true, false, true, true);

			_dependencyResolver.Add(new RecallEventDepInfo(dictionary));
			_dependencyResolver.Add(new SignalInputPortDepInfo(dictionary));
			_dependencyResolver.Add(new SignalInputDepInfo(dictionary));
			_dependencyResolver.Add(new RFInputPortDepInfo(dictionary)); // abort and restart of measurement+CF restrictions depend on the RFInput port which may be fixed
			_dependencyResolver.Add(new ImpedanceDepInfo(dictionary)); //z-atten dep info
			_dependencyResolver.Add(new BbiqSignalInputDepInfo(dictionary));

			_dependencyResolver.Add(new CenterFrequencyDepInfo(dictionary));

			if (BriroDor.Utils.IoUtils.IsIfioAsRfio)
			{
				CenterFrequencyRestrictDepFactory.AddCfRelatedDependInfo(_dependencyResolver, dictionary);
			}

			_dependencyResolver.Add(new CurrentCFMinMaxDepInfo(dictionary));
			_dependencyResolver.Add(new EXMCFMinMaxDepInfo(dictionary));
			_dependencyResolver.Add(new UsedCaptureTimeDepInfo(dictionary));
			_dependencyResolver.Add(new IFGainDepInfo(dictionary));
			_dependencyResolver.Add(new DigitalBusLvdsOutDepInfo(dictionary));
			_dependencyResolver.Add(new IFGainHWDepInfo(dictionary));
			_dependencyResolver.Add(new IFGainOffsetDepInfo(dictionary));
			_dependencyResolver.Add(new IFGainAutoDepInfo(dictionary));
			_dependencyResolver.Add(new AvgTypeDepInfo(dictionary));
			_dependencyResolver.Add(new AvgTypeRestartDepInfo(dictionary));
			_dependencyResolver.Add(new AvgTypeAutoDepInfo(dictionary));
			_dependencyResolver.Add(new AvgModeDepInfo(dictionary));
			_dependencyResolver.Add(new AvgStateDepInfo(dictionary)); //IQAverage
			_dependencyResolver.Add(new AvgNumberDepInfo(dictionary));
			_dependencyResolver.Add(new HwAveragingDepInfo(dictionary, _acqCombinedMgr));
			_dependencyResolver.Add(new HwAveragingAutoDepInfo(dictionary));
			_dependencyResolver.Add(new SpecTriggerSourceDepInfo(dictionary));
			_dependencyResolver.Add(new SpecPeriodicTriggerPeriodDepInfo(dictionary));
			_dependencyResolver.Add(new ClippingLevelDepInfo(dictionary, internalClip, unmodifiedPeakToMean));
			_dependencyResolver.Add(new PhaseNoiseOptIQDepInfo(dictionary, _parentApp, this.ScpiName, freqRefPreFftBw, new Type[] { typeof(IFBwDepInfo), typeof(PhaseNoiseOptAutoIQDepInfo), typeof(LoDitherDepInfo) })); // whenever state changes - we can have new NDA values and medianwidths
			_dependencyResolver.Add(new PhaseNoiseOptAutoIQDepInfo(dictionary));
			_dependencyResolver.Add(new ExtendIfFlatnessDepInfo(dictionary));
			_dependencyResolver.Add(new ResultsUpdatedDepInfo(dictionary));
			IFPathStateHelpers.AddIFPathSelectionDepInfos(dictionary, _dependencyResolver, freqRefPreFftBw, typeof(IFBwDepInfo), ParentApplication, Name, MeasConfig.SupportExtDif);
			_dependencyResolver.Add(new LoModeDepInfo(dictionary)); //Depends on Center Frequency and LO Mode
			_dependencyResolver.Add(new StartFreqDepInfo(dictionary));
			_dependencyResolver.Add(new InternalPreampOnOffDepInfo(dictionary)); //Preamp On/Off
			_dependencyResolver.Add(new InternalPreampBandDepInfo(dictionary)); // Preamp band //Depends on CenterFreq+Span
			_dependencyResolver.Add(new AdcDitherAutoDepInfo(dictionary)); //Depends on Preamp on/off
			_dependencyResolver.Add(new AdcDitherStateDepInfo(dictionary));
			_dependencyResolver.Add(new AdcCorrectionStateDepInfo(dictionary));
			_dependencyResolver.Add(new LoDitherDepInfo(dictionary));
			_dependencyResolver.Add(new LoMixingMode(dictionary));
			_dependencyResolver.Add(new ExtGainPreampDepInfo(dictionary));
			_dependencyResolver.Add(new RestartHookDepInfo(dictionary));

			// Add FE Gain state
			if (IoUtils.FeGainAvailable())
			{
				FeGainStateFactory.AddFeGainDepInfo(dictionary, _dependencyResolver);
				FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(dictionary, _dependencyResolver, this);
				_dependencyResolver.Add(new RangeDepInfoForFeGain(dictionary));
			}

			// Add PeakToMeanRatio depinfo
			_dependencyResolver.Add(new PeakToMeanRatioDepInfo(dictionary));

			// Add Attenuator state and Abort and restart
			AttenParamFactory.AddAttenDepInfos(dictionary, _dependencyResolver, dictionary.SafeGet<IFrequencyParameter>("Center Frequency"), span,
				dictionary.SafeGet<IBooleanParameter>("Internal Preamp"), cfMinMaxTypes,
				elecAttenMinMaxTypes, centerParameters);
			// Registers attenuator infos that abort and restart this measurement when they fire.
			AttenParamFactory.AddAttenAbortAndRestartDepInfos(dictionary, _dependencyResolver, this, false);

			_dependencyResolver.Add(new CommonPreselectorAdjustDepInfo(dictionary, span, rfPortMinMaxTypes));
			_dependencyResolver.Add(new IsBandZeroDepInfo(dictionary, span, rfPortMinMaxTypes));
			_dependencyResolver.Add(new IsHyraxBandDepInfo(dictionary, span, rfPortMinMaxTypes));

			if (this._dataDictionary.Contains("Microwave Path Control")
				&& this._dataDictionary.Contains("LowBand Switch Bypass"))
			{
				MicrowavePathStateUtility.AddMACSpecificDepInfos(_dependencyResolver, this, null, true, true, new LowBandSwitchBypassComplexSpectrumDepInfo(dictionary));
			}

			_dependencyResolver.Add(new SpanDepInfo(dictionary));

			_dependencyResolver.Add(new IFBwDepInfo(dictionary, _parentApp));
			_dependencyResolver.Add(new IFBwAutoManDepInfo(dictionary));
			_dependencyResolver.Add(new IFBWTypeDepInfo(dictionary));
			_dependencyResolver.Add(new IFBWTypeBwccDepInfo(dictionary));
			_dependencyResolver.Add(new ChannelFilterAlphaDepInfo(dictionary));
			_dependencyResolver.Add(new PreAdcFilterBwDepInfo(dictionary));
			_dependencyResolver.Add(new PreAdcFilterOnOffDepInfo(dictionary));
			_dependencyResolver.Add(new FftLengthAutoManDepInfo(dictionary));
			_dependencyResolver.Add(new WindowLengthInPointsDepInfo(dictionary, _acqCombinedMgr));
			_dependencyResolver.Add(new SampleRateDepInfo(dictionary));
			_dependencyResolver.Add(new WindowLengthInTimeDepInfo(dictionary, _acqCombinedMgr));
			_dependencyResolver.Add(new AcqCombinedDepInfo(dictionary, _acqCombinedMgr));
			_dependencyResolver.Add(new ResBwDepInfo(dictionary, _acqCombinedMgr));
			_dependencyResolver.Add(new ResBwAutoManDepInfo(dictionary, _acqCombinedMgr));
			_dependencyResolver.Add(new WindowShapeDepInfo(dictionary));
			_dependencyResolver.Add(new FftLengthInPointsDepInfo(dictionary));
			_dependencyResolver.Add(new MinPointsPerResBwDepInfo(dictionary));
			_dependencyResolver.Add(new MagPhsDeltaEnableDepInfo(dictionary));
			_dependencyResolver.Add(new ChannelFilterBwDepInfo(dictionary));
			_dependencyResolver.Add(new ChannelFilterBwAutoDepInfo(dictionary));
			_dependencyResolver.Add(new ChannelFilterBwRatioDepInfo(dictionary));
			_dependencyResolver.Add(new ComplexSpectrumRestartDepInfo(this));

			_dependencyResolver.Add(new XScaleRefLevelDepInfo(dictionary));
			_dependencyResolver.Add(new XScaleDivDepInfo(dictionary));
			_dependencyResolver.Add(new XScaleRefPosDepInfo(dictionary));
			_dependencyResolver.Add(new XAutoScalingDepInfo(dictionary));
			_dependencyResolver.Add(new YScaleRefPosDepInfo(dictionary));
			_dependencyResolver.Add(new YScaleDivDepInfo(dictionary));
			_dependencyResolver.Add(new YScaleRefLevelDepInfo(dictionary));
			_dependencyResolver.Add(new YAutoScalingDepInfo(dictionary));
			_dependencyResolver.Add(new DoYAutoScaleDepInfo(dictionary));

			_dependencyResolver.Add(new YScaleRefPosIQDepInfo(dictionary));
			_dependencyResolver.Add(new YScaleDivIQDepInfo(dictionary));
			_dependencyResolver.Add(new YScaleRefLevelIQDepInfo(dictionary));
			_dependencyResolver.Add(new YAutoScalingIQDepInfo(dictionary));
			_dependencyResolver.Add(new DoYAutoScaleIQDepInfo(dictionary));
			_dependencyResolver.Add(new DirtyMarkerDepInfo(dictionary, this));

			_dependencyResolver.Add(new DbFsAvailableDepInfo(dictionary));
			_dependencyResolver.Add(new DbFsStateDepInfo(dictionary));
			_dependencyResolver.Add(new DbFsDepInfo(dictionary));
			_dependencyResolver.Add(new AnalogFilterBwccStateDepInfo(dictionary)); // prior to InfoBw
			_dependencyResolver.Add(new AnalogFilterBwccAutoDepInfo(dictionary));

			_dependencyResolver.Add(new BbiqActiveWindowDepInfo(dictionary, "SPEC_ActiveWindow"));

			// Two range-auto calculators are built, one over the spectrum Y scale and one over the
			// IQ Y scale. The selector below picks one by SPEC_ActiveWindow: Spectrum uses the
			// first and IQWaveform the second.
			BbiqRangeAutoFromYScaleCalculator fftRangeAutoCalculator = new BbiqRangeAutoFromYScaleCalculator(dictionary["BBIQ Range Auto"] as IOnOffParameter, dictionary["YRefValue"] as IAmplitudeParameter, typeof(YScaleRefLevelDepInfo),
				dictionary["YRefPosition"] as IEnumParameter, typeof(YScaleRefPosDepInfo), dictionary["YScalePerDiv"] as IQuantityParameter,
				typeof(YScaleDivDepInfo), 10);
			BbiqRangeAutoFromYScaleCalculator iqRangeAutoCalculator = new BbiqRangeAutoFromYScaleCalculator(dictionary["BBIQ Range Auto"] as IOnOffParameter, dictionary["SPEC_YRefLevelIQ"] as IAmplitudeParameter, typeof(YScaleRefLevelIQDepInfo),
				dictionary["SPEC_YRefPositionIQ"] as IEnumParameter, typeof(YScaleRefPosIQDepInfo), dictionary["SPEC_YScalePerDivIQ"] as IQuantityParameter,
				typeof(YScaleDivIQDepInfo), 10);

			BbiqRangeAutoMultWindowCalculator rangeAutoValueCalc = new BbiqRangeAutoMultWindowCalculator(dictionary["BBIQ Range Auto"] as IOnOffParameter, dictionary["SPEC_ActiveWindow"] as IEnumParameter, typeof(BbiqActiveWindowDepInfo),
				new object[] { ActiveWindowEnum.Spectrum, ActiveWindowEnum.IQWaveform }, new BbiqRangeAutoValueCalculator[] { fftRangeAutoCalculator, iqRangeAutoCalculator });

			BBIQRangeParamFactory.AddBbiqRangeDepInfos(dictionary, _dependencyResolver, rangeAutoValueCalc);
			BBIQRangeParamFactory.AddBbiqRangeAbortAndRestartDepInfos(dictionary, _dependencyResolver, this);

			// Marker dependency infos are registered by the marker group itself, between the BBIQ
			// range infos and the peak-threshold infos.
			_MarkerParamGroup.InitializeDR(this);

			_dependencyResolver.Add(new PeakThresholdDepInfo(dictionary));
			_dependencyResolver.Add(new PeakExcursionDepInfo(dictionary));
			_dependencyResolver.Add(new PeakThresholdStateDepInfo(dictionary));
			_dependencyResolver.Add(new PeakThreshLineStateDepInfo(dictionary));
			var peakSearchManager = new ContinuousPeakSearchManager(_dataDictionary);

			// Restarts the measurement when the preselector adjustment info changes.
			_dependencyResolver.Add(new GeneralAbortAndRestartDepInfo(this, typeof(CommonPreselectorAdjustDepInfo)));
			AmplitudeCorrectionUtilities.AddDepInfos(MeasConfig, this, DependencyResolver);

			// Must be added after AddDepInfos calls above, which are required to init the RFInputCapability DD.
			AmplitudeCorrectionUtilities.AddMPAdapterDepInfos(MeasConfig, this, DependencyResolver);
			_dependencyResolver.Add(new ExternalDifReadyDepInfo(dictionary));
			AttenParamFactory.AddPreAdjustAutoAttenDepInfos(DataDictionary, DependencyResolver, span);
			// Must stay last, so that every registered info is evaluated once with the full set in
			// place.
			_dependencyResolver.Init();		// Now evaluate functions for all DDs
		}

		/// <summary>
		/// Each attenuator or diagnostic-acquisition change first marks the markers dirty and then
		/// aborts and restarts, because multicast delegates run in subscription order.
		/// </summary>
		private void InitializeEvents()
		{
			_dataDictionary.Presetting += OnDataDictionary_Presetting;
			_dataDictionary.Presetted += OnDataDictionary_Presetted;

			EventHandler abortAndRestart = DoAbortAndRestart;
			EventHandler dirtyMarkerUpdate = DirtyMarker_Update;
			//Attenuator parameter events
			AttenParamFactory.RestartAttenParameterValueChanged += dirtyMarkerUpdate;
			AttenParamFactory.RestartAttenParameterValueChanged += abortAndRestart;
			AttenParamFactory.InitializeEvents(this);

			//DiagBlockCapture parameter events
			_diagAcqParamsEvents.UpdateDiagAcqData += dirtyMarkerUpdate;
			_diagAcqParamsEvents.UpdateDiagAcqData += abortAndRestart;

			//Center Freq forces update on the Pre-FFT BW
			IFrequencyParameter centerFreq = _dataDictionary["Center Frequency"] as IFrequencyParameter;
			IFrequencyParameter freqRef = _dataDictionary["SPEC_Pre-FFT BW"] as IFrequencyParameter;
			this.SubscribeToFrequencyChangeEvents(centerFreq, freqRef);

			if (m_optAttenMinClip != null)
			{
				// Skipped when the range parameter is null; when touched, the parameter forces
				// auto attenuation and a restart.
				m_optAttenMinClip.DataTouched += OptAttenMinClip_DataTouched;
			}
			IoUtils.SubscribeToSignalPathValueChanges(SignalInput_ValueChanged);
		}

		/// <summary>
		/// Recomputes the maximums of Pre-FFT BW, span and used span from the active IF database
		/// whenever the signal path changes. If adjusting Pre-FFT BW flips SPEC_IFBWAutoMan (for
		/// example, from true to false), the saved value is written back before the spans are
		/// adjusted.
		/// </summary>
		private void SignalInput_ValueChanged(object sender, EventArgs e)
		{
			ActiveIFDatabase activeIFDB = _dataDictionary.SafeGet<ActiveIFDatabase>("ActiveIFDB");
			IBooleanParameter autoMan = _dataDictionary.SafeGet<IBooleanParameter>("SPEC_IFBWAutoMan");
			IFrequencyParameter bwRefValInHW = _dataDictionary.SafeGet<IFrequencyParameter>("SPEC_Pre-FFT BW");
			IFrequencyParameter span = _dataDictionary.SafeGet<IFrequencyParameter>("SPEC_Span");
			IFrequencyParameter usedSpan = _dataDictionary.SafeGet<IFrequencyParameter>("SPEC_Used_Span");
			bool isAutorSet = autoMan.Value;
			InfoBwUtils.AdjustMaxValue(bwRefValInHW, activeIFDB);
			//the span might have been adjusted so make sure to reset the AutoMan back
			if (isAutorSet != autoMan.Value)
				autoMan.Value = isAutorSet;
			InfoBwUtils.AdjustMaxValue(span, activeIFDB);
			InfoBwUtils.AdjustMaxValue(usedSpan, activeIFDB);
		}

		/// <summary>
		/// Re-enables the Electrical Atten State parameter on every preset after the base handling.
		/// </summary>
		protected override void OnPresetting(object sender, EventArgs e)
		{
			base.OnPresetting(sender, e);
			IBooleanParameter paramElecAttenuatorState = _dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
			paramElecAttenuatorState.Enabled = true;
		}

		/// <summary>
		/// Center frequency, span and resolution bandwidth are the parameters used for x-scale
		/// framing in the serialized result. The dictionary is cast through object to the concrete
		/// data dictionary type that the serializer requires.
		/// </summary>
		private void InitializeMeasResultSerializer()
		{
			string[] measXScaleFramingXmlParameters = new string[]
					{
						"Center Frequency",
						"SPEC_Span",
						"SPEC_ResBw"
					};

			_xsb = new ComplexSpectrumMeasResultSerializer(DataObject.SyncRoot,
																measXScaleFramingXmlParameters,
																(Keysight.SA.Data.DataDictionary)(object)DataDictionary,
																ParentApplication.ApplicationInfo.ScpiName, "SPEC");
			_xsb.Initialize(_ResultsGenerator);
			DataSerializers.Add(DataContainerType.ANALYSIS, _xsb);
		}

		/// <summary>
		/// Adding other state factories
		/// </summary>
		protected virtual void CreateStateFactory()
		{
			// The fetch object is created first, with UpdateMeasReadFetchData as its per-index
			// data source.
			_measReadFetch = new MeasReadFetch(base.ScpiName, NUM_OF_MEAS_TRACES, true, UpdateMeasReadFetchData);

			StateFactoryManager factoryManager = new StateFactoryManager(base.DataDictionary, base.ScpiExtender);

			factoryManager.Add(new DiagAcqParamFactory(_dataDictionary, base.ScpiName, null), true);
			_diagAcqParamsEvents = new DiagAcqParamEventHandlers(base.DataDictionary, base.ScpiName);
			factoryManager.Add(new StateFactoryAverage(base.DataDictionary, base.ScpiName, IFPathStateHelpers.IsHWVectorAverageAvailable
				|| IFPathStateHelpers.IsHWVectorAverageAvailableForUpgrade), true);
			factoryManager.Add(new StateFactoryDataAcq(_dataDictionary), true);
			factoryManager.Add(new StateFactoryDisplay(_dataDictionary), true);
			factoryManager.Add(new StateFactoryFft(_dataDictionary), true);
			factoryManager.Add(new StateFactoryFreq(_dataDictionary, base.ParentApplication, true, base.MeasConfig.SupportExternalMixing, base.MeasConfig.UseCFStep), true);
			factoryManager.Add(new StateFactoryIF(_dataDictionary), true);
			factoryManager.Add(new StateFactoryTrace(), true);

			factoryManager.Add(new PreselectorParamStateFactory(base.DataDictionary), true);
			_preselectorEvents = new PreselectorParamEvents(base.DataDictionary, base.EventsManager);

			// The marker group registers its own factories through the same manager; InitializeDR
			// later uses it.
			_MarkerParamGroup = new MarkerParamGroup(this, factoryManager);

			// The platform database must contain a boolean LOCanSweep entry, because the unboxing
			// cast fails otherwise. When the LO cannot sweep, the longer trigger-factory
			// constructor is used.
			Hashtable PlatformDatabase = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			bool lOCanSweep = (bool)PlatformDatabase["LOCanSweep"];
			if (lOCanSweep == false)
			{
				factoryManager.Add(new TriggerParamFactory(true, _dataDictionary, base.ScpiName, true, true, MeasConfig.SupportBBIQ, new TriggerSource[1], PeriodTrigSyncSource.IFOut, false, true, false), true);
			}
			else
			{
				factoryManager.Add(new TriggerParamFactory(_dataDictionary, base.ScpiName, true, true, MeasConfig.SupportBBIQ), true);
			}
			_triggerParamEvents = new TriggerParamEvents(base.DataDictionary, base.EventsManager);
			// Set up the triggerlevel bindings at the beginning of the Measurement. StepRpgProvider are not initialized until the measurement starts!
			BindTriggerLevelsToScalePerDiv();

			factoryManager.Add(new AttenParamFactory(_dataDictionary), true);

			factoryManager.Add(new FeGainStateFactory(_dataDictionary), true);

			factoryManager.Add(new BBIQRangeParamFactory(_dataDictionary, base.ScpiName), true);

			factoryManager.Add(new PhaseNoiseOptionStateFactory(base.DataDictionary, base.ScpiName, true), true);

			//Auto atten is off by default for spectrum.  This only affects DefaultValue of the UseMechAttenAuto parameter.
			base.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").DefaultValue = false;
			base.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto").Value = false;

			// Matches the decision in ConstructRelationWithMac: with no FE gain, power ranging or
			// attenuator, auto attenuation starts and presets as off.
			if (!IoUtils.FeGainAvailable() && !IoUtils.RFInputPowerRangingAvailable && !IoUtils.AttenIsAvailable)
			{
				base.DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled").DefaultValue = false;
				base.DataDictionary.SafeGet<IBooleanParameter>("_IsAutoAttenEnabled").Value = false;
			}

			// Pre-Adjust Atten default to auto always on UXA/MXA, 
			if (IoUtils.IsIfioAsRfio)
			{
				base.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten").DefaultValue = PreAdjustAttenMethod.Auto;
				base.DataDictionary.SafeGet<IEnumParameter>("Pre-Adjust Atten").Value = PreAdjustAttenMethod.Auto;
			}

			// The IF path selection factory is added only when the parent dictionary does not
			// already provide IFPathMode.
			if (!this._dataDictionary.Parent.Contains("IFPathMode"))
			{
				factoryManager.Add(new IFPathSelectionStateFactory(_dataDictionary, false), true);
			}

			factoryManager.Add(new MicrowavePathStateFactory(_dataDictionary, false, true), true);

			InitializeCommonParams();
		}

		protected void BindTriggerLevelsToScalePerDiv()
		{
			// Bind Trigger Parameters to there corresponding YScale dependency
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Mag Trigger Level", "YScalePerDiv", true);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ I Trigger Level", "SPEC_YScalePerDivIQ", false);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Q Trigger Level", "SPEC_YScalePerDivIQ", false);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ I Input Trigger Level", "SPEC_YScalePerDivIQ", false);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Q Input Trigger Level", "SPEC_YScalePerDivIQ", false);
			TriggerParamFactory.BindStepAndRpgProvidersToScalePerDiv(_dataDictionary, "BBIQ Aux Mag Trigger Level", "YScalePerDiv", true);
		}

		private void InitializeCommonParams()
		{
			// ElecAttenuationAvailable must exist, since it is cast directly. When it is true,
			// electrical attenuation is on both now and after a preset.
			IBooleanParameter isElecAttenAvailable = (IBooleanParameter)_dataDictionary["ElecAttenuationAvailable"];
			if (isElecAttenAvailable.Value)
			{
				_dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State").DefaultValue = true;
				_dataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State").Value = true;
			}

		}

		private void InitActiveIFDatabase(ActiveIFDatabase activeIfDb)
		{
			// Sets MinIFBw to 10.0 on every DIF capability of the database.
			activeIfDb.SetValueToAllDifCapabilities<double>("MinIFBw", 10.0);
		}

		private void CheckPhaseNoiseOptAvailability()
		{
			IIntParameter ifPhaseOptNumParam = _dataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
			IBooleanParameter phaseOptAutoParam = _dataDictionary.SafeGet<IBooleanParameter>("Phase Noise Opt Auto");
			// Writing false then true guarantees that the auto flag really changes, so whatever
			// value the auto logic chooses for Phase Noise Opt becomes that parameter's default.
			phaseOptAutoParam.Value = false; // ensure it's not in a state where we don't change the active value
			phaseOptAutoParam.Value = true;
			ifPhaseOptNumParam.DefaultValue = ifPhaseOptNumParam.Value;
		}

		private void ResetMacParametersOnSetup()
		{
			try
			{
				_SetupMac.SetMacOnSetup();
			}
			catch (Exception setupMacException)
			{
				MessageLogger.Instance.Publish("ComplexSpectrumMeas.ResetMacParametersOnSetup", EventLogEntryType.Error, setupMacException.Message);
			}
		}

		/// <summary>
		/// Maps a SCPI trace index to a result array. Indices 0 and 3 both return the IQ voltage
		/// data, and 1 and 13 return double lists. Indices 6, 8 and any index outside 0..17 return
		/// null; GetCalcDataParameters also rejects 6 and 8.
		/// </summary>
		private ListValue UpdateMeasReadFetchData(int index)
		{
			switch (index)
			{
				// Scpi traces
				case (0):
					return new NativeSingleListValue(_ResultsGenerator.IQdataVolts);
				case (1):
					return new NativeDoubleListValue(_ResultsGenerator.ScpiIndex1Results);
				case (2):
					return new NativeSingleListValue(_ResultsGenerator.IQdataMagSqrLog);
				case (3):
					return new NativeSingleListValue(_ResultsGenerator.IQdataVolts);
				case (4):
					return new NativeSingleListValue(_ResultsGenerator.FftData_MagSqrLog);
				case (5):
					return new NativeSingleListValue(_ResultsGenerator.AveragedIQTrace);
				case (6):
					return null;
				case (7):
					return new NativeSingleListValue(_ResultsGenerator.AveragedFftTrace_dBm);
				case (8):
					return null;
				case (9):
					return new NativeSingleListValue(_ResultsGenerator.WindowData);
				case (10):
					return new NativeSingleListValue(_ResultsGenerator.Phase_Rad);
				case (11):
					return new NativeSingleListValue(_ResultsGenerator.FftData_MagSqr);
				case (12):
					return new NativeSingleListValue(_ResultsGenerator.AveragedFftTrace_MagSqr);
				case (13):
					return new NativeDoubleListValue(_ResultsGenerator.ScpiIndex13Results);
				case (14):
					return new NativeSingleListValue(_ResultsGenerator.IQDeltaDbTrace);
				case (15):
					return new NativeSingleListValue(_ResultsGenerator.IQRelativePhaseTrace);
				case (16):
					return new NativeSingleListValue(_ResultsGenerator.AvgIQDeltaDbTrace);
				case (17):
					return new NativeSingleListValue(_ResultsGenerator.AvgIQRelativePhaseTrace);
			}

			return null;
		}

		/// <summary>
		/// Uses the Pre-FFT bandwidth as the span: with a 1 GHz center and an 8 MHz bandwidth, the
		/// start is 996 MHz.
		/// </summary>
		protected override double GetStartFrequency(double cf)
		{
			IFrequencyParameter span = _dataDictionary["SPEC_Pre-FFT BW"] as IFrequencyParameter;
			return cf - (span.Value / 2);
		}

		private void UpdateRelRfBurstTrig()
		{
			// Only relative RF burst triggering is adjusted, using the largest FFT power from the
			// latest results.
			if (TriggerUtils.IsRfBurstRel(_dataDictionary))
			{
				TriggerUtils.AdjustRfBurstRel(_MacMeas, _dataDictionary, ResultsGen.MaxFftPwr);
			}
		}

		/// <summary>
		/// SPEC_SelectedMarker is 1-based and must be at least 1. For example, marker 3 uses array
		/// index 2; if continuous peak is on for it, the marker is switched on if needed and
		/// DoMarkerMax is given 3 again.
		/// </summary>
		private void DoContinuousPeakSearch()
		{
			IIntParameter selectedMarkerNumParam = _dataDictionary.SafeGet<IIntParameter>("SPEC_SelectedMarker");
			IBooleanParameterArray markerStateParamArray = _dataDictionary.SafeGet<IBooleanParameterArray>("SPEC_MarkerState");           // Marker State
			IBooleanParameterArray contPeakParamArray = _dataDictionary.SafeGet<IBooleanParameterArray>("ContinuousPeak");   // Continuous peak
			int markerId = selectedMarkerNumParam.Value - 1;
			bool doingContinuousPeak = contPeakParamArray[markerId].Value;
			if (doingContinuousPeak)
			{
				if (!markerStateParamArray[markerId].Value)
				{
					markerStateParamArray[markerId].Value = true;
				}
				MarkerImmediate.DoMarkerMax(_dataDictionary, markerId + 1);// do peak search of selected marker
			}
		}

		/// <summary>
		/// Always flips the value, so each call raises a change that listeners of
		/// SPEC_ResultsUpdated can react to.
		/// </summary>
		private void FireResultsUpdatedEvent()
		{
			if (_ResultsUpdated.Value == true)
			{
				_ResultsUpdated.Value = false;
			}
			else
			{
				_ResultsUpdated.Value = true;
			}
		}

		/// <summary>
		/// Returns without change for null data, fewer than 12 entries, or no saved
		/// SPEC_MarkerMode. Otherwise it resolves pending deferred changes, writes the first 12
		/// elements of each saved marker array that exists both in the data and the dictionary, and
		/// sets the selected marker. If deferral was active on entry, it is re-entered at the end.
		/// SPEC_SelectedMarker must be present as an int in the data.
		/// </summary>
		private void MarkerRecallingState(Hashtable data)
		{
			if (data == null)
			{
				return;
			}

			if ((data.Count < 12) || (data["SPEC_MarkerMode"] == null))
			{
				return;
			}

			bool resolve = _dependencyResolver.IsDeferResolve;
			_dependencyResolver.Resolve();

			//Set all displayed marker params corresponding to their order
			string[] markerParameterNames = { "SPEC_MarkerTrace", "SPEC_MarkerXPositionDiff", "SPEC_MarkerXValueAbs", "SPEC_MarkerXValue",
												"SPEC_MarkerXPosition", "SPEC_MarkerXPositionAbs", "SPEC_RelativeTo", "SPEC_IsRelativeToMarker",
												"SPEC_MarkerFunctionType", "SPEC_MarkerFunctionBandWidth", "SPEC_MarkerFunctionBandLeft",
												"SPEC_MarkerFunctionBandRight", "SPEC_MarkerMode"};

			foreach (string paramName in markerParameterNames)
			{
				object[] objData = (object[])data[paramName];
				IParameterArray param = _dataDictionary[paramName] as IParameterArray;
				if (objData != null && param != null)
				{
					// Each saved array must hold at least 12 elements; only the first 12 are
					// written.
					for (int i = 0; i < 12; i++)
					{
						param[i].Value = objData[i];
					}
				}
			}

			int selMarker = (int)data["SPEC_SelectedMarker"];
			IIntParameter selMarkerParam = _dataDictionary.SafeGet<IIntParameter>("SPEC_SelectedMarker");
			selMarkerParam.Value = selMarker;

			if (resolve)
			{
				_dependencyResolver.DeferResolve();
			}
		}

		/// <summary>
		/// say [CALCulate]:SPECtrum:MARKer<n>[Y]? is a numeric suffix query
		/// we have to create this scpi command manually
		/// </summary>
		/// <param name="theTree"></param>
		private void CreateMarkerYNode(ScpiTree theTree)
		{
			ScpiNode markerNode = theTree.FindNode(":CALCulate:SPECtrum:MARKer");
			if (markerNode != null)
			{
				ScpiNode YNode = theTree.FindNode("Y");
				if (YNode == null)
				{
					DoubleDataElement doubleData = new DoubleDataElement(0.0, AccuracyFactory.Relative(10));
					ScpiNumericParameter dParam = new ScpiNumericParameter(doubleData);
					Keysight.Ccl.Api.UI.Scpi.ListParameter listParam = new Keysight.Ccl.Api.UI.Scpi.ListParameter(new ListDataElement(new double[1]));
					listParam.OutputFormat = Keysight.Ccl.Api.UI.Scpi.ListResponseFormat.Comma;
					listParam.OutputParameter = dParam;

					Func<int, ListValue> query = indexOne =>
					{
						int indexZeroBased = indexOne - 1;
						IEnumParameterArray markerTrace = _dataDictionary.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
						MarkerTraceType traceType = (MarkerTraceType)(markerTrace[indexZeroBased].Value);
						IDoubleParameterArray param = _dataDictionary.SafeGet<IDoubleParameterArray>("SPEC_MarkerYValue");
						ListValue result = new ListValue(param[indexZeroBased].Value);
						if (traceType == MarkerTraceType.IQ)
						{
							IDoubleParameterArray iParam = _dataDictionary.SafeGet<IDoubleParameterArray>("SPEC_MarkerIValue");
							IDoubleParameterArray qParam = _dataDictionary.SafeGet<IDoubleParameterArray>("SPEC_MarkerQValue");
							double[] valArray = new double[2] { iParam[indexZeroBased].Value, qParam[indexZeroBased].Value };
							result = new ListValue(valArray);
						}

						return result;
					};

					QueryUIAction qUIAction = new QueryUIAction(query, listParam.DataElement, markerNode.NumericSuffix);
					ScpiQuery qCommand = new ScpiQuery(null, qUIAction, listParam);

					YNode = markerNode.AddChild("Y", null, qCommand);
				}
			}
		}

		/// <summary>
		/// say [CALCulate]:SPECtrum:MARKer<n>[PHASe]? is a numeric suffix query
		/// we have to create this scpi command manually
		/// </summary>
		/// <param name="theTree"></param>
		private void CreateMarkerPhaseNode(ScpiTree theTree)
		{
			// Adds a licensed phase query under the MARKer node. An Off marker returns NaN.
			// Otherwise it reads Phase_Rad at the marker's absolute x position, and in Delta mode
			// subtracts the reference marker's phase and wraps the result into the range -π to π.
			// For example, 3.0 - (-3.0) = 6.0, which becomes about -0.283. Without the license it
			// returns NaN and posts the option-not-available message as a SCPI error.
			ScpiNode markerNode = theTree.FindNode(":CALCulate:SPECtrum:MARKer");
			if (markerNode != null)
			{
				ScpiNode phaseNode = theTree.FindNode("PHASe");
				if (phaseNode == null)
				{
					DoubleDataElement doubleData = new DoubleDataElement(0.0, AccuracyFactory.Relative(10));
					ScpiNumericParameter dParam = new ScpiNumericParameter(doubleData);
					Keysight.Ccl.Api.UI.Scpi.ListParameter listParam = new Keysight.Ccl.Api.UI.Scpi.ListParameter(new ListDataElement(new double[1]));
					listParam.OutputFormat = Keysight.Ccl.Api.UI.Scpi.ListResponseFormat.Comma;
					listParam.OutputParameter = dParam;

					Func<int, ListValue> query = indexOne =>
					{

							bool isEnabled = LicenseUtil.IsFeatureLicensed("LicenseIQAEnhancementsXA10");
							double result;

							if (isEnabled)
							{

								int indexZeroBased = indexOne - 1;
								IDoubleParameterArray param = _dataDictionary.SafeGet<IDoubleParameterArray>("SPEC_MarkerPhase");
								int curMarker = _dataDictionary.SafeGet<IIntParameter>("SPEC_SelectedMarker").Value - 1;
								IEnumParameterArray markerMode = _dataDictionary.SafeGet<IEnumParameterArray>("SPEC_MarkerMode");
								IDoubleParameterArray xPositionAbsArray = _dataDictionary.SafeGet<IDoubleParameterArray>("SPEC_MarkerXPositionAbs");

								if ((eMarkerMode)markerMode[indexZeroBased].Value == eMarkerMode.Off)
								{
									return new ListValue(double.NaN);
								}

								int absXposition = System.Convert.ToInt32(xPositionAbsArray[indexZeroBased].Value);
								result = ResultsGen.Phase_Rad[absXposition];
								if ((eMarkerMode)markerMode[indexZeroBased].Value == eMarkerMode.Delta)
								{
									IIntParameterArray relativeToArray = _dataDictionary.SafeGet<IIntParameterArray>("SPEC_RelativeTo");
									// SPEC_RelativeTo holds a 1-based marker number, so it is
									// converted to an index before the reference position is read.
									int selectedMarker = System.Convert.ToInt32(relativeToArray[indexZeroBased].Value) - 1;
									int relToPos = System.Convert.ToInt32(xPositionAbsArray[selectedMarker].Value);
									double relResult = ResultsGen.Phase_Rad[relToPos];

									result -= relResult;

									if (result > System.Math.PI)
									{
										result -= (2 * System.Math.PI);
									}
									else if (result < -(System.Math.PI))
									{
										result += (2 * System.Math.PI);
									}
								}

							}
							else
							{
								result = double.NaN;
								string message = MessageResource.Common_OptionNotAvailable;
								IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
								messageService.PostErrorMsg((ScpiStatusNumber)(-221), message);
							}

							return new ListValue(result);
					};

					QueryUIAction qUIAction = new QueryUIAction(query, listParam.DataElement, markerNode.NumericSuffix);
					ScpiQuery qCommand = new ScpiQuery(null, qUIAction, listParam);

					phaseNode = markerNode.AddChild("PHASe", null, qCommand);
				}
			}
		}

		/// <summary>
		/// Refreshes the valid microwave-path settings from the implemented-path map each time the
		/// measurement is swapped in.
		/// </summary>
		protected override void SwappedIn()
		{
			base.SwappedIn();
			Hashtable implMap = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
			MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, implMap);
		}

		#endregion -- Utilities --

		#region implementing abstract methods of FastCaptureMeasurement
		public override ListValue GetFastCaptureData()
		{
			lock (DataObject.SyncRoot)
			{
				// Read under the state lock so the capture data and the MAC are not changed while
				// being copied.
				return ListValueUtil.GetSAListValue(BriroDor.Application.FastCaptureCommon.GetFastCaptureData(_dataDictionary, _MacMeas));
			}
		}

		/// <summary>
		/// Starts from the base list, substitutes an empty list for null, and adds the fast-capture
		/// resources only when fast capture is supported and activated.
		/// </summary>
		protected override List<ResourcesToAcquireEnum> GetRequiredPhysicsResourceList(List<ResourcesToAcquireEnum> requiredPhysicsResourceList)
		{
			// Call the BaseClass Measurement ResourceList functions
			requiredPhysicsResourceList = base.GetRequiredPhysicsResourceList(requiredPhysicsResourceList);

			if (requiredPhysicsResourceList == null)
			{
				requiredPhysicsResourceList = new List<ResourcesToAcquireEnum>();
			}
			// Add FastCapture resources on FC Activation
			if (MeasConfig.SupportFastCapture)
			{
				if ((_dataDictionary.SafeGet<IBooleanParameter>("FastCaptureActivated")).Value)
				{
					requiredPhysicsResourceList = BriroDor.Application.FastCaptureCommon.GetRequiredPhysicsResourceList(requiredPhysicsResourceList);
				}
			}

			return requiredPhysicsResourceList;
		}

		/// <summary>
		/// When fast capture is activated, it blocks auto alignment, waits on pending alignments,
		/// claims the physics locks and hands the lock GUID to the MAC. Otherwise it releases any
		/// locks and the alignment hold left from an earlier capture.
		/// </summary>
		private void FastCaptureSetupAdditionalParams()
		{
			if ((_dataDictionary.SafeGet<IBooleanParameter>("FastCaptureActivated")).Value)
			{
				AutoAlignAllowed = false;
				IAlignmentService alignService = InstrumentServiceProvider.GetService<IAlignmentService>();
				alignService.WaitForAutoAlignments(false);
				this.ClaimPhysicsLocks();
				_MacMeas.ResourceLock = (Guid)_dataDictionary["ResourceLock"];
			}
			else
			{
				FastCaptureReleaseLocksAndAlignments();
			}
		}

		private void FastCaptureAbort()
		{
			BriroDor.Application.FastCaptureCommon.AbortFastCapture(_dataDictionary);
			FastCaptureReleaseLocksAndAlignments();
		}

		/// <summary>
		/// Releases the fast-capture resources only when ResourceLock holds a non-empty GUID. Auto
		/// alignment is allowed again only when the Auto Align Type parameter is not Off.
		/// </summary>
		private void FastCaptureReleaseLocksAndAlignments()
		{
			// If there are physics locks from FastCapture then release them
			if (!((System.Guid)_dataDictionary["ResourceLock"]).Equals(System.Guid.Empty))
			{
				IPhysicsResourceLockProvider supervisor = InstrumentServiceProvider.GetService<IPhysicsResourceLockProvider>();
				List<ResourcesToAcquireEnum> physicsResourceEnumList = BriroDor.Application.FastCaptureCommon.GetRequiredPhysicsResourceList(new List<ResourcesToAcquireEnum>());
				List<Enum> listEnum = ToListEnum(physicsResourceEnumList);
				supervisor.ReleaseFromSystemResourceLocks(listEnum, false);
			}
			// Reenable Alignment
			IEnumParameter alignType = _dataDictionary.SafeGet<IEnumParameter>("Auto Align Type");
			if ((AutoAlignType)alignType.Value != AutoAlignType.Off)
			{
				if (!AutoAlignAllowed)
				{
					AutoAlignAllowed = true;
				}
			}
		}
		#endregion implementing abstract methods of FastCaptureMeasurement

		#region MeasAttenuator

		/// <summary>
		/// Builds a standalone range parameter defaulting to Preselector, which save/recall does
		/// not persist; Initialize uses it only when the dictionary lacks one.
		/// </summary>
		private IEnumParameter CreatePowRagneOptCommand()
		{
			IEnumParameter optMode = new EnumParameter<PowRfRangeOptCommandType>(true, null);
			optMode.DefaultValue = PowRfRangeOptCommandType.Preselector;
			optMode.Key = "Optimize Mechanical Atten Range";
			optMode.Value = optMode.DefaultValue;
			optMode.SaveRecallType = SaveRecallType.None;
			return optMode;
		}


		/// <summary>
		/// Runs only when AttenParamFactory reports that auto attenuation is required, and clears
		/// the enforce flag afterwards, so the next setup skips it unless something sets the flag
		/// again.
		/// </summary>
		private void AutoAtten()
		{
			bool enforceAutoAtten = AttenParamFactory.AutoAttenRequired(this.DataDictionary);
			if (enforceAutoAtten)
			{
				AttenCombinationType selection = AttenParamFactory.GetAttenCombinationType(this.DataDictionary);
				DoAutoAttenuation(selection);
				this.m_enforceAutoAtten.Value = false;
			}
		}

		/// <summary>
		/// Setup and the writing of results are done under the state lock, but Operate runs between
		/// them without it. The peak power is stored so that OnSetup can pass it to
		/// TriggerUtils.SetMacParameters.
		/// </summary>
		private void DoAutoAttenuation(AttenCombinationType attCombType)
		{
			lock (DataObject.SyncRoot)
			{
				this.m_autoAttenMop.GeneralSetup(this.m_measMode.Value, this.DataDictionary.SafeGetValue<double>("Center Frequency"),
				   this.m_mechAtten.Value, this.m_peakToMeanRatio.Value, false, InputOutputUtility.GetExtGainValue(this.DataDictionary), this.DataDictionary.SafeGetValue<double>("SPEC_Pre-FFT BW"));
			}
			AutoAttenuator.AttenAndMaxPowerValueResult attenResults = m_autoAttenMop.Operate();
			lock (DataObject.SyncRoot)
			{
				this.m_autoCalcElecAtten.Value = attenResults.EAttenValue;
				this.m_autoCalcMechAtten.Value = attenResults.MAttenValue;
			}
			m_peakPowerHolder.Value = attenResults.PeakPower;
		}

		#endregion

		#region RFInput Power Ranging

		/// <summary>
		/// When no ranging is required, the MAC trigger parameters are set from the current
		/// RangeInDbm. OnSetup then sets them again from m_peakPowerHolder.
		/// </summary>
		private void AutoPowerRanging()
		{
			bool enforceAutoAtten = AttenParamFactory.AutoPowerRangingRequired(this.DataDictionary);
			if (enforceAutoAtten)
			{
				DoAutoPowerRanging();
				this.m_enforceAutoAtten.Value = false;
			}
			else
			{
				// Update SetupMac
				double peakPower = DataDictionary.SafeGet<IAmplitudeParameter>("RangeInDbm").Value;
				TriggerUtils.SetMacParameters(_MacMeas, _dataDictionary, peakPower);
			}
		}

		/// <summary>
		/// The operation is seeded with RangeInDbm as its starting peak power. Its result is
		/// written both to AutoCalcRFInputPowerRange and to m_peakPowerHolder.
		/// </summary>
		private void DoAutoPowerRanging()
		{
			lock (DataObject.SyncRoot)
			{
				this.m_autoPowerRangingMop.GeneralSetup(this.m_measMode.Value, this.DataDictionary.SafeGetValue<double>("Center Frequency"), false, this.DataDictionary.SafeGetValue<double>("SPEC_Pre-FFT BW"));
			}
			this.m_autoPowerRangingMop.PeakPower = this.DataDictionary.SafeGetValue<double>("RangeInDbm");
			AutoPowerRanging.AutoRangeResults peakPower = m_autoPowerRangingMop.Operate();
			IDoubleParameter autoCalcPowRangeAmp = this.DataDictionary.SafeGet<IDoubleParameter>("AutoCalcRFInputPowerRange");
			autoCalcPowRangeAmp.Value = peakPower.PeakPower;
			m_peakPowerHolder.Value = peakPower.PeakPower;
		}

		#endregion
		/// <summary>
		/// Raises the enforce flag before restarting, so that the next OnSetup runs the required
		/// attenuation or power-ranging step.
		/// </summary>
		private void OptAttenMinClip_DataTouched(object sender, EventArgs e)
		{
			this.m_enforceAutoAtten.Value = true;
			this.AbortAndRestart(true);
		}
	}
}
