/*
 * Keeps the common trace enum array in step with the integer trace array. When Adjust runs with a
 * parameter-array dependency info as instigator, the element at that instigator's changed index is
 * converted from 1, 2 or 3 to Trace1, Trace2 or Trace3.
 */
using System.Collections;

using BriroDor.Types;

using Common.DR;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    public class MarkerCommonTraceArrayDepInfo : ParameterArrayDepInfo
    {
        private IEnumParameterArray m_commonTraceArray;
        private IIntParameterArray m_traceArray;
        private Hashtable m_conversionTable;

        public MarkerCommonTraceArrayDepInfo(IEnumParameterArray commonTraceArray, IIntParameterArray traceArray)
            : base(commonTraceArray, typeof(TraceArrayDepInfo))
        {
            m_commonTraceArray = commonTraceArray;
            m_traceArray = traceArray;

            m_conversionTable = new Hashtable();
            m_conversionTable.Add(1, MarkerTraceEnum.Trace1);
            m_conversionTable.Add(2, MarkerTraceEnum.Trace2);
            m_conversionTable.Add(3, MarkerTraceEnum.Trace3);
        }

        public override void Adjust()
        {
            ParameterArrayDepInfo instigator = this._dependencyResolver.Instigator as ParameterArrayDepInfo;

            if (instigator != null)
            {
                // A trace number outside 1 to 3 makes the Hashtable lookup return null, and
                // unboxing null into MarkerTraceEnum throws NullReferenceException.
                m_commonTraceArray[instigator.ChangedIndex].Value = (MarkerTraceEnum)m_conversionTable[m_traceArray[instigator.ChangedIndex].Value];
            }
        }
    }
}
