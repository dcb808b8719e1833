/*
 * Sets video bandwidth to RBW times the VBW/RBW ratio, after both the RBW and ratio entries have
 * adjusted.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.MacUtilities;
using BriroDor.Measurements.SpotFrequency;
using Common.DR;

namespace BriroDor.Measurements.SpotFrequency
{
    public class VbwDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_vbw;
        private IDoubleParameter m_rbw;
        private IDoubleParameter m_vbwRbwRatio;
        public VbwDepInfo(IDoubleParameter vbw, IDoubleParameter rbw, IDoubleParameter vbwRbwRatio)
            : base(vbw, new Type[] { typeof(RbwDepInfo), typeof(VbwRbwRatioDepInfo) })
        {
            m_vbw = vbw;
            m_rbw = rbw;
            m_vbwRbwRatio = vbwRbwRatio;
        }

        public override void Adjust()
        {
            // The ratio is a plain factor, unlike the RBW offset percentage; e.g. rbw 10e3 and
            // ratio 3 give 30e3.
            m_vbw.Value = m_rbw.Value * m_vbwRbwRatio.Value;
        }
    }
}
