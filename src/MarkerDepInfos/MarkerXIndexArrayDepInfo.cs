/*
 * Keeps each marker's fractional index into its trace in step with its absolute X, the inverse of
 * MarkerAbsXArrayDepInfo's mapping. A ResultTraceDepInfo instigator recomputes every marker on the
 * changed trace, and only while some marker is on. Any other array instigator recomputes just its
 * changed element. A marker that is off, has zero span or lies out of range gets NaN, which
 * MarkerAbsXArrayDepInfo treats as "no valid index".
 */
using BriroDor.InstInterfaces;
using System;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MarkerDepInfos
{
    /// <summary>
    /// Summary description for MarkerXIndexArrayDepInfo.
    /// </summary>
    public class MarkerXIndexArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {

        protected IDoubleParameterArray _markerXIndexArray;
        protected IDoubleParameterArray _markerAbsXArray;
        protected IBooleanParameterArray _markerStateArray;
        protected IIntParameterArray _markerTraceArray;
        protected IListParameterArray _traceArray;     //is the trace's x arrays
        protected IBooleanParameter _isAnyMarkerOn;
        private IDoubleParameter _centerFrequency;
        private IDoubleParameter _span;

        public MarkerXIndexArrayDepInfo(IDoubleParameterArray markerXIndexArray, IDoubleParameterArray markerAbsXArray,
            IBooleanParameterArray markerStateArray, IIntParameterArray markerTraceArray,
            IListParameterArray traceArray, IBooleanParameter isAnyMarkerOn, IDoubleParameter centerFrequency, IDoubleParameter  span)
            : base(markerXIndexArray, null, new Type[] { typeof(MarkerAbsXArrayDepInfo), typeof(ResultTraceDepInfo),
              typeof(MarkerStateArrayDepInfo), typeof(MarkerTraceArrayDepInfo) })
        {
            _markerXIndexArray = markerXIndexArray;
            _markerAbsXArray = markerAbsXArray;
            _markerStateArray = markerStateArray;
            _markerTraceArray = markerTraceArray;
            _traceArray = traceArray;
            _isAnyMarkerOn = isAnyMarkerOn;
            _centerFrequency = centerFrequency;
            _span = span;
        }

        /// <summary>
        /// Turning a marker off clears its index to NaN at once, before any recalculation.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            if (!_markerStateArray[indexThatChanged].Value)
                _markerXIndexArray[indexThatChanged].Value = double.NaN;
        }

        public override void Adjust()
        {
            global::Common.DR.ParameterArrayDepInfo paramInfo = _dependencyResolver.Instigator as global::Common.DR.ParameterArrayDepInfo;
            if (paramInfo == null)
            {
                return;
            }

            // For trace instigators ChangedIndex is a 0-based trace index and is matched against
            // each marker's trace index.
            if (paramInfo is ResultTraceDepInfo )
            {
                if (_isAnyMarkerOn.Value)
                {
                    for (int i = 0; i < _markerXIndexArray.Size; i++)
                    {
                        int traceIndex = GetMarkerTraceIndex(i);
                        if (paramInfo.ChangedIndex == traceIndex)
                            CalcMarkerXIndex(i);
                    }
                }
            }
            else
            {
                // Here ChangedIndex is taken as a marker index.
                CalcMarkerXIndex(paramInfo.ChangedIndex);
            }
        }

        public virtual void CalcMarkerXIndex(int index)
        {
            // Zero span would put every point at one frequency, so such a marker gets NaN through
            // the else branch.
            if (_markerStateArray[index].Value && _span.Value != 0)
            {
                double markerX = _markerAbsXArray[index].Value;
                // Trace numbers are 1-based; len is the point count of that trace.
                int len = _traceArray[_markerTraceArray[index].Value - 1].Value.Length;

                //markerXIndex 0-based 
                if (len == 1)
                {
                    // A one-point trace has no spacing (len - 1 = 0), so the marker sits on point
                    // 0.
                    _markerXIndexArray[index].Value = 0;
                    return;
                }
                else if (HelperFunctions.IsInTheFrequencyRange(markerX, _centerFrequency.Value, _span.Value))
                {
                    double lo = _centerFrequency.Value - (_span.Value / 2);
                    double inc = _span.Value / (len - 1);
                    // Example: center 1 GHz, span 100 MHz, 101 points gives lo 950 MHz and inc 1
                    // MHz; markerX 975.5 MHz gives index 25.5, which may be fractional.
                    _markerXIndexArray[index].Value = (markerX - lo) / inc;
                    return;
                }
                // Reached only when HelperFunctions.IsInTheFrequencyRange rejects markerX.
                _markerXIndexArray[index].Value = double.NaN;
            }
            else
            {
                _markerXIndexArray[index].Value = double.NaN;
            }
        }

        protected virtual int GetMarkerTraceIndex(int markerIndex)
        {
            // Converts the marker's 1-based trace number to a 0-based trace index; this method is
            // virtual so subclasses can map it differently.
            return _markerTraceArray[markerIndex].Value - 1;
        }

    }
}
