/*
 * Restarts the EVM measurement whenever Adjust runs for this node, whose superiors are the listed
 * setup nodes, except while the parent application is presetting. Two application events bracket
 * the preset: Presetting raises a flag and Presetted clears it, and Adjust checks that flag before
 * calling AbortAndRestart.
 */
using System;
using BriroDor.Application;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class EvmMeasurementRestartDepInfo : DependencyInfo
    {
        /// <summary>
        /// True between the application's Presetting and Presetted events; starts false.
        /// </summary>
        private bool m_IsPresettingFlag;
        private readonly MeasurementBase m_theMeasurement;

        //Available superiors
        private static Type[] m_superiors = new Type[]{
		typeof(DigitalCATVRadioStdDepInfo),
		typeof(DigitalCATVSymbolRateDepInfo),
		typeof(DigitalCATVDemodTypeDepInfo),
		typeof(AverageNumberDepInfo),
		typeof(AverageStateDepInfo),
		typeof(AverageModeDepInfo),
		typeof(MeasIntervalDepInfo),
		typeof(RRCFilterStateDepInfo),
		typeof(RRCFilterAlphaDepInfo),
		typeof(AntiAliasingFilteringFlagDepInfo),
		typeof(EvmReferenceTypeDepInfo),
		typeof(SpectrumInversionFlagDepInfo),
		typeof(LowSNRStateDepInfo),
		typeof(BERPayloadFlagDepInfo),
		typeof(BERDecodingFlagDepInfo),
		typeof(BERCountTypeDepInfo),
		typeof(BERBitsCountDepInfo),
		typeof(InterleaverLevelDepInfo),
		typeof(EqualizerOnOffStateDepInfo),
		typeof(EqualizerLengthDepInfo),
		typeof(EqualizerAdaptationConstantDepInfo),
		typeof(EqualizerHoldStateDepInfo),
		typeof(EqualizerResetStateDepInfo),
		typeof(EqualizerOutputStateDepInfo),
		typeof(PhNoiseOptDepInfo)
        };

        public EvmMeasurementRestartDepInfo(MeasurementBase aMeasurement)
            : base(m_superiors)
        {
            // The measurement must already have a ParentApplication, since both event
            // subscriptions dereference it here in the constructor.
            m_theMeasurement = aMeasurement;

            //Subscribe to the application level events Presetting and Presetted
            m_theMeasurement.ParentApplication.Presetting += new EventHandler(app_Presetting);
            m_theMeasurement.ParentApplication.Presetted += new EventHandler(app_Presetted);
        }

        public override void Adjust()
        {
            // Skipping here means settings changed during a preset start no new measurement, and
            // none is restarted when the flag later clears.
            if (m_IsPresettingFlag) //stop creating new meas
            {
                return;
            } //end if m_IsPresettingFlag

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
    }
}
