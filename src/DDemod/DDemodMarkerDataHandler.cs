/*
 * Maintains the marker state of a digital-demodulation measurement kept in a shared data
 * dictionary, and computes marker X and Y readouts from the measurement's result traces. Every
 * marker setting is a per-marker parameter array fetched from the dictionary by key on each
 * access. The handlers registered in InitializeEvents react to changes in those arrays by keeping
 * each marker's type, on/off state, window, trace, reference and position consistent with one
 * another. Positions are written through SetMarkerAbsXPosition, which can shift coupled markers on
 * the same kind of X axis. Readouts pick a result trace from the marker window's selection and
 * format, then map the marker's absolute X to a sample, interpolating, packing bits or reading
 * interleaved I/Q as the trace requires. Marker numbers in SelectedMarker and the reference array,
 * and window numbers, are 1-based, while array indices are 0-based; Initialize must run once after
 * construction so the handlers are connected.
 */
using System;
using System.Linq;

using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

using BriroDor.Types;
using BriroDor.Serialize;
using BriroDor.Application;
using BriroDor.InstInterfaces;

using Agilent.Vsa.Trace.Interop;
using Agilent.Vsa.Assets.Interop;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;

using Keysight.NativeMemory.Arrays;


namespace BriroDor.Measurements.DDemod
{
    /// <summary>
    /// Base handler built to be specialised: most handlers and readout helpers are virtual, and
    /// InitializeLocal, MarkerAbsXFromXIndex, GetMarkerXIndex and the sweep, detector and time
    /// getters return fixed values here that a derived class can replace.
    /// </summary>
    public class  DDemodMarkerDataHandler
	{
		 #region member variables
		/// <summary>
		/// Maps a resolution-bandwidth value to a noise-bandwidth factor. GetNoiseBw looks up an
		/// exact RBW key here only when the sweep type is not swept, and falls back to
		/// NOISEBW_FACTOR_DEFAULT when the key is missing.
		/// </summary>
		protected System.Collections.Hashtable m_noiseTable;

        /// <summary>
        /// Noise-bandwidth factor that GetNoiseBw uses for a non-swept RBW with no entry in
        /// m_noiseTable.
        /// </summary>
        private const double NOISEBW_FACTOR_DEFAULT = 1.06;
        /// <summary>
        /// Noise-bandwidth factor that GetNoiseBw uses whenever GetSweepType reports a swept
        /// acquisition; with the base GetSweepType that is every call.
        /// </summary>
        private const double FFT_NORMFACTOR_GAUSSIAN = 1.0559;

		/// <summary>
		/// Shared parameter store. Every property below fetches its parameter from it by key again
		/// on each access, so this class holds no parameter object between calls.
		/// </summary>
		protected IDataDictionary                           _dataDictionary;

		/// <summary>
		/// Number of markers, fixed at construction; it bounds the loops in recall, all-off,
		/// any-on, turn-off and coupling code.
		/// </summary>
		protected int                                       _numOfMarkers;

        /// <summary>
        /// Holds the handler registrations made in InitializeEvents, so they can be dropped and
        /// restored as a group around preset and recall.
        /// </summary>
        protected EventConnectionManager                    _eventConnectionManager;
        /// <summary>
        /// Message service fetched once in the constructor and used to post execution errors from
        /// the handlers.
        /// </summary>
        protected IMessageService                           _messageService;
		#endregion

		#region member properties
        /// <summary>
        /// Per-window result selection, indexed by window number minus one; its change handler
        /// re-derives the trace of each marker on that window.
        /// </summary>
        protected IEnumParameterArray WindowDataSourceArray
        {
            get
            {
                return (_dataDictionary.SafeGet<IEnumParameterArray>("WindowResultSelection"));
            }
        }

        /// <summary>
        /// Per-window result format, indexed by window number minus one; together with the
        /// selection it decides which marker trace a window shows.
        /// </summary>
        protected IEnumParameterArray WindowDataFormatArray
        {
            get
            {
                return (_dataDictionary.SafeGet<IEnumParameterArray>("WindowResultFormat"));
            }
        }

		/// <summary>
		/// Absolute X of each marker, in the unit of its trace's axis. A value of 0.0 is treated as
		/// not yet placed by MarkerStateValueChanged, and turning a marker off resets it to 0.0.
		/// </summary>
		protected IDoubleParameterArray MarkerAbsXArray
		{
			get
			{
				return (_dataDictionary.SafeGet<IDoubleParameterArray>("MarkerAbsX"));
			}
		}

        /// <summary>
        /// Stored Y per marker, held as an object and cast to double by readers; Fixed markers keep
        /// their captured Y here and Delta readouts subtract it.
        /// </summary>
        protected IParameterArray MarkerYDataArray
        {
            get
            {
                return (_dataDictionary.SafeGet<IParameterArray>("MarkerYValue"));
            }
        }

        /// <summary>
        /// Stored imaginary Y per marker, written alongside MarkerYDataArray when a Fixed marker on
        /// a complex IQ trace captures its value.
        /// </summary>
        protected IParameterArray MarkerYImagDataArray
        {
            get
            {
                return (_dataDictionary.SafeGet<IParameterArray>("MarkerYImagValue"));
            }
        }

