/*
 * Keeps every region stop time no earlier than its start time, mirroring the start-time rule.
 * Adjust raises any stop below its start to that start: stop 2 µs with start 4 µs becomes 4 µs.
 * Equal values stay unchanged.
 */
using System;
using BriroDor.Utils;
using Keysight.SA.Data;
using global::Common.DR;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.PvT
{
    public abstract class RegionStopTimeArrayDepInfoBase : ParameterArrayDepInfo
    {

        public RegionStopTimeArrayDepInfoBase(ITimeParameterArray stopTimeArray,
                                              ITimeParameterArray startTimeArray,
                                              Type[] superiors)
            : base(stopTimeArray, superiors)
        {
            this.m_StopTimeArray = stopTimeArray;
            this.m_StartTimeArray = startTimeArray;
        }

        public override void Adjust()
        {
            // The start array is indexed by the stop array's count, so it must hold at least as
            // many elements.
            for (int i = 0; i < m_StopTimeArray.Value.Count; i++)
            {
                if (m_StopTimeArray[i].Value < m_StartTimeArray[i].Value)
                {
                    m_StopTimeArray[i].Value = m_StartTimeArray[i].Value;
                }
            }
        }

        private readonly ITimeParameterArray m_StopTimeArray;
        private readonly ITimeParameterArray m_StartTimeArray;
    }
}
