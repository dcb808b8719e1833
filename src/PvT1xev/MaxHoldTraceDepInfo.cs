/*
 * Clears the max-hold trace when max hold is off at Adjust time, replacing its value with an empty
 * float list after the base Adjust has run. MaxHoldStateDepInfo is listed as its superior type.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    public class MaxHoldTraceDepInfo : DataObjDepInfo
    {
        public MaxHoldTraceDepInfo(IDataDictionary data) : base(data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace"), data, m_superiors)
        {
            // This is the same parameter handed to the base, kept under its concrete list type so
            // Value can take an SAListValue.
            m_MaxHoldTrace = data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
            m_MaxHoldState = data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
        }

        public override void Adjust()
        {
            base.Adjust();

            if (m_MaxHoldState.Value == false)
            {
                var list = new float[] { };
                m_MaxHoldTrace.Value = new SAListValue<float>(list);
            }
        }

        private static Type[] m_superiors = { typeof(MaxHoldStateDepInfo) };

        private SAListParameter<float> m_MaxHoldTrace;
        private IBooleanParameter m_MaxHoldState;
    }
}
