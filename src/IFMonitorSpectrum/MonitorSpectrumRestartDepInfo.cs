/*
 * Restarts the monitor spectrum measurement when any of its superior nodes changes, and first
 * clears the max-hold power when a node instigated the pass. The application's Presetting and
 * Presetted events toggle a flag. While that flag is set, max values can still be cleared but the
 * abort-and-restart is skipped.
 */
using Common.DR;
using System;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    // Restarts the measurement.
    public class MonitorSpectrumRestartDepInfo : DependencyInfo
    {
        /// <summary>
        /// True from the application's Presetting event until its Presetted event.
        /// </summary>
        private bool m_IsPresettingFlag;
        /// <summary>
        /// pointer to the measurement
        /// </summary>
        private readonly MonitorSpectrumMeasurement m_theMeasurement;
        private IBooleanParameter _resetMaxHoldOnFreqChange;


        public MonitorSpectrumRestartDepInfo(MonitorSpectrumMeasurement measurement, EventConnectionManager eventsManager, IDataDictionary data) : base(m_superiors)
        {
            m_theMeasurement = measurement;
            _resetMaxHoldOnFreqChange = data.SafeGet<IBooleanParameter>(Names.ResetMaxHoldOnFreqChange);

            // If Presetted never follows Presetting, the flag stays true and Adjust stops
            // restarting the measurement.
            eventsManager.Add(m_theMeasurement.ParentApplication, app_Presetting, "Presetting");
            eventsManager.Add(m_theMeasurement.ParentApplication, app_Presetted, "Presetted");
        }

        /// <summary>
        /// The method to restart the measurement
        /// </summary>
        public override void Adjust()
        {
            DependencyInfo depInfo = _dependencyResolver.Instigator;
            // A null instigator skips the max reset. Every other instigator clears max values,
            // except the center frequency UI node, which clears only when ResetMaxHoldOnFreqChange
            // is true. That test compares the node's Name string with the class name.
            if (depInfo != null)
            {
                //don't reset when CF changes, unless preset changed it.
                if (depInfo.Name != "EMICenterFrequencyUIDepInfo" || _resetMaxHoldOnFreqChange.Value == true)
                {
                    // Clear the Max values before starting.
                    m_theMeasurement.DoResetMaxPower();
                }
            }
            // The max reset above still runs during a preset; only the restart is held back.
            if (m_IsPresettingFlag)
            {
                return;
            }
            m_theMeasurement.AbortAndRestart();
        }

        protected void app_Presetting(object sender, EventArgs e)
        {
            m_IsPresettingFlag = true;
        }

        protected void app_Presetted(object sender, EventArgs e)
        {
            m_IsPresettingFlag = false;
        }

        static private Type[] m_superiors = new Type[] { typeof(TriggerRestartDepInfo),
                                                        typeof(EmiCFStepDepInfo), typeof(CFStepAutoDepInfo), typeof(EMCStdDepInfo),
                                                        typeof(MeterStateDepInfo), typeof(MeterDetectorDepInfo), typeof(MeasTimeDepInfo),
                                                        typeof(MetersRBWDepInfo), typeof(MetersRBWXDepInfo), typeof(IFRBWDepInfo), typeof(SpanDepInfo),
                                                        typeof(DeEmphasisDepInfo), typeof(AnalogOutDemodTypeDepInfo), typeof(NoiseCorrectionDepInfo), typeof(ProfilingDepInfo),
                                                        typeof(InternalPreampOnOffDepInfo), typeof(InternalPreampBandDepInfo), typeof(MechAttenDepInfo), typeof(RefLevelOffsetDepInfo), typeof(RefLevelOffsetStateDepInfo), typeof(TraceTypeDepInfo), typeof(EMICenterFrequencyUIDepInfo), typeof(ExtGainPreampDepInfo)};
    }
}
