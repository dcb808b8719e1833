/*
 * Builds and holds the trace and detector settings of the frequency scan. The constructor creates
 * per-trace parameter arrays of TRACE_NUM elements: detector, trace type, update, display, state,
 * search and detector mapping. It also creates copy and exchange controls and a shared
 * "IsNewTraceResults" flag array placed in the data dictionary. When the platform database reports
 * no EMC support, the quasi-peak, EMI average and RMS average detector choices are disabled.
 * ConnectScpi adds a [:SENSe]:FSCan:DETector:TRACe<n> command and query, which go through
 * SetDetectorType and GetDetectorType to translate between TraceDetector and Detector values.
 */
using System;
using System.Collections ;
using System.ComponentModel;

using BriroDor.Application ;
using BriroDor.InstInterfaces;
using BriroDor.Types ;

using Keysight.Ccl.Api ;
using Keysight.Ccl.Api.UI ;
using Keysight.Ccl.Api.UI.Scpi ;
using Keysight.Ccl.Api.UI.UIAdapters ;
using Keysight.SA.Data;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;

namespace BriroDor.Measurements.FrequencyScan
{
    using TraceType = BriroDor.Types.TraceType;
	/// <summary>
	/// Creates the trace and detector state of the frequency scan measurement.
	/// </summary>
	[DesignerCategory( "" )]
	public class TraceDetStateFactory : StateFactoryBase
	{
		#region __NestedTypes

		/// <summary>
		/// Signatures match GetDetectorType and SetDetectorType so the SCPI actions in ConnectScpi
		/// can call them with the 1-based trace suffix.
		/// </summary>
		private delegate TraceDetector GetDetectorTypeDelegate( int trace ) ;
		private delegate void SetDetectorTypeDelegate( int trace, TraceDetector detType ) ;
		/// <summary>
		/// Wraps DoCopyNow and DoExchangeNow as the callbacks of the copy and exchange immediate
		/// actions.
		/// </summary>
		private delegate void ImmediateActionDelegate();
		#endregion

