/*
 * Converts a time-domain marker's point index into its absolute time while the marker is on.
 * Adjust reads the changed marker index from the resolver's instigator and finds the length of the
 * trace that marker reads. It then maps the index linearly onto the start-to-stop time axis.
 * TDMarkerXIndexArrayDepInfo does the reverse mapping.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.MarkerDepInfos
{
    /// <summary>
    /// markerAbsXArray is updated from markerXIndexArray while the marker is on
    /// </summary>
    public class TDMarkerAbsXArrayDepInfo : ParameterArrayDepInfo 
    {
        protected IDoubleParameterArray m_markerAbsXArray;
        protected IDoubleParameterArray m_markerXArray;
        protected IDoubleParameterArray m_markerXIndexArray;
        protected IBooleanParameterArray m_markerStateArray;
        protected IIntParameterArray m_markerTraceArray;
        protected IEnumParameterArray m_markerTypeArray;
        protected IIntParameterArray m_markerRefArray;
        protected IListParameterArray m_traceArray;
        private IDoubleParameter m_startTime;
        private IDoubleParameter m_stopTime;

        public TDMarkerAbsXArrayDepInfo(
            IDoubleParameterArray markerAbsXArray,
            IDoubleParameterArray markerXArray,
            IDoubleParameterArray markerXIndexArray,
            IBooleanParameterArray markerStateArray,
            IIntParameterArray markerTraceArray,
            IEnumParameterArray markerTypeArray,
            IListParameterArray traceArray,
            IIntParameterArray markerRefArray,
            IDoubleParameter startTime,
            IDoubleParameter stopTime)
            : base(markerAbsXArray, null, typeof(TDMarkerXIndexArrayDepInfo))
        {
            m_markerAbsXArray = markerAbsXArray;
            m_markerXArray = markerXArray;
            m_markerXIndexArray = markerXIndexArray;
            m_markerStateArray = markerStateArray;
            m_markerTraceArray = markerTraceArray;
            m_markerTypeArray = markerTypeArray;
            m_markerRefArray = markerRefArray;
            m_traceArray = traceArray;
            m_startTime = startTime;
            m_stopTime = stopTime;
        }

        /// <summary>
        /// Runs only when the instigator is an array dependency, because its ChangedIndex names the
        /// marker to update. Markers that are off keep their absolute X.
        /// </summary>
        public override void Adjust()
        {
            ParameterArrayDepInfo instigator =
                _dependencyResolver.Instigator as ParameterArrayDepInfo;

            if (instigator == null)
            {
                return;
            }

            int mkIdx = instigator.ChangedIndex;
            if (m_markerStateArray[mkIdx].Value)
            {
                double xIndex = m_markerXIndexArray[mkIdx].Value;
                // Trace numbers are 1-based, so trace 1 reads element 0 of the trace list.
                int traceIdx = m_markerTraceArray[mkIdx].Value - 1;
                int traceLen = m_traceArray[traceIdx].Value.Length;
                // Example: start 0, stop 1e-3 and a 1001-point trace give a step of 1e-6, so index
                // 250 maps to 0.25e-3. A fractional index lands between points.
                double stepSize = (m_stopTime.Value - m_startTime.Value) / (traceLen - 1);
                
                m_markerAbsXArray[mkIdx].Value = m_startTime.Value + stepSize * xIndex;
            }

        }
    }
}
