/*
 * Keeps measurement markers in step with a set of fetched result traces by converting between each
 * marker's X value and an integer index into the trace it sits on. Time-domain traces use the
 * sample index as X. The three frequency traces use a linear grid that starts at center frequency
 * minus half the symbol rate, and the amplitude-versus-time trace uses seconds shifted by half the
 * equalizer length. Change handlers for trace, state, type and X parameters refresh the per-marker
 * integer index, which the Y readers and the SCPI X index read back. Peak searches find an index
 * in the fetched trace and write the matching X, so those handlers run again.
 */
using System;

using Agilent.TMFramework.DataVisualization;

using BriroDor.Types;
using BriroDor.PlatformDatabase;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.BackusDsp;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using LM = Keysight.SA.Hooks.ScpiHooks;
using BriroDor.Application.ResourceCatalog;
using Keysight.SA.InstConfInterfaces;
using Keysight.SA.Data;

using DataParactor = Keysight.Ccl.Api.UI.DataParactor;
using ScpiParser = Keysight.Ccl.Api.UI.ScpiParser;
using ListValue = Keysight.Ccl.Api.UI.ListValue;
using CustomNumericType = Keysight.Ccl.Api.UI.CustomNumericType;
using UnitStrings = Keysight.Ccl.Api.UI.Display.CustomNumericUnitStrings;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement {
	public class MarkerDataHandler : MarkerDataHandlerBase {

		public static readonly int	MARKER_NUM	= 12;

		private const int INDEX_IQPolarMeasTrace	= 2;
		private const int INDEX_EVMTrace			= 3;
		private const int INDEX_MagErrorTrace		= 4;
		private const int INDEX_PhaseErrorTrace		= 5;
		private const int INDEX_AmpVsFreqTrace		= 6;
		private const int INDEX_PhaseVsFreqTrace	= 7;
		private const int INDEX_GDVsFreqTrace		= 8;
		private const int INDEX_AmpVsTimeTrace		= 9;
		private const int INDEX_MERTrace			= 10;

		/// <summary>
		/// Search modes for GetPeakIndex. The All modes scan the whole trace, while the Next modes
		/// look for the largest value strictly below the value at the current index, over the whole
		/// trace, to its right, or to its left.
		/// </summary>
		public enum MarkerNextPeakSearchMode : int {
			AllMax		= 0,
			AllMin		= 1,
			NextAll		= 2,
			NextRight	= 3,
			NextLeft	= 4
		}

		/// <summary>
		/// Per-marker integer index into the marker's result trace. updateXSymbolArrayFromXArray
		/// derives it from the absolute X, and GetMarkerAbsYPosList and GetMarkerXIndex read it. If
		/// the dictionary entry is not an IIntParameterArray, the as-cast leaves it null.
		/// </summary>
		private Keysight.SA.Data.IIntParameterArray m_markerXSymbolArray	= null;

		public MarkerDataHandler(int markerCount, IDataDictionary dic) : base(markerCount, dic) { }

		/// <summary>
		/// The array is looked up after the base initialization has run, and every method that
		/// reads or writes integer indices depends on it being set.
		/// </summary>
		protected override void InitializeLocal() {
			base.InitializeLocal();
			m_markerXSymbolArray = _dataDictionary["MarkerXSymbol"] as IIntParameterArray;
		}

		protected override void InitializeEvents() {
			base.InitializeEvents();
			// Subscribes so that choosing a different trace for a marker resets its X through
			// updateXArrayFromMarkerTrace.
			_eventConnectionManager.Add(MarkerTraceDataArray, new EventHandler(MarkerTraceValueChanged));
		}

		/// <summary>
		/// FindIndex maps the parameter that raised the event back to its 0-based marker slot.
		/// </summary>
		private void MarkerTraceValueChanged(object sender, EventArgs args) {
			int sndIndex = MarkerTraceDataArray.FindIndex( sender );
			updateXArrayFromMarkerTrace( sndIndex, true );
		}

		#region Marker X Handling
		/// <summary>
		/// Normal markers report their absolute X. Delta markers report their X minus the reference
		/// marker's X, but only when CheckXDiffMarkerValid finds that both traces share an X scale.
		/// Any other marker type, or mismatched traces, gives NaN.
		/// </summary>
		public override double GetMarkerScpiX(int index) {
			if(GetMarkerType(index) == MarkerType.Normal) {
				return GetMarkerAbsXPosition(index);
			} else if(GetMarkerType(index) == MarkerType.Delta) {
				// GetMarkerReference returns a 1-based marker number, so 1 is subtracted to index
				// the arrays.
				int refIndex = GetMarkerReference(index) - 1;
				IEnumParameter traceType = MarkerTraceDataArray[index];
				IEnumParameter refTraceType = MarkerTraceDataArray[refIndex];
				MarkerTrace traceValue = (MarkerTrace)traceType.Value;
				MarkerTrace refTraceValue = (MarkerTrace)refTraceType.Value;
				if(CheckXDiffMarkerValid(traceValue, refTraceValue)) {
					return GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(refIndex);
				} else {
					return double.NaN;
				}
			} else {
				return double.NaN;
			}
		}
		/// <summary>
		/// Returns the stored integer trace index for every marker type except Fixed, which gets
		/// NaN.
		/// </summary>
		public override double GetMarkerXIndex(int index) {
			if((MarkerType)GetMarkerType(index) == MarkerType.Fixed) {
				return double.NaN;
			} else {
				return ((IParameter<int>)m_markerXSymbolArray[index]).Value;
			}
		}
		/// <summary>
		/// Turns a trace sample index into the X value shown for the marker's current trace.
		/// Time-domain traces give sample indices, frequency traces give Hz and AmpVsTime gives seconds.
		/// </summary>
		protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex) {
			IEnumParameter traceType = MarkerTraceDataArray[markerIndex];
			MarkerTrace traceValue = (MarkerTrace)traceType.Value;

			double xPosition = 0.0;

			IIntParameter outputPtsPerSymbol = _dataDictionary.SafeGet<IIntParameter>("OutputPtsPerSymbol");
			int outputPts = outputPtsPerSymbol.Value;
			IFrequencyParameter centerFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
			IFrequencyParameter symbolRate = _dataDictionary.SafeGet<IFrequencyParameter>("Symbol Rate");
			double availableSubcarWidth = symbolRate.Value/1023.0;// integer equalizer length --> FFT size matches # of active subcarriers
			IIntParameter equalizerLength = _dataDictionary.SafeGet<IIntParameter>("EqualizerLength");


			switch(traceValue) {
				case MarkerTrace.Polar:
				case MarkerTrace.EVM:
				case MarkerTrace.MagError:
				case MarkerTrace.PhaseError:
					// The X value is the sample index itself, with outputPts samples per symbol.
					// A zero points-per-symbol count yields NaN.
					if(outputPts != 0) {
						xPosition = xIndex;
					} else {
						xPosition = double.NaN;
					}
					break;
				case MarkerTrace.AmpVsFreq:
				case MarkerTrace.PhaseVsFreq:
				case MarkerTrace.GDVsFreq:
					// Example: with center 100 MHz and symbol rate 1.023 MHz the spacing is 1 kHz,
					// so index 10 maps to 100e6 − 511500 + 10 × 1000 = 99,498,500 Hz.
					xPosition = centerFrequency.Value - symbolRate.Value/2.0 + availableSubcarWidth*xIndex;
				break;
				case MarkerTrace.AmpVsTime:
					// ((L)-1)/2 is an integer division done before the subtraction. With
					// EqualizerLength 5 and a 1 MHz symbol rate, index 4 maps to (4 − 2) × 1 µs =
					// 2 µs, and index 2 maps to time zero.
					xPosition = 
						(xIndex - ((equalizerLength.Value)-1)/2)*(1.0/symbolRate.Value);
					break;
				default:
				xPosition = 0.0;
					break;
			}
			return xPosition;
		}
		/// <summary>
		/// Resets a marker's X only when its trace has just changed kind, judged by comparing the
		/// trace parameter's current and previous values. Time-domain traces go to X 0 and index 0,
		/// frequency traces go to the lower grid edge, and AmpVsTime goes to minus half the
		/// equalizer length in symbol periods. An unknown trace returns without writing.
		/// </summary>
		public void updateXArrayFromMarkerTrace(int index, bool subcarrUpdateFlag) {
			IEnumParameter traceType = MarkerTraceDataArray[index];
			MarkerTrace traceValue = (MarkerTrace)traceType.Value;

			IFrequencyParameter centerFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
			IFrequencyParameter symbolRate = _dataDictionary.SafeGet<IFrequencyParameter>("Symbol Rate");
			IIntParameter equalizerLength = _dataDictionary.SafeGet<IIntParameter>("EqualizerLength");

			switch(traceValue) {
				case MarkerTrace.Polar:
					if((MarkerTrace)traceType.PreviousValue != MarkerTrace.Polar) {
						MarkerXDataArray[index].Value = 0;
						m_markerXSymbolArray[index].Value = 0;
					}
					break;
				case MarkerTrace.EVM:
					if((MarkerTrace)traceType.PreviousValue != MarkerTrace.EVM) {
						MarkerXDataArray[index].Value = 0;
						m_markerXSymbolArray[index].Value = 0;
					}
					break;
				case MarkerTrace.MagError:
					if((MarkerTrace)traceType.PreviousValue != MarkerTrace.MagError) {
						MarkerXDataArray[index].Value = 0;
						m_markerXSymbolArray[index].Value = 0;
					}
					break;
				case MarkerTrace.PhaseError:
					if((MarkerTrace)traceType.PreviousValue != MarkerTrace.PhaseError) {
						MarkerXDataArray[index].Value = 0;
						m_markerXSymbolArray[index].Value = 0;
					}
					break;
				case MarkerTrace.AmpVsFreq:
					if((MarkerTrace)traceType.PreviousValue != MarkerTrace.AmpVsFreq) {
						MarkerXDataArray[index].Value = centerFrequency.Value - symbolRate.Value/2.0;
						// int array -> no need to initialize
					}
					break;
				case MarkerTrace.PhaseVsFreq:
					if((MarkerTrace)traceType.PreviousValue != MarkerTrace.PhaseVsFreq) {
						MarkerXDataArray[index].Value = centerFrequency.Value - symbolRate.Value/2.0;
						// int array -> no need to initialize
					}
					break;
				case MarkerTrace.GDVsFreq:
					if((MarkerTrace)traceType.PreviousValue != MarkerTrace.GDVsFreq) {
						MarkerXDataArray[index].Value = centerFrequency.Value - symbolRate.Value/2.0;
						// int array -> no need to initialize
					}
					break;
				case MarkerTrace.AmpVsTime:
					if((MarkerTrace)traceType.PreviousValue != MarkerTrace.AmpVsTime) {
						// The unary minus binds to (L − 1) before the integer division.
						// EqualizerLength 5 gives −4/2 = −2 and, at 1 MHz, an X of −2 µs, which is
						// the time that index 0 maps to in MarkerAbsXFromXIndex.
						MarkerXDataArray[index].Value = 
							-(equalizerLength.Value - 1)/2*(1.0/symbolRate.Value);
					}
					break;
				default:
					return;
			}
		}
		/// <summary>
		/// Sets a marker's X and index unconditionally for its current trace, and is used when a
		/// marker is switched on. Here AmpVsTime starts at X 0 with index (L − 1)/2, the index that
		/// time zero maps back to; with EqualizerLength 5 that is index 2.
		/// </summary>
		public void initializeXArrayFromMarkerTrace(int index) {
			IEnumParameter traceType = MarkerTraceDataArray[index];
			MarkerTrace traceValue = (MarkerTrace)traceType.Value;

			IFrequencyParameter centerFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
			IFrequencyParameter symbolRate = _dataDictionary.SafeGet<IFrequencyParameter>("Symbol Rate");
			IIntParameter equalizerLength = _dataDictionary.SafeGet<IIntParameter>("EqualizerLength");

			switch(traceValue) {
				case MarkerTrace.Polar:
				case MarkerTrace.EVM:
				case MarkerTrace.MagError:
				case MarkerTrace.PhaseError:
					MarkerXDataArray[index].Value = 0;
					m_markerXSymbolArray[index].Value = 0;
					break;
				case MarkerTrace.AmpVsFreq:
				case MarkerTrace.PhaseVsFreq:
				case MarkerTrace.GDVsFreq:
					MarkerXDataArray[index].Value = centerFrequency.Value - symbolRate.Value/2.0;
					// int array -> no need to initialize
					break;
				case MarkerTrace.AmpVsTime:
					MarkerXDataArray[index].Value = 0;
					m_markerXSymbolArray[index].Value = (equalizerLength.Value - 1)/2;
					break;
				default:
					return;
			}
		}
		/// <summary>
		/// Only a marker that was off before this change gets its position initialized, and that
		/// happens before the base handler processes the state change.
		/// </summary>
		protected override void MarkerStateValueChanged( object sender, EventArgs args ) {
			int sndIndex = MarkerStateDataArray.FindIndex( sender );

			if ( !((IParameter<bool>)MarkerStateDataArray[sndIndex]).PreviousValue ) {
				this.initializeXArrayFromMarkerTrace( sndIndex );
			}
			base.MarkerStateValueChanged( sender, args );
		}
		/// <summary>
		/// After the base handler runs, the marker's reference (1-based, hence −1) is refreshed if
		/// it is on. Its integer index is recomputed from its absolute X and its Y list is read,
		/// with the returned list discarded.
		/// </summary>
		protected override void MarkerTypeValueChanged( object sender, EventArgs args ) { 
			base.MarkerTypeValueChanged( sender, args );
			int sndIndex = MarkerTypeDataArray.FindIndex( sender );
			int refIndex = GetMarkerReference(sndIndex) - 1;

			if ( ((IParameter<bool>)MarkerStateDataArray[refIndex]).Value ) {
				updateXSymbolArrayFromXArray( refIndex );
				GetMarkerAbsYPosList( refIndex );
			}

		}
		/// <summary>
		/// The base handler runs first, so the index is recomputed from MarkerAbsXArray as the base
		/// leaves it.
		/// </summary>
		protected override void MarkerXDataTouchedOrChanged( object sender, EventArgs args ) {
			base.MarkerXDataTouchedOrChanged( sender, args );
			int sndIndex = MarkerXDataArray.FindIndex( sender );
			updateXSymbolArrayFromXArray( sndIndex );
		}
		/// <summary>
		/// Same order as the X data handler: the base runs first, then the integer index is
		/// recomputed.
		/// </summary>
		protected override void MarkerXIndexDataTouchedOrChanged( object sender, EventArgs args ) {
			base.MarkerXIndexDataTouchedOrChanged( sender, args );
			int sndIndex = MarkerXIndexDataArray.FindIndex( sender );
			updateXSymbolArrayFromXArray( sndIndex );
		}
		/// <summary>
		/// Derives the integer trace index from a marker's absolute X by inverting
		/// MarkerAbsXFromXIndex for each trace kind. When marker coupling is on, it does the same
		/// for every other marker from that marker's own absolute X. Time-domain X is truncated,
		/// frequency X is truncated after subtracting the grid start, and AmpVsTime is rounded
		/// after removing the time shift.
		/// </summary>
		private void updateXSymbolArrayFromXArray( int index ) {
			int traceIndex = GetMarkerTrace( index );
			MarkerTrace traceType = (MarkerTrace)traceIndex;
			double xPosition = ((IParameter<double>)MarkerAbsXArray[index]).Value;
			if(xPosition == 0.0) {//to make sure the sign is positive. we cannot use (xVal = Math.Abs(xVal)) since Perl could not accept the result...
				xPosition = xPosition + 0.0;
			}

			// calculate marker position
			IFrequencyParameter centerFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
			IFrequencyParameter symbolRate = _dataDictionary.SafeGet<IFrequencyParameter>("Symbol Rate");
			double subcarDC = centerFrequency.Value - symbolRate.Value/2.0;
			double availableSubcarWidth = symbolRate.Value/1023.0;// integer equalizer length --> FFT size matches # of active subcarriers
			IIntParameter equalizerLength = _dataDictionary.SafeGet<IIntParameter>("EqualizerLength");
			switch(traceType) {
				case MarkerTrace.Polar:
				case MarkerTrace.EVM:
				case MarkerTrace.MagError:
				case MarkerTrace.PhaseError:
					// The cast truncates toward zero, so an X of 12.9 gives index 12.
					m_markerXSymbolArray[index].Value = (int)xPosition;
					break;
				case MarkerTrace.AmpVsFreq:
				case MarkerTrace.PhaseVsFreq:
				case MarkerTrace.GDVsFreq:
					if(availableSubcarWidth != 0.0) {
						// Example: center 100 MHz and symbol rate 1.023 MHz give a grid start of
						// 99,488,500 Hz and a spacing of 1 kHz, so an X of 99,490,000 Hz gives
						// 1.5, truncated to index 1.
						m_markerXSymbolArray[index].Value = 
						(int)((xPosition - subcarDC)/availableSubcarWidth);
					}
					break;
				case MarkerTrace.AmpVsTime:
					double shiftTime = -(equalizerLength.Value - 1)/2*(1.0/symbolRate.Value);
					// With EqualizerLength 5 at 1 MHz, shiftTime is −2 µs. An X of 0 gives (0 + 2
					// µs)/1 µs = 2, and an X of 1.4 µs gives 3.4, rounded to 3.
					double OffsetCancelledValue = Math.Round((xPosition - shiftTime)/(1.0/symbolRate.Value));
					m_markerXSymbolArray[index].Value = (int)OffsetCancelledValue;
					break;
			}

			// Coupled markers are recomputed with the same formulas and the grid values read
			// above. The marker that triggered the update is skipped, since it was handled above.
			if ( MarkerCoupling != null && ((IParameter<bool>)MarkerCoupling).Value ) {
				for ( int idx = 0; idx < _numOfMarkers; idx++ ) {
					if ( idx != index ) {
						traceIndex = GetMarkerTrace( idx );
						traceType = (MarkerTrace)traceIndex;
						xPosition = ((IParameter<double>)MarkerAbsXArray[idx]).Value;
						switch(traceType) {
							case MarkerTrace.Polar:
							case MarkerTrace.EVM:
							case MarkerTrace.MagError:
							case MarkerTrace.PhaseError:
								m_markerXSymbolArray[idx].Value = (int)xPosition;
								break;
							case MarkerTrace.AmpVsFreq:
							case MarkerTrace.PhaseVsFreq:
							case MarkerTrace.GDVsFreq:
								if(availableSubcarWidth != 0.0) {
									m_markerXSymbolArray[idx].Value = 
									(int)((xPosition - subcarDC)/availableSubcarWidth);
								}
								break;
							case MarkerTrace.AmpVsTime:
								double shiftTime = -(equalizerLength.Value - 1)/2*(1.0/symbolRate.Value);
								m_markerXSymbolArray[idx].Value = 
									(int)Math.Round((xPosition - shiftTime)/(1.0/symbolRate.Value));
								break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Default X for the selected marker, whose parameter is 1-based. It is 0 for the
		/// time-domain and AmpVsTime traces and the lower grid edge for the frequency traces.
		/// </summary>
		protected override double MarkerDefaultPosition() {
			int index = ((IParameter<int>)SelectedMarker).Value - 1;
			IEnumParameter traceType = MarkerTraceDataArray[index];
			MarkerTrace traceValue = (MarkerTrace)traceType.Value;

			IFrequencyParameter centerFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
			IFrequencyParameter symbolRate = _dataDictionary.SafeGet<IFrequencyParameter>("Symbol Rate");
			IIntParameter equalizerLength = _dataDictionary.SafeGet<IIntParameter>("EqualizerLength");

			double defaultPosition;
			switch(traceValue) {
				case MarkerTrace.Polar:
				case MarkerTrace.EVM:
				case MarkerTrace.MagError:
				case MarkerTrace.PhaseError:
					defaultPosition = 0;
					break;
				case MarkerTrace.AmpVsFreq:
				case MarkerTrace.PhaseVsFreq:
				case MarkerTrace.GDVsFreq:
					defaultPosition = centerFrequency.Value - symbolRate.Value/2.0;
					break;
				case MarkerTrace.AmpVsTime:
					defaultPosition = 0;
					break;
				default:
					defaultPosition = 0;
					break;
			}
			return defaultPosition;
		}
		/// <summary>
		/// Removes this instance's X change handler around the write, so setting X here does not
		/// recompute integer indices through it. C# delegate equality on target and method lets the
		/// new delegate remove an earlier subscription. Other subscribers to the parameter still
		/// see the change.
		/// </summary>
		public void SetXArrayValue(int index, double val) {
			((IDataObject)MarkerXDataArray[index]).ValueChanged -= new EventHandler(MarkerXDataTouchedOrChanged);
			((IParameter<double>)MarkerXDataArray[index]).Value = val;
			((IDataObject)MarkerXDataArray[index]).ValueChanged += new EventHandler(MarkerXDataTouchedOrChanged);
		}
		public double GetMarkerXData(int index) {
			return ((IParameter<double>)MarkerXDataArray[index]).Value;
		}
		public override void SetMarkerAbsXPosition(int index, double val, bool skipAutoCouple) {
			base.SetMarkerAbsXPosition( index, val, skipAutoCouple );

			// since markXSymbolArray UI is not modifiable, need to update this when absXArray updated
			for(int idx = 0; idx < _numOfMarkers; idx++) {
				// Only markers whose reference is the moved marker, and whose type parameter is
				// Delta in both its current and previous value, get their integer index refreshed.
				int refIndex = GetMarkerReference( idx ) - 1;
				if (( index == refIndex) &&
					((MarkerType)((IParameter<int>)MarkerTypeDataArray[idx]).Value == MarkerType.Delta) &&
					((MarkerType)((IParameter<int>)MarkerTypeDataArray[idx]).PreviousValue == MarkerType.Delta)){
					updateXSymbolArrayFromXArray(idx);
				}
			}
		}
		/// <summary>
		/// Coarse step is ten times the fine step from GetMarkerXRpgStep for every trace kind; with
		/// 4 points per symbol on a time-domain trace that is 40.
		/// </summary>
		public double GetMarkerXStep() {
			int index = ((IParameter<int>)SelectedMarker).Value-1;
			IEnumParameter traceType = MarkerTraceDataArray[index];
			MarkerTrace traceValue = (MarkerTrace)traceType.Value;
			double markerXStep=0;
			IIntParameter outputPtsPerSymbol = _dataDictionary.SafeGet<IIntParameter>("OutputPtsPerSymbol");

			switch(traceValue) {
				case MarkerTrace.Polar:
				case MarkerTrace.EVM:
				case MarkerTrace.MagError:
				case MarkerTrace.PhaseError:
					markerXStep = 10*GetMarkerXRpgStep();
					break;
				case MarkerTrace.AmpVsFreq:
				case MarkerTrace.PhaseVsFreq:
				case MarkerTrace.GDVsFreq:
					markerXStep = 10*GetMarkerXRpgStep();
					break;
				case MarkerTrace.AmpVsTime:
					markerXStep = 10*GetMarkerXRpgStep();
					break;
				default:
					markerXStep = 10*GetMarkerXRpgStep();
					break;
			}
			return markerXStep;
		}

		/// <summary>
		/// Fine step for the selected marker: points per symbol on time-domain traces, one grid
		/// spacing (symbol rate / 1023) on frequency traces, one symbol period on AmpVsTime, and 1
		/// otherwise. At 1.023 MHz the frequency step is 1 kHz and the time step about 0.98 µs.
		/// </summary>
		public double GetMarkerXRpgStep() {
			int index = ((IParameter<int>)SelectedMarker).Value-1;
			IEnumParameter traceType = MarkerTraceDataArray[index];
			MarkerTrace traceValue = (MarkerTrace)traceType.Value;
			double markerXStep = 0;
			IIntParameter outputPtsPerSymbol = _dataDictionary.SafeGet<IIntParameter>("OutputPtsPerSymbol");
			IFrequencyParameter symbolRate = _dataDictionary.SafeGet<IFrequencyParameter>("Symbol Rate");

			switch(traceValue) {
				case MarkerTrace.Polar:
				case MarkerTrace.EVM:
				case MarkerTrace.MagError:
				case MarkerTrace.PhaseError:
					markerXStep = outputPtsPerSymbol.Value;
					break;
				case MarkerTrace.AmpVsFreq:
				case MarkerTrace.PhaseVsFreq:
				case MarkerTrace.GDVsFreq:
					markerXStep = symbolRate.Value/1023.0;
					break;
				case MarkerTrace.AmpVsTime:
					markerXStep = 1.0/symbolRate.Value;
					break;
				default:
					markerXStep = 1.0;
					break;
			}
			return markerXStep;
		}
		#endregion Marker X Handling

		#region Marker Y handling
		public ListValue GetMarkerAbsYPosList(int index) {
			IEnumParameter traceType = MarkerTraceDataArray[index];
			MarkerTrace traceValue = (MarkerTrace)traceType.Value;
			int xIndexValue = ((IParameter<int>)m_markerXSymbolArray[index]).Value;
			IIntParameter numSymbols = _dataDictionary.SafeGet<IIntParameter>("NumSymbols");
			IIntParameter outputPtsPerSymbol = _dataDictionary.SafeGet<IIntParameter>("OutputPtsPerSymbol");
			int outputPts = numSymbols.Value*outputPtsPerSymbol.Value;

			SAListParameterArray<float> fetchResults = _dataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetchResults");
			SAListParameter<float> iqPolarMeasTrace = fetchResults[INDEX_IQPolarMeasTrace];
			SAListParameter<float> evmTrace;
			if (_dataDictionary.SafeGet<IEnumParameter>("YScaleType").Value.Equals(YScaleType.MER)) {
				evmTrace = fetchResults[INDEX_MERTrace];
			} else {
				evmTrace = fetchResults[INDEX_EVMTrace];
			}
			SAListParameter<float> magErrorTrace = fetchResults[INDEX_MagErrorTrace];
			SAListParameter<float> phaseErrorTrace = fetchResults[INDEX_PhaseErrorTrace];
			SAListParameter<float> ampVsFreqTrace = fetchResults[INDEX_AmpVsFreqTrace];
			SAListParameter<float> phaseVsFreqTrace = fetchResults[INDEX_PhaseVsFreqTrace];
			SAListParameter<float> gdVsFreqTrace = fetchResults[INDEX_GDVsFreqTrace];
			SAListParameter<float> ampVsTimeTrace = fetchResults[INDEX_AmpVsTimeTrace];

			float[] currValue;
			switch(traceValue) {
				case MarkerTrace.Polar:
					currValue = new float[2];
					// The valid point count is the smaller of the pairs present and NumSymbols ×
					// OutputPtsPerSymbol; index 3 reads elements 6 and 7.
					int length = iqPolarMeasTrace.Value.Length/2 < outputPts ? iqPolarMeasTrace.Value.Length/2 : outputPts;
					if(xIndexValue >= 0 && xIndexValue < length) {
						currValue[0] = (float)iqPolarMeasTrace.Value[xIndexValue*2];
						currValue[1] = (float)iqPolarMeasTrace.Value[xIndexValue*2+1];
					} else {
						currValue[0] = float.NaN;
						currValue[1] = float.NaN;
					}
					break;
				case MarkerTrace.EVM:
					currValue = CheckTraceLengthAndGetData(evmTrace.Value, xIndexValue);
					break;
				case MarkerTrace.MagError:
					currValue = CheckTraceLengthAndGetData(magErrorTrace.Value, xIndexValue);
					break;
				case MarkerTrace.PhaseError:
					currValue = CheckTraceLengthAndGetData(phaseErrorTrace.Value, xIndexValue);
					break;
				case MarkerTrace.AmpVsFreq:
					currValue = CheckTraceLengthAndGetData(ampVsFreqTrace.Value, xIndexValue);
					break;
				case MarkerTrace.PhaseVsFreq:
					currValue = CheckTraceLengthAndGetData(phaseVsFreqTrace.Value, xIndexValue);
					break;
				case MarkerTrace.GDVsFreq:
					currValue = CheckTraceLengthAndGetData(gdVsFreqTrace.Value, xIndexValue);
					break;
				case MarkerTrace.AmpVsTime:
					currValue = CheckTraceLengthAndGetData(ampVsTimeTrace.Value, xIndexValue);
					break;
				default:
					currValue = new float[2];
					currValue[0] = float.NaN;
					currValue[1] = float.NaN;
					break;
			}
			return new ListValue(currValue);
		}
		/// <summary>
		/// Wraps one sample in a one-element array, using NaN for a negative index or one at or
		/// beyond the trace length, so callers need no bounds check.
		/// </summary>
		private float[] CheckTraceLengthAndGetData(ListValue trace, int index) {
			float[] retVal = new float[1];
			if(index < trace.Length && index >= 0) {
				retVal[0] = (float)trace[index];
			} else {
				retVal[0] = float.NaN;
			}
			return retVal;
		}
		/// <summary>
		/// When CheckYDiffMarkerValid accepts the pair of traces, this marker's Y list minus the
		/// reference's is taken element by element. Accepted pairs either both yield two values
		/// (Polar) or both yield one, so the lengths match. Otherwise a two-element NaN list is
		/// returned.
		/// </summary>
		public ListValue GetMarkerDeltaYPosList(int index) {
			int refIndex = GetMarkerReference(index) - 1; // -1 as the index begins with 0
			IEnumParameter traceType = MarkerTraceDataArray[index];
			IEnumParameter refTraceType = MarkerTraceDataArray[refIndex];
			MarkerTrace traceValue = (MarkerTrace)traceType.Value;
			MarkerTrace refTraceValue = (MarkerTrace)refTraceType.Value;
			ListValue tempCurrValue, tempRefValue;
			float[] fdatas;
			int i;

			if(CheckYDiffMarkerValid(traceValue, refTraceValue)) {
				tempCurrValue = GetMarkerAbsYPosList(index);
				tempRefValue = GetMarkerAbsYPosList(refIndex);
				fdatas = new float[tempCurrValue.Length];
				for(i = 0; i < fdatas.Length; i++) {
					fdatas[i] = (float)tempCurrValue[i] - (float)tempRefValue[i];
				}
				return new ListValue(fdatas);
			} else {
				float[] currValue = new float[2];
				currValue[0] = float.NaN;
				currValue[1] = float.NaN;
				return new ListValue(currValue);
			}
		}
		/// <summary>
		/// Normal markers get absolute Y, Delta markers get Y relative to their reference, and
		/// every other type gets two NaN values.
		/// </summary>
		public ListValue GetMarkerYList(int index) {
			MarkerType markerType;
			markerType = GetMarkerType(index);
			if(markerType.Equals(MarkerType.Normal)) {
				return GetMarkerAbsYPosList(index);
			}

			markerType = GetMarkerType(index);
			if (markerType.Equals(MarkerType.Delta)) {
				return GetMarkerDeltaYPosList(index);
			}

			float[] markerVal = new float[2];
			markerVal[0] = float.NaN;
			markerVal[1] = float.NaN;
			return new ListValue(markerVal);
		}
		#endregion Marker Y handling

		#region Peak Search
		public override ListValue GetMarkerScpiYList(int index) {
			return GetMarkerYList(index);
		}
		/// <summary>
		/// Delta X is allowed only within a group of traces whose X comes from the same formula in
		/// MarkerAbsXFromXIndex: the four sample-index traces, the three frequency traces, or
		/// AmpVsTime alone.
		/// </summary>
		private bool CheckXDiffMarkerValid(MarkerTrace traceType, MarkerTrace refTraceType) {
			bool valid = false;
			switch(traceType) {
				case MarkerTrace.Polar:
				case MarkerTrace.EVM:
				case MarkerTrace.MagError:
				case MarkerTrace.PhaseError:
					if(refTraceType == MarkerTrace.Polar || refTraceType == MarkerTrace.EVM || refTraceType == MarkerTrace.MagError || refTraceType == MarkerTrace.PhaseError) {
						valid = true;
					}
					break;
				case MarkerTrace.AmpVsFreq:
				case MarkerTrace.PhaseVsFreq:
				case MarkerTrace.GDVsFreq:
					if(refTraceType == MarkerTrace.AmpVsFreq || refTraceType == MarkerTrace.PhaseVsFreq || refTraceType == MarkerTrace.GDVsFreq) {
						valid = true;
					}
					break;
				case MarkerTrace.AmpVsTime:
					if(refTraceType == MarkerTrace.AmpVsTime) {
						valid = true;
					}
					break;
			}
			return valid;
		}
		/// <summary>
		/// Delta Y is allowed within these groups: Polar alone, EVM with MagError, PhaseError with
		/// PhaseVsFreq, AmpVsFreq with AmpVsTime, and GDVsFreq alone. Any other pairing is
		/// rejected.
		/// </summary>
		private bool CheckYDiffMarkerValid(MarkerTrace traceType, MarkerTrace refTraceType) {
			bool valid = false;
			switch(traceType) {
				case MarkerTrace.Polar:
					if(refTraceType == MarkerTrace.Polar) {
						valid = true;
					}
					break;
				case MarkerTrace.EVM:
				case MarkerTrace.MagError:
					if(refTraceType == MarkerTrace.EVM || refTraceType == MarkerTrace.MagError) {
						valid = true;
					}
					break;
				case MarkerTrace.PhaseError:
				case MarkerTrace.PhaseVsFreq:
					if(refTraceType == MarkerTrace.PhaseError || refTraceType == MarkerTrace.PhaseVsFreq) {
						valid = true;
					}
					break;
				case MarkerTrace.AmpVsFreq:
				case MarkerTrace.AmpVsTime:
					if(refTraceType == MarkerTrace.AmpVsFreq || refTraceType == MarkerTrace.AmpVsTime) {
						valid = true;
					}
					break;
				case MarkerTrace.GDVsFreq:
					if(refTraceType == MarkerTrace.GDVsFreq) {
						valid = true;
					}
					break;
			}
			return valid;
		}
		/// <summary>
		/// Turns the marker on if needed and moves it to the largest value of its trace. The index
		/// 0 passed on is not a search origin, since the All modes scan the whole trace.
		/// </summary>
		public void PeakSearchMax(int markNum) {
			if(GetMarkerState(markNum - 1) == false) { // if marker is off
				((IParameter<bool>)MarkerStateDataArray[markNum - 1]).Value = true;
			}
			int markPos = 0;//0 is dummy index
			PeakSearch(markNum, markPos, MarkerNextPeakSearchMode.AllMax);
		}
		public void PeakSearchNext(int markNum) {
			if(GetMarkerState(markNum - 1) == false) { // if marker is off
				((IParameter<bool>)MarkerStateDataArray[markNum - 1]).Value = true;
			}
			// The marker's absolute X is turned back into a fractional trace index and rounded, so
			// the search starts from the sample under the marker. A NaN X stops before the
			// position changes.
			double xMarkerPos = GetMarkerAbsXPosition(markNum-1);
			if(Double.IsNaN(xMarkerPos)) return; // don't do anything if marker position is NaN
			MarkerTrace traceType = (MarkerTrace)GetMarkerTrace(markNum - 1);
			double markPos = TraceIndexFromAbsX(traceType, xMarkerPos);
			PeakSearch(markNum, (int)Math.Round(markPos), MarkerNextPeakSearchMode.NextAll);
		}
		public void PeakSearchNextRight(int markNum) {
			if(GetMarkerState(markNum - 1) == false) { // if marker is off
				((IParameter<bool>)MarkerStateDataArray[markNum - 1]).Value = true;
			}
			double xMarkerPos = GetMarkerAbsXPosition(markNum-1);
			if(Double.IsNaN(xMarkerPos)) return; // don't do anything if marker position is NaN
			MarkerTrace traceType = (MarkerTrace)GetMarkerTrace(markNum - 1);
			double markPos = TraceIndexFromAbsX(traceType, xMarkerPos);
			PeakSearch(markNum, (int)Math.Round(markPos), MarkerNextPeakSearchMode.NextRight);
		}
		public void PeakSearchNextLeft(int markNum) {
			if(GetMarkerState(markNum - 1) == false) { // if marker is off
				((IParameter<bool>)MarkerStateDataArray[markNum - 1]).Value = true;
			}
			double xMarkerPos = GetMarkerAbsXPosition(markNum-1);
			if(Double.IsNaN(xMarkerPos)) return; // don't do anything if marker position is NaN
			MarkerTrace traceType = (MarkerTrace)GetMarkerTrace(markNum - 1);
			double markPos = TraceIndexFromAbsX(traceType, xMarkerPos);
			PeakSearch(markNum, (int)Math.Round(markPos), MarkerNextPeakSearchMode.NextLeft);
		}
		/// <summary>
		/// Same as PeakSearchMax, but moves the marker to the smallest value.
		/// </summary>
		public void PeakSearchMin(int markNum) {
			if(GetMarkerState(markNum - 1) == false) { // if marker is off
				((IParameter<bool>)MarkerStateDataArray[markNum - 1]).Value = true;
			}
			int markPos = 0;//0 is dummy index
			PeakSearch(markNum, markPos, MarkerNextPeakSearchMode.AllMin);
		}
		/// <summary>
		/// Makes the marker a delta marker, gives its reference the same trace, then puts the
		/// reference at the maximum and this marker at the minimum. The reference is searched first
		/// because PeakSearch reads the reference's absolute X when it sets a delta marker's X.
		/// </summary>
		public void PeakSearchPkToPk(int markNum) {
			((IEnumParameter)MarkerTypeDataArray[markNum - 1]).Value = MarkerType.Delta;
			int otherMkNum = GetMarkerReference(markNum - 1);
			((IEnumParameter)MarkerTraceDataArray[otherMkNum - 1]).Value = (MarkerTrace)GetMarkerTrace(markNum-1);
			PeakSearchMax(otherMkNum);
			PeakSearchMin(markNum);
		}
		/// <summary>
		/// Finds a peak in the fetched trace that matches the marker's trace and writes the
		/// marker's X; markrNum is 1-based. Delta markers get the peak's X minus the reference's
		/// absolute X.
		/// </summary>
		private void PeakSearch(int markrNum, int markPos, MarkerNextPeakSearchMode searchMode) {
			SAListParameterArray<float> fetchResults = _dataDictionary.SafeGet<SAListParameterArray<float>>("MeasReadFetchResults");
			IFrequencyParameter centerFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
			IFrequencyParameter symbolRate = _dataDictionary.SafeGet<IFrequencyParameter>("Symbol Rate");
			double availableSubcarWidth = symbolRate.Value/1023.0;// integer equalizer length --> FFT size matches # of active subcarriers
			IIntParameter equalizerLength = _dataDictionary.SafeGet<IIntParameter>("EqualizerLength");

			int measResIdx = GetResultTraceIndex(markrNum-1);

			ListValue traceData = fetchResults[measResIdx].Value;
			if(measResIdx == INDEX_IQPolarMeasTrace) {//iqPolarTraceData
				int length = traceData.Length/2;
				float[] fdatas = new float[length];
				for(int i = 0; i < length; i++) {
					// Each point's squared magnitude I² + Q² is used, so points are ranked by
					// distance from the origin; the pair (3, 4) gives 25.
					fdatas[i] = (float)traceData[i*2]*(float)traceData[i*2] + (float)traceData[i*2+1]*(float)traceData[i*2+1];
				}	// find squared Abs value to find Polar MAX/Min
				ListValue iqPolarTraceData = new ListValue(fdatas);

				// MarkerAbsXFromXIndex returns the Polar index unchanged, unless
				// OutputPtsPerSymbol is 0, in which case it gives NaN.
				double peakIndex = GetPeakIndex(markPos, searchMode, iqPolarTraceData);
				double peakX = MarkerAbsXFromXIndex(markrNum-1, peakIndex);
				if(((MarkerType)((IParameter<int>)MarkerTypeDataArray[markrNum-1]).Value).Equals(MarkerType.Delta))
					peakX -= ((IParameter<double>)MarkerAbsXArray[GetMarkerReference(markrNum - 1) - 1]).Value;
				((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = peakX;
				return;
			}
			double tempPeakIndexValue = GetPeakIndex(markPos, searchMode, traceData);
			// Non-delta markers get the X for the peak index first; the switch below then copies
			// their absolute X back into the X data.
			if(!((MarkerType)((IParameter<int>)MarkerTypeDataArray[markrNum-1]).Value).Equals(MarkerType.Delta))
				((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = MarkerAbsXFromXIndex(markrNum-1, tempPeakIndexValue);
			switch(measResIdx) {
				case INDEX_MERTrace:
				case INDEX_EVMTrace:
				case INDEX_MagErrorTrace:
				case INDEX_PhaseErrorTrace:
					if(((MarkerType)((IParameter<int>)MarkerTypeDataArray[markrNum-1]).Value).Equals(MarkerType.Delta)) {
						// For these traces X equals the sample index, so the index is used
						// directly; a peak at index 40 with the reference at 10 gives a delta X of
						// 30.
						int delMarker = GetMarkerReference(markrNum - 1);
						((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = tempPeakIndexValue - ((IParameter<double>)MarkerAbsXArray[delMarker - 1]).Value;
					} else {
						((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = ((IParameter<double>)MarkerAbsXArray[markrNum - 1]).Value;
					}
					break;
				case INDEX_AmpVsFreqTrace:
				case INDEX_PhaseVsFreqTrace:
				case INDEX_GDVsFreqTrace:
					if(((MarkerType)((IParameter<int>)MarkerTypeDataArray[markrNum-1]).Value).Equals(MarkerType.Delta)) {
						int delMarker = GetMarkerReference(markrNum - 1);
						// Same grid as MarkerAbsXFromXIndex: with center 100 MHz and symbol rate
						// 1.023 MHz, index 20 is 99,508,500 Hz before the reference's absolute X
						// is subtracted.
						double tempPeakIndexVal = centerFrequency.Value - symbolRate.Value/2.0
						 + tempPeakIndexValue*availableSubcarWidth;
						((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = tempPeakIndexVal - ((IParameter<double>)MarkerAbsXArray[delMarker - 1]).Value;
					} else {
						((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = ((IParameter<double>)MarkerAbsXArray[markrNum - 1]).Value;
					}
					break;
				case INDEX_AmpVsTimeTrace:
					if(((MarkerType)((IParameter<int>)MarkerTypeDataArray[markrNum-1]).Value).Equals(MarkerType.Delta)) {
						int delMarker = GetMarkerReference(markrNum - 1);
						// Dividing by the symbol rate equals multiplying by the symbol period;
						// with EqualizerLength 5 at 1 MHz, index 6 gives 4 µs before the reference
						// is subtracted.
						double tempPeakIndexVal = 
							(tempPeakIndexValue - ((equalizerLength.Value)-1)/2)/symbolRate.Value;
						((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = tempPeakIndexVal - ((IParameter<double>)MarkerAbsXArray[delMarker - 1]).Value;
					} else {
						((IParameter<double>)MarkerXDataArray[markrNum - 1]).Value = ((IParameter<double>)MarkerAbsXArray[markrNum - 1]).Value;
					}
					break;
			}
		}
		/// <summary>
		/// Maps the marker's trace kind to its slot in the fetch results. EVM switches to the MER
		/// slot when the Y scale type is MER, and an unrecognised kind gives slot 0.
		/// </summary>
		private int GetResultTraceIndex(int index) {
			int measResIdx = 0;
			int traceIdx = GetMarkerTrace(index);
			switch((MarkerTrace)traceIdx) {
				case MarkerTrace.Polar:
					measResIdx = INDEX_IQPolarMeasTrace;
					break;
				case MarkerTrace.EVM:
					if (_dataDictionary.SafeGet<IEnumParameter>("YScaleType").Value.Equals(YScaleType.MER)) {
						measResIdx = INDEX_MERTrace;
					} else {
						measResIdx = INDEX_EVMTrace;
					}
					break;
				case MarkerTrace.MagError:
					measResIdx = INDEX_MagErrorTrace;
					break;
				case MarkerTrace.PhaseError:
					measResIdx = INDEX_PhaseErrorTrace;
					break;
				case MarkerTrace.AmpVsFreq:
					measResIdx = INDEX_AmpVsFreqTrace;
					break;
				case MarkerTrace.PhaseVsFreq:
					measResIdx = INDEX_PhaseVsFreqTrace;
					break;
				case MarkerTrace.GDVsFreq:
					measResIdx = INDEX_GDVsFreqTrace;
					break;
				case MarkerTrace.AmpVsTime:
					measResIdx = INDEX_AmpVsTimeTrace;
					break;
			}
			return measResIdx;
		}
		/// <summary>
		/// Returns the index of the best sample for the mode, or the given index itself when no
		/// sample qualifies. A null or empty trace gives 0, an index at or past the end gives the
		/// trace length, and a negative index gives 0. Ties keep the first sample found, and NaN
		/// samples never qualify because every comparison with NaN is false.
		/// </summary>
		private int GetPeakIndex(int index, MarkerNextPeakSearchMode mode, ListValue trace) {
			if(trace == null || trace.Length == 0) {
				return 0;
			} else if(index >= trace.Length) {
				return trace.Length;
			} else if(index < 0) {
				return 0;
			}
			int start = 0;
			int end = 0;
			float peakValue = 0.0f;
			float limitValue = 0.0f;
			bool minVal = false;
			switch(mode) {
				case MarkerNextPeakSearchMode.AllMax:
					start = 0;
					end = trace.Length;
					limitValue = float.MaxValue;
					break;
				case MarkerNextPeakSearchMode.AllMin:
					minVal = true;
					start = 0;
					end = trace.Length;
					limitValue = float.MaxValue;
					break;
				// For the Next modes the limit is the current sample, and only strictly smaller
				// values count. In [1, 5, 3, 4] from index 1, NextAll picks index 3 (value 4),
				// NextRight scans from index 2 and also picks 3, and NextLeft scans [0, 1) and
				// picks 0.
				case MarkerNextPeakSearchMode.NextAll:
					start = 0;
					end = trace.Length;
					limitValue = (float)trace[index];
					break;
				case MarkerNextPeakSearchMode.NextRight:
					start = index + 1;
					end = trace.Length;
					limitValue = (float)trace[index];
					break;
				case MarkerNextPeakSearchMode.NextLeft:
					start = 0;
					end = index;
					limitValue = (float)trace[index];
					break;
			}
			int outputIndex = index;
			// The minimum search ignores limitValue and scans for the smallest sample in the
			// range.
			if(minVal) {
				peakValue = float.MaxValue;
				for(int i = start; i < end; i++) {
					if((float)trace[i] < peakValue) {
						outputIndex = i;
						peakValue = (float)trace[i];
					}
				}
			} else {
				peakValue = float.MinValue;
				for(int i = start; i < end; i++) {
					if((float)trace[i] > peakValue && (float)trace[i] < limitValue) {
						outputIndex = i;
						peakValue = (float)trace[i];
					}
				}
			}
			return outputIndex;
		}
		/// <summary>
		/// Inverts MarkerAbsXFromXIndex and returns a fractional index that callers round; a zero
		/// grid spacing leaves the frequency result at 0.
		/// </summary>
		private double TraceIndexFromAbsX(MarkerTrace trace, double absX) {
			double indexVal = 0.0;

			IFrequencyParameter centerFrequency = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency");
			IFrequencyParameter symbolRate = _dataDictionary.SafeGet<IFrequencyParameter>("Symbol Rate");
			double subcarDC = centerFrequency.Value - symbolRate.Value/2.0;
			double availableSubcarWidth = symbolRate.Value/1023.0;// integer equalizer length --> FFT size matches # of active subcarriers
			IIntParameter equalizerLength = _dataDictionary.SafeGet<IIntParameter>("EqualizerLength");

			switch(trace) {
				case MarkerTrace.Polar:
				case MarkerTrace.EVM:
				case MarkerTrace.MagError:
				case MarkerTrace.PhaseError:
					indexVal = absX;
					break;
				case MarkerTrace.AmpVsFreq:
				case MarkerTrace.PhaseVsFreq:
				case MarkerTrace.GDVsFreq:
					// Example: 99,490,000 Hz on a grid starting at 99,488,500 Hz with 1 kHz
					// spacing gives 1.5, which Math.Round in PeakSearchNext turns into 2.
					if( 0.0 != availableSubcarWidth ) {
						indexVal = (absX - subcarDC)/availableSubcarWidth;
					}
					break;
				case MarkerTrace.AmpVsTime:
					// On AmpVsTime the shift is removed and the result is divided by the symbol
					// period.
					double shiftTime = -(equalizerLength.Value - 1)/2*(1.0/symbolRate.Value);
					// With EqualizerLength 5 at 1 MHz, an X of 0 gives 2 µs × 1e6 = index 2.
					double xPosition = absX - shiftTime;
					indexVal = xPosition*symbolRate.Value;
						break;
				default:
					indexVal = 0.0;
					break;
			}
			return indexVal;
		}
		#endregion Peak Search
	}
}
