/*
 * Keeps the dwell time equal to the sweep time while DwellTimeAuto is on. Auto is switched off
 * when the user sets the dwell time directly. The dependency runs when either the auto flag or the
 * sweep time dependency changes.
 */
using BriroDor.Hooks;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.Toi.Dependencies
{
    public class DwellTimeDepInfo : DataObjDepInfo
    {
        static string[] m_sups = new string[]
        {
            "DwellTimeAuto",
            typeof(SweepTimeDepInfo).Name
        };

        IBooleanParameter m_auto;
        ITimeParameter m_sweepTime;
        ITimeParameter m_dwellTime;

        public DwellTimeDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IParameter>("DwellTime"), m_sups)
        {
            m_auto = dict.SafeGet<IBooleanParameter>("DwellTimeAuto");
            m_sweepTime = dict.SafeGet<ITimeParameter>("Sweep Time");
            m_dwellTime = dict.SafeGet<ITimeParameter>("DwellTime");
            
        }

        /// <summary>
        /// A direct edit of the dwell time disables auto, so later sweep time changes no longer
        /// overwrite the user's value.
        /// </summary>
        public override void FirstChange()
        {
            m_auto.Value = false;
        }

        public override void Adjust()
        {
            // With auto off, the user's dwell time is left as it is.
            if (!m_auto.Value)
                return;

            m_dwellTime.Value = (m_sweepTime.Value);
        }
    }
}
