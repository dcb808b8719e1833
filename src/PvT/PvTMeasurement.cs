/*
 * Runs a power-versus-time measurement in three modes: WiMAX OFDMA, GMSK and EDGE. The mode is
 * fixed at construction, and almost every step branches on it. The constructor builds the region
 * limit lists, then registers state factories, dependency infos and event handlers in a fixed
 * order. ConstructRelationWithMac must run next: it creates the MAC engine, setup helpers, results
 * generator and result serializer that OnSetup, OnAcquisition and OnProcessResults depend on. A
 * run goes from OnSetup to a capture-only OnAcquisition; OnMacCompleted marks results ready, and
 * OnProcessResults then averages, limit-checks and autoscales under m_lockValue. Limit edits
 * request post-processing, which re-checks the last valid burst, while setup-affecting parameters
 * abort and restart the measurement.
 */
namespace BriroDor.Measurements.PvT
{
	using System;
	using System.Runtime.InteropServices;
	using System.Collections;
	using System.Diagnostics;
	using BriroDor.Application;
	using BriroDor.InstInterfaces;
	using BriroDor.MAC;
	using BriroDor.Measurements.Misc;
	using BriroDor.Serialize;
	using BriroDor.StateMachine;
	using BriroDor.SystemInternal;
	using Keysight.Ccl.Api;
	using Keysight.Ccl.Api.UI;
	using Keysight.Ccl.Api.UI.Scpi;
	using Keysight.Ccl.Api.UI.UIAdapters;
	using Keysight.NativeMemory.Arrays;
	using Keysight.SA.Data;
	using BriroDor.Types;
	using BriroDor.Utils;
	using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
	using ResourceCatalog = BriroDor.Application.ResourceCatalog.files.Common;

	/// <summary>
	/// Nearly every override switches on m_MeasMode. Modes other than WiMAXOFDMA, GMSK and EDGE
	/// fall through most of these switches without doing anything.
	/// </summary>
	public class PvTMeasurement : MeasurementBase
	{
		#region Constants

		/// <summary>
		/// Ceiling on raw acquisition points, 4194304 (2^22). ConstructRelationWithMac gives it to
		/// the MAC as MaxAcqPoints, and MemoryLimitCheck uses it to shorten AcquisitionTime when a
		/// capture would need more points.
		/// </summary>
		public const int ACQ_POINTS_MEM_LIMIT = 4194304;
		/// <summary>
		/// Ceiling on points left after decimation, 1048576 (2^20). It is given to the MAC as
		/// MaxPointsAfterDecimation and passed to the ResultsGenerator constructor.
		/// </summary>
		public const int TRACE_POINTS_MEM_LIMIT = 1048576;

		/// <summary>
		/// Highest WiMAX read/fetch index. Indices 0 through 14 map to fifteen traces in
		/// UpdateMeasReadFetchData, and GetCalcDataParameters accepts the same 0 to 14 range in
		/// WiMAX mode.
		/// </summary>
		public const int NUM_OF_MEAS_TRACES = 14;
		/// <summary>
		/// Highest GMSK read/fetch index. MeasReadFetch is built with it, and GetCalcDataParameters
		/// accepts 0 to 19 in GMSK mode, apart from 5 and 6.
		/// </summary>
		const int MAX_OF_READ_FETCH_INDEX_GSM = 19;
		/// <summary>
		/// Highest EDGE read/fetch index. It is used for the main reader and each touch UI alias
		/// reader, and GetCalcDataParameters accepts 0 to 24 in EDGE mode, apart from 5 and 6.
		/// </summary>
		const int MAX_OF_READ_FETCH_INDEX_EDGE = 24;

		#endregion

		#region private member

		/// <summary>
		/// Device-state serializer created by InitializeMeasResultSerializer. It receives SyncRoot,
		/// which is the same object OnProcessResults locks.
		/// </summary>
		private PvTMeasurementResultSerializer		m_xsb;
		/// <summary>
		/// MAC engine created by ConstructRelationWithMac. It is a plain PvT for WiMAX and a
		/// GmskEdgePvT for GMSK and EDGE; the GSM-only paths (Bebop store, error reports) cast it
		/// to GmskEdgePvT.
		/// </summary>
		private MAC.PvT								m_MacMeas;
		/// <summary>
		/// Copies settings from the data dictionary into the MAC and acquisition handlers.
		/// SetupMacParametersOnSetup calls it on every OnSetup, and ReleaseResources releases it.
		/// </summary>
		private SetupMac							m_SetupMac;
		/// <summary>
		/// Runs extra setup operations just before m_MacMeas.Setup in OnSetup. The RF input power
		/// range operation is added only when the platform reports that feature.
		/// </summary>
		private SetupAssistant						m_setupAssistant;
		/// <summary>
		/// Turns MAC output into averaged traces, limit results and SCPI result arrays. It stays
		/// null until ConstructRelationWithMac runs, so OnSetup, OnProcessResults and the
		/// read/fetch delegates need that call first.
		/// </summary>
		private ResultsGenerator					m_ResultsGenerator;

		/// <summary>
		/// DoPostProcess sets this when a reference or WiMAX region limit changes. The next fresh
		/// MAC result then runs DoLimitChecking(true) and clears it; the re-check path in
		/// OnProcessResults leaves it set.
		/// </summary>
		private bool m_newRegionLimits = false;
		/// <summary>
		/// OnMacCompleted sets this, and OnProcessResults clears it right after GetMacResults, so
		/// each completion is averaged once. Passes that find it false take the re-check branch
		/// instead. Initialize also clears it.
		/// </summary>
		private bool m_isMacResultsReady = false;
		/// <summary>
		/// Written inside the lock but read through ResultsUpdated without it. It is volatile so
		/// such readers see the latest write. PrepareResources resets it to false at the start of
		/// each run.
		/// </summary>
		private volatile bool m_resultsUpdated = false;

		/// <summary>
		/// Lock for result processing. It is exposed as SyncRoot and given to the serializer, so a
		/// state save waits while OnProcessResults runs.
		/// </summary>
		private object m_lockValue = new object();
		/// <summary>
		/// Number of RegionParameters per limit list. The constructor overwrites it with 12 for
		/// WiMAX and 25 for GMSK/EDGE. It must be set before CreateMembers, whose loops run to this
		/// count, and before the dependency infos that receive it.
		/// </summary>
		private int m_maxNumOfRegions = 26;

		/// <summary>
		/// Set once in the constructor, before any helper that branches on it is called.
		/// </summary>
		internal MeasMode m_MeasMode;

		#region Added Parameters for WiMAXOFDMA

		/// <summary>
		/// Applies WiMAX preset values for the selected standard and profiles. Only
		/// CreateCommonObjects creates it, and only in WiMAX mode, which is the only mode in which
		/// SetRadioStdDependentPresetValues uses it.
		/// </summary>
		private RadioStandardPvT m_radioStdPresetSettings = null;

		/// <summary>
		/// Bound in InitializeEvents from WimaxOfdmaRadioStd in WiMAX mode and set to null
		/// otherwise. Its null check decides whether the radio standard change handlers are
		/// attached.
		/// </summary>
		private IEnumParameter m_radioStandard					= null;
		private IEnumParameter m_presetProfileWimaxOfdmaIeee802_16e2005 = null;
		private IEnumParameter m_presetProfileWimaxOfdmaWibro	= null;

		#endregion

		#region Added Parameters for GMSK and EDGE

		/// <summary>
		/// Main region limit list. It goes to ResultsGenerator on every processed result and to the
		/// region-limit-package dependency info. In GMSK/EDGE, Start fills it with either the
		/// standard mask or the custom mask, depending on PvT_LimitMaskType.
		/// </summary>
		private ArrayList m_RegionParameterList = null;
		/// <summary>
		/// This list and the others below hold standard masks per modulation type, for GMSK/EDGE
		/// only, each with m_maxNumOfRegions entries. Start and SetRadioStdDependentPresetValues
		/// refill them, and OnProcessResults hands every list to ResultsGenerator before averaging
		/// or re-checking.
		/// </summary>
		private ArrayList m_RegionParameterListForGmsk = null;
		private ArrayList m_RegionParameterListForEdge	= null;
		private ArrayList m_RegionParameterListForQpsk = null;
		/// <summary>
		/// Receives the converted user mask in Start when the main list holds the standard mask, so
		/// the custom points stay available to ResultsGenerator and to the custom package
		/// dependency info.
		/// </summary>
		private ArrayList m_RegionParameterListForCustom = null;
		private ArrayList m_RegionParameterListForQam16Normal	= null;
		private ArrayList m_RegionParameterListForQam32Normal	= null;
		private ArrayList m_RegionParameterListForAQpskNormal	= null;
		private ArrayList m_RegionParameterListForQam16Hsr = null;
		private ArrayList m_RegionParameterListForQam32Hsr = null;
		private ArrayList m_RegionParameterListForUnknown = null;

		#endregion

		/// <summary>
		/// Fetched once in the constructor. MemoryLimitCheck, OnSetup and the debug helper use it
		/// directly, while DoAutoCouple checks it for null first.
		/// </summary>
		private IMessageService m_messageService;
		/// <summary>
		/// Created in CreateDataObjects. Its UpdateDiagAcqData event is wired to the
		/// abort-and-restart handler in InitializeEvents.
		/// </summary>
		private DiagAcqParamEventHandlers m_diagDataAcqEventHandlers;
		/// <summary>
		/// Extra MeasReadFetch readers, one per alias SCPI name. They are only filled for EDGE with
		/// the touch UI, and AddScpi attaches them to the tree.
		/// </summary>
		private readonly System.Collections.ArrayList _measReadFetchAlias = new System.Collections.ArrayList();
		/// <summary>
		/// Created in CreateDataObjects and passed to the marker state factory.
		/// InitializeImmediateActionMarker initializes it after the dictionary is populated.
		/// </summary>
		private MarkerDataHandler m_markerDataHandler;
		/// <summary>
		/// Requests X/Y autoscaling on the next pass that has a valid burst. OnSetup sets it, and
		/// so does a change of PVT_FirstBurstStartPoint; OnProcessResults clears it once both
		/// autoscalers have run.
		/// </summary>
		private bool m_isAutoScaleNeeded = true;

		/// <summary>
		/// One handler instance is shared by every post-process subscription, so all of them point
		/// to the same DoPostProcess delegate.
		/// </summary>
		EventHandler m_DoPostProcess_Delegate;

		/// <summary>
		/// Created together with the trigger factory for WiMAX, GMSK and EDGE. PrepareResources
		/// calls into it on every run.
		/// </summary>
		private TriggerParamEvents _triggerParamEvents;

		/// <summary>
		/// Alias node name. It is set to PVTime only for EDGE under the touch UI and stays null
		/// otherwise. Many factories receive it in CreateDataObjects, so it must be set in the
		/// constructor before that call.
		/// </summary>
		private string _measAliasNode = null;

		/// <summary>
		/// Common acquisition for Swept and/or IQ
		/// </summary>
		private MAC.IMacSyncEngine _commonSweptAcq = null;
		/// <summary>
		/// The IQ and swept handlers are both created in ConstructRelationWithMac for the three
		/// supported modes, passed to SetupMac, and disposed in Dispose.
		/// </summary>
		private MAC.IMacSyncEngine _commonIqAcq = null;

		#endregion

		#region public property

		/// <summary>
		/// Region count per limit list, fixed by mode in the constructor.
		/// </summary>
		public int MaxNumOfRegions
		{
			get { return m_maxNumOfRegions; }
		}

		/// <summary>
		/// Null until ConstructRelationWithMac has created the generator.
		/// </summary>
		public ResultsGenerator ResultsGen
		{
			get { return m_ResultsGenerator; }
		}

		#endregion

		#region constructor

		/// <summary>
		/// Passes PVT as the base name. DisplayName and ScpiName are then set per mode by the main
		/// constructor.
		/// </summary>
		public PvTMeasurement(IApplication app, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode)
			: this("PVT", app, measConfig, measMode) { }

		public PvTMeasurement(string name, IApplication app, Xsa.Measurement.Core.IMeasConfig measConfig, MeasMode measMode)
			: base(name, app, measConfig)
		{
			// The mode is stored before anything else because every later step branches on it,
			// including the virtual calls CreateDataObjects and Initialize.
			this.m_MeasMode = measMode;

			// Set DisplayName,ScpiName,HelpContext in accordance with measMode.

			switch (m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					this.DisplayName = "Power vs Time";
					this.ScpiName = "PVTime";
					this.HelpContext = 20759;
					break;
				case MeasMode.GMSK:
					this.DisplayName = "GMSK|Power vs Time";
					this.ScpiName = "PVTime";
					this.HelpContext = 15054;
					break;
				case MeasMode.EDGE:
					this.DisplayName = "EDGE|Power vs Time";
					this.ScpiName = "EPVTime";
					// Under the touch UI, EDGE also answers to the PVTime node. The alias is added
					// here so that CreateMeasReadFetch can build a reader for it and
					// CreateDataObjects can pass _measAliasNode to its factories.
					if (EnumUtils.IsTouchUI)
					{
						_measAliasNode = "PVTime";
						_scpiAliasNames.Add(_measAliasNode);
					}
					this.HelpContext = 11504;
					break;
			}

			// Number of regions per measurement mode.
			switch (m_MeasMode)
			{
				// The region count must be final before CreateMembers sizes the lists and
				// InitializeDR hands the count to the region package dependency infos.
				case MeasMode.WiMAXOFDMA:
					// Counter indicates the maximum of a loop that creates a regionParamList.
					m_maxNumOfRegions = 12;
					break;
				case MeasMode.GMSK:
				case MeasMode.EDGE:
					// Counter indicates the maximum of a loop that creates a regionParamList.
					m_maxNumOfRegions = 25;
					break;
			}

			// Fetched before any helper that may post a message.
			m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

			// Order matters. CreateMembers makes the region lists and the WiMAX preset helper.
			// CreateDataObjects fills the dictionary, which every later step binds to, and
			// CreateMeasReadFetch needs ScpiName and the alias list set above.
			this.CreateMembers();
			this.CreateDataObjects();
			this.CreateMeasReadFetch();

			this.Initialize();
			// Runs after Initialize so that the reference and region parameters it subscribes to
			// already exist in the dictionary.
			this.InitializeDataObjectEventHandlers();
			// Dependency infos bind dictionary parameters and the region lists, so this must
			// follow both CreateMembers and CreateDataObjects.
			this.InitializeDR();
			this.InitializeEvents();

			// Runs last because the marker handler it initializes was created in
			// CreateDataObjects.
			this.InitializeImmediateActionMarker();
		}

		#endregion

		#region MeasurementBase

		/// <summary>
		/// Frees the resources used by this instance.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed members are detached and disposed only when disposing is true. The three
			// fields are nulled either way, before the base class disposes.
			if (disposing)
			{
				if (m_MacMeas != null)
				{
					// The handler is removed before Dispose, so a completion raised after this
					// point no longer reaches OnMacCompleted.
					m_MacMeas.Completed -= OnMacCompleted;
					m_MacMeas.Dispose();
				}

				if (_commonSweptAcq != null)
				{
					_commonSweptAcq.Dispose();
				}

				if (_commonIqAcq != null)
				{
					_commonIqAcq.Dispose();
				}
			}
			m_MacMeas = null;
			_commonSweptAcq = null;
			_commonIqAcq = null;
			base.Dispose(disposing);
		}
		#endregion

		#region public property
		public bool ResultsUpdated
		{
			get { return m_resultsUpdated; }
			set { m_resultsUpdated = value; }
		}

		public object SyncRoot { get { return m_lockValue; } }

		public MarkerDataHandler MarkerDataHandler
		{
			get { return m_markerDataHandler; }
		}
		#endregion

		#region IMeasurement
		/// <summary>
		/// Sizes the region limit lists by mode. WiMAX gets one list of 12 entries. GMSK/EDGE get
		/// eleven lists of 25 fresh RegionParameters each, for a total of 275 objects. Any other
		/// mode leaves every list null.
		/// </summary>
		private void CreateMembers()
		{
			// Runs first so the WiMAX preset helper exists before any list is built.
			CreateCommonObjects();

			switch (m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					m_RegionParameterList = new ArrayList();
		
					for (int i = 0; i < m_maxNumOfRegions; i++)
					{
						m_RegionParameterList.Add(new RegionParameters());
					}
					break;

				case MeasMode.GMSK:
				case MeasMode.EDGE:
					m_RegionParameterList  = new ArrayList();
					m_RegionParameterListForGmsk  = new ArrayList();
					m_RegionParameterListForEdge	= new ArrayList();
					m_RegionParameterListForQpsk = new ArrayList();
					m_RegionParameterListForCustom = new ArrayList();
					m_RegionParameterListForQam16Normal	= new ArrayList();
					m_RegionParameterListForQam32Normal	= new ArrayList();
					m_RegionParameterListForAQpskNormal	= new ArrayList();
					m_RegionParameterListForQam16Hsr = new ArrayList();
					m_RegionParameterListForQam32Hsr = new ArrayList();
					m_RegionParameterListForUnknown = new ArrayList();

					for (int i = 0; i < m_maxNumOfRegions; i++)
					{
						m_RegionParameterList.Add(new RegionParameters());
						m_RegionParameterListForGmsk.Add(new RegionParameters());
						m_RegionParameterListForEdge.Add(new RegionParameters());
						m_RegionParameterListForQpsk.Add(new RegionParameters());
						m_RegionParameterListForCustom.Add(new RegionParameters());
						m_RegionParameterListForQam16Normal.Add(new RegionParameters());
						m_RegionParameterListForQam32Normal.Add(new RegionParameters());
						m_RegionParameterListForAQpskNormal.Add(new RegionParameters());
						m_RegionParameterListForQam16Hsr.Add(new RegionParameters());
						m_RegionParameterListForQam32Hsr.Add(new RegionParameters());
						m_RegionParameterListForUnknown.Add(new RegionParameters());
					}
					break;
			}
		}

		// Create private member variables that need to be created for all subclasses.
		private void CreateCommonObjects()
		{
			// Only WiMAX needs the preset helper. For GMSK/EDGE, m_radioStdPresetSettings stays
			// null, which is why SetRadioStdDependentPresetValues uses it only in the WiMAX case.
			switch (m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
				   	// Create radioStdPresetSettings object.
					m_radioStdPresetSettings = new RadioStandardPvT(this, base.ParentApplication);
				   	break;
				case MeasMode.GMSK:
				case MeasMode.EDGE:
					// Do nothing
					break;
			}
		}

