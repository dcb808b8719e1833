/*
 * Keeps the lower tone hardware frequency equal to the lower tone minus the frequency offset. It
 * recomputes this whenever the lower tone dependency or the frequency offset dependency changes.
 */
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Toi.Dependencies
{
    public class LowerToneHwDepInfo : DataObjDepInfo
    {
        static string[] s_sups = new string[]
        {
            typeof(LowerToneDepInfo).Name,
            typeof(ToiFreqOffsetDepInfo).Name
        };

        IFrequencyParameter m_tone;
        IFrequencyParameter m_hw;
        IFrequencyParameter m_offset;

        public LowerToneHwDepInfo(IDataDictionary dict) :
         base(dict.SafeGet<IParameter>("Lower Tone HW"), s_sups, typeof(LowerToneHwDepInfo).Name)
        {
            m_offset = dict.SafeGet<IFrequencyParameter>("Frequency Offset");
            m_tone = dict.SafeGet<IFrequencyParameter>("Lower Tone");
            m_hw = dict.SafeGet<IFrequencyParameter>("Lower Tone HW");
        }

        public override void Adjust()
        {
            // For example, a lower tone of 1e9 with an offset of 1e8 gives a hardware value of
            // 9e8.
            m_hw.Value = m_tone.Value - m_offset.Value;
        }
    }
}
