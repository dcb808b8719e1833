/*
 * Ties the RF-envelope Y reference position to auto-scaling. A direct change to the position turns
 * auto-scaling off, and while auto-scaling is on, each adjustment forces the position to the top.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Measurements.WlanEvm;
using YRefPosition = BriroDor.Types.YRefPosition;

namespace BriroDor.Measurements.SpectralFlatness
{
    public class YRefPositionDepInfo : DataObjDepInfo
    {
        // Input properties
        private IBooleanParameter m_YAutoScaling;
        private IEnumParameter m_YRefPos;
        public YRefPositionDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>(NameStrings.YRefPosition_RfEnv), data, m_superiors)
        {
            m_YAutoScaling = data.SafeGet<IBooleanParameter>(NameStrings.YAutoScale_RfEnv);
            m_YRefPos = data.SafeGet<IEnumParameter>(NameStrings.YRefPosition_RfEnv);
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Turning auto-scaling off keeps the next Adjust from overwriting the user's position.
            m_YAutoScaling.Value = false;
        }

        public override void Adjust()
        {
            base.Adjust();
            if (m_YAutoScaling.Value)
            {
                m_YRefPos.Value = YRefPosition.TopPosition;
            }
        }

        /// <summary>
        /// Static, so it exists before the constructor passes it to the base.
        /// </summary>
        private static Type[] m_superiors = {typeof(YAutoScalingRfEnvDepInfo)};
    }
}