		#region Constructor/destructors
		/// <summary>
		/// TraceDetStateFactory constructor
		/// </summary>
		public TraceDetStateFactory(IMeasurement theMeas , IDataDictionary data, string measNode) : base (measNode+"TraceDetStateFactory")
		{
			// The cast throws InvalidCastException unless theMeas is a FreqScanMeasurement; the
			// copy and exchange callbacks depend on this reference.
			m_freqScanMeas = (FreqScanMeasurement) theMeas;

			factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
			// Messages from this "EMIReceiver" resource manager supply the trace type disabled
			// text and the errors posted by SetDetectorType.
			m_resources =	factory.GetResourceManager("EMIReceiver");
			m_msgService = InstrumentServiceProvider.GetService<IMessageService>();
			m_data = data;

			Hashtable platformDB = data.SafeGet<Hashtable>("PlatformDatabase");
			// Unboxing to bool throws if "EMCSupportAvail" is missing or null, so the platform
			// database must already hold this entry.
			bool scanSupport = (bool) platformDB["EMCSupportAvail"];

			#region Create Local Parameters
			// Selected trace is 1-based, from 1 to TRACE_NUM in steps of 1, and starts at 1.
			m_selectedTrace = new IntParameter();	
			m_selectedTrace.Key = NameStrings.SelectedTrace;
			m_selectedTrace.MinValue = (int) 1 ;
			m_selectedTrace.MaxValue = (int) FreqScanMeasurement.TRACE_NUM ;
			m_selectedTrace.Value = m_selectedTrace.DefaultValue = (int) 1 ;
			m_selectedTrace.StepProvider = new LinearSequenceProvider(1.0);
			m_selectedTrace.SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveStateOnly ;

			EnumMemberInfoHashtable enumMemberInfo = new EnumMemberInfoHashtable();
			// The six members listed here are the detector choices each trace offers;
			// Detector.Normal is not among them.
			enumMemberInfo.Add(new EnumMemberInfo(Detector.Peak, "Peak", "POSitive", 2, true, true));
			enumMemberInfo.Add(new EnumMemberInfo(Detector.QuasiPeak, "Quasi Peak", "QPEak", 5, true, true));
			enumMemberInfo.Add(new EnumMemberInfo(Detector.EmiAverage, "EMI Average", "EAVerage", 6, true, true));
			enumMemberInfo.Add(new EnumMemberInfo(Detector.RmsAverage, "RMS Average", "RAVerage", 7, true, true));
			enumMemberInfo.Add(new EnumMemberInfo(Detector.Average, "Average", "AVERage", 1, true, true));
			enumMemberInfo.Add(new EnumMemberInfo(Detector.NegativePeak, "Neg Peak", "NEGative", 3, true, true));

			// Each element's starting value and default come from
			// DetectorCoupling.DefaultTraceDetector at the 0-based trace index, so that table
			// needs at least TRACE_NUM entries.
			m_detectorArray = new EnumParameterArray<Detector>(enumMemberInfo, true);
			m_detectorArray.CustomerVisible = true ;
			m_detectorArray.DisabledErrorMessage = "";
			m_detectorArray.Key = "Detector" ;
			m_detectorArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveStateOnly ;
			m_detectorArray.Size = FreqScanMeasurement.TRACE_NUM;
			for( int ii=0 ; ii<FreqScanMeasurement.TRACE_NUM ; ii++ )
			{
				m_detectorArray[ii].CustomerVisible = true ;
				m_detectorArray[ii].DisabledErrorMessage = "";
				m_detectorArray[ii].DisplayName = "" ;
				m_detectorArray[ii].FormatProvider = null ;
				m_detectorArray[ii].Key = "" ;
				m_detectorArray[ii].Value = m_detectorArray[ii].DefaultValue = DetectorCoupling.DefaultTraceDetector[ii];


				// set hidden bit if option not present
				if (!scanSupport)
				{
					// Disabled separately on every element, so no trace can select these three
					// detectors without the EMC option.
					m_detectorArray[ii].GetEnumMemberInfo( Detector.QuasiPeak ).Enabled = false;
					m_detectorArray[ii].GetEnumMemberInfo( Detector.RmsAverage ).Enabled = false;
					m_detectorArray[ii].GetEnumMemberInfo( Detector.EmiAverage ).Enabled = false;
				}
			}

			// legacy parameter
			m_legacyDetector = new EnumParameter<Detector>(true);
			// Default Normal is not one of the six members given to m_detectorArray.
			m_legacyDetector.Key = "LegacyDetector";
			m_legacyDetector.DefaultValue = Detector.Normal ;

			// set hidden bit if option not present
			if (!scanSupport)
			{
				// Same option gating as the per-trace elements, so the legacy parameter also
				// cannot select these three detectors.
				m_legacyDetector.GetEnumMemberInfo(Detector.QuasiPeak).Enabled = false;
				m_legacyDetector.GetEnumMemberInfo(Detector.EmiAverage).Enabled = false;
				m_legacyDetector.GetEnumMemberInfo(Detector.RmsAverage).Enabled = false;
			}

			// Every trace type starts as Clear.
			m_traceTypeArray = EnumParameterArray<TraceType>.EasyCreateEnumParameterArray(TraceType.Clear, true);
			m_traceTypeArray.CustomerVisible = true ;
			m_traceTypeArray.DisabledErrorMessage = "";
			m_traceTypeArray.Key = "Trace Type" ;
			m_traceTypeArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveStateOnly ;
			m_traceTypeArray.Size = FreqScanMeasurement.TRACE_NUM;
			// The number in the angle brackets is TRACE_NUM, and measNode is inserted between
			// :TRACe and :TYPE. Example: measNode "X" with TRACE_NUM 3 gives ":TRACe<3>:X:TYPE".
			SetScpiCommand(m_traceTypeArray, string.Format(":TRACe<{0}>:"+ measNode +":TYPE", FreqScanMeasurement.TRACE_NUM.ToString()), true, true, false);
			for( int ii=0 ; ii<FreqScanMeasurement.TRACE_NUM ; ii++ )
			{
				m_traceTypeArray[ii].CustomerVisible = true ;
				m_traceTypeArray[ii].DisabledErrorMessage = "";
				m_traceTypeArray[ii].DisplayName = "" ;
				m_traceTypeArray[ii].FormatProvider = null ;
				m_traceTypeArray[ii].Key = "" ;
				// Overwrites the empty message set a few lines above, so a disabled trace type
				// reports that the measurement is running.
				m_traceTypeArray[ii].DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.MeasurementRunning");
				m_traceTypeArray[ii].DefaultValue =
					m_traceTypeArray[ii].Value = TraceType.Clear;
			}

			m_traceUpdateState = new BooleanParameterArray();
			m_traceUpdateState.CustomerVisible = true ;
			m_traceUpdateState.DefaultValue = false;
			m_traceUpdateState.DisabledErrorMessage = "";
			m_traceUpdateState.Key = "Trace Update" ;
			m_traceUpdateState.SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveStateOnly ;
			m_traceUpdateState.Size = FreqScanMeasurement.TRACE_NUM ;
			SetScpiCommand(m_traceUpdateState, string.Format(":TRACe<{0}>:"+ measNode +":UPDate",FreqScanMeasurement.TRACE_NUM.ToString()), true, true, false);
			// Both aliases act on the same update array as the :UPDate command, so the display
			// window trace state commands change trace update.
			SetScpiCommandAlias(m_traceUpdateState, string.Format("DISPlay:WINDow:TRACe<{0}>[:STATe]",FreqScanMeasurement.TRACE_NUM.ToString()), true, true, false);
			SetScpiCommandAlias(m_traceUpdateState, string.Format("DISPlay:TRACe<{0}>[:STATe]",FreqScanMeasurement.TRACE_NUM.ToString()), true, true, false);

			for (int ii = 0; ii < FreqScanMeasurement.TRACE_NUM; ii++)
			{
				m_traceUpdateState[ii].CustomerVisible = true ;
				m_traceUpdateState[ii].DisabledErrorMessage = "";
				m_traceUpdateState[ii].DisplayName = "" ;
				// The default tables hold three entries and are indexed by ii, so a TRACE_NUM
				// above 3 would throw IndexOutOfRangeException here and in the loops below.
				m_traceUpdateState[ii].Value = m_traceUpdateState[ii].DefaultValue = DefaultTraceUpdateStateArray[ii];
				m_traceUpdateState[ii].FormatProvider = null ;
				// Element keys are 0-based index strings "0", "1", "2", although SCPI trace
				// suffixes are 1-based.
				m_traceUpdateState[ii].Key = ii.ToString() ;
				m_traceUpdateState[ii].WrapAround = true ;
			}

			m_traceDisplayState = new BooleanParameterArray();
			m_traceDisplayState.CustomerVisible = true ;
			m_traceDisplayState.DefaultValue = false;
			m_traceDisplayState.DisabledErrorMessage = "";
			m_traceDisplayState.Key = "Trace Display" ;
			m_traceDisplayState.SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveStateOnly ;
			m_traceDisplayState.Size = FreqScanMeasurement.TRACE_NUM ;
			SetScpiCommand(m_traceDisplayState, string.Format(":TRACe<{0}>:"+ measNode +":DISPlay",FreqScanMeasurement.TRACE_NUM.ToString()), true, true, false);

			for (int ii = 0; ii < FreqScanMeasurement.TRACE_NUM; ii++)
			{
				m_traceDisplayState[ii].CustomerVisible = true ;
				m_traceDisplayState[ii].DisabledErrorMessage = "";
				m_traceDisplayState[ii].DisplayName = "" ;
				// Only trace 1 starts displayed; traces 2 and 3 start hidden.
				m_traceDisplayState[ii].Value = m_traceDisplayState[ii].DefaultValue = DefaultTraceDisplayStateArray[ii];
				m_traceDisplayState[ii].FormatProvider = null ;
				m_traceDisplayState[ii].Key = ii.ToString() ;
				m_traceDisplayState[ii].WrapAround = true ;
			}

			m_traceStateArray = new BooleanParameterArray();
			m_traceStateArray.CustomerVisible = true ;
			m_traceStateArray.DefaultValue = true;
			m_traceStateArray.DisabledErrorMessage = "";
			m_traceStateArray.Key = NameStrings.TraceStateArray ;
			m_traceStateArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveStateOnly ;
			m_traceStateArray.Size = FreqScanMeasurement.TRACE_NUM ;
			for( int ii=0 ; ii<FreqScanMeasurement.TRACE_NUM ; ii++ )
			{
				m_traceStateArray[ii].CustomerVisible = true ;
				m_traceStateArray[ii].DisabledErrorMessage = "";
				m_traceStateArray[ii].DisplayName = "" ;
				// Every trace starts with its state on.
				m_traceStateArray[ii].Value = m_traceStateArray[ii].DefaultValue = DefaultTraceStateArray[ii];
				m_traceStateArray[ii].FormatProvider = null ;
				m_traceStateArray[ii].Key = ii.ToString() ;
				m_traceStateArray[ii].WrapAround = true ;
			}
			
			m_traceSearchStateArray = new BooleanParameterArray();
			m_traceSearchStateArray.CustomerVisible = true ;
			m_traceSearchStateArray.DefaultValue = false;
			m_traceSearchStateArray.DisabledErrorMessage = "";
			m_traceSearchStateArray.Key = NameStrings.TraceSearchStateArray ;
			m_traceSearchStateArray.SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveStateOnly ;
			m_traceSearchStateArray.Size = FreqScanMeasurement.TRACE_NUM ;
			for( int ii=0 ; ii<FreqScanMeasurement.TRACE_NUM ; ii++ )
			{
				m_traceSearchStateArray[ii].CustomerVisible = true ;
				m_traceSearchStateArray[ii].DisabledErrorMessage = "";
				m_traceSearchStateArray[ii].DisplayName = "" ;
				// Element values and defaults come from DefaultTraceStateArray, so each search
				// flag starts true even though the array-level default is false.
				m_traceSearchStateArray[ii].Value = m_traceSearchStateArray[ii].DefaultValue = DefaultTraceStateArray[ii];
				m_traceSearchStateArray[ii].FormatProvider = null ;
				m_traceSearchStateArray[ii].Key = ii.ToString() ;
				m_traceSearchStateArray[ii].WrapAround = true ;
			}

			// Hidden and never saved; this constructor sets no element values, so the mapping must
			// be filled elsewhere.
			m_traceDetectorMapping = new IntParameterArray();
			m_traceDetectorMapping.CustomerVisible = false ;
			m_traceDetectorMapping.DisabledErrorMessage = "";
			m_traceDetectorMapping.Key = NameStrings.TraceDetectorMapping ;
			m_traceDetectorMapping.SaveRecallType = Keysight.SA.Data.SaveRecallType.DontSave  ;
			m_traceDetectorMapping.Size = FreqScanMeasurement.TRACE_NUM ;


			// Copy and exchange ---------------------------------------------------
			//  From
			m_fromTrace = new EnumParameter<TraceNames>(true);
			m_fromTrace.Key = NameStrings.FromTrace ;
			// From defaults to Trace1 and To defaults to Trace2, so an untouched copy goes from
			// trace 1 to trace 2.
			m_fromTrace.DefaultValue = m_fromTrace.Value = TraceNames.Trace1 ;
			m_fromTrace.SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveStateOnly ;

			//  To
			m_toTrace = new EnumParameter<TraceNames>(true);
			m_toTrace.Key = NameStrings.ToTrace ;
			m_toTrace.DefaultValue = m_toTrace.Value = TraceNames.Trace2 ;
			m_toTrace.SaveRecallType = Keysight.SA.Data.SaveRecallType.SaveStateOnly ;

			//  Copy Now
			m_copyNow = data[NameStrings.CopyTrace] as ImmediateAction;
			if (m_copyNow == null)
			{
				m_copyNow = new ImmediateAction();
				data.Add(NameStrings.CopyTrace, m_copyNow);
				m_copyNow.CallbackDelegate = new ImmediateActionDelegate(this.DoCopyNow);
			}

			//  Exchange Now
			m_exchangeNow = data[NameStrings.ExchangeTrace] as ImmediateAction;
			if(m_exchangeNow == null)
			{
				m_exchangeNow = new ImmediateAction();
				data.Add(NameStrings.ExchangeTrace, m_exchangeNow);
				m_exchangeNow.CallbackDelegate = new ImmediateActionDelegate(this.DoExchangeNow);
			}

			// Starts at 0 and is not saved, so it resets with each new factory.
			m_dirtyInactiveTrace = new IntParameter() ;
			m_dirtyInactiveTrace.DefaultValue = 0 ;
			m_dirtyInactiveTrace.Key = "DirtyInactiveTrace" ;
			m_dirtyInactiveTrace.Value = 0 ;
			m_dirtyInactiveTrace.SaveRecallType = Keysight.SA.Data.SaveRecallType.DontSave ;

			m_beenActive = new BooleanParameterArray();
			m_beenActive.Size = FreqScanMeasurement.TRACE_NUM ;
			m_beenActive.Key = "TraceBeenActive" ;
			m_beenActive.SaveRecallType = Keysight.SA.Data.SaveRecallType.DontSave ;
			// Only defaults are set; the elements' current values are left unchanged here.
			for( int ii=0; ii<m_beenActive.Size; ii++)
			{
				m_beenActive[ii].DefaultValue = false ;
			}

			// A place for measurements to signal that traces need to be cleared
			m_isNewRes = new bool[FreqScanMeasurement.TRACE_NUM];
			for( int ii=0; ii<m_isNewRes.Length; ii++)
			{
				m_isNewRes[ii] = true ;
			}
			// The array itself goes into the dictionary, so flags written by measurements through
			// "IsNewTraceResults" are the same elements this factory holds.
			data.Add("IsNewTraceResults", m_isNewRes);

			m_averType = new EnumParameter<AverageType>(true) ;
			m_averType.Key = "Average Type" ;
			// Averaging type defaults to maximum hold.
			m_averType.DefaultValue = AverageType.MaximumHold ;
			m_averType.DisplayName = "Aver Type" ;

			#endregion
               
		}
		#endregion Constructor/destructors
	
