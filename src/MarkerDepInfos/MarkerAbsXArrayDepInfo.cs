/*
 * Converts a marker's fractional trace-point index into an absolute frequency on a linear sweep
 * from center minus half span to center plus half span. The conversion runs only for an enabled
 * marker whose index is not NaN. An instigator whose Name matches the ResultTraceDepInfo type name
 * is skipped. CalculateAbsX is virtual, so a subclass can replace the mapping while keeping the
 * same trigger rules.
 */
using BriroDor.InstInterfaces;
using System;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.Ccl.Api.UI;

using Keysight.SA.Data;

namespace BriroDor.Measurements.MarkerDepInfos
{
    /// <summary>
    /// Summary description for MarkerAbsXArrayDepInfo.
    /// </summary>
    public class MarkerAbsXArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        protected IDoubleParameterArray _markerAbsXArray;
        protected IDoubleParameterArray _markerXArray;
        protected IDoubleParameterArray _markerXIndexArray;
        protected IBooleanParameterArray _markerStateArray;
        protected IIntParameterArray _markerTraceArray;
        protected IEnumParameterArray _markerTypeArray;
        protected IIntParameterArray _markerRefArray;
        protected IListParameterArray _traceArray;
        protected IDoubleParameter _centerFrequency;
        protected IDoubleParameter _span;

        public MarkerAbsXArrayDepInfo(IDoubleParameterArray markerAbsXArray, IDoubleParameterArray markerXArray,
            IDoubleParameterArray markerXIndexArray, IBooleanParameterArray markerStateArray, IIntParameterArray markerTraceArray,
            IEnumParameterArray markerTypeArray, IListParameterArray traceArray, IIntParameterArray markerRefArray, IDoubleParameter centerFrequency, IDoubleParameter span)
            : base(markerAbsXArray, null, new Type[] { typeof(MarkerXIndexArrayDepInfo) })
        {
            _markerAbsXArray = markerAbsXArray;
            _markerXArray = markerXArray;
            _markerXIndexArray = markerXIndexArray;
            _markerStateArray = markerStateArray;
            _markerTraceArray = markerTraceArray;
            _markerTypeArray = markerTypeArray;
            _markerRefArray = markerRefArray;
            _traceArray = traceArray;
            _centerFrequency = centerFrequency;
            _span = span;
        }

        public override void Adjust()
        {
            global::Common.DR.ParameterArrayDepInfo paramInfo = _dependencyResolver.Instigator as global::Common.DR.ParameterArrayDepInfo;
            // The comparison is by type name, not by type; if that instigator names the result
            // trace, the absolute X stays fixed.
            if (paramInfo == null || paramInfo.Name == typeof(ResultTraceDepInfo).Name)
            {
                return;
            }

            int index = paramInfo.ChangedIndex;
            if (_markerStateArray[index].Value)
            {
                // MarkerXIndexArrayDepInfo writes NaN for a marker that is off, has zero span or
                // lies out of range, so such markers keep their last absolute X.
                if (!double.IsNaN(_markerXIndexArray[index].Value)) //valid xIndex
                {
                    double xIndex = _markerXIndexArray[index].Value;
                    _markerAbsXArray[index].Value = CalculateAbsX(index, xIndex);
                }
            }
        }

        protected virtual double CalculateAbsX(int index, double xIndex)
        {
            // Trace numbers are 1-based; the point count of the marker's own trace sets the
            // spacing.
            int len = _traceArray[_markerTraceArray[index].Value - 1].Value.Length;
            // Example: center 1 GHz, span 100 MHz and 101 points give inc 1 MHz; xIndex 25 gives
            // 950 MHz + 25 MHz = 975 MHz.
            double inc = _span.Value / (len - 1);
            return _centerFrequency.Value - (_span.Value / 2) + inc * xIndex;
        }
    }
}
