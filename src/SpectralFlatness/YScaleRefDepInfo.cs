/*
 * Sets the RF-envelope Y reference level while auto-scaling is on: 6 for the 11ac, 11ah and 11ax
 * radio standards and 4 for any other standard. A direct change to the level turns auto-scaling
 * off, so the entered value is kept.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Measurements.WlanEvm;

namespace BriroDor.Measurements.SpectralFlatness
{
    public class YScaleRefDepInfo: DataObjDepInfo
    {
        // Input properties
        private IBooleanParameter m_YAutoScaling;
        private IRelativeAmplitudeParameter m_YRefValue;
        private IEnumParameter m_radioStd;

        public YScaleRefDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>(NameStrings.YRefLevel_RfEnv), data, m_superiors)
        {
            m_YAutoScaling = data.SafeGet<IBooleanParameter>(NameStrings.YAutoScale_RfEnv);
            m_YRefValue = data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.YRefLevel_RfEnv);
            m_radioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Disabling auto-scaling here stops the next Adjust from overwriting the user's
            // reference level.
            m_YAutoScaling.Value = false;
        }

        public override void Adjust()
        {
            base.Adjust();
            if (m_YAutoScaling.Value)
            {
                if ((m_radioStd.Is11ac()) || (m_radioStd.Is11ah()) || (m_radioStd.Is11ax()))
                {
                    m_YRefValue.Value = 6;
                }
                else
                {
                    m_YRefValue.Value = 4;
                }
            }
        }

        /// <summary>
        /// Lists the auto-scale and radio-standard entries as superiors, since Adjust depends on
        /// both of their values.
        /// </summary>
        private static Type[] m_superiors = { typeof(YAutoScalingRfEnvDepInfo), typeof(WlanModeSetupRadioStdDepInfo)};
    }
}
