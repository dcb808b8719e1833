/*
 * Keeps the Y reference value in step with the division while auto scaling is on. The base class
 * receives the reference parameter together with YScaleRefPosDepInfo and YAutoScalingDepInfo.
 */
using Common.DR;
using Keysight.SA.Data;
using YRefPosition = BriroDor.Measurements.WcdmaEnums.YRefPosition;

namespace BriroDor.Measurements.QpskEvm 
{
    public class YScaleRefDepInfo : DataObjDepInfo 
    {
        private readonly Keysight.SA.Data.IDoubleParameter m_YScaleRef;
        private readonly Keysight.SA.Data.IEnumParameter m_YScaleRefPos;
        private readonly Keysight.SA.Data.IDoubleParameter m_YScaleDiv;
        private readonly Keysight.SA.Data.IBooleanParameter m_YAutoScaling;

        public YScaleRefDepInfo(Keysight.SA.Data.IDoubleParameter YScaleRef, Keysight.SA.Data.IDoubleParameter YScaleDiv,
                                Keysight.SA.Data.IEnumParameter YScaleRefPos, Keysight.SA.Data.IBooleanParameter YAutoScaling)
            : base(YScaleRef, typeof(YScaleRefPosDepInfo), typeof(YAutoScalingDepInfo))
        {
            m_YScaleRef = YScaleRef;
            m_YScaleRefPos = YScaleRefPos;
            m_YAutoScaling = YAutoScaling;
            m_YScaleDiv = YScaleDiv;
        }

        /// <summary>
        /// The division is taken as it stands. The result is 0 whenever the reference position
        /// equals its default. A position casting to 10 against a default of 5 with a division of 2
        /// gives -10.
        /// </summary>
        public override void Adjust()
        {
            if (m_YAutoScaling.Value)
            {
                m_YScaleRef.Value = YAutoScalingUtilities.CalculateRefValue(m_YScaleDiv.Value, m_YScaleRefPos);
            }
        }
    }
}
