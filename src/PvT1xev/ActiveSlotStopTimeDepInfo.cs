/*
 * Updates the active-slot stop time array from the start time and interval arrays, choosing a rule
 * by which dependency instigated the change. An interval change sets each stop to start plus
 * interval. A start change only raises stops that now lie before their start. When the instigator
 * is any other dependency or is missing, the stops are left untouched.
 */
using System;
using BriroDor.Application;
using BriroDor.Common;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    // This dependecy class is for PVT_ActiveSlotStopTime
    public class ActiveSlotStopTimeDepInfo : ParameterArrayDepInfo
    {
        private readonly ITimeParameterArray m_StopTimeArray;
        private readonly ITimeParameterArray m_StartTimeArray;
        private readonly ITimeParameterArray m_IntervalArray;
        /// <summary>
        /// Interval and start-time dependency types passed to the base constructor as superiors.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(ActiveSlotIntervalArrayDepInfo), typeof(ActiveSlotStartTimeDepInfo) };


        public ActiveSlotStopTimeDepInfo(IDataDictionary data)
            : base((IParameterArray)(data.SafeGet<ITimeParameterArray>("PVT_ActiveSlotStopTime")), data, m_superiors)
        {
            m_StopTimeArray = (ITimeParameterArray)(data.SafeGet<ITimeParameterArray>("PVT_ActiveSlotStopTime"));
            m_StartTimeArray = (ITimeParameterArray)(data.SafeGet<ITimeParameterArray>("PVT_ActiveSlotStartTime"));
            m_IntervalArray = (ITimeParameterArray)(data.SafeGet<ITimeParameterArray>("PVT_ActiveSlotInterval"));

        }

        public override void Adjust()
        {
            // The rule below is chosen from the instigator, so without one no element is changed.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }
            // Branches compare this string against the simple names of the dependency types, so
            // renaming either class changes which branch runs.
            string instigatorStr = _dependencyResolver.Instigator.Name;
            //case PVT_StopTime is instigated by PVT_ActiveSlotInterval
            if (instigatorStr == typeof(ActiveSlotIntervalArrayDepInfo).Name)
            {
                for (int i = 0; i < m_StopTimeArray.Value.Count; i++)
                {
                    // Example: a start of 0.001 and an interval of 0.003 give a stop of 0.004.
                    m_StopTimeArray[i].Value = m_StartTimeArray[i].Value + m_IntervalArray[i].Value;
                }
                        
            }
            //case PVT_StopTime is instigated by PVT_ActiveSlotStartTime
            else if (instigatorStr == typeof(ActiveSlotStartTimeDepInfo).Name)
            {
                for (int i = 0; i < m_StopTimeArray.Value.Count; i++)
                {
                    // Stops at or after their start are kept as they are, so a start change only
                    // pushes a stop forward; e.g. start 0.005 moves a stop of 0.002 up to 0.005.
                    if (m_StopTimeArray[i].Value < m_StartTimeArray[i].Value)
                    {
                        m_StopTimeArray[i].Value = m_StartTimeArray[i].Value;
                    } 
                }

            }
                
        }

    }
}
