using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using System;
using Keysight.SA.Data;
using System.Collections;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    /// <summary>
    /// Derives the maximum reference level as the smallest of the heat, minimum-mixer and
    /// maximum-mixer limits.
    /// </summary>
    public class MaxRefLevelDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// maximum reference level parameter.
        /// </summary>
        private IAmplitudeParameter m_maxRefLevel;
        /// <summary>
        /// mecanical attenuator parameter.
        /// </summary>
        private IRelativeAmplitudeParameter m_mechAtten;
        private IRelativeAmplitudeParameter m_offset;
        private IAmplitudeParameter m_maxMxrLvl;
        private IBooleanParameter m_preampState;
        private IEnumParameter m_preampBand;

        private IRelativeAmplitudeParameter m_extGainPreampDb;

        private double m_IFHighGainDb;
        private double m_RFPreampGainDb;
        private double m_UWPreampGainDb;
        private double m_heatLimitedMaxRefLevel;
        private double m_maxMechAtten;
        private bool   m_singleAtten;

        /// <summary>
        /// Adjusts after attenuation, preamp, offset, input, external gain and microwave path
        /// settings.
        /// </summary>
        public MaxRefLevelDepInfo(IDataDictionary data) : base(data.SafeGet<IAmplitudeParameter>(NameStrings.MaxReferenceLevel), m_superiors)
        {
            m_maxRefLevel = (IAmplitudeParameter)_externalObj;

            m_mechAtten = data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_offset = data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            m_maxMxrLvl = data.SafeGet<IAmplitudeParameter>("Max Mixer Level");
            m_preampState = data.SafeGet<IBooleanParameter>("Internal Preamp");
            m_preampBand = data.SafeGet<IEnumParameter>("Internal Preamp Band");

            m_extGainPreampDb = data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");

            Hashtable dataBase = data.SafeGet<Hashtable>("PlatformDatabase");

            // The platform values are read once here, so later database changes are not seen.
            m_IFHighGainDb = dataBase.SafeGet<double>("MaxIfGainInDb");
            m_RFPreampGainDb = (double)dataBase["PreampLowBandGainDb"];
            m_UWPreampGainDb = (double)dataBase["PreampHighBandGainDb"];
            m_heatLimitedMaxRefLevel = (double)dataBase["MaxRefLevel"];
            m_maxMechAtten = (double)dataBase["MaxMechAttenuation"];
            m_singleAtten = (bool)dataBase["SingleAttenuator"];
        }

        /// <summary>
        /// The method to adjust dependent object
        /// </summary>
        public override void  Adjust()
        {
            double tempExtGain = 0;
            double tempPreampGain = 0;
            // External gain counts only while its parameter is enabled.
            if (m_extGainPreampDb.Enabled == true)
            {
                tempExtGain = m_extGainPreampDb.Value;
            }
            if (m_preampState.Value == true)
            {
                // Any band other than Low uses the high-band preamp gain.
                if (m_preampBand.Value == PreampBand.Low)
                {
                    tempPreampGain = m_RFPreampGainDb;
                }
                else
                {
                    tempPreampGain = m_UWPreampGainDb;
                }
            }

            //Note that the variable names here refer to the specification and not the values we use to compare with. They were named
            //with the implication that we need to subtract ifGain and Preamp gain but in practice we add because the IF gain is padded
            //by these amounts and -10 dBm is pretty much guaranteed other than due to other loss terms.
            double minMixerLevel = -10 - 0;  //10 accounts for paddings on ifgain and preamp
            double mechAtten = m_mechAtten.Value; //Range [10, 50] in 2 dB steps
            double glitchMechAttention = 0;
            double heatMaxRefLevel = m_heatLimitedMaxRefLevel + m_offset.Value - tempExtGain;//25 dbm or 30 dBm
            // The minimum-mixer limit rises with attenuation, e.g. -10 + 0 offset + 20 dB atten
            // gives 10 dBm with no gains.
            double glitchMinMixLvlMaxRefLvl = minMixerLevel + m_offset.Value - tempExtGain - tempPreampGain - 0 + mechAtten;
            double maxMixRefLvl = m_maxMxrLvl.Value + mechAtten + m_offset.Value - tempExtGain - tempPreampGain - 0 - glitchMechAttention; //30 dBm
            // The tightest of the three limits wins.
            double maxRefLevel = Math.Min(heatMaxRefLevel, glitchMinMixLvlMaxRefLvl);
            maxRefLevel = Math.Min(maxRefLevel, maxMixRefLvl);
            // With a single attenuator, the cap is 18 dBm plus offset minus external gain, raised
            // by 20 dB once attenuation reaches 20 dB.
            if (m_singleAtten)
            {
                //some H/W implementations don't have a 2nd attenuator and must use this algorithm instead.
                double hack = mechAtten >= 20 ? 20 : 0;
                double maxRefLevelHack = 18 + hack + m_offset.Value - tempExtGain;
                maxRefLevel = Math.Min(maxRefLevel, maxRefLevelHack);
            }

            m_maxRefLevel.Value = maxRefLevel;
        }
        static private Type[] m_superiors = new Type[] { typeof(MechAttenDepInfo), typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(RefLevelOffsetDepInfo), typeof(SignalInputDepInfo), typeof(ExtGainPreampDepInfo), typeof(MicrowavePathControlDepInfo) };
    }
}