		#region Public Methods
		/// <summary>
		/// Configure scpi for the state factory.
		/// </summary>
		/// <param name="tree"> Scpi tree.</param>
		public void ConnectScpi( ScpiTree tree)
		{
			// The suffix bound is fixed at 3 here, separate from TRACE_NUM.
			const int numTraces=3;
			EnumDataElement detArg = new EnumDataElement(TraceDetector.Peak);
			NumericSuffixDataElement trace = new NumericSuffixDataElement(numTraces);
			EnumParameter detArgPar = new EnumParameter(detArg);

			// The trace suffix and the detector argument are passed to SetDetectorType in that
			// order, matching its (trace, detType) parameters.
			CommandUIAction cmdAction = new CommandUIAction(new SetDetectorTypeDelegate(this.SetDetectorType), null, new IScpiSetting[] { trace, detArg });
			ScpiCommand setDet = new ScpiCommand(new ScpiParameter[] { detArgPar }, cmdAction);

			// The query passes only the suffix to GetDetectorType and returns the result through
			// detArg.
			QueryUIAction queryAction = new QueryUIAction( new GetDetectorTypeDelegate( this.GetDetectorType ), detArg, new IScpiSetting[] { trace } ) ;
			ScpiQuery getDet = new ScpiQuery(null, queryAction, new ScpiParameter[] { detArgPar });

			// FSCan must already exist in the tree. DETector gets no command or query of its own,
			// and TRACe carries both, giving [:SENSe]:FSCan:DETector:TRACe<n>.
			ScpiNode fscan = tree.FindNode("[:SENSe]:FSCan");

			ScpiNode detnode = fscan.AddChild("DETector", null, null);
			ScpiNode numnode = detnode.AddChild("TRACe", setDet, getDet);
			numnode.NumericSuffix = trace;		
		}
		#endregion Public Methods 

