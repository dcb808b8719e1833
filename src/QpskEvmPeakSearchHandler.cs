/*
 * Moves QPSK EVM markers to extreme points of their trace data. ExecutePeakSearch turns a 1-based
 * marker number into an array index and reads marker parameters and result traces from the shared
 * data dictionary by name. It passes the chosen trace to FindPeakIndex and writes the returned
 * index back as the marker's X position. SearchPeakToPeak runs two of these searches in order,
 * re-pointing SelectedMarker before each one, because FindPeakIndex reads the trace kind from
 * whichever marker is selected.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.QpskEvm;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
	public class QpskEvmPeakSearchHandler : PeakSearchHandlerBase
	{
		/// <summary>
		/// Reads and writes marker X positions; the current position is the starting point for
		/// relative searches.
		/// </summary>
		readonly MarkerDataHandlerBase _markerDataHandler;
		/// <summary>
		/// Named parameter store shared by all three methods; each call fetches its parameters
		/// afresh.
		/// </summary>
		readonly IDataDictionary _dataDictionary;

		public QpskEvmPeakSearchHandler(MarkerDataHandlerBase markerDataHandler, IDataDictionary dataDictionary)
		{
			_markerDataHandler = markerDataHandler;
			_dataDictionary = dataDictionary;
		}

		protected override void ExecutePeakSearch(int markerIndex, MarkerPeakSearchType type)
		{
			IEnumParameterArray parMarkerTypeEnum = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			IIntParameter selectedMarkerIndex = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
			IEnumParameterArray markerTrace = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
			var parResults = _dataDictionary.SafeGet<SAListParameterArray<double>>("MEAS/READ/FETC Results");

			// A markerIndex of -1 means use SelectedMarker; both are 1-based, so 3 becomes index
			// 2, and -1 with SelectedMarker 1 becomes index 0.
			int selectedIndex = (markerIndex == -1 ? selectedMarkerIndex.Value : markerIndex) - 1;

			SetMarkerTypeNormalWhenOff(selectedIndex, parMarkerTypeEnum);

			// Only non-Delta markers on non-Polar traces move; otherwise the position is left
			// unchanged. The result array is indexed by the trace enum's integer value, and the
			// current X position is truncated to int as the start for relative searches.
			if ((MarkerDepInfos.MarkerType)parMarkerTypeEnum[selectedIndex].Value != MarkerDepInfos.MarkerType.Delta && !markerTrace[selectedIndex].Value.Equals(MarkerTrace.Polar))
			{
				_markerDataHandler.SetMarkerAbsXPosition(selectedIndex, 
					FindPeakIndex(parResults[(int)markerTrace[selectedIndex].Value].Value, type, (int)_markerDataHandler.GetMarkerAbsXPosition(selectedIndex)));
			}
		}

		public override void SearchPeakToPeak(int index)
		{
			IEnumParameterArray parMarkerTypeEnum = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
			IIntParameter selectedMarkerIndex = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
			IIntParameterArray parReferenceTo = _dataDictionary.SafeGet<IIntParameterArray>("ReferenceTo");

			selectedMarkerIndex.Value = index;
			// The first marker is made the reference before its maximum search.
			parMarkerTypeEnum[selectedMarkerIndex.Value - 1].Value = MarkerDepInfos.MarkerType.Ref;
			ExecutePeakSearch(index, MarkerPeakSearchType.Max);
			// The marker named in ReferenceTo receives the minimum, forming the peak-to-peak pair.
			// It is selected for its own search, since the search reads the selected marker's trace.
			selectedMarkerIndex.Value = parReferenceTo[index - 1].Value;
			ExecutePeakSearch(parReferenceTo[index - 1].Value, MarkerPeakSearchType.Min);
			// Restores the selection so the caller's marker stays selected after the minimum
			// search.
			selectedMarkerIndex.Value = index;
		}
	
		/// <summary>
		/// Returns an index into input; an empty trace returns 0 before any parameter is read.
		/// </summary>
		int FindPeakIndex(ListValue input, MarkerPeakSearchType type, int currentIndexRequested)
		{
			IIntParameter selectedMarkerIndex = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
			IEnumParameterArray parMarkerTrace = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
			int dataLength = input.Length;

			if (dataLength <= 0) return 0;

			int currentIndex = 0;
			// Clamps the start point into range: with 10 points, a request of 15 gives 9 and -2
			// gives 0.
			if (currentIndexRequested < 0)
				currentIndex = 0;
			else if (currentIndexRequested > dataLength - 1)
				currentIndex = dataLength - 1;
			else
				currentIndex = currentIndexRequested;

			double currentValue = 0.0;
			double extremeValue = 0.0;
			int extremeValueIndex = 0;

			// Magnitude and phase error traces are compared by absolute value, so an error of -0.8
			// outranks 0.5.
			bool doesMarkerTraceRepresentError = false;

			// The trace kind is read from the SelectedMarker entry, so a peak-to-peak search selects
			// each marker before it is searched.
			switch ((MarkerTrace)parMarkerTrace[selectedMarkerIndex.Value - 1].Value)
			{
				// Evm, Polar and any unlisted trace kind compare signed values.
				case MarkerTrace.Evm:
				case MarkerTrace.Polar:
					break;
				case MarkerTrace.MagError:
				case MarkerTrace.PhaseError:
					doesMarkerTraceRepresentError = true;
					break;
			}


			switch (type)
			{
				// The strict comparison keeps the first occurrence on ties: [1, 5, 5] gives index
				// 1.
				case MarkerPeakSearchType.Max:
					extremeValue = double.MinValue;
					for (int i = 0; i < dataLength; i++)
					{
						if (doesMarkerTraceRepresentError)
						{
							if (Math.Abs((double)input[i]) > extremeValue)
							{
								extremeValue = Math.Abs((double)input[i]);
								extremeValueIndex = i;
							}
						}
						else
						{
                            if ((double)input[i] > extremeValue)
                            {
                                extremeValue = (double)input[i];
                                extremeValueIndex = i;
                            }
						}
					}
					break;
				case MarkerPeakSearchType.Min:
					extremeValue = double.MaxValue;
					for (int i = 0; i < dataLength; i++)
					{
						if (doesMarkerTraceRepresentError)
						{
							if (Math.Abs((double)input[i]) < extremeValue)
							{
								extremeValue = Math.Abs((double)input[i]);
								extremeValueIndex = i;
							}
						}
						else
						{
							if ((double)input[i] < extremeValue)
							{
								extremeValue = (double)input[i];
								extremeValueIndex = i;
							}
						}
					}

					break;
				// Picks the largest value strictly below the current one; with [3, 7, 5, 9] and
				// the marker on 9, it moves to index 1. If no lower value exists, the index stays
				// at the current position.
				case MarkerPeakSearchType.NextLow:
					currentValue = doesMarkerTraceRepresentError ? Math.Abs((double)input[currentIndex]) : (double)input[currentIndex];
					extremeValue = double.NegativeInfinity;
					extremeValueIndex = currentIndex;
					for (int i = 0; i < dataLength; i++)
					{
						if (doesMarkerTraceRepresentError)
						{
							if (Math.Abs((double)input[i]) < currentValue && Math.Abs((double)input[i]) > extremeValue)
							{
								extremeValue = Math.Abs((double)input[i]);
								extremeValueIndex = i;
							}
						}
						else
						{
							if ((double)input[i] < currentValue && (double)input[i] > extremeValue)
							{
								extremeValue = (double)input[i];
								extremeValueIndex = i;
							}
						}
					}
					break;
				// Picks the smallest value strictly above the current one, staying put when the
				// current value is already the highest.
				case MarkerPeakSearchType.NextHigh:
					currentValue = doesMarkerTraceRepresentError ? Math.Abs((double)input[currentIndex]) : (double)input[currentIndex];
					extremeValue = double.PositiveInfinity;
					extremeValueIndex = currentIndex;
					for (int i = 0; i < dataLength; i++)
					{
						if (doesMarkerTraceRepresentError)
						{
							if (Math.Abs((double)input[i]) > currentValue && Math.Abs((double)input[i]) < extremeValue)
							{
								extremeValue = Math.Abs((double)input[i]);
								extremeValueIndex = i;
							}
						}
						else
						{
							if ((double)input[i] > currentValue && (double)input[i] < extremeValue)
							{
								extremeValue = (double)input[i];
								extremeValueIndex = i;
							}
						}
					}
					break;
				// Takes the highest point among the indices left of the marker. That is the
				// maximum of the whole left part, not the nearest local peak. At index 0 the loop
				// never runs, so the marker stays.
				case MarkerPeakSearchType.NextLeft:
					extremeValueIndex = currentIndex;
					extremeValue = double.NegativeInfinity;
					for (int i = 0; i < currentIndex; i++)
					{
						if (doesMarkerTraceRepresentError)
						{
							if (Math.Abs((double)input[i]) > extremeValue)
							{
								extremeValue = Math.Abs((double)input[i]);
								extremeValueIndex = i;
							}
						}
						else
						{
							if ((double)input[i] > extremeValue)
							{
								extremeValue = (double)input[i];
								extremeValueIndex = i;
							}
						}
					}

					break;
				// Same as NextLeft but over the indices after the marker; at the last index it
				// stays.
				case MarkerPeakSearchType.NextRight:
					extremeValueIndex = currentIndex;
					extremeValue = double.NegativeInfinity;
					for (int i = currentIndex + 1; i < dataLength; i++)
					{
						if (doesMarkerTraceRepresentError)
						{
							if (Math.Abs((double)input[i]) > extremeValue)
							{
								extremeValue = Math.Abs((double)input[i]);
								extremeValueIndex = i;
							}
						}
						else
						{
							if ((double)input[i] > extremeValue)
							{
								extremeValue = (double)input[i];
								extremeValueIndex = i;
							}
						}
					}
					break;
				// Any search type not handled above throws.
				default:
					throw new Exception("type argument must be MAX or MIN");
			}
			return extremeValueIndex;
		}

	}
}
