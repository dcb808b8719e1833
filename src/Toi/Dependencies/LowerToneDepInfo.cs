/*
 * Handles a direct change to the lower tone frequency by keeping the lower tone below the upper
 * tone and updating both hardware tones. It then lets the base class turn off both tone auto
 * flags.
 */
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Toi.Dependencies
{
    public class LowerToneDepInfo : ToneFreqDepInfo
    {
        static string[] s_sups = new string[]
        {
            typeof(ToiFreqOffsetDepInfo).Name,
            typeof(CurrentCFMinMaxDepInfo).Name
        };

        public LowerToneDepInfo(IDataDictionary dict) :
         base(dict, "Lower Tone", "Lower Tone Auto", "Upper Tone Auto", s_sups)
        {
        }

        public override void FirstChange()
        {
            // If the lower tone has met or passed the upper tone, the upper tone is pushed to
            // lower plus 1. For example, lower 2e9 and upper 1.5e9 give upper 2e9+1.
            if (m_lower.Value >= m_upper.Value)
            {
                m_upper.Value = m_lower.Value + 1;
                m_upperHw.Value = m_upper.Value - m_offset.Value;
                // If the upper tone still did not end up above the lower tone after being
                // assigned, the lower tone is pulled to one below the upper tone instead.
                if (m_lower.Value >= m_upper.Value)
                {
                    m_lower.Value = m_upper.Value - 1;
                }
            }
            // The hardware value is written before base.FirstChange so that it reflects any
            // adjustment made above.
            m_lowerHw.Value = m_lower.Value - m_offset.Value;
            base.FirstChange();
        }
    }
}