		/// <summary>
		/// Sets the window title and clears the results-ready flag, so a completion seen before
		/// this call is not processed afterwards.
		/// </summary>
		protected override void Initialize()
		{
			base.Initialize();

			// Set the window title.
			// Format follows doc: window_title_text_title.ppt
			string displayMeasName = null;
			switch (m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					displayMeasName = "Power vs Time";
					break;
				case MeasMode.GMSK:
					displayMeasName = "GMSK Power vs Time";
					break;
				case MeasMode.EDGE:
					displayMeasName = "EDGE Power vs Time";
					break;
				default:
					// Unknown modes trigger a debug assertion and still get the generic title, so
					// initialization does not stop.
					AssertUtil.DebugAssert("PvTMeasurement.Initialize()", false
						, string.Format("Unknown MeasMode({0})", m_MeasMode.ToString()));
					displayMeasName = "Power vs Time";
					break;
			}
			_viewAdapter.InitializeDisplayTitle(displayMeasName);

			m_isMacResultsReady = false;
		}

		/// <summary>
		/// Builds the SCPI MEAS/READ/FETCH reader. The highest index and the data delegate depend
		/// on the mode: GMSK 19 and EDGE 24 with the GSM delegate, and every other mode 14 with the
		/// WiMAX delegate.
		/// </summary>
		private void CreateMeasReadFetch()
		{
			switch (m_MeasMode)
			{
				case MeasMode.GMSK:
					_measReadFetch = new MeasReadFetch(ScpiName, MAX_OF_READ_FETCH_INDEX_GSM, true
									, new MeasReadFetch.ListValueQueryDelagate(UpdateGsmMeasReadFetchData));
					break;

				case MeasMode.EDGE:
					_measReadFetch = new MeasReadFetch(ScpiName, MAX_OF_READ_FETCH_INDEX_EDGE, true
									, new MeasReadFetch.ListValueQueryDelagate(UpdateGsmMeasReadFetchData));
					if (EnumUtils.IsTouchUI)
					{
						foreach (string aliasName in ScpiAliasNames)
						{
							// Each alias name gets its own reader with the same maximum index and
							// the GSM delegate, so alias queries return the same data as the main
							// node.
							_measReadFetchAlias.Add(new MeasReadFetch(aliasName, MAX_OF_READ_FETCH_INDEX_EDGE, true
								, new MeasReadFetch.ListValueQueryDelagate(UpdateGsmMeasReadFetchData)));
						}
					}
					break;

				default:
					_measReadFetch = new MeasReadFetch(ScpiName, NUM_OF_MEAS_TRACES, true
									, new MeasReadFetch.ListValueQueryDelagate(UpdateMeasReadFetchData));
					break;
			}
		}
		#endregion

		#region scpi comands
		/// <summary>
		/// Adds the Bebop diagnostic store commands for every mode. For GMSK/EDGE it also adds the
		/// useful-part lower mask commands and the alias reader delegates.
		/// </summary>
		public override void AddScpi(ScpiTree theTree)
		{
			base.AddScpi(theTree);

			// The two store callbacks act only in GMSK/EDGE. In other modes the command is
			// accepted and its path is ignored.
			StoreBebopInfo.AddDiagStoreBebopCommands(theTree, ScpiName
							, new StoreBebopInfo.ImmediateCommandWithStringParam(StoreBebopParams)
							, new StoreBebopInfo.ImmediateCommandWithStringParam(StoreBebopOutputs)
							, null, null);

			switch (m_MeasMode)
			{
				case MeasMode.GMSK:
				case MeasMode.EDGE:
					// Grafts the LOWer subtree under the MASK node that the state factories
					// created earlier, so it needs base.AddScpi to have run.
					AddEdgeEvoMaskLowerCommands(theTree);
					// Set MeasReadFetch for Alias nodes (Touch UI only)
					if (EnumUtils.IsTouchUI)
					{
						// Connects the alias readers created in CreateMeasReadFetch to the MEAS,
						// READ and FETCH nodes under the alias name.
						GsmCommonUtilities.SetMeasReadFetchDelegates(theTree, _measReadFetchAlias
							, new ScpiListQuery.ListNumericSuffixQueryDelegate(MeasCommand)
							, new ScpiListQuery.ListNumericSuffixQueryDelegate(ReadCommand)
							, new ScpiListQuery.ListNumericSuffixQueryDelegate(FetchCommand));
					}
					break;
			}
		}

		/// <summary>
		/// An empty path is replaced with C:\temp. A null path is not equal to string.Empty, so it
		/// is passed on unchanged. The cast works because ConstructRelationWithMac creates a
		/// GmskEdgePvT for both GSM modes.
		/// </summary>
		private void StoreBebopParams(string /* filePath */ filePath)
		{
			// If the parameter is empty, set temp path.
			if (filePath == string.Empty)
			{
				filePath = "C:\\temp";
			}

			switch (m_MeasMode)
			{
				case MeasMode.GMSK:
				case MeasMode.EDGE:
					MAC.GmskEdgePvT macMeass = (MAC.GmskEdgePvT)m_MacMeas;
					macMeass.StoreBebopParams(filePath);
					break;
			}
		}

		/// <summary>
		/// Same path handling as StoreBebopParams, but it forwards to the MAC's output store
		/// instead of its parameter store.
		/// </summary>
		public void StoreBebopOutputs(string /* filePath */ filePath)
		{
			// If the parameter is empty, set temp path.
			if (filePath == string.Empty)
			{
				filePath = "C:\\temp";
			}

			switch (m_MeasMode)
			{
				case MeasMode.GMSK:
				case MeasMode.EDGE:
					MAC.GmskEdgePvT macMeass = (MAC.GmskEdgePvT)m_MacMeas;
					macMeass.StoreBebopOutputs(filePath);
					break;
			}
		}

		/// <summary>
		/// Builds (ScpiName):MASK:[UPARt]:LOWer with HSRate and NORMal children. Each child has a
		/// set command taking a modulation scheme and a relative power, and a query taking the
		/// scheme and returning the power.
		/// </summary>
		private void AddEdgeEvoMaskLowerCommands(ScpiTree theTree)
		{
			// FindNode must return the MASK branch already registered for this ScpiName, because
			// the new nodes are attached under it.
			ScpiNode maskBranch = theTree.FindNode(":SENSe:" + ScpiName + ":MASK");	// (GSM|EPVT):MASK
			ScpiNode oneBranch = new ScpiNode("[UPARt]");						// (GSM|EPVT):MASK:[UPARt]
			maskBranch.AddChild(oneBranch);
			ScpiNode lowerBranch = new ScpiNode("LOWer");						// (GSM|EPVT):MASK:[UPARt]:LOWer
			oneBranch.AddChild(lowerBranch);
			// Set parameters for HSRate: a high-symbol-rate scheme enum defaulting to Qam16, and a
			// relative power defaulting to -200.0 with fixed accuracy 10. The action passes both
			// data elements to SetHsrUsefulPartMaskLower.
			EnumParameter modschemeParam = new EnumParameter(new EnumDataElement(GsmHsrModSchemeType.Qam16));
			DecimalNumericParameter hsrRelPowerParam = new DecimalNumericParameter(new DoubleDataElement(-200.0, new FixedAccuracy(10)));
			SetHsrUsefulPartMaskLowerDelegate hsrSet = new SetHsrUsefulPartMaskLowerDelegate(SetHsrUsefulPartMaskLower);
			CommandUIAction hsrSetAct = new CommandUIAction(hsrSet, null, modschemeParam.DataElement, hsrRelPowerParam.DataElement);

			ScpiCommand hsrSetCmd = new ScpiCommand(new ScpiParameter[] { modschemeParam, hsrRelPowerParam }, hsrSetAct);

			// The query builds its own parameter objects so its input scheme and returned power do
			// not share data elements with the set command.
			EnumParameter modschemeParam2 = new EnumParameter(new EnumDataElement(GsmHsrModSchemeType.Qam16));
			DecimalNumericParameter hsrRelPowerParam2 = new DecimalNumericParameter(new DoubleDataElement(-200.0, new FixedAccuracy(10)));
			GetHsrUsefulPartMaskLowerDelegate hsrGet = new GetHsrUsefulPartMaskLowerDelegate(GetHsrUsefulPartMaskLower);
			QueryUIAction hsrGetAct = new QueryUIAction(hsrGet, hsrRelPowerParam2.DataElement, modschemeParam2.DataElement);

			ScpiQuery hsrGetCmd = new ScpiQuery(new ScpiParameter[] { modschemeParam2 }, hsrGetAct, new ScpiParameter[] { hsrRelPowerParam2 });

			// One node carries both the command and the query, so HSRate and HSRate? reach the set
			// and get handlers above.
			ScpiNode hsrBranch = new ScpiNode("HSRate", hsrSetCmd, hsrGetCmd);				// (GSM|EPVT):MASK:[UPARt]:LOWer:HSRate
			lowerBranch.AddChild(hsrBranch);

			// NORMal repeats the HSRate pattern but uses the normal-rate GsmModSchemeType enum and
			// the normal-burst handlers.
			EnumParameter modschemeParam3 = new EnumParameter(new EnumDataElement(GsmModSchemeType.Qam16));
			DecimalNumericParameter normalRelPowerParam = new DecimalNumericParameter(new DoubleDataElement(-200.0, new FixedAccuracy(10)));
			SetNormalUsefulPartMaskLowerDelegate normalSet = new SetNormalUsefulPartMaskLowerDelegate(SetNormalUsefulPartMaskLower);
			CommandUIAction normalSetAct = new CommandUIAction(normalSet, null, modschemeParam3.DataElement, normalRelPowerParam.DataElement);

			ScpiCommand normalSetCmd = new ScpiCommand(new ScpiParameter[] { modschemeParam3, normalRelPowerParam }, normalSetAct);

			EnumParameter modschemeParam4 = new EnumParameter(new EnumDataElement(GsmModSchemeType.Qam16));
			DecimalNumericParameter normalRelPowerParam2 = new DecimalNumericParameter(new DoubleDataElement(-200.0, new FixedAccuracy(10)));
			GetNormalUsefulPartMaskLowerDelegate normalGet = new GetNormalUsefulPartMaskLowerDelegate(GetNormalUsefulPartMaskLower);
			QueryUIAction normalGetAct = new QueryUIAction(normalGet, normalRelPowerParam2.DataElement, modschemeParam4.DataElement);

			ScpiQuery normalGetCmd = new ScpiQuery(new ScpiParameter[] { modschemeParam4 }, normalGetAct, new ScpiParameter[] { normalRelPowerParam2 });

			ScpiNode normalBranch = new ScpiNode("NORMal", normalSetCmd, normalGetCmd);				// (GSM|EPVT):MASK:[UPARt]:LOWer:NORMal
			lowerBranch.AddChild(normalBranch);
		}

		// :GSM:MASK:[UPARt]:LOWer:HSRate command
		private void SetHsrUsefulPartMaskLower(GsmHsrModSchemeType modScheme, double relPower)
		{
			// Both data objects are fetched on every call. The scheme then picks which one takes
			// the value, for example Qam32 with -30.0 writes -30.0 to the HbQam32 limit.
			IRelativeAmplitudeParameter hbQam16Param = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_UsefulPartRelLimitMaskForHbQam16");
			IRelativeAmplitudeParameter hbQam32Param = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_UsefulPartRelLimitMaskForHbQam32");
			switch (modScheme)
			{
				case GsmHsrModSchemeType.Qam16:
					hbQam16Param.Value = relPower;
					break;
				case GsmHsrModSchemeType.Qam32:
					hbQam32Param.Value = relPower;
					break;
				// Any other scheme changes neither limit and posts an illegal-parameter-value
				// error, but only when a message service is available.
				default:
					IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
					if (messageService != null)
					{
						messageService.PostErrorMsg(ScpiStatusNumber.IllegalParameterValue,
								"Only QAM16 and QAM32 are available");
					}
					break;
			}
		}

		// :GSM:MASK:[UPARt]:LOWer:HSRate command
		private double GetHsrUsefulPartMaskLower(GsmHsrModSchemeType modScheme)
		{
			IRelativeAmplitudeParameter hbQam16Param = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_UsefulPartRelLimitMaskForHbQam16");
			IRelativeAmplitudeParameter hbQam32Param = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_UsefulPartRelLimitMaskForHbQam32");
			switch (modScheme)
			{
				case GsmHsrModSchemeType.Qam16:
					return hbQam16Param.Value;
				case GsmHsrModSchemeType.Qam32:
					return hbQam32Param.Value;
				default:
					IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
					if (messageService != null)
					{
						messageService.PostErrorMsg(ScpiStatusNumber.IllegalParameterValue,
								"Only QAM16 and QAM32 are available");
					}
					// Unsupported schemes report NaN as the query result after the error is
					// posted.
					return Double.NaN;
			}
		}

		// :GSM:MASK:[UPARt]:LOWer:NORMal command
		private void SetNormalUsefulPartMaskLower(GsmModSchemeType modScheme, double relPower)
		{
			IRelativeAmplitudeParameter nbQam16Param = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_UsefulPartRelLimitMaskForNbQam16");
			IRelativeAmplitudeParameter nbQam32Param = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_UsefulPartRelLimitMaskForNbQam32");
			switch (modScheme)
			{
				case GsmModSchemeType.Qam16:
					nbQam16Param.Value = relPower;
					break;
				case GsmModSchemeType.Qam32:
					nbQam32Param.Value = relPower;
					break;
				default:
					IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
					if (messageService != null)
					{
						messageService.PostErrorMsg(ScpiStatusNumber.IllegalParameterValue,
								"Only QAM16 and QAM32 are available");
					}
					break;
			}
		}

		// :GSM:MASK:[UPARt]:LOWer:NORMal command
		private double GetNormalUsefulPartMaskLower(GsmModSchemeType modScheme)
		{
			IRelativeAmplitudeParameter nbQam16Param = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_UsefulPartRelLimitMaskForNbQam16");
			IRelativeAmplitudeParameter nbQam32Param = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_UsefulPartRelLimitMaskForNbQam32");
			switch (modScheme)
			{
				case GsmModSchemeType.Qam16:
					return nbQam16Param.Value;
				case GsmModSchemeType.Qam32:
					return nbQam32Param.Value;
				default:
					IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
					if (messageService != null)
					{
						messageService.PostErrorMsg(ScpiStatusNumber.IllegalParameterValue,
								"Only QAM16 and QAM32 are available");
					}
					return Double.NaN;
			}
		}
		#endregion

		#region data object
		/// <summary>
		///		Every derived measurement should override this method and add in data objects
		///		especially FPGA data and extensions
		/// </summary>
		protected virtual void CreateDataObjects()
		{
			// Every factory is added to this manager with true as the second argument. The
			// factories register data objects in DataDictionary and SCPI through ScpiExtender, and
			// the manager is disposed after the last Add.
			StateFactoryManager stateFactoryManager = new StateFactoryManager(
				base.DataDictionary, base.ScpiExtender);

			// code readability section
			{
				#region parameters for GMSK and EDGE
				switch (m_MeasMode)
				{
					case MeasMode.GMSK:
					case MeasMode.EDGE:
						// GSM mode parameters are registered first, so later GSM factories and the
						// GSM dependency infos can bind to them.
						stateFactoryManager.Add(new GsmModeParamFactory(this), true);
						break;
				}
				#endregion
				
				#region Diagnostic data acquisition
				// Receives _measAliasNode, so EDGE under the touch UI also gets diagnostic
				// acquisition nodes under the alias.
				stateFactoryManager.Add(new DiagAcqParamFactory(base.DataDictionary, ScpiName, _measAliasNode), true);
				m_diagDataAcqEventHandlers = new DiagAcqParamEventHandlers(base.DataDictionary, ScpiName);
				#endregion

				#region CreateRadioDevicePresetParams
				stateFactoryManager.Add(new RadioDeviceStateFactory(base.DataDictionary), true);
				#endregion

				#region MeasConfig
				stateFactoryManager.Add(
					new StateFactoryAverage(base.DataDictionary, base.ScpiName, m_MeasMode, _measAliasNode), true);
				stateFactoryManager.Add(
					new StateFactoryTimeFreq(base.DataDictionary, this), true); 
				stateFactoryManager.Add(
					new StateFactoryMeasSetup(base.DataDictionary, this, _measAliasNode), true);
				stateFactoryManager.Add(
					new StateFactoryIF(base.DataDictionary, this, _measAliasNode), true);
				// The trigger factory gets a different source list per mode. The matching
				// TriggerParamEvents object is created in each case, because PrepareResources
				// calls it without a null check.
				switch (m_MeasMode)
				{
					case MeasMode.WiMAXOFDMA:
						stateFactoryManager.Add(
							new TriggerParamFactory(base.DataDictionary, ScpiName,
							true/* periodic timer */,  true, base.MeasConfig.SupportBBIQ
							, TriggerUtils.StandardRFBurstTriggerSources
							, PeriodTrigSyncSource.Immediate
							, false
							, true
							, false
							), true);
						_triggerParamEvents = new TriggerParamEvents(base.DataDictionary, base.EventsManager);
						break;
					case MeasMode.GMSK:
					case MeasMode.EDGE:
						{
							// Code for new burst trigger
							TriggerSource[] triggerSource;
							PeriodTrigSyncSource periodTriggerSource;
							// PlatformDatabase must already be in the dictionary. The
							// frame-aligned capability defaults to false when its key is missing.
							Hashtable platformInformation = _dataDictionary.SafeGet<Hashtable>(
							"PlatformDatabase");
							bool newFrameSyncDetected = platformInformation.SafeGet<bool>(
							"Protocol FrameAligned Event Available", false);
							// With the frame-aligned event available, the only source is
							// ProtocolFrameAligned and the periodic timer syncs Immediately.
							// Without it, the sources are ExtTrigger and Line and the periodic
							// timer syncs External.
							if (newFrameSyncDetected)
							{
								triggerSource = new TriggerSource[] { TriggerSource.ProtocolFrameAligned };
								periodTriggerSource = PeriodTrigSyncSource.Immediate;
							}
							else
							{
								triggerSource = new TriggerSource[] { TriggerSource.ExtTrigger, TriggerSource.Line };
								periodTriggerSource = PeriodTrigSyncSource.External;
							}
							stateFactoryManager.Add(
							new TriggerParamFactory(base.DataDictionary, ScpiName,
							true/* periodic timer */,  true, base.MeasConfig.SupportBBIQ
							, triggerSource
							, periodTriggerSource
							, false
							, true
							, false
							), true);
							_triggerParamEvents = new TriggerParamEvents(base.DataDictionary, base.EventsManager);

							// The TriggerSource values supported by Swept SA mode are a subset of those supported by the application.
							// Since measurement runs in Swept SA mode, we need to remove the unsupported TriggerSource values.
							TriggerUtils.SetMeasurementSupportsTriggerSource(
							base.DataDictionary, TriggerSource.ProtocolSlotAligned, false);
							TriggerUtils.SetMeasurementSupportsTriggerSource(
							base.DataDictionary, TriggerSource.ProtocolLinkPulse, false);
							// Create the old SCPI Trigger commands in addition to the common trigger commands
							GsmCommonUtilities.CreateTriggerSourceScpi(_measAliasNode, base.DataDictionary, base.ScpiExtender);
							break;
						}
				}
				stateFactoryManager.Add(
					new AttenParamFactory(base.DataDictionary), true);

				stateFactoryManager.Add(new FeGainStateFactory(base.DataDictionary), true);

				// Disable electrical atten auto in PvT.  In WiMAXOFDMA, and WiMAXIEEE16, electrical atten should
				// always be automatic.  In GSM and EDGE, the algorithm knows better than the user, or so we
				// believe, so we won't allow users to select it.
				// Since the Bebop doesn't actually have electical atten auto at this point, we can't really allow users
				// to set it, even if we want to.  Furthermore, we'll have to figure out a way to display the
				// actual value when it is in auto on Swept SA
				IBooleanParameter electricalAttenAuto = base.DataDictionary.SafeGet<IBooleanParameter>("UseMechAttenAuto");
				// DefaultValue is set as well as Value, so false is also the parameter's default
				// rather than only its current setting.
				electricalAttenAuto.DefaultValue = false;
				electricalAttenAuto.Value = false;
				#endregion

				#region MeasData
				// Data acquisition parameters for this SCPI name. Result, trace and display
				// factories follow.
				StateFactoryDataAcq dataAcqState = new StateFactoryDataAcq(base.DataDictionary, ScpiName);

				stateFactoryManager.Add(dataAcqState, true);
				stateFactoryManager.Add(new StateFactoryResults(base.DataDictionary, this), true);
				stateFactoryManager.Add(new StateFactoryTrace(base.DataDictionary, m_MeasMode), true);
				stateFactoryManager.Add(new StateFactoryDisplay(ScpiName, _measAliasNode, m_MeasMode), true);
				// Created before the marker state factory, which receives it, and before
				// InitializeImmediateActionMarker, which initializes it.
				m_markerDataHandler = new MarkerDataHandler(12, base.DataDictionary, m_MeasMode);
				switch (m_MeasMode)
				{
					case MeasMode.WiMAXOFDMA:
						stateFactoryManager.Add(new StateFactoryMarker_WiMAX(m_markerDataHandler, base.DataDictionary), true);
						break;
					case MeasMode.GMSK:
					case MeasMode.EDGE:
						stateFactoryManager.Add(new StateFactoryMarker_GsmEdge(m_MeasMode, m_markerDataHandler, base.DataDictionary, _measAliasNode), true);
						break;
				}
				stateFactoryManager.Add(new PreselectorParamStateFactory(base.DataDictionary), true);
				stateFactoryManager.Add(new MicrowavePathStateFactory(base.DataDictionary), true);
				// Disposed only after every factory in this method has been added.
				stateFactoryManager.Dispose();
				#endregion
			}
			// code readability section (end)
		}