		#region privates and callback support
		/// <summary>
		/// Rejects the change while ranges are being scanned. Example: scan not stopped, 2 ranges
		/// on, sequence PerRange gives the multiple-range error. With only 1 range, the second
		/// check runs instead and looks only at the FM and remeasure flags. The trace is 1-based,
		/// and trace - 1 indexes the array registered as "Detector".
		/// </summary>
		public void SetDetectorType(int trace, TraceDetector detType)
		{
			IBooleanParameter isScanStoppedPar = m_data.SafeGet<IBooleanParameter>(NameStrings.IsScanStopped);
			IBooleanParameter isFMStoppedPar = m_data.SafeGet<IBooleanParameter>(NameStrings.IsFMStopped);
			IBooleanParameter isRemeasStoppedPar = m_data.SafeGet<IBooleanParameter>(NameStrings.IsRemeasStopped);
			IIntParameter rangeNumberStateOnPar = m_data.SafeGet<IIntParameter>(NameStrings.RangeNumberStateOn);
			IEnumParameter scanSequencePar = m_data.SafeGet<IEnumParameter>(NameStrings.ScanSequence);
			// Range count above 1 and PerRange sequencing are both needed, together with a running
			// scan, for this branch.
			if (!isScanStoppedPar.Value && rangeNumberStateOnPar.Value > 1 && (ScanSequence)scanSequencePar.Value == ScanSequence.PerRange)
			{
				m_msgService.PostErrorMsg( ScpiStatusNumber.SettingsConflict, m_resources.GetMessage("EMIReceiver.MultipleRangeScanning") );
				return ;
			}
			else if (!isFMStoppedPar.Value || !isRemeasStoppedPar.Value)
			{
				m_msgService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, m_resources.GetMessage("EMIReceiver.MeasurementRunning"));
				return;
			}
			IEnumParameterArray detParArray = m_data.SafeGet<IEnumParameterArray>("Detector");
			// TraceDetector values without a case leave the detector unchanged and post no error.
			switch (detType)
			{
				case TraceDetector.Peak:
					detParArray[trace - 1].Value = Detector.Peak;
					break ;
				// Pit is the SCPI name for the negative peak detector.
				case TraceDetector.Pit:
					detParArray[trace - 1].Value = Detector.NegativePeak;
					break ;
				case TraceDetector.QuasiPeak:
					detParArray[trace - 1].Value = Detector.QuasiPeak;
					break ;
				case TraceDetector.EmiAverage:
					detParArray[trace - 1].Value = Detector.EmiAverage;
					break ;
				case TraceDetector.RmsAverage:
					detParArray[trace - 1].Value = Detector.RmsAverage;
					break;
				case TraceDetector.Average:
					detParArray[trace - 1].Value = Detector.Average;
					break;
			}

		}

