/*
 * Sets the channel power span for WLAN. In the 80+80 and 80+80 test mode standards, the span
 * covers the gap between the two carrier frequency segments plus the integration bandwidth plus a
 * fixed 40 MHz margin. For every other standard, the base ChpSpanDepInfo adjustment runs instead.
 * Adjust does nothing unless the dependency resolver reports an instigator.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.ChannelPower
{
	/// <summary>
	/// Dependency info for control of ChannelPower span in WLAN measurment
	/// </summary>
	public class WlanChpSpanDepInfo : ChpSpanDepInfo
	{
		private IFrequencyParameter m_span;
        private IFrequencyParameter m_cfSegment1;
        private IFrequencyParameter m_cfSegment2;
        private IFrequencyParameter m_integBw;
        private IEnumParameter      m_radioStd;
        private const double        m_margin = 40.0E6;
        /// <summary>
        /// The array is static so it can be handed to the base constructor, where instance fields
        /// are not yet usable. It lists the dependency infos this span depends on.
        /// </summary>
        private static Type[] m_superiors = new Type[]{typeof(CenterFreqDepInfo),
                               typeof(IntegBWDepInfo),typeof(CarrierFrequencySegment1DepInfo),
                               typeof(CarrierFrequencySegment2DepInfo),typeof(RadioStandardDepInfo)};
        
		/// <summary>
		/// Constructor
		/// </summary>
        public WlanChpSpanDepInfo(IDataDictionary data) :
        base(data, m_superiors)
        {
			m_span       = data.SafeGet(("Span")) as IFrequencyParameter;
            m_radioStd   = data.SafeGet(("WLANRadioStd")) as IEnumParameter; 
            m_cfSegment1 = data.SafeGet(("CarrierFreqSegment1")) as IFrequencyParameter;
            m_cfSegment2 = data.SafeGet(("CarrierFreqSegment2"))as IFrequencyParameter;
            m_integBw    = data.SafeGet(("Integ BW")) as IFrequencyParameter;
        }

		/// <summary>
		/// Overrides the default ChpSpanDepInfo to autoSet Span depending on 80+80Plus standard
		/// </summary>
		public override void Adjust()
		{
            if (_dependencyResolver.Instigator != null)
            {

                if ((WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.a80plus80 &&
                    (WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.a80plus80TestMode)
                {
                    base.Adjust();
                }
                else
                {
                    // Abs makes the segment order irrelevant. For example, segments at 5.21 GHz
                    // and 5.53 GHz with an 80 MHz integration bandwidth give a span of 320 + 80 +
                    // 40 = 440 MHz.
                    double seperation = Math.Abs(m_cfSegment2.Value - m_cfSegment1.Value);

                    // set span
                    m_span.Value = seperation + m_integBw.Value + m_margin;
                }
            }
		}
	}
}
