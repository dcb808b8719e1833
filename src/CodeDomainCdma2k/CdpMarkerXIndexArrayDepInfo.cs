/*
 * Keeps each marker's trace index (X index) in line with its absolute X, according to which array
 * change started the resolver. New result trace data recalculates only the markers on that trace.
 * A marker trace selection change, signalled by FakeMarkerTraceArrayDepInfo, resets that marker's
 * index to 0. Any other array change recalculates the changed marker. CalcMarkerXIndex undoes the
 * halving done in CdpMarkerAbsXArrayDepInfo and gives NaN when the marker is off or lies outside
 * its trace. Markers on the Polar trace are skipped on each of these paths.
 */
using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using Common.DR;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainCdma2k {
    public class CdpMarkerXIndexArrayDepInfo : MarkerXIndexArrayDepInfo {

        IEnumParameter _radioDevice;

        public CdpMarkerXIndexArrayDepInfo(IDoubleParameterArray markerXIndexArray, IDoubleParameterArray markerAbsXArray, IBooleanParameterArray markerStateArray,
                                            IIntParameterArray markerTraceArray, SAListParameterArray<float> traceArray,
                                            IBooleanParameter isAnyMarkerOn, IDoubleParameter centerFrequency, IDoubleParameter span, IEnumParameter radioDevice)
            : base(markerXIndexArray, markerAbsXArray, markerStateArray, markerTraceArray, traceArray,
                      isAnyMarkerOn, centerFrequency, span) {

            // The base class name lets lookups by typeof(MarkerXIndexArrayDepInfo).Name find this
            // subclass.
            _name = typeof(MarkerXIndexArrayDepInfo).Name;
            _radioDevice = radioDevice;
        }

        public override void Adjust() {
            // A change not made by an array dep info has no ChangedIndex to act on, so it is
            // ignored.
            ParameterArrayDepInfo elementThatChanged = _dependencyResolver.Instigator as ParameterArrayDepInfo;
  
            if (elementThatChanged == null)
                return;
            
            if (elementThatChanged is ResultTraceDepInfo) 
            {

                // When every marker is off there is nothing to recompute.
                if (_isAnyMarkerOn.Value) 
                {
                    // loop to update all active markers
                    for (int i = 0; i < _markerXIndexArray.Size; i++)
                    {
                        // Converts the 1-based trace number to a 0-based index, the same form as
                        // the ChangedIndex it is compared with below.
                        int trace = _markerTraceArray[i].Value - 1;
                        if (trace == (int)MarkerTrace.Polar) // not a regular trace RT index
                            continue;
                        // Here ChangedIndex names the trace that received new data, so only
                        // markers on that trace are recalculated.
                        if (elementThatChanged.ChangedIndex == trace)
                            CalcMarkerXIndex(i);
                    }
                }
            
            } 
            else if (elementThatChanged is FakeMarkerTraceArrayDepInfo) 
            {
                // Here ChangedIndex is the marker whose trace changed; its index starts again at 0
                // on the new trace.
                int trace = _markerTraceArray[elementThatChanged.ChangedIndex].Value - 1;
                if (trace != (int)MarkerTrace.Polar)
                {
                    _markerXIndexArray[elementThatChanged.ChangedIndex].Value = 0;
                }
            }
            else {
                // Holds the 0-based trace of the changed marker, not an index into the marker
                // arrays.
                int changedIndex = _markerTraceArray[elementThatChanged.ChangedIndex].Value - 1;
                if (changedIndex != (int)MarkerTrace.Polar)
                {
                    // marker trace changed
                    CalcMarkerXIndex(elementThatChanged.ChangedIndex);
                }
            }
        }

        public override void CalcMarkerXIndex(int index) {
           
            if(_markerStateArray[index].Value) {

                int traceIndex = _markerTraceArray[index].Value - 1;
                double markerAbsX;

                if (traceIndex == (int)TraceIndex.codeDomainPowerRTraceIndex ||
                    traceIndex == (int)TraceIndex.blerRMetricsRTraceIndex)
                {
                    if ((RadioDevice)_radioDevice.Value == RadioDevice.Bts)
                    {
                        // Example: in BTS mode an absolute X of 3.5 gives index 7, reversing the
                        // halving in CdpMarkerAbsXArrayDepInfo.
                        markerAbsX = _markerAbsXArray[index].Value * 2;
                    }
                    else
                    {
                        markerAbsX = _markerAbsXArray[index].Value;
                    }
                }
                else
                {
                    markerAbsX = _markerAbsXArray[index].Value;
                }
                
                // The trace the marker sits on is looked up with the same 1-based to 0-based
                // shift.
                int traceLength = _traceArray[_markerTraceArray[index].Value - 1].Value.Length;

                // A trace with a single point pins the index to 0, whatever the absolute X.
                if (traceLength == 1) {
                    _markerXIndexArray[index].Value = 0.0;
                    return;
                }

                // The index must lie in 0 to length minus 1, and fractions inside that range are
                // kept. Example: with 401 points, 400 is kept and 400.5 becomes NaN.
                if (markerAbsX >= 0.0 && markerAbsX <= traceLength - 1)
                    _markerXIndexArray[index].Value = markerAbsX;
                else
                    _markerXIndexArray[index].Value = Double.NaN;
            }
            else
                _markerXIndexArray[index].Value = Double.NaN;
        }
    }
}
