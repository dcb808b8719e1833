/*
 * Sets up a noise figure measurement and runs its start, stop and setup cycle. Parameter changes
 * are wired to abort and restart the measurement. View layouts are registered, the measurement
 * engine is created and linked in, and an uncertainty calculator and the data serializers are
 * built. Start and Stop toggle status messages, release waiting threads and drive the optional
 * calculator. OnSetup works out how many set points a sweep needs, clears traces on the first
 * average and hands the parameters to the engine before calling its Setup. The engine must exist
 * before OnSetup reaches that call.
 */
using System;
using System.Collections;
using System.ComponentModel;
using BriroDor.Measurements.NoiseFigure;
using BriroDor.Serialize;
using BriroDor.Instrument;
using Keysight.SA.Data;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Utils;
using BriroDor.Types;
using BriroDor.MAC;
using BriroDor.MAC.PhysicsEnums;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;

namespace BriroDor.Measurements.NoiseFigure
{
	/// <summary>
	/// Main timer driven object containing all observed data objects
	/// in the context of the parent application.
	/// </summary>
	public partial class NoiseFigureMeasurement : MeasurementBase, INoiseFigureActions, IOptimizePresel
	{

		#region Constructor

		/// <summary>
		/// Subscribes one shared handler to the ValueChanged event of the frequency, LO, loss,
		/// averaging, reference, trigger and ENR parameters, so any of those changes aborts and
		/// restarts the measurement. Parameters without a field are fetched by name from
		/// DataDictionary, and the casts expose ValueChanged. Sweep points and USB preamp
		/// connection get their own handlers. Each call adds the subscriptions again, so a second
		/// call would make every change fire the handler twice.
		/// </summary>
		private void ConnectAbourtAndRestartEvents()
		{
			// A single delegate instance is attached to every parameter below that uses the
			// abort-and-restart handler.
			EventHandler abortAndRestart = new EventHandler(EventHandleAbortAndRestart);

			((IDataObject)DataDictionary.SafeGet<IFrequencyParameter>("RFFreqStart")).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IFrequencyParameter>("RFFreqStop")).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IFrequencyParameter>("LOFreqStart")).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IFrequencyParameter>("LOFreqStop")).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IFrequencyParameter>("IFFreqStart")).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IFrequencyParameter>("IFFreqStop")).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IFrequencyParameter>("IFFixedFreqSystDownConv")).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IFrequencyParameter>("LOFixedFreqSystDownConv")).ValueChanged += abortAndRestart;

			((DataObject)m_SweepPoints).ValueChanged += new EventHandler(EventHandleSweepPointsChanged);
			((DataObject)m_InternalPreampOnOff).ValueChanged += abortAndRestart;
			((DataObject)m_AutoRbw).ValueChanged += abortAndRestart;
			((DataObject)m_AutoSweepTime).ValueChanged += abortAndRestart;
			((DataObject)m_TColdMode).ValueChanged += abortAndRestart;
			((DataObject)m_DUTLOFreqMode).ValueChanged += abortAndRestart;
			((DataObject)m_SysLOFreqMode).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IBooleanParameter>("LOControlOnOff")).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IBooleanParameter>(NameStrings.SysLOControlOnOff)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IAmplitudeParameter>(NameStrings.LOPower)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IDoubleParameter>(NameStrings.LOSettlingTime)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IDoubleParameter>(NameStrings.MultiplierDenominator)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IDoubleParameter>(NameStrings.MultiplierNumerator)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IAmplitudeParameter>(NameStrings.SysLOPower)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SysLOSettlingTime)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SysMultiplierNumerator)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IDoubleParameter>(NameStrings.SysMultiplierDenominator)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IEnumParameter>(NameStrings.CommandSet)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IEnumParameter>(NameStrings.SysCommandSet)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IStringParameter>(NameStrings.PowerPrefix)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IStringParameter>(NameStrings.PowerSuffix)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IStringParameter>(NameStrings.FreqPrefix)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IStringParameter>(NameStrings.FreqSuffix)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IStringParameter>(NameStrings.Auxiliary)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IStringParameter>(NameStrings.SysPowerPrefix)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IStringParameter>(NameStrings.SysPowerSuffix)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IStringParameter>(NameStrings.SysFreqPrefix)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IStringParameter>(NameStrings.SysFreqSuffix)).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IStringParameter>(NameStrings.SysAuxiliary)).ValueChanged += abortAndRestart;

			((DataObject)m_LossBeforeDUTFixedValue).ValueChanged += abortAndRestart;
			((DataObject)m_LossBeforeDUTTemperature).ValueChanged += abortAndRestart;
			((DataObject)m_LossBeforeDUTMode).ValueChanged += abortAndRestart;
			((DataObject)m_LossAfterDUTMode).ValueChanged += abortAndRestart;
			((DataObject)m_LossAfterDUTFixedValue).ValueChanged += abortAndRestart;
			((DataObject)m_LossAfterDUTTemperature).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<ITimeParameter>(NameStrings.NoiseSourceSettlingTime)).ValueChanged += abortAndRestart;
			((DataObject)m_SweepAverageNumber).ValueChanged += abortAndRestart;

			((IDataObject)DataDictionary.SafeGet<IFrequencyParameter>("Ext. FreqRef")).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IEnumParameter>("Reference Oscillator")).ValueChanged += abortAndRestart;

			((IDataObject)DataDictionary.SafeGet<IEnumParameter>("Input Coupling")).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IEnumParameter>("Trig1Out")).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IEnumParameter>("Trig2Out")).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IEnumParameter>("Trig1OutPolarity")).ValueChanged += abortAndRestart;
			((IDataObject)DataDictionary.SafeGet<IEnumParameter>("Trig2OutPolarity")).ValueChanged += abortAndRestart;

			((DataObject)m_ENRMode).ValueChanged += abortAndRestart;
			((DataObject)m_UsbPAConnected).ValueChanged += new EventHandler(UsbPreampConnectionChanged);
		}

		/// <summary>
		/// Creates seven immediate actions but configures only the two reference-trace ones here,
		/// so the other five keep their default settings. It also allocates the list that holds YTF
		/// frequencies.
		/// </summary>
		private void InitializeComponent()
		{
			m_StoreRefTrace = new Keysight.SA.Data.ImmediateAction();
			m_StoreRefTraceBak = new Keysight.SA.Data.ImmediateAction();
			m_FillCalTableFromSNS = new Keysight.SA.Data.ImmediateAction();
			m_FillMeasTableFromSNS = new Keysight.SA.Data.ImmediateAction();
			m_UserTColdFromSNS = new Keysight.SA.Data.ImmediateAction();
			m_DeleteUserCal = new Keysight.SA.Data.ImmediateAction();
			m_AllTracesOn = new Keysight.SA.Data.ImmediateAction();
			//m_StoreRefTrace
			this.m_StoreRefTrace.CallbackDelegate = null;
			((Keysight.SA.Data.ScpiFactoryObject)(this.m_StoreRefTrace)).CustomerVisible = true;
			((Keysight.SA.Data.ScpiFactoryObject)(this.m_StoreRefTrace)).DisabledErrorMessage = "";
			this.m_StoreRefTrace.IsArray = false;
			this.m_StoreRefTrace.MethodParameters = null;
			this.m_StoreRefTrace.ScpiParameters = null;
			//m_StoreRefTraceBak
			this.m_StoreRefTraceBak.CallbackDelegate = null;
			((Keysight.SA.Data.ScpiFactoryObject)(this.m_StoreRefTraceBak)).CustomerVisible = true;
			((Keysight.SA.Data.ScpiFactoryObject)(this.m_StoreRefTraceBak)).DisabledErrorMessage = "";
			this.m_StoreRefTraceBak.IsArray = false;
			this.m_StoreRefTraceBak.MethodParameters = null;
			this.m_StoreRefTraceBak.ScpiParameters = null;

			m_YTFFreqs = new ArrayList();
		}

		/// <summary>
		/// Calls the base first, then sets the display title and registers four persisted view
		/// layout selectors. Marker, event and dependency setup follow, then the recall handlers
		/// are attached and the preamp frequency limits are read from the platform database.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			_viewAdapter.InitializeDisplayTitle("Noise Figure", BriroDor.Application.MeasurementViewAdapter.DisplayTitleScpi.IDN);

			// Every layout selector is saved with the state file, so recalling a state restores
			// the chosen view; each starts with Value equal to DefaultValue.
			ViewAdapter.Add("NoiseFigureGraph",
			   new IntParameter
			   {
				   Key = "NoiseFigureGraph",
				   MinValue = 1,
				   MaxValue = 3,
				   DefaultValue = 1,
				   Value = 1,
				   SaveRecallType = Keysight.SA.Data.DataObject.PersistType.StateFile,
			   }
			);//enum: GRAPH = 1, METER=2 CMETER:=3(compact meter)

			ViewAdapter.Add("NoiseFigureTable",
			  new IntParameter
			  {
				  Key = "NoiseFigureTable",
				  MinValue = 1,
				  MaxValue = 2,
				  DefaultValue = 1,
				  Value = 1,
				  SaveRecallType = Keysight.SA.Data.DataObject.PersistType.StateFile
			  }
			);

			ViewAdapter.Add("NoiseFigureMeter",
			  new IntParameter
			  {
				  Key = "NoiseFigureMeter",
				  MinValue = 1,
				  MaxValue = 2,
				  DefaultValue = 1,
				  Value = 1,
				  SaveRecallType = Keysight.SA.Data.DataObject.PersistType.StateFile
			  }
			);

			// The combined graph and marker table layout allows 1 to 4 and starts at 2, unlike the
			// other selectors, which start at 1.
			ViewAdapter.Add("NoiseFigureGraph+MarkerTable",
			  new IntParameter
			  {
				  Key = "NoiseFigureGraph+MarkerTable",
				  MinValue = 1,
				  MaxValue = 4,
				  DefaultValue = 2,
				  Value = 2,
				  SaveRecallType = Keysight.SA.Data.DataObject.PersistType.StateFile
			  }
			);

			m_MarkerDataHandler.Initialize();

			InitializeEvents();

			InitializeDepInfos();

			// Both handlers go on the same multicast event, so on a recall the measurement's
			// OnRecalled runs before the external LO pool's handler.
			_parentApp.StateRecalled += new EventHandler(OnRecalled);
			_parentApp.StateRecalled += new EventHandler(m_ExtLOPool.OnRecalled);
			// to avoid the null reference exception in debug builds
			if (m_PlatformDB["PreampMaxFreq"] != null)
				m_PreampRange = (double)m_PlatformDB["PreampMaxFreq"];
			else
				m_PreampRange = 0.0;
			m_PreampLowBandMaxFreq = (double)m_PlatformDB["PreampLowBandMaxFreq"];

		}
		#endregion

		/// <summary>
		/// Creates the noise figure engine by type name through the meta factory and attaches the
		/// array observer. It points the diagnostic acquisition group at playback from "PSA1" with
		/// no simulation or signal input. Then it gives the engine its server host, message service
		/// and platform database and initializes it. The setup assistant, the optional RF power
		/// ranging and the calibration are then bound to this same engine instance.
		/// </summary>
		public void ConstructRelationWithMac(string appName)
		{
			IPhysicsRequestFactories instrumentService = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IPhysicsRequestFactories>();
			MacFactory macMetaFactory = MacMetaFactory.Create();
			// The cast requires the factory to return a NoiseFigureMac; any other type raises an
			// InvalidCastException here.
			m_MacMeas = (NoiseFigureMac)macMetaFactory.CreateMeasurement("BriroDor.MAC.NoiseFigureMac", appName, "MeasScience");
			m_MacMeas.AddParentArrayManagerObserver(this.ArrayManagerObserver);
			m_diagDataAcqParamGroup.PhysicsSourceLocationType = BriroDor.MAC.PhysicsEnums.LocationType.Playback;
			m_diagDataAcqParamGroup.PhysicsSourceLocation = "PSA1";
			m_diagDataAcqParamGroup.SimulationType = BriroDor.MAC.PhysicsEnums.SimulationType.None;
			m_diagDataAcqParamGroup.SignalInput = Types.SignalInput.None;
			// The values just set as plain properties are written again to the group's parameter
			// objects, so the properties and the parameters agree.
			m_diagDataAcqParamGroup.PhysicsSourceLocationTypeEnum.Value = BriroDor.MAC.PhysicsEnums.LocationType.Playback;
			m_diagDataAcqParamGroup.LanSourceLocation.Value = "PSA1";
			m_diagDataAcqParamGroup.SimulationTypeEnum.Value = BriroDor.MAC.PhysicsEnums.SimulationType.None;
			m_diagDataAcqParamGroup.SignalInputEnum.Value = Types.SignalInput.None;
			((MacSweptMeasBase)m_MacMeas).PhysicsServerLocation = instrumentService.HostName;
			m_MacMeas.MessageService = m_MessageService;
			((MacSweptMeasBase)m_MacMeas).PlatformDatabase = _platformDatabase;
			((MacEngineBase)m_MacMeas).Initialize((IMac)null);
			m_SetupAssistant = new SetupAssistant(this, m_MacMeas);

			// The operation is added only when the IO utilities report RF input power ranging, and
			// its creator builds a new NoiseFigureRfInputPowerRange each time it is invoked.
			if (IoUtils.RFInputPowerRangingAvailable)
				m_SetupAssistant.AddOperation(new RFInputPowerRangeAssignOperation() { RfInputPowerCreator = () => new NoiseFigureRfInputPowerRange() });

			// Copies the SNS attached state from the thread-side flag; Start refreshes it again on
			// every run.
			m_SNS.SNSAttached = m_ThreadSNSAttached.Value;
			m_Calibration.Mac = this.m_MacMeas;
		}

		/// <summary>
		/// Builds the parameter groups for the config, DUT, noise source, instrument and external
		/// preamp, and combines them into point and sweep parameters. It then creates the
		/// calculator and publishes it under INFUncertCalculator. Until this runs, m_Calculator
		/// stays null and Start and Stop skip the calculator.
		/// </summary>
		private void CreateUncertaintyCalculator()
		{
			var config = new NFUncertCalcConfig(_dataDictionary);
			var dut = new NFUncertCalcDutParamGroup(_dataDictionary, m_Results);
			var nsSpecFactory = new NoiseSourceSpecFactory();
			var nsSpecContainer = new NoiseSourceSpecContainer(_dataDictionary, nsSpecFactory);
			var ns = new NFUncertCalcNSParamGroup(_dataDictionary, nsSpecContainer);
			// The platform "StopDefaultNominal" entry supplies the upper noise source frequency
			// passed to the instrument noise figure data.
			double nsHiFreq = (double)m_PlatformDB["StopDefaultNominal"];
			var instNFData = new InstrumentNoiseFigureData(m_InstNFDatabase, nsHiFreq);
			var inst = new NFUncertCalcInstParamGroup(_dataDictionary, instNFData, m_ENR);
			var exp = new NFUncertCalcExtPAParamGroup(_dataDictionary);
			var param = new NFUncertCalcParameters(_dataDictionary, dut, ns, inst, exp);
			var calcs = new NFUncertCalculation();
			var results = new NFUncertCalResults(_dataDictionary, ArrayManagerObserver);
			// The sweep DUT group wraps param.DUT, so point and sweep calculations share one DUT
			// group instance.
			var sweepDut = new NFUncertCalcSweepDutParameterGroup(_dataDictionary, param.DUT);
			var sweepParam = new NFUncertCalcSweepParameters(_dataDictionary, sweepDut, param);
			sweepParam.UpperLowerResolver = new NFUncertCalcSweepParamUpperLowerResolver(_dataDictionary, new NFUncertCalcSweepParamUpperLowerRule());
			m_Calculator = new NFUncertCalculator(_dataDictionary, config, param, sweepParam, calcs, results);
			this.InterfaceDictionary.Add(typeof (INFUncertCalculator), m_Calculator);
		}

		/// <summary>
		/// Registers one serializer for each data container type: graph results, loss compensation,
		/// ENR table, frequency list, limit lines and calibration, plus the uncertainty trace when
		/// enabled. They all share SyncRoot. The result serializer receives it through its
		/// constructor, and the others through their property.
		/// </summary>
		private void InitializeSerializers()
		{
			// A single-element folder list is passed only to the result serializer.
			string[] folderNames = new string[1] { "" };
			NoiseFigureMeasResultSerializer measResultSerializer = new NoiseFigureMeasResultSerializer(SyncRoot, folderNames, DataDictionary, this, ParentApplication.ApplicationInfo.ScpiName, "Noise Figure");
			DataSerializers.Add(DataContainerType.Graph, measResultSerializer);

			NoiseFigureLossCompSerializer loseSerializer = new NoiseFigureLossCompSerializer(DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "Noise Figure");
			loseSerializer.SyncRoot = SyncRoot;
			DataSerializers.Add(LossCompDataContainerType, loseSerializer);

			NoiseFigureENRTableSerializer enrSerializer = new NoiseFigureENRTableSerializer(DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "Noise Figure");
			enrSerializer.SyncRoot = SyncRoot;
			DataSerializers.Add(ENRDataContainerType, enrSerializer);

			NoiseFigureFreqListSerializer freqSerializer = new NoiseFigureFreqListSerializer(DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "Noise Figure");
			freqSerializer.SyncRoot = SyncRoot;
			DataSerializers.Add(FreqListDataContainerType, freqSerializer);

			NoiseFigureLimitLineSerializer limitSerializer = new NoiseFigureLimitLineSerializer(DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "Noise Figure");
			limitSerializer.SyncRoot = SyncRoot;
			DataSerializers.Add(LimitsDataContainerType, limitSerializer);

			NoiseFigureCalDataSerializer calSerializer = new NoiseFigureCalDataSerializer(DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "Noise Figure");
			calSerializer.SyncRoot = SyncRoot;
			DataSerializers.Add(DataContainerType.Calibration, calSerializer);

			// The flag is read once here, so the uncertainty trace serializer is registered only
			// if the new calculation is enabled when this method runs.
			if (m_EnableNewUncertCalc.Value)
			{
				NoiseFigureUncertTraceSerializer uncertTraceSerializer = new NoiseFigureUncertTraceSerializer(DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "Noise Figure");
				uncertTraceSerializer.SyncRoot = SyncRoot;
				DataSerializers.Add(DataContainerType.UncertaintyTrace, uncertTraceSerializer);
			}
		}

		/// <summary>
		/// The flag is set before the base call, so the next OnSetup resets the sweep average
		/// counter to 1 and then clears the flag.
		/// </summary>
		public override void InitiateMeasurement()
		{
			m_ResetAverageCounter = true;
			base.InitiateMeasurement();

		}

		/// <summary>
		/// Does nothing while calibration is checking the signal path. Otherwise it re-enables
		/// status messages, refreshes the SNS state and validates the measurement. If a calculator
		/// exists, it is initialized and started before the base start.
		/// </summary>
		public override void Start()
		{
			if (m_Calibration.CheckingSignalPath)
				return;

			var suppressStatus = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.SuppressStatusMessages);
			suppressStatus.Value = false;
			m_SNS.SNSAttached = m_ThreadSNSAttached.Value;
			ValidateMeasurement();
			if (m_Calculator != null)
			{
				m_Calculator.Initialize();
				m_Calculator.Start();
			}
			base.Start();
		}

		/// <summary>
		/// Mirrors Start and is likewise skipped during a signal path check. It suppresses status
		/// messages and clears six questionable-status bits. It then releases the wait events and
		/// stops the calculator if one exists. Calibration and YTF optimization are killed before
		/// the base stop.
		/// </summary>
		public override void Stop()
		{
			if (m_Calibration.CheckingSignalPath)
				return;
			var suppressStatus = DataDictionary.SafeGet<IBooleanParameter>(NameStrings.SuppressStatusMessages);
			suppressStatus.Value = true;
			m_MessageService.ClearStatusBit(StatusQuestionableIntegrityUncal.Calibration);
			m_MessageService.ClearStatusBit(StatusQuestionableIntegrity.InsufficientData);
			m_MessageService.ClearStatusBit(StatusQuestionableIntegritySignal.FreqOutOfRange);
			m_MessageService.ClearStatusBit(StatusQuestionableIntegrity.IOError);
			m_MessageService.ClearStatusBit(StatusQuestionableIntegrityUncal.UserCal);
			m_MessageService.ClearStatusBit(StatusQuestionableIntegrityUncal.UserCalError);

			// Setting the wait events lets any code blocked on them continue after the stop. The
			// meter event is set only when the strip chart view is enabled.
			m_WaitForMeasCompleteEvent.Set();
			if (IsStripChartViewEnabled())
				m_WaitForMeterMeasCompleteEvent.Set();
			m_WaitForTempReadEvent.Set();
			m_WaitManualModeCompEvent.Set();
			if (m_Calculator != null)
				m_Calculator.Stop();
			KillCalAndYtfOptimize(true);
			base.Stop();
		}

		/// <summary>
		/// True if not recalling. Set up for frequencies.
		/// </summary>
		protected override void OnSetup()
		{
			// During a recall the whole setup is skipped, including saving the power-on
			// persistents.
			if (Recalling)
				return;

			bool dependencyCheck = m_MeasValid.Value;

			// An invalid measurement is aborted and restarted, its persistents are saved, and
			// nothing is sent to the engine.
			if (!dependencyCheck)
			{
				AbortAndRestart(true);
				SavePowerOnPersistents();
				return;
			}


			try
			{
				m_Aborted = false;

				RecallYtfData();

				if (m_CalibrationPending.Value)
				{
					DoCalPending();
					// The flag is cleared only after DoCalPending returns, so an exception there
					// leaves the calibration pending for the next setup.
					m_CalibrationPending.Value = false;
				}

				// if a cal is in progess or the CalType is auto, then the
				// optimisation mode needs to be prepared.
				if (m_CalInProgress || m_CalType.Value == CalType.Auto)
					PrepareOptPreselector();

				if (m_OptimisePreselectorPending.Value)
					DoOptPreselPending();

				// queued after prev statement so they are done in sequence
				if (m_DeleteUserCalPending.Value)
					DeleteUserCal();

				// The number of measurement frequencies sets both the set point count and the
				// length of each trace.
				int freqp = m_MeasFrequencyList.Value.Length;

				// reset the number of setpoints if it changed
				if (m_CalInProgress)
				{
					// A calibration restarts its set point counter and starts new cal data at the
					// current TCold. Its set point count comes from NumCalPoints, not from the
					// frequency list.
					m_CalFreqSetPtCounter = 0;
					m_Calibration.NewCalData(NoiseFigureFunctions.GetTColdValue(_dataDictionary));
					NumSetPoints.Value = NumCalPoints;
				}
				else
				{
					// Averaging multiplies the set points only in single mode with more than one
					// average. For example, 11 frequencies with 4 averages give 44 set points,
					// while continuous mode gives 11.
					if (m_SweepAverageState.Value
						&& !_measSM.ContinuousMode
						&& m_SweepAverageNumber.Value > 1)
					{
						NumSetPoints.Value = freqp * m_SweepAverageNumber.Value;
					}
					else
						NumSetPoints.Value = freqp;
					// reset counters
					m_SetPointArmCounter = 0;
				}

				// create the view data of the appropriate length
				SetupProgressBarForms();

				// when manual, SpecAn will request data twice (first cold, then hot)
				if (m_ManualMeas.Value || m_ManualCal.Value)
				{
					// Mac will get the IO error message during Stop/Abort in scpi scan, so clear the bit wait for next scpi StartIMmediate
					if (m_ScpiMeas)
					{
						m_AllowManualModeCompMessage = false;
						m_ScpiMeas = false;
					}
					// Manual measurement or calibration takes a cold and a hot reading at each
					// point, so the count doubles; for example, 44 becomes 88.
					NumSetPoints.Value *= 2;
				}

				// The reset happens once per InitiateMeasurement, so later setups within the same
				// run keep counting averages.
				if (m_ResetAverageCounter)
				{
					m_SweepAverageCounter.Value = 1;
					m_ResetAverageCounter = false;
				}

				// on the first average, init the traces with infinities,
				// only for traces that are updated.
				if (m_SweepAverageCounter.Value == 1)
				{
					// Only traces whose update state is on are refilled with negative infinity,
					// freqp points long; the other traces keep their earlier data.
					double[] initialData = new double[freqp];
					for (int i = 0; i < freqp; i++)
						initialData[i] = Double.NegativeInfinity;

					for (int i = 0; i < TRACE_NUM; i++)
						if (m_TraceUpdateStateArray[i].Value)
							m_TraceArray[i].Value = new SAListValue<double>(initialData);
				}
				// for strip chart if meter view enabled during fixed meas
				if (IsFixedMode() && m_ResetStripChartResult)
					m_Results.IntializeStripChartResults();

				// At last sweep or NonSeHig or MeasFile applet or 
				//Measurement then reset result, change the flag to FALSE if want to keep old data.
				m_ResetStripChartResult = true;
				// While meter results are being read, their counter restarts at the full meter
				// trace length.
				if (m_ReadingMeterResultFlag) m_ReadingMeterResultCounter = POINTS_IN_METER_VIEW_TRACE;

				// Results are sized to the frequency list and the continuous mode. The cal status
				// is then checked and the parameters are sent to the engine, before the external
				// LO and the engine are set up in that order.
				m_Results.Initialize(freqp, _measSM.ContinuousMode);
				CheckCalStatus();

				SetParametersToMac();

				// If using LO calibration, setup the ExtLOController to handle swept or fixed behavior
				m_ExtLOController.Setup();
				// The engine sets itself up only after it has received the parameters and the
				// external LO controller is configured.
				m_MacMeas.Setup();

				m_ResultsUpdated = true;
			}
			catch (IndexOutOfRangeException)
			{
				// An out-of-range index during calibration records the set point count in a debug
				// assertion. In every case it then calls AbortAndRestart with no argument, unlike
				// the other calls, which pass true.
				if (m_CalInProgress)
					AssertUtil.DebugAssert("NFIG: OnSetup()", false, String.Empty,
						 "Cal Points: " + NumSetPoints.Value +
						 "\r\nMeas List: " + m_MeasFrequencyList.Value.ToArray().ToString()
					);
				AbortAndRestart();
			}

			// Validity is read again after the setup steps; if it is now false, the measurement is
			// aborted and restarted as in the early check.
			if (!m_MeasValid.Value)
			{
				AbortAndRestart(true);
			}
			// The persistents are saved on every path through setup except the early return during
			// a recall.
			SavePowerOnPersistents();
		}
	}
}
