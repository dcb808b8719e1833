using BriroDor.Utils;
using BriroDor.Measurements;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Application;

using Common;
using Common.DR;

using Keysight.SA.Hooks;

using Keysight.SA.Data;

using Names = BriroDor.Names;

namespace BriroDor.Measurements.StripChart
{
    /// <summary>
    /// Abort And restart dependency info for Strip Chart
    /// It also resets Max Hold based on the instigator
    /// </summary>
    public class AbortAndRestartDepInfo : GeneralAbortAndRestartDepInfo
    {
        private StripChartMeasurement m_schMeas;
        private IBooleanParameter _resetMaxHoldOnFreqChange;

        public AbortAndRestartDepInfo(IMeasurement meas, string[] superiors, IDataDictionary info)
            : base(meas, superiors)
        {
            m_schMeas = meas as StripChartMeasurement;
            _resetMaxHoldOnFreqChange = info.SafeGet<IBooleanParameter>(Names.ResetMaxHoldOnFreqChange);
        }

        public override void Adjust()
        {
            // A null instigator skips all max-hold handling and always goes to the full restart.
            DependencyInfo instigator = _dependencyResolver.Instigator;
            if (instigator != null)
            {
                // skip if the center frequency is being changed
                // while the RPG input is being processed
                if (instigator.Name == "EMICenterFrequencyUIDepInfo" && m_schMeas.IsProcessingRPG)
                    return; 
                
                // Max hold is reset for every instigator except a center frequency change, which
                // resets it only when the reset-on-frequency-change option is on.
                if (instigator.Name != "EMICenterFrequencyUIDepInfo" ||
                    _resetMaxHoldOnFreqChange.Value)
                {
                    m_schMeas.DoResetMaxHoldTime();
                }

                // the change was input attenuation or internal preamp.
                // attenuation indicator doesn't get reset
                if (instigator.Name == "MecAttenDepInfo" ||
                    instigator.Name == "InternalPreampOnOffDepInfo")
                {
                    m_schMeas.AttenAbortAndRestart();
                    return;
                }
            }
            m_schMeas.AbortAndRestart();
        }
    }
}
