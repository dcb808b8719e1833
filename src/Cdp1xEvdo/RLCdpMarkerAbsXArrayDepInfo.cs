/*
 * Keeps each marker's absolute X in step with its X index, reacting only to a single changed
 * element of a parameter array. When the changed marker is on, the X index is copied into the
 * absolute X. For Evm and MagError traces with IQ combining off, the value is halved.
 * RLCdpMarkerXIndexArrayDepInfo doubles in the same case, so the two values convert back and
 * forth.
 */
using System.Diagnostics.Contracts;
using Common.DR;
using MeasCoreCommon;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Cdp1xEvdo
{
    public class RLCdpMarkerAbsXArrayDepInfo : MarkerDepInfos.MarkerAbsXArrayDepInfo
    {
        IBooleanParameter m_IQCombined;        

        public RLCdpMarkerAbsXArrayDepInfo(
            IDoubleParameterArray markerAbsXArray,
            IDoubleParameterArray markerXArray,
            IDoubleParameterArray markerXIndexArray,
            IBooleanParameterArray markerStateArray,
            IIntParameterArray markerTraceArray,
            IEnumParameterArray markerTypeArray,
            SAListParameterArray<double> traceArray,
            IIntParameterArray markerRefArray,
            IDoubleParameter centerFrequency,
            IDoubleParameter span,
            IBooleanParameter IQCombined)
            : base(
            markerAbsXArray,
            markerXArray,
            markerXIndexArray,
            markerStateArray,
            markerTraceArray,
            markerTypeArray,
            traceArray,
            markerRefArray,
            centerFrequency,
            span)        
        {
            // _name takes the base class's type name, so this instance carries the same name a
            // plain MarkerAbsXArrayDepInfo would.
            _name = typeof(MarkerDepInfos.MarkerAbsXArrayDepInfo).Name;
            m_IQCombined = IQCombined;
        }        

        public override void Adjust()
        {
            // Only array changes are handled; the instigator's ChangedIndex says which marker to
            // update.
            ParameterArrayDepInfo arrayInstigator = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            // Changes coming from the result trace are ignored, so a new trace result never moves
            // the absolute X.
            if (arrayInstigator == null || arrayInstigator.Name == typeof(MarkerDepInfos.ResultTraceDepInfo).Name)
            {
                return;
            }
            int ti = arrayInstigator.ChangedIndex;
            // Marker trace numbers are one-based; subtracting 1 gives the zero-based value
            // compared against the Traces enum.
            int traceIndex = _markerTraceArray[ti].Value - 1;
            // A marker that is off keeps its absolute X as it is.
            if (_markerStateArray[ti].Value)
            {
                double xIndexValue = _markerXIndexArray[ti].Value;
                if ((traceIndex == (int)MeasCoreCommon.Traces.Evm || traceIndex == (int)MeasCoreCommon.Traces.MagError) && (!m_IQCombined.Value))
                {
                    // Example: X index 10 on an Evm trace with IQCombined off gives absolute X 5.
                    _markerAbsXArray[ti].Value = xIndexValue / 2.0;
                }
                else
                {
                    _markerAbsXArray[ti].Value = xIndexValue;
                }                
            }            
        }       
    }
}
