using System;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Application;

namespace BriroDor.Measurements.EdgeEvm
{
    /// <summary>
    /// Minimize restarts due to irrelevant changes parameter
    /// </summary>
    internal class DepInfoLoMode : DataObjDepInfo
    {
        /// <summary>
        /// Lets an LO mode change reach the restart dependency.
        /// </summary>
        public DepInfoLoMode(IDataDictionary data)
            : base((IEnumParameter)data.SafeGet<IEnumParameter>("LoMode"), data)
        {
        }
    }
    
    /// <summary>
    /// Minimize restarts due to irrelevant changes parameter
    /// Please DONT delete "m_isPresettingFlag = false;" code, some one delete it already.
    /// </summary>
    public class RestartDepInfo : DependencyInfo
    {
        // Input twice frequency value will restart.
        private bool m_isPresettingFlag = false;
        private readonly MeasurementBase m_theMeas;
        /// <summary>
        /// Subscribes to the application's preset events so that preset-driven changes can be told
        /// apart from user changes.
        /// </summary>
        public RestartDepInfo(MeasurementBase measurement, string[] superiors) : base(superiors)
        {
            m_theMeas = measurement;

            // Input twice frequency value will restart.
            m_theMeas.ParentApplication.Presetting += new EventHandler(app_Presetting);
            m_theMeas.ParentApplication.Presetted += new EventHandler(app_Presetted);
        }

        /// <summary>
        /// Restarts the measurement when a superior changes, except while a preset is running or
        /// when no instigator exists, so a preset does not cause extra restarts.
        /// </summary>
        public override void Adjust()
        {
            // Input twice frequency value will restart.
            if (m_isPresettingFlag)
                return;
            else if (_dependencyResolver.Instigator == null)
                return;
            else
                m_theMeas.AbortAndRestart();
        }

        protected void app_Presetting(object sender, EventArgs e)
        {
            // Set for the whole preset; Adjust stays silent until Presetted clears it.
            m_isPresettingFlag = true;
        }

        protected void app_Presetted(object sender, EventArgs e)
        {
            // Clearing this is required; otherwise every later change would be ignored and the
            // measurement would never restart.
            m_isPresettingFlag = false;
        }

        /// <summary>
        /// Settings whose change restarts the EDGE EVM measurement; a parameter left out of this
        /// list will not trigger a restart.
        /// </summary>
        public static Type[] EgdeEvmRestartSuperiors = new Type[]
        {

            typeof(RadioDeviceDepInfo),
            typeof(RadioBandDepInfo),
            typeof(CarrierDepInfo),
            typeof(TimeSlotDepInfo),
            typeof(TimeSlotStateDepInfo),
            // Minimize restarts due to irrelevant changes parameter
            typeof(PureSuperiorCenterFrequencyDepInfo),
            typeof(AvgModeDepInfo),
            typeof(AvgNumberDepInfo),
            typeof(AvgStateDepInfo),
            typeof(BurstSyncDepInfo),
                
            typeof(DroopCompDepInfo),
            typeof(FreqErrorTolRangeDepInfo),
            typeof(PolarModAlignDepInfo),

            //GSM/EGSM Swapped Restart Settings
            typeof(TriggerRestartDepInfo),

            typeof(InputCouplingDepInfo),
            
            //Enable Gated sweep trigger for sweep measurement
            typeof(SignalInputDepInfo),

            //External reference Range/Power restart
            typeof(ExtFreqRefDepInfo),


            //PA path direct
            typeof(RefOscDepInfo),
            typeof(InternalPreampOnOffDepInfo),
            typeof(InternalPreampBandDepInfo),
            
            // Minimize restarts due to irrelevant changes parameter
            typeof(DepInfoLoMode),
            typeof(MicrowavePathControlDepInfo)
        };
    }

}