		/// <summary>
		/// Reads m_detectorArray directly and maps Detector back to TraceDetector, the reverse of
		/// SetDetectorType. Example: trace 2 holding NegativePeak returns Pit.
		/// </summary>
		TraceDetector GetDetectorType( int trace)
		{
			switch ((Detector)m_detectorArray[trace - 1].Value)
			{
				case Detector.Peak:
					return TraceDetector.Peak;
				case Detector.NegativePeak:
					return TraceDetector.Pit;
				case Detector.QuasiPeak:
					return TraceDetector.QuasiPeak;
				case Detector.EmiAverage:
					return TraceDetector.EmiAverage;
				case Detector.RmsAverage:
					return TraceDetector.RmsAverage;
				case Detector.Average:
					return TraceDetector.Average;
			}
			// Any detector without a case, such as Normal, is reported as Peak.
			return TraceDetector.Peak;
		}

		#region Copy Now & Exchange Now
		/// <summary>
		/// Uses the From and To values current when the action fires.
		/// </summary>
		private void DoCopyNow()
		{
			m_freqScanMeas.CopyTrace((TraceNames)m_fromTrace.Value, (TraceNames)m_toTrace.Value);
		}

		/// <summary>
		/// Swaps the two traces chosen by From and To in the owning measurement.
		/// </summary>
		private void DoExchangeNow()
		{
			m_freqScanMeas.ExchangeTrace((TraceNames)m_fromTrace.Value, (TraceNames)m_toTrace.Value);
		}
		#endregion

