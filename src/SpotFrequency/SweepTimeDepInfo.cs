/*
 * Computes sweep time from resolution bandwidth while auto sweep time is on, and turns auto off
 * when sweep time is changed directly. It adjusts after the sweep-time-auto and RBW entries.
 */
using System;
using Keysight.SA.Data;
using BriroDor.MacUtilities;
using Common.DR;

namespace BriroDor.Measurements.SpotFrequency
{
    public class SweepTimeDepInfo : DataObjDepInfo
    {
        private readonly double SWEEP_TIME_FACTOR;
        private IDoubleParameter m_sweepTime;
        private IBooleanParameter m_sweepTimeAuto;
        private IDoubleParameter m_rbw;

        
        public SweepTimeDepInfo(IDoubleParameter sweepTime, IBooleanParameter sweepTimeAuto,
            IDoubleParameter rbw)
            : base(sweepTime, new Type[] { typeof(SweepTimeAutoDepInfo), typeof(RbwDepInfo) } )
        {
            m_sweepTime = sweepTime;
            m_sweepTimeAuto = sweepTimeAuto;
            m_rbw = rbw;
            SWEEP_TIME_FACTOR = 17.8084;
        }

        public override void FirstChange()
        {
            m_sweepTimeAuto.Value = false;
        }

        public override void Adjust()
        {
            if (m_sweepTimeAuto.Value)
            {
                // Example: rbw 1e3 gives 0.0178084; rbw 1e5 gives 0.000178, so the 0.001 floor is
                // used instead.
                m_sweepTime.Value = Math.Max(0.001, SWEEP_TIME_FACTOR / m_rbw.Value);
            }
        }
    }
}
