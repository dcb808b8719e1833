/*
 * Moves markers straight to a trace peak and switches all markers off, working directly on
 * parameter arrays fetched from the data dictionary in the constructor. DoMarkerMax takes a
 * 1-based marker number and turns a minimum-search marker into a maximum one. It then picks one of
 * five trace slots by the marker's trace type and writes the 0-based index of the largest sample
 * into the marker's X position. FindMaxMinIndex does the scan for either a maximum or a minimum.
 */
using System;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using BriroDor.MAC;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.PowerStep
{
    /// <summary>
    /// Supports immediate update of marker readout after change in marker location or trace
    /// </summary>
    public class MarkerImmediate
    {
        public MarkerImmediate(IDataDictionary data, ParamGroupMarker markerParamGroup)
        {
            m_data = data;
            m_markerParamGroup = markerParamGroup;
            m_markerXIndexArray = m_data.SafeGet<IDoubleParameterArray>
                (NameStringMarker.MarkerXPosition);
            m_markerTypeArray = m_data.SafeGet<IEnumParameterArray>
                (NameStringMarker.MarkerType);
            m_markerTraceArray = m_data.SafeGet<IEnumParameterArray>
                (NameStringMarker.MarkerTrace);

            m_traceArray = m_data.SafeGet<SAListParameterArray<double>>
                (NameStringTrace.TraceArray);
            _markerStateArray= m_data.SafeGet<IBooleanParameterArray>
                (NameStringMarker.MarkerState);
        }

        public void DoMarkerAllOff()
        {
            // Every slot of the state array is set false, whatever its earlier value.
            for(int i =0;i<_markerStateArray.Size;i++)
            {
                _markerStateArray[i].Value = false;
            }
        }

        public void DoMarkerMax(int indexOneBase)
        {            
            // Converts to the 0-based index used by all marker arrays; marker 1 uses element 0.
            int index = indexOneBase - 1;

            // Only TRACE_MIN is changed to TRACE_MAX; any other marker type stays as it was while
            // the peak search still runs.
            if ((BriroDor.Measurements.MarkerDepInfos.MarkerType)m_markerTypeArray[index].Value
                == MarkerType.TRACE_MIN)
            {
                m_markerTypeArray[index].Value = MarkerType.TRACE_MAX;
            }
            EnumMarkerTraceType traceData = (EnumMarkerTraceType)m_markerTraceArray[index].Value;
            // Stays 0 when the trace type matches none of the five cases, so such a marker is
            // moved to the first sample.
            double markerXPosition = 0.0;

            // Trace slots are fixed by type: RFEnvelope 0, SlotPower 1, ChipPhase 2, Average 3,
            // Phase 4.
            if (traceData == EnumMarkerTraceType.RFEnvelope)
            {
                double[] temp = (double[])m_traceArray[0].Value.ToArray();
                markerXPosition = FindMaxMinIndex(temp, true);
            }
            else if (traceData == EnumMarkerTraceType.SlotPower)
            {
                double[] temp = (double[])m_traceArray[1].Value.ToArray();
                markerXPosition = FindMaxMinIndex(temp, true);
            }
            else if (traceData == EnumMarkerTraceType.ChipPhase)
            {
                double[] temp = (double[])m_traceArray[2].Value.ToArray();
                markerXPosition = FindMaxMinIndex(temp, true);
            }
            else if (traceData == EnumMarkerTraceType.Average)
            {
                double[] temp = (double[])m_traceArray[3].Value.ToArray();
                markerXPosition = FindMaxMinIndex(temp, true);
            }
            else if (traceData == EnumMarkerTraceType.Phase)
            {
                double[] temp = (double[])m_traceArray[4].Value.ToArray();
                markerXPosition = FindMaxMinIndex(temp, true);
            }


            // The X position receives a sample index, not a time value; for example, a trace {1,
            // 5, 3} gives 1.
            m_markerXIndexArray[index].Value = markerXPosition;
        }


        // returns the 0-based trace index of the max (or min) value; 0 for an empty trace
        private int FindMaxMinIndex(double[] inputTrace, bool IsMax)
        {
            // Comparisons are strict, so ties keep the first index: {2, 7, 7} gives 1 for a
            // maximum. NaN samples never compare true and are never chosen.
            int traceLen = inputTrace.Length;
            double maxMinValue = 0;
            int maxMinIndex = 0;

            if (IsMax == false)
            {
                maxMinValue = Double.MaxValue;
                for (int i = 0; i < traceLen; i++)
                {
                    if (inputTrace[i] < maxMinValue)
                    {
                        maxMinValue = inputTrace[i];
                        maxMinIndex = i;
                    }
                }
            }
            else
            {
                // Starting at Double.MinValue lets any finite sample win the first comparison.
                maxMinValue = Double.MinValue;
                for (int i = 0; i < traceLen; i++)
                {
                    if (inputTrace[i] > maxMinValue)
                    {
                        maxMinValue = inputTrace[i];
                        maxMinIndex = i;
                    }
                }
            }

            return maxMinIndex;
        }



        private IDataDictionary m_data;
        private ParamGroupMarker m_markerParamGroup;
        private IDoubleParameterArray m_markerXIndexArray;
        private IEnumParameterArray m_markerTypeArray;
        private IEnumParameterArray m_markerTraceArray;
        private IBooleanParameterArray _markerStateArray;

        private SAListParameterArray<double> m_traceArray;
    }
}
