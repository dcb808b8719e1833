/*
 * Clears the stored max hold trace whenever max hold is off. Because the max hold state node is
 * its superior, switching the state re-runs Adjust here, and an off state replaces the trace with
 * an empty list.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdPvT
{
    public class MaxHoldTraceDepInfo : global::Common.DR.DataObjDepInfo
    {
        SAListParameter<double> m_maxHoldTrace;
        IBooleanParameter m_maxHoldState;

        public MaxHoldTraceDepInfo(IDataDictionary data) :
            base((IParameter)data.SafeGet<SAListParameter<double>>("PVT_MaxHoldTrace"), data, m_superiors)
        {
            m_maxHoldTrace = data.SafeGet<SAListParameter<double>>("PVT_MaxHoldTrace");
            m_maxHoldState = data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
        }

        public override void Adjust()
        {
            base.Adjust();

            // While max hold is on, the accumulated trace is kept as is; only the off state
            // discards it.
            if (!m_maxHoldState.Value)
            {
                double[] initValue = new double[] { };
                m_maxHoldTrace.Value = new SAListValue<double>(initValue);
            }
        }

        /// <summary>
        /// The max hold state node is this node's only superior, so Adjust runs again whenever that
        /// state changes.
        /// </summary>
        private static System.Type[] m_superiors = new System.Type[] { typeof(MaxHoldStateDepInfo) };
    }
}
