/*
 * Steps a marker's x value by one tenth of the span between the handler's trace data start and
 * stop, then snaps the result onto a point of the active x list. Only the sign of stepCount
 * matters: negative snaps to the left neighbour, anything else to the right. As with the knob
 * provider, the list is TraceX for Trace3 and lower and FSTraceX otherwise. Absolute markers get
 * the snapped x itself. Delta markers move their absolute x and add that shift to curVal. Other
 * marker types return NaN.
 */
using System;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.Measurements;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        private int m_index;
        private MarkerDataHandler m_markerDataHandler;
        private MonitorSpectrumMeasurement m_meas;
        private IDataDictionary m_data;

        private IListParameter m_traceX;

        public MarkerXStepProvider(IMeasurement theMeas, int index, MarkerDataHandler markerDataHandler, IDataDictionary data)
        {
            m_data = data;
            m_meas = (MonitorSpectrumMeasurement)theMeas;
            m_index = index;
            m_markerDataHandler = markerDataHandler;
            // Initial list only; GetNextValue reselects it on every call.
            m_traceX = m_data.SafeGet<SAListParameter<double>>(NameStrings.TraceX);
        }

        public double GetNextValue(double curVal, int stepCount)
        {
            if (double.IsNaN(curVal))
            {
                return curVal;
            }

            double deltaTic = 0;
            double startIndex = m_markerDataHandler.GetTraceDataStartIndex();
            double stopIndex = m_markerDataHandler.GetTraceDataStopIndex();

            // Example: start 0 and stop 1000 give a step of 100. Equal start and stop leave the
            // step at 0, so the marker only snaps to a nearby point.
            if (startIndex != stopIndex)
            {
                deltaTic = (stopIndex - startIndex) / ((double)10);
            }
            // A NaN start or stop makes the step NaN; curVal is then returned unchanged.
            if (double.IsNaN(deltaTic))
            {
                return curVal;
            }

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
                if (stepCount < 0)
                {
                    // Example: curVal 250 with points 0, 100, 200, 300 and a step of 100 gives
                    // 150, which snaps left to 100.
                    return GetNextPointToLeft(curVal - deltaTic, m_traceX.Value);
                }
                return GetNextPointToRight(curVal + deltaTic, m_traceX.Value);
            }
            else if (m_markerDataHandler.GetMarkerType(m_index).Equals(MarkerDepInfos.MarkerType.DELTA))
            {
                double markerAbsPos = m_markerDataHandler.GetMarkerAbsXPosition(m_index);
                if (stepCount < 0)
                {
                    // The absolute x is stepped and snapped, and only its change is added to the
                    // delta value, so the reference marker does not move.
                    return curVal + GetNextPointToLeft(markerAbsPos - deltaTic, m_traceX.Value) - markerAbsPos;
                }
                return curVal + GetNextPointToRight(markerAbsPos + deltaTic, m_traceX.Value) - markerAbsPos;
            }
            return double.NaN;
        }

        /// <summary>
        /// Scans for the first point not below val, assuming x values ascend. An exact match
        /// returns that point; otherwise it returns the point before, or the first point when the
        /// match is at index 0.
        /// </summary>
        private double GetNextPointToLeft(double val, ListValue trace)
        {
            for (int i = 0; i < trace.Length; i++)
            {
                if (!(val > trace[i]))
                {
                    if (val == trace[i])
                    {
                        return trace[i];
                    }
                    if (i - 1 >= 0)
                    {
                        return trace[i - 1];
                    }
                    else
                    {
                        return trace[0];
                    }
                }
            }
            return trace[0];
        }

        /// <summary>
        /// Returns the first point not below val, assuming x values ascend. When val exceeds every
        /// point, it returns the last point.
        /// </summary>
        private double GetNextPointToRight(double val, ListValue trace)
        {
            for (int i = 0; i < trace.Length; i++)
            {
                if (!(val > trace[i]))
                {
                    if (val == trace[i])
                    {
                        return trace[i];
                    }
                    if (i <= trace.Length - 1)
                    {
                        return trace[i];
                    }
                    else
                    {
                        return trace[trace.Length - 1];
                    }
                }
            }
            return trace[trace.Length - 1];
        }
    }
}
