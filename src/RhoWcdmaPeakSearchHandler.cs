/*
 * Runs marker peak searches on WCDMA rho traces and writes the found trace index into the marker's
 * X value. Marker numbers arrive 1-based, and every marker array is indexed with markerIndex - 1.
 * The marker's trace choice selects a TraceArray slot and a search routine. Code domain power uses
 * an OVSF-domain search with the slot's active states and symbol widths, and Polar gets no search.
 * SearchPeakToPeak sets one marker to the minimum and the next marker to the maximum of the same
 * trace.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements.WcdmaRho;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Provides the logic for performing peak searches
    /// </summary>
    public class RhoWcdmaPeakSearchHandler : PeakSearchHandlerBase
    {
        readonly IDataDictionary _dataDictionary;
        SAListParameter<double> _singleSlotActiveStates;
        SAListParameter<double> _singleSlotSymbolWidth;

        /// <summary>
        /// Reusable buffers that each search copies the trace and slot data into.
        /// </summary>
        double[] _activeState;
        double[] _peakSearchTrace;
        double[] _symbolWidth;
        
        public RhoWcdmaPeakSearchHandler(IDataDictionary dataDictionary)
        {
            _dataDictionary = dataDictionary;
        }

        MarkerTrace GetTraceByIndex(int index)
        {
            var markerTraceEnum = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            return (MarkerTrace)markerTraceEnum[index].Value;
        }

        /// <summary>
        /// Maps a marker trace to its slot in TraceArray, for example Cdp gives slot 8. Any trace
        /// not listed falls back to slot 2, the Evm slot.
        /// </summary>
        int MarkerTraceToIndex(MarkerTrace markerTrace)
        {
            switch (markerTrace)
            {
                case MarkerTrace.Evm:
                    return 2;
                case MarkerTrace.MagError:
                    return 3;
                case MarkerTrace.PhaseError:
                    return 4;
                case MarkerTrace.Polar:
                    return 5;
                case MarkerTrace.Cdp:
                    return 8;
                case MarkerTrace.EvmSlot:
                    return 9;
                case MarkerTrace.PeakCde:
                    return 10;
                case MarkerTrace.FreqError:
                    return 11;
                default:
                    return 2;
            }
        }

        protected override void ExecutePeakSearch(int markerIndex, MarkerPeakSearchType type)
        {
            // Fetched on every search rather than in the constructor, so the latest dictionary
            // entries are used.
            _singleSlotSymbolWidth = _dataDictionary.SafeGet<SAListParameter<double>>("Symbol Width of Single Slot");
            _singleSlotActiveStates = _dataDictionary.SafeGet<SAListParameter<double>>("Active State of Single Slot");
            
            var markerPositionArray = _dataDictionary.SafeGet<IDoubleParameterArray>(NameStrings.MarkerAbsXPosition);
            var markerXValueArray = _dataDictionary.SafeGet<IDoubleParameterArray>("MarkerXValue");
            var markerTypeEnum = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            var markerTraceEnum = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            var traceArray = _dataDictionary.SafeGet<IListParameterArray>(NameStrings.TraceArray);


            // Runs before the Off check below, so the check sees whatever type this call leaves.
            SetMarkerTypeNormalWhenOff(markerIndex - 1, markerTypeEnum);


            if ((MarkerType)markerTypeEnum[markerIndex - 1].Value != MarkerType.Off)
            {
                MarkerTrace markerTrace = GetTraceByIndex(markerIndex - 1);
                bool isMobileCdp = (MarkerTrace)markerTraceEnum[markerIndex - 1].Value ==
                        MarkerTrace.Cdp && IsMobile(_dataDictionary);
                // For code domain power on a mobile link, the stored position is doubled before
                // use, for example 10 becomes 20. The cast to int drops any fraction.
                var position =
                    (int)(isMobileCdp
                        ? 2*markerPositionArray[markerIndex - 1].Value
                        : markerPositionArray[markerIndex - 1].Value);
                int result;

                var peakSearchIndex = MarkerTraceToIndex(markerTrace);

                if ((MarkerTrace)markerTraceEnum[markerIndex - 1].Value == MarkerTrace.Cdp)
                {
                    WcdmaCommonUtil.CopyToArray(traceArray[peakSearchIndex].Value, ref _peakSearchTrace);
                    WcdmaCommonUtil.CopyToArray(_singleSlotActiveStates.Value, ref _activeState);
                    WcdmaCommonUtil.CopyToArray(_singleSlotSymbolWidth.Value, ref _symbolWidth);

                    // The OVSF-domain search also takes the slot's active states, its symbol
                    // widths and whether the link is base.
                    result = MarkerPeakSearch.FindPeakIndexOvsfDomain(_peakSearchTrace, type, position, _activeState, _symbolWidth, IsBase(_dataDictionary));
                }
                else
                {
                    WcdmaCommonUtil.CopyToArray(traceArray[peakSearchIndex].Value, ref _peakSearchTrace);
                    if ((MarkerTrace)markerTraceEnum[markerIndex - 1].Value == MarkerTrace.MagError
                        || (MarkerTrace)markerTraceEnum[markerIndex - 1].Value == MarkerTrace.PhaseError
                        || (MarkerTrace)markerTraceEnum[markerIndex - 1].Value == MarkerTrace.FreqError)
                    {
                        // Error traces use FindPeakIndex with the extra false argument, while
                        // other traces use its default form.
                        result = MarkerPeakSearch.FindPeakIndex(_peakSearchTrace, type, position, false);
                    }
                    else if ((MarkerTrace)markerTraceEnum[markerIndex - 1].Value == MarkerTrace.Polar)
                    {
                        // Polar traces are not searched, and the marker is put at index 0.
                        result = 0;
                    }
                    else
                    {
                        result = MarkerPeakSearch.FindPeakIndex(_peakSearchTrace, type, position);
                    }
                }

                // The index found is written as the marker's X value.
                markerXValueArray[markerIndex - 1].Value = result;
            }
        }

        public override void SearchPeakToPeak(int markerIndex)
        {
            var markerTypeEnum = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
            var markerTraceEnum = _dataDictionary.SafeGet<IEnumParameterArray>("MarkerTraceEnum");

            // The partner marker is the next one, wrapping from 12 back to 1. For example, 5 pairs
            // with 6 and 12 pairs with 1.
            int StartMax = markerIndex == 12 ? 1 : markerIndex + 1;

            // Forcing Normal makes sure ExecutePeakSearch passes its Off check for this marker.
            markerTypeEnum[markerIndex - 1].Value = MarkerType.Normal; // marker type should be normal
            ExecutePeakSearch(markerIndex, MarkerPeakSearchType.Min);

            // The partner is moved onto this marker's trace before its search, so the minimum and
            // maximum come from the same trace.
            markerTraceEnum[StartMax - 1].Value = GetTraceByIndex(markerIndex - 1);
            ExecutePeakSearch(StartMax, MarkerPeakSearchType.Max);
        }
    }
}
