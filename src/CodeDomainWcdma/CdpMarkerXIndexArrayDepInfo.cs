/*
 * Derives each marker's X index on its trace from the marker's absolute X, the reverse of the
 * absolute X adjustment. Adjust branches on the dependency that triggered it. A result trace
 * change recomputes every marker bound to that trace, but only when any marker is on. A
 * FakeMarkerTraceArrayDepInfo change zeroes the changed marker's index unless the marker is on the
 * fake trace. Any other parameter array change recomputes the changed marker. CalcMarkerXIndex
 * doubles the absolute X for code domain power or error traces on an MS device. It stores NaN for
 * markers that are off or that fall outside their trace.
 */
using BriroDor.Measurements.MarkerDepInfos;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    public class CdpMarkerXIndexArrayDepInfo : MarkerXIndexArrayDepInfo
    {
        IEnumParameter _radioDevice;

        public CdpMarkerXIndexArrayDepInfo(IDoubleParameterArray markerXIndexArray, IDoubleParameterArray markerAbsXArray, IBooleanParameterArray markerStateArray, IIntParameterArray markerTraceArray, IListParameterArray traceArray, IBooleanParameter isAnyMarkerOn, IDoubleParameter centerFrequency, IDoubleParameter span, IEnumParameter radioDevice)
            : base(markerXIndexArray, markerAbsXArray, markerStateArray, markerTraceArray, traceArray, isAnyMarkerOn, centerFrequency, span)
        {
            _name = typeof(MarkerXIndexArrayDepInfo).Name;
            _radioDevice = radioDevice;
        }

        /// <summary>
        /// Adjust the value of _markerXArray
        /// </summary>
        public override void Adjust()
        {
            ParameterArrayDepInfo index = _dependencyResolver.Instigator as ParameterArrayDepInfo;

            // Return if is not a ParameterArrayDepInfo
            if (index == null)
            {
                return;
            }

            // If is REsultTrace, just recalc relative markerx
            // else if is FakeMarkerTrace, just set it 0
            // else, recalcute its markerx
            if (index is ResultTraceDepInfo)
            {
                // When no marker is on, a result trace change leaves all indexes as they are.
                if (_isAnyMarkerOn.Value)
                {
                    for (int i = 0; i < _markerXIndexArray.Size; i++)
                    {
                        int curTraceIndex = _markerTraceArray[i].Value - 1;
                        if (curTraceIndex == (int)MarkerTrace.FakeMarkerTrace)
                            continue;
                        // In this branch ChangedIndex is the zero-based index of the trace that
                        // changed, and it is matched against each marker's zero-based trace.
                        if (index.ChangedIndex == curTraceIndex)
                        {
                            CalcMarkerXIndex(i);
                        }
                    }
                }
            }
            else if (index is FakeMarkerTraceArrayDepInfo)
            {
                int traceIndex = _markerTraceArray[index.ChangedIndex].Value - 1;
                if (traceIndex != (int)MarkerTrace.FakeMarkerTrace)
                {
                    // A marker that is not on the fake trace gets index 0, and a marker on the
                    // fake trace is left as is.
                    _markerXIndexArray[index.ChangedIndex].Value = 0;
                    return;
                }
            }
            else
            {
                int traceIndex = _markerTraceArray[index.ChangedIndex].Value - 1;
                if (traceIndex != (int)MarkerTrace.FakeMarkerTrace)
                {
                    CalcMarkerXIndex(index.ChangedIndex);
                }
            }
        }

        /// <summary>
        /// CalcMarkerXIndex in fact for CDP should be CalcMarkerX
        /// </summary>
        public override void CalcMarkerXIndex(int index)
        {
            if (_markerStateArray[index].Value)
            {
                int traceIndex = _markerTraceArray[index].Value - 1;
                double markerXIndex;
                if (traceIndex == (int)MarkerTrace.CodeDomainPower ||
                    traceIndex == (int)MarkerTrace.CodeDomainError)
                {
                    if (_radioDevice.Value == RadioDevice.MS)
                    {
                        // Example: on MS an absolute X of 3.5 gives index 7, which mirrors the
                        // halving done in the absolute X adjustment.
                        markerXIndex = _markerAbsXArray[index].Value * 2;
                    }
                    else
                    {
                        markerXIndex = _markerAbsXArray[index].Value;
                    }
                }
                else
                {
                    markerXIndex = _markerAbsXArray[index].Value;
                }

                // The trace length bounds the valid index range from 0 to size - 1. The trace is
                // looked up with the 1-based trace value minus one.
                int size = _traceArray[_markerTraceArray[index].Value - 1].Value.Length;
                // A single-point trace puts the marker at index 0 whatever its absolute X.
                if (size == 1)
                {
                    _markerXIndexArray[index].Value = 0;
                }
                else
                {
                    // Example: with 256 points, 255 is kept while 256 or -1 becomes NaN. The index
                    // is a double, so a fractional value inside the range is stored as is.
                    if (markerXIndex >= 0 && markerXIndex <= size - 1)
                    {
                        _markerXIndexArray[index].Value = markerXIndex;
                    }
                    else
                    {
                        _markerXIndexArray[index].Value = double.NaN;
                    }
                }
            }
            else
            {
                _markerXIndexArray[index].Value = double.NaN;
            }
        }
    }
}
