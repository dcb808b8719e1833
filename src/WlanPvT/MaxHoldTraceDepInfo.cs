/*
 * Empties the stored max-hold trace whenever the max-hold flag is off, so stale max-hold data is
 * not left behind.
 */
using System;
using System.Windows.Forms;

using BriroDor.InstInterfaces;

using Common.DR;

using Keysight.SA.Data;


namespace BriroDor.Measurements.WlanPvT
{
    public class MaxHoldTraceDepInfo : DataObjDepInfo
    {
        SAListParameter<float> m_MaxHoldTrace;
		IBooleanParameter m_MaxHoldState;
        /// <summary>
        /// This type list goes to the base constructor together with the trace parameter;
        /// MaxHoldStateDepInfo is its only entry.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(MaxHoldStateDepInfo) };

        public MaxHoldTraceDepInfo( IDataDictionary data )
            : base( (IParameter)data.SafeGet<SAListParameter<float>>( "PVT_MaxHoldTrace" ), data, m_superiors )
        { 
           	m_MaxHoldTrace = data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("PVT_MaxHoldTrace");
            m_MaxHoldState = data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
         }

        public override void Adjust()
        {
            base.Adjust();
            // base.Adjust runs first. The trace is then set to a zero-length list rather than
            // null.
            if (!m_MaxHoldState.Value)
            {
                float[] data = new float[0];
                m_MaxHoldTrace.Value = new SAListValue<float>(data);
            }

        }
    }
}
