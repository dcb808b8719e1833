/*
 * Restarts the PvT measurement when any of its listed settings changes. Unlike the parameter
 * nodes, it binds to no data object: it holds the measurement and hooks the parent application's
 * Presetting and Presetted events in its constructor. Those events toggle a flag that blocks
 * restarts for the whole preset, so a preset that changes many settings does not restart the
 * measurement once for every change. Outside a preset, Adjust calls AbortAndRestart only when the
 * resolver reports an instigator. The superiors list covers frequency, averaging, filtering, IF
 * gain, trace points, noise floor, trigger, input and reference settings, slot selection and
 * microwave path.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Application;

namespace BriroDor.Measurements.TdPvT
{
    public class PvTRestartDepInfo : DependencyInfo
    {
        /// <summary>
        /// The handlers are attached here, so the flag tracks presets from the moment the node is
        /// built.
        /// </summary>
        public PvTRestartDepInfo(MeasurementBase aMeasurement) : base(m_superiors)
        {
            this.m_theMeasurement = aMeasurement;
            this.m_theMeasurement.ParentApplication.Presetting += app_Presetting;
            this.m_theMeasurement.ParentApplication.Presetted += app_Presetted;
        }

        public override void Adjust()
        {
            // No restart is made while a preset is in progress; any setting changes resolved
            // during the preset are covered by the flag.
            if (m_isPresettingFlag)
            {
                return;
            }

            // With no instigator there is no changed superior to react to, so the measurement is
            // left running.
            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            m_theMeasurement.AbortAndRestart();
        }

        /// <summary>
        /// Raised before a preset; from now on Adjust returns at once.
        /// </summary>
        protected void app_Presetting(object sender, System.EventArgs e)
        {
            m_isPresettingFlag = true;
        }

        /// <summary>
        /// Raised after a preset; restarts are allowed again from this point.
        /// </summary>
        protected void app_Presetted(object sender, System.EventArgs e)
        {
            m_isPresettingFlag = false;
        }

        private bool m_isPresettingFlag = false;
        private readonly MeasurementBase m_theMeasurement;

        /// <summary>
        /// A change to any node in this list re-runs Adjust and so restarts the measurement.
        /// </summary>
        private static System.Type[] m_superiors = new System.Type[] { 
                                                                          typeof(CenterFrequencyDepInfo),
                                                                          typeof(AvgTypeDepInfo),
                                                                          typeof(AvgStateDepInfo),
                                                                          typeof(AvgNumberDepInfo),
                                                                          typeof(AvgModeDepInfo),
                                                                          typeof(InfoBwTypeDepInfo),
                                                                          typeof(PreAdcFilterBwDepInfo),
                                                                          typeof(PreAdcFilterOnOffDepInfo),
                                                                          typeof(IfGainAutoManDepInfo),
                                                                          typeof(IfGainStateDepInfo),
                                                                          typeof(PointsInResultTraceDepInfo),
                                                                          typeof(NoiseFloorDepInfo),
                                                                          typeof(TriggerRestartDepInfo),
                                                                          typeof(InputCouplingDepInfo),
                                                                          typeof(SignalInputDepInfo),
                                                                          typeof(RefOscDepInfo),
                                                                          typeof(ExtFreqRefDepInfo),
                                                                          typeof(TdscdmaAnalysisTimeSlotDepInfo),
                                                                          typeof(TdMeasTimesDepInfo),
                                                                          typeof(TdTriggerSourceDepInfo),
                                                                          typeof(MicrowavePathControlDepInfo)};
    }
}
