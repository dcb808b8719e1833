/*
 * Keeps every region start time no later than its stop time. Adjust walks the start array and
 * pulls any start that exceeds its stop down to that stop: start 5 µs with stop 3 µs becomes 3 µs.
 * Equal values are left alone.
 */
using System;
using BriroDor.Utils;
using Keysight.SA.Data;
using global::Common.DR;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.PvT
{
    public abstract class RegionStartTimeArrayDepInfoBase : ParameterArrayDepInfo
    {

        public RegionStartTimeArrayDepInfoBase(ITimeParameterArray startTimeArray,
                                               ITimeParameterArray stopTimeArray,
                                               Type[] superiors)
            : base(startTimeArray, superiors)
        {
            this.m_StartTimeArray = startTimeArray;
            this.m_StopTimeArray = stopTimeArray;
        }

        public override void Adjust()
        {
            // The stop array is indexed by the start array's count, so it must hold at least as
            // many elements.
            for (int i = 0; i < m_StartTimeArray.Value.Count; i++)
            {
                if (m_StartTimeArray[i].Value > m_StopTimeArray[i].Value)
                {
                    m_StartTimeArray[i].Value = m_StopTimeArray[i].Value;
                }
            }
        }

        private readonly ITimeParameterArray m_StartTimeArray;
        private readonly ITimeParameterArray m_StopTimeArray;
    }
}
