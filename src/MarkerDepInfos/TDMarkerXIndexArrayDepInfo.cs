/*
 * Maps each time-domain marker's absolute time to a point index on the trace it reads;
 * TDMarkerAbsXArrayDepInfo does the reverse. Adjust picks which markers to recompute. When the
 * result trace changed, it recomputes every marker reading that trace, provided some marker is on;
 * for other instigators, it recomputes only the changed marker. CalcMarkerXIndex does the
 * conversion and writes NaN when the marker is off, the stop time is 0, or the time falls outside
 * start to stop.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.MarkerDepInfos
{
    public class TDMarkerXIndexArrayDepInfo : ParameterArrayDepInfo
    {
        protected IDoubleParameterArray m_markerXIndexArray;
        protected IDoubleParameterArray m_markerAbsXArray;
        protected IBooleanParameterArray m_markerStateArray;
        protected IIntParameterArray m_markerTraceArray;
        protected IListParameterArray m_traceArray;
        protected IBooleanParameter m_isAnyMarkerOn;
        private IDoubleParameter m_startTime;
        private IDoubleParameter m_stopTime;

        public TDMarkerXIndexArrayDepInfo(
            IDoubleParameterArray markerXIndexArray,
            IDoubleParameterArray markerAbsXArray,
            IBooleanParameterArray markerStateArray,
            IIntParameterArray markerTraceArray,
            IListParameterArray traceArray,
            IBooleanParameter isAnyMarkerOn,
            IDoubleParameter startTime,
            IDoubleParameter stopTime)
            : base(markerXIndexArray, null, typeof(TDMarkerAbsXArrayDepInfo),
                typeof(TDResultTraceDepInfo),
                typeof(TDMarkerStateArrayDepInfo),
                typeof(TDMarkerTraceArrayDepInfo))

        {
            m_markerXIndexArray = markerXIndexArray;
            m_markerAbsXArray = markerAbsXArray;
            m_markerStateArray = markerStateArray;
            m_markerTraceArray = markerTraceArray;
            m_traceArray = traceArray;
            m_isAnyMarkerOn = isAnyMarkerOn;
            m_startTime = startTime;
            m_stopTime = stopTime;
        }
        //override
        public override void ElementFirstChanged(int indexThatChanged)
        {
            //if the marker is turned off, clear the x index here
            if (!m_markerStateArray[indexThatChanged].Value)
            {
                m_markerXIndexArray[indexThatChanged].Value = double.NaN;
            }
        }
        //override
        public override void Adjust()
        {
            ParameterArrayDepInfo instigator =
                    _dependencyResolver.Instigator
                        as ParameterArrayDepInfo;

            if (instigator == null)
            {
                return;
            }

            // For a trace change, ChangedIndex is a 0-based trace index, not a marker index, so it
            // is compared with each marker's 1-based trace number minus one.
            if (instigator is TDResultTraceDepInfo)
            {
                if (m_isAnyMarkerOn.Value)
                {
                    //only adjust the marker which has same trace change
                    for (int i = 0; i < m_markerXIndexArray.Size; i++)
                    {

                        int traceIndex = m_markerTraceArray[i].Value - 1;

                        if (instigator.ChangedIndex == traceIndex)
                        {
                            CalcMarkerXIndex(i);
                        }
                    }
                }
            }
            else
            {
                CalcMarkerXIndex(instigator.ChangedIndex);
            }
        }

        public virtual void CalcMarkerXIndex(int index)
        {
            // A stop time of 0 is handled like an off marker and yields NaN.
            if (m_markerStateArray[index].Value && m_stopTime.Value != 0)
            {
                double absX = m_markerAbsXArray[index].Value;
                int traceLen = m_traceArray[m_markerTraceArray[index].Value - 1].Value.Length;

                // A one-point trace has no step to divide by, so the index is fixed at 0.
                if (traceLen == 1)
                {
                    m_markerXIndexArray[index].Value = 0;
                    return;
                }

                if (HelperFunctions.IsInTheTimeRange(absX, m_startTime.Value, m_stopTime.Value))
                {
                    double startTime = m_startTime.Value;
                    // Example: start 0, stop 1e-3 and 1001 points give a step of 1e-6, so an
                    // absolute X of 0.2505e-3 becomes index 250.5. The index can be fractional.
                    double stepSize = (m_stopTime.Value - m_startTime.Value) / (traceLen - 1);
                    m_markerXIndexArray[index].Value = (absX - startTime) / stepSize;
                }
                else
                {
                    // Times outside the inclusive start-to-stop range get NaN rather than an index
                    // past either end.
                    m_markerXIndexArray[index].Value = double.NaN;
                }
            }
            else
            {
                m_markerXIndexArray[index].Value = double.NaN;
            }
        }
    }
}