		/// <summary>
		/// X as entered per marker: absolute for Normal and Fixed markers, and relative to the
		/// reference marker's absolute X for Delta markers, as MarkerXDataTouchedOrChanged shows.
		/// </summary>
		protected IDoubleParameterArray MarkerXDataArray
		{
			get
			{
				return (_dataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue"));
			}
		}

		/// <summary>
		/// Alternative position input per marker; its handler converts it to an absolute X through
		/// MarkerAbsXFromXIndex.
		/// </summary>
		protected IDoubleParameterArray MarkerXIndexDataArray
		{
			get
			{
				return (_dataDictionary.SafeGet<IDoubleParameterArray>("MarkerXPosition"));
			}
		}

		/// <summary>
		/// On/off state per marker; MarkerTypeValueChanged keeps it in step with the type, off
		/// exactly when the type is Off.
		/// </summary>
		protected IBooleanParameterArray MarkerStateDataArray
		{
			get
			{
				return (_dataDictionary.SafeGet<IBooleanParameterArray>("MarkerState"));
			}
		}

		/// <summary>
		/// Marker type per marker (Off, Normal, Fixed, Delta); writing it drives most of the
		/// cascade in MarkerTypeValueChanged.
		/// </summary>
		protected IEnumParameterArray MarkerTypeDataArray
		{
			get
			{
				return (_dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum"));
			}
		}

		/// <summary>
		/// Window each marker sits on, as a 1-based window number.
		/// </summary>
		protected IIntParameterArray MarkerWindowDataArray
		{
			get
			{
				return (_dataDictionary.SafeGet<IIntParameterArray>("MarkerWindow"));
			}
		}

		/// <summary>
		/// Trace each marker reads; GetMarkerTrace rewrites it from the marker's window every time
		/// it is asked.
		/// </summary>
		protected IEnumParameterArray MarkerTraceDataArray
		{
			get
			{
				return (_dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum"));
			}
		}

		/// <summary>
		/// Reference marker for each Delta marker, as a 1-based marker number; code subtracts one
		/// to index the arrays.
		/// </summary>
		protected IIntParameterArray MarkerRefDataArray
		{
			get
			{
				return (_dataDictionary.SafeGet<IIntParameterArray>("ReferenceTo"));
			}
		}

		/// <summary>
		/// Marker coupling switch; SetMarkerAbsXPosition checks it for null before reading it, and
		/// only couples when it is set.
		/// </summary>
		protected IBooleanParameter MarkerCoupling
		{
			get
			{
				return (_dataDictionary.SafeGet<IBooleanParameter>("CoupleMarkers"));
			}
		}

		/// <summary>
		/// Marker last turned on or changed, as a 1-based marker number; the handlers write index +
		/// 1 here.
		/// </summary>
		protected IIntParameter SelectedMarker
		{
			get
			{
                return (_dataDictionary.SafeGet<IIntParameter>("SelectedMarker"));
			}
		}

		/// <summary>
		/// Time unit per marker, indexed the same way as the marker arrays, since
		/// XAxisTimeUnitChanged uses its index for both the window lookup and MarkerXDataArray.
		/// </summary>
		protected IEnumParameterArray XAxisTimeUnitArray
		{
			get
			{
				return (_dataDictionary.SafeGet<IEnumParameterArray>("XTraceTimeUnit"));
			}
		}

        /// <summary>
        /// Marker function per marker; any value other than Off switches Y readouts to band
        /// calculations on spectrum traces.
        /// </summary>
        protected IEnumParameterArray MarkerFuncTypeArray
        {
            get
            {
                return (_dataDictionary.SafeGet<IEnumParameterArray>("MarkerFunctionType"));
            }
        }

        /// <summary>
        /// Width of the marker-function band, centred on the marker's absolute X.
        /// </summary>
        protected IDoubleParameterArray BandSpanArray
        {
            get
            {
                return (_dataDictionary.SafeGet<IDoubleParameterArray>("MarkerBandSpan"));
            }
        }

        /// <summary>
        /// Left band edge as entered; the readouts derive edges from position and span through
        /// GetBandLeft and GetBandRight instead of reading this array.
        /// </summary>
        protected IDoubleParameterArray BandLeftArray
        {
            get
            {
                return (_dataDictionary.SafeGet<IDoubleParameterArray>("MarkerBandLeft"));
            }
        }

        /// <summary>
        /// Right band edge as entered; like the left edge it is turned into a new marker position
        /// and span by its handler.
        /// </summary>
        protected IDoubleParameterArray BandRightArray
        {
            get
            {
                return (_dataDictionary.SafeGet<IDoubleParameterArray>("MarkerBandRight"));
            }
        }
		#endregion

		#region Constructor
		/// <summary>
		/// Stores the dictionary and marker count only; no handler is connected until Initialize is
		/// called.
		/// </summary>
		public DDemodMarkerDataHandler(int markerCount, IDataDictionary dic)
		{
            _dataDictionary = dic;
			_numOfMarkers = markerCount;
            // Created empty here; InitializeEvents fills it and the preset and recall handlers
            // switch it off and on.
            _eventConnectionManager = new EventConnectionManager(false, true);
            _messageService = InstrumentServiceProvider.GetService<IMessageService>();
		}
		#endregion

		#region public virtual function

		/// <summary>
		/// InitializeLocal runs before InitializeEvents, so anything a derived InitializeLocal sets
		/// up is in place before any marker handler can fire.
		/// </summary>
		public void Initialize()
		{
			InitializeLocal();
			InitializeEvents();
		}

        #endregion
        /// <summary>
        /// Returns null when the key is null or not in the dictionary, so callers can probe
        /// optional parameters without calling SafeGet on an absent key.
        /// </summary>
        protected TOut NullableSafeGet<TOut>(string key) where TOut : class
        {
            if ((key != null) && _dataDictionary.Contains(key)){
                return _dataDictionary.SafeGet<TOut>(key);
            }
            return null as TOut;
        }


		#region protected virtual function

		/// <summary>
		/// Empty in this class; a hook that Initialize calls before handlers are registered.
		/// </summary>
		protected virtual void InitializeLocal()
		{
		}

		/// <summary>
		/// Registers every marker handler with the connection manager and subscribes to the
		/// dictionary's preset and recall events, which requires the dictionary to implement
		/// ISaveRecallable or the cast throws InvalidCastException. X, X index, band span and band
		/// edge handlers are registered through both Add and AddToDataTouched, so one handler
		/// serves both kinds of notification; state and type use separate handlers for the two. The
		/// four dictionary subscriptions are made directly, not through the manager, so
		/// DisconnectEvents does not remove them and they keep firing.
		/// </summary>
		protected virtual void InitializeEvents()
		{

			_eventConnectionManager.Add(XAxisTimeUnitArray, XAxisTimeUnitChanged);
			
			_eventConnectionManager.Add(MarkerXDataArray, MarkerXDataTouchedOrChanged);
			_eventConnectionManager.AddToDataTouched(MarkerXDataArray, MarkerXDataTouchedOrChanged);

			_eventConnectionManager.Add(MarkerXIndexDataArray, MarkerXIndexDataTouchedOrChanged);
            _eventConnectionManager.AddToDataTouched(MarkerXIndexDataArray, MarkerXIndexDataTouchedOrChanged);
		
			_eventConnectionManager.Add(MarkerStateDataArray, MarkerStateValueChanged);
			_eventConnectionManager.AddToDataTouched(MarkerStateDataArray, MarkerStateDataTouched);
		
			_eventConnectionManager.Add(MarkerTypeDataArray, MarkerTypeValueChanged);
			_eventConnectionManager.AddToDataTouched(MarkerTypeDataArray, MarkerTypeDataTouched);
			
			_eventConnectionManager.Add(MarkerRefDataArray, MarkerRefDataValueChanged);

            _eventConnectionManager.Add(WindowDataSourceArray, WindowDataSourceChanged);
            _eventConnectionManager.Add(WindowDataFormatArray, WindowDataFormatChanged);
			_eventConnectionManager.Add(MarkerWindowDataArray, MarkerWindowValueChanged);
			_eventConnectionManager.Add(MarkerTraceDataArray, MarkerTraceValueChanged);

            _eventConnectionManager.Add(MarkerFuncTypeArray, MarkerFuncTypeValueChanged);
            _eventConnectionManager.Add(BandSpanArray, BandSpanDataTouchedOrChanged);
            _eventConnectionManager.AddToDataTouched(BandSpanArray, BandSpanDataTouchedOrChanged);
            _eventConnectionManager.Add(BandRightArray, BandRightDataTouchedOrChanged);
            _eventConnectionManager.AddToDataTouched(BandRightArray, BandRightDataTouchedOrChanged);
            _eventConnectionManager.Add(BandLeftArray, BandLeftDataTouchedOrChanged);
            _eventConnectionManager.AddToDataTouched(BandLeftArray, BandLeftDataTouchedOrChanged);

            ((ISaveRecallable)_dataDictionary).Recalling += OnRecalling;
            ((ISaveRecallable)_dataDictionary).Recalled += OnRecalled;
            ((ISaveRecallable)_dataDictionary).Presetting += OnPresetting;
            ((ISaveRecallable)_dataDictionary).Presetted += OnPresetted;
		}

        /// <summary>
        /// Drops all managed handlers before a preset, so the preset's parameter writes do not run
        /// marker logic; OnPresetted reconnects them.
        /// </summary>
        private void OnPresetting ( object sender , EventArgs e )
        {
            _eventConnectionManager.DisconnectEvents();
        }

        private void OnPresetted ( object sender , EventArgs e )
        {
            _eventConnectionManager.ConnectEvents();
        }

        /// <summary>
        /// Disconnects handlers first, then presets each marker type, so the type cascade in
        /// MarkerTypeValueChanged does not run while the recall sets values.
        /// </summary>
        private void OnRecalling ( object sender , EventArgs e )
        {
            _eventConnectionManager.DisconnectEvents();
            for ( int i = 0 ; i < _numOfMarkers; i++ ) {
                MarkerTypeDataArray[i].Preset();
            }
        }

        /// <summary>
        /// Reads SelectedMarker before reconnecting and writes the same value back afterwards, so
        /// that write happens while the handlers are connected again.
        /// </summary>
        private void OnRecalled ( object sender , EventArgs e )
        {
            int temp = SelectedMarker.Value;
            _eventConnectionManager.ConnectEvents();
            SelectedMarker.Value = temp;
        }

		/// <summary>
		/// Each state write that changes the value runs MarkerStateValueChanged, which sets the
		/// type to Off, zeroes the absolute X and turns Delta markers that referenced this marker
		/// into Normal ones.
		/// </summary>
		public virtual void MarkerAllOff()
		{
			for(int i=0 ; i < _numOfMarkers; i++)
			{
				MarkerStateDataArray[i].Value = false;
			}
		}

		/// <summary>
		/// GetSelectedMarker is 1-based, hence the minus one. Setting Delta runs the Delta branch
		/// of MarkerTypeValueChanged, which turns the reference marker on and makes it Fixed.
		/// </summary>
		public virtual void MarkerZeroDelta()
		{
			int zeroBasedSelectedMarker = GetSelectedMarker()-1;
			IEnumParameter t = MarkerTypeDataArray[zeroBasedSelectedMarker];
			t.Value = MarkerType.Delta;
		}

		/// <summary>
		/// Takes a 1-based marker number and runs under DataObject.SyncRoot, the same lock
		/// SetMarkerAbsXPosition and GetMarkerAbsXPosition take, so these writes do not interleave
		/// with other locked marker code.
		/// </summary>
		public void DoCenterFreqToMarker(int indexOne)
		{
			lock(DataObject.SyncRoot)
			{
				IFrequencyParameter centerFreqDataObj = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");

                int zeroBasedSelectedMarker = indexOne - 1;
                MarkerType currType = GetMarkerType(zeroBasedSelectedMarker);
                // An Off marker is made Normal first; that write runs MarkerTypeValueChanged,
                // which turns the marker on, and the change stays even when the trace check below
                // fails.
                if (currType == MarkerType.Off)
                {
                    MarkerTypeDataArray[zeroBasedSelectedMarker].Value = MarkerType.Normal;
                }

                MarkerTrace currTrace = GetMarkerTraceFromMarkerWindow(zeroBasedSelectedMarker);
                // Only the RF spectrum trace has an absolute frequency X usable as a center
                // frequency; other traces post an execution error and leave the center frequency
                // unchanged.
                if (!DDemodMeasUtils.IsRfSpectrumTrace(currTrace))
                {
                    IMessageService _messageService = InstrumentServiceProvider.GetService<IMessageService>();
                    _messageService.PostErrorMsg(ScpiStatusNumber.ExecutionError__221, "Mkr->CF only available for Spectrum trace!");
                    return;
                }
                else
                {
                    // Copies the marker's stored absolute X straight into the center frequency
                    // parameter.
                    centerFreqDataObj.Value = MarkerAbsXArray[zeroBasedSelectedMarker].Value;
                }
			}
		}

		/// <summary>
		/// Stops at the first marker whose state is on; with a marker count of zero it is false.
		/// </summary>
		public bool IsAnyMarkerOn
		{
			get
			{
				for (int i = 0; i < _numOfMarkers; i++)
				{
					if(GetMarkerState(i))
					{
						return true;
					}
				}
				return false;
			}
		}

		#endregion

		#region protected virtual event handler

        /// <summary>
        /// Converts a marker's X between seconds and symbols when its time unit switches, using the
        /// SymbolRate parameter; traces whose X unit is fixed are skipped. Example: 2e-6 s at 1e6
        /// symbols per second becomes 2 symbols, and switching back divides by the rate again. Any
        /// other pair of old and new units leaves X unchanged.
        /// </summary>
        protected void XAxisTimeUnitChanged(object sender, EventArgs args)
        {
            int index = XAxisTimeUnitArray.FindIndex(sender);

            if (IsFixedXScaleUnit(index))
            {
                return;
            }

            IFrequencyParameter symbolrateDataObj = _dataDictionary.SafeGet<IFrequencyParameter>("SymbolRate");
            double xValue = MarkerXDataArray[index].Value;
            if (((TraceTimeUnit)XAxisTimeUnitArray[index].Value == TraceTimeUnit.Symbol) && ((TraceTimeUnit)XAxisTimeUnitArray[index].PreviousValue == TraceTimeUnit.Second))
            {
                MarkerXDataArray[index].Value = xValue *  symbolrateDataObj.Value;
            }
            if (((TraceTimeUnit)XAxisTimeUnitArray[index].Value == TraceTimeUnit.Second) && ((TraceTimeUnit)XAxisTimeUnitArray[index].PreviousValue == TraceTimeUnit.Symbol))
            {
                MarkerXDataArray[index].Value = xValue / symbolrateDataObj.Value ;
            }
        }

        /// <summary>
        /// Looks up the marker's 1-based window, hence the minus one, and tests that window's
        /// result selection and format.
        /// </summary>
        private bool IsFixedXScaleUnit(int index)
        {
            int windowSelection = GetMarkerWindow(index);
            TraceDataType curTD = (TraceDataType)(_dataDictionary.SafeGet<IEnumParameterArray>("WindowResultSelection")[windowSelection - 1].Value);
            TraceFormatType curTF = (TraceFormatType)(_dataDictionary.SafeGet<IEnumParameterArray>("WindowResultFormat")[windowSelection - 1].Value);

            return IsFixedXScaleUnit(curTD, curTF);
        }

        /// <summary>
        /// True for result types whose X axis has a single unit, and for measured or reference IQ
        /// time data shown in IQ or constellation format; for everything else a time-unit change
        /// converts the marker's X.
        /// </summary>
        private bool IsFixedXScaleUnit(TraceDataType tdt, TraceFormatType tft)
        {
            if ((tdt == TraceDataType.NoData) ||
               (tdt == TraceDataType.SearchTime) ||
               (tdt == TraceDataType.Time) ||
               (tdt == TraceDataType.Spectrum) ||
               (tdt == TraceDataType.IqMeasSpectrum) ||
               (tdt == TraceDataType.IqRefSpectrum) ||
               (tdt == TraceDataType.ErrorVectorSpectrum) ||
               (tdt == TraceDataType.ChFreqResponse) ||
               (tdt == TraceDataType.DemodResults) ||
               (tdt == TraceDataType.DemodBits) ||
               (tdt == TraceDataType.DecodeResults) ||
               (tdt == TraceDataType.NoData))
            {
                return true;
            }

            if (((tdt == TraceDataType.IqMeasTime) && ((tft == TraceFormatType.IQ) || (tft == TraceFormatType.Const))) ||
                ((tdt == TraceDataType.IqRefTime) && ((tft == TraceFormatType.IQ) || (tft == TraceFormatType.Const))))
            {
                return true;
            }

            return false;
        }

		/// <summary>
		/// Runs on every change or touch of a marker's entered X: it first snaps X for traces that
		/// only have whole positions, then turns the entered X into an absolute X for an on marker.
		/// </summary>
		protected virtual void MarkerXDataTouchedOrChanged(object sender, EventArgs args)
		{
			int index = MarkerXDataArray.FindIndex(sender);

			// Constellation markers snap to a symbol. For offset-QPSK formats X goes to the half
			// symbol at or below it, e.g. 3.7 gives Math.Floor(7.4) * 5 / 10 = 3.5; otherwise to
			// the whole symbol below, e.g. 3.7 gives 3. A snapped value floors to itself, so a
			// repeat pass changes nothing.
			if((GetMarkerTrace(index) == DDemodTraces.MarkerTrace.IqMeasConst)||(GetMarkerTrace(index) == DDemodTraces.MarkerTrace.IqRefConst))
			{
				double timevalue = MarkerXDataArray[index].Value;
                if (DDemodMeasUtils.IsOffsetQpskFormat(_dataDictionary) || DDemodMeasUtils.IsShapedOqpskFormat(_dataDictionary)) //not showing the value out of the time trace range
                {
                    MarkerXDataArray[index].Value = Math.Floor(timevalue * 10 / 5) * 5 / 10;
                }
                else
                {
                    MarkerXDataArray[index].Value = Math.Floor(timevalue);
                }
			}
			
			// Bit traces keep X on whole symbols, e.g. 4.9 becomes 4.
			if(GetMarkerTrace(index) == DDemodTraces.MarkerTrace.DemodBits)
			{
				double timevalue = MarkerXDataArray[index].Value;
				MarkerXDataArray[index].Value = Math.Floor(timevalue);
			}

			// Only an on marker gets an absolute X. A Delta marker's X is relative: absolute =
			// reference absolute + X, e.g. reference at 10 and X of 2.5 gives 12.5; if the
			// reference is off, GetMarkerAbsXPosition returns NaN and so does the sum. Both writes
			// go through SetMarkerAbsXPosition with coupling allowed.
			if(GetMarkerState(index))
			{
				if(GetMarkerType(index).Equals(MarkerType.Delta))
				{
					int refIndex = GetMarkerReference(index)-1;
                    SetMarkerAbsXPosition(index, GetMarkerAbsXPosition(refIndex) + MarkerXDataArray[index].Value);
				}
				else
				{
                    SetMarkerAbsXPosition(index, MarkerXDataArray[index].Value);
				}
			}
		}

		/// <summary>
		/// Ignores a NaN index and a NaN conversion result. In this class MarkerAbsXFromXIndex
		/// returns 0.0, so without an override any valid index moves an on marker to absolute X 0,
		/// with coupling allowed.
		/// </summary>
		protected virtual void MarkerXIndexDataTouchedOrChanged(object sender, EventArgs args) // This is linked to marker position
		{
			int index = MarkerXIndexDataArray.FindIndex(sender);

			if(GetMarkerState(index) && !double.IsNaN(MarkerXIndexDataArray[index].Value))
			{
				double newMarkerAbsX = MarkerAbsXFromXIndex(index, MarkerXIndexDataArray[index].Value);

				if(!Double.IsNaN(newMarkerAbsX))
				{
					SetMarkerAbsXPosition(index, newMarkerAbsX);
				}
			}
		}

		/// <summary>
		/// Keeps type, position and selection consistent with a marker's on/off state.
		/// </summary>
		protected virtual void MarkerStateValueChanged(object sender, EventArgs args)
		{
			int index = MarkerStateDataArray.FindIndex(sender);

			if(GetMarkerState(index))
			{
				// Turning a marker on makes it the selected marker (1-based) and, if its type was
				// Off, makes it Normal.
				SelectedMarker.Value = index + 1;

				if(GetMarkerType(index) == MarkerType.Off)
				{
					MarkerTypeDataArray[index].Value = MarkerType.Normal;
				}

				// An absolute X of 0.0 counts as unplaced, so a marker turned on at exactly 0 is
				// moved to its trace's default position; the move skips coupling.
				if(Math.Abs(MarkerAbsXArray[index].Value) < Double.Epsilon)
				{
					SetMarkerAbsXPosition(index, MarkerDefaultPosition(index), true);
				}
			}
			else
			{
				// Turning off resets type and X, so the next turn-on starts from the default
				// position.
				MarkerTypeDataArray[index].Value = MarkerType.Off;
				MarkerAbsXArray[index].Value = 0.0;


				// Any Delta marker whose 1-based reference equals this marker's number (index + 1)
				// falls back to Normal, since its reference is gone.
				for(int i = 0; i < _numOfMarkers; i++)
				{
					if(GetMarkerType(i) == MarkerType.Delta && GetMarkerReference(i) == index + 1)
					{
						MarkerTypeDataArray[i].Value = MarkerType.Normal;
					}
				}
			}
		}

		/// <summary>
		/// A touch that leaves the marker on only updates the selection; a touch on an off marker
		/// does nothing.
		/// </summary>
		protected virtual void MarkerStateDataTouched(object sender, EventArgs args)
		{
			int index = MarkerStateDataArray.FindIndex(sender);

			if (GetMarkerState(index))
			{
				// set the flag that keeps track which marker got toggled last
				SelectedMarker.Value = index + 1;
			}
		}

		/// <summary>
		/// Drives the cascade on a type change: Off clears the state, every other type sets it,
		/// updates the display name and selects the marker, and Fixed and Delta also capture
		/// values.
		/// </summary>
		protected virtual void MarkerTypeValueChanged(object sender, EventArgs args)
		{
			int index = MarkerTypeDataArray.FindIndex(sender);

			if(MarkerTypeDataArray[index].Value.Equals(MarkerType.Off))
			{
				MarkerStateDataArray[index].Value = false;
			}
			else if(MarkerTypeDataArray[index].Value.Equals(MarkerType.Normal))
			{
				MarkerStateDataArray[index].Value = true;
				// Normal markers get the normal display name from DDemodMarkerStateFactory for
				// this index.
				MarkerXDataArray[index].DisplayName = DDemodMarkerStateFactory.GetNormalMarkerDisplayName(index);

				// set the flag that keeps track which marker got toggled last
				SelectedMarker.Value = index + 1;
			}
			else if(MarkerTypeDataArray[index].Value.Equals(MarkerType.Fixed))
			{
				MarkerStateDataArray[index].Value = true;
				MarkerXDataArray[index].DisplayName = DDemodMarkerStateFactory.GetFixedMarkerDisplayName(index);

				// set the flag that keeps track which marker got toggled last
				SelectedMarker.Value = index + 1;

				// Coming from Off, the marker is placed at its default position without coupling
				// and its current trace Y is captured as the fixed Y; complex IQ traces store the
				// real and imaginary parts separately.
				if(MarkerTypeDataArray[index].PreviousValue.Equals(MarkerType.Off))
				{
                    MarkerStateDataArray[index].Value = true;
                     SetMarkerAbsXPosition(index, MarkerDefaultPosition(index), true);

                     if (IsSupportMarkerYComplex(index))
                     {
                         MarkerYDataArray[index].Value = GetMarkerComplexReal(index);
                         MarkerYImagDataArray[index].Value = GetMarkerComplexImag(index);
                     }
                     else
                     {
                         MarkerYDataArray[index].Value = GetMarkerAbsYPositionFromTrace(index, true);
                     }
				}
				else
					if(MarkerTypeDataArray[index].PreviousValue.Equals(MarkerType.Normal) && Double.IsNaN((double)MarkerYDataArray[index].Value))
				{
                    // Coming from Normal, Y is captured only when none was stored yet (NaN), so a
                    // previously captured fixed Y is kept.
                    if (IsSupportMarkerYComplex(index))
                    {
                        MarkerYDataArray[index].Value = GetMarkerComplexReal(index);
                        MarkerYImagDataArray[index].Value = GetMarkerComplexImag(index);
                    }
                    else
                    {
                        MarkerYDataArray[index].Value = GetMarkerAbsYPositionFromTrace(index, true);
                    }
				}
			}
			else if(MarkerTypeDataArray[index].Value.Equals(MarkerType.Delta))
			{
				// A Delta marker is turned on and renamed before its reference is prepared.
				MarkerStateDataArray[index].Value = true;
				MarkerXDataArray[index].DisplayName = DDemodMarkerStateFactory.GetDeltaMarkerDisplayName(index);

				// The reference is the 1-based marker number from MarkerRefDataArray. It is moved
				// to this marker's window, turned on and made Fixed, which runs the Fixed branch
				// of this handler for the reference.
				int refIndex = GetMarkerReference(index) - 1;

				MarkerWindowDataArray[refIndex].Value = MarkerWindowDataArray[index].Value;
				MarkerStateDataArray[refIndex].Value = true;
				MarkerTypeDataArray[refIndex].Value = MarkerType.Fixed;

				// If the reference still sits exactly at its default position, it is moved onto
				// this marker's X without coupling and its Y is captured from the trace, so the
				// delta starts at zero.
				if(Math.Abs(GetMarkerAbsXPosition(refIndex) - MarkerDefaultPosition(refIndex)) < Double.Epsilon)
				{				
                    SetMarkerAbsXPosition(refIndex, GetMarkerAbsXPosition(index), true);

                    if (IsSupportMarkerYComplex(refIndex))
                    {
                        MarkerYDataArray[refIndex].Value = GetMarkerComplexReal(refIndex);
                        MarkerYImagDataArray[refIndex].Value = GetMarkerComplexImag(refIndex);
                    }
                    else
                    {
                        MarkerYDataArray[refIndex].Value = GetMarkerAbsYPositionFromTrace(refIndex, true);            //add this to make marker function of spectrum trace works in cirmode/seg mode; not sure if it's required for all traces
                    }
				}

				// set the flag that keeps track which marker got toggled last
				SelectedMarker.Value = index + 1;
			}
		}

		/// <summary>
		/// A touch on any type other than Off selects the marker.
		/// </summary>
		protected virtual void MarkerTypeDataTouched(object sender, EventArgs args)
		{
			int index = MarkerTypeDataArray.FindIndex(sender);
			
			if(!MarkerTypeDataArray[index].Value.Equals(MarkerType.Off))
			{
				// set the flag that keeps track which marker got toggled last
				SelectedMarker.Value = index + 1;
			}

			// When both the current and previous type are Delta, the reference is moved onto this
			// marker again through MoveRefMarkers.
			if(MarkerTypeDataArray[index].Value.Equals(MarkerType.Delta) && MarkerTypeDataArray[index].PreviousValue.Equals(MarkerType.Delta))
			{
				MoveRefMarkers(index);
			}
		}

		/// <summary>
		/// Re-anchors a Delta marker's reference on the marker itself; the display name comes from
		/// CommonMarkerStateFactory here.
		/// </summary>
		private void MoveRefMarkers(int index)
		{
			MarkerStateDataArray[index].Value = true;
			MarkerXDataArray[index].DisplayName = CommonMarkerStateFactory.GetDeltaMarkerDisplayName(index);

			int refIndex = GetMarkerReference(index) - 1;
			// An off reference is made Fixed and turned on; a reference that is already on keeps
			// its type.
			if(!MarkerStateDataArray[refIndex].Value)
			{
				MarkerTypeDataArray[refIndex].Value = MarkerType.Fixed;
				MarkerStateDataArray[refIndex].Value = true;
			}

			// The reference always takes this marker's window and absolute X, the position write
			// bypassing coupling.
			MarkerWindowDataArray[refIndex].Value = MarkerWindowDataArray[index].Value;
		    SetMarkerAbsXPosition(refIndex, GetMarkerAbsXPosition(index), true);

		}

		/// <summary>
		/// Reference values are 1-based marker numbers, so one is subtracted to get the array
		/// index.
		/// </summary>
		protected virtual void MarkerRefDataValueChanged(object sender, EventArgs args)
		{
			int index = MarkerRefDataArray.FindIndex(sender);
			int refIndex = MarkerRefDataArray[index].Value-1;

			// A marker may not reference itself: the error is posted and the previous reference is
			// written back, e.g. marker 2 (index 1) given reference 2 has refIndex 1 and is
			// rejected.
			if(index == refIndex)
			{
				_messageService.PostErrorMsg(ScpiStatusNumber.ExecutionError__221, BriroDor.Application.ResourceCatalog.files.Common.CommonResources.SelfReferenceError );
				MarkerRefDataArray[index].Value = MarkerRefDataArray[index].PreviousValue;
				return;
			}

			// If this marker is on and its new reference is off, the reference is brought up as a
			// Normal marker in the same window and the selection moves to this marker; the
			// reference copies this marker's X only while it still sits at its default position.
			if(MarkerStateDataArray[index].Value && !MarkerStateDataArray[refIndex].Value)
			{
				MarkerWindowDataArray[refIndex].Value = MarkerWindowDataArray[index].Value;
				MarkerTypeDataArray[refIndex].Value = MarkerType.Normal;
				MarkerStateDataArray[refIndex].Value = true;

				if(Math.Abs(GetMarkerAbsXPosition(refIndex) - MarkerDefaultPosition(refIndex)) < Double.Epsilon)
				{
                    SetMarkerAbsXPosition(refIndex, GetMarkerAbsXPosition(index), true);
				}

				SelectedMarker.Value = index + 1;
			}
		}

        /// <summary>
        /// Window numbers are 1-based, so the changed window is its array index + 1. Marker slots 0
        /// through 11 that are on that window and on get their trace re-derived and are reset to
        /// the new trace's default position without coupling.
        /// </summary>
        protected virtual void WindowDataSourceChanged(object sender, EventArgs args)
        {
            int currWindow = WindowDataSourceArray.FindIndex(sender) + 1;

            for(int i = 0; i < 12; i++) 
            { 
                if((GetMarkerWindow(i) == currWindow) && GetMarkerState(i))
                {
                    MarkerTraceDataArray[i].Value = GetMarkerTraceFromMarkerWindow(i);
                    SetMarkerAbsXPosition(i, MarkerDefaultPosition(i), true);
                }
            }
        }

        /// <summary>
        /// Same as the selection handler but for a format change, since the format also decides a
        /// window's marker trace.
        /// </summary>
        protected virtual void WindowDataFormatChanged(object sender, EventArgs args)
        {
            int currWindow = WindowDataFormatArray.FindIndex(sender) + 1;

            for (int i = 0; i < 12; i++)
            {
                if ((GetMarkerWindow(i) == currWindow) && GetMarkerState(i))
                {
                    MarkerTraceDataArray[i].Value = GetMarkerTraceFromMarkerWindow(i);
                    SetMarkerAbsXPosition(i, MarkerDefaultPosition(i), true);
                }
            }
        }

        /// <summary>
        /// The trace is refreshed for every marker on a window change, but only an on marker is
        /// moved to the new default position.
        /// </summary>
        protected virtual void MarkerWindowValueChanged(object sender, EventArgs args)
        {
            int index = MarkerWindowDataArray.FindIndex(sender);

            MarkerTraceDataArray[index].Value = GetMarkerTraceFromMarkerWindow(index);

            if (GetMarkerState(index))
            {
                SetMarkerAbsXPosition(index, MarkerDefaultPosition(index), true);
            }
        }
	
        /// <summary>
        /// When an on marker's trace becomes a constellation, its entered X gets the same symbol
        /// snapping as in MarkerXDataTouchedOrChanged, e.g. 3.7 becomes 3.5 for offset-QPSK formats
        /// and 3 otherwise.
        /// </summary>
        protected virtual void MarkerTraceValueChanged(object sender, EventArgs args)
        {
            int index = MarkerTraceDataArray.FindIndex(sender);

            if(GetMarkerState(index))
            {
                if((GetMarkerTrace(index) == DDemodTraces.MarkerTrace.IqMeasConst)||(GetMarkerTrace(index) == DDemodTraces.MarkerTrace.IqRefConst))
			    {
				    double timevalue = MarkerXDataArray[index].Value;
				    if (DDemodMeasUtils.IsOffsetQpskFormat(_dataDictionary) ||DDemodMeasUtils.IsShapedOqpskFormat(_dataDictionary)) //OQPSK symbol rate
				    {
					    MarkerXDataArray[index].Value = Math.Floor(timevalue * 10 / 5) * 5 / 10;
				    }
				    else
				    {
					    MarkerXDataArray[index].Value = Math.Floor(timevalue);
				    }
			    }
            }
        }

        /// <summary>
        /// Enables or disables a marker function and seeds its band when it first turns on.
        /// </summary>
        protected virtual void MarkerFuncTypeValueChanged(object sender, EventArgs args)
        {
            int index = MarkerFuncTypeArray.FindIndex(sender);
            // Leaving Off seeds the band to 5 percent of the trace's span, e.g. 10 MHz gives 500
            // kHz; for non-spectrum traces GetSpanValue returns 0, so the band is 0.
            if (MarkerFuncTypeArray[index].PreviousValue.Equals(MarkerFunctionType.Off))
            {
                BandSpanArray[index].Value = (GetSpanValue(index) * 0.05);
            }
            if (!MarkerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off))
            {
                // A function on a non-spectrum trace posts an error and writes Off back; the lines
                // after still turn the marker on and make it Normal.
                if (false == DDemodMeasUtils.IsSpectrumTrace(GetMarkerTraceFromMarkerWindow(index)))
                {
                    _messageService.PostErrorMsg(ScpiStatusNumber.ExecutionError__221, "Marker Function only support spectrum trace!");
                    MarkerFuncTypeArray[index].Value = (MarkerFunctionType.Off);
                }
                MarkerStateDataArray[index].Value = true;
                if (GetMarkerType(index) != MarkerType.Normal)
                {
                    MarkerTypeDataArray[index].Value = MarkerType.Normal;
                }
            }
        }

        protected virtual void BandSpanDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = BandSpanArray.FindIndex(sender);
            GetMarkerState(index);
        }

        /// <summary>
        /// Applies only to an on marker with a function. The left edge is derived from the current
        /// position and span, not read from BandLeftArray, and a right edge below it is clamped to
        /// it. Example: left 1.0 MHz, right 1.2 MHz moves the marker to 1.1 MHz with span 0.2 MHz;
        /// a right edge of 0.9 MHz becomes 1.0 MHz with span 0.
        /// </summary>
        protected virtual void BandRightDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = BandRightArray.FindIndex(sender);
            if (GetMarkerState(index))
            {
                if (GetMarkerFunctionType(index) != MarkerFunctionType.Off)
                {
                    double curBandRight = BandRightArray[index].Value;
                    double curBandLeft = GetBandLeft(index);
                    if (curBandRight < curBandLeft)
                    {
                        BandRightArray[index].Value = curBandLeft;
                        curBandRight = curBandLeft;
                    }
                    // The marker is re-centred between the edges with coupling allowed, then the
                    // span is updated so GetBandLeft and GetBandRight reproduce these edges.
                    double markerValue = (curBandLeft + curBandRight) / 2;
                    SetMarkerAbsXPosition(index, markerValue);
                    BandSpanArray[index].Value = curBandRight - curBandLeft;
                }
            }
        }

