/*
 * Reacts to a change in the time reference by rerunning four X auto-scaling routines: RF envelope,
 * RF envelope region, rise and fall, in that order, without checking their auto-scale switches.
 * Adjust is overridden to do nothing, and the superior list is empty.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.PvT1xev
{
    public class TimeRefTimeDepInfo : DataObjDepInfo
    {
        public TimeRefTimeDepInfo(IDataDictionary data) : base(data.SafeGet<ITimeParameter>("PvT_TimeRefTime"), data, m_superiors)
        {
            timeRefTime = data.SafeGet<ITimeParameter>("PvT_TimeRefTime");
        }

        public override void Adjust()
        {
        }

        public override void FirstChange()
        {
            PvTXAutoScaling.AutoScaling_RfEnvelope(_data);
            PvTXAutoScaling.AutoScaling_RfEnvelope_Region(_data);
            PvTXAutoScaling.AutoScaling_Rise(_data);
            PvTXAutoScaling.AutoScaling_Fall(_data);
        }

        private static Type[] m_superiors = { };
        private ITimeParameter timeRefTime;
    }
}
