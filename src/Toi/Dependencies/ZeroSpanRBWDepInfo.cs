/*
 * Keeps the zero span RBW equal to the normal RBW while ZeroSpanRBWAuto is on. Auto is switched
 * off when the zero span RBW is set directly. It reruns on changes from the RBW, the auto flag or
 * the span dependency.
 */
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Toi.Dependencies
{
    public class ZeroSpanRBWDepInfo : DataObjDepInfo
    {
        static string[] m_sups = new string[]
        {
            typeof(RbwDepInfo).Name,
            "ZeroSpanRBWAuto",
            typeof(SpanDepInfo).Name
        };

        IBooleanParameter m_auto;
        IFrequencyParameter m_zrbw;
        IFrequencyParameter m_rbw;

        public ZeroSpanRBWDepInfo(IDataDictionary dict) :
         base(dict.SafeGet<IParameter>("ZeroSpanRBW"), m_sups)
        {
            m_auto = dict.SafeGet<IBooleanParameter>("ZeroSpanRBWAuto");
            m_rbw = dict.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_zrbw = dict.SafeGet<IFrequencyParameter>("ZeroSpanRBW");
        }

        /// <summary>
        /// A direct edit disables auto, so later RBW changes no longer overwrite the user's value.
        /// </summary>
        public override void FirstChange()
        {
            m_auto.Value = false;
        }

        public override void Adjust()
        {
            if (!m_auto.Value)
                return;

            // The value is written only when it differs, which avoids a needless write when the
            // two already match.
            if (m_zrbw.Value != m_rbw.Value)
            {
                m_zrbw.Value = m_rbw.Value;
            }
        }
    }
}
