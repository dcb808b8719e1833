/*
 * Empties the stored min-hold trace whenever the min-hold flag is off, so stale min-hold data is
 * not left behind.
 */
using System;
using System.Windows.Forms;

using BriroDor.InstInterfaces;

using Common.DR;

using Keysight.SA.Data;


namespace BriroDor.Measurements.WlanPvT
{
    public class MinHoldTraceDepInfo : DataObjDepInfo
    {
        SAListParameter<float> m_MinHoldTrace;
		IBooleanParameter m_MinHoldState;
        /// <summary>
        /// This type list goes to the base constructor together with the trace parameter;
        /// MinHoldStateDepInfo is its only entry.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(MinHoldStateDepInfo) };

        public MinHoldTraceDepInfo( IDataDictionary data )
            : base( (IParameter)data.SafeGet<SAListParameter<float>>( "PVT_MinHoldTrace" ), data, m_superiors )
        { 
           	m_MinHoldTrace = data.SafeGet<Keysight.SA.Data.SAListParameter<float>>("PVT_MinHoldTrace");
            m_MinHoldState = data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
         }

        public override void Adjust()
        {
            base.Adjust();
            // base.Adjust runs first. The trace is then set to a zero-length list rather than
            // null.
            if (!m_MinHoldState.Value)
            {
                float[] data = new float[0];
                m_MinHoldTrace.Value = new SAListValue<float>(data);
            }

        }

    }
}
