/*
 * Mirrors the marker common trace enum array back into the integer trace array, at the index
 * reported as changed by the instigating parameter-array dependency info. This class and
 * MarkerCommonTraceArrayDepInfo each pass the other's type to their base constructor.
 */
using Common.DR;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    public class TraceArrayDepInfo : ParameterArrayDepInfo
    {
        private IIntParameterArray m_traceArray;
        private IEnumParameterArray m_commonTraceArray;
        public TraceArrayDepInfo(IIntParameterArray traceArray, IEnumParameterArray commonTraceArray)
            : base(traceArray, typeof(MarkerCommonTraceArrayDepInfo))
        {
            m_traceArray = traceArray;
            m_commonTraceArray = commonTraceArray;
        }

        public override void Adjust()
        {
            ParameterArrayDepInfo instigator = this._dependencyResolver.Instigator as ParameterArrayDepInfo;

            if (instigator != null)
            {
                // Writes the enum's underlying integer value. Nothing happens when the instigator
                // is not a ParameterArrayDepInfo.
                m_traceArray[instigator.ChangedIndex].Value = (int)m_commonTraceArray[instigator.ChangedIndex].Value;
            }
        }
    }
}
