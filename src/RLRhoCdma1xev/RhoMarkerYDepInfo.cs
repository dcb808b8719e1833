/*
 * Reads each marker's Y from its trace at the absolute X position. On the EVM trace with I/Q
 * combined on, absolute X is doubled back to a sample index first. Normal markers take the trace
 * value there. Delta markers subtract the value at the reference marker given by the relative-to
 * array, read from that marker's own trace. An empty trace gives NaN, CDPower markers are left
 * untouched, and any other marker type throws.
 */
using System;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Data;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.Application;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.RLRhoCdma1xev
{
    public class RhoMarkerYDepInfo : Measurements.MarkerDepInfos.MarkerYDepInfo
    {
        private IOnOffParameter m_iqCombined;
        public RhoMarkerYDepInfo
            (   SAListParameterArray<double> resultTrace
            ,   IDoubleParameterArray markerYArray
            ,   IDoubleParameterArray markerAbsXArray
            ,   IIntParameterArray markerTraceArray
            ,   IBooleanParameterArray markerStateArray
            ,   IEnumParameterArray markerTypeArray
            ,   IIntParameterArray relativeToArray
            ,   IBooleanParameterArray isMarkerFctnOnArray
            ,   IBooleanParameter isAnyMarkerOn
            ,   IDoubleParameter centerFreq
            ,   IDoubleParameter span
            ,   IOnOffParameter iqCombined)
            : base(resultTrace, markerYArray, markerAbsXArray, markerTraceArray, markerStateArray,
                markerTypeArray, relativeToArray, isMarkerFctnOnArray, isAnyMarkerOn, centerFreq, span)
        {
            this._name = typeof(Measurements.MarkerDepInfos.MarkerYDepInfo).Name;
            m_iqCombined = iqCombined;
        }

        protected override void CalculateMarkerY(int index, ListValue trace)
        {
            // Checked before the trace type, so even a CDPower marker gets NaN on an empty trace.
            if (trace.Length == 0)
            {
                _markerYArray[index].Value = Double.NaN;
                return;
            }
            int traceIndex = _markerTraceArray[index].Value - 1;

            if (traceIndex == (int)MarkerTrace.CDPower)
            {
                // CDPower Y is not written here, so it keeps whatever value it had.
                return;
            }
            else
            {
                double m_AbsMkrX = 0;

                // Get mkr x
                // we have to set the m_AbsMkrX twice the original one, if I/Q combined is On.
                if (traceIndex == (int)MarkerTrace.Evm && m_iqCombined.Value == OnOffValue.On)
                {
                    m_AbsMkrX = _markerAbsXArray[index].Value * 2;
                }
                else
                {
                    m_AbsMkrX = _markerAbsXArray[index].Value;
                }
                // Normal Marker Mode
                if (_markerTypeArray[index].Value.Equals(Measurements.MarkerDepInfos.MarkerType.Normal) == true)
                {
                    if (m_AbsMkrX >= 0 && m_AbsMkrX <= trace.Length - 1)
                    {
                        // The position is cut to an integer index: X 4.8 reads trace[4]; on EVM
                        // with I/Q on, X 2.5 doubles to 5 and reads trace[5].
                        _markerYArray[index].Value = (double)trace[(int)m_AbsMkrX];
                    }
                    else
                    {
                        _markerYArray[index].Value = Double.NaN;
                    }
                }
                // Delta Marker Mode
                else if (_markerTypeArray[index].Value.Equals(Measurements.MarkerDepInfos.MarkerType.Delta) == true)
                {
                    // Relative-to values are one-based marker numbers, so 1 refers to marker index
                    // 0.
                    int traindex2Val = _relativeToArray[index].Value - 1;

                    double m_RelMkrX = 0;

                    // Get mkr x
                    // we have to set the m_RelMkrX twice the original one, if I/Q combined is On.
                    if (_markerTraceArray[traindex2Val].Value - 1 == (int)MarkerTrace.Evm && m_iqCombined.Value == OnOffValue.On)
                    {
                        // The doubling test uses the reference marker's own trace, not this
                        // marker's, so markers on different traces each convert correctly.
                        m_RelMkrX = _markerAbsXArray[traindex2Val].Value * 2;
                    }
                    else
                    {
                        m_RelMkrX = _markerAbsXArray[traindex2Val].Value;
                    }
                    // Marker and but relative trace is same trace
                    ListValue relTrace = null;
                    // When both markers share a trace number, the passed-in trace is reused
                    // instead of being looked up again.
                    if (_markerTraceArray[index].Value == _markerTraceArray[traindex2Val].Value)
                    {
                        relTrace = trace;
                    }
                    else
                    {
                        relTrace = _traceArray[_markerTraceArray[traindex2Val].Value - 1].Value;
                    }
                    // Both positions must fall inside their traces, or Y is NaN. Example: this
                    // marker reads -20 and the reference reads -25, so Y is 5.
                    if (m_AbsMkrX >= 0 && m_AbsMkrX <= trace.Length - 1 &&
                        m_RelMkrX >= 0 && m_RelMkrX <= relTrace.Length - 1)
                    {
                        _markerYArray[index].Value = (double)trace[(int)m_AbsMkrX] - (double)relTrace[(int)m_RelMkrX];
                    }
                    else
                    {
                        _markerYArray[index].Value = Double.NaN;
                    }
                }
                // Fixed marker mode
                else
                {
                    // Any type other than Normal or Delta leaves Y unwritten and throws to the
                    // caller.
                    throw new Exception("RhoMarkerYDepInfo : Unspecified MarkerType");
                }
            }
        }
    }
}
