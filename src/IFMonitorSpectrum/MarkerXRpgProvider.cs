/*
 * Converts knob ticks into a new marker x value by moving the marker a whole number of trace
 * points. Each call picks the x list from the selected marker's trace type: Trace3 and lower use
 * TraceX, later traces use FSTraceX. Absolute markers return the x value at the shifted point
 * index, clamped to the list ends. Delta markers shift their absolute point index by the ticks and
 * add the resulting x change to curVal. Any other marker type yields NaN.
 */
using System;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Measurements;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    public class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
        private int m_index;
        private IDataDictionary m_data;
        private MonitorSpectrumMeasurement m_meas;

        private MarkerDataHandler m_markerDataHandler;

        private IListParameter m_traceX;

        public MarkerXRpgProvider(IMeasurement theMeas, int index, MarkerDataHandler markerDataHandler, IDataDictionary data)
        {
            m_data = data;
            m_meas = (MonitorSpectrumMeasurement)theMeas;
            m_index = index;
            m_markerDataHandler = markerDataHandler;
            // Initial list only; GetNextValue replaces it on every call.
            m_traceX = m_meas.DataDictionary.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
        }

        public double GetNextValue(double curVal, int rawTicks)
        {
            if (double.IsNaN(curVal))
            {
                return curVal;
            }

            // Marker numbers are 1-based, so subtracting 1 gives the array index used for the
            // trace type lookup.
            int m = m_markerDataHandler.GetSelectedMarker() - 1;
            IEnumParameterArray markerTraceEnum = m_data.SafeGet<IEnumParameterArray>("MarkerTraceEnum");
            MarkerTraceEnum traceType = (MarkerTraceEnum)markerTraceEnum[m].Value;
            if (traceType <= MarkerTraceEnum.Trace3)
            {
                m_traceX = m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
            }
            else
            {
                m_traceX = m_data.SafeGet<SAListParameter<double>>(NameStrings.FSTraceX);
            }

            if (m_markerDataHandler.GetMarkerType(m_index).Equals(MarkerDepInfos.MarkerType.ABSOLUTE))
            {
                IDoubleParameterArray markerPosition = m_data.SafeGet<IDoubleParameterArray>("MarkerXPosition");
                // The stored position is truncated to an int point index. Example: position 5, 3
                // ticks, 8 points gives index 8, which is past 7 and returns the last x. With -7
                // ticks the index is -2, and the first x is returned.
                if ((int)markerPosition[m_index].Value + rawTicks >= 0 && (int)markerPosition[m_index].Value + rawTicks <= m_traceX.Value.Length - 1)
                {
                    return m_traceX.Value[(int)markerPosition[m_index].Value + rawTicks];
                }                
                else if ((int)markerPosition[m_index].Value + rawTicks > m_traceX.Value.Length - 1)
                {
                    return m_traceX.Value[m_traceX.Value.Length - 1];
                }
                return m_traceX.Value[0];
            }
            else if (m_markerDataHandler.GetMarkerType(m_index).Equals(MarkerDepInfos.MarkerType.DELTA))
            {
                int _value;
                var index = m_markerDataHandler.GetMarkerAbsXArrayIndex(m_index);
                // An index of -1 or -2 makes the code pin the marker's absolute x to the last or
                // first point, respectively, and return curVal unchanged for this step.
                if (index == -1)
                {
                    _value = m_traceX.Value.Length - 1;
                    m_markerDataHandler.SetMarkerAbsXPosition(m_index, m_traceX.Value[m_traceX.Value.Length - 1], false);
                    return curVal;
                }
                else if (index == -2)
                {
                    _value = 0;
                    m_markerDataHandler.SetMarkerAbsXPosition(m_index, m_traceX.Value[_value], false);
                    return curVal;
                }
                // Clamped to [0, Length-1]; with index 4 and 2 ticks the result is curVal + (x[6]
                // - x[4]), so the delta grows by the spacing crossed.
                _value = index + rawTicks;
                if (_value > m_traceX.Value.Length - 1)
                {
                    _value = m_traceX.Value.Length - 1;
                }
                if (_value < 0)
                {
                    _value = 0;
                }
                return curVal + (m_traceX.Value[_value] - m_traceX.Value[index]);
            }
            return double.NaN;
        }
    }
}
