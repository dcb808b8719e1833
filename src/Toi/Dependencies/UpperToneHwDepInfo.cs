/*
 * Keeps the upper tone hardware frequency equal to the upper tone minus the frequency offset. It
 * recomputes this whenever the upper tone dependency or the frequency offset dependency changes.
 */
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Toi.Dependencies
{
    public class UpperToneHwDepInfo : DataObjDepInfo
    {
        static string[] s_sups = new string[]
        {
            typeof(UpperToneDepInfo).Name,
            typeof(ToiFreqOffsetDepInfo).Name
        };

        IFrequencyParameter m_tone;
        IFrequencyParameter m_hw;
        IFrequencyParameter m_offset;

        public UpperToneHwDepInfo(IDataDictionary dict) :
         base(dict.SafeGet<IParameter>("Upper Tone HW"), s_sups, typeof(UpperToneHwDepInfo).Name)
        {
            m_offset = dict.SafeGet<IFrequencyParameter>("Frequency Offset");
            m_tone = dict.SafeGet<IFrequencyParameter>("Upper Tone");
            m_hw = dict.SafeGet<IFrequencyParameter>("Upper Tone HW");
        }

        public override void Adjust()
        {
            // For example, an upper tone of 2e9 with an offset of 1e8 gives a hardware value of
            // 1.9e9.
            m_hw.Value = m_tone.Value - m_offset.Value;
        }
    }
}
