/*
 * Keeps the displayed reference level within limits that follow from attenuation, the internal
 * preamp, external gain, the max mixer level and the reference level offset. It also keeps the
 * hardware reference level equal to the displayed level minus the offset. A direct edit copies the
 * UI value to the hardware level. A change from any superior recomputes the limits and then
 * resyncs the two levels. If the change came from the offset itself, the hardware level is held
 * and the displayed level moves instead.
 */
using System;
using System.Collections;
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Toi.Dependencies
{
    public class ReferenceLevelDepInfo : DataObjDepInfo
    {
        static string[] m_sups = new string[]
        {
            typeof(MAttenDepInfo).Name,
            typeof(ElecAttenDepInfo).Name,
            "ElecAttenOnDepInfo",
            "Internal Preamp",
            "Internal Preamp Band",
            "ReferenceLevelOffset",
            "SignalInputDepInfo",
            "Max Mixer Level",
            "ExtGainPreampDepInfo",
            typeof(RefLevelOffsetStateDepInfo).Name
        };

        IAmplitudeParameter m_refLevel;
        IAmplitudeParameter m_refLevelUI;
        IRelativeAmplitudeParameter m_mechAtten;
        IBooleanParameter m_elecAttenOn;
        IRelativeAmplitudeParameter m_offsetUI;
        IAmplitudeParameter m_maxMxrLvl;
        IEnumParameter m_preampBand;
        IBooleanParameter m_preampState;
        IRelativeAmplitudeParameter m_extGainPreampDb;
        /// <summary>
        /// Preamp gains and the heat-limited maximum are read once from the platform database at
        /// construction and do not follow later database changes.
        /// </summary>
        double m_RFPreampGainDb;
        double m_UWPreampGainDb;
        double m_heatLimitedMaxRefLevel;
        /// <summary>
        /// This is a dependency object to properly adjust the reference level.
        /// </summary>
        public ReferenceLevelDepInfo(IDataDictionary state) :
         base(state.SafeGet<IParameter>("YRefValue"), m_sups, "ReferenceLevelDepInfo")
        {
            _data = state;
            m_refLevelUI = (IAmplitudeParameter)_externalObj;
            m_mechAtten = _data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_elecAttenOn = _data.SafeGet<IBooleanParameter>("Electrical Atten State");
            m_offsetUI = _data.SafeGet<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");
            m_maxMxrLvl = _data.SafeGet<IAmplitudeParameter>("Max Mixer Level");
            m_preampBand = _data.SafeGet<IEnumParameter>("Internal Preamp Band");
            m_preampState = _data.SafeGet<IBooleanParameter>("Internal Preamp");
            m_extGainPreampDb = _data.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb");
            m_refLevel = _data.SafeGet<IAmplitudeParameter>("ReferenceLevel");
            Hashtable platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");
            m_RFPreampGainDb = (double)platformDatabase["PreampLowBandGainDb"];
            m_UWPreampGainDb = (double)platformDatabase["PreampHighBandGainDb"];
            m_heatLimitedMaxRefLevel = (double)platformDatabase["MaxRefLevel"];
        }

        /// <summary>
        /// A direct edit of the displayed level sets the hardware level to the displayed level
        /// minus the offset.
        /// </summary>
        public override void FirstChange()
        {
            m_refLevel.Value = m_refLevelUI.Value - m_offsetUI.Value;
            Visited = false; //Reset visited flag
        }

        public override void Adjust()
        {
            DependencyInfo instigator = _dependencyResolver.Instigator;
            double extGainDb = 0;
            double preampGainDb = 0;
            double offset = m_offsetUI.Value;

            // External gain counts only while its parameter is enabled. Preamp gain counts only
            // while the preamp is on, with the value chosen by band.
            if (m_extGainPreampDb.Enabled) { extGainDb = m_extGainPreampDb.Value; }
            Boolean preampOn = m_preampState.Value;

            if (preampOn)
            {
                if ((PreampBand)m_preampBand.Value == PreampBand.RfBand)
                {
                    preampGainDb = m_RFPreampGainDb;
                }
                else
                {
                    preampGainDb = m_UWPreampGainDb;
                }
            }

            // Every limit moves up with the offset and down with external gain. The demod and
            // mixer limits also move down with preamp gain.
            double minRef = -170 + offset - extGainDb;       // -170dBm min ref level
            double heatLimitedMaxRef = m_heatLimitedMaxRefLevel + offset - extGainDb;
            double maxDemodRef = -10 + offset - extGainDb - preampGainDb + 70; // Max demod level is -10dBm
            double maxMixerRef = m_maxMxrLvl.Value + 70 + offset - extGainDb - preampGainDb; // Max mixer value

            //Limiting to the smallest of the limits
            double maxRef = Math.Min(heatLimitedMaxRef, maxDemodRef); // new maxRef
            maxRef = Math.Min(maxRef, maxMixerRef);

            // With electrical attenuation on, the limit is 18 plus the mechanical attenuation. For
            // example, 10 dB of mechanical attenuation caps maxRef at 28.
            if (m_elecAttenOn.Value)
            {
                const int elecAttenDb = 18; 
                double elecAdjMaxRef = (elecAttenDb + m_mechAtten.Value) + offset - extGainDb;
                maxRef = Math.Min(maxRef, elecAdjMaxRef);
            }

            // The order of the two writes keeps min at or below max at every step. When the new
            // max is below the current min, min is lowered first. Otherwise max is set first,
            // which covers a range moving upward.
            if (maxRef < m_refLevelUI.MinValue)
            {
                ((INumericParameter<double>)m_refLevelUI).MinValue = minRef;
                ((INumericParameter<double>)m_refLevelUI).MaxValue = maxRef;
            }
            else
            {
                ((INumericParameter<double>)m_refLevelUI).MaxValue = maxRef;
                ((INumericParameter<double>)m_refLevelUI).MinValue = minRef;
            }

            // For an offset change, the displayed level is rebuilt from the unchanged hardware
            // level, so the line below leaves the hardware level as it was. For any other
            // instigator, the displayed level stays and the hardware level follows it.
            if (instigator != null)
            {
                if (instigator.Name == "ReferenceLevelOffset" || instigator.Name == "ReferenceLevelOffsetState")
                {
                    m_refLevelUI.Value = m_refLevel.Value + offset;
                }
            }
            m_refLevel.Value = m_refLevelUI.Value - offset;
        }
    }
}
