using System;
using BriroDor.Instrument.Shared;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Measurements.DemodMeasUtil;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Measurements.WcdmaDeps;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    /// <summary>
    /// This class is to adjust the value of symbol number when the symbol rate has changed
    /// </summary>
    public class MarkerInSymbolDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Fixed marker count; the loop in Adjust assumes every marker array holds at least this
        /// many entries.
        /// </summary>
        public const int MARKER_NUM = 12;

        IIntParameter _symbolRate;
        IIntParameter _measInterval;
        IDoubleParameterArray _markerInSymbolArray;
        IIntParameterArray _markerTraceArray;

        public MarkerInSymbolDepInfo(IIntParameter symbolRate, IIntParameter measInterval, IDoubleParameterArray markerInSymbol, IIntParameterArray markerTraceArray)
            : base(markerInSymbol, null, new Type[] { typeof(SymbolRateDepInfo), typeof(MeasIntervalDepInfo), typeof(MarkerTraceArrayDepInfo) })
        {
            _symbolRate = symbolRate;
            _measInterval = measInterval;
            _markerInSymbolArray = markerInSymbol;
            _markerTraceArray = markerTraceArray;
        }

        /// <summary>
        /// Main function for first change. Limits the symbol number of the changed marker
        /// to the number of symbols in the measurement interval
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            // This trace value is compared with the same -1 offset that Adjust uses.
            int traceIndex = _markerTraceArray[indexThatChanged].Value - 1;

            if ((MarkerTrace)traceIndex != MarkerTrace.FakeMarkerTrace)
            {
                return;
            }

            int symbolRate = _symbolRate.Value;
            int measInterval = _measInterval.Value;
            // The limit is symbols per slot times the measurement interval. For example, 10 per
            // slot over 15 slots gives 150 symbols, so the highest is 149.
            int symbolsPerSlot = WcdmaCommonUtil.GetNumberOfSymbolPerSlot(symbolRate) * measInterval;
            int symboln = (int)_markerInSymbolArray[indexThatChanged].Value;
            
            if (symboln > symbolsPerSlot - 1)
            {
                _markerInSymbolArray[indexThatChanged].Value = symbolsPerSlot - 1;
            }
        }

        /// <summary>
        /// adjust the value of markersymbol
        /// </summary>
        public override void Adjust()
        {
            ParameterArrayDepInfo depInfo = _dependencyResolver.Instigator as ParameterArrayDepInfo;

            // return if it is not ParameterArrayDepInfo
            if (depInfo == null)
            {
                return;
            }

            // A marker that has just moved onto the fake trace starts at symbol 0; afterwards
            // every marker is clamped.
            if (depInfo is FakeMarkerTraceArrayDepInfo)
            {
                int traceIndex = _markerTraceArray[depInfo.ChangedIndex].Value - 1;
                if (traceIndex == (int)MarkerTrace.FakeMarkerTrace)
                {
                    _markerInSymbolArray[depInfo.ChangedIndex].Value = 0;
                }
            }

            int symbolRate = _symbolRate.Value;
            int measInterval = _measInterval.Value;
            int symbolsPerSlot = WcdmaCommonUtil.GetNumberOfSymbolPerSlot(symbolRate) * measInterval;

            // All markers are clamped, since a symbol rate or interval change can shrink the range
            // for each of them.
            for (int i = 0; i < MARKER_NUM; i++)
            {
                int symboln = (int)_markerInSymbolArray[i].Value;
                if (symboln > symbolsPerSlot - 1)
                {
                    _markerInSymbolArray[i].Value = symbolsPerSlot - 1;
                }
            }
        }
    }
}
