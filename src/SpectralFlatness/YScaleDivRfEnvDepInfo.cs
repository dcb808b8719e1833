/*
 * Sets the RF-envelope Y scale per division while auto-scaling is on: 1.5 for the 11ac, 11ah and
 * 11ax radio standards and 1 for any other standard. A direct change to the scale turns
 * auto-scaling off, so later adjustments leave the entered value alone.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.WlanEvm;

namespace BriroDor.Measurements.SpectralFlatness
{
    public class YScaleDivRfEnvDepInfo: DataObjDepInfo
    { 
        // Input properties
        private IRelativeAmplitudeParameter m_YScaleDiv;
        private IBooleanParameter m_YAutoScaling;
        private IEnumParameter m_radioStd;
        public YScaleDivRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.YScalePerDiv_RfEnv), data, m_superiors)
        {
            m_YScaleDiv = data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.YScalePerDiv_RfEnv);
            m_YAutoScaling = data.SafeGet<IBooleanParameter>(NameStrings.YAutoScale_RfEnv);
            m_radioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // Without this, the next Adjust would replace the user's scale with the automatic one.
            m_YAutoScaling.Value = false;
        }

        public override void Adjust()
        {
            base.Adjust();
            if (m_YAutoScaling.Value)
            {
                if ((m_radioStd.Is11ac()) || (m_radioStd.Is11ah()) || (m_radioStd.Is11ax()))
                {
                    m_YScaleDiv.Value = 1.5;
                }
                else
                {
                    m_YScaleDiv.Value = 1;
                }
            }
        }

        /// <summary>
        /// Lists the auto-scale and radio-standard entries as superiors, since Adjust reads both of
        /// their values.
        /// </summary>
        private static Type[] m_superiors = { typeof(YAutoScalingRfEnvDepInfo), typeof(WlanModeSetupRadioStdDepInfo) };

    }
}
