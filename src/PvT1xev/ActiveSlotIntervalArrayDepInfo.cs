/*
 * Keeps the active-slot interval array consistent with the active-slot start and stop time arrays,
 * all read from the same data dictionary by key. FirstChange caps each interval so that start plus
 * interval stays within the stop element's maximum. Adjust recomputes each interval as stop minus
 * start and floors it at zero.
 */
using System;
using BriroDor.Application;
using BriroDor.Common;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    // This dependecy class is for PVT_ActiveSlotInterval
    public class ActiveSlotIntervalArrayDepInfo : ParameterArrayDepInfo
    {
        private readonly ITimeParameterArray m_StopTimeArray;
        private readonly ITimeParameterArray m_StartTimeArray;
        private readonly ITimeParameterArray m_IntervalArray;
        /// <summary>
        /// Start-time and stop-time dependency types passed to the base constructor as this class's
        /// superiors.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(ActiveSlotStartTimeDepInfo), typeof(ActiveSlotStopTimeDepInfo) };


        public ActiveSlotIntervalArrayDepInfo(IDataDictionary data)
            : base((IParameterArray)(data.SafeGet<ITimeParameterArray>("PVT_ActiveSlotInterval")), data, m_superiors)
        {
            m_StopTimeArray = (ITimeParameterArray)(data.SafeGet<ITimeParameterArray>("PVT_ActiveSlotStopTime"));
            m_StartTimeArray = (ITimeParameterArray)(data.SafeGet<ITimeParameterArray>("PVT_ActiveSlotStartTime"));
            m_IntervalArray = (ITimeParameterArray)(data.SafeGet<ITimeParameterArray>("PVT_ActiveSlotInterval"));

        }

        public override void FirstChange()
        {
            for (int i = 0; i < m_IntervalArray.Value.Count; i++)
            {
                // Example: with stop MaxValue 0.01 and start 0.004, an interval of 0.008 exceeds
                // 0.006, so it is cut to 0.006.
                if (m_IntervalArray[i].Value > m_StopTimeArray[i].MaxValue - m_StartTimeArray[i].Value)
                {
                    m_IntervalArray[i].Value = m_StopTimeArray[i].MaxValue - m_StartTimeArray[i].Value;
                }
            }
        }

        public override void Adjust()
        {
            // The loop runs over the stop array's count and uses the same index in the start and
            // interval arrays, so those arrays must be at least as long.
            for (int i = 0; i < m_StopTimeArray.Value.Count; i++)
            {
                m_IntervalArray[i].Value = m_StopTimeArray[i].Value - m_StartTimeArray[i].Value;
                // A stop before its start gives a negative difference, e.g. 0.002 - 0.005 =
                // -0.003, and 0 is stored instead.
                if (m_IntervalArray[i].Value < 0)
                {
                    m_IntervalArray[i].Value = 0;
                }
            }
        }
    }
}
