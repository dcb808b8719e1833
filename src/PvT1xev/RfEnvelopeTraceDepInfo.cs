/*
 * Registers the RF envelope trace list as a trace dependency and sets its inherited ID to -10 once
 * the base constructor has run.
 */
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    public class RfEnvelopeTraceDepInfo : TraceBaseDepInfo
    {
        public RfEnvelopeTraceDepInfo(IDataDictionary data) : base(data.SafeGet<SAListParameter<float>>("PVT_RfEnvelopeTrace"), data)
        {
            m_ID = -10;
        }
    }
}
