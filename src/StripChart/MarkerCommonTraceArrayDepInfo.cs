/*
 * Copies a marker's integer trace number into the matching entry of the common-trace enum array.
 * TraceArrayDepInfo does the reverse, and each of the two lists the other as its superior.
 */
using System.Collections;

#region Common

using Common.DR;
using Keysight.SA.Data;

#endregion

namespace BriroDor.Measurements.StripChart
{
    public class MarkerCommonTraceArrayDepInfo : ParameterArrayDepInfo
    {
        IEnumParameterArray m_commonTraceArray;
        IIntParameterArray m_traceArray;

        Hashtable m_conversionTable;

        public MarkerCommonTraceArrayDepInfo(IEnumParameterArray commonTraceArray,
                                             IIntParameterArray traceArray)
            : base(commonTraceArray, typeof(TraceArrayDepInfo))         
        {
            m_commonTraceArray = commonTraceArray;
            m_traceArray = traceArray;

            // Only trace numbers 1, 2 and 3 are mapped. Any other value looks up null, and the
            // enum cast then throws.
            m_conversionTable = new Hashtable();
            m_conversionTable.Add(1, MarkerTraceEnum.Trace1);
            m_conversionTable.Add(2, MarkerTraceEnum.Trace2);
            m_conversionTable.Add(3, MarkerTraceEnum.Trace3);            
        }


        public override void Adjust()
        {
            // An instigator that is not an array dependency leaves the array unchanged; otherwise
            // only the changed index is copied.
            ParameterArrayDepInfo p = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (p != null)
            {
                m_commonTraceArray[p.ChangedIndex].Value = 
                    (MarkerTraceEnum)m_conversionTable[m_traceArray[p.ChangedIndex].Value];
            }
        }
    }
}
