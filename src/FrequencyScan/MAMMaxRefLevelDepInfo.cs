/*
 * Computes the upper limit of the MAM maximum reference level each time Adjust runs after a
 * superior changes. Fixed hardware figures are read once from the PlatformDatabase hashtable in
 * the constructor. Attenuation, offset, mixer level, preamp and external gain are re-read from the
 * data dictionary on every Adjust. The result is the smallest of three candidate levels, tightened
 * further by a single-attenuator rule, and it is written into the max reference level parameter.
 */
using System;

using BriroDor.InstInterfaces;

using Common.DR;
using Keysight.SA.Data;
using System.Collections;
using BriroDor.Types;
using Acme.SA.Measurements.FrequencyScan;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// Dependency Info class to control constraint on Max Ref Level
    /// All dependencies and constraints go here.
    /// </summary>
    public class MAMMaxRefLevelDepInfo : DataObjDepInfo
    {
        #region Private Fields.

        /// <summary>
        /// These dependency info types are passed to the base constructor as superiors; a change in
        /// any of them leads to Adjust here.
        /// </summary>
        private static Type[] m_superiors = { typeof(MAMAttenDepInfo),    
                                                typeof(MAMIntPreampStateDepInfo),
                                                typeof(MAMIntPreampBandDepInfo), 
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
        public MAMMaxRefLevelDepInfo(IDataDictionary info)
            : base(info[NameStrings.MAMMaxReferenceLevel], info, m_superiors)
        {
            m_maxRefLevel = (IAmplitudeParameter)_externalObj;
            m_mechAtten = _data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.MAMAttenuation);
            m_offset = _data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffset");
            m_maxMxrLvl = _data.SafeGet<IAmplitudeParameter>("Max Mixer Level");
            m_preampState = _data.SafeGet<IBooleanParameter>(NameStrings.MAMIntPreampState);
            m_preampBand = _data.SafeGet<IEnumParameter>(NameStrings.MAMIntPreampBand);
            m_extGainPreampDb = _data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb"); 
            // This uses an as-cast, so the field is null when the entry is missing or is not an
            // IEnumParameter; Adjust checks for that.
            m_microwavePathControl = _data["Microwave Path Control"] as IEnumParameter;

            
            Hashtable PDB = _data.SafeGet<Hashtable>("PlatformDatabase");
            m_IFHighGainDb = PDB.SafeGet<double>("MaxIfGainInDb");
            // These are unboxing casts. A missing key unboxes null and throws
            // NullReferenceException, and a value stored as another type throws
            // InvalidCastException, both at construction.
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
            // External gain counts only while its parameter is enabled; a disabled entry
            // contributes 0 dB whatever value it holds.
            if (m_extGainPreampDb.Enabled)
            {
                externalGainDb = m_extGainPreampDb.Value;
            }

            // With the internal preamp off, preampGainDb stays 0. With it on, the Low band picks
            // the low-band gain and every other band value picks the high-band gain.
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

            // Path values other than 1, 2 and 3, a disabled control or a null control all leave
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

            // The heat limit ignores preamp gain and microwave loss. Only the mixer candidate
            // subtracts mwAttenDb, and only the two attenuation-based candidates rise with
            // mechanical attenuation.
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
            // Example: heat limit 30, offset 0, no external gain, preamp off, 10 dB attenuation,
            // Max Mixer Level -10 and path value 1 give candidates 30, -10 + 10 = 0 and -10 + 10 -
            // 10 = -10, so -10 is kept.
            offsetRefLevel = Math.Min(offsetRefLevel, maxMixerRefLevelDbm);

            //single attenuator
            if (m_singleAtten)
            {
                // Attenuation of 20 dB or more adds 20 to this fourth candidate. With offset 0 and
                // no external gain, the candidate is 18 below 20 dB of attenuation and 38 from 20
                // dB up, and it lowers the result only when it is smaller.
                double fp30Db = mechAttenDb >= 20 ? 20 : 0;
                double attenRefLevel = 18 + fp30Db + m_offset.Value - externalGainDb;
                offsetRefLevel = Math.Min(offsetRefLevel, attenRefLevel);
            }    

            m_maxRefLevel.Value = offsetRefLevel;
        }
    }
}
