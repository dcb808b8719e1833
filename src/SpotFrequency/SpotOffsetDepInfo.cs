/*
 * Holds the dependency entries for spot offset, the RBW ratio, the VBW/RBW ratio, its auto flag,
 * and sweep-time auto. Some entries only register a parameter so that other entries can name them
 * as superiors. The VBW ratio entry turns auto off on a direct change and presets the ratio while
 * auto is on.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.SpotFrequency
{
    public class SpotOffsetDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_spotOffset;
        private IDoubleParameter m_carrierFreq;
        
        public SpotOffsetDepInfo(IDoubleParameter spotOffset, IDoubleParameter carrierFreq) : base (spotOffset)
        {
            m_spotOffset = spotOffset;
            m_carrierFreq = carrierFreq;
        }

        public override void FirstChange()
        {
            if (m_carrierFreq.Value + m_spotOffset.Value > m_carrierFreq.MaxValue)
            {
                // This mirrors CarrierFreqDepInfo, but here the offset gives way; e.g. MaxValue
                // 3.6e9 and carrier 3.5e9 limit the offset to 100e6.
                m_spotOffset.Value = m_carrierFreq.MaxValue - m_carrierFreq.Value;                
            }
        }
    }

    /// <summary>
    /// RbwDepInfo lists this type as a superior; it adds no adjustment of its own.
    /// </summary>
    public class RbwSpotOffsetRatioDepInfo : DataObjDepInfo
    {
        public RbwSpotOffsetRatioDepInfo(IDoubleParameter rbwSpotOffsetRatio)
            : base(rbwSpotOffsetRatio)
        {
        }
    }

    public class VbwRbwRatioDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_vbwRbwRatio;
        private IBooleanParameter m_vbwRbwRatioAuto;

        public VbwRbwRatioDepInfo(IDoubleParameter vbwRbwRatio, IBooleanParameter vbwRbwRatioAuto)
            : base(vbwRbwRatio, typeof(VbwRbwRatioAutoDepInfo))
        {
            m_vbwRbwRatio = vbwRbwRatio;
            m_vbwRbwRatioAuto = vbwRbwRatioAuto;
        }

        public override void FirstChange()
        {
            m_vbwRbwRatioAuto.Value = false;
        }

        public override void Adjust()
        {
            if (m_vbwRbwRatioAuto.Value)
            {
                // While auto is on, every adjust presets the ratio, so a manual ratio holds only
                // while auto is off.
                m_vbwRbwRatio.Preset();
            }
        }
    }

    public class VbwRbwRatioAutoDepInfo : DataObjDepInfo
    {
        public VbwRbwRatioAutoDepInfo(IBooleanParameter vbwRbwRatioAuto)
            : base(vbwRbwRatioAuto)
        {
        }
    }

    public class SweepTimeAutoDepInfo : DataObjDepInfo
    {
        public SweepTimeAutoDepInfo(IBooleanParameter sweepTimeAuto)
            : base(sweepTimeAuto)
        {
        }
    }
}
