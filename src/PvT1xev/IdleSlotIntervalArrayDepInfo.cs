/*
 * Keeps the idle-slot interval array consistent with the _BS start and stop time arrays fetched
 * from the data dictionary. The interval array is also the parameter array handed to the base.
 * FirstChange caps each interval so that start plus interval does not exceed the stop element's
 * maximum. Adjust sets each interval to stop minus start, flooring negatives at zero.
 */
using System;
using BriroDor.Application;
using BriroDor.Common;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    // This dependecy is for PVT_IdleSlotIntervalArray. This is the IdleSlotInterval slot. 
    public class IdleSlotIntervalArrayDepInfo : ParameterArrayDepInfo
    {
        private readonly ITimeParameterArray m_StopTimeArray;
        private readonly ITimeParameterArray m_StartTimeArray;
        private readonly ITimeParameterArray m_IntervalArray;
        /// <summary>
        /// Region start-time and stop-time dependency types passed to the base constructor as
        /// superiors.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(RegionStartTimeArrayDepInfo_BS),typeof(RegionStopTimeArrayDepInfo_BS)};


        public IdleSlotIntervalArrayDepInfo(IDataDictionary data)
            : base((IParameterArray)(data.SafeGet<ITimeParameterArray>("PVT_IdleSlotIntervalArray")), data, m_superiors)
        {
            // Stop and start come from the _BS arrays, while the interval key carries no such
            // suffix.
            m_StopTimeArray = (ITimeParameterArray)(data.SafeGet<ITimeParameterArray>("PvT_StopTimeArray_BS"));
            m_StartTimeArray = (ITimeParameterArray)(data.SafeGet<ITimeParameterArray>("PvT_StartTimeArray_BS"));
            m_IntervalArray = (ITimeParameterArray) (data.SafeGet<ITimeParameterArray>("PVT_IdleSlotIntervalArray"));

        }

        public override void FirstChange()
        {
            for (int i = 0; i < m_IntervalArray.Value.Count; i++)
            {
                // Example: with stop MaxValue 0.02 and start 0.015, an interval of 0.01 exceeds
                // 0.005 and is cut to 0.005.
                if (m_IntervalArray[i].Value > m_StopTimeArray[i].MaxValue - m_StartTimeArray[i].Value)
                {
                    m_IntervalArray[i].Value = m_StopTimeArray[i].MaxValue - m_StartTimeArray[i].Value;
                }
            }
        }

        public override void Adjust()
        {
            // The loop is bounded by the stop array's count, and start and interval use the same
            // index, so they must be at least as long.
            for (int i = 0; i < m_StopTimeArray.Value.Count; i++)
            {
                m_IntervalArray[i].Value = m_StopTimeArray[i].Value - m_StartTimeArray[i].Value;
                // A stop earlier than its start yields a negative interval, which becomes 0 rather
                // than being kept.
                if (m_IntervalArray[i].Value < 0)
                {                   
                   m_IntervalArray[i].Value = 0;
                }
            }
        }
    }
}
