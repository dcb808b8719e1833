using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements.WcdmaEnums;
using BriroDor.Utils;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainWcdma
{
	/// <summary>
	/// Peak search and despreading for W-CDMA code-domain markers; marker numbers are 1-based
	/// throughout and arrays are indexed with number - 1.
	/// </summary>
	public class CdpWcdmaPeakSearchHandler : PeakSearchHandlerBase
	{
		private const int BaseSymbolRateWcdmaDownlink = 7500;
		private const int BaseSymbolRateWcdmaUplink = 15000;
		/// <summary>
		/// Slot in the trace array holding the per-code active state that the OVSF peak search
		/// takes into account.
		/// </summary>
		private const int TraceIndexActiveState = 4;

		private double[] _peakSearchTrace;
		private double[] _symbolWidth;
		private double[] _activeState;
		private double[] _symbolRateTrace;

		private readonly IDataDictionary _dataDictionary;

		public CdpWcdmaPeakSearchHandler(MeasurementBase theMeas)
		{
			_dataDictionary = theMeas.DataDictionary;
		}

		private MarkerTrace GetTraceSelected(int selectedNumber)
		{
			// -1 means use the currently selected marker.
			if (selectedNumber == -1)
			{
				selectedNumber = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker").Value;
			}

			var markerTrace = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.MarkerTrace);
			return (MarkerTrace) markerTrace[selectedNumber - 1].Value;
		}

		private int MarkerTraceToIndex(MarkerTrace markerTrace)
		{
			// Maps a marker trace to its slot in the trace array; unknown traces fall back to the
			// code-domain power slot 2.
			switch (markerTrace)
			{
				case MarkerTrace.CodeDomainPower:
					return 2;
				case MarkerTrace.EVM:
					return 5;
				case MarkerTrace.MagError:
					return 6;
				case MarkerTrace.PhaseError:
					return 7;
				case MarkerTrace.Polar:
					return 8;
				case MarkerTrace.SymbolPower:
					return 9;
				case MarkerTrace.ChipPower:
					return 10;
				case MarkerTrace.CodeDomainError:
					return 13;
				default:
					return 2;
			}
		}

		protected override void ExecutePeakSearch(int markerIndex, MarkerPeakSearchType type)
		{
			var dataDictionary = _dataDictionary;
			var markerXPositions = (IDoubleParameterArray) dataDictionary[NameStrings.MarkerAbsXPosition];
			var markerXIndexes = (IDoubleParameterArray) dataDictionary[NameStrings.MarkerXIndex];
			var markerTypes = (IEnumParameterArray) dataDictionary[NameStrings.MarkerType];
			var markerTraces = (IEnumParameterArray) dataDictionary[NameStrings.MarkerTrace];
			var traceArray = dataDictionary.SafeGet<SAListParameterArray<double>>(NameStrings.TraceArray);
			var traceSymbolWidth = dataDictionary.SafeGet<SAListParameter<double>>(NameStrings.TraceSymbolWidth);

			// If the marker off, changes it to normal
			SetMarkerTypeNormalWhenOff(markerIndex - 1, markerTypes);

			if ((MarkerType) markerTypes[markerIndex - 1].Value != MarkerType.Off)
			{
				var traceSelected = GetTraceSelected(selectedNumber: -1);
				var isMobile = ((MarkerTrace) markerTraces[markerIndex - 1].Value == MarkerTrace.CodeDomainPower
					|| (MarkerTrace)markerTraces[markerIndex - 1].Value == MarkerTrace.CodeDomainError) && IsMobile(_dataDictionary);
				// In there is little difference between index and speed,
				// We can get a marker position from index.
				// In codeDoman trace, there is some results called half-rate channel.
				// codeIndex of 512 sample is 1/2 of codeIndex of 1024 sample in mobile.
				// As you can see above reason, first codeIndex of 512 sample is 2
				// times of first codeIndex of 1024 sample in mobile.
				var peakIndex = isMobile
					? (int)(markerXPositions[markerIndex - 1].Value * 2)
					: (int)markerXPositions[markerIndex - 1].Value;
				// The trace data comes from the globally selected marker's trace, while the branch
				// choice below uses this marker's own trace.
				var index = MarkerTraceToIndex(traceSelected);
				int position;

				if ((MarkerTrace)markerTraces[markerIndex - 1].Value == MarkerTrace.CodeDomainPower
					|| (MarkerTrace)markerTraces[markerIndex - 1].Value == MarkerTrace.CodeDomainError)
				{
					WcdmaCommonUtil.CopyToArray(traceArray[index].Value, ref _peakSearchTrace);
					// Considering active state.
					WcdmaCommonUtil.CopyToArray(traceArray[TraceIndexActiveState].Value, ref _activeState);
					WcdmaCommonUtil.CopyToArray(traceSymbolWidth.Value, ref _symbolWidth);
					// Code-domain traces are searched in the OVSF domain, so the symbol width and
					// active state decide which indexes count as peaks.
					position = MarkerPeakSearch.FindPeakIndexOvsfDomain(_peakSearchTrace, type, peakIndex, _activeState, _symbolWidth, IsBase(_dataDictionary));
				}
				else
				{
					WcdmaCommonUtil.CopyToArray(traceArray[index].Value, ref _peakSearchTrace);

					if ((MarkerTrace)markerTraces[markerIndex - 1].Value == MarkerTrace.MagError
						|| (MarkerTrace)markerTraces[markerIndex - 1].Value == MarkerTrace.PhaseError)
					{
						// Mag and phase error pass false, searching them differently from the
						// default overload used for other traces.
						position = MarkerPeakSearch.FindPeakIndex(_peakSearchTrace, type, peakIndex, false);
					}
					else if ((MarkerTrace)markerTraces[markerIndex - 1].Value == MarkerTrace.Polar)
					{
						// Each polar results have different range of y, we don't have to make peak search function for polar trace.
						// Skips peak search for polar trace.
						position = 0;
					}
					else
					{
						position = MarkerPeakSearch.FindPeakIndex(_peakSearchTrace, type, peakIndex);
					}
				}
				markerXIndexes[markerIndex - 1].Value = position;
			}
		}

		public override void SearchPeakToPeak(int markerIndex)
		{
			var markerTypes = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.MarkerType);
			var markerTraces = _dataDictionary.SafeGet<IEnumParameterArray>(NameStrings.MarkerTrace);
			// Marker 12 wraps to marker 1 as its partner; this assumes exactly 12 markers, as
			// MsrChp also creates.
			var peakToPeakIndex = markerIndex == 12 ? 1 : markerIndex + 1;

			markerTypes[markerIndex - 1].Value = MarkerType.Normal;

			// Minimum on this marker first, then its partner is put on the selected trace and
			// takes the maximum.
			ExecutePeakSearch(markerIndex, MarkerPeakSearchType.Min);
			markerTraces[peakToPeakIndex - 1].Value = GetTraceSelected(selectedNumber: -1);
			ExecutePeakSearch(peakToPeakIndex, MarkerPeakSearchType.Max);
		}

		public void ExecuteMarkerDespread(int markerIndex)
		{
			var markerXIndexes = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerXIndex);
			var symbolRate = _dataDictionary.SafeGet<IIntParameter>(NameStrings.SymbolRate);
			var codeNumber = _dataDictionary.SafeGet<IIntParameter>(NameStrings.CodeNumber);
			var iqBranch = _dataDictionary.SafeGet<IEnumParameter>(NameStrings.IqBranch);

			// Despreading only applies to code-domain traces; other traces leave the channel
			// settings unchanged.
			if (GetTraceSelected(markerIndex) == MarkerTrace.CodeDomainPower
				|| GetTraceSelected(markerIndex) == MarkerTrace.CodeDomainError)
			{
				var codeIndex = (int)markerXIndexes[markerIndex - 1].Value;
				int symbolRateInt;
				int codeNo;
				DemodIqBranchType iqPhase;
				GetChannelConfig(codeIndex, out symbolRateInt, out codeNo, out iqPhase);
				// Downlink has no I/Q branch setting, so only uplink writes iqBranch.
				if (IsBase(_dataDictionary))
				{
					symbolRate.Value = symbolRateInt;
					codeNumber.Value = codeNo;
				}
				else
				{
					symbolRate.Value = symbolRateInt;
					codeNumber.Value = codeNo;
					iqBranch.Value = iqPhase;
				}
			}
		}

		private void GetChannelConfig(int codeIndex, out int symbolRate, out int codeNumber, out DemodIqBranchType iqPhase)
		{
			// We should get legacy(pre-60.2 base MXG) W-CDMA code domain contents
			// from upper layer. However, in the case of legacy code domain, y value
			// of each code index is always 1.
			// Those code will be changed if CDPower Composite gets supported.
			// If CD composite is off, symbolrate should be certain value.
			// (Base : 7500, Mobile : 15000)
			// Now, actually we don't have to get "false" symbol rate because
			// CodeDomainLegacy returns just 1 for all symbol rate.
			// However, we get this trace for future use.
			var traceArray = _dataDictionary.SafeGet<SAListParameterArray<double>>(NameStrings.TraceArray);
			var codeDomainCompositeOn = _dataDictionary.SafeGet<IBooleanParameter>(
				DisplayNameStrings.CodeDomainComposite);
			var codeDomainCompositeSymbolRate = _dataDictionary.SafeGet<IIntParameter>(
				DisplayNameStrings.CodeDomainCompositeSymbolRate);

			WcdmaCommonUtil.CopyToArray(traceArray[3].Value, ref _symbolRateTrace);

			// An empty trace or out-of-range index yields -999 for rate and code, as a sentinel
			// instead of an exception.
			if (_symbolRateTrace.Length == 0 || codeIndex > _symbolRateTrace.Length - 1 || codeIndex < 0)
			{
				symbolRate = -999;
				codeNumber = -999;
				iqPhase = DemodIqBranchType.Q_PHASE;
				return;
			}

			// With composite on, the rate is read per code from the trace; otherwise the fixed
			// composite symbol rate applies to every code.
			symbolRate = codeDomainCompositeOn.Value
				? (int)_symbolRateTrace[codeIndex]
				: codeDomainCompositeSymbolRate.Value;

			if (IsBase(_dataDictionary))
			{
				// Code number is scaled from the 7500 base downlink symbol rate.
				codeNumber = WcdmaCommonUtil.GetCodeNumber(codeIndex, symbolRate, BaseSymbolRateWcdmaDownlink);
				iqPhase = DemodIqBranchType.IQ_COMBINED;
			}
			else
			{
				// uplink
				codeNumber = WcdmaCommonUtil.GetCodeNumber(codeIndex / 2, symbolRate, BaseSymbolRateWcdmaUplink);
				iqPhase = codeIndex % 2 == 0 ? DemodIqBranchType.I_PHASE : DemodIqBranchType.Q_PHASE;
			}
		}
	}
}
