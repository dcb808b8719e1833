/*
 * Sets each marker's Y readout from a trace for the code domain measurement. Absolute X is first
 * turned back into a trace index, which is doubled in BTS mode on the CodeDomainPower and
 * CodeDomainError traces. A normal marker reads the trace at that index. A delta marker subtracts
 * its reference marker's Y, read at the reference's own index on the reference's trace. An empty
 * trace or an out-of-range index gives NaN, a Polar marker is left unchanged, and any other marker
 * type throws.
 */
using System;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.CodeDomainCdma2k {
    public class CdpMarkerYDepInfo : MarkerYDepInfo {

        IEnumParameter _radioDevice;

        public CdpMarkerYDepInfo(
                                SAListParameterArray<float> resultTrace,
                                IDoubleParameterArray markerYArray,
                                IDoubleParameterArray markerAbsXArray, 
                                IIntParameterArray markerTraceArray,
                                IBooleanParameterArray markerStateArray,
                                IEnumParameterArray markerTypeArray,
                                IIntParameterArray relativeToArray,
                                IBooleanParameterArray isMarkerFctnOnArray,
                                IBooleanParameter isAnyMarkerOn,
                                IDoubleParameter centerFreq,
                                IDoubleParameter span,
                                IEnumParameter radioDevice)
            : base(resultTrace, markerYArray, markerAbsXArray, markerTraceArray,
                    markerStateArray, markerTypeArray, relativeToArray,
                    isMarkerFctnOnArray, isAnyMarkerOn, centerFreq, span) {


            // The base class name lets lookups by typeof(MarkerYDepInfo).Name match this subclass.
            _name = typeof(MarkerYDepInfo).Name;
            _radioDevice = radioDevice;
        }

        protected override void CalculateMarkerY(int index, ListValue trace)
        {
            // This check runs before the Polar check, so an empty trace sets even a Polar marker's
            // Y to NaN.
            if (trace.Length == 0)
            {
                _markerYArray[index].Value = double.NaN;
            }
            else
            {
                int markerTrace = _markerTraceArray[index].Value - 1;
                // A Polar marker's Y is not calculated here, so it keeps its current value.
                if (markerTrace == (int)MarkerTrace.Polar)
                    return;

                bool isCodeDomainTrace = markerTrace == (int)MarkerTrace.CodeDomainPower
                    || markerTrace == (int)MarkerTrace.CodeDomainError;

                double markerAbsXs;
                if (isCodeDomainTrace && (RadioDevice)_radioDevice.Value == RadioDevice.Bts)
                {
                    // Example: in BTS mode an absolute X of 3.5 reads trace point 7.
                    markerAbsXs = _markerAbsXArray[index].Value*2;
                }
                else
                {
                    markerAbsXs = _markerAbsXArray[index].Value;
                }

                if(_markerTypeArray[index].Value.Equals(MarkerType.Normal))
                {
                    if(markerAbsXs >= 0 && markerAbsXs <= trace.Length - 1){
                        // The int cast drops any fraction, so an index of 6.5 reads point 6.
                        float yValue1 = (float)trace[(int)markerAbsXs];
                        _markerYArray[index].Value = yValue1;
                    }else{
                        _markerYArray[index].Value = double.NaN;
                    }
                }
                else if(_markerTypeArray[index].Value.Equals(MarkerType.Delta))
                {
                    // The reference marker number is 1-based. The reference X is doubled by the
                    // reference's own trace type.
                    int markerRef = _relativeToArray[index].Value - 1;
                    int refTrace = _markerTraceArray[markerRef].Value - 1;
                    int markerRefs;
                    if ((refTrace == (int)MarkerTrace.CodeDomainPower || refTrace == (int)MarkerTrace.CodeDomainError)
                        && (RadioDevice)_radioDevice.Value == RadioDevice.Bts)
                    {
                        // The cast drops any fraction. Example: a BTS reference at absolute X 2.25
                        // gives point 4.
                        markerRefs = (int)(_markerAbsXArray[markerRef].Value * 2);
                    }
                    else
                    {
                        markerRefs = (int)_markerAbsXArray[markerRef].Value;
                    }
                    //compare deltaMarker's ref marker's trace type with current marker's trace type, if same, assign trace to absYRef. ( we don't know ref marker's realtime trace type.)
                    ListValue absYRef = null;
                    if (_markerTraceArray[index].Value == _markerTraceArray[markerRef].Value)
                    {
                        absYRef = trace;
                    }
                    else
                    {
                        // The reference marker is on a different trace, so its points are taken
                        // from _traceArray at its 1-based trace number minus 1.
                        absYRef = _traceArray[_markerTraceArray[markerRef].Value - 1].Value;
                    }

                    // Both indexes must fall inside their own traces. If either is outside, the
                    // delta is NaN.
                    if (markerAbsXs >= 0 && markerAbsXs <= trace.Length - 1 && markerRefs >= 0 && markerRefs <= absYRef.Length - 1)
                    {
                        float absYOff = (float)trace[(int)markerAbsXs];
                        float absYRef1 = (float)absYRef[markerRefs];
                        // Example: a marker point of -20.5 and a reference point of -30 give a
                        // delta of 9.5.
                        _markerYArray[index].Value = (double)absYOff - absYRef1;
                    }
                    else
                    {
                        _markerYArray[index].Value = double.NaN;
                    }
                }
                else
                {
                    // Only Normal and Delta markers are handled here; any other type ends the
                    // calculation with an exception.
                    throw new Exception("CdpMarkerYDepInfo : Unspecified MarkerType");
                }
            }
        }
    }
}