        /// <summary>
        /// Mirror of the right-edge handler: the right edge is derived from position and span, a
        /// left edge above it is clamped to it, and the marker and span are recomputed.
        /// </summary>
        protected virtual void BandLeftDataTouchedOrChanged(object sender, EventArgs args)
        {
            int index = BandLeftArray.FindIndex(sender);
            if (GetMarkerState(index))
            {
                if (GetMarkerFunctionType(index) != MarkerFunctionType.Off)
                {
                    double curBandRight = GetBandRight(index);
                    double curBandLeft = BandLeftArray[index].Value;
                    if (curBandLeft > curBandRight)
                    {
                        BandLeftArray[index].Value = curBandRight;
                        curBandLeft = curBandRight;
                    }
                    double markerValue = (curBandLeft + curBandRight) / 2;
                    SetMarkerAbsXPosition(index, markerValue);
                    BandSpanArray[index].Value = curBandRight - curBandLeft;
                }
            }
        }
		#endregion

        /// <summary>
        /// Moves a marker with coupling applied when it is enabled.
        /// </summary>
        public void SetMarkerAbsXPosition(int index, double val)
        {
            SetMarkerAbsXPosition(index, val, false);
        }

        /// <summary>
        /// Writes a marker's absolute X under DataObject.SyncRoot, first shifting coupled markers
        /// by the same amount when coupling exists, is on and is not skipped.
        /// </summary>
        public virtual void SetMarkerAbsXPosition(int index, double val, bool skipAutoCouple)
        {
            lock (DataObject.SyncRoot)
            {

                if (MarkerCoupling != null)
                {
                    if (!skipAutoCouple) //auto marker coupling: couple the same marker type with changing the same amount
                    {
                        if (MarkerCoupling.Value) //skip auto marker coupling: marker changes typically come from propagation; couple them defeats the purpose of changing the markers
                        {
                            // The offset is taken before the target is written, e.g. moving a
                            // marker from 10 to 12 gives 2, so a Normal or Delta marker on the
                            // same kind of axis at 5 moves to 7. Fixed and Off markers stay put,
                            // and coupled markers are written straight to MarkerAbsXArray, so
                            // their moves do not couple further.
                            double offSet = val - MarkerAbsXArray[index].Value;

                            for (int i = 0; i < _numOfMarkers; i++)
                            {
                                if ((i != index) && IsSameXAxis(index, i))
                                {
                                    if (GetMarkerType(i).Equals(MarkerType.Normal) || GetMarkerType(i).Equals(MarkerType.Delta))
                                    {
                                        MarkerAbsXArray[i].Value += offSet;
                                    }
                                }
                            }
                        }
                    }
                }
                // The target itself is always written, whether or not coupling ran.
                MarkerAbsXArray[index].Value = val;
            }
        }

