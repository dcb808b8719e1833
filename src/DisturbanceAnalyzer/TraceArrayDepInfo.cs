/*
 * Copies per-element changes from the common MarkerTraceEnum array back into the integer trace
 * array, the reverse of MarkerCommonTraceArrayDepInfo.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    public class TraceArrayDepInfo : ParameterArrayDepInfo
    {
        private IIntParameterArray m_traceArray;
        private IEnumParameterArray m_commonTraceArray;

        public TraceArrayDepInfo(IIntParameterArray traceArray,
            IEnumParameterArray commonTraceArray)
            : base(traceArray,
            typeof(MarkerCommonTraceArrayDepInfo))
        {
            m_traceArray = traceArray;
            m_commonTraceArray = commonTraceArray;
        }

        public override void Adjust()
        {
            ParameterArrayDepInfo dp = _dependencyResolver.Instigator as ParameterArrayDepInfo;
            if (dp != null)
            {
                // Only the element at the instigator's ChangedIndex is written. The enum is
                // converted with a plain int cast, not the lookup table that the reverse direction
                // uses.
                m_traceArray[dp.ChangedIndex].Value = (int)m_commonTraceArray[dp.ChangedIndex].Value;
            }
        }
    }
}