		#endregion

		#region __privates
		/// <summary>
		/// Each table has three entries indexed by the 0-based trace, so it must match TRACE_NUM.
		/// </summary>
		private static readonly bool[] DefaultTraceStateArray = { true, true, true };
		private static readonly bool[] DefaultTraceDisplayStateArray = { true, false, false };
		private static readonly bool[] DefaultTraceUpdateStateArray = { true, false, false };

		private IIntParameter m_selectedTrace ;
		private IEnumParameterArray m_detectorArray ;
		private IEnumParameterArray m_traceTypeArray ;
		private IEnumParameter m_legacyDetector;
		private IBooleanParameterArray m_traceStateArray ;
		private IBooleanParameterArray m_traceUpdateState ;
		private IBooleanParameterArray m_traceDisplayState ;
		private IBooleanParameterArray m_traceSearchStateArray ;
		/// <summary>
		/// Per-trace detector mapping, filled outside this constructor.
		/// </summary>
		private IIntParameterArray m_traceDetectorMapping ;

		// Controls for the copy and exchange functions
		private IEnumParameter m_fromTrace;
		private IEnumParameter m_toTrace;
		private ImmediateAction m_copyNow;
		private ImmediateAction m_exchangeNow;
		/// <summary>
		/// Starts at 0 and is never saved.
		/// </summary>
		private IIntParameter m_dirtyInactiveTrace;
		/// <summary>
		/// Per-trace flags; only their defaults are set in this class.
		/// </summary>
		private IBooleanParameterArray m_beenActive;
		private IEnumParameter m_averType;
		/// <summary>
		/// Shared with measurements through the "IsNewTraceResults" dictionary entry.
		/// </summary>
		private bool[] m_isNewRes;
		private FreqScanMeasurement m_freqScanMeas;
		private ISAResourceManager m_resources;
		/// <summary>
		/// Kept after the constructor uses it to obtain m_resources.
		/// </summary>
		private ISAResourceManagerFactory factory;
		private IMessageService m_msgService;
		/// <summary>
		/// SetDetectorType reads scan state and the "Detector" array from this dictionary on every
		/// call.
		/// </summary>
		private IDataDictionary m_data;
		#endregion

	}
}
