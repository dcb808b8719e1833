/*
 * Aborts and restarts the PvT measurement when one of its superior dependency nodes changes. The
 * superiors come either from the default type list in PvtRestartSuperiors or from names the caller
 * passes in. Both constructors hook the parent application's Presetting and Presetted events,
 * which set and clear a flag around a preset. While the flag is set, Adjust does nothing, so a
 * preset that changes many parameters causes no restarts.
 */
using System;
using BriroDor.Application;
using Common.DR;
using BriroDor.Types;
using Common;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Keysight.SA.Data;


namespace BriroDor.Measurements.PvT
{
    public class PvTRestartDepInfo : DependencyInfo
    {
        /// <summary>
        /// True between the Presetting and Presetted events, and read by Adjust.
        /// </summary>
        private bool m_IsPresettingFlag;

        //The measurement
        private MeasurementBase m_theMeasurement;

        public PvTRestartDepInfo(MeasurementBase aMeasurement)
            : base(PvtRestartSuperiors)
        {
            InitializeDepInfo(aMeasurement);
        }

        /// <summary>
        /// Takes the superiors as names instead of the default type list.
        /// </summary>
        public PvTRestartDepInfo(MeasurementBase aMeasurement, string[] superiors)
            : base(superiors)
        {
            InitializeDepInfo(aMeasurement);
        }

        /// <summary>
        /// Shared by both constructors. The measurement must already have its ParentApplication,
        /// because the event handlers are attached here. From then on, the application's events
        /// hold a reference to this object.
        /// </summary>
        private void InitializeDepInfo(MeasurementBase aMeasurement)
        {
            m_theMeasurement = aMeasurement;
            m_theMeasurement.ParentApplication.Presetting += app_Presetting;
            m_theMeasurement.ParentApplication.Presetted += app_Presetted;
        }

        /// <summary>
        /// The default superiors: a change to any of these nodes can lead to Adjust and so to a
        /// restart. The array is static and is read when the one-argument constructor runs, so
        /// edits to it affect only instances built afterwards.
        /// </summary>
        public static Type[] PvtRestartSuperiors = new Type[] {
                                                          typeof (CenterFrequencyDepInfo),
                                                          typeof (AvgTypeDepInfo),
                                                          typeof (AvgStateDepInfo),
                                                          typeof (AvgNumberDepInfo),
                                                          typeof (AvgModeDepInfo),
                                                          typeof (CaptureNumFramesDepInfo),
                                                          typeof (BurstSyncDepInfo),
                                                          typeof (GsmBurstSyncDepInfo),
                                                          typeof (TimeSlotLengthDepInfo),
                                                          typeof (MaskRefPowerDepInfo),
                                                          typeof (MaskRefPowerAutoDepInfo),
                                                          typeof (LimitMaskTypeDepInfo),
                                                          typeof (InfoBWDepInfo),
                                                          typeof(InfoBWTypeDepInfo),
                                                          typeof(PreAdcFilterBwDepInfo),
                                                          typeof(PreAdcFilterOnOffDepInfo),
                                                          typeof(IfGainAutoManDepInfo),
                                                          typeof(IfGainStateDepInfo),
                                                          typeof(ThresholdTypeDepInfo),
                                                          typeof(ThresholdLvlDepInfo),
                                                          typeof(AbsAmplitudeThresholdLvlInputBufferDepInfo),
                                                          typeof(RelAmplitudeThresholdLvlInputBufferDepInfo),
                                                          typeof(BurstSlopeThresholdDepInfo),
                                                          typeof(BurstSlopeDetectPeriodDepInfo),
                                                          typeof(PointsInResultTraceDepInfo),
                                                          typeof(NoiseFloorDepInfo),
                                                          typeof(HWVideoDecimationDepInfo),
                                                          typeof(TriggerRestartDepInfo),
                                                          typeof(InputCouplingDepInfo),
                                                          typeof(SignalInputDepInfo),
                                                          typeof(RefOscDepInfo),
                                                          typeof(ExtFreqRefDepInfo),
                                                          typeof(InternalPreampOnOffDepInfo),
                                                          typeof(InternalPreampBandDepInfo),
                                                          typeof(MicrowavePathControlDepInfo),
                                                          };

        /// <summary>
        /// The checks run in order: the preset flag, then a missing instigator, then
        /// SampleRateDepInfo, compared by simple type name. Only a change that passes all three
        /// reaches AbortAndRestart. For example, a change to Average Number outside a preset
        /// restarts the measurement. The same change during a preset is ignored, and a sample-rate
        /// change never restarts it.
        /// </summary>
        public override void Adjust()
        {
            //  Restart as soon as the measurement is no longer in Preset.
            if (m_IsPresettingFlag == true)
                return;

            if (_dependencyResolver.Instigator == null)
            {
                return;
            }

            string instig = _dependencyResolver.Instigator.Name;

            if (instig == typeof(SampleRateDepInfo).Name)
                {
                    return;
                }
  
                // Restart
                m_theMeasurement.AbortAndRestart();
        }

        //  Set m_IsPresettingFlag when in Preset
        protected void app_Presetting(Object sender, EventArgs e)
        {
            m_IsPresettingFlag = true;
        }

        //  Clear m_IsPresettingFlag when out of Preset
        protected void app_Presetted(Object sender, EventArgs e)
        {
            m_IsPresettingFlag = false;
        }

    }
}