        /// <summary>
        /// Groups traces into symbol, time and frequency axis classes; traces in none of them, such
        /// as EqImpulse or NoData, never match, so coupling never moves them or moves others with
        /// them.
        /// </summary>
        public virtual bool IsSameXAxis(int index, int index2) //return value is true if index and index2's X axes are functionally the same
        {
            if (IsSymbolXAxis(index) && IsSymbolXAxis(index2))
            {
                return true;
            }
            if (IsTimeXAxis(index) && IsTimeXAxis(index2))
            {
                return true;
            }
            if (IsFreqAxis(index) && IsFreqAxis(index2))
            {
                return true;
            }

            return false;
        }

        //the symbol format includes all format that has symbol format. equalized version of symbol format is also included.
        private bool IsSymbolXAxis(int index)
        {
            // Each comparison calls GetMarkerTrace, which re-derives the stored trace from the
            // marker's window before returning it.
            if ((GetMarkerTrace(index) == DDemodTraces.MarkerTrace.IqMeasPolar) || 
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.IqRefPolar) || 
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.IqMeasConst) || 
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.IqRefConst) ||
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.IMeasTime) || 
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.QMeasTime) ||
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.IRefTime) || 
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.QRefTime) ||
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.IMeasEyeDiagram) ||
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.QMeasEyeDiagram) ||
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.IRefEyeDiagram) ||
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.QRefEyeDiagram) ||
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.MagError) ||
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.PhaseError) ||
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.EVM) ||
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.DemodBits))
            {
               return true; 
            }

            return false;
        }

        private bool IsTimeXAxis(int index)
        {
            // Traces whose X comes from time parameters (offset and length in seconds) in the
            // readout code.
            if ((GetMarkerTrace(index) == DDemodTraces.MarkerTrace.RfEnvelope) || 
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.SearchTime) || 
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.Time))
            {
                return true; 
            }

            return false;
        }

        //for freq related markers
        private bool IsFreqAxis(int index)
        {
            // Traces whose X is a frequency; they match the cases that build X from a center
            // frequency and bandwidth in GetXStartStop.
            if ((GetMarkerTrace(index) == DDemodTraces.MarkerTrace.RfSpectrum) || 
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.IqMeasSpectrum) || 
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.IqRefSpectrum) ||
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.EvmSpectrum) || 
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.ChFreqRespAmptd) ||
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.ChFreqRespPhase) ||
                (GetMarkerTrace(index) == DDemodTraces.MarkerTrace.ChFreqRespGroupDelay))
            {
                return true;
            }

            return false;
        }

		/// <summary>
		/// Returns NaN for an off marker, which callers treat as having no position; the lock
		/// serialises the read with SetMarkerAbsXPosition.
		/// </summary>
		public virtual double GetMarkerAbsXPosition(int index)
		{
			lock(DataObject.SyncRoot)
			{
				if(GetMarkerState(index))
				{
					double val = MarkerAbsXArray[index].Value;

					return val;
				}
				else
				{
					return Double.NaN;
				}
			}
		}

		/// <summary>
		/// Always reads the live trace, never the stored Y.
		/// </summary>
		public virtual double GetMarkerAbsYPosition(int index)
		{
			return GetMarkerAbsYPositionFromTrace(index, true);
		}

        /// <summary>
        /// Picks the result list for the marker's trace in the same way as
        /// GetMarkerAbsYPositionFromTrace, by trace, Interpolation and IqNormalizeState; a change
        /// to one selection belongs in both, and in the complex getters for the IQ traces. With
        /// interpolation off, measured and reference IQ traces both read the decision data.
        /// </summary>
        public SAListValue<float> GetTraceDataArray(int index)
        {
            SAListValue<float> src = null;

            bool isIntr = _dataDictionary.SafeGet<IBooleanParameter>("Interpolation").Value;
            bool isIqNorm = _dataDictionary.SafeGet<IBooleanParameter>("IqNormalizeState").Value;

            switch (GetMarkerTrace(index))
            {
                case DDemodTraces.MarkerTrace.IqMeasPolar:
                case DDemodTraces.MarkerTrace.IqMeasConst:
                    if (isIntr)
                    {
                        src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResIqNormalizedMeasDataV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResIqMeasDataV").Value;
                    }
                    else
                    {
                        src = _dataDictionary.SafeGet<SAListParameter<float>>("ResIqDecisionDataV").Value;
                    }
                    break;
                case DDemodTraces.MarkerTrace.IqRefPolar:
                case DDemodTraces.MarkerTrace.IqRefConst:
                    if (isIntr)
                    {
                        src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResIqNormalziedRefDataV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResIqRefDataV").Value;
                    }
                    else
                    {
                        src = _dataDictionary.SafeGet<SAListParameter<float>>("ResIqDecisionDataV").Value;
                    }
                    break;
                case DDemodTraces.MarkerTrace.RfEnvelope:
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResIqRawDataEnvelopeV").Value;
                    break;
                case DDemodTraces.MarkerTrace.SearchTime:
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResIqSearchTimeDataEnvelopeV").Value;
                    break;
                case DDemodTraces.MarkerTrace.Time:
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResIqTimeDataEnvelopeV").Value;
                    break;
                case DDemodTraces.MarkerTrace.RfSpectrum:
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResIqRawDataSpectrumV").Value;
                    break;
                case DDemodTraces.MarkerTrace.EVM:
                    src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResEvmV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResSymbolErrorV").Value;
                    break;
                case DDemodTraces.MarkerTrace.MagError:
                    src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResMagErrV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResMagErrAbsV").Value;
                    break;
                case DDemodTraces.MarkerTrace.PhaseError:
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResPhaseErrV").Value;
                    break;
                case DDemodTraces.MarkerTrace.IMeasEyeDiagram:
                case DDemodTraces.MarkerTrace.IMeasTime:
                    src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResINormalizedMeasDataV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResIMeasDataV").Value;
                    break;
                case DDemodTraces.MarkerTrace.QMeasEyeDiagram:
                case DDemodTraces.MarkerTrace.QMeasTime:
                    src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResQNormalizedMeasDataV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResQMeasDataV").Value;
                    break;
                case DDemodTraces.MarkerTrace.IRefEyeDiagram:
                case DDemodTraces.MarkerTrace.IRefTime:
                    src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResINormalizedRefDataV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResIRefDataV").Value;
                    break;
                case DDemodTraces.MarkerTrace.QRefEyeDiagram:
                case DDemodTraces.MarkerTrace.QRefTime:
                    src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResQNormalizedRefDataV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResQRefDataV").Value;
                    break;
                case DDemodTraces.MarkerTrace.IqMeasSpectrum:
                    src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResNormalizedIqMeasDataSpectrumV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResIqMeasDataSpectrumV").Value;
                    break;
                case DDemodTraces.MarkerTrace.IqRefSpectrum:
                    src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResNormalizedIqRefDataSpectrumV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResIqRefDataSpectrumV").Value;
                    break;
                case DDemodTraces.MarkerTrace.EvmSpectrum:
                    src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResNormalizedEvmSpectrumV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResEvmSpectrumV").Value;
                    break;
                case DDemodTraces.MarkerTrace.ChFreqRespAmptd:
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResAmptdVsFreqV").Value;
                    break;
                case DDemodTraces.MarkerTrace.ChFreqRespPhase:
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResPhaseVsFreqV").Value;
                    break;
                case DDemodTraces.MarkerTrace.ChFreqRespGroupDelay:
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResGroupDelayVsFreqV").Value;
                    break;
                case DDemodTraces.MarkerTrace.EqImpulse:
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResEqImpulseResponseV").Value;
                    break;
                case DDemodTraces.MarkerTrace.DemodBits:
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResDemodBitsV").Value;
                    break;
                case DDemodTraces.MarkerTrace.NoData:
                default:
                    // NoData and unlisted traces get a one-element NaN list, so GetTraceLength
                    // returns 1 for them.
                    src = new SAListValue<float>(new float[] { float.NaN });
                    break;
            }

            return src;
        }
        /// <summary>
        /// Builds the whole trace list just to count its points.
        /// </summary>
        public int GetTraceLength(int index)
        {
            return GetTraceDataArray(index).Length;
        }

        /// <summary>
        /// Maps the marker's absolute X onto the chosen result list and returns the Y there, or a
        /// band-function result when a marker function is on; NaN stands for every case with no
        /// valid value.
        /// </summary>
        public virtual double GetMarkerAbsYPositionFromTrace(int index, bool isGetValueFromTrace)
        {
            // With false it returns the stored Y without touching any trace.
            if(!isGetValueFromTrace)
            {
                return (double)MarkerYDataArray[index].Value;
            }

            // Center Frequency is the origin for the RF spectrum and channel response X ranges
            // below.
            double centerFreq = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
            int pointsPerSymbol = _dataDictionary.SafeGet<IIntParameter>("PointsPerSymbol").Value;
			
            bool isIntr = _dataDictionary.SafeGet<IBooleanParameter>("Interpolation").Value;
            bool isIqNorm = _dataDictionary.SafeGet<IBooleanParameter>("IqNormalizeState").Value;

			Keysight.SA.Data.SAListValue<float> src; 
            // Each case sets the list, the X range traceLength that the list covers, the X of its
            // first sample traceXOffset, and pointsPerSymbol. Index-based traces use length - 1,
            // so one sample step is one unit of X; time traces use seconds, and spectra a
            // bandwidth centred on a center frequency.
            double traceXOffset = Double.NaN;
            double traceLength = Double.NaN;
            double intrval = Double.NaN;
            // Set for IQ, EVM, magnitude error and phase error traces; the no-function path below
            // returns NaN for all of them.
            bool isComplex = false;
            // Marks the bit trace, whose Y is assembled from several bit samples instead of being
            // interpolated.
            bool noIdeal = false;

            switch(GetMarkerTrace(index))
            {
                case DDemodTraces.MarkerTrace.IqMeasPolar :
                case DDemodTraces.MarkerTrace.IqMeasConst :
                    if (isIntr)
                    {
                        src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResIqNormalizedMeasDataV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResIqMeasDataV").Value;
                    }
                    else
                    {
                        src = _dataDictionary.SafeGet<SAListParameter<float>>("ResIqDecisionDataV").Value;
                        pointsPerSymbol = 1; //for Ideal trace, the samples are symbol points
                    }
                    traceLength = (double)(src.Length - 1);
                    traceXOffset = 0.0;
                    isComplex = true;
                    break;
                case DDemodTraces.MarkerTrace.IqRefPolar :
                case DDemodTraces.MarkerTrace.IqRefConst :
                    if (isIntr)
                    {
                        src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResIqNormalziedRefDataV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResIqRefDataV").Value;
                    }
                    else
                    {
                        src = _dataDictionary.SafeGet<SAListParameter<float>>("ResIqDecisionDataV").Value;
                        pointsPerSymbol = 1; //for Ideal trace, the samples are symbol points
                    }
                    traceLength = (double)(src.Length - 1);
                    traceXOffset = 0.0;
                    isComplex = true;
                    break;
                case DDemodTraces.MarkerTrace.RfEnvelope:
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResIqRawDataEnvelopeV").Value;
                    traceLength = _dataDictionary.SafeGet<ITimeParameter>("ResRfEnvelopeTraceLength").Value;
                    traceXOffset = _dataDictionary.SafeGet<ITimeParameter>("ResRfEnvelopeTraceOffset").Value;
                    // Time and spectrum X is absolute, so no per-symbol scaling applies.
                    pointsPerSymbol = 1;
                    break;
                case DDemodTraces.MarkerTrace.SearchTime:
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResIqSearchTimeDataEnvelopeV").Value;
                    traceLength = _dataDictionary.SafeGet<ITimeParameter>("ResSearchTimeTraceLength").Value;
                    traceXOffset = _dataDictionary.SafeGet<ITimeParameter>("ResSearchTimeTraceOffset").Value;
                    pointsPerSymbol = 1;
                    break;
                case DDemodTraces.MarkerTrace.Time:
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResIqTimeDataEnvelopeV").Value;
                    traceLength = _dataDictionary.SafeGet<ITimeParameter>("ResTimeTraceLength").Value;
                    traceXOffset = _dataDictionary.SafeGet<ITimeParameter>("ResTimeTraceOffset").Value;
                    pointsPerSymbol = 1;
                    break;
                case DDemodTraces.MarkerTrace.RfSpectrum :
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResIqRawDataSpectrumV").Value;
                    // Spans InfoBandwidth centred on Center Frequency, e.g. 1 GHz center and 10
                    // MHz bandwidth gives a first-sample X of 995 MHz.
                    traceLength = _dataDictionary.SafeGet<IFrequencyParameter>("InfoBandwidth").Value;
                    traceXOffset = centerFreq - (traceLength / 2.0);
                    pointsPerSymbol = 1;
                    break;
                case DDemodTraces.MarkerTrace.EVM :
                    src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResEvmV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResSymbolErrorV").Value;
                    traceLength = (double)(src.Length - 1);
                    traceXOffset = 0.0;
                    isComplex = true;
                    break;
                case DDemodTraces.MarkerTrace.MagError :
                    src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResMagErrV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResMagErrAbsV").Value;
                    traceLength = (double)(src.Length - 1);
                    traceXOffset = 0.0;
                    isComplex = true;
                    break;
                case DDemodTraces.MarkerTrace.PhaseError :
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResPhaseErrV").Value;
                    traceLength = (double)(src.Length - 1);
                    traceXOffset = 0.0;
                    isComplex = true;
                    break;
                case DDemodTraces.MarkerTrace.IMeasEyeDiagram:
                case DDemodTraces.MarkerTrace.IMeasTime:
                    src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResINormalizedMeasDataV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResIMeasDataV").Value;
                    traceLength = (double)(src.Length - 1);
                    traceXOffset = 0.0;
                    break;
                case DDemodTraces.MarkerTrace.QMeasEyeDiagram:
                case DDemodTraces.MarkerTrace.QMeasTime:
                    src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResQNormalizedMeasDataV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResQMeasDataV").Value;
                    traceLength = (double)(src.Length - 1);
                    traceXOffset = 0.0;
                    break;
                case DDemodTraces.MarkerTrace.IRefEyeDiagram:
                case DDemodTraces.MarkerTrace.IRefTime:
                    src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResINormalizedRefDataV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResIRefDataV").Value;
                    traceLength = (double)(src.Length - 1);
                    traceXOffset = 0.0;
                    break;
                case DDemodTraces.MarkerTrace.QRefEyeDiagram:
                case DDemodTraces.MarkerTrace.QRefTime:
                    src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResQNormalizedRefDataV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResQRefDataV").Value;
                    traceLength = (double)(src.Length - 1);
                    traceXOffset = 0.0;
                    break;
                case DDemodTraces.MarkerTrace.IqMeasSpectrum:
                    src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResNormalizedIqMeasDataSpectrumV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResIqMeasDataSpectrumV").Value;
                    // IQ and error-vector spectra are centred on ResDemodCenterFreq, while the
                    // channel response cases below use Center Frequency with the same
                    // ResDemodBandwidth.
                    traceLength = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    traceXOffset = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodCenterFreq").Value - (traceLength / 2.0);
                    pointsPerSymbol = 1;
                    break;
                case DDemodTraces.MarkerTrace.IqRefSpectrum :
                    src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResNormalizedIqRefDataSpectrumV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResIqRefDataSpectrumV").Value;
                    traceLength = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    traceXOffset = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodCenterFreq").Value - (traceLength / 2.0);
                    pointsPerSymbol = 1;
                    break;
                case DDemodTraces.MarkerTrace.EvmSpectrum:
                    src = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResNormalizedEvmSpectrumV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResEvmSpectrumV").Value;
                    traceLength = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    traceXOffset = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodCenterFreq").Value - (traceLength / 2.0);
                    pointsPerSymbol = 1;
                    break;
                case DDemodTraces.MarkerTrace.ChFreqRespAmptd :
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResAmptdVsFreqV").Value;
                    traceLength = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    traceXOffset = centerFreq - (traceLength / 2.0);
                    pointsPerSymbol = 1;
                    break;
                case DDemodTraces.MarkerTrace.ChFreqRespPhase :
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResPhaseVsFreqV").Value;
                    traceLength = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    traceXOffset = centerFreq - (traceLength / 2.0);
                    pointsPerSymbol = 1;
                    break;
                case DDemodTraces.MarkerTrace.ChFreqRespGroupDelay :
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResGroupDelayVsFreqV").Value;
                    traceLength = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    traceXOffset = centerFreq - (traceLength / 2.0);
                    pointsPerSymbol = 1;
                    break;
                case DDemodTraces.MarkerTrace.EqImpulse :
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResEqImpulseResponseV").Value;
                    traceLength = (double)(src.Length - 1);
                    // The impulse response is centred on zero: 33 samples give length 32 and
                    // offset -16, so X runs from -16 to 16 in samples.
                    traceXOffset = (-1) * (double)(src.Length - 1) / 2;
                    break;
                case DDemodTraces.MarkerTrace.DemodBits:
                    src = _dataDictionary.SafeGet<SAListParameter<float>>("ResDemodBitsV").Value;
                    traceLength = (double)(src.Length - 1);
                    traceXOffset = 0.0;
                    noIdeal = true;
                    break;
                case DDemodTraces.MarkerTrace.NoData:
                default :
                    // A single NaN sample makes the length check below return NaN.
                    src = new SAListValue<float>(new float[] { float.NaN });
                    traceLength = (double)(src.Length - 1);
                    traceXOffset = 0.0;
                    break;
            }

			// check that marker status, trace not off, trace length not enough, 
			if(!GetMarkerState(index) || src.Length <2)
			{
				return Double.NaN;
			}

            // With no function, Y comes from the trace at the marker's X.
            if(MarkerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off)) //no marker function defined
            {
                double x_value = 0.0;
                if (isComplex)
                {
                    return Double.NaN;
                }
                else
                {
                    x_value = GetMarkerAbsXPosition(index);
                    if (double.IsNaN(x_value))
                    {
                        return Double.NaN;
                    }
                    // intrval is the X covered by one sample step, e.g. 10 MHz over 1001 points
                    // gives 10 kHz, so a marker at 1 GHz with first-sample X of 995 MHz maps to
                    // sample 500.
                    intrval = traceLength / (src.Length - 1);
                    if (noIdeal)
                    {
                        // For bits, X in symbols is scaled by bits per symbol to find the first
                        // bit of that symbol, and the nearest index is used; pointsPerSymbol plays
                        // no part here.
                        int bitsPerSymbol = DDemodMeasUtils.GetBitsPerSymbol(_dataDictionary);
                        double sample = ((x_value * bitsPerSymbol) - traceXOffset) / intrval;
                        int int_sample = (int)Math.Round(sample);
                        if (int_sample < 0 || int_sample + bitsPerSymbol > src.Length)
                            return Double.NaN;
                        // Packs bitsPerSymbol consecutive bit samples MSB-first into one integer;
                        // e.g. bits 1,0,1 with 3 bits per symbol give 4+0+1 = 5. The check above
                        // ensures the run of bits from int_sample to int_sample+bitsPerSymbol-1
                        // fits inside src.
                        double bitVal = 0.0;
                        for (int k = 0; k < bitsPerSymbol; k++)
                        {
                            bitVal = bitVal + (src[int_sample + k] * Math.Pow(2, bitsPerSymbol - 1 - k));
                        }
                        return bitVal; // for PRBS/Custom waveform, return integer value, a byte value. 		
                    }
                    else
                    {
                        // Symbol-axis X is multiplied by points per symbol, e.g. symbol 3 at 4
                        // points per symbol is sample 12; samples outside 0 to length - 1 give
                        // NaN.
                        double sample = ((x_value * pointsPerSymbol) - traceXOffset) / intrval;
                        if ((sample < 0) || (sample > (src.Length - 1)))
                        {
                            return Double.NaN;
                        }

                        int int_sample = (int)Math.Round(sample);
                        int int_sample_floor = (int)Math.Floor(sample);
                        int int_sample_ceiling = (int)Math.Ceiling(sample);

                        // A sample within Double.Epsilon of a whole index returns that point
                        // directly; otherwise Y is interpolated linearly between the neighbouring
                        // points, e.g. sample 2.4 gives y2 + 0.4 * (y3 - y2).
                        if ((Math.Abs(sample - int_sample_floor) < Double.Epsilon) || (Math.Abs(sample - int_sample_ceiling) < Double.Epsilon))
                        {
                            return src[int_sample];
                        }
                        else
                        {
                            double y_floor = (int_sample_floor < 0) || (int_sample_floor > (src.Length - 1)) ? Double.NaN : src[int_sample_floor];//linear interpolation
                            double y_ceiling = (int_sample_ceiling < 0) || (int_sample_ceiling > (src.Length - 1)) ? Double.NaN : src[int_sample_ceiling];

                            return (((y_ceiling - y_floor) / ((double)int_sample_ceiling- (double)int_sample_floor)) * (sample - (double)int_sample_floor)) + y_floor;
                        }
                    }
                }
            }
            else // marker function defined
            {
                // A function readout needs both band edges inside the trace's center and span and
                // a spectrum trace; anything else gives NaN, and only the result output of
                // CalculateMarkerFunctionY is returned.
                if (DDemodMeasUtils.IsInTheFrequencyRange(GetBandLeft(index), GetCenterFreqValue(index), GetSpanValue(index))
                    && DDemodMeasUtils.IsInTheFrequencyRange(GetBandRight(index), GetCenterFreqValue(index), GetSpanValue(index))
                    && DDemodMeasUtils.IsSpectrumTrace(GetMarkerTraceFromMarkerWindow(index)))
                {
                    double average = 0.0;
                    double correction = 0.0;
                    double result = 0.0;
                    CalculateMarkerFunctionY(index, out result, out average, out correction);
                    return result;
                }
                else
                {
                    return Double.NaN;
                }
            }
		}

        /// <summary>
        /// A large step is ten knob ticks.
        /// </summary>
        public double GetXStep()
        {
            return GetXRpgTick() * 10;
        }

        /// <summary>
        /// X distance between adjacent trace points for the selected marker (1-based, hence minus
        /// one), e.g. 995 to 1005 MHz over 1001 points gives 10 kHz per tick.
        /// </summary>
        public double GetXRpgTick()
        {
            int selectedMarker = (SelectedMarker.Value - 1);
            double xStart, xStop;
            GetXStartStop(out xStart, out xStop, selectedMarker);
            return (xStop - xStart) / (GetTraceLength(selectedMarker) - 1);
        }

        /// <summary>
        /// Reads the stored trace through GetMarkerTraceParam rather than GetMarkerTrace, so it
        /// uses the last value written without re-deriving it from the window. Unlisted traces,
        /// NoData among them, zero both outputs and throw ArgumentException.
        /// </summary>
        private void GetXStartStop(out double xStart, out double xStop, int markerIndex)
        {
            double refValue;
            MarkerTrace mt = (MarkerTrace)(GetMarkerTraceParam(markerIndex).Value);

            switch (mt)
            {
                case MarkerTrace.IqMeasConst:
                case MarkerTrace.IqRefConst:
                case MarkerTrace.DemodBits:
                    // Constellation and bit traces run over whole sample indices, from 0 to the
                    // last point.
                    xStart = 0;
                    xStop = (GetTraceLength(markerIndex) - 1);
                    break;
                case MarkerTrace.EqImpulse:
                    // The impulse response is symmetric about 0 in symbols: 33 points at 4 points
                    // per symbol give -4 to 4.
                    int pointsPerSymbol = _dataDictionary.SafeGet<IIntParameter>("PointsPerSymbol").Value;
                    xStart = -((double)(GetTraceLength(markerIndex) - 1) / 2) / pointsPerSymbol;
                    xStop = ((double)(GetTraceLength(markerIndex) - 1) / 2) / pointsPerSymbol;
                    break;
                case MarkerTrace.IqMeasPolar:
                case MarkerTrace.IqRefPolar:
                case MarkerTrace.EVM:
                case MarkerTrace.MagError:
                case MarkerTrace.PhaseError:
                case MarkerTrace.IMeasEyeDiagram:
                case MarkerTrace.QMeasEyeDiagram:
                case MarkerTrace.IRefEyeDiagram:
                case MarkerTrace.QRefEyeDiagram:
                case MarkerTrace.IMeasTime:
                case MarkerTrace.QMeasTime:
                case MarkerTrace.IRefTime:
                case MarkerTrace.QRefTime:
                    // Symbol-axis traces run from 0 to the last sample divided by points per
                    // symbol, e.g. 401 samples at 4 points per symbol give 0 to 100.
                    xStart = 0;
                    int sps = _dataDictionary.SafeGet<IIntParameter>("PointsPerSymbol").Value;
                    xStop = ((double)(GetTraceLength(markerIndex) - 1) / sps);
                    break;
                case MarkerTrace.RfEnvelope :
                    // Time traces start at their offset and end offset + length later, both from
                    // time parameters.
                    xStart = _dataDictionary.SafeGet<ITimeParameter>("ResRfEnvelopeTraceOffset").Value;
                    xStop = xStart + _dataDictionary.SafeGet<ITimeParameter>("ResRfEnvelopeTraceLength").Value;
                    break;
                case MarkerTrace.SearchTime:
                    xStart = _dataDictionary.SafeGet<ITimeParameter>("ResSearchTimeTraceOffset").Value;
                    xStop = xStart + _dataDictionary.SafeGet<ITimeParameter>("ResSearchTimeTraceLength").Value;
                    break;
                case MarkerTrace.Time:
                    xStart = _dataDictionary.SafeGet<ITimeParameter>("ResTimeTraceOffset").Value;
                    xStop = xStart + _dataDictionary.SafeGet<ITimeParameter>("ResTimeTraceLength").Value;
                    break;
                case MarkerTrace.RfSpectrum:
                    // RF spectrum spans InfoBandwidth centred on Center Frequency, e.g. 1 GHz and
                    // 10 MHz give 995 to 1005 MHz.
                    refValue = (double)_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                    double span = _dataDictionary.SafeGet<IFrequencyParameter>("InfoBandwidth").Value;
                    xStart = refValue - span / 2;
                    xStop = refValue + span / 2;
                    break;
                case MarkerTrace.IqMeasSpectrum:
                case MarkerTrace.IqRefSpectrum:
                case MarkerTrace.EvmSpectrum:
                    // IQ and error-vector spectra are centred on ResDemodCenterFreq with
                    // ResDemodBandwidth as width.
                    refValue = (double)_dataDictionary.SafeGet<IFrequencyParameter>("ResDemodCenterFreq").Value;
                    double bw = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    xStart = refValue - bw / 2;
                    xStop = refValue + bw / 2;
                    break;
                case MarkerTrace.ChFreqRespAmptd:
                case MarkerTrace.ChFreqRespPhase:
                case MarkerTrace.ChFreqRespGroupDelay:
                    refValue = (double)_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                    double spana = _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                    xStart = refValue - spana / 2;
                    xStop = refValue + spana / 2;
                    break;
                default:
                    xStart = (double)0.0;
                    xStop = (double)0.0;
                    throw new ArgumentException("DDemodMarkerDataHandler.GetXStartStop(): The index doesn't belong to any Marker Trace!");
            }
        }

        /// <summary>
        /// True only for the four IQ traces whose Y is a complex pair read through
        /// GetMarkerComplexReal and GetMarkerComplexImag.
        /// </summary>
        public virtual bool IsSupportMarkerYComplex(int index)
        {
            return GetMarkerTrace(index)== DDemodTraces.MarkerTrace.IqMeasPolar || GetMarkerTrace(index)== DDemodTraces.MarkerTrace.IqRefPolar || GetMarkerTrace(index)== DDemodTraces.MarkerTrace.IqMeasConst || GetMarkerTrace(index)== DDemodTraces.MarkerTrace.IqRefConst;
        }

        /// <summary>
        /// True only for an EVM and magnitude-error pair in either order; two markers on the same
        /// trace give false.
        /// </summary>
        public virtual bool IsMarkerYDiffValid(int index, int refIndex)
        {
            bool isDiffValid =      ((GetMarkerTrace(index) == DDemodTraces.MarkerTrace.EVM) && (GetMarkerTrace(refIndex) == DDemodTraces.MarkerTrace.MagError))
                                    ||      ((GetMarkerTrace(index) == DDemodTraces.MarkerTrace.MagError) && (GetMarkerTrace(refIndex) == DDemodTraces.MarkerTrace.EVM));

            return isDiffValid;
        }

		/// <summary>
		/// Remote-query Y: a Normal marker reports its live Y (real part for complex traces), a
		/// Fixed marker its stored Y, a Delta marker a difference to its reference, and a marker
		/// function its band result.
		/// </summary>
		public virtual double GetMarkerScpiY(int index)
		{
			if (MarkerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off))
			{
				if (GetMarkerType(index).Equals(MarkerType.Normal))
				{
					if (!IsSupportMarkerYComplex(index))
					{
						return (double) GetMarkerAbsYPosition(index);
					}
					else
					{
						return GetMarkerComplexReal(index);
					}
				}
				else if (GetMarkerType(index).Equals(MarkerType.Fixed))
				{
					return (double)MarkerYDataArray[index].Value;
				}
				else if (GetMarkerType(index).Equals(MarkerType.Delta))
				{
					// A Delta Y is computed only when both markers are on the same trace; against
					// a Fixed reference the reference's stored Y is subtracted, otherwise its live
					// Y.
					int refIndex = GetMarkerReference(index) - 1;

					if (GetMarkerTrace(index) == GetMarkerTrace(refIndex))
					{
						if (GetMarkerType(refIndex).Equals(MarkerType.Fixed))
						{
							if (!IsSupportMarkerYComplex(index))
							{
								return (double) GetMarkerAbsYPosition(index) - (double)MarkerYDataArray[refIndex].Value;
							}
							else
							{
								return GetMarkerComplexReal(index) - (double)MarkerYDataArray[refIndex].Value;
							}
						}
						else
						{
							if (!IsSupportMarkerYComplex(index))
							{
								return (double) GetMarkerAbsYPosition(index) - GetMarkerAbsYPosition(refIndex);
							}
							else
							{
								return GetMarkerComplexReal(index) - GetMarkerComplexReal(refIndex);
							}
						}
					}
				}
			}
            else  //marker function
            {
                // With a function on, an off marker reports NaN before any band edge is evaluated.
                if (!GetMarkerState(index))
                {
                    return Double.NaN;
                }
                if (DDemodMeasUtils.IsInTheFrequencyRange(GetBandLeft(index), GetCenterFreqValue(index), GetSpanValue(index))
                    && DDemodMeasUtils.IsInTheFrequencyRange(GetBandRight(index), GetCenterFreqValue(index), GetSpanValue(index))
                    && DDemodMeasUtils.IsSpectrumTrace(GetMarkerTraceFromMarkerWindow(index)))
                {
                    double average = 0.0;
                    double correction = 0.0;
                    double result = 0.0;
                    CalculateMarkerFunctionY(index, out result, out average, out correction);
                    return result;
                }
                else
                {
                    return Double.NaN;
                }
            }

			 // Reached for an Off type, or a Delta whose reference sits on a different trace.
			 return Double.NaN;
		}

		/// <summary>
		/// Always returns a one-element NaN list, built under the data lock.
		/// </summary>
		public virtual ListValue GetMarkerScpiYList(int index)
		{
			lock(DataObject.SyncRoot)
			{
				return new ListValue(new double[]{Double.NaN});
				//no trace at this moment (from 4299).
			}
		}

		/// <summary>
		/// Imaginary counterpart of GetMarkerScpiY, meaningful only for the complex IQ traces;
		/// everything else returns NaN at once.
		/// </summary>
		public virtual double GetMarkerScpiYImag(int index)
		{
			if(!IsSupportMarkerYComplex(index))
			{
				return Double.NaN;
			}
			{
				if(GetMarkerType(index).Equals(MarkerType.Normal))
				{
					return GetMarkerComplexImag(index);
				}
				else if(GetMarkerType(index).Equals(MarkerType.Fixed))
				{
					return (double)MarkerYImagDataArray[index].Value;
				}
				else if(GetMarkerType(index).Equals(MarkerType.Delta))
				{
					// As for the real part, a Delta needs both markers on the same trace; a Fixed
					// reference contributes its stored imaginary Y, any other its live one.
					int refIndex = GetMarkerReference(index)-1;

					if(GetMarkerTrace(index) == GetMarkerTrace(refIndex))
					{
						if(GetMarkerType(refIndex).Equals(MarkerType.Fixed))
						{
							return	GetMarkerComplexImag(index) - (double)MarkerYImagDataArray[refIndex].Value;
						}
						else
						{
							return	GetMarkerComplexImag(index) - GetMarkerComplexImag(refIndex);
						}
					}
				}
			}
			return Double.NaN;


		}

		/// <summary>
		/// Always returns a one-element NaN list, built under the data lock.
		/// </summary>
		public virtual ListValue GetMarkerScpiYImagList(int index)
		{
			lock(DataObject.SyncRoot)
			{
				return new ListValue(new double[]{Double.NaN});
				//no trace at this moment (from 4299).
			}
		}

		/// <summary>
		/// Normal returns NaN when off; Fixed returns the stored X whatever its state; Delta
		/// returns the difference of the two absolute positions, NaN if either marker is off; Off
		/// returns NaN.
		/// </summary>
		public virtual double GetMarkerScpiX(int index)
		{
			if(GetMarkerType(index) == MarkerType.Normal)
			{
				return GetMarkerAbsXPosition(index);
			}
			else if(GetMarkerType(index) == MarkerType.Fixed)
			{
				return MarkerAbsXArray[index].Value;
			}
			else if(GetMarkerType(index).Equals(MarkerType.Delta))
			{
				int refIndex = GetMarkerReference(index)-1;
				return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(refIndex);
			}

			return Double.NaN;
		}
		/// <summary>
		/// Returns NaN in this class.
		/// </summary>
		public virtual double GetMarkerXIndex(int index)
		{
			return Double.NaN;
		}

		/// <summary>
		/// Returns the 1-based reference marker number; callers subtract one.
		/// </summary>
		public virtual int GetMarkerReference(int index)
		{
			return MarkerRefDataArray[index].Value;
		}

		/// <summary>
		/// Re-derives the trace from the marker's window and writes it into MarkerTraceDataArray
		/// before returning it, so every call can change that parameter and, since
		/// MarkerTraceValueChanged is registered on it, can run that handler when the value
		/// differs.
		/// </summary>
		public virtual int GetMarkerTrace(int index)
		{
            MarkerTraceDataArray[index].Value = GetMarkerTraceFromMarkerWindow(index);
            return (int)MarkerTraceDataArray[index].Value;
		}

        /// <summary>
        /// Returns the trace parameter as stored, without re-deriving it from the window.
        /// </summary>
        public IEnumParameter GetMarkerTraceParam(int index)
        {
            return MarkerTraceDataArray[index];
        }

		/// <summary>
		/// Returns the 1-based window number.
		/// </summary>
		public int GetMarkerWindow(int index)
		{
			return MarkerWindowDataArray[index].Value;
		}

        /// <summary>
        /// Window numbers are 1-based, so window n reads element n - 1 of the window arrays; the
        /// pair of result selection and format decides the trace through DDemodResultUtils.
        /// </summary>
        private MarkerTrace GetMarkerTraceFromMarkerWindow(int index)
        {
            int currWindow = GetMarkerWindow(index);
            TraceDataType curTD = (TraceDataType)(_dataDictionary.SafeGet<IEnumParameterArray>("WindowResultSelection")[currWindow-1].Value);
            TraceFormatType curTF = (TraceFormatType)(_dataDictionary.SafeGet<IEnumParameterArray>("WindowResultFormat")[currWindow-1].Value);

            return DDemodResultUtils.GetMarkerTrace(curTD, curTF);
        }

        public virtual bool GetMarkerState(int index)
		{
			return
				MarkerStateDataArray[index].Value;
		}

		public virtual MarkerType GetMarkerType(int index)
		{
			return
				(MarkerType)MarkerTypeDataArray[index].Value;
		}

        /// <summary>
        /// Reads the real part at the marker's X for IQ traces. With interpolation on, X in symbols
        /// is scaled by points per symbol; with it off the decision data has one point per symbol.
        /// For IQ modulations the list interleaves real and imaginary parts, so the index is
        /// doubled: X 3 at 4 points per symbol gives point 12 and element 24. Out-of-range indices
        /// give NaN, and other traces read a one-element NaN list.
        /// </summary>
        public double GetMarkerComplexReal(int index)
		{
			double midpoint = GetMarkerAbsXPosition(index);
            bool isIntr = _dataDictionary.SafeGet<IBooleanParameter>("Interpolation").Value;
            int pps = _dataDictionary.SafeGet<IIntParameter>("PointsPerSymbol").Value;
            bool isIqNorm = _dataDictionary.SafeGet<IBooleanParameter>("IqNormalizeState").Value;

			Keysight.SA.Data.SAListValue<float> re = null;
            double intr;
            int sample;

			switch(GetMarkerTrace(index))
			{
                case DDemodTraces.MarkerTrace.IqMeasPolar:
                case DDemodTraces.MarkerTrace.IqMeasConst:
                    if (isIntr)
                    {
                        re = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResIqNormalizedMeasDataV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResIqMeasDataV").Value;
                    }
                    else
                    {
                        re = _dataDictionary.SafeGet<SAListParameter<float>>("ResIqDecisionDataV").Value;
                    }
                    break;
                case DDemodTraces.MarkerTrace.IqRefPolar:
                case DDemodTraces.MarkerTrace.IqRefConst:
                    if (isIntr)
                    {
                        re = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResIqNormalziedRefDataV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResIqRefDataV").Value;
                    }
                    else
                    {
                        re = _dataDictionary.SafeGet<SAListParameter<float>>("ResIqDecisionDataV").Value;
                    }
                    break;
                default:
					re = new Keysight.SA.Data.SAListValue<float>(new []{float.NaN});
					break;

			}
            intr = isIntr ? (double)(pps) : 1.0;
            sample = IsComplexData() ? (int)(Math.Round(midpoint*intr)) * 2 : (int)Math.Round(midpoint * intr);

            return ((sample >= 0) && (sample < re.Length)) ? re[sample] : Double.NaN;
		}

		/// <summary>
		/// For modulations that are not IQ there is no imaginary part and 0.0 is returned before
		/// any lookup; otherwise the imaginary part sits right after the real one, so point 12
		/// reads element 25.
		/// </summary>
		public double GetMarkerComplexImag(int index)
		{
			if(!IsComplexData())
			{
				return 0.0;
			}

			double midpoint = GetMarkerAbsXPosition(index);
            bool isIntr = _dataDictionary.SafeGet<IBooleanParameter>("Interpolation").Value;
            int pps = _dataDictionary.SafeGet<IIntParameter>("PointsPerSymbol").Value;
            bool isIqNorm = _dataDictionary.SafeGet<IBooleanParameter>("IqNormalizeState").Value;

            Keysight.SA.Data.SAListValue<float> im = null;
            double intr = isIntr ? (double)(pps) : 1.0;
            int sample;

			switch(GetMarkerTrace(index))
			{
                case DDemodTraces.MarkerTrace.IqMeasPolar: 
                case DDemodTraces.MarkerTrace.IqMeasConst:
                    if (isIntr)
                    {
                        im = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResIqNormalizedMeasDataV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResIqMeasDataV").Value;
                    }
                    else
                    {
                        im = _dataDictionary.SafeGet<SAListParameter<float>>("ResIqDecisionDataV").Value;
                    }
                    break;
                case DDemodTraces.MarkerTrace.IqRefPolar: 
                case DDemodTraces.MarkerTrace.IqRefConst:
                    if(isIntr)
                    {
                        im = isIqNorm ? _dataDictionary.SafeGet<SAListParameter<float>>("ResIqNormalziedRefDataV").Value : _dataDictionary.SafeGet<SAListParameter<float>>("ResIqRefDataV").Value;
                    }
                    else
                    {
                        im = _dataDictionary.SafeGet<SAListParameter<float>>("ResIqDecisionDataV").Value;
                    }
                    break;

				default:
					im = new Keysight.SA.Data.SAListValue<float>(new []{float.NaN});
					break;
			}
            sample = IsComplexData() ? (int)(Math.Round(midpoint * intr)) * 2 + 1 : (int)Math.Round(midpoint * intr);
			
            return ((sample >= 0) && (sample < im.Length)) ? im[sample] : Double.NaN;
		}

		/// <summary>
		/// Decides whether the IQ result lists are read as interleaved real and imaginary pairs.
		/// </summary>
		public bool IsComplexData()
		{
            return DDemodMeasUtils.IsIqModulation(_dataDictionary);
		}

        /// <summary>
        /// Folds the marker's X into one eye period of XScaleWidthEyeDiagram symbols so the result
        /// lies between minus and plus half a period, then scales it to points. Example: X 5.3 with
        /// a period of 2 gives 5.3 % 2 = 1.3, which is above 1 and becomes -0.7; with interpolation
        /// at 4 points per symbol that is -2.8.
        /// </summary>
        public double GetMarkerXPosInEyeDiagram(int index)
        {
            double midpoint = GetMarkerAbsXPosition(index);
            bool isIntr = _dataDictionary.SafeGet<IBooleanParameter>("Interpolation").Value;
            int pps = _dataDictionary.SafeGet<IIntParameter>("PointsPerSymbol").Value;
            double symbolsPerEyePeriod = _dataDictionary.SafeGet<IDoubleParameter>("XScaleWidthEyeDiagram").Value;
            double intr = isIntr ? (double)(pps) : 1.0;
            double x = symbolsPerEyePeriod;

            // Solve the potential cf SUS issue caused by floating point
            double dist = midpoint % x;
            // C# % keeps the dividend's sign, so a negative X yields a negative distance that this
            // test leaves as it is.
            if (dist > x/2)
            {
                dist = dist - x;
            }

            return dist * intr;
        }

        /// <summary>
        /// Default X for a newly placed marker: Center Frequency for the RF spectrum and channel
        /// response traces, 0 for every other listed trace, and NaN for an unlisted one.
        /// </summary>
        protected virtual double MarkerDefaultPosition(int index)
        {
            switch ((MarkerTrace)GetMarkerTrace(index))
            {
                case MarkerTrace.IqMeasPolar:
                case MarkerTrace.IqMeasConst:
                case MarkerTrace.IqRefPolar:
                case MarkerTrace.IqRefConst:
                    return (double)0.0;
                    
                case MarkerTrace.RfEnvelope:
                    return (double)0.0;
                case MarkerTrace.SearchTime:
                    return (double)0.0;
                case MarkerTrace.Time:
                    return (double)0.0;
                case MarkerTrace.RfSpectrum:
                    return (double)_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                case MarkerTrace.EVM:
                    return (double)0.0;
                case MarkerTrace.MagError:
                    return (double)0.0;
                case MarkerTrace.PhaseError:
                    return (double)0.0;
                case MarkerTrace.IMeasEyeDiagram : 
                case MarkerTrace.QMeasEyeDiagram :
                case MarkerTrace.IRefEyeDiagram :
                case MarkerTrace.QRefEyeDiagram :
                    return (double)0.0;
                case MarkerTrace.IMeasTime:
                case MarkerTrace.QMeasTime:
                case MarkerTrace.IRefTime:
                case MarkerTrace.QRefTime:
                    return (double)0.0;
                case MarkerTrace.IqMeasSpectrum : 
                case MarkerTrace.IqRefSpectrum :
                case MarkerTrace.EvmSpectrum :
                    return (double)0.0;
                case MarkerTrace.ChFreqRespAmptd :
                case MarkerTrace.ChFreqRespPhase :
                case MarkerTrace.ChFreqRespGroupDelay :
                    return (double)_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                case MarkerTrace.EqImpulse :
                    return (double)0.0;
                case MarkerTrace.DemodBits:
                    return (double)0.0;
                default:
                    return Double.NaN;
            }
        }

        /// <summary>
        /// Returns 0.0 in this class, which MarkerXIndexDataTouchedOrChanged then uses as the
        /// absolute X.
        /// </summary>
        protected virtual double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
        {
            return 0.0;
        }

        /// <summary>
        /// Returns the 1-based selected marker number.
        /// </summary>
        public int GetSelectedMarker()
		{
			return SelectedMarker.Value;
		}

        public double GetBandSpan(int index)
        {
            return BandSpanArray[index].Value;
        }

        /// <summary>
        /// Band edges are derived from position and span, e.g. a marker at 1 GHz with a 200 kHz
        /// span has edges at 999.9 and 1000.1 MHz; an off marker gives NaN.
        /// </summary>
        public double GetBandRight(int index)
        {
            if (GetMarkerState(index))
            {
                return GetMarkerAbsXPosition(index) + (BandSpanArray[index].Value / 2);
            }
            else
            {
                return Double.NaN;
            }
        }

        /// <summary>
        /// Left edge is the marker position minus half the span; NaN when the marker is off.
        /// </summary>
        public double GetBandLeft(int index)
        {
            if (GetMarkerState(index))
            {
                return GetMarkerAbsXPosition(index) - (BandSpanArray[index].Value / 2);
            }
            else
            {
                return Double.NaN;
            }
        }

        /// <summary>
        /// Casts the stored function enum of this marker.
        /// </summary>
        public MarkerFunctionType GetMarkerFunctionType(int index)
        {
            return (MarkerFunctionType)MarkerFuncTypeArray[index].Value;
        }

        /// <summary>
        /// Runs the band calculation for the marker's function type on its trace, feeding in the
        /// trace's center, span, point count, RBW and noise bandwidth together with the marker
        /// position and band span.
        /// </summary>
        private void CalculateMarkerFunctionY(int index, out double result, out double average, out double correction)
        {
            double rbw = GetRbwValue(index);
            double noiseBw = GetNoiseBw(index);
            Keysight.SA.Data.SAListValue<float> tra = GetTraceDataArray(index);
            MarkerFunctionType markerFunctionType = (MarkerFunctionType)MarkerFuncTypeArray[index].Value;
            switch (markerFunctionType)
            {
                   case MarkerFunctionType.Noise :
                    // With the base GetSweepType this is always true.
                    bool swpType = GetSweepType(index) == AcquisitionTech.Swept;
                    FreqDomainMarkerFunctionCalculation.MarkerNoise(
                        tra,
                        swpType,
                        GetCenterFreqValue(index),
                        GetSpanValue(index),
                        rbw,
                        noiseBw,
                        GetVbwValue(index),
                        GetSweepTime(index), GetSweepPoint(index), GetDetectorType(index), Types.AverageType.Power,
                        GetMarkerAbsXPosition(index), GetBandSpan(index),

                        out average, out correction, out result);

                    break;
                case MarkerFunctionType.Power:
                    FreqDomainMarkerFunctionCalculation.BandPower(
                        tra,
                        GetCenterFreqValue(index),
                        GetSpanValue(index),
                        noiseBw, GetSweepPoint(index), Types.AverageType.Power,
                        GetMarkerAbsXPosition(index), GetBandSpan(index),
                        out average, out result);
                    // Band power and density produce no correction, so it is set to zero to fill
                    // the out parameter.
                    correction = 0.0;

                    break;
                case MarkerFunctionType.Density:
                    FreqDomainMarkerFunctionCalculation.BandDensity(
                        tra,
                        GetCenterFreqValue(index),
                        GetSpanValue(index),
                        noiseBw, GetSweepPoint(index), Types.AverageType.Power,
                        GetMarkerAbsXPosition(index), GetBandSpan(index),
                        out average, out result);
                    correction = 0.0;

                    break;

                default:
                    // Off and any other value throw; the callers in this class only reach here
                    // after checking the type is not Off.
                    throw new Exception("MarkerFunctionHandler: Unspecified MarkerFunctionType");
            }
        }

        /// <summary>
        /// Nonzero only for the four spectrum traces; the marker-function range checks pair it with
        /// GetSpanValue.
        /// </summary>
        public virtual double GetCenterFreqValue(int index)
        {
            switch (GetMarkerTrace(index))
            {
                case DDemodTraces.MarkerTrace.RfSpectrum:
                    return _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
                case DDemodTraces.MarkerTrace.IqMeasSpectrum:
                    return _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodCenterFreq").Value;
                case DDemodTraces.MarkerTrace.IqRefSpectrum:
                    return _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodCenterFreq").Value;
                case DDemodTraces.MarkerTrace.EvmSpectrum:
                    return _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodCenterFreq").Value;
                default :
                    return 0.0;
            }
        }

        /// <summary>
        /// Width of a spectrum trace, InfoBandwidth for RF and ResDemodBandwidth for the others; 0
        /// for non-spectrum traces.
        /// </summary>
        public virtual double GetSpanValue(int index)
        {
            switch (GetMarkerTrace(index))
            {
                case DDemodTraces.MarkerTrace.RfSpectrum:
                    return _dataDictionary.SafeGet<IFrequencyParameter>("InfoBandwidth").Value;
                case DDemodTraces.MarkerTrace.IqMeasSpectrum: 
                    return _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                case DDemodTraces.MarkerTrace.IqRefSpectrum:
                    return _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                case DDemodTraces.MarkerTrace.EvmSpectrum:
                    return _dataDictionary.SafeGet<IFrequencyParameter>("ResDemodBandwidth").Value;
                default :
                    return 0.0;
            }
        }

        /// <summary>
        /// Returns Normal in this class.
        /// </summary>
        public virtual Detector GetDetectorType(int index)
        {
            return Detector.Normal;
        }

        /// <summary>
        /// Returns 1.0 in this class.
        /// </summary>
        public virtual double GetSweepTime(int index)
        {
            return 1.0; 
        }

        /// <summary>
        /// Returns Swept in this class, which makes GetNoiseBw always use FFT_NORMFACTOR_GAUSSIAN.
        /// </summary>
        public virtual AcquisitionTech GetSweepType(int index)
        {
            return AcquisitionTech.Swept ; 
        }

        /// <summary>
        /// Point count of the chosen spectrum's non-normalized list; non-spectrum traces report
        /// 4096.
        /// </summary>
        public virtual int GetSweepPoint(int index)
        {
            switch (GetMarkerTrace(index))
            {
                case DDemodTraces.MarkerTrace.RfSpectrum:
                    return _dataDictionary.SafeGet<SAListParameter<float>>("ResIqRawDataSpectrumV").Value.Length;
                case DDemodTraces.MarkerTrace.IqMeasSpectrum:
                    return _dataDictionary.SafeGet<SAListParameter<float>>("ResIqMeasDataSpectrumV").Value.Length;
                case DDemodTraces.MarkerTrace.IqRefSpectrum:
                    return _dataDictionary.SafeGet<SAListParameter<float>>("ResIqRefDataSpectrumV").Value.Length;
                case DDemodTraces.MarkerTrace.EvmSpectrum:
                    return _dataDictionary.SafeGet<SAListParameter<float>>("ResEvmSpectrumV").Value.Length;
                default :
                    return 4096;
            }
        }

        /// <summary>
        /// VBW is fixed at 50 times the RBW, e.g. 1 kHz gives 50 kHz.
        /// </summary>
        public virtual double GetVbwValue(int index)
        {
            return 50 * GetRbwValue(index);
        }

        /// <summary>
        /// Measured, reference and error-vector spectra all read the measured-spectrum RBW key;
        /// non-spectrum traces give 0, which makes the noise bandwidth 0 as well.
        /// </summary>
        public virtual double GetRbwValue(int index)
        {
            switch (GetMarkerTrace(index))
            {
                case DDemodTraces.MarkerTrace.RfSpectrum:
                    return _dataDictionary.SafeGet<IDoubleParameter>("ResIqRawDataSpectrumRbw").Value;
                case DDemodTraces.MarkerTrace.IqMeasSpectrum:
                    return _dataDictionary.SafeGet<IDoubleParameter>("ResIqMeasDataSpectrumRbw").Value;
                case DDemodTraces.MarkerTrace.IqRefSpectrum:
                    return _dataDictionary.SafeGet<IDoubleParameter>("ResIqMeasDataSpectrumRbw").Value;
                case DDemodTraces.MarkerTrace.EvmSpectrum:
                    return _dataDictionary.SafeGet<IDoubleParameter>("ResIqMeasDataSpectrumRbw").Value;
                default :
                    return 0.0;
            }
        }

        /// <summary>
        /// Noise bandwidth is RBW times a factor chosen by sweep type and the noise table, e.g. a
        /// swept 1 kHz RBW gives 1 kHz * 1.0559 = 1055.9 Hz.
        /// </summary>
        public virtual double GetNoiseBw(int index)
        {
            double rbwValue = GetRbwValue(index);
            double factor;

            if (GetSweepType(index) == AcquisitionTech.Swept)
            {
                factor = FFT_NORMFACTOR_GAUSSIAN;
            }
            else if (m_noiseTable.Contains(rbwValue))
            {
                factor = Convert.ToDouble(m_noiseTable[rbwValue]);
            }
            else
            {
                factor = NOISEBW_FACTOR_DEFAULT;
            }

            double noiseBWValue = rbwValue * factor;

            return noiseBWValue;
        }
    }
}
