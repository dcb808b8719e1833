/*
 * Implements the spectrum analyzer's "marker to" actions, which copy a marker's frequency, delta
 * or amplitude into a sweep setting such as center frequency, step, start, stop, span or reference
 * level, and also move trace positions between a marker and its display trace. The constructor
 * wraps each handler in an ImmediateAction, and ConnectScpi publishes every action in the shared
 * data dictionary and binds it to a SCPI command. Each handler reads marker and sweep parameters
 * from that same dictionary by name, validates the marker, and writes the result back to the named
 * parameter. UpdateEnabled, OnTraceZoomChange and OnZoneSpanChange switch actions on or off as the
 * span, marker mode, trace zoom or zone span view change.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using System.Collections;
using BriroDor.Utils;
using Keysight.SA.Data;
using Keysight.SA.AppCommon;
using BriroDor.Application.ResourceCatalog.files.Common;
using Keysight.SA.InstConfInterfaces;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements;
using BriroDor.Types;


namespace BriroDor.GPSA
{
	public class MarkerToGroup
	{
		#region declare delegates
    /// <summary>
    /// All eight delegate types share the single (int mkrNum) signature used as ImmediateAction
    /// callbacks, so any handler taking a 1-based marker number can be wrapped by any of them.
    /// </summary>
    private delegate void MkrToCFDelegate(int mkrNum);
    private delegate void MkrToCFStepDelegate(int mkrNum);
    private delegate void MkrToStartDelegate(int mkrNum);
    private delegate void MkrToStopDelegate(int mkrNum);
    private delegate void MkrDeltaToSpanDelegate(int mkrNum);
    private delegate void MkrDeltaToCFDelegate(int mkrNum);
    private delegate void MkrToRefLvlDelegate(int mkrNum);
    private delegate void MkrToDisplayTraceDelegate(int mkrNum);


		#endregion

		#region private data
		private ImmediateAction _markerToCF;
		private ImmediateAction _markerToZoomCF;
		private ImmediateAction _markerToZoneCF;
		private ImmediateAction _markerToCFStep;
		private ImmediateAction _markerToStart;
		private ImmediateAction _markerToStop;
		private ImmediateAction _markerDeltaToSpan;
        private ImmediateAction _markerDeltaToSpanBWCC;
		private ImmediateAction _markerDeltaToCF;
		private ImmediateAction _markerToRefLvl;
		private ImmediateAction _displayTraceToMarker;
		private ImmediateAction _markerToDisplayTrace;
		/// <summary>
		/// Upper marker count read from the "NumMarkers" entry; it sets the index range written
		/// into every SCPI marker suffix.
		/// </summary>
		private int _maxNumMarkers;
		/// <summary>
		/// Shared parameter dictionary: handlers look up every parameter in it by name on each
		/// call, and the actions are published into it.
		/// </summary>
		private IDataDictionary _data;
        private GPSAMeasurement _curMeas;
		#endregion

		/// <summary>
		/// The casts throw if curMeas is not a GPSAMeasurement or if "NumMarkers" does not hold a
		/// boxed int, so construction needs both in place.
		/// </summary>
		public MarkerToGroup(IDataDictionary state, IMeasurement curMeas)
		{
			Hashtable pd = state.SafeGet<Hashtable>("PlatformDatabase");

			_curMeas = (GPSAMeasurement) curMeas;
			_maxNumMarkers = (int)state["NumMarkers"];

			_data = state;

            _markerToCF = new ImmediateAction();
			_markerToCF.CallbackDelegate = new MkrToCFDelegate(this.MkrToCF);
			_markerToCF.IsArray = true;
			_markerToCF.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.UnableVoidMkrCarrier);

			_markerToZoomCF = new ImmediateAction();
			_markerToZoomCF.CallbackDelegate = new MkrToCFDelegate(this.MkrToZoomCF);
			_markerToZoomCF.IsArray = true;
			// Zoom and zone actions start disabled; only the trace zoom and zone span change
			// handlers turn them on.
			_markerToZoomCF.Enabled = false;
			_markerToZoomCF.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.ZoomNotOn);
			// The zoom and zone actions are also published again in ConnectScpi under
			// "MarkerToZoomCFAction" and "MarkerToZoneCFAction", so each one lives under two keys.
			_data.Add("MarkerToZoomCF", _markerToZoomCF);

			_markerToZoneCF = new ImmediateAction();
			_markerToZoneCF.CallbackDelegate = new MkrToCFDelegate(this.MkrToZoneCF);
			_markerToZoneCF.IsArray = true;
			_markerToZoneCF.Enabled = false;
			_markerToZoneCF.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.ZoomNotOn);
			_data.Add("MarkerToZoneCF", _markerToZoneCF);

			// One parameter element instance is shared by every action below that takes a marker
			// number, rather than each action having its own.
			IntDataElement mkrArrayParams = new IntDataElement(1);
			_markerToCF.MethodParameters = new DataElement[] { mkrArrayParams};

			_markerToCFStep = new ImmediateAction();
			_markerToCFStep.CallbackDelegate = new MkrToCFStepDelegate(this.MkrToCFStep);
			_markerToCFStep.IsArray = true;
			_markerToCFStep.MethodParameters = new DataElement[] { mkrArrayParams};

			_markerToCFStep.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.CannotSetMkrStopOrDelta);


			_markerToStart = new ImmediateAction();
			_markerToStart.CallbackDelegate = new MkrToStartDelegate(this.MkrToStart);
			_markerToStart.IsArray = true;
			_markerToStart.MethodParameters = new DataElement[] { mkrArrayParams};
			_markerToStart.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.CannotSetMkrStopOrDelta);

			_markerToStop = new ImmediateAction();
			_markerToStop.CallbackDelegate = new MkrToStopDelegate(this.MkrToStop);
			_markerToStop.IsArray = true;
			_markerToStop.MethodParameters = new DataElement[] { mkrArrayParams};
			_markerToStop.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.CannotSetMkrStopOrDelta);

			_markerDeltaToSpan = new ImmediateAction();
			_markerDeltaToSpan.CallbackDelegate = new MkrDeltaToSpanDelegate(this.MkrDeltaToSpan);
			_markerDeltaToSpan.IsArray = true;
			_markerDeltaToSpan.MethodParameters = new DataElement[] { mkrArrayParams};
			_markerDeltaToSpan.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.CannotSetMkrStopOrDelta);

			_markerDeltaToSpanBWCC = new ImmediateAction();
            // The BWCC variant calls the same MkrDeltaToSpan handler and differs only in its SCPI
            // command, which is built with ":SPAN" instead of ":DELTa:SPAN".
            _markerDeltaToSpanBWCC.CallbackDelegate = new MkrDeltaToSpanDelegate(this.MkrDeltaToSpan);
			_markerDeltaToSpanBWCC.IsArray = true;
			_markerDeltaToSpanBWCC.MethodParameters = new DataElement[] { mkrArrayParams};
			_markerDeltaToSpanBWCC.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.CannotSetMkrStopOrDelta);

			_markerDeltaToCF = new ImmediateAction();
			_markerDeltaToCF.CallbackDelegate = new MkrDeltaToCFDelegate(this.MkrDeltaToCF);
			_markerDeltaToCF.IsArray = true;
			_markerDeltaToCF.MethodParameters = new DataElement[] { mkrArrayParams};
			_markerDeltaToCF.DisabledErrorMessage = ApplicationResourceHelper.GetMessage(CommonResources.CannotSetMkrStopOrDelta);

			_markerToRefLvl = new ImmediateAction();
			_markerToRefLvl.CallbackDelegate = new MkrToRefLvlDelegate(this.MkrToRefLvl);
			_markerToRefLvl.IsArray = true;
			// The reference level and display trace actions get no DisabledErrorMessage, and
			// UpdateEnabled never changes their Enabled state.
			_markerToRefLvl.MethodParameters = new DataElement[] { mkrArrayParams};

			_displayTraceToMarker = new ImmediateAction();
			_displayTraceToMarker.CallbackDelegate = new MkrToDisplayTraceDelegate(this.MoveDisplayTraceToMkr);
			_displayTraceToMarker.IsArray = true;
			_displayTraceToMarker.MethodParameters = new DataElement[] { mkrArrayParams};

			_markerToDisplayTrace = new ImmediateAction();
			_markerToDisplayTrace.CallbackDelegate = new MkrToDisplayTraceDelegate(this.MoveMkrToDisplayTrace);
			_markerToDisplayTrace.IsArray = true;
			_markerToDisplayTrace.MethodParameters = new DataElement[] { mkrArrayParams};

			// Must run after every action is built, since ConnectScpi publishes and binds the
			// fields assigned above.
			ConnectScpi();
		}

		private void ConnectScpi() 
		{
			// Each command is str1 + str2 + str3 + suffix; for example, with 12 markers and an
			// empty measurement name the center command is "CALCulate:MARKer<12>[:SET]:CENTer".
			ScpiExtender se = _curMeas.ScpiExtender;

            string str1 = "CALCulate:MARKer";
            string str2 = "<" + _maxNumMarkers.ToString() + ">";
            // In SCPI, brackets mark an optional node, so ":SET" can be omitted only when the
            // current measurement name is empty; otherwise it is required.
            string str3 = _curMeas.CurrentMeasurementName == "" ? "[:SET]" : ":SET";
            string str4 = ":CENTer";
            string str5 = ":TZOom";
            string str6 = ":ZSPan";

			_data.Add("MarkerToCFAction", _markerToCF);
			string scpiCommandString = str1 + str2 + str3 + str4;
			se.SetImmediateActionCommand(_markerToCF, scpiCommandString);
			
			_data.Add("MarkerToZoomCFAction", _markerToZoomCF);
			scpiCommandString = str1 + str2 + str3 + str5 + str4;
			se.SetImmediateActionCommand(_markerToZoomCF, scpiCommandString);
			
			_data.Add("MarkerToZoneCFAction", _markerToZoneCF);
			scpiCommandString = str1 + str2 + str3 + str6 + str4;
			se.SetImmediateActionCommand(_markerToZoneCF, scpiCommandString);
			
			_data.Add("MarkerToCFStepAction", _markerToCFStep);
			scpiCommandString = str1 + str2 + str3 + ":STEP";
			se.SetImmediateActionCommand(_markerToCFStep, scpiCommandString);
			
			_data.Add("MarkerToStartAction", _markerToStart);
			scpiCommandString = str1 + str2 + str3 + ":STARt";
			se.SetImmediateActionCommand(_markerToStart, scpiCommandString);
			
			_data.Add("MarkerToStopAction", _markerToStop);
			scpiCommandString = str1 + str2 + str3 + ":STOP";
			se.SetImmediateActionCommand(_markerToStop, scpiCommandString);
			
			_data.Add("MarkerDeltaToSpanAction", _markerDeltaToSpan);
			scpiCommandString = str1 + str2 + str3 + ":DELTa:SPAN";
			se.SetImmediateActionCommand(_markerDeltaToSpan, scpiCommandString);
			
			_data.Add("MarkerDeltaToSpanBwccAction", _markerDeltaToSpanBWCC);
			scpiCommandString = str1 + str2 + str3 + ":SPAN";
			se.SetImmediateActionCommand(_markerDeltaToSpanBWCC, scpiCommandString);
			
			_data.Add("MarkerDeltaToCFAction", _markerDeltaToCF);
			scpiCommandString = str1 + str2 + str3 + ":DELTa:CENTer";
			se.SetImmediateActionCommand(_markerDeltaToCF, scpiCommandString);
			
			_data.Add("MarkerToRefLevelAction", _markerToRefLvl);
			scpiCommandString = str1 + str2 + str3 + ":RLEVel";
			se.SetImmediateActionCommand(_markerToRefLvl, scpiCommandString);
			
			_data.Add("MoveDisplayTraceToMarkerAction", _displayTraceToMarker);
			scpiCommandString = str1 + str2 + str3 + ":DTRAce";
			se.SetImmediateActionCommand(_displayTraceToMarker, scpiCommandString);
			
			_data.Add("MoveMarkerToDisplayTraceAction", _markerToDisplayTrace);
			scpiCommandString = str1 + str2 + str3 + ":MTRAce";
			se.SetImmediateActionCommand(_markerToDisplayTrace, scpiCommandString);
		}

		/// <summary>
		/// Public single-argument overload used as the main center frequency callback; it always
		/// targets the "Center Frequency UI" parameter.
		/// </summary>
		public void MkrToCF(int mkrNum)
		{
            string cfName = "Center Frequency UI";
			MkrToCF(mkrNum, cfName);
		}

		/// <summary>
		/// Works out the marker's absolute frequency as base X plus the frequency offset and, if it
		/// falls outside the start to stop range, first recenters the main sweep on the marker. For
		/// example, start 1 GHz, stop 2 GHz and a marker at 2.5 GHz gives a new main center of 2.5
		/// GHz before the zoom or zone center is set.
		/// </summary>
		private void GetMarkerOnScreen(int mkrNum) 
		{
            IDoubleParameterArray mkrXBase = _data.SafeGet<IDoubleParameterArray>("MarkerXBase");
			IFrequencyParameter mkrXOffset = _data.SafeGet<IFrequencyParameter>("Frequency Offset");
            IFrequencyParameter startFreq = _data.SafeGet<IFrequencyParameter>("Start Frequency UI");
            IFrequencyParameter stopFreq = _data.SafeGet<IFrequencyParameter>("Stop Frequency UI");

			double mkrFreq = mkrXBase[mkrNum - 1].Value + mkrXOffset.Value;

			//Check if the mkr outside the user specified range. If it is, set the center to the mkr
			if(mkrFreq > stopFreq.Value || mkrFreq < startFreq.Value) 
			{
				MkrToCF(mkrNum);
			}
		}

		/// <summary>
		/// Event handler to be hooked to trace zoom changes; it only refreshes the enabled state of
		/// the zoom center action.
		/// </summary>
		public void OnTraceZoomChange(object sender, System.EventArgs e)
		{
			MkrToZoomCFEnable();
		}

		private void MkrToZoomCFEnable() 
		{
			if(ViewUtil.IsTraceZoomOn(_data))
			{
				_markerToZoomCF.Enabled = true;
			}
			else
			{
				_markerToZoomCF.Enabled = false;
			}
		}

		/// <summary>
		/// The main sweep is brought onto the marker first and then the zoom center is set, so the
		/// two calls run in a fixed order.
		/// </summary>
		public void MkrToZoomCF(int mkrNum) 
		{
			GetMarkerOnScreen(mkrNum);
            string cfName = "TraceZoomCF";
			MkrToCF(mkrNum, cfName);
		}

		public void OnZoneSpanChange(object sender, System.EventArgs e)
		{
			MkrToZoneCFEnable();
		}

		/// <summary>
		/// Mirrors MkrToZoomCFEnable, but reads the "ZoneSpanViewOn" boolean directly instead of
		/// asking ViewUtil.
		/// </summary>
		private void MkrToZoneCFEnable() 
		{
			IBooleanParameter zoneSpanOnPar = _data.SafeGet<IBooleanParameter>("ZoneSpanViewOn");
			if(zoneSpanOnPar.Value) 
			{
				_markerToZoneCF.Enabled = true;
			}
			else
			{
				_markerToZoneCF.Enabled = false;;
			}
		}

		public void MkrToZoneCF(int mkrNum) 
		{
			GetMarkerOnScreen(mkrNum);
            string cfName = "ZoneCenter";
			MkrToCF(mkrNum, cfName);
		}

		/// <summary>
		/// Core of all center frequency actions: it writes marker X plus "Frequency Offset" into
		/// the parameter named by cfName. A marker whose X is NaN leaves the center unchanged. For
		/// example, X 1.5 GHz with a 10 MHz offset gives 1.51 GHz.
		/// </summary>
		public void MkrToCF(int mkrNum, string cfName)
		{
			MkrToValidation(mkrNum);

			IFrequencyParameter centerFreq = _data.SafeGet<IFrequencyParameter>(cfName);
			IFrequencyParameter mathFreqOffset = _data.SafeGet<IFrequencyParameter>("Frequency Offset");
			IDoubleParameterArray MarkerXBase = _data.SafeGet<IDoubleParameterArray>("MarkerXBase");

			if (!Double.IsNaN(MarkerXBase[mkrNum - 1].Value))
			{
				centerFreq.Value = MarkerXBase[mkrNum - 1].Value + mathFreqOffset.Value;
			}
		}

		/// <summary>
		/// In delta mode the step is the signed difference from the reference marker, so a 1 GHz
		/// marker with a 1.5 GHz reference gives -0.5 GHz. In other modes the step is the marker's
		/// own X. The offset is not added in either case.
		/// </summary>
		public void MkrToCFStep(int mkrNum)
 		{
			MkrToValidation(mkrNum);

            IFrequencyParameter centerFreqStep = _data.SafeGet<IFrequencyParameter>("Center Frequency Step");
            IDoubleParameterArray markerXBase = _data.SafeGet<IDoubleParameterArray>("MarkerXBase");
			IEnumParameterArray mkrMode = _data.SafeGet<IEnumParameterArray>("MarkerMode");
			IIntParameterArray mkrRef = _data.SafeGet<IIntParameterArray>("MarkerRef");
			
			double mkrFreq = markerXBase[mkrNum - 1].Value;

			if ((MarkerMode)mkrMode[mkrNum - 1].Value == MarkerMode.Delta)
			{
				// MarkerRef stores a 1-based marker number, so one is subtracted to index
				// MarkerXBase.
				int refMkrNum = mkrRef[mkrNum- 1].Value - 1;
				double refMkrFreq = markerXBase[refMkrNum].Value;
				if (Double.IsNaN(mkrFreq) || Double.IsNaN(refMkrFreq))
					return;

				centerFreqStep.Value = mkrFreq - refMkrFreq;
			}
			else
			{
				if (!Double.IsNaN(mkrFreq))
				{
					centerFreqStep.Value = mkrFreq;
				}
			}
		}

		/// <summary>
		/// Unlike MkrToCF, start and stop are set from the raw marker X, without the frequency
		/// offset; NaN leaves them unchanged.
		/// </summary>
		public void MkrToStart(int mkrNum)
		{
			MkrToValidation(mkrNum);

			IFrequencyParameter startFreq = _data.SafeGet<IFrequencyParameter>("Start Frequency UI");
			IDoubleParameterArray MarkerXBase = _data.SafeGet<IDoubleParameterArray>("MarkerXBase");

			if (!Double.IsNaN(MarkerXBase[mkrNum - 1].Value))
			{
				startFreq.Value = MarkerXBase[mkrNum - 1].Value;
			}
		}

		public void MkrToStop(int mkrNum)
		{
			MkrToValidation(mkrNum);

			IFrequencyParameter stopFreq = _data.SafeGet<IFrequencyParameter>("Stop Frequency UI");
			IDoubleParameterArray MarkerXBase = _data.SafeGet<IDoubleParameterArray>("MarkerXBase");

			if (!Double.IsNaN(MarkerXBase[mkrNum - 1].Value))
			{
				stopFreq.Value = MarkerXBase[mkrNum - 1].Value;
			}
		}

		/// <summary>
		/// Sets start and stop to the marker pair, the lower frequency always becoming start. For
		/// example, ref 2 GHz and marker 1 GHz give start 1 GHz and stop 2 GHz. The span in force
		/// before the change is copied into "LastSpan".
		/// </summary>
		public void MkrDeltaToSpan(int mkrNum)
		{
			MkrDeltaToValidation(mkrNum);

			IFrequencyParameter startFreq = _data.SafeGet<IFrequencyParameter>("Start Frequency UI");
			IFrequencyParameter stopFreq = _data.SafeGet<IFrequencyParameter>("Stop Frequency UI");
			IDoubleParameterArray MarkerXBase = _data.SafeGet<IDoubleParameterArray>("MarkerXBase");
			IIntParameterArray MarkerRef = _data.SafeGet<IIntParameterArray>("MarkerRef");

			// Change start and stop frequency based on reference marker
			double mkrFreq = MarkerXBase[mkrNum-1].Value;
			double refMkrFreq = MarkerXBase[MarkerRef[mkrNum-1].Value-1].Value;

			if (Double.IsNaN(mkrFreq) || Double.IsNaN(refMkrFreq))
				return;

			IFrequencyParameter spanFreq = _data.SafeGet<IFrequencyParameter>("Span");
			// Captured before start and stop are written, because those writes change the span.
			double lastSpan = spanFreq.Value;
			if (refMkrFreq < mkrFreq)
			{
				startFreq.Value = refMkrFreq;
				stopFreq.Value = mkrFreq;
			}
			else
			{
				startFreq.Value = mkrFreq;
				stopFreq.Value = refMkrFreq;
			}

			IFrequencyParameter lastSpanFreq = _data.SafeGet<IFrequencyParameter>("LastSpan");
			lastSpanFreq.Value = lastSpan;
		}

		/// <summary>
		/// Sets the center frequency to the absolute distance between the marker and its reference,
		/// for example |3 GHz - 1 GHz| = 2 GHz. The marker is then switched to Normal mode and
		/// moved to the center value that was actually stored.
		/// </summary>
		public void MkrDeltaToCF(int mkrNum)
		{

			MkrDeltaToValidation(mkrNum);

			IFrequencyParameter centerFrequency = _data.SafeGet<IFrequencyParameter>("Center Frequency UI");
			IDoubleParameterArray MarkerXBase = _data.SafeGet<IDoubleParameterArray>("MarkerXBase");
			IIntParameterArray MarkerRef = _data.SafeGet<IIntParameterArray>("MarkerRef");

			double mkrFreq = MarkerXBase[mkrNum-1].Value;
			double refMkrFreq = MarkerXBase[MarkerRef[mkrNum-1].Value-1].Value;
			if (Double.IsNaN(mkrFreq) || Double.IsNaN(refMkrFreq))
				return;
			double deltaFreq = Math.Abs(mkrFreq-refMkrFreq);

			if (!Double.IsNaN(deltaFreq))
			{
				centerFrequency.Value = deltaFreq;

				IEnumParameterArray MarkerMode = _data.SafeGet<IEnumParameterArray>("MarkerMode");
				MarkerMode[mkrNum - 1].Value = Types.MarkerMode.Normal;
				// Reads centerFrequency.Value back rather than reusing deltaFreq, so the marker
				// lands on whatever value the parameter holds after the write.
				MarkerXBase[mkrNum-1].Value = centerFrequency.Value;
			}
		}

		/// <summary>
		/// Checks only that the marker is on, not zero span. NaN or infinite amplitudes, which a
		/// marker off the trace can give, leave the reference level unchanged.
		/// </summary>
		public void MkrToRefLvl(int mkrNum)
		{
			AffirmMarkerOn(mkrNum);

			IAmplitudeParameter refLvl = _data.SafeGet<IAmplitudeParameter>("YRefValue");
			IDoubleParameterArray MarkerYBase = _data.SafeGet<IDoubleParameterArray>("MarkerYBase");
			double mkrYValue = MarkerYBase[mkrNum - 1].Value;
			if (!Double.IsNaN(mkrYValue) && !Double.IsInfinity(mkrYValue))
			{
				refLvl.Value = mkrYValue;
			}
		}

		/// <summary>
		/// In zero span an error is posted when a message service exists, and the code then goes on
		/// to turn the marker on and select it.
		/// </summary>
		private void MkrToValidation(int mkrNum) 
		{
			IBooleanParameter zeroSpanBool = _data.SafeGet<IBooleanParameter>("ZeroSpanBoolean");

			if(zeroSpanBool.Value.Equals(true)) 
			{
				IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();

				if (msgService != null)
				{
                    msgService.PostErrorMsg(ScpiStatusNumbers.Marker_to_function_is_not_allowed_in_zero_span, ApplicationResourceHelper.GetMessage(CommonResources.CannotPerformMktToOpInZeroSpan));
				}
			}

			AffirmMarkerOn(mkrNum);
		}

		/// <summary>
		/// Runs the same zero span check plus a delta mode check, each posting its own error. It
		/// then selects the marker without switching it on.
		/// </summary>
		private void MkrDeltaToValidation(int mkrNum) 
		{
			IBooleanParameter zeroSpanBool = _data.SafeGet<IBooleanParameter>("ZeroSpanBoolean");

			if(zeroSpanBool.Value.Equals(true)) 
			{
				IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();

				if (msgService != null)
				{
                    msgService.PostErrorMsg(ScpiStatusNumbers.Marker_to_function_is_not_allowed_in_zero_span, ApplicationResourceHelper.GetMessage(CommonResources.CannotPerformMktToOpInZeroSpan));
				}
			}

			IEnumParameterArray mkrMode = _data.SafeGet<IEnumParameterArray>("MarkerMode");

			if((MarkerMode)mkrMode[mkrNum-1].Value != MarkerMode.Delta) 
			{
				IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();

				if (msgService != null)
				{
                    msgService.PostErrorMsg(ScpiStatusNumbers.Command_not_allowed_as_currently_selected, ApplicationResourceHelper.GetMessage(CommonResources.MktIsNotInDeltaMode));
				}
			}

			UpdateSelectedMarker(mkrNum);
		}

		/// <summary>
		/// Switches the marker on if needed and makes it the selected marker; the on-check skips a
		/// redundant parameter write.
		/// </summary>
		public void AffirmMarkerOn(int mkrNum) 
		{
			IBooleanParameterArray mkrState = _data.SafeGet<IBooleanParameterArray>("MarkerState");
			if(!mkrState[mkrNum -1].Value)  
			{
				mkrState[mkrNum-1].Value = true;
			}
			UpdateSelectedMarker(mkrNum);
		}

		/// <summary>
		/// Writes only when the value differs, which avoids a parameter set and any change handling
		/// tied to it when the marker is already selected.
		/// </summary>
		private void UpdateSelectedMarker(int mkrNum) 
		{
			IIntParameter selectedMkr = _data.SafeGet<IIntParameter>("SelectedMarker");
			if(selectedMkr.Value != mkrNum) 
			{
				selectedMkr.Value = mkrNum;
			}
		}

		/// <summary>
		/// Zero span disables the six frequency actions. Otherwise the four plain actions are
		/// enabled, and the two delta actions follow deltaMkr. Zoom, zone, reference level and
		/// display trace actions are not touched here.
		/// </summary>
		public void UpdateEnabled(bool zerospan, bool deltaMkr)
		{
			if(zerospan)
			{	
				_markerToCF.Enabled = false;
				_markerToCFStep.Enabled = false;
				_markerToStart.Enabled = false;
				_markerToStop.Enabled = false;
				_markerDeltaToSpan.Enabled = false;
				_markerDeltaToCF.Enabled = false;
			}
			else
			{
				_markerToCF.Enabled = true;
				_markerToCFStep.Enabled = true;
				_markerToStart.Enabled = true;
				_markerToStop.Enabled = true;

				if (deltaMkr)
				{
					_markerDeltaToSpan.Enabled = true;
					_markerDeltaToCF.Enabled = true;
				}
				else
				{
					_markerDeltaToSpan.Enabled = false;
					_markerDeltaToCF.Enabled = false;
				}
			}
		}

		/// <summary>
		/// Copies the marker's Z position into the entry for the trace the marker sits on. A marker
		/// number of zero or less falls back to the selected marker, or to marker 1 when none is
		/// stored. Nothing happens when "TraceMarkers" is missing.
		/// </summary>
		public void MoveDisplayTraceToMkr(int mkrNum)
		{
			IIntParameterArray traceMkr = _data.Contains("TraceMarkers") ? _data["TraceMarkers"] as IIntParameterArray : null;
			IIntParameterArray mkrTraceNum = _data.SafeGet<IIntParameterArray>("MarkerTraceNum");  
			if (traceMkr != null)
			{
				int mkrN = mkrNum-1;					  // 0 based
				if (mkrN<0)
				{
					IIntParameter selectedMkr = _data.Contains("SelectedMarker") ? _data["SelectedMarker"] as IIntParameter : null;
					mkrN = selectedMkr!=null ? selectedMkr.Value-1 : 0; // 0 based
				}
				// MarkerTraceNum holds a 1-based trace number for each marker, which indexes
				// TraceMarkers by trace.
				int mkrZero = mkrTraceNum[mkrN].Value-1;	// 0 based
				AffirmMarkerOn(mkrN+1);						// 1 based
				IIntParameterArray mkrZPosUI = _data.SafeGet<IIntParameterArray>("MarkerZPosUI");
				// If MarkerZPosUI is too short for this marker, the trace entry is written back
				// with its current value.
				traceMkr[mkrZero].Value = mkrZPosUI.Size>mkrN ? mkrZPosUI[mkrN].Value : traceMkr[mkrZero].Value;
			}
		}

		/// <summary>
		/// The reverse of MoveDisplayTraceToMkr: the marker's Z position is set from its trace's
		/// entry, with the same fallback to the selected marker and the same guards on missing
		/// arrays.
		/// </summary>
		public void MoveMkrToDisplayTrace(int mkrNum)
		{
			IIntParameterArray traceMkr = _data.Contains("TraceMarkers") ? _data["TraceMarkers"] as IIntParameterArray : null;
			IIntParameterArray mkrTraceNum = _data.SafeGet<IIntParameterArray>("MarkerTraceNum");
			if (traceMkr != null)
			{
				int mkrN = mkrNum-1;					 // 0 based
				if (mkrN<0)
				{
					IIntParameter selectedMkr = _data.Contains("SelectedMarker") ? _data["SelectedMarker"] as IIntParameter : null;
					mkrN = selectedMkr!=null ? selectedMkr.Value-1 : 0; // 0 based
				}
				int mkrZero = mkrTraceNum[mkrN].Value-1;	// 0 based
				AffirmMarkerOn(mkrN+1);						// 1 based
				IIntParameterArray mkrZPosUI = _data.SafeGet<IIntParameterArray>("MarkerZPosUI");
				// Skips the write when MarkerZPosUI has no slot for this marker, which leaves the
				// marker position as it was.
				if (mkrZPosUI.Size>mkrN)
				{
					mkrZPosUI[mkrN].Value = traceMkr[mkrZero].Value;
				}
			}
		}

	}
}
