/*
 * Serves as the base for the lower and upper tone dependencies and holds the parameters they both
 * use: both tones, both hardware tones, the frequency offset and the two auto flags. When a tone
 * is set directly, both auto flags are turned off, unless the change comes from internal state
 * setting.
 */
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Toi.Dependencies
{
    public class ToneFreqDepInfo : DataObjDepInfo
    {
        protected IBooleanParameter m_auto;
        protected IBooleanParameter m_auto2;
        protected IBooleanParameter m_internalSet;
        protected IFrequencyParameter m_offset;
        protected IFrequencyParameter m_lower;
        protected IFrequencyParameter m_upper;
        protected IFrequencyParameter m_lowerHw;
        protected IFrequencyParameter m_upperHw;

        /// <summary>
        /// The tone parameter named by myName is the watched object and also the dependency name.
        /// autoName and autoName2 are the two auto flags that are cleared together.
        /// </summary>
        public ToneFreqDepInfo(IDataDictionary dict, string myName, string autoName, string autoName2, string[] sups) :
         base(dict.SafeGet<IParameter>(myName), sups, myName)
        {
            m_auto = dict.SafeGet<IBooleanParameter>(autoName);
            m_auto2 = dict.SafeGet<IBooleanParameter>(autoName2);
            m_internalSet = dict.SafeGet<IBooleanParameter>("InternalStateSetting");
            m_offset = dict.SafeGet<IFrequencyParameter>("Frequency Offset");
            m_lower = dict.SafeGet<IFrequencyParameter>("Lower Tone");
            m_upper = dict.SafeGet<IFrequencyParameter>("Upper Tone");
            m_lowerHw = dict.SafeGet<IFrequencyParameter>("Lower Tone HW");
            m_upperHw = dict.SafeGet<IFrequencyParameter>("Upper Tone HW");
        }

        public override void FirstChange()
        {
            // Internal state setting leaves the auto flags unchanged, so only user edits turn auto
            // off.
            if (!m_internalSet.Value)
            {
                m_auto.Value = false;
                m_auto2.Value = false;
            }
        }
    }
}
