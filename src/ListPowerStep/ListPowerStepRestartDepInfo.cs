/*
 * Restarts the measurement through AbortAndRestart when one of its superiors changes. Presetting
 * raises a flag and Presetted lowers it, so changes made during an application preset cause no
 * restart. A pass with no instigator, or one instigated by SampleRateDepInfo, also leaves the
 * measurement running.
 */
using System;
using BriroDor.Application;
using BriroDor.Common;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;

namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>
    /// This Dependency Item restarts the measurement
    /// </summary>
    public class ListPowerStepRestartDepInfo : DependencyInfo
    {
        public ListPowerStepRestartDepInfo(MeasurementBase aMeasurement)
            : base(WaveformRestartSuperiors)
        {
            InitializeDepInfo(aMeasurement);
        }

        /// <summary>
        /// Takes the superiors as names instead of the default type list; both constructors share
        /// InitializeDepInfo, so each one subscribes to the preset events.
        /// </summary>
        public ListPowerStepRestartDepInfo(MeasurementBase aMeasurement, string[] superiors)
            : base(superiors)
        {
            InitializeDepInfo(aMeasurement);
        }

        private void InitializeDepInfo(MeasurementBase aMeasurement)
        {
            m_theMeasurement = aMeasurement;
            // The two subscriptions belong together: without Presetted the flag would stay set and
            // no later change would restart the measurement.
            m_theMeasurement.ParentApplication.Presetting +=
                app_Presetting;
            m_theMeasurement.ParentApplication.Presetted +=
                app_Presetted;
        }


        #region StateChange Functions

        public override void Adjust()
        {
            // While a preset runs, every restart request is dropped.
            if (m_IsPresettingFlag)
                return;

            if (_dependencyResolver.Instigator == null)
                return;

            string name = _dependencyResolver.Instigator.Name;
            // Instigators are matched by type name, so a change started by SampleRateDepInfo never
            // restarts the measurement.
            if (name == typeof(SampleRateDepInfo).Name)
                return;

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
        #endregion
        #region FIELDS

        /// <summary>
        /// Static so the first constructor can pass it to the base initializer. Unlike the
        /// dirty-marker list, it includes the preamp, pre-ADC filter, AdcDither and microwave path
        /// infos but not the input port ones.
        /// </summary>
        public static Type[] WaveformRestartSuperiors = new Type[] 
        { 
            typeof(AvgTypeDepInfo),
            typeof(AvgModeDepInfo),
            typeof(AvgNumberDepInfo),
            typeof(AvgStateDepInfo),
            typeof(CenterFrequencyDepInfo),
            typeof(CaptureTimeDepInfo),
            typeof(InfoBWDepInfo),
            typeof(InfoBWTypeDepInfo),
            typeof(VideoBwDepInfo),
            typeof(PreAdcFilterBwDepInfo),
            typeof(InternalPreampOnOffDepInfo),
            typeof(InternalPreampBandDepInfo),
            typeof(IFGainDepInfo),
            typeof(AdcDitherStateDepInfo), 
            typeof(TriggerRestartDepInfo),
            typeof(InputCouplingDepInfo),
            typeof(SignalInputDepInfo),
            typeof(ExtFreqRefDepInfo),
            typeof(RefOscDepInfo),
            typeof(DataAcqModeDepInfo),
            typeof(SweepPointsDepInfo),
            typeof(ListSweepFreqDepInfo),
            typeof(ListSweepEattDepInfo),
            typeof(ListSweepGateSourceDepInfo),
            typeof(ListSweepGateRecoveryTimeDepInfo),
            typeof(DetectorDepInfo),
            typeof(MicrowavePathControlDepInfo),
            typeof(GateHoldoffDepInfo),
            typeof(GateHoldoffTypeDepInfo)
        };
        #endregion
        #region MEMBERS

        /// <summary>
        /// True only between the Presetting and Presetted events.
        /// </summary>
        private bool m_IsPresettingFlag;
        private MeasurementBase m_theMeasurement;

        #endregion
    }
}
