/*
 * When a marker-in-symbol value first changes, it is rounded to a whole number, with halves always
 * rounded up.
 */
using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Common.DR;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainCdma2k {
    public class MarkerInSymbolDepInfo : ParameterArrayDepInfo {

        public const int MARKER_NUM = 12;
        
        IDoubleParameterArray _markerInSymbolArray;

        public MarkerInSymbolDepInfo(IDoubleParameterArray markerInSymbol)
            : base(markerInSymbol) {

            _markerInSymbolArray = markerInSymbol;
            }
        

        public override void ElementFirstChanged(int indexThatChanged)
        {
            // Math.Round rounds halves to even by default, so 2.5 gives 2 and the check below
            // raises it to 3. 3.5 gives 4 directly, and -1.5 ends at -1.
            double markerInSymbolRound = Math.Round(_markerInSymbolArray[indexThatChanged].Value);
            if (_markerInSymbolArray[indexThatChanged].Value - markerInSymbolRound == 0.5)
                _markerInSymbolArray[indexThatChanged].Value = markerInSymbolRound + 1.0;
            else
                _markerInSymbolArray[indexThatChanged].Value = markerInSymbolRound;
        }
    }
}
