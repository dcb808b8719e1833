/*
 * Bounds the span with a maximum derived from the meters RBW and a fixed 1 kHz minimum. When the
 * center frequency step state is on, the step is kept at one tenth of the span. Application
 * Presetting and Presetted events toggle a flag, and while it is set Adjust restores the span to
 * its default. MetersRBWDepInfo is named as the superior, so RBW changes reach this node.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    public class SpanDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The meters RBW parameter
        /// </summary>
        private IFrequencyParameter m_metersRBW;
        /// <summary>
        /// The span parameter
        /// </summary>
        private IFrequencyParameter m_span;

        /// <summary>
        /// The centerfrequencystep parameter
        /// </summary>
        private IFrequencyParameter m_CFStep;
        /// <summary>
        /// The centerfrequencysteptstate parameter
        /// </summary>
        private IBooleanParameter m_CFStepState;

        /// <summary>
        /// True from the application's Presetting event until its Presetted event.
        /// </summary>
        private bool m_IsPresettingFlag;


        public SpanDepInfo(IDataDictionary data, MonitorSpectrumMeasurement aMeasurement, EventConnectionManager eventsManager) : base(data.SafeGet<IFrequencyParameter>(NameStrings.Span), data, m_superiors)
        {
            m_metersRBW = data.SafeGet<IFrequencyParameter>("Resolution Band Width");
            m_span = data.SafeGet<IFrequencyParameter>(NameStrings.Span);
            m_CFStep = data.SafeGet<IFrequencyParameter>("Center Frequency Step");
            m_CFStepState = data.SafeGet<IBooleanParameter>("Center Frequency Step State");

            eventsManager.Add(aMeasurement.ParentApplication, app_Presetting, "Presetting");
            eventsManager.Add(aMeasurement.ParentApplication, app_Presetted, "Presetted");
        }

        public override void FirstChange()
        {
            base.FirstChange();
            if (m_CFStepState.Value)
            {
                // For example, a span of 1 MHz gives a step of 100 kHz.
                m_CFStep.Value = m_span.Value / 10;
            }
        }

        public override void Adjust()
        {
            // The maximum is recomputed from the current meters RBW on every pass.
            m_span.MaxValue = EmiMonSpecUtilites.GetMaxSpanForMetersRbw(m_metersRBW.Value);
            m_span.MinValue = 1e3;
            // Span can be greater than Max
            if (m_span.Value > m_span.MaxValue)
            {
                // A span over the limit is cut down to the maximum; for example, with a maximum of
                // 5 MHz a 10 MHz span becomes 5 MHz.
                m_span.Value = m_span.MaxValue;
            }
            if (m_IsPresettingFlag)
            {
                // This runs after the clamp, so during a preset the default replaces any clamped
                // value.
                m_span.Value = m_span.DefaultValue;
            }
        }

        protected void app_Presetting(object sender, EventArgs e)
        {
            m_IsPresettingFlag = true;
        }

        protected void app_Presetted(object sender, EventArgs e)
        {
            m_IsPresettingFlag = false;
        }

        static private Type[] m_superiors = new Type[] { typeof(MetersRBWDepInfo) };
    }
}
