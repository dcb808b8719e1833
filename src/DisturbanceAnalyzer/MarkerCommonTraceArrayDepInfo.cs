/*
 * Copies per-element changes from the integer trace array into the common enum trace array,
 * translating each trace number to MarkerTraceEnum. TraceArrayDepInfo makes the opposite copy, and
 * each class names the other as its superior.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    public class MarkerCommonTraceArrayDepInfo : ParameterArrayDepInfo
    {
        private IEnumParameterArray m_commonTraceArray;
        private IIntParameterArray m_traceArray;
        private System.Collections.Hashtable m_conversionTable;

        public MarkerCommonTraceArrayDepInfo(IEnumParameterArray commonTraceArray,
            IIntParameterArray traceArray)
            : base(commonTraceArray,
            typeof(TraceArrayDepInfo))
        {
            m_commonTraceArray = commonTraceArray;
            m_traceArray = traceArray;

            // Only trace numbers 1 and 2 have entries. The keys are boxed ints, matching the int
            // values read from the trace array.
            m_conversionTable = new System.Collections.Hashtable();

            m_conversionTable.Add(1, MarkerTraceEnum.Trace1);
            m_conversionTable.Add(2, MarkerTraceEnum.Trace2);
        }

        public override void Adjust()
        {
            ParameterArrayDepInfo dp = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (dp != null)
            {
                // Only the element at the instigator's ChangedIndex is converted, e.g. trace 2 at
                // index 3 sets element 3 to Trace2, and other elements keep their values.
                m_commonTraceArray[dp.ChangedIndex].Value = (MarkerTraceEnum)m_conversionTable[m_traceArray[dp.ChangedIndex].Value];
            }
        }
    }
}
