/*
 * Derives resolution bandwidth after the spot offset and ratio entries adjust: rbw = offset ×
 * ratio / 100, so a 100e3 offset at ratio 10 gives 10e3.
 */
using System;
using BriroDor.MacUtilities;
using Keysight.SA.Data;
using BriroDor.Measurements.SpotFrequency;
using Common.DR;

namespace BriroDor.Measurements.SpotFrequency
{
    public class RbwDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_rbw;
        private IDoubleParameter m_spotOffset;
        private IDoubleParameter m_rbwSpotOffsetRatio;
        public RbwDepInfo(IDoubleParameter rbw, IDoubleParameter spotOffset, IDoubleParameter rbwSpotOffsetRatio)
            : base(rbw, new Type[] { typeof(SpotOffsetDepInfo), typeof(RbwSpotOffsetRatioDepInfo) })
        {
            m_rbw = rbw;
            m_spotOffset = spotOffset;
            m_rbwSpotOffsetRatio = rbwSpotOffsetRatio;
        }

        public override void Adjust()
        {
            // The result feeds the sweep time and video bandwidth entries, which list RbwDepInfo
            // as a superior.
            m_rbw.Value = m_spotOffset.Value * (m_rbwSpotOffsetRatio.Value / 100);
        }
    }
}
