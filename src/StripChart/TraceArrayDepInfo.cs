/*
 * Copies a changed common-trace enum entry into the integer trace array at the same index, the
 * reverse of MarkerCommonTraceArrayDepInfo.
 */
#region Common

using Common.DR;
using Keysight.SA.Data;

#endregion

namespace BriroDor.Measurements.StripChart
{
    public class TraceArrayDepInfo : ParameterArrayDepInfo
    {
        IIntParameterArray m_traceArray;
        IEnumParameterArray m_commonTraceArray;

        public TraceArrayDepInfo(IIntParameterArray traceArray,
                                 IEnumParameterArray commonTraceArray)
            : base(traceArray, typeof(MarkerCommonTraceArrayDepInfo))         
        {
            m_traceArray = traceArray;
            m_commonTraceArray = commonTraceArray;
        }

        public override void Adjust()
        {
            // The enum is stored as its underlying integer. An instigator that is not an array
            // dependency changes nothing.
            ParameterArrayDepInfo p = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (p != null)
            {
                m_traceArray[p.ChangedIndex].Value =
                    (int)m_commonTraceArray[p.ChangedIndex].Value;
            }
        }
    }
}
