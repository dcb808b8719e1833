/*
 * Handles a direct change to the upper tone frequency by keeping the upper tone above the lower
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
    public class UpperToneDepInfo : ToneFreqDepInfo
    {
        static string[] s_sups = new string[]
        {
            typeof(ToiFreqOffsetDepInfo).Name,
            typeof(CurrentCFMinMaxDepInfo).Name
        };

        public UpperToneDepInfo(IDataDictionary dict) :
         base(dict, "Upper Tone", "Upper Tone Auto", "Lower Tone Auto", s_sups)
        {
        }

        public override void FirstChange()
        {
            // If the upper tone has met or dropped below the lower tone, the lower tone is pulled
            // to upper minus 1. For example, upper 1e9 and lower 1.5e9 give lower 1e9-1.
            if (m_upper.Value <= m_lower.Value)
            {
                m_lower.Value = m_upper.Value - 1;
                m_lowerHw.Value = m_lower.Value - m_offset.Value;
                // If the lower tone still did not end up below the upper tone after being
                // assigned, the upper tone is pushed to one above the lower tone instead.
                if (m_upper.Value <= m_lower.Value)
                {
                    m_upper.Value = m_lower.Value + 1;
                }
            }
            // The hardware value is written before base.FirstChange so that it reflects any
            // adjustment made above.
            m_upperHw.Value = m_upper.Value - m_offset.Value;
            base.FirstChange();
        }
    }
}
