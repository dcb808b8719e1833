/*
 * Restarts the measurement whenever any of a long list of setup dependencies adjusts, except while
 * the parent application is presetting. The constructor subscribes to the application's Presetting
 * and Presetted events. These raise and lower a flag that Adjust checks before calling
 * AbortAndRestart, so changes made during a preset trigger no restarts.
 */
using System;

using Common.DR;

namespace BriroDor.Measurements.ISDBTEvmMeasurement
{
    public class EVMRestartDepInfo : DependencyInfo
    {
        #region Constructors
        /// <summary>
        /// The measurement must already have a ParentApplication, because its events are subscribed
        /// to here.
        /// </summary>
        public EVMRestartDepInfo(BriroDor.Application.MeasurementBase aMeasurement)
            : base(m_superiors)
        {
            m_theMeasurement = aMeasurement;

            m_theMeasurement.ParentApplication.Presetting += new EventHandler(app_Presetting);
            m_theMeasurement.ParentApplication.Presetted += new EventHandler(app_Presetted);
        }

        public override void Adjust()
        {
            // The flag starts false, so adjustments that come before any preset event do restart
            // the measurement.
            if (m_IsPresettingFlag)
            {
                return;
            }

            m_theMeasurement.AbortAndRestart();
        }
        #endregion

        #region Variables
        /// <summary>
        /// Adjust runs when any of these superiors changes. Several of them, such as
        /// ClockRateDepInfo and EVMRefDepInfo, define no Adjust of their own and only carry a
        /// parameter.
        /// </summary>
        private static readonly Type[] m_superiors = new Type[]
        {
            typeof(ISDBTRadioStdDepInfo),
            typeof(ModeDepInfo),
            typeof(FFTSizeDepInfo),
            typeof(GIDepInfo),
            typeof(PartialReceptionDepInfo),
            typeof(LASegCountDepInfo),
            typeof(LAModTypeDepInfo),
            typeof(LBSegCountDepInfo),
            typeof(LBModTypeDepInfo),
            typeof(LCModTypeDepInfo),
            typeof(LAModTypeTsbDepInfo),
            typeof(LBSegCountTsbDepInfo),
            typeof(LBModTypeTsbDepInfo),
            typeof(SegConfigVDepInfo),
            typeof(CenterSubChanDepInfo),
            typeof(SuperSegNumDepInfo),
            typeof(TypeANumDepInfo),
            typeof(SuperSegTypeVDepInfo),
            typeof(SegNumPerSuperSegVDepInfo),
            typeof(CtrSubChannelVDepInfo),
            typeof(CtrFreqDiffVDepInfo),
            typeof(SegNumPerLayerVDepInfo),
            typeof(ModPerLayerVDepInfo),
            typeof(PartialReceptionVDepInfo),
            typeof(ModPerSegVDepInfo),
            typeof(EVMTMCCDepInfo),
            typeof(EVMRefDepInfo),
            typeof(MirrorSpecFlagDepInfo),
            typeof(OutofBandFilteringDepInfo),
            typeof(EqualizationFlagDepInfo),
            typeof(ClockRateDepInfo),
            typeof(FFTStartPosDepInfo),
            typeof(NumDemodSymbolsDepInfo),
            typeof(PhNoiseOptDepInfo),
        };
        #endregion

        #region Methods

        protected void app_Presetting(object sender, EventArgs e)
        {
            m_IsPresettingFlag = true;
        }

        protected void app_Presetted(object sender, EventArgs e)
        {
            m_IsPresettingFlag = false;
        }
        #endregion

        #region Member Variables
        /// <summary>
        /// True only between the Presetting and Presetted events.
        /// </summary>
        private bool m_IsPresettingFlag;
        readonly BriroDor.Application.MeasurementBase m_theMeasurement;
        #endregion
    }

}
