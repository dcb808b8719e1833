/*
 * Computes each marker's Y reading from the trace it sits on. CalculateMarkerY turns the absolute
 * X into a trace point, doubling it for code domain power or error traces on an MS device. A
 * Normal marker reads that point, and a Differential marker reads the difference from its
 * reference marker's point. An empty trace or a point outside a trace gives NaN, and a marker on
 * the fake trace keeps its Y.
 */
using System;
using Common.DR;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Measurements.MarkerDepInfos;
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    public class CdpMarkerYDepInfo : MarkerYDepInfo
    {
        IEnumParameter _radioDevice;

        public CdpMarkerYDepInfo(IListParameterArray resultTrace, IDoubleParameterArray markerYArray, IDoubleParameterArray markerAbsXArray, IIntParameterArray markerTraceArray, IBooleanParameterArray markerStateArray, IEnumParameterArray markerTypeArray, IIntParameterArray relativeToArray, IBooleanParameterArray isMarkerFctnOnArray, IBooleanParameter isAnyMarkerOn, IDoubleParameter centerFreq, IDoubleParameter span, IEnumParameter radioDevice)
            : base(resultTrace, markerYArray, markerAbsXArray, markerTraceArray, markerStateArray, markerTypeArray, relativeToArray, isMarkerFctnOnArray, isAnyMarkerOn, centerFreq, span)
        {
            _name = typeof(MarkerYDepInfo).Name;
            _radioDevice = radioDevice;
        }

        /// <summary>
        /// Calculate the _markerYArray item
        /// </summary>
        /// <param name="index">the index of _makers array</param>
        /// <param name="trace">the current result</param>
        protected override void CalculateMarkerY(int index, ListValue trace)
        {
            // The empty-trace check comes before the fake-trace check, so even a fake-trace marker
            // gets NaN here.
            if (trace.Length == 0)
            {
                _markerYArray[index].Value = Double.NaN;
                return;
            }

            int traceIndex = _markerTraceArray[index].Value - 1;
            if (traceIndex == (int)MarkerTrace.FakeMarkerTrace)
                return;

            double x;
            if (traceIndex == (int)MarkerTrace.CodeDomainPower ||
                traceIndex == (int)MarkerTrace.CodeDomainError)
            {
                if (_radioDevice.Value == RadioDevice.MS)
                {
                    x = _markerAbsXArray[index].Value * 2;
                }
                else
                {
                    x = _markerAbsXArray[index].Value;
                }
            }
            else
            {
                x = _markerAbsXArray[index].Value;
            }

            if (_markerTypeArray[index].Value.Equals(MarkerType.Normal))
            {
                if (x >= 0 && x <= (trace.Length - 1))
                {
                    // The cast truncates, so an X of 7.5 reads point 7.
                    _markerYArray[index].Value = (double)trace[(int)x];
                }
                else
                {
                    _markerYArray[index].Value = Double.NaN;
                }
            }
            else if (_markerTypeArray[index].Value.Equals(MarkerType.Differential))
            {

                // The reference marker is 1-based as well. Its X is scaled by the reference
                // marker's own trace type.
                int refIndex = _relativeToArray[index].Value - 1;
                // _relativeToArray holds a 1-based marker number. Example: a value of 3 refers to
                // marker index 2, whose own trace decides how its X is scaled.
                int refTraceIndex = _markerTraceArray[refIndex].Value - 1;
                ListValue refTrace = null;
                double refX;

                if (refTraceIndex == (int)MarkerTrace.CodeDomainPower ||
                    refTraceIndex == (int)MarkerTrace.CodeDomainError)
                {
                    if (_radioDevice.Value == RadioDevice.MS)
                    {
                        // Unlike x, refX is truncated to a whole number before the range check.
                        refX = (int)(_markerAbsXArray[refIndex].Value * 2);
                    }
                    else
                    {
                        refX = (int)_markerAbsXArray[refIndex].Value;
                    }
                }
                else
                {
                    refX = (int)_markerAbsXArray[refIndex].Value;
                }

                // When both markers share a trace, the trace passed in is reused instead of being
                // read from _traceArray.
                if (_markerTraceArray[index].Value == _markerTraceArray[refIndex].Value)
                {
                    refTrace = trace;
                }
                else
                {
                    refTrace = (ListValue)_traceArray[_markerTraceArray[refIndex].Value - 1].Value;
                }

                if (x >= 0 && x <= trace.Length - 1 &&
                    refX >= 0 && refX <= refTrace.Length - 1)
                {
                    // Example: a point reading -12.0 against a reference point reading -20.0 gives
                    // 8.0.
                    _markerYArray[index].Value = (double)trace[(int)x] - (double)refTrace[(int)refX];
                }
                else
                {
                    _markerYArray[index].Value = Double.NaN;
                }
            }
            else
            {
                // Any marker type other than Normal or Differential throws instead of setting Y.
                throw new Exception("CdpMarkerYDepInfo : Unspecified MarkerType");
            }
        }
    }
}
