/*
 * Aborts and restarts the measurement when any of a long list of PvT settings is resolved, ranging
 * from frequency, averaging and input settings to TDD, PRACH and NB-IoT parameters. It wraps no
 * parameter of its own and reacts only through its superiors. Restarts are suppressed between the
 * application's Presetting and Presetted events, when there is no instigator, and when the
 * instigator is the sample rate node.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.Types;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.LtePvT
{
    public class PvTRestartDepInfo : global::Common.DR.DependencyInfo
    {
        #region Constructors

        public PvTRestartDepInfo(MeasurementBase aMeasurement)
            : base(m_superiors)
        {
            m_theMeasurement = aMeasurement;
            // The two handlers bracket a preset with a flag, so the many parameter changes a
            // preset makes do not each restart the measurement.
            m_theMeasurement.ParentApplication.Presetting += new EventHandler(app_Presetting);
            m_theMeasurement.ParentApplication.Presetted += new EventHandler(app_Presetted);
        }

        public override void Adjust()
        {
            if (m_IsPresettingFlag)
                return;
            if (_dependencyResolver.Instigator == null)
                return;
            string iName = _dependencyResolver.Instigator.Name;
            // Sample rate changes are matched by the instigator's Name and excluded here, so
            // updating PVT_SampleRate does not restart the measurement through this node.
            if (iName == typeof(SampleRateDepInfo).Name )
                return;
            // For example, changing Center Frequency outside a preset makes CenterFrequencyDepInfo
            // the instigator, which passes all three checks above and reaches AbortAndRestart.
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

        static Type[] m_superiors = {
                                        typeof(CenterFrequencyDepInfo),
                                        typeof(AvgTypeDepInfo),
                                        typeof(AvgStateDepInfo),
                                        typeof(AvgNumberDepInfo),
                                        typeof(AvgModeDepInfo),
                                        typeof(PointsInResultTraceDepInfo),
                                        typeof(NoiseFloorDepInfo),
                                        typeof(TriggerRestartDepInfo),
                                        typeof(InputCouplingDepInfo),
                                        typeof(SignalInputDepInfo),
                                        typeof(RefOscDepInfo),
                                        typeof(ExtFreqRefDepInfo),
                                        typeof(InfoBWDepInfo),
                                        typeof(InfoBWTypeDepInfo),
                                        typeof(PreAdcFilterBwDepInfo),
                                        typeof(PreAdcFilterOnOffDepInfo),
                                        typeof(IfGainAutoManDepInfo),
                                        typeof(IfGainStateDepInfo),
                                        typeof(MicrowavePathControlDepInfo),
                                        typeof(TddlteUlDlAllocationDepInfo),
                                        typeof(TddltePredefCpLengthDepInfo),
                                        typeof(TddlteLinkDirectionDepInfo_IQ),
                                        typeof(LteAnalysisTimeSlotDepInfo),
                                        typeof(LtePrachFormatDepInfo),
                                        typeof(LteMeasureIntervalDepInfo),
                                        typeof(RampTimeLengthDepInfo),
                                        typeof(LtePvtNbIotSubcarrierSpacingDepInfo)
                                    };
        #endregion
        #region Private Variables
        /// <summary>
        /// This flag is set by app_Presetting and cleared by app_Presetted; if Presetting were
        /// raised without a matching Presetted, restarts would stay suppressed.
        /// </summary>
        bool m_IsPresettingFlag;
        readonly MeasurementBase m_theMeasurement;
        #endregion
    }
}
