/*
 * Computes the highest allowed reference level and writes it to the MaxReferenceLevel parameter.
 * Fixed platform figures are read once in the constructor. Adjust combines them with the current
 * attenuation, offset, external gain, preamp and microwave path settings. It computes a heat
 * limit, a local oscillator limit, a mixer limit and, on single-attenuator hardware, an attenuator
 * step limit, and the smallest of these wins.
 */
using System;
using System.Collections;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    public class MaxRefLevelDepInfo : DataObjDepInfo
    {
        private IAmplitudeParameter m_maxRefLevel;
        private IRelativeAmplitudeParameter m_mechAtten;
        private IRelativeAmplitudeParameter m_offset;
        private IAmplitudeParameter m_maxMxrLvl;
        private IBooleanParameter m_preampState;
        private IEnumParameter m_preampBand;
        private IRelativeAmplitudeParameter m_extGainPreampDb;
        private IEnumParameter m_microwavePathControl;
        private double m_IFHighGainDb;
        private double m_RFPreampGainDb;
        private double m_UWPreampGainDb;
        private double m_heatLimitedMaxRefLevel;
        private double m_maxMechAtten;
        private bool m_singleAtten;

        private static Type[] m_superiors =
        {
            typeof (InternalPreampOnOffDepInfo),
            typeof (InternalPreampBandDepInfo),
            typeof (RefLevelOffsetDepInfo),
            typeof (SignalInputDepInfo),
            typeof (ExtGainPreampDepInfo),
            typeof (MicrowavePathControlDepInfo),
        };

        public MaxRefLevelDepInfo(IDataDictionary info)
            : base(info[NameStrings.MaxReferenceLevel], info, m_superiors, null)
        {
            m_maxRefLevel = (IAmplitudeParameter)_externalObj;
            m_mechAtten = _data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_offset = _data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            m_maxMxrLvl = _data.SafeGet<IAmplitudeParameter>("Max Mixer Level");
            m_preampState = _data.SafeGet<IBooleanParameter>("Internal Preamp");
            m_preampBand = _data.SafeGet<IEnumParameter>("Internal Preamp Band");
            m_extGainPreampDb = _data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            m_microwavePathControl = _data["Microwave Path Control"] as IEnumParameter;
            // The direct casts below need each key to be present with the stated type. A missing
            // entry makes construction fail instead of giving a default.
            var platformDb = _data.SafeGet<Hashtable>("PlatformDatabase");
        	m_IFHighGainDb = platformDb.SafeGet<double>("MaxIfGainInDb");
            m_RFPreampGainDb = (double)platformDb["PreampLowBandGainDb"];
            m_UWPreampGainDb = (double)platformDb["PreampHighBandGainDb"];
            m_heatLimitedMaxRefLevel = (double)platformDb["MaxRefLevel"];
            m_maxMechAtten = (double)platformDb["MaxMechAttenuation"];
            m_singleAtten = (bool)platformDb["SingleAttenuator"];
        }

        public override void Adjust()
        {
            double extGainDb = 0;
            double preampDb = 0;

            // External gain counts only while its parameter is enabled, and is otherwise treated
            // as 0 dB.
            if (m_extGainPreampDb.Enabled) extGainDb = m_extGainPreampDb.Value;
            
            if (m_preampState.Value)
            {
                // Any band other than BandRf uses the high-band gain.
                if ((PreampBand)m_preampBand.Value == PreampBand.BandRf)
                    preampDb = m_RFPreampGainDb;
                else
                    preampDb = m_UWPreampGainDb;
            }
            double specIFGain = 0;
            double attenVal = m_mechAtten.Value;
            double auxAtten = 0.0;

            // If there is no path control parameter, if it is disabled, or if the path is not
            // listed below, auxAtten stays 0. Only the mixer limit uses it.
            if(m_microwavePathControl != null)
                    if (m_microwavePathControl.Enabled)
                {
                    switch ((MicrowavePathControl)m_microwavePathControl.Value)
                    {
                        case MicrowavePathControl.Path500MHZ: auxAtten = 10; break;
                        case MicrowavePathControl.Path2GHZ: auxAtten = 2; break;
                        case MicrowavePathControl.Path7GHZ: auxAtten = 12; break;
                    }
                }

            double maxRefLevelHeat = m_heatLimitedMaxRefLevel + m_offset.Value - extGainDb;
            double maxRefLevelLocalOsc = (-10 + m_offset.Value) - extGainDb - preampDb - specIFGain + attenVal;
            double maxRefLevelMxr = m_maxMxrLvl.Value + attenVal + m_offset.Value - extGainDb - preampDb - specIFGain - auxAtten;
            
            // Example with offset 0, no external gain or preamp, 10 dB mechanical attenuation, a
            // -10 dBm max mixer level and a heat limit of 30: heat gives 30, the local oscillator
            // gives -10 + 10 = 0 and the mixer gives -10 + 10 = 0, so the result is 0.
            double maxRefLevel = Math.Min(maxRefLevelHeat, maxRefLevelLocalOsc);
            maxRefLevel = Math.Min(maxRefLevel, maxRefLevelMxr);

            if (m_singleAtten)
            {
                const double twentyDb = 20.0;
                double attenValNew = attenVal;

                // The attenuation is snapped down to 20 or 0 dB. With offset and external gain at
                // 0, 25 dB gives 20 and a limit of 18 + 20 = 38, while 10 dB gives 0 and a limit
                // of 18.
                attenValNew = attenVal >= twentyDb ? twentyDb : 0.0;
                double maxRefLevelAtten = (18.0 + attenValNew + m_offset.Value) - extGainDb;
                maxRefLevel = Math.Min(maxRefLevel, maxRefLevelAtten);
            }

            // Written only after every candidate has been applied, so the parameter never holds an
            // intermediate minimum.
            m_maxRefLevel.Value = maxRefLevel;
        }
    }
}
