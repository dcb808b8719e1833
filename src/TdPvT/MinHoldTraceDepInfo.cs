/*
 * Clears the stored min hold trace whenever min hold is off. Because the min hold state node is
 * its superior, switching the state re-runs Adjust here, and an off state replaces the trace with
 * an empty list.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.TdPvT
{
    public class MinHoldTraceDepInfo : global::Common.DR.DataObjDepInfo
    {
        SAListParameter<double> m_minHoldTrace;
        IBooleanParameter m_minHoldState;

        public MinHoldTraceDepInfo(IDataDictionary data) :
            base((IParameter)data.SafeGet<SAListParameter<double>>("PVT_MinHoldTrace"), data, m_superiors)
        {
            m_minHoldTrace = data.SafeGet<SAListParameter<double>>("PVT_MinHoldTrace");
            m_minHoldState = data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
        }

        public override void Adjust()
        {
            base.Adjust();

            // While min hold is on, the accumulated trace is kept as is; only the off state
            // discards it.
            if (!m_minHoldState.Value)
            {
                double[] initValue = new double[] { };
                m_minHoldTrace.Value = new SAListValue<double>(initValue);
            }
        }

        /// <summary>
        /// The min hold state node is this node's only superior, so Adjust runs again whenever that
        /// state changes.
        /// </summary>
        private static System.Type[] m_superiors = new System.Type[] { typeof(MinHoldStateDepInfo) };
    }
}
