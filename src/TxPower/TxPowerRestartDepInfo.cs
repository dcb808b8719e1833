using System;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.TxPower
{
    /// <summary>
    /// Used to force a restart for the Tx Power measurement.
    /// </summary>
    public class TxPowerRestartDepInfo : DependencyInfo
    {
        /// <summary>
        /// Default ctor.
        /// </summary>
        /// <param name="aMeasurement">The TxPower measurement itself.</param>
        public TxPowerRestartDepInfo(MeasurementBase aMeasurement)
            : this(aMeasurement, TxpRestartSuperiors)
        {
            InitializeDepInfo(aMeasurement);
        }

        /// <summary>
        /// Default Ctor that takes additional parameter for Superiors for the internal base call.
        /// </summary>
        /// <param name="aMeasurement">The TxPower measurement itself.</param>
        /// <param name="superiors">The superior dependencies that cause the data object to change</param>
        public TxPowerRestartDepInfo(MeasurementBase aMeasurement, Type[] superiors)
            : base(superiors)
        {
            InitializeDepInfo(aMeasurement);
        }

        /// <summary>
        /// Initialize all the common needed member variables.
        /// </summary>
        /// <param name="aMeasurement"></param>
        private void InitializeDepInfo(MeasurementBase aMeasurement)
        {
            m_theMeasurement = aMeasurement;
            // These 'as' casts give null if the entry is missing or has another type.
            // m_BurstWidthAuto is read in Adjust whenever burst width is the instigator.
            m_BurstWidthUI = m_theMeasurement.DataDictionary["TXP_BurstWidth"] as ITimeParameter;
            m_BurstWidthAuto = m_theMeasurement.DataDictionary["TXP_BurstWidthAuto"] as IBooleanParameter;

            // Attaching to events
            m_theMeasurement.ParentApplication.Presetting += app_Presetting;
            // Presetting and Presetted bracket a preset. Between them Adjust returns early, so the
            // preset cascade causes no restarts.
            m_theMeasurement.ParentApplication.Presetted += app_Presetted;
        }

        /// <summary>
        /// Method to force an abort and restart.
        /// </summary>
        public override void Adjust()
        {
            // While a preset is in progress, no superior causes an abort and restart.
            if (m_IsPresettingFlag)
                return;

            if (null != _dependencyResolver.Instigator)
            {
                String theName = _dependencyResolver.Instigator.Name;
                // While burst width auto is on, burst width changes do not restart. With auto off
                // they do.
                if (theName == typeof(BurstWidthUIDepInfo).Name && this.m_BurstWidthAuto.Value)
                {
                    return;
                }

                // Sample rate changes never restart from here, whatever the other settings are.
                if (theName == typeof(SampleRateDepInfo).Name)
                {
                    return;
                }
            }

            // Every other superior restarts, and so does a change with no instigator.
            m_theMeasurement.AbortAndRestart();
        }

        /// <summary>
        /// Used to keep dependency info alive and listening to events 
        /// </summary>
        protected void app_Presetting(object sender, EventArgs e)
        {
            m_IsPresettingFlag = true;
        }

        /// <summary>
        /// Used to keep dependency info alive and listening to events 
        /// </summary>
        protected void app_Presetted(object sender, EventArgs e)
        {
            m_IsPresettingFlag = false;
        }

        private bool m_IsPresettingFlag = false;
        private ITimeParameter m_BurstWidthUI = null;
        private IBooleanParameter m_BurstWidthAuto = null;
        private MeasurementBase m_theMeasurement = null;

        #region Setting up Superiors, Inferiors and Self Adjust
        /// <summary>
        /// The superiors of this dependency adjustment.
        /// </summary>
        internal static Type[] TxpRestartSuperiors = new Type[] {
            typeof(AvgTypeDepInfo),             // Superiors for Avg Type
            typeof(AvgNumberDepInfo),           // Changes the number of acquisitions
            typeof(CenterFrequencyDepInfo),     // Changes the Center Frequency
            typeof(SweepTimeDepInfo),           // Changes the Sweep Time
            typeof(MeasMethodDepInfo),          // Changes the Measurement Method
            typeof(BurstWidthAutoDepInfo),
            typeof(BurstWidthUIDepInfo),
            typeof(InfoBWDepInfo),              // A change to Info BW should cause a new acquisition.
            typeof(InfoBWTypeDepInfo),          // A change to Info BW Type should cause a new acquisition.
            typeof(ThresholdLevelDepInfo),      // A change to the Threshold Level should cause a new acquisition.
            typeof(ThresholdTypeDepInfo),       // A change to the Threshold Type should cause a new acquisition.
            typeof(InternalPreampOnOffDepInfo), // A change to the Internal Preamp should cause a new acquisition
            typeof(InternalPreampBandDepInfo),  // Changes the internal preamp band
            typeof(IfGainStateDepInfo),
            typeof(TriggerRestartDepInfo),// Trigger-related settings.
            typeof(InputCouplingDepInfo),// Input coupling
            typeof(SignalInputDepInfo),// Changing the input port should restart also
            typeof(ExtFreqRefDepInfo),// A change to the External Freq. Ref. should cause a new acquisition.
            typeof(RefOscDepInfo),
            typeof(MicrowavePathControlDepInfo),
        };
        #endregion
    }
}