		/// <summary>
		/// Routes limit and reference edits to DoPostProcess, so the next pass re-checks limits
		/// without a new acquisition.
		/// </summary>
		private void InitializeDataObjectEventHandlers()
		{
			// Common event handler delegate for data object.
			m_DoPostProcess_Delegate = new EventHandler(DoPostProcess);

			// In common data objects.
			IEnumParameterArray powerRefArray = base.DataDictionary.SafeGet<IEnumParameterArray>("PvT_PowerRefArray");
			IEnumParameterArray timeRefArray = base.DataDictionary.SafeGet<IEnumParameterArray>("PvT_TimeRefArray");

			// Only entries 0 and 1 of the power and time reference arrays are watched. Edits to
			// later entries do not trigger post-processing.
			powerRefArray[0].ValueChanged += m_DoPostProcess_Delegate;
			powerRefArray[1].ValueChanged += m_DoPostProcess_Delegate;

			timeRefArray[0].ValueChanged += m_DoPostProcess_Delegate;
			timeRefArray[1].ValueChanged += m_DoPostProcess_Delegate;

			IDataObject refOffset = DicUtil.SafeBind(base.DataDictionary, "PvT_TimeRefOffset", typeof(ITimeParameter)) as ITimeParameter;
			refOffset.ValueChanged += m_DoPostProcess_Delegate;

			switch (m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					// Runs only in WiMAX mode. For each of the 12 regions it hooks 17 BS and 17 MS
					// array parameters, which is 34 subscriptions per region and 408 in total.
					// Each bound array must have at least m_maxNumOfRegions elements.
					for (int i = 0; i < m_maxNumOfRegions; i++)
					{
						(DicUtil.SafeBind(base.DataDictionary, "PvT_RegionStateArray_BS", typeof(IBooleanParameterArray)) as IBooleanParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
						(DicUtil.SafeBind(base.DataDictionary, "PvT_RegionStateArray_MS", typeof(IBooleanParameterArray)) as IBooleanParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
		
						(DicUtil.SafeBind(base.DataDictionary, "PvT_StartTimeArray_BS", typeof(ITimeParameterArray)) as ITimeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
						(DicUtil.SafeBind(base.DataDictionary, "PvT_StartTimeArray_MS", typeof(ITimeParameterArray)) as ITimeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
		
						(DicUtil.SafeBind(base.DataDictionary, "PvT_StopTimeArray_BS", typeof(ITimeParameterArray)) as ITimeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
						(DicUtil.SafeBind(base.DataDictionary, "PvT_StopTimeArray_MS", typeof(ITimeParameterArray)) as ITimeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
		
						(DicUtil.SafeBind(base.DataDictionary, "PvT_UpperFailConditionArray_BS", typeof(IEnumParameterArray)) as IEnumParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
						(DicUtil.SafeBind(base.DataDictionary, "PvT_UpperFailConditionArray_MS", typeof(IEnumParameterArray)) as IEnumParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
		
						(DicUtil.SafeBind(base.DataDictionary, "PvT_UpperAbsStartArray_BS", typeof(IAmplitudeParameterArray)) as IAmplitudeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
						(DicUtil.SafeBind(base.DataDictionary, "PvT_UpperAbsStartArray_MS", typeof(IAmplitudeParameterArray)) as IAmplitudeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
		
						(DicUtil.SafeBind(base.DataDictionary, "PvT_UpperAbsStopAutoArray_BS", typeof(IBooleanParameterArray)) as IBooleanParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
						(DicUtil.SafeBind(base.DataDictionary, "PvT_UpperAbsStopAutoArray_MS", typeof(IBooleanParameterArray)) as IBooleanParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
		
						(DicUtil.SafeBind(base.DataDictionary, "PvT_UpperAbsStopArray_BS", typeof(IAmplitudeParameterArray)) as IAmplitudeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
						(DicUtil.SafeBind(base.DataDictionary, "PvT_UpperAbsStopArray_MS", typeof(IAmplitudeParameterArray)) as IAmplitudeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
		
						(DicUtil.SafeBind(base.DataDictionary, "PvT_UpperRelStartArray_BS", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
						(DicUtil.SafeBind(base.DataDictionary, "PvT_UpperRelStartArray_MS", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
		
						(DicUtil.SafeBind(base.DataDictionary, "PvT_UpperRelStopAutoArray_BS", typeof(IBooleanParameterArray)) as IBooleanParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
						(DicUtil.SafeBind(base.DataDictionary, "PvT_UpperRelStopAutoArray_MS", typeof(IBooleanParameterArray)) as IBooleanParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
		
						(DicUtil.SafeBind(base.DataDictionary, "PvT_UpperRelStopArray_BS", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
						(DicUtil.SafeBind(base.DataDictionary, "PvT_UpperRelStopArray_MS", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
		
						(DicUtil.SafeBind(base.DataDictionary, "PvT_LowerFailConditionArray_BS", typeof(IEnumParameterArray)) as IEnumParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
						(DicUtil.SafeBind(base.DataDictionary, "PvT_LowerFailConditionArray_MS", typeof(IEnumParameterArray)) as IEnumParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
		
						(DicUtil.SafeBind(base.DataDictionary, "PvT_LowerAbsStartArray_BS", typeof(IAmplitudeParameterArray)) as IAmplitudeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
						(DicUtil.SafeBind(base.DataDictionary, "PvT_LowerAbsStartArray_MS", typeof(IAmplitudeParameterArray)) as IAmplitudeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
		
						(DicUtil.SafeBind(base.DataDictionary, "PvT_LowerAbsStopAutoArray_BS", typeof(IBooleanParameterArray)) as IBooleanParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
						(DicUtil.SafeBind(base.DataDictionary, "PvT_LowerAbsStopAutoArray_MS", typeof(IBooleanParameterArray)) as IBooleanParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
		
						(DicUtil.SafeBind(base.DataDictionary, "PvT_LowerAbsStopArray_BS", typeof(IAmplitudeParameterArray)) as IAmplitudeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
						(DicUtil.SafeBind(base.DataDictionary, "PvT_LowerAbsStopArray_MS", typeof(IAmplitudeParameterArray)) as IAmplitudeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
		
						(DicUtil.SafeBind(base.DataDictionary, "PvT_LowerRelStartArray_BS", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
						(DicUtil.SafeBind(base.DataDictionary, "PvT_LowerRelStartArray_MS", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
		
						(DicUtil.SafeBind(base.DataDictionary, "PvT_LowerRelStopAutoArray_BS", typeof(IBooleanParameterArray)) as IBooleanParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
						(DicUtil.SafeBind(base.DataDictionary, "PvT_LowerRelStopAutoArray_MS", typeof(IBooleanParameterArray)) as IBooleanParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
		
						(DicUtil.SafeBind(base.DataDictionary, "PvT_LowerRelStopArray_BS", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
						(DicUtil.SafeBind(base.DataDictionary, "PvT_LowerRelStopArray_MS", typeof(IRelativeAmplitudeParameterArray)) as IRelativeAmplitudeParameterArray)[i].ValueChanged += m_DoPostProcess_Delegate;
					}
					break;
			}
		}

		/// <summary>
		/// Marks the region limits as new and asks the state machine for a post-processing pass. If
		/// no fresh MAC result is pending and the last burst was valid, that pass runs the re-check
		/// branch of OnProcessResults.
		/// </summary>
		private void DoPostProcess(object sender,  EventArgs e)
		{
			if (m_newRegionLimits == false)
			{
				// The flag only ever goes from false to true here. OnProcessResults resets it
				// after a fresh result has been limit-checked with true.
				m_newRegionLimits = true;
			}
			SignalMeasControlEv(BriroDor.Application.MeasControlEv.StartPostProcess);
		}
		#endregion

		#region DR

		/// <summary>
		/// Registers every dependency info with the base resolver and then calls Init. Many infos
		/// bind the parameters created in CreateDataObjects, and the region package infos also
		/// receive the lists from CreateMembers.
		/// </summary>
		private void InitializeDR()
		{
			IDataContainer container = this as IDataContainer;
			IDataDictionary data = container.DataDictionary;

			// Add dependency resolver for each of Dependency Information.
			// The dependency factor and destination are represented by parameter list of each dependency information.
			Type[] CommonAttenDepInfos   = new Type[] { typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo), typeof(InternalPreampOnOffDepInfo) };
			Type[] NormalAttenDepInfos   = new Type[] { typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo), typeof(ElecAttenOnDepInfo) };
			Type[] MinClipAttenDepInfos  = new Type[] { typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo), typeof(PreAdjustForMinClipDepInfo) };
			Type[] IFGainStateDepInfos   = new Type[] { typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo) };

			IFrequencyParameter centerFrequency = DicUtil.SafeBind(data, "Center Frequency", typeof(IFrequencyParameter)) as IFrequencyParameter;
			IFrequencyParameter infoBandwidth   = DicUtil.SafeBind(data, "PVT_InfoBw", typeof(IFrequencyParameter)) as IFrequencyParameter;
			IBooleanParameter internalPreampOn  = DicUtil.SafeBind(data, "Internal Preamp", typeof(IBooleanParameter)) as IBooleanParameter;
			IRelativeAmplitudeParameter totalAtten = data.SafeGet<IRelativeAmplitudeParameter>("TotalAtten");
			IBooleanParameter ifGainAuto        = DicUtil.SafeBind(data, "IFGainAuto", typeof(IBooleanParameter)) as IBooleanParameter;
			IBooleanParameter ifGain            = DicUtil.SafeBind(data, "IFGain", typeof(IBooleanParameter)) as IBooleanParameter;

			// GMSK/EDGE add the GSM mode dependencies. Their trigger dependency set differs from
			// WiMAX and other modes only in the second flag, true versus false.
			switch (m_MeasMode)
			{
				case MeasMode.GMSK:
				case MeasMode.EDGE:
					GsmModeDepFactory.AddDeps(_dependencyResolver, data);
					TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, true, true, true);
					break;
				case MeasMode.WiMAXOFDMA:
				default:
					TriggerDepFactory.AddDeps(_dependencyResolver, DataDictionary, true, false, true, true);
					break;
			}

			// async worker threads don't know when a state operating on FR/IF board finished end so requires a lock on state object
			// in OnAsyncWorker to do a lock. _dependencyResolveris private in base so easier to set it here.
			_dependencyResolver.StateLock = Keysight.SA.Data.DataObject.SyncRoot;

			// Dependency info for Recall Event.
			this.DependencyResolver.Add(new RecallEventDepInfo(data));	// Rev 58153
			// Dependency info for Average Sate.

			_dependencyResolver.Add(new AvgStateDepInfo(data));
			// Dependency info for Average Number.
			_dependencyResolver.Add(new AvgNumberDepInfo(data));
			// Dependency info for Average Mode.
			_dependencyResolver.Add(new AvgModeDepInfo(data));
			// Dependency info for Average Type.
			_dependencyResolver.Add(new AvgTypeDepInfo(data, m_MeasMode));
			// Dependency info for center frequency.
			_dependencyResolver.Add(new CenterFrequencyDepInfo(data));
			// Frequency resolution scpi and keypad dialog
			_dependencyResolver.Add(new CFStepDepInfo(data));
			// Dependency info for center frequency step state.
			_dependencyResolver.Add(new CFStepAutoManDepInfo(data));

			switch (m_MeasMode)
			{
				case MeasMode.GMSK:
				case MeasMode.EDGE:						// Rev 25192
					// The burst-search amplitude delta gets a named instigation info. Its name is
					// added to the restart superiors below, so changing that delta counts as a
					// restart trigger.
					_dependencyResolver.Add(new InstigationDepInfo(
						data.SafeGet<IRelativeAmplitudeParameter>("PvT_BurstSearchAmplitudeDelta"),
						"PvT_BurstSearchAmplitudeDeltaDepInfo"));
					string[] restartSuperiors = new string[] { "PvT_BurstSearchAmplitudeDeltaDepInfo" };
					// The restart superiors combine three name lists: the PvT restart superior
					// types turned into names, the GSM restart info names, and the instigation
					// name above.
					restartSuperiors = DepInfoUtility.ConcatStringArrays(DepInfoUtility.ConvertTypeToStringArray(
						PvTRestartDepInfo.PvtRestartSuperiors)
						, GsmModeParamFactory.GsmRestartDepInfoNameList, restartSuperiors);
					_dependencyResolver.Add(new PvTRestartDepInfo(this, restartSuperiors));
					break;

				default:
					// Dependency info for PvT restart.
					_dependencyResolver.Add(new PvTRestartDepInfo(this));	// Rev 58153
					break;
			}

			// Dependency info for Info Bandwidth
			_dependencyResolver.Add(new IsBandZeroDepInfo(data, infoBandwidth, IFGainStateDepInfos));
			_dependencyResolver.Add(new InfoBWDepInfo(data));
			_dependencyResolver.Add(new InfoBWTypeDepInfo(data));
			_dependencyResolver.Add(new PreAdcFilterBwDepInfo(data));
			_dependencyResolver.Add(new PreAdcFilterOnOffDepInfo(data));

			// Dependency info for signal input.
			_dependencyResolver.Add(new RefOscDepInfo(data));
			_dependencyResolver.Add(new ExtFreqRefDepInfo(data));
			_dependencyResolver.Add(new SignalInputDepInfo(data));
			_dependencyResolver.Add(new InputCouplingDepInfo(data));
			_dependencyResolver.Add(new InternalPreampOnOffDepInfo(data));
			_dependencyResolver.Add(new InternalPreampBandDepInfo(data));

			// Dependency info for IF gain 
			_dependencyResolver.Add(new IfGainAutoManDepInfo(ifGainAuto));
			// IF gain state depends on IF gain auto, total attenuation, internal preamp, center
			// frequency and info bandwidth, all bound at the top of this method.
			_dependencyResolver.Add(new IfGainStateDepInfo(ifGain, ifGainAuto, totalAtten, internalPreampOn, centerFrequency, infoBandwidth));
			switch (m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					_dependencyResolver.Add(new IFGainForScpiDepInfo(data));
					break;
			}

			// Dependency info for Attenuation.
			AttenParamFactory.AddAttenDepInfos(data, _dependencyResolver, infoBandwidth,
											CommonAttenDepInfos, NormalAttenDepInfos);
			AttenParamFactory.AddPreAdjustAutoAttenDepInfos(data, _dependencyResolver, infoBandwidth);
			AttenParamFactory.AddAttenAbortAndRestartDepInfos(data, _dependencyResolver, this, true);

			// FE gain infos and their abort-and-restart info are added only when the platform
			// reports FE gain.
			if (IoUtils.FeGainAvailable())
			{
				FeGainStateFactory.AddFeGainDepInfo(base.DataDictionary, _dependencyResolver);
				FeGainStateFactory.AddFeGainAbortAndRestartDepInfo(base.DataDictionary, _dependencyResolver, this);
			}

			_dependencyResolver.Add(new ExtGainBtsDepInfo(base.DataDictionary));
			_dependencyResolver.Add(new ExtGainMsDepInfo(base.DataDictionary));
			// External gain changes for either BTS or MS abort and restart the measurement,
			// because both infos are listed as superiors of the restart info.
			_dependencyResolver.Add(new ExtGainAbortAndRestartDepInfo(this, true
				, new Type[] {typeof(ExtGainBtsDepInfo), typeof(ExtGainMsDepInfo)} ));

			// Dependency info for capture length.
			_dependencyResolver.Add(new CaptureNumFramesDepInfo(data));

			// Dependency info for Full Span.
			switch (m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					_dependencyResolver.Add(new BurstSyncDepInfo(data));
					break;
				case MeasMode.GMSK:
				case MeasMode.EDGE:
					_dependencyResolver.Add(new GsmBurstSyncDepInfo(data));
					_dependencyResolver.Add(new TimeSlotLengthDepInfo(data));
					_dependencyResolver.Add(new MaskRefPowerDepInfo(data));
					_dependencyResolver.Add(new MaskRefPowerAutoDepInfo(data));
					_dependencyResolver.Add(new LimitMaskTypeDepInfo(data));
					break;
			}
			_dependencyResolver.Add(new ThresholdTypeDepInfo(data));
			_dependencyResolver.Add(new ThresholdLvlDepInfo(data));
			_dependencyResolver.Add(new AbsAmplitudeThresholdLvlInputBufferDepInfo(data));
			_dependencyResolver.Add(new RelAmplitudeThresholdLvlInputBufferDepInfo(data));
			_dependencyResolver.Add(new BurstSlopeThresholdDepInfo(data));
			_dependencyResolver.Add(new BurstSlopeDetectPeriodDepInfo(data));

			_dependencyResolver.Add(new PointsInResultTraceDepInfo(data));

			_dependencyResolver.Add(new NoiseFloorDepInfo(data));
			_dependencyResolver.Add(new HWVideoDecimationDepInfo(data));
			// Dependency info for the Law Selection
			DepInfoBuilder depInfoBuilder;
			// WiMAX uses the WiMAX display dependency builder and every other mode uses the GSM
			// builder. Both add the display infos through the same AddDisplayDepInfos call.
			if (m_MeasMode == MeasMode.WiMAXOFDMA)
			{
				depInfoBuilder = new WimaxDepInfoBuilder(
					this.m_MeasMode, this._dependencyResolver, base.MeasurementInfo);
			}
			else
			{
				depInfoBuilder = new GsmDepInfoBuilder(
					this.m_MeasMode, this._dependencyResolver, base.MeasurementInfo);
			}
			depInfoBuilder.AddDisplayDepInfos(data);

			// Dependency info for Start / Stop Time.
			_dependencyResolver.Add(new StartTimeDepInfo(data));
			_dependencyResolver.Add(new StopTimeDepInfo(data));

			_dependencyResolver.Add(new LimitMaskStateDepInfo(data, m_MeasMode));
			_dependencyResolver.Add(new MaxHoldStateDepInfo(data, m_MeasMode));
			_dependencyResolver.Add(new MinHoldStateDepInfo(data, m_MeasMode));

			_dependencyResolver.Add(new MaxHoldTraceDepInfo(data));
			_dependencyResolver.Add(new MinHoldTraceDepInfo(data));

			// WiMAX gets per-region array and list infos for both BS and MS. GMSK/EDGE get the
			// upper and lower point-list mask infos.
			switch (m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					AddLimitMaskDepInfoForWimaxOfdma(data);
					break;
				case MeasMode.GMSK:
				case MeasMode.EDGE: 
					AddLimitMaskDepInfoForGsm(data);
					break;
			}

			_dependencyResolver.Add(new RadioDeviceDepInfo(data));

			// WiMAX packages its single list. GMSK/EDGE package four lists (main, GMSK, EDGE,
			// custom) with their own package infos; the other seven per-modulation lists get no
			// package info.
			switch (m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					_dependencyResolver.Add(new RegionLimitPackageDepInfo(m_RegionParameterList,
																		data,
																		m_maxNumOfRegions));
					break;	
				case MeasMode.GMSK:
				case MeasMode.EDGE: 
					_dependencyResolver.Add(new GsmRegionLimitPackageDepInfo(m_RegionParameterList,
																		data,
																		m_maxNumOfRegions,
																		m_MeasMode));

					_dependencyResolver.Add(new GmskRegionLimitPackageDepInfo(m_RegionParameterListForGmsk,
																		data,
																		m_maxNumOfRegions));
					
					_dependencyResolver.Add(new EdgeRegionLimitPackageDepInfo(m_RegionParameterListForEdge,
																		data,
																		m_maxNumOfRegions));
					
					_dependencyResolver.Add(new GsmCustomRegionLimitPackageDepInfo(m_RegionParameterListForCustom,
																		data,
																		m_maxNumOfRegions));
					break;
			}

			// The low-band switch bypass info is driven by preamp state, preamp band, center
			// frequency and info bandwidth.
			Type[] superiors = new Type[] { typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo)
					, typeof(CenterFrequencyDepInfo), typeof(InfoBWDepInfo) };

			MicrowavePathStateUtility.AddMACSpecificDepInfos(DependencyResolver
				 , this, null, true, true
				 , new LowBandSwitchBypassDepInfo(DataDictionary, superiors));

			// Init runs only after every Add in this method has completed.
			_dependencyResolver.Init();
		}

		/// <summary>
		/// Chooses which dictionary entries the device-state serializer saves and under which SCPI
		/// name. It must run after m_ResultsGenerator exists, because the serializer is initialized
		/// with it.
		/// </summary>
		private void InitializeMeasResultSerializer()
		{
			String[] deviceStateSuffix;
			String scpiName;

			// WiMAX saves per-region BS/MS limit arrays, references, thresholds and triggers. GMSK
			// saves GSM channel, burst, mask and trigger settings. Unknown modes save only center
			// frequency and info bandwidth.
			switch (m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					deviceStateSuffix = new String[] { 
						"Center Frequency", "Mechanical Atten", "Mechanical Atten Auto",
						"Electrical Atten State", "Electrical Atten",
						"PVT_LimitMaskState", "PVT_MaxHoldState", "PVT_MinHoldState",
						"Radio Device", "Average Number", "Average State", "Average Mode", "Average Type PvT",
						"PvT_CaptureNumFrames", "PvT_BurstSync",
						"PvT_RegionStateArray_BS", "PvT_RegionStateArray_MS",
						"PvT_StartTimeArray_BS",
						"PvT_StartTimeArray_MS",
						"PvT_StopTimeArray_BS",
						"PvT_StopTimeArray_MS",
						"PvT_UpperAbsStartArray_BS",
						"PvT_UpperAbsStartArray_MS",
						"PvT_UpperAbsStopArray_BS",
						"PvT_UpperAbsStopArray_MS",
						"PvT_UpperAbsStopAutoArray_BS",
						"PvT_UpperAbsStopAutoArray_MS",
						"PvT_UpperRelStartArray_BS",
						"PvT_UpperRelStartArray_MS",
						"PvT_UpperRelStopArray_BS",
						"PvT_UpperRelStopArray_MS",
						"PvT_UpperRelStopAutoArray_BS",
						"PvT_UpperRelStopAutoArray_MS",
						"PvT_UpperFailConditionArray_BS",
						"PvT_UpperFailConditionArray_MS",
						"PvT_LowerAbsStartArray_BS",
						"PvT_LowerAbsStartArray_MS",
						"PvT_LowerAbsStopArray_BS",
						"PvT_LowerAbsStopArray_MS",
						"PvT_LowerAbsStopAutoArray_BS",
						"PvT_LowerAbsStopAutoArray_MS",
						"PvT_LowerRelStartArray_BS",
						"PvT_LowerRelStartArray_MS",
						"PvT_LowerRelStopArray_BS",
						"PvT_LowerRelStopArray_MS",
						"PvT_LowerRelStopAutoArray_BS",
						"PvT_LowerRelStopAutoArray_MS",
						"PvT_LowerFailConditionArray_BS",
						"PvT_LowerFailConditionArray_MS",
						"PvT_PowerRefArray", "PvT_TimeRefArray",
						"PvT_ThresholdType", "PvT_AbsAmpThresholdInputBuffer", "PvT_RelAmpThresholdInputBuffer",
						"PvT_BurstSlopeThreshold", "PvT_BurstSlopeDetectPeriod", "PvT_TimeRefOffset",
						"IFGainAuto", "IFGain", "PVT_InfoBw", "PVT_IFFilterType", // For PvT, the IF Info BW and IF filter path are also needed for loading a state
						"TriggerSource", "Line Trigger Slope", "Line Trigger Delay", "Line Trigger Delay State",
						"External Array Trigger Level", "External Array Trigger Slope", "External Array Trigger Delay", "External Array Trigger Delay State",
						"RFBurst Trigger Level Abs", "RFBurst Trigger Level Rel", "RFBurst Trigger Level Type", "RFBurst Trigger Slope", "RFBurst Trigger Delay", "RFBurst Trigger Delay State",
						"Periodic Timer Period", "Periodic Timer Offset", "Periodic Timer Reset Offset Display", "Periodic Timer Sync Source", "Periodic Timer Trigger Delay", "Periodic Timer Trigger Delay State",
						"Automatic Trigger Time", "Automatic Trigger Time State",
						"Trigger Holdoff", "Trigger Holdoff State" };
					scpiName = "PVT";
					break;

				case MeasMode.GMSK:
					deviceStateSuffix = new String[] { 
						"ARFCN", "Center Frequency", 							// 1
						"TimeSlot", "TimeSlotStateOn", "BurstType", 			// 4
						"TSC", "TSCStateAutoDet",								// 6
						// atten
						"Mechanical Atten", "Mechanical Atten Auto",
						"Electrical Atten State", "Electrical Atten",
						"PVT_LimitMaskState", "PVT_MaxHoldState", "PVT_MinHoldState",
						"RadioBand", 											// 11
						"Radio Device",											// PVT
						"BTSType",												// 12
						"FreqHoppingOn", "Carrier",								// 14
						"PwrCtrlLvl", "PwrCtrlLvlStateAutorange",				// 16
						"BurstAlign",											// 17
						"CarrierBandpassFilter", "CarrierBandpassFilterAuto",	// 19
						"RFSyncDelay", "BurstSearchThreshold",					// 21
						"Average Number", "Average State", "Average Mode", "Average Type PvT",
						"Burst Sync",											// 26
						"IFGain", "IFGainAuto",									// 28
						"PvT_CaptureNumFrames",
						"PvT_LimitTest", "PvT_LimitMaskType",					// 31
						"PvT_TimeSlotLength",									// 32
						"PvT_MaskRefPowerType",									// 33
						"PvT_SlotMarginTime",									// For Interlayer Interference. Updated 2008 09 24.
						"PVT_InfoBw", "PVT_IFFilterType", // For PvT, the IF Info BW and IF filter path are also needed for loading a state
						"TriggerSource", "Line Trigger Slope", "Line Trigger Delay", "Line Trigger Delay State",
						"External Array Trigger Level", "External Array Trigger Slope", "External Array Trigger Delay", "External Array Trigger Delay State",
						"RFBurst Trigger Level Abs", "RFBurst Trigger Level Rel", "RFBurst Trigger Level Type", "RFBurst Trigger Slope", "RFBurst Trigger Delay", "RFBurst Trigger Delay State",
						"Periodic Timer Period", "Periodic Timer Offset", "Periodic Timer Reset Offset Display", "Periodic Timer Sync Source", "Periodic Timer Trigger Delay", "Periodic Timer Trigger Delay State",
						"Automatic Trigger Time", "Automatic Trigger Time State",
						"Trigger Holdoff", "Trigger Holdoff State", "Trigger Holdoff Type" };
					scpiName = "PVT";
					break;

				case MeasMode.EDGE:
					IDataContainer container = this as IDataContainer;
					IDataDictionary data = container.DataDictionary;
					// Reads the platform table straight from the dictionary. If the table is
					// missing or has no EdgeEvoLicense key, EDGE uses the same entry list as GMSK.
					Hashtable platformInformation = data["PlatformDatabase"] as Hashtable;
					if (platformInformation != null && platformInformation.ContainsKey("EdgeEvoLicense"))
					{
						// With the license flag true, the list also holds the mask reference power
						// settings, the four useful-part QAM limits and the modulation scheme
						// settings.
						if ((bool)platformInformation["EdgeEvoLicense"])
						{
							deviceStateSuffix = new String[] { 
							"ARFCN", "Center Frequency", 							// 1
							"TimeSlot", "TimeSlotStateOn", "BurstType", 			// 4
							"TSC", "TSCStateAutoDet",								// 6
							// atten
							"Mechanical Atten", "Mechanical Atten Auto",
							"Electrical Atten State", "Electrical Atten",
							"PVT_LimitMaskState", "PVT_MaxHoldState", "PVT_MinHoldState",
							"RadioBand", 											// 11
							"Radio Device",											// PVT
							"BTSType",												// 12
							"FreqHoppingOn", "Carrier",								// 14
							"PwrCtrlLvl", "PwrCtrlLvlStateAutorange",				// 16
							"BurstAlign",											// 17
							"CarrierBandpassFilter", "CarrierBandpassFilterAuto",	// 19
							"RFSyncDelay", "BurstSearchThreshold",					// 21
							"Average Number", "Average State", "Average Mode", "Average Type PvT",
							"Burst Sync",											// 26
							"IFGain", "IFGainAuto",									// 28
							"PvT_CaptureNumFrames",
							"PvT_LimitTest", "PvT_LimitMaskType",					// 31
							"PvT_TimeSlotLength",									// 32
							"PvT_MaskRefPower", "PvT_MaskRefPowerAuto", "PvT_MaskRefPowerType",			// 35
							"PvT_MaskRefOffset",									// 36
							"PvT_UsefulPartRelLimitMaskForNbQam16", "PvT_UsefulPartRelLimitMaskForNbQam32",
							"PvT_UsefulPartRelLimitMaskForHbQam16", "PvT_UsefulPartRelLimitMaskForHbQam32",	// 40
							"PvT_SlotMarginTime",									// For Interlayer Interference. Updated 2008 09 24.
							"PVT_InfoBw", "PVT_IFFilterType", // For PvT, the IF Info BW and IF filter path are also needed for loading a state
							"TriggerSource", "Line Trigger Slope", "Line Trigger Delay", "Line Trigger Delay State",
							"External Array Trigger Level", "External Array Trigger Slope", "External Array Trigger Delay", "External Array Trigger Delay State",
							"RFBurst Trigger Level Abs", "RFBurst Trigger Level Rel", "RFBurst Trigger Level Type", "RFBurst Trigger Slope", "RFBurst Trigger Delay", "RFBurst Trigger Delay State",
							"Periodic Timer Period", "Periodic Timer Offset", "Periodic Timer Reset Offset Display", "Periodic Timer Sync Source", "Periodic Timer Trigger Delay", "Periodic Timer Trigger Delay State",
							"Automatic Trigger Time", "Automatic Trigger Time State",
							"Trigger Holdoff", "Trigger Holdoff State", "Trigger Holdoff Type",			// 50
							"ModScheme", "ModSchemeAuto", "ModSchemeHsr", "ModSchemeHsrAuto",
							"ManualMethod", "TanAqpskAlpha", "AqpskScpir", "AqpskAutoDet"};				// 58
						}
						else
						{
							deviceStateSuffix = new String[] { 
						"ARFCN", "Center Frequency", 							// 1
						"TimeSlot", "TimeSlotStateOn", "BurstType", 			// 4
						"TSC", "TSCStateAutoDet",								// 6
						// atten
						"Mechanical Atten", "Mechanical Atten Auto",
						"Electrical Atten State", "Electrical Atten",
						"PVT_LimitMaskState", "PVT_MaxHoldState", "PVT_MinHoldState",
						"RadioBand", 											// 11
						"Radio Device",											// PVT
						"BTSType",												// 12
						"FreqHoppingOn", "Carrier",								// 14
						"PwrCtrlLvl", "PwrCtrlLvlStateAutorange",				// 16
						"BurstAlign",											// 17
						"CarrierBandpassFilter", "CarrierBandpassFilterAuto",	// 19
						"RFSyncDelay", "BurstSearchThreshold",					// 21
						"Average Number", "Average State", "Average Mode", "Average Type PvT",
						"Burst Sync",											// 26
						"IFGain", "IFGainAuto",									// 28
						"PvT_CaptureNumFrames",
						"PvT_LimitTest", "PvT_LimitMaskType",					// 31
						"PvT_TimeSlotLength",									// 32
						"PvT_MaskRefPowerType",									// 33
						"PvT_SlotMarginTime",									// For Interlayer Interference. Updated 2008 09 24.
						"PVT_InfoBw", "PVT_IFFilterType", // For PvT, the IF Info BW and IF filter path are also needed for loading a state
						"TriggerSource", "Line Trigger Slope", "Line Trigger Delay", "Line Trigger Delay State",
						"External Array Trigger Level", "External Array Trigger Slope", "External Array Trigger Delay", "External Array Trigger Delay State",
						"RFBurst Trigger Level Abs", "RFBurst Trigger Level Rel", "RFBurst Trigger Level Type", "RFBurst Trigger Slope", "RFBurst Trigger Delay", "RFBurst Trigger Delay State",
						"Periodic Timer Period", "Periodic Timer Offset", "Periodic Timer Reset Offset Display", "Periodic Timer Sync Source", "Periodic Timer Trigger Delay", "Periodic Timer Trigger Delay State",
						"Automatic Trigger Time", "Automatic Trigger Time State",
						"Trigger Holdoff", "Trigger Holdoff State", "Trigger Holdoff Type" };
						}
					}
					else
					{
						deviceStateSuffix = new String[] { 
						"ARFCN", "Center Frequency", 							// 1
						"TimeSlot", "TimeSlotStateOn", "BurstType", 			// 4
						"TSC", "TSCStateAutoDet",								// 6
						// atten
						"Mechanical Atten", "Mechanical Atten Auto",
						"Electrical Atten State", "Electrical Atten",
						"PVT_LimitMaskState", "PVT_MaxHoldState", "PVT_MinHoldState",
						"RadioBand", 											// 11
						"Radio Device",											// PVT
						"BTSType",												// 12
						"FreqHoppingOn", "Carrier",								// 14
						"PwrCtrlLvl", "PwrCtrlLvlStateAutorange",				// 16
						"BurstAlign",											// 17
						"CarrierBandpassFilter", "CarrierBandpassFilterAuto",	// 19
						"RFSyncDelay", "BurstSearchThreshold",					// 21
						"Average Number", "Average State", "Average Mode", "Average Type PvT",
						"Burst Sync",											// 26
						"IFGain", "IFGainAuto",									// 28
						"PvT_CaptureNumFrames",
						"PvT_LimitTest", "PvT_LimitMaskType",					// 31
						"PvT_TimeSlotLength",									// 32
						"PvT_MaskRefPowerType",									// 33
						"PvT_SlotMarginTime",									// For Interlayer Interference. Updated 2008 09 24.
						"PVT_InfoBw", "PVT_IFFilterType", // For PvT, the IF Info BW and IF filter path are also needed for loading a state
						"TriggerSource", "Line Trigger Slope", "Line Trigger Delay", "Line Trigger Delay State",
						"External Array Trigger Level", "External Array Trigger Slope", "External Array Trigger Delay", "External Array Trigger Delay State",
						"RFBurst Trigger Level Abs", "RFBurst Trigger Level Rel", "RFBurst Trigger Level Type", "RFBurst Trigger Slope", "RFBurst Trigger Delay", "RFBurst Trigger Delay State",
						"Periodic Timer Period", "Periodic Timer Offset", "Periodic Timer Reset Offset Display", "Periodic Timer Sync Source", "Periodic Timer Trigger Delay", "Periodic Timer Trigger Delay State",
						"Automatic Trigger Time", "Automatic Trigger Time State",
						"Trigger Holdoff", "Trigger Holdoff State", "Trigger Holdoff Type" };
					}
					// EDGE states are written under EPVT. Every other mode uses PVT.
					scpiName = "EPVT";
					break;

				default:
					deviceStateSuffix = new String[] { "Center Frequency", "PVT_InfoBw" };
					scpiName = "PVT";
					break;
			}

			// The serializer gets SyncRoot, so saving and result processing take the same lock.
			m_xsb = new PvTMeasurementResultSerializer(SyncRoot,
				 deviceStateSuffix, (DataDictionary)base.DataDictionary, 
				base.ParentApplication.ApplicationInfo.ScpiName, scpiName, m_MeasMode);

			m_xsb.Initialize(m_ResultsGenerator);

			// Registered as the serializer for the device data container type.
			base.DataSerializers.Add(DataContainerType.Device, m_xsb);	// 64
		}

		/// <summary>
		/// Adds 68 infos for WiMAX. Each of 17 region properties gets a BS array, an MS array, a BS
		/// list and an MS list info.
		/// </summary>
		private void AddLimitMaskDepInfoForWimaxOfdma(IDataDictionary data)
		{
			// Set Dependencies for Array Parameters.
			_dependencyResolver.Add(new RegionStateArrayDepInfo_BS(data));
			_dependencyResolver.Add(new RegionStateArrayDepInfo_MS(data));
			_dependencyResolver.Add(new RegionStateListDepInfo_BS(data));
			_dependencyResolver.Add(new RegionStateListDepInfo_MS(data));

			_dependencyResolver.Add(new RegionStartTimeArrayDepInfo_BS(data));
			_dependencyResolver.Add(new RegionStartTimeArrayDepInfo_MS(data));
			_dependencyResolver.Add(new RegionStartTimeListDepInfo_BS(data));
			_dependencyResolver.Add(new RegionStartTimeListDepInfo_MS(data));

			_dependencyResolver.Add(new RegionStopTimeArrayDepInfo_BS(data));
			_dependencyResolver.Add(new RegionStopTimeArrayDepInfo_MS(data));
			_dependencyResolver.Add(new RegionStopTimeListDepInfo_BS(data));
			_dependencyResolver.Add(new RegionStopTimeListDepInfo_MS(data));

			_dependencyResolver.Add(new RegionUpperFailConditionArrayDepInfo_BS(data));
			_dependencyResolver.Add(new RegionUpperFailConditionArrayDepInfo_MS(data));
			_dependencyResolver.Add(new RegionUpperFailConditionListDepInfo_BS(data));
			_dependencyResolver.Add(new RegionUpperFailConditionListDepInfo_MS(data));

			_dependencyResolver.Add(new RegionUpperAbsStartArrayDepInfo_BS(data));
			_dependencyResolver.Add(new RegionUpperAbsStartArrayDepInfo_MS(data));
			_dependencyResolver.Add(new RegionUpperAbsStartListDepInfo_BS(data));
			_dependencyResolver.Add(new RegionUpperAbsStartListDepInfo_MS(data));

			_dependencyResolver.Add(new RegionUpperAbsStopAutoArrayDepInfo_BS(data));
			_dependencyResolver.Add(new RegionUpperAbsStopAutoArrayDepInfo_MS(data));
			_dependencyResolver.Add(new RegionUpperAbsStopAutoListDepInfo_BS(data));
			_dependencyResolver.Add(new RegionUpperAbsStopAutoListDepInfo_MS(data));

			_dependencyResolver.Add(new RegionUpperAbsStopArrayDepInfo_BS(data));
			_dependencyResolver.Add(new RegionUpperAbsStopArrayDepInfo_MS(data));
			_dependencyResolver.Add(new RegionUpperAbsStopListDepInfo_BS(data));
			_dependencyResolver.Add(new RegionUpperAbsStopListDepInfo_MS(data));

			_dependencyResolver.Add(new RegionUpperRelStartArrayDepInfo_BS(data));
			_dependencyResolver.Add(new RegionUpperRelStartArrayDepInfo_MS(data));
			_dependencyResolver.Add(new RegionUpperRelStartListDepInfo_BS(data));
			_dependencyResolver.Add(new RegionUpperRelStartListDepInfo_MS(data));

			_dependencyResolver.Add(new RegionUpperRelStopAutoArrayDepInfo_BS(data));
			_dependencyResolver.Add(new RegionUpperRelStopAutoArrayDepInfo_MS(data));
			_dependencyResolver.Add(new RegionUpperRelStopAutoListDepInfo_BS(data));
			_dependencyResolver.Add(new RegionUpperRelStopAutoListDepInfo_MS(data));

			_dependencyResolver.Add(new RegionUpperRelStopArrayDepInfo_BS(data));
			_dependencyResolver.Add(new RegionUpperRelStopArrayDepInfo_MS(data));
			_dependencyResolver.Add(new RegionUpperRelStopListDepInfo_BS(data));
			_dependencyResolver.Add(new RegionUpperRelStopListDepInfo_MS(data));

			_dependencyResolver.Add(new RegionLowerFailConditionArrayDepInfo_BS(data));
			_dependencyResolver.Add(new RegionLowerFailConditionArrayDepInfo_MS(data));
			_dependencyResolver.Add(new RegionLowerFailConditionListDepInfo_BS(data));
			_dependencyResolver.Add(new RegionLowerFailConditionListDepInfo_MS(data));

			_dependencyResolver.Add(new RegionLowerAbsStartArrayDepInfo_BS(data));
			_dependencyResolver.Add(new RegionLowerAbsStartArrayDepInfo_MS(data));
			_dependencyResolver.Add(new RegionLowerAbsStartListDepInfo_BS(data));
			_dependencyResolver.Add(new RegionLowerAbsStartListDepInfo_MS(data));

			_dependencyResolver.Add(new RegionLowerAbsStopAutoArrayDepInfo_BS(data));
			_dependencyResolver.Add(new RegionLowerAbsStopAutoArrayDepInfo_MS(data));
			_dependencyResolver.Add(new RegionLowerAbsStopAutoListDepInfo_BS(data));
			_dependencyResolver.Add(new RegionLowerAbsStopAutoListDepInfo_MS(data));

			_dependencyResolver.Add(new RegionLowerAbsStopArrayDepInfo_BS(data));
			_dependencyResolver.Add(new RegionLowerAbsStopArrayDepInfo_MS(data));
			_dependencyResolver.Add(new RegionLowerAbsStopListDepInfo_BS(data));
			_dependencyResolver.Add(new RegionLowerAbsStopListDepInfo_MS(data));

			_dependencyResolver.Add(new RegionLowerRelStartArrayDepInfo_BS(data));
			_dependencyResolver.Add(new RegionLowerRelStartArrayDepInfo_MS(data));
			_dependencyResolver.Add(new RegionLowerRelStartListDepInfo_BS(data));
			_dependencyResolver.Add(new RegionLowerRelStartListDepInfo_MS(data));

			_dependencyResolver.Add(new RegionLowerRelStopAutoArrayDepInfo_BS(data));
			_dependencyResolver.Add(new RegionLowerRelStopAutoArrayDepInfo_MS(data));
			_dependencyResolver.Add(new RegionLowerRelStopAutoListDepInfo_BS(data));
			_dependencyResolver.Add(new RegionLowerRelStopAutoListDepInfo_MS(data));

			_dependencyResolver.Add(new RegionLowerRelStopArrayDepInfo_BS(data));
			_dependencyResolver.Add(new RegionLowerRelStopArrayDepInfo_MS(data));
			_dependencyResolver.Add(new RegionLowerRelStopListDepInfo_BS(data));
			_dependencyResolver.Add(new RegionLowerRelStopListDepInfo_MS(data));
		}

		/// <summary>
		/// Adds, for the upper and lower mask separately: the time-point list, the point count, and
		/// the absolute and relative amplitude array and list infos.
		/// </summary>
		private void AddLimitMaskDepInfoForGsm(IDataDictionary data)
		{
			_dependencyResolver.Add(new LowerMaskTimePointsListDepInfo(data));
			_dependencyResolver.Add(new LowerMaskPointsDepInfo(data));

			_dependencyResolver.Add(new LowerMaskAbsAmpArrayDepInfo(data));
			_dependencyResolver.Add(new LowerMaskAbsAmpListDepInfo(data));

			_dependencyResolver.Add(new LowerMaskRelAmpArrayDepInfo(data));
			_dependencyResolver.Add(new LowerMaskRelAmpListDepInfo(data));

			_dependencyResolver.Add(new UpperMaskTimePointsListDepInfo(data));
			_dependencyResolver.Add(new UpperMaskPointsDepInfo(data));

			_dependencyResolver.Add(new UpperMaskAbsAmpArrayDepInfo(data));
			_dependencyResolver.Add(new UpperMaskAbsAmpListDepInfo(data));

			_dependencyResolver.Add(new UpperMaskRelAmpArrayDepInfo(data));
			_dependencyResolver.Add(new UpperMaskRelAmpListDepInfo(data));
		}
		#endregion

		#region event handler
		/// <summary>
		/// Connects dictionary events to abort-and-restart, WiMAX preset re-application, autoscale
		/// and post-processing handlers. It needs CreateDataObjects and CreateMembers to have run.
		/// </summary>
		private void InitializeEvents()
		{
			IEnumParameter<RadioDevice> radioDeviceParam = base.DataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
			// Radio Device changes re-apply presets and restart in WiMAX, and simply restart in
			// other modes; see Device_Changed.
			radioDeviceParam.ValueChanged += new EventHandler(Device_Changed);

			switch (m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					m_radioStandard = base.DataDictionary["WimaxOfdmaRadioStd"] as IEnumParameter;
					m_presetProfileWimaxOfdmaIeee802_16e2005 = base.DataDictionary["WimaxOfdmaPredefY05"] as IEnumParameter;
					m_presetProfileWimaxOfdmaWibro = base.DataDictionary["WimaxOfdmaPredefWiBro"] as IEnumParameter;

					ITimeParameter frameDurationParam = base.DataDictionary.SafeGet<ITimeParameter>("WimaxOfdmaFrameDuration");
					IDoubleParameter whlParam = base.DataDictionary.SafeGet<IDoubleParameter>("WimaxOfdmaDownlinkRatio");

					// Both profile selectors subscribe to ValueChanged and DataTouched. Frame
					// duration and downlink ratio subscribe only to ValueChanged. All of them
					// re-apply presets and restart.
					m_presetProfileWimaxOfdmaIeee802_16e2005.ValueChanged += new EventHandler(RadioStandard_ValueChanged);
					m_presetProfileWimaxOfdmaIeee802_16e2005.DataTouched += new EventHandler(RadioStandard_ValueChanged);
					m_presetProfileWimaxOfdmaWibro.ValueChanged += new EventHandler(RadioStandard_ValueChanged);
					m_presetProfileWimaxOfdmaWibro.DataTouched += new EventHandler(RadioStandard_ValueChanged);
					frameDurationParam.ValueChanged += new EventHandler(RadioStandard_ValueChanged);
					whlParam.ValueChanged += new EventHandler(RadioStandard_ValueChanged);
					break;

				default:
					m_radioStandard = null;
					break;
			}

			if (m_radioStandard != null)
			{
				m_radioStandard.ValueChanged += new EventHandler(RadioStandard_ValueChanged);
				if (m_MeasMode != MeasMode.WiMAXOFDMA)
				{
					m_radioStandard.DataTouched += new EventHandler(RadioStandard_ValueChanged);
				}
			}

			// A single handler instance is shared by every restart source below.
			EventHandler AbortAndRestartHandler = new EventHandler(DoAbortAndRestart);
			// This event is reached through the type, so the subscription is on a static event and
			// refers to this instance.
			AttenParamFactory.RestartAttenParameterValueChanged += AbortAndRestartHandler;
			AttenParamFactory.InitializeEvents(this);	// Initialize AttenParamFactory.

			// Additional ones for PvT.
			IEnumParameter RFSignalInputSelection = base.DataDictionary.SafeGet<IEnumParameter>("RF Signal Input");
			RFSignalInputSelection.ValueChanged += AbortAndRestartHandler;

			IEnumParameter inputCoupling = base.DataDictionary.SafeGet<IEnumParameter>("Input Coupling");
			inputCoupling.ValueChanged += AbortAndRestartHandler;

			IEnumParameter referenceOscillator = base.DataDictionary.SafeGet<IEnumParameter>("Reference Oscillator");
			referenceOscillator.ValueChanged += AbortAndRestartHandler;

			// Diagnostic acquisition updates also restart the measurement.
			m_diagDataAcqEventHandlers.UpdateDiagAcqData += AbortAndRestartHandler;

			switch (m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					IFrequencyParameter wimaxOfdmaNominalBW			= base.DataDictionary.SafeGet<IFrequencyParameter>("WimaxOfdmaNominalBW");

					IListParameter wimaxOfdmaBwRatioFraction		= base.DataDictionary.SafeGet<IListParameter>("WimaxOfdmaBwRatioFraction");
					IListParameter wimaxOfdmaGuardIntervalFraction	= base.DataDictionary.SafeGet<IListParameter>("WimaxOfdmaGuardIntervalFraction");
					IIntParameter  wimaxOfdmaFFTSize				= base.DataDictionary.SafeGet<IIntParameter> ("WimaxOfdmaFFTSize");

					// WiMAX signal structure parameters (nominal bandwidth, bandwidth ratio, guard
					// interval, FFT size) restart the measurement.
					wimaxOfdmaNominalBW.ValueChanged				+= AbortAndRestartHandler;

					wimaxOfdmaBwRatioFraction.ValueChanged			+= AbortAndRestartHandler;
					wimaxOfdmaGuardIntervalFraction.ValueChanged	+= AbortAndRestartHandler;
					wimaxOfdmaFFTSize.ValueChanged					+= AbortAndRestartHandler;
					break;

				case MeasMode.GMSK:
				case MeasMode.EDGE:
					IIntParameter firstBurstStartPointPW = base.DataDictionary.SafeGet<IIntParameter>("PVT_FirstBurstStartPoint");
					// Only requests an autoscale, without restarting. The parameter is
					// null-checked because it may be absent.
					if (firstBurstStartPointPW != null)
					{
						firstBurstStartPointPW.ValueChanged += new EventHandler(OnFirstBurstStartPointChanged);
					}

					IEnumParameter optAttenMinClip = 
						base.DataDictionary.SafeGet<IEnumParameter>(
						"Optimize Mechanical Atten Range");
					if (optAttenMinClip != null)
					{
						// Touching the min-clip optimization selector runs
						// optAttenMinClip_DataTouched, which forces auto attenuation and restarts.
						optAttenMinClip.DataTouched += new EventHandler(optAttenMinClip_DataTouched);
					}
					break;
			}

			// Frequency Change Events
			IFrequencyParameter centerfrequency = base.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
			IFrequencyParameter infoBandwidth = base.DataDictionary.SafeGet<IFrequencyParameter>("PVT_InfoBw");
			// The base class watches center frequency and info bandwidth for frequency change
			// handling.
			base.SubscribeToFrequencyChangeEvents(centerfrequency, infoBandwidth);
		}
		#endregion

		#region data processing

		/// <summary>
		/// Initializes the marker handler, then builds immediate-action marker SCPI under the main
		/// name and every alias name. The first argument is true only for GMSK and EDGE.
		/// </summary>
		private void InitializeImmediateActionMarker()
		{
			m_markerDataHandler.Initialize();

			ImmediateActionMarkerScpi immediateActionMarkerScpi
				= new ImmediateActionMarkerScpi(
				(m_MeasMode==MeasMode.GMSK || m_MeasMode==MeasMode.EDGE)
				, m_markerDataHandler
				, base.DataDictionary, base.InterfaceDictionary, base.ScpiExtender);
			immediateActionMarkerScpi.CreateScpi(ScpiName);
			immediateActionMarkerScpi.CreateScpi(ScpiAliasNames);
		}

		#endregion

		#region MAC

		/// <summary>
		/// Creates the MAC objects and everything built on them. It must be called after
		/// construction and before the first setup, because OnSetup, OnAcquisition and
		/// OnProcessResults use the fields created here.
		/// </summary>
		public void ConstructRelationWithMac(string appName)
		{
			// Construct relation with MAC
			MAC.MacFactory factory = BriroDor.MAC.MacMetaFactory.Create();
			switch (m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					m_MacMeas					= (MAC.PvT)factory.CreateMeasurement("BriroDor.MAC.PvT", appName, "MeasScience");
					break;
				case MeasMode.GMSK:
					m_MacMeas					= (MAC.PvT)factory.CreateMeasurement("BriroDor.MAC.GmskEdgePvT", appName, "MeasScience");
					break;
				case MeasMode.EDGE:
					// EDGE appends EDGE to the application name for the MAC measurement only. The
					// acquisition handlers below still use the plain name.
					string appName2 = appName + "EDGE";
					m_MacMeas					= (MAC.PvT)factory.CreateMeasurement("BriroDor.MAC.GmskEdgePvT", appName2, "MeasScience");
					break;
			}

			// The array manager observer is attached before sizing limits and subscriptions, and
			// before the MAC is initialized below.
			m_MacMeas.AddParentArrayManagerObserver(base.ArrayManagerObserver);
			m_MacMeas.MaxAcqPoints = ACQ_POINTS_MEM_LIMIT;
			m_MacMeas.MaxPointsAfterDecimation = TRACE_POINTS_MEM_LIMIT;

			// Subscribe to MAC completion event
			m_MacMeas.Completed += OnMacCompleted;

			// getting the Physics server Url
			IPhysicsRequestFactories physRequest = InstrumentServiceProvider.GetService<IPhysicsRequestFactories>();

			m_MacMeas.PhysicsServerLocation = physRequest.HostName;
			// The condition covers every mode that creates a MAC measurement above. Handlers that
			// are not created stay null, and the null checks below allow for that.
			if (m_MeasMode == MeasMode.GMSK || m_MeasMode == MeasMode.EDGE || m_MeasMode == MeasMode.WiMAXOFDMA)
			{
				_commonIqAcq = factory.CreateSyncMeasurement("BriroDor.MAC.IQAcqHandler", appName, "MeasScience", physRequest.HostName) as IMacSyncEngine;
				_commonSweptAcq = factory.CreateSyncMeasurement("BriroDor.MAC.SASweepAcqHandler", appName, "MeasScience", physRequest.HostName) as IMacSyncEngine;
			}
			if (_commonSweptAcq != null)
			{
				_commonSweptAcq.AddParentArrayManagerObserver(base.ArrayManagerObserver);
			}
			if (_commonIqAcq != null)
			{
				_commonIqAcq.AddParentArrayManagerObserver(base.ArrayManagerObserver);
			}

			// SetupMac gets the MAC measurement and both acquisition handlers, so it must follow
			// their creation.
			m_SetupMac = new SetupMac(m_MeasMode, m_MacMeas, _commonSweptAcq, _commonIqAcq, base.DataDictionary, this._parentApp);

			 // The generator gets the MAC, the region count, the trace point ceiling and both
			 // array managers.
			 m_ResultsGenerator = new ResultsGenerator(m_MacMeas, base.DataDictionary, 
				_parentApp, _statusBitsManager, m_maxNumOfRegions, m_MeasMode, TRACE_POINTS_MEM_LIMIT
				, (IArrayManagerMeas<double>)base.GetArrayManagerMeas<double>()
				, (IArrayManagerMeas<float>)base.GetArrayManagerMeas<float>());

			// Must follow the generator's creation, because the serializer is initialized with it.
			InitializeMeasResultSerializer();

			// Attach the bebop server.
			switch (m_MeasMode)
			{
				case MeasMode.GMSK:
				case MeasMode.EDGE:
				{
					MAC.GmskEdgePvT GmskEdgePvT = m_MacMeas as MAC.GmskEdgePvT;
					// GSM modes need the Bebop server on the MAC object before Initialize.
					GmskEdgePvT.BebopServer = InstrumentServiceProvider.GetService<IBebopServer>();
				}
				break;
			}

			// set the platform database so let Mac knows what to do when platform does not have some hardware.
			m_MacMeas.PlatformDatabase = base.DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			m_MacMeas.Initialize(null);

			// Created after the MAC is initialized. The RF range operation is added only when the
			// platform supports input power ranging.
			m_setupAssistant = new SetupAssistant(this, m_MacMeas);
			
			if (IoUtils.RFInputPowerRangingAvailable)
			{
				
				m_setupAssistant.AddOperation(new RFInputPowerRangeAssignOperation());
			}
		}

		/// <summary>
		/// Setup order: push parameters to the MAC, run the assistant operations, then MAC Setup.
		/// MemoryLimitCheck then reads the acquisition time and sample interval that Setup
		/// produced, and may shorten the time.
		/// </summary>
		protected override void OnSetup()
		{
			// Exceptions from parameter setup are logged, not thrown, so setup continues to the
			// assistant and MAC Setup.
			SetupMacParametersOnSetup();
			m_setupAssistant.Run();
			m_MacMeas.Setup();

			// Check the acquisition memory limit.
			MemoryLimitCheck();

			// Count checking
			switch (m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					// WiMAX clears previous results on every setup. GSM instead checks whether the
					// selected slot can be found in the captured frames.
					m_ResultsGenerator.ClearResults();
					break;

				case MeasMode.GMSK:
				case MeasMode.EDGE:
					// See (Sleuth2QC00020146).
					IDataContainer container = this as IDataContainer;
					IDataDictionary data = container.DataDictionary;
			
					IIntParameter captureNumFrames = data.SafeGet<IIntParameter>("PvT_CaptureNumFrames");
					IIntParameter timeSlot         = data.SafeGet<IIntParameter>("TimeSlot");
					IBooleanParameter timeSlotState = data.SafeGet<IBooleanParameter>("TimeSlotStateOn");

					// Warns when the selected time slot is not below the captured frame count. For
					// example, TimeSlot 5 with 3 captured frames posts a message with the value 6.
					// The setup is not blocked.
					if (timeSlotState.Value == true && timeSlot.Value >= captureNumFrames.Value)
					{
						// A slot at its maximum value gets the other message, still with slot plus
						// one.
						if (timeSlot.Value != timeSlot.MaxValue)
						{
							// Warns CaptureNumFrames change
							m_messageService.PostErrorMsg(ScpiStatusNumber.IllegalParameterValue,
								ApplicationResourceHelper.GetResourceManager(ResourceCatalog.CommonResources.PVT_BURST_SEARCH_FIND_ADV_MSG),
								ResourceCatalog.CommonResources.PVT_BURST_SEARCH_FIND_ADV_MSG,
								(timeSlot.Value + 1));
						}
						else
						{
							m_messageService.PostErrorMsg(ScpiStatusNumber.IllegalParameterValue,
								ApplicationResourceHelper.GetResourceManager(ResourceCatalog.CommonResources.PVT_BURST_SEARCH_MAX_MSG),
								ResourceCatalog.CommonResources.PVT_BURST_SEARCH_MAX_MSG,
								(timeSlot.Value + 1));
						}
					}
					break;
			}

			// Max/min hold traces are reset and an autoscale is requested for the first valid
			// result of the new setup.
			m_ResultsGenerator.InitializeMaxMinHoldTrace();
			m_isAutoScaleNeeded = true;
		}

		protected override void OnReady()
		{
		}

		/// <summary>
		/// Starts a capture-only execution. Results arrive through the Completed event, which
		/// OnMacCompleted handles.
		/// </summary>
		protected override void OnAcquisition()
		{
			m_MacMeas.StepsToExecute = MAC.PvT1xev.StepsToExecuteType.OnlyCapture;
			m_MacMeas.Execute();
		}

		/// <summary>
		/// Runs on every results pass, and also after a limit edit starts post-processing. The
		/// whole body holds m_lockValue, the same object exposed as SyncRoot and given to the
		/// result serializer. This keeps saving from overlapping with a results update. The
		/// autoscale objects are normally created before the lock is taken, and are created under
		/// the lock if the flag was set in between. They are null whenever
		/// m_isAutoScaleNeeded is false, and they are only used under that same flag.
		/// </summary>
		protected override void OnProcessResults()
		{
			// Both stay null when no autoscale is pending.
			PvtXAutoScaling pvtXAutoScale = null;
			PvtYAutoScaling pvtYAutoScale = null;

			if (m_isAutoScaleNeeded)
			{
				bool isWimaxOfdma = (m_MeasMode == MeasMode.WiMAXOFDMA);

				pvtXAutoScale = isWimaxOfdma ? (PvtXAutoScaling) new WiMaxPvtXAutoScaling() : new GsmPvtXAutoScaling();
				pvtYAutoScale = isWimaxOfdma ? (PvtYAutoScaling) new WiMaxPvtYAutoScaling() : new GsmPvtYAutoScaling();
			}

			lock (m_lockValue)
			{

				// Fresh MAC data: results are pulled once and the flag is cleared, so a repeated
				// pass does not reuse this completion.
				if (m_isMacResultsReady)
				{
					m_ResultsGenerator.GetMacResults();
					m_isMacResultsReady = false;

					switch (m_MeasMode)
					{
						// WiMAX averages every fresh result, except when averaging is on with at
						// least two averages counted and the last burst was invalid. In that case
						// the break skips averaging and the updated flag.
						case MeasMode.WiMAXOFDMA:
							// For PvT, Average State is saved instead of Continous state in EXD file.
							// so we need to read the EXD file , hence we need to restore state.
							if(AverageState.Value && AverageCounter.Value >= 2)
							{
								if (m_ResultsGenerator.LastValidBurstFound != true)
									break;
							}
							// Continuous mode is copied before DoAverage, which handles continuous
							// and finite averaging.
							m_ResultsGenerator.ContMode = ContinuousMode.Value;

							// Handles all the continuous and finite averaging.
							m_ResultsGenerator.DoAverage();	// hot off the press

							m_resultsUpdated = true;	// Signal DisplayManager that results are updated enough to be
							// displayed
							_dirtyMarker.Value = false;	// clear to not update markers
							break;

						// GSM averages only when a valid burst was found. All eleven region lists
						// are pushed first, so averaging and the later limit check use the current
						// masks.
						case MeasMode.GMSK:
						case MeasMode.EDGE:
							// Do processing only when a valid burst is found.
							if (m_ResultsGenerator.LastValidBurstFound)
							{
								// Transport the local GSM burst parameters to the ResultsGenerator.
								m_ResultsGenerator.RegionParameterList = m_RegionParameterList;
								m_ResultsGenerator.RegionParameterListForGmsk = m_RegionParameterListForGmsk;
								m_ResultsGenerator.RegionParameterListForEdge = m_RegionParameterListForEdge;
								m_ResultsGenerator.RegionParameterListForQpsk = m_RegionParameterListForQpsk;
								m_ResultsGenerator.RegionParameterListForCustom = m_RegionParameterListForCustom;
								m_ResultsGenerator.RegionParameterListForQam16Normal = m_RegionParameterListForQam16Normal;
								m_ResultsGenerator.RegionParameterListForQam32Normal = m_RegionParameterListForQam32Normal;
								m_ResultsGenerator.RegionParameterListForAQpskNormal = m_RegionParameterListForAQpskNormal;
								m_ResultsGenerator.RegionParameterListForQam16Hsr = m_RegionParameterListForQam16Hsr;
								m_ResultsGenerator.RegionParameterListForQam32Hsr = m_RegionParameterListForQam32Hsr;
								m_ResultsGenerator.RegionParameterListForUnknown = m_RegionParameterListForUnknown;

								m_ResultsGenerator.ContMode = ContinuousMode.Value;
								
								// Handles all the continuous and finite averaging.
								m_ResultsGenerator.DoAverage();	// hot off the press
								
								m_resultsUpdated = true;	// Signal DisplayManager that results are updated enough to be
															// displayed
								_dirtyMarker.Value = false;	// clear to not update markers
							}
							break;
					}

					// Limit checking, autoscale and burst-not-found handling apply to all three
					// modes.
					switch (m_MeasMode)
					{
						case MeasMode.WiMAXOFDMA:
						case MeasMode.GMSK:
						case MeasMode.EDGE:
							// Do processing only when a valid burst is found.
							if (m_ResultsGenerator.LastValidBurstFound)
							{
								// Transport the local GSM burst parameters to the ResultsGenerator.
								m_ResultsGenerator.RegionParameterList = m_RegionParameterList;
					
								// Upper and Lower Limit Mask Checking.
								if (m_newRegionLimits == true)
								{
									// True when limits changed since the last fresh result; the
									// flag is then cleared, so later passes check with false.
									m_ResultsGenerator.DoLimitChecking(true);
									m_newRegionLimits = false;
								}
								else
								{
									m_ResultsGenerator.DoLimitChecking(false);
								}
						
								// Limit Test Fail Flag
								base.DataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value = m_ResultsGenerator.ClimitsFail;
					
								// If the flag was set after the objects above were skipped, they
								// are created here, under the lock.
								if (m_isAutoScaleNeeded == true)
								{
									if (pvtXAutoScale == null || pvtYAutoScale == null)
									{
										pvtXAutoScale = (m_MeasMode == MeasMode.WiMAXOFDMA) ? (PvtXAutoScaling) new WiMaxPvtXAutoScaling() : new GsmPvtXAutoScaling();
										pvtYAutoScale = (m_MeasMode == MeasMode.WiMAXOFDMA) ? (PvtYAutoScaling) new WiMaxPvtYAutoScaling() : new GsmPvtYAutoScaling();
									}
									// Update Trace X-Axis Auto Scale
									// deferadding when meas setup or state machine is in pvt mid level SCPI.
									// If not defer addng, the texts in graticule would be updated many times,
									// and that would cause very slow response and mistakes in graphic display.
									// We need to set the autoscale after the atten etc is updated.
									if (DependencyResolver.IsDeferResolve)
									{
										// If a deferral is already open, its owner resolves it.
										// Otherwise this code opens and closes one, so both axis
										// updates resolve together.
										pvtXAutoScale.Execute(DataDictionary);
										pvtYAutoScale.Execute(DataDictionary);
									}
									else
									{
										DependencyResolver.DeferResolve();
										pvtXAutoScale.Execute(DataDictionary);
										pvtYAutoScale.Execute(DataDictionary);
										DependencyResolver.Resolve();
									}
									// Cleared only after a valid-burst autoscale, so invalid
									// passes keep the request pending.
									m_isAutoScaleNeeded = false;
								}
							}
							else
							{
								switch (this.m_MeasMode)
								{
									case MeasMode.WiMAXOFDMA:
										// do nothing
										break;
									// GSM without a valid burst: a passing result is switched to
									// fail with -999 written to the first error point and time,
									// and the selected envelope, mask and hold traces are
									// invalidated. An existing fail is left as is.
									case MeasMode.GMSK:
									case MeasMode.EDGE:
										// When a valid burst is not found, the previous result will be cleared.
										if ((DataDictionary["Calculate Climits Fail"] as IBooleanParameter).Value == false)
										{
											(DataDictionary["Calculate Climits Fail"] as IBooleanParameter).Value = true;
											(DataDictionary["PVT_FirstErrorPoint"] as IIntParameter).Value = -999;
											(DataDictionary["PVT_FirstErrorTime"] as ITimeParameter).Value = -999;
										}
					
										// Clear the selected traces.
										m_ResultsGenerator.SetInvalidSelectedRfEnvelopeTrace();
										m_ResultsGenerator.SetInvalidSelectedLimitMaskTrace();
										m_ResultsGenerator.SetInvalidSelectedMinMaxHoldTrace();
										break;
								}
							}

							// Processing condition for PWRW10322 and PWRW10325.
							// And PRQA S 3440, 3440, 3440, 3440 2
							if (((AverageState.Value && AverageCounter.Value >= 2) ||
								m_ResultsGenerator.LastValidBurstFound) == true)
							{
								// The mask may be shown when a valid burst was found, or when
								// averaging is on with at least two averages counted.
								base.DataDictionary.SafeGet<IBooleanParameter>("PVT_AllowToShowLimitMask").Value = true;
							}
							else
							{
								base.DataDictionary.SafeGet<IBooleanParameter>("PVT_AllowToShowLimitMask").Value = false;
							}

							// Without a valid burst, the average counter is reduced by one when
							// above zero, then the method returns after 100 ms. The pause runs
							// inside the lock, so a save waiting on SyncRoot waits too.
							if (m_ResultsGenerator.LastValidBurstFound == false)
							{
								// The data needs to be clear and not to be averaged.
								if (AverageCounter.Value > 0)
									AverageCounter.Value -= 1;

								// Delay to show it.
								System.Threading.Thread.Sleep(100);
								return;
							}
							break;
					}	// switch
				}	// if (m_isMacResultsReady)
				else if (m_ResultsGenerator.LastValidBurstFound)
				{
					// Re-check the last valid results against the current limit masks.
					m_ResultsGenerator.RegionParameterList = m_RegionParameterList;
					// Reached without fresh MAC data when the last burst was valid, as on a
					// post-processing pass. The lists are pushed again and limits are always
					// re-checked with true, and m_newRegionLimits stays set for the next fresh
					// result.
					switch (m_MeasMode)
					{
						case MeasMode.GMSK:
						case MeasMode.EDGE:
							m_ResultsGenerator.RegionParameterListForGmsk = m_RegionParameterListForGmsk;
							m_ResultsGenerator.RegionParameterListForEdge = m_RegionParameterListForEdge;
							m_ResultsGenerator.RegionParameterListForQpsk = m_RegionParameterListForQpsk;
							m_ResultsGenerator.RegionParameterListForCustom = m_RegionParameterListForCustom;
							m_ResultsGenerator.RegionParameterListForQam16Normal = m_RegionParameterListForQam16Normal;
							m_ResultsGenerator.RegionParameterListForQam32Normal = m_RegionParameterListForQam32Normal;
							m_ResultsGenerator.RegionParameterListForAQpskNormal = m_RegionParameterListForAQpskNormal;
							m_ResultsGenerator.RegionParameterListForQam16Hsr = m_RegionParameterListForQam16Hsr;
							m_ResultsGenerator.RegionParameterListForQam32Hsr = m_RegionParameterListForQam32Hsr;
							m_ResultsGenerator.RegionParameterListForUnknown = m_RegionParameterListForUnknown;
							break;
					}
					m_ResultsGenerator.DoLimitChecking(true);

					// Limit Test Fail Flag
					base.DataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value = m_ResultsGenerator.ClimitsFail;
					// Marks results updated and clears the dirty marker, as the fresh-result path
					// does.
					m_resultsUpdated = true;
					_dirtyMarker.Value = false;	// clear to not update markers
				}
			}	// lock
		}

		/// <summary>
		/// Aborts the MAC whatever the previous state was.
		/// </summary>
		protected override void OnAbort(MeasStateMachine.MeasState lastState)
		{
			m_MacMeas.Abort();
		}

		/// <summary>
		/// Enables the MAC, prepares the GSM limit mask resources for GSM modes and prepares the
		/// generator. It also resets the results-updated flag, so the display waits for a new
		/// result.
		/// </summary>
		public override void PrepareResources()
		{
			base.PrepareResources();
			m_MacMeas.Enabled = true;

			switch (m_MeasMode)
			{
				case MeasMode.GMSK:
				case MeasMode.EDGE:
					GsmLimitMask.PrepareResources(m_MeasMode);
					break;
			}

			m_ResultsGenerator.PrepareResources();
			m_resultsUpdated = false;
			_triggerParamEvents.PrepareResources();
		}

		/// <summary>
		/// Mirror of PrepareResources: it releases the setup helper, disables the MAC and releases
		/// the GSM mask and generator resources.
		/// </summary>
		public override void ReleaseResources()
		{
			base.ReleaseResources();
			m_SetupMac.ReleaseResources();
			m_MacMeas.Enabled = false;

			switch (m_MeasMode)
			{
				case MeasMode.GMSK:
				case MeasMode.EDGE:
					GsmLimitMask.ReleaseResources();
					break;
			}
			m_ResultsGenerator.ReleaseResources();
		}

		/// <summary>
		/// For GMSK/EDGE, adjusts burst sync for the burst type, then rebuilds the standard masks
		/// and converts the user point lists into the main or custom region list.
		/// </summary>
		public override void Start()
		{
			base.Start();

			// code readability section
			switch (m_MeasMode)
			{
				case MeasMode.GMSK:
				case MeasMode.EDGE:
					IEnumParameter limitType = base.DataDictionary.SafeGet<IEnumParameter>("PvT_LimitMaskType");
					IEnumParameter<RadioDevice> radioDevice = base.DataDictionary.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
					IEnumParameter radioBand = base.DataDictionary.SafeGet<IEnumParameter>("RadioBand");
					IEnumParameter burstType = base.DataDictionary.SafeGet<IEnumParameter>("BurstType");
					IEnumParameter burstSync = base.DataDictionary.SafeGet<IEnumParameter>("Burst Sync");
					// Cache the original burst sync setting
					IEnumParameter burstSyncAuto = base.DataDictionary.SafeGet<IEnumParameter>("PvT_BurstSyncTemp");
					IBooleanParameter burstSyncAutoFlag = base.DataDictionary.SafeGet<IBooleanParameter>("PvT_BurstSyncTempFlag");

					IEnumParameter modSchemeParam = base.DataDictionary.SafeGet<IEnumParameter>("ModScheme");
					IEnumParameter modSchemeHsrParam = base.DataDictionary.SafeGet<IEnumParameter>("ModSchemeHsr");

					IIntParameter pwrCtrlLvlParam = base.DataDictionary.SafeGet<IIntParameter>("PwrCtrlLvl");
					IEnumParameter hsrPulsebapeFilterParam = base.DataDictionary.SafeGet<IEnumParameter>("HsrPulseShapeFilter");
					IEnumParameter nsrPulsebapeFilterParam = base.DataDictionary.SafeGet<IEnumParameter>("NsrPulseShapeFilter");

					IRelativeAmplitudeParameter nbQam16Param = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_UsefulPartRelLimitMaskForNbQam16");
					IRelativeAmplitudeParameter nbQam32Param = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_UsefulPartRelLimitMaskForNbQam32");
					IRelativeAmplitudeParameter hbQam16Param = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_UsefulPartRelLimitMaskForHbQam16");
					IRelativeAmplitudeParameter hbQam32Param = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_UsefulPartRelLimitMaskForHbQam32");
					IRelativeAmplitudeParameter powerTemporalStandardParam = base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("PvT_UsefulPartRelLimitMaskForHbQam16");
					// A Csn1 burst forces burst sync off. For example, a non-Off sync setting is
					// saved to PvT_BurstSyncTemp, the flag is set, and sync is set Off; the
					// parameter is then disabled whatever its value was.
					if ((GsmBurstType)burstType.Value == GsmBurstType.Csn1)
					{
						if ((GsmBurstSyncType)burstSync.Value != GsmBurstSyncType.Off)
						{
							// The parameter is enabled before its value is cached and changed,
							// then disabled again below.
							burstSync.Enabled = true;
							burstSyncAuto.Value = burstSync.Value;
							burstSyncAutoFlag.Value = true;
							burstSync.Value = GsmBurstSyncType.Off;
						}
						burstSync.Enabled = false;
					}
					else
					{
						// For other burst types, a disabled sync is re-enabled, and the saved
						// value is restored once if the flag is set. The flag is then cleared.
						if (!burstSync.Enabled)
						{
							burstSync.Enabled = true;
							if (burstSyncAutoFlag.Value)
							{
								burstSync.Value = burstSyncAuto.Value;
								burstSyncAutoFlag.Value = false;
							}
						}
					}

					// A Standard mask type copies the standard mask for the current burst mode
					// into the main list, passing the four useful-part QAM limits.
					if ((LimitMaskType)limitType.Value == LimitMaskType.Standard)
					{
						GsmBurstMode burstMode = GsmLimitMask.GetBurstMode((GsmBurstType)burstType.Value, (GsmModSchemeType)modSchemeParam.Value, (GsmHsrModSchemeType)modSchemeHsrParam.Value);
						GsmLimitMask.CopyStandardLimitMask(m_RegionParameterList, m_MeasMode, (GsmRadioBand)radioBand.Value, burstMode, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions, nbQam16Param.Value, nbQam32Param.Value, hbQam16Param.Value, hbQam32Param.Value);
						// Useful Prt Limit mask
						if ((GsmBurstSyncType)burstType.Value == GsmBurstSyncType.Off)
						{
							// Combines the burst type value with the GMSK HSR burst-mode flag by
							// bitwise OR. The EDGE list below uses the EDGE HSR flag the same way,
							// and the unknown list reuses that EDGE value.
							int hsrBurstMode = ((int)burstType.Value) | (int)(GsmBurstMode.BurstTypeOfGmskHsr);
							GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForGmsk, 
								MeasMode.GMSK, (GsmRadioBand)radioBand.Value, (GsmBurstMode)hsrBurstMode, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions);
							int nsrBurstMode = ((int)burstType.Value) | (int)(GsmBurstMode.BurstTypeOfEdgeHsr);
							GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForEdge,
								MeasMode.EDGE, (GsmRadioBand)radioBand.Value, (GsmBurstMode)nsrBurstMode, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions);
							GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQam16Normal,
								MeasMode.EDGE, (GsmRadioBand)radioBand.Value, GsmBurstMode.BurstTypeOfQam16Normal, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions, nbQam16Param.Value, nbQam32Param.Value, hbQam16Param.Value, hbQam32Param.Value);
							GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQam32Normal,
								MeasMode.EDGE, (GsmRadioBand)radioBand.Value, GsmBurstMode.BurstTypeOfQam32Normal, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions, nbQam16Param.Value, nbQam32Param.Value, hbQam16Param.Value, hbQam32Param.Value);
							GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForAQpskNormal,
								MeasMode.EDGE, (GsmRadioBand)radioBand.Value, GsmBurstMode.BurstTypeOfAqpskNormal, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions, nbQam16Param.Value, nbQam32Param.Value, hbQam16Param.Value, hbQam32Param.Value, powerTemporalStandardParam.Value);
							GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQpsk,
								MeasMode.EDGE, (GsmRadioBand)radioBand.Value, GsmBurstMode.BurstTypeOfQpsk, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions);
							GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQam16Hsr,
								MeasMode.EDGE, (GsmRadioBand)radioBand.Value, GsmBurstMode.BurstTypeOfQam16Hsr, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions, nbQam16Param.Value, nbQam32Param.Value, hbQam16Param.Value, hbQam32Param.Value);
							GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQam32Hsr,
								MeasMode.EDGE, (GsmRadioBand)radioBand.Value, GsmBurstMode.BurstTypeOfQam32Hsr, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions, nbQam16Param.Value, nbQam32Param.Value, hbQam16Param.Value, hbQam32Param.Value);
							GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForUnknown,
								MeasMode.EDGE, (GsmRadioBand)radioBand.Value, (GsmBurstMode)nsrBurstMode, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions);
						}
					}

					// The user mask comes from the upper and lower point lists. Lookups use as
					// casts, so a missing or differently typed entry gives null and skips the
					// conversion below.
					IListParameter lowerMaskTimeList = base.DataDictionary["PvT_LowerMaskTimePointsList"] as IListParameter;
					IListParameter lowerMaskAbsList = base.DataDictionary["PvT_LowerMaskAbsAmpList"] as IListParameter;
					IListParameter lowerMaskRelList = base.DataDictionary["PvT_LowerMaskRelAmpList"] as IListParameter;
					IIntParameter lowerMaskPoints = base.DataDictionary["PvT_LowerMaskPoints"] as IIntParameter;
					IListParameter upperMaskTimeList = base.DataDictionary["PvT_UpperMaskTimePointsList"] as IListParameter;
					IListParameter upperMaskAbsList = base.DataDictionary["PvT_UpperMaskAbsAmpList"] as IListParameter;
					IListParameter upperMaskRelList = base.DataDictionary["PvT_UpperMaskRelAmpList"] as IListParameter;
					IIntParameter upperMaskPoints = base.DataDictionary["PvT_UpperMaskPoints"] as IIntParameter;

					// ToArray results are cast with as, so anything not a double array becomes
					// null and fails the validation below.
					double[] lowerMaskTime = lowerMaskTimeList.Value.ToArray() as double[];
					double[] lowerMaskAmp = lowerMaskAbsList.Value.ToArray() as double[];
					double[] relLowerMaskAmp = lowerMaskRelList.Value.ToArray() as double[];/* relative */
					int lowerMaskPointsCount = lowerMaskPoints.Value;
					double[] upperMaskTime = upperMaskTimeList.Value.ToArray() as double[];
					double[] upperMaskAmp = upperMaskAbsList.Value.ToArray() as double[];
					double[] relUpperMaskAmp = upperMaskRelList.Value.ToArray() as double[];/* relative */
					int upperMaskPointsCount = upperMaskPoints.Value;

					// amplitude and time length match
					// time his is anit-clockwise incremental.
					if ((upperMaskTime != null && upperMaskAmp != null && relUpperMaskAmp != null &&
						upperMaskPointsCount == upperMaskAmp.Length && upperMaskPointsCount == relUpperMaskAmp.Length &&
						lowerMaskTime != null && lowerMaskAmp != null && relLowerMaskAmp != null &&
						lowerMaskPointsCount == lowerMaskAmp.Length && lowerMaskPointsCount == relLowerMaskAmp.Length))
					{
						// Reached only when all six arrays exist and each amplitude array length
						// equals its point count, for example PvT_UpperMaskPoints 5 with five
						// absolute and five relative values. If the helper reports true for either
						// time list, a settings-conflict error is posted and Start returns without
						// copying any custom mask.
						bool hasTimeMinus9999 = GsmLimitMask.ContainsValueOf0(upperMaskTime);
						if (hasTimeMinus9999 == true)
						{
							IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
							messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, null);
							return;
						}
						bool hasAmpMinus9999 = GsmLimitMask.ContainsValueOf0(lowerMaskTime);
						if (hasAmpMinus9999 == true)
						{
							IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
							messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, null);
							return;
						}

						// The procedure was moved from GsmModCap.cs due to returning value transfer. 
						// It is better than to get useless instances' cost.
						bool outOfTime = false;
						int itemIndex1;
						double[] arrayValue1;
						double[] arrayValue2; 
						double[] arrayValue3;
						int itemIndex2;
						double[] arrayValue4;
						double[] arrayValue5;
						double[] arrayValue6;

						// Called for the upper mask (true) and the lower mask (false). Each call
						// returns an item index and three arrays that are passed on to the
						// converter.
						outOfTime = GsmLimitMask.AddMinMaxTimePointsIfNeeded(true,
							upperMaskTime, upperMaskAmp, relUpperMaskAmp,
							out itemIndex1, out arrayValue1, out arrayValue2, out arrayValue3);
						outOfTime = GsmLimitMask.AddMinMaxTimePointsIfNeeded(false,
							lowerMaskTime, lowerMaskAmp, relLowerMaskAmp,
							out itemIndex2, out arrayValue4, out arrayValue5, out arrayValue6);
						if (outOfTime == false) // false : out of time
						{
							IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
							messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.CommonResources.PVT_AUTO_INSERT_POINT_TIME));
						}

						// Copy the returned arrary (time, amplitude) to the structure, RegionParameterList.
						if ((LimitMaskType)limitType.Value == LimitMaskType.Custom)
						{
							// The converter gets the third output before the second for each mask,
							// so keep that order in step with its parameter list. A Custom mask
							// type writes into the main list used for limit checking; any other
							// type writes into the custom list, which ResultsGenerator and the
							// custom package info also receive.
							int ReomveNanPoints = GsmLimitMask.ConvertLimitMaskToProperFormat(
							   itemIndex1, arrayValue1, arrayValue3, arrayValue2,
							   itemIndex2, arrayValue4, arrayValue6, arrayValue5,
							   out double[] time, out double[] relativeUpper,
							   out double[] absoluteUpper, out double[] absoluteLower,
							   out double[] relativeLower, out double[] timeLower);
							// Copy the converted arrary (time, amplitude) to the structure, RegionParameterList.
							GsmLimitMask.CopyCustomLimitMask(m_RegionParameterList, m_maxNumOfRegions, ReomveNanPoints, 
								time, relativeUpper,
								absoluteUpper, ReomveNanPoints,
								absoluteLower, relativeLower,
								timeLower);
						}
						else
						{
							int ReomveNanPoints = GsmLimitMask.ConvertLimitMaskToProperFormat(
							   itemIndex1, arrayValue1, arrayValue3, arrayValue2,
							   itemIndex2, arrayValue4, arrayValue6, arrayValue5,
							   out double[] time, out double[] relativeUpper,
							   out double[] absoluteUpper, out double[] absoluteLower,
							   out double[] relativeLower, out double[] timeLower);
							// Copy the converted arrary (time, amplitude) to the structure, RegionParameterList.
							GsmLimitMask.CopyCustomLimitMask(m_RegionParameterListForCustom, m_maxNumOfRegions, ReomveNanPoints, 
								time, relativeUpper,
								absoluteUpper, ReomveNanPoints,
								absoluteLower, relativeLower,
								timeLower);
						}
					}
					break;
			}
		}
		
		/// <summary>
		/// After the base stop, a raised burst-not-found status is cleared and the cleared state is
		/// published.
		/// </summary>
		public override void Stop()
		{
			base.Stop();

			if (_statusBitsManager.BurstNotFoundState == true)
			{
				_statusBitsManager.BurstNotFoundState = false;
				_statusBitsManager.PublishBurstNotFoundStatus();
			}
		}

		/// <summary>
		/// All turns center frequency step auto and IF gain auto on; any other option turns both
		/// off. The writes are deferred so they resolve together.
		/// </summary>
		public override void DoAutoCouple(CoupleType option)
		{
			bool isAutoCouple = (option == CoupleType.All);

			DependencyResolver.DeferResolve();
			DataDictionary.SafeGet<IBooleanParameter>("Center Frequency Step State").Value = isAutoCouple;
			DataDictionary.SafeGet<IBooleanParameter>("IFGainAuto").Value = isAutoCouple;
			DependencyResolver.Resolve();

			// prompt message when entering and exiting auto couple mode
			if (m_messageService != null)
			{
				// Entering auto couple posts an advisory, and leaving it clears the message line.
				if (isAutoCouple == true)
				{
					m_messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(ResourceCatalog.CommonResources.Auto_Couple_Msg));
				}
				else
				{
					m_messageService.ClearMsgLine();
				}
			}
		}

		private void DoAbortAndRestart(object sender, EventArgs e)
		{
			AbortAndRestart();
		}

		/// <summary>
		/// WiMAX attenuation depends on the device, so presets are re-applied before the restart.
		/// Other modes just restart.
		/// </summary>
		private void Device_Changed(object sender, EventArgs e)
		{
			// For GSM, the device settings do not affect the processing.
			if (m_MeasMode == MeasMode.WiMAXOFDMA)
			{
				// Attenuation setting depends on RadioDevice.
				RadioStandard_ValueChanged(sender, e);
			}
			else
			{
				DoAbortAndRestart(sender, e);
			}
		}

		private void OnFirstBurstStartPointChanged(object sender, EventArgs e)
		{
			m_isAutoScaleNeeded = true;
		}

		/// <summary>
		/// Re-applies radio-standard presets and then restarts. During a state recall it returns at
		/// once, so recalled values are not overwritten and no restart is triggered.
		/// </summary>
		protected void RadioStandard_ValueChanged(object sender, EventArgs e)
		{
			if (base.ParentApplication.IsStateRecalling)
			{
				return;
			}
			// When a deferral is already open, its owner resolves. Otherwise one is opened and
			// closed around the preset writes.
			if (_dependencyResolver.IsDeferResolve)
			{
				SetRadioStdDependentPresetValues();
			}
			else
			{
				_dependencyResolver.DeferResolve();
				SetRadioStdDependentPresetValues();
				_dependencyResolver.Resolve();
			}
			DoAbortAndRestart(sender, e);
		}

		protected override void OnPresetting(object sender, EventArgs e)
		{
			base.OnPresetting(sender, e);

			// SDD revision 11.0 of "Table 2-4 Required Modification of Front End"
			// says electrical atten should be auto coupled all the time while the current PvT implementation
			// needs automatic=false to preset with value=enabled. To ensure the SDD stated behavior, electrical
			// atten factory will be disabled (preset to automatic) while keeping the current preset behavior.
			IBooleanParameter attenEd = this.DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten State");
			// Enables the electrical attenuator state parameter after the base preset.
			attenEd.Enabled = true;
		}

		protected override void OnPresetted(object sender, EventArgs e)
		{
			base.OnPresetted(sender, e);

			SaveRecallTypeArgs saveRecallTypeArgs = e as SaveRecallTypeArgs;
			// Returns early when the event args are not SaveRecallTypeArgs.
			if (saveRecallTypeArgs == null || (saveRecallTypeArgs.Type | SaveRecallType.StatesFile) == 0)
			{
				// We are only interested in the startup preset. Not the File|Preset.
				// Do you want to preset the measurement? (Radio.Std/D-AMPS causes lockup)
				return;
			}
			// Applies radio-standard presets and sets the limit fail flag to true, so a fail is
			// shown before any measurement runs.
			SetRadioStdDependentPresetValues();

			// Backup of TinyChannel solution
			// Warns the fail status before measurement is running. (Sleuth2QC00016508)
			base.DataDictionary.SafeGet<IBooleanParameter>("Calculate Climits Fail").Value = true;
		}
		/// <summary>
		/// Sets the radio std dependent preset values.
		/// </summary>
		private void SetRadioStdDependentPresetValues()
		{
			// WiMAX sends the standard and both profiles to the preset helper. GMSK/EDGE rebuild
			// all ten standard mask lists from the current band, burst, modulation, device, filter
			// and power control level.
			switch (m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					// Relies on the three WiMAX selectors bound in InitializeEvents, which are set
					// only in WiMAX mode.
					m_radioStdPresetSettings.SetRadioStdPresetForWiMAXOFDMA(
						(WimaxOfdmaRadioStandard)m_radioStandard.Value,
						(WimaxOfdmaPredefBW05)m_presetProfileWimaxOfdmaIeee802_16e2005.Value,
						(WimaxOfdmaPredefWibro)m_presetProfileWimaxOfdmaWibro.Value
						, false);
					break;

				case MeasMode.GMSK:
				case MeasMode.EDGE:
					// Useful Part Limit mask, this is set here instead of being initialized as null in PvT data dictionary creation
					//  so that they don't show on the SCPI tree during start up.
					// When inital tree browser is shown, the SCPI nodes are queried. But the same SCPI node should not
					//  dynamically alter remains over its life cycle.
					IEnumParameter<RadioDevice> radioDevice = base.DataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
					IEnumParameter radioBand = base.DataDictionary["RadioBand"] as IEnumParameter;
					IEnumParameter burstType = base.DataDictionary["BurstType"] as IEnumParameter;
					IEnumParameter modSchemeParam = base.DataDictionary["ModScheme"] as IEnumParameter;
					IEnumParameter modSchemeHsrParam = base.DataDictionary["ModSchemeHsr"] as IEnumParameter;
					IIntParameter pwrCtrlLvlParam = base.DataDictionary["PwrCtrlLvl"] as IIntParameter;
					IEnumParameter hsrPulsebapeFilterParam = base.DataDictionary["HsrPulseShapeFilter"] as IEnumParameter;
					GsmBurstMode burstMode = GsmLimitMask.GetBurstMode((GsmBurstType)burstType.Value, (GsmModSchemeType)modSchemeParam.Value, (GsmHsrModSchemeType)modSchemeHsrParam.Value);

					// Unlike Start, these copies use the overload without the four useful-part QAM
					// limit values.
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterList, m_MeasMode, (GsmRadioBand)radioBand.Value, burstMode, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions);
					int hsrBurstMode = ((int)burstType.Value) | (int)(GsmBurstMode.BurstTypeOfGmskHsr);
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForGmsk,
						MeasMode.GMSK, (GsmRadioBand)radioBand.Value, (GsmBurstMode)hsrBurstMode, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions);
					// to solve Emodulation spectrum measurement fail
					// HSR burst mode has to configured as EDGE burst mode, otherwise the soft will set HSR local setting for NSR field
					int nsrBurstMode = ((int)burstType.Value) | (int)(GsmBurstMode.BurstTypeOfEdgeHsr);
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForEdge,
						MeasMode.EDGE, (GsmRadioBand)radioBand.Value, (GsmBurstMode)nsrBurstMode, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions);
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQam16Normal,
						MeasMode.EDGE, (GsmRadioBand)radioBand.Value, GsmBurstMode.BurstTypeOfQam16Normal, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions);
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQam32Normal,
						MeasMode.EDGE, (GsmRadioBand)radioBand.Value, GsmBurstMode.BurstTypeOfQam32Normal, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions);
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForAQpskNormal,
						MeasMode.EDGE, (GsmRadioBand)radioBand.Value, GsmBurstMode.BurstTypeOfAqpskNormal, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions);
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQpsk,
						MeasMode.EDGE, (GsmRadioBand)radioBand.Value, GsmBurstMode.BurstTypeOfQpsk, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions);
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQam16Hsr,
						MeasMode.EDGE, (GsmRadioBand)radioBand.Value, GsmBurstMode.BurstTypeOfQam16Hsr, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions);
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForQam32Hsr,
						MeasMode.EDGE, (GsmRadioBand)radioBand.Value, GsmBurstMode.BurstTypeOfQam32Hsr, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions);
					GsmLimitMask.CopyStandardLimitMask(m_RegionParameterListForUnknown,
						MeasMode.EDGE, (GsmRadioBand)radioBand.Value, (GsmBurstMode)nsrBurstMode, radioDevice.Value, (GsmHsrPulseShapeFilter)hsrPulsebapeFilterParam.Value, pwrCtrlLvlParam.Value, m_maxNumOfRegions);
					break;
			}
		}

		/// <summary>
		/// Forces auto attenuation when the hidden enforce flag exists, then aborts and restarts.
		/// </summary>
		private void optAttenMinClip_DataTouched(object sender, EventArgs e)
		{
			// set the enforceAutoAtten to true so that atten values will be automatically updated once atten is changed
			// by user
			IBooleanParameter attenEnforcedAuto = base.DataDictionary["_EnforceAutoAtten"] as IBooleanParameter;
			if (attenEnforcedAuto != null)
				attenEnforcedAuto.Value = true;
			
			AbortAndRestart(true);
		}

		// Mac token
		private void OnMacCompleted(Object source, EventArgs args)
		{
			Trace.WriteLineIf(_debug.TraceInfo, "OnMacCompleted", _name);
			m_isMacResultsReady = true;
			switch (this.m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					_statusBitsManager.SetStatusBits(m_MacMeas.StatusBits);
					break;
				case MeasMode.GMSK:
				case MeasMode.EDGE:
					// GSM error reports are folded into the status bits before they are published,
					// so a burst-not-found message is included.
					HandleErrorReportsFromGsmMac();
					_statusBitsManager.SetStatusBitsWithCustomMessage(m_MacMeas.StatusBits);
					break;
			}
			SignalMeasControlEv(BriroDor.Application.MeasControlEv.ResultsReady);
		}

		// post error reports, if any, from GSM mac
		private void HandleErrorReportsFromGsmMac()
		{
			// previously, error was checked on EventStatusRegister
			// now has switched to using the EventErrorId property, which works with both native and falcon platform
			MAC.GmskEdgePvT.EventErrorEnum err = ((MAC.GmskEdgePvT) this.m_MacMeas).EventErrorId;
			if (err == MAC.GmskEdgePvT.EventErrorEnum.BurstNotFound)
			{
				string messageText = ApplicationResourceHelper.GetMessage(ResourceCatalog.CommonResources.BURST_NOT_FOUND_CAPTURE_RETRY_MSG);
				if (!this.m_MacMeas.StatusBits.Contains(StatusQuestionableIntegritySignal.BurstNotFound))
				{
					m_MacMeas.StatusBits.Add(StatusQuestionableIntegritySignal.BurstNotFound,
									messageText);
				}
				else
				{
					m_MacMeas.StatusBits[StatusQuestionableIntegritySignal.BurstNotFound] = messageText;
				}
			}
		}
		#endregion

		#region CalcData

		/// <summary>
		/// Gets the parameters used for calculating data.
		/// </summary>
		protected override bool GetCalcDataParameters(CalcDataCommandType commandType, int index, out double xMagnifier, out bool isComplex)
		{
			// Both outputs are set for every index, including ones judged invalid below.
			xMagnifier = GetXMagnifierOfTrace(index);	// PRQA S 3351
			isComplex = IsComplexTrace(index);		// PRQA S 3351

			bool isDataValid = false;

			switch (this.m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					// WiMAX accepts indices 0 to 14. Bandwidth rejects 1 and Crossing rejects 0
					// and 1; for example, a crossing search on index 1 returns false.
					if (index >= 0 && index <= NUM_OF_MEAS_TRACES)
					{
						isDataValid = true;
					}
					else
					{
						isDataValid = false;
					}

					if (commandType == CalcDataCommandType.Bandwidth &&
						index == 1)
					{
						isDataValid = false;
					}

					if (commandType == CalcDataCommandType.Crossing)
					{
						if (index == 0 || index == 1)
						{
							isDataValid = false;
						}
					}
					break;

				case MeasMode.GMSK:
					// GMSK accepts 0 to 19 apart from 5 and 6. Bandwidth also rejects 1 and 10,
					// and Crossing rejects 0, 1 and 10. Unknown modes return false.
					if (index >= 0 && index <= PvTMeasurement.MAX_OF_READ_FETCH_INDEX_GSM &&
						index != 5 && index != 6)
					{
						isDataValid = true;
					}
					else
					{
						isDataValid = false;
					}

					if (commandType == CalcDataCommandType.Bandwidth)
					{
						if (index == 1 || index == 10)
						{
							isDataValid = false;
						}
					}
	
					if (commandType == CalcDataCommandType.Crossing)
					{
						if (index == 0 || index == 1 || index == 10)
						{
							isDataValid = false;
						}
					}
					break;

				case MeasMode.EDGE:
					// Same rules as GMSK, but up to index 24.
					if (index >= 0 && index <= PvTMeasurement.MAX_OF_READ_FETCH_INDEX_EDGE &&
						index != 5 && index != 6)
					{
						isDataValid = true;
					}
					else
					{
						isDataValid = false;
					}

					if (commandType == CalcDataCommandType.Bandwidth)
					{
						if (index == 1 || index == 10)
						{
							isDataValid = false;
						}
					}

					if (commandType == CalcDataCommandType.Crossing)
					{
						if (index == 0 || index == 1 || index == 10)
						{
							isDataValid = false;
						}
					}
					break;
			}

			return isDataValid;
		}

		/// <summary>
		/// Gets the correct magnifier of the X-axis for each trace.
		/// </summary>
		protected virtual double GetXMagnifierOfTrace(int index)
		{
			// WiMAX index 1 is scaled by PVT_SampleRate. In GMSK/EDGE, indices 2, 3, 4, 8 and 9
			// are scaled by PVT_SampleInterval. Every other case, and any other mode, uses 1.
			double xMagnifier = 1;

			switch (this.m_MeasMode)
			{
				case MeasMode.WiMAXOFDMA:
					if (index == 1)
					{
						xMagnifier = DataDictionary.SafeGet<IDoubleParameter>("PVT_SampleRate").Value;
					}
					else
					{
						xMagnifier = 1;
					}
					break;

				case MeasMode.GMSK:
				case MeasMode.EDGE:
					if (index == 2 || index == 3 || index == 4 ||
						index == 8 || index == 9)
					{
						xMagnifier = DataDictionary.SafeGet<IDoubleParameter>("PVT_SampleInterval").Value;
					}
					else
					{
						xMagnifier = 1;
					}
					break;
			}

			return xMagnifier;
		}

		/// <summary>
		/// Gets the correct complex value for trace.
		/// </summary>
		protected virtual bool IsComplexTrace(int index)
		{
			bool isComplex;

			// Only trace 0 is treated as complex.
			if (index == 0)
			{
				isComplex = true;
			}
			else
			{
				isComplex = false;
			}

			return isComplex;
		}

		/// <summary>
		/// Returns the point x, y and mode (peak or valley).
		/// </summary>
		protected override ListValue CalcDataPeak(int index, double threshold,
					double excursion, CalcDataPeakType peakType, CalcDataPeakLineType lineType,
					ListValue trace, double xMagnifier, bool isComplex)
		{

			// GMSK/EDGE run the peak search here and then shift the results. WiMAX and other modes
			// fall through to the base implementation.
			switch (m_MeasMode)
			{
				case MeasMode.GMSK:
				case MeasMode.EDGE:
					// The trace is copied into the reused _traceCalcDataPeak buffer, which is
					// passed by reference so it can be resized.
					base.CopyToArrayForCalcData(trace, ref _traceCalcDataPeak);
				
					double[] data = CalcCompPeakMethod.ExecPeaks(threshold, excursion, peakType,
															_traceCalcDataPeak, _traceCalcDataPeak.Length,
															xMagnifier, isComplex);

					// execute peak method and results in x,y[,z][,m]

					// Acquisition-level time adjustment - Trace.shiftTime is wrong for GMSK, EDGE!
					if (index == 2 || index == 3 || index == 4 ||	// rf, max, min envelopes
						index == 8 || index == 9)		// upper and lower time masks
					{
						double marginTime = DataDictionary.SafeGet<ITimeParameter>("PvT_DisplayMarginTime").Value;

						// Every third element, starting at index 2, is reduced by
						// PvT_DisplayMarginTime. A six-element result changes at indices 2 and 5,
						// and a result shorter than three values is left as is.
						if (data.Length >= 3)
						{
							for (int i = 0; i < data.Length; i++)
							{
								if (i % 3 == 2)
								{
									data[i] -= marginTime;
								}
							}
						}
					}
					return new ListValue(data);
			}

			return base.CalcDataPeak(index, threshold, excursion, peakType, lineType, trace, xMagnifier, isComplex);
		}
		#endregion

		#region Helper

		private delegate double GetHsrUsefulPartMaskLowerDelegate(GsmHsrModSchemeType modScheme);
		private delegate double GetNormalUsefulPartMaskLowerDelegate(GsmModSchemeType modScheme);
		private delegate void SetHsrUsefulPartMaskLowerDelegate(GsmHsrModSchemeType modScheme, double relPower);
		private delegate void SetNormalUsefulPartMaskLowerDelegate(GsmModSchemeType modScheme, double relPower);

		/// <summary>
		/// Wraps SetMacOnSetup so an exception is logged as an error event and not thrown into
		/// OnSetup.
		/// </summary>
		private void SetupMacParametersOnSetup()
		{
			try
			{
				m_SetupMac.SetMacOnSetup();
			}
			catch (Exception exception)
			{
				MessageLogger.Instance.Publish("PvTMeasurement.SetupMacParametersOnSetup", 
					EventLogEntryType.Error, exception.ToString());
			}
		}

		/// <summary>
		/// WiMAX reader. Index 1 comes from the generator's result array and the other indices from
		/// dictionary traces. Indices beyond 14 return null.
		/// </summary>
		private ListValue UpdateMeasReadFetchData(int index)
		{
			switch (index)
			{
				case 0: return CheckAndReturnListValue<float>("PVT_RawIQDataTrace");
				case 1: return new SAListValue<double>(m_ResultsGenerator.ScpiIndex1Results);
				case 2: return CheckAndReturnListValue<float>("PVT_RfEnvelopeTrace");
				case 3: return CheckAndReturnListValue<float>("PVT_MaxHoldTrace");
				case 4: return CheckAndReturnListValue<float>("PVT_MinHoldTrace");
				case 5: return CheckAndReturnListValue<float>("PVT_UpperLimitMaskTrace");
				case 6: return CheckAndReturnListValue<float>("PVT_LowerLimitMaskTrace");
				case 7: return CheckAndReturnListValue<double>("PVT_AvgPwrAbsTrace");
				case 8: return CheckAndReturnListValue<double>("PVT_AvgPwrRelTrace");
				case 9: return CheckAndReturnListValue<double>("PVT_MaxPkPwrAbsTrace");
				case 10: return CheckAndReturnListValue<double>("PVT_MaxPkPwrRelTrace");
				case 11: return CheckAndReturnListValue<double>("PVT_MinPkPwrAbsTrace");
				case 12: return CheckAndReturnListValue<double>("PVT_MinPkPwrRelTrace");
				case 13: return CheckAndReturnListValue<double>("PVT_RelToUpperLimitTrace");
				case 14: return CheckAndReturnListValue<double>("PVT_RelToLowerLimitTrace");
				default: return null;
			}
		}

		/// <summary>
		/// GSM reader. Indices 1, 7, 10, 17 and 20 to 24 come from generator arrays and the rest
		/// from dictionary traces. Indices 5, 6, 11, 15 and 16 fall to the default and return null.
		/// </summary>
		private ListValue UpdateGsmMeasReadFetchData(int index)
		{
			switch (index)
			{
				case 0: return CheckAndReturnListValue<float>("PVT_RawIQDataTrace");
				case 1: return new SAListValue<double>(m_ResultsGenerator.ScpiIndex1Results);
				case 2: return CheckAndReturnListValue<float>("PVT_RfEnvelopeTrace");
				case 3: return CheckAndReturnListValue<float>("PVT_UpperLimitMaskTrace");
				case 4: return CheckAndReturnListValue<float>("PVT_LowerLimitMaskTrace");
				case 7: return new SAListValue<double>(m_ResultsGenerator.ScpiGsmIndex7Results);
				case 8: return CheckAndReturnListValue<float>("PVT_MaxHoldTrace");
				case 9: return CheckAndReturnListValue<float>("PVT_MinHoldTrace");
				case 10: return new SAListValue<double>(m_ResultsGenerator.ScpiGsmIndex10Results);
				case 12: return CheckAndReturnListValue<float>("PVT_SelectedRfEnvelopeTrace");
				case 13: return CheckAndReturnListValue<float>("PVT_SelectedUpperLimitMaskTrace");
				case 14: return CheckAndReturnListValue<float>("PVT_SelectedLowerLimitMaskTrace");
				case 17: return new SAListValue<double>(m_ResultsGenerator.ScpiGsmIndex17Results);
				case 18: return CheckAndReturnListValue<float>("PVT_SelectedMaxHoldTrace");
				case 19: return CheckAndReturnListValue<float>("PVT_SelectedMinHoldTrace");
				case 20: return new SAListValue<double>(m_ResultsGenerator.ScpiGsmIndex20Results);
				case 21: return new SAListValue<double>(m_ResultsGenerator.ScpiGsmIndex21Results);
				case 22: return new SAListValue<double>(m_ResultsGenerator.ScpiGsmIndex22Results);
				case 23: return new SAListValue<double>(m_ResultsGenerator.ScpiGsmIndex23Results);
				case 24: return new SAListValue<double>(m_ResultsGenerator.ScpiGsmIndex24Results);
				default: return null;
			}
		}

		/// <summary>
		/// An empty trace is returned as a one-element array holding default(T), so a query never
		/// returns an empty list.
		/// </summary>
		private ListValue CheckAndReturnListValue<T>(string name)
		{
			SAListParameter<T> data = base.DataDictionary.SafeGet<SAListParameter<T>>(name);
			if (data.Value.Length == 0)
			{
				return new ListValue(new T[1]);
			}
			return data.Value;
		}

		/// <summary>
		/// After a measurement swap, the valid microwave path settings are refreshed from the
		/// implemented-path table.
		/// </summary>
		protected override void SwappedIn()
		{
			base.SwappedIn();

			//Sleuth2QC00067543. This updates the valid settings for this measurement when there is a measurement swap
			Hashtable data = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
			MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, data);
		}

		// Limits the acquisition time to what fits in memory.
		private void MemoryLimitCheck()
		{
			// The needed point count is acquisition time times the sample rate derived from the
			// MAC's actual interval. Above the ceiling, an out-of-memory error is posted and the
			// time is set to the ceiling times the interval; for example, 0.1 microsecond gives
			// about 0.419 s.
			double acqTime = m_MacMeas.AcquisitionTime;
			double sampleInterval = m_MacMeas.Actual_SampleInterval;
			//15.60 MHz is the fastest sample rate possible with either IF path on the Acq Board
			double sampleRate = IFBwUtilities.GetSampleRate(sampleInterval);
			double acqNumberPoints = acqTime * sampleRate;

			if (acqNumberPoints > ACQ_POINTS_MEM_LIMIT)
			{
				// Post error message
				m_messageService.PostErrorMsg(ScpiStatusNumber.OutOfMemory, "Memory limit caused Data Acquisition to be truncated");

				// Change the time to a value that would fit in memory.
				double step = (double)(ACQ_POINTS_MEM_LIMIT * sampleInterval);
				m_MacMeas.AcquisitionTime = step;
			}
		}
		#endregion

		/// <summary>
		/// The Conditional attribute drops calls to this method from builds without the DEBUG
		/// symbol.
		/// </summary>
		[Conditional("DEBUG")]
		private void DisplayDebugMessage(string msg)
		{
			m_messageService.PostAdvisoryMsg(msg);
		}
	}
}
