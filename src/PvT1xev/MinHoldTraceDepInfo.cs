/*
 * Mirrors the max-hold trace handling for min hold: after the base Adjust, a false min-hold state
 * replaces the min-hold trace with an empty float list. MinHoldStateDepInfo is named as its
 * superior type.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    public class MinHoldTraceDepInfo : DataObjDepInfo
    {
        public MinHoldTraceDepInfo(IDataDictionary data) : base(data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace"), data, m_superiors)
        {
            m_MinHoldTrace = data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");
            m_MinHoldState = data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
        }

        public override void Adjust()
        {
            base.Adjust();

            if (m_MinHoldState.Value == false)
            {
                var list = new float[] { };
                m_MinHoldTrace.Value = new SAListValue<float>(list);
            }
        }

        private static Type[] m_superiors = { typeof(MinHoldStateDepInfo) };

        /// <summary>
        /// Held through the IListParameter interface; Adjust assigns an SAListValue&lt;float&gt; to
        /// its Value.
        /// </summary>
        private IListParameter m_MinHoldTrace;
        private IBooleanParameter m_MinHoldState;
    }
}
