/*
 * Recomputes the ceiling for the Max Reference Level parameter whenever Adjust runs after a
 * superior changes. It uses the mechanical attenuator, internal preamp, reference level offset,
 * external gain and microwave path settings. Platform constants come from the PlatformDatabase
 * hashtable once at construction, and the live parameters are re-read on each Adjust. Three
 * candidate levels are computed and the lowest wins, with a further cap when the platform reports
 * a single attenuator.
 */
using System;

using BriroDor.InstInterfaces;
using BriroDor.Types;

using Common.DR;
using Keysight.SA.Data;
using System.Collections;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Dependency Info class to control constraint on Max Ref Level
    /// All dependencies and constraints go here.
    /// </summary>
    public class MaxRefLevelDepInfo : DataObjDepInfo
    {
        #region Private Fields.

        /// <summary>
        /// These are the superior dependency info types handed to the base constructor; a change in
        /// any of them makes Adjust run on this object.
        /// </summary>
        private static Type[] m_superiors = { typeof(MechAttenDepInfo),    
                                                typeof(InternalPreampOnOffDepInfo),
                                                typeof(InternalPreampBandDepInfo), 
                                                typeof(RefLevelOffsetDepInfo),
                                                typeof(SignalInputDepInfo),
                                                typeof(ExtGainPreampDepInfo),
                                                typeof(MicrowavePathControlDepInfo)
                                            };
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

        #endregion.
        /// <see cref="Common.DR.DependencyInfo"/>.
        public MaxRefLevelDepInfo(IDataDictionary info)
            : base(info[NameStrings.MaxReferenceLevel], info, m_superiors)
        {
            m_maxRefLevel = (IAmplitudeParameter)_externalObj;
            m_mechAtten = _data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_offset = _data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            m_maxMxrLvl = _data.SafeGet<IAmplitudeParameter>("Max Mixer Level");
            m_preampState = _data.SafeGet<IBooleanParameter>("Internal Preamp");
            m_preampBand = _data.SafeGet<IEnumParameter>("Internal Preamp Band");
            m_extGainPreampDb = _data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb"); 
            // The field may be null, because the as-cast yields null for a missing or differently
            // typed entry; Adjust guards against that.
            m_microwavePathControl = _data["Microwave Path Control"] as IEnumParameter;

            
            Hashtable PDB = _data.SafeGet<Hashtable>("PlatformDatabase");
            m_IFHighGainDb = PDB.SafeGet<double>("MaxIfGainInDb");
            // These unboxing casts throw at construction if a key is absent
            // (NullReferenceException) or holds a value of another type (InvalidCastException);
            // SingleAttenuator must be stored as a bool.
            m_RFPreampGainDb = (double)PDB["PreampLowBandGainDb"];
            m_UWPreampGainDb = (double)PDB["PreampHighBandGainDb"];
            m_heatLimitedMaxRefLevel = (double)PDB["MaxRefLevel"];
            m_maxMechAtten = (double)PDB["MaxMechAttenuation"];
            m_singleAtten = (bool)PDB["SingleAttenuator"];

        }

        /// <summary>
        /// Individual functions needed to be overridden are added here.
        /// </summary>
        public override void Adjust()
        {
            double externalGainDb = 0;
            double preampGainDb = 0;
            // A disabled external gain parameter contributes nothing, so its stored value cannot
            // lower the limit.
            if (m_extGainPreampDb.Enabled)
            {
                externalGainDb = m_extGainPreampDb.Value;
            }

            // Preamp gain is subtracted only while the internal preamp is on. The band selects the
            // low-band figure for Low and the high-band figure for anything else.
            if (m_preampState.Value)
            {
                // Determine which preamp we are using and if it applies
                if ((PreampBand)m_preampBand.Value == PreampBand.Low)
                {
                    preampGainDb = m_RFPreampGainDb;
                }
                else
                {
                    preampGainDb = m_UWPreampGainDb;
                }
            }

            double ifGainDb = 0;
            double mechAttenDb = m_mechAtten.Value;

            //US22922B
            double mwAttenDb = 0;

            // Only path values 1, 2 and 3 add a loss (10, 2 and 12 dB); any other value keeps
            // mwAttenDb at 0.
            if (this.m_microwavePathControl != null && this.m_microwavePathControl.Enabled)
            {
                //Approximate losses based on average path losses.
                //Does not factor in frequency dependency.
                switch ((int)m_microwavePathControl.Value)
                {
                    case 1: //Path 2: 3GHz.
                        mwAttenDb = 10;
                        break;

                    case 2: //Path 3: 26.5GHz.
                        mwAttenDb = 2;
                        break;

                    case 3: //Path 4: 46GHz.
                        mwAttenDb = 12;
                        break;
                }
            }

            // ifGainDb is fixed at 0, so it changes no candidate. Mechanical attenuation raises
            // the second and third candidates dB for dB, while the heat limit depends only on the
            // platform figure, the offset and the external gain.
            double heatLimitRefLevelDbm = m_heatLimitedMaxRefLevel + m_offset.Value - externalGainDb;
            double minMechAttenRefLevel = -10 
                                        + m_offset.Value 
                                        - externalGainDb
                                        - preampGainDb
                                        - ifGainDb
                                        + mechAttenDb;
            double maxMixerRefLevelDbm = m_maxMxrLvl.Value
                                        + mechAttenDb
                                        + m_offset.Value
                                        - externalGainDb
                                        - preampGainDb
                                        - ifGainDb
                                        - mwAttenDb;
            
            // refLevel is the smallest of these three values (i.e. limited by what ever has the most effect)
            double offsetRefLevel = Math.Min(heatLimitRefLevelDbm, minMechAttenRefLevel);
            // Example: heat limit 30, offset 5, external gain 0, preamp on with 20 dB gain,
            // attenuation 10, Max Mixer Level -10 and no microwave path give candidates 35, -10 +
            // 5 - 20 + 10 = -15 and -10 + 10 + 5 - 20 = -15, so the result is -15.
            offsetRefLevel = Math.Min(offsetRefLevel, maxMixerRefLevelDbm);

            //single attenuator
            if (m_singleAtten)
            {
                // The single-attenuator cap steps up by 20 dB once attenuation reaches 20. For
                // example, attenuation 20, offset 5 and no external gain give 18 + 20 + 5 = 43,
                // which matters only if it is below the other result.
                double fp30Db = mechAttenDb >= 20 ? 20 : 0;
                double attenRefLevel = 18 + fp30Db + m_offset.Value - externalGainDb;
                offsetRefLevel = Math.Min(offsetRefLevel, attenRefLevel);
            }    

            m_maxRefLevel.Value = offsetRefLevel;
        }
    }
}
