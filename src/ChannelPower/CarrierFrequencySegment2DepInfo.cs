using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.ChannelPower
{
	/// <summary>
	/// Dependency between Carrier Freq Seg 2, Carrier Freq Seg 1, and Center Frequency
	/// </summary>
	public class CarrierFrequencySegment2DepInfo : DataObjDepInfo
	{
		private IFrequencyParameter m_cfSegment1;
        private IFrequencyParameter m_cfSegment2;
        private IFrequencyParameter m_centerFreq;
        private IEnumParameter m_radioStd;

        /// <summary>
        /// Constructor
        /// </summary>
		public CarrierFrequencySegment2DepInfo(IDataDictionary data) : base((IFrequencyParameter)data.SafeGet("CarrierFreqSegment2"))
		{
            m_radioStd    = data.SafeGet(("WLANRadioStd")) as IEnumParameter; 
            m_centerFreq  = data.SafeGet(("Center Frequency")) as IFrequencyParameter;
            m_cfSegment1  = data.SafeGet(("CarrierFreqSegment1")) as IFrequencyParameter;
            m_cfSegment2  = data.SafeGet(("CarrierFreqSegment2")) as IFrequencyParameter;
		}

        /// <summary>
        /// Dependency Adjustment
        /// </summary>
        public override void FirstChange()
        {
            if ((WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.a80plus80 &&
                (WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.a80plus80TestMode)
                return;

            // change cf segments if the span is odd (not allowed)
            Int64 span = ((Int64)(m_cfSegment2.Value - m_cfSegment1.Value));
            // Even distances pass unchanged. An odd distance, including a negative odd one, fails
            // this test because division truncates toward zero.
            if (span / 2 * 2 != span)
            {
                // Moves segment 2 by 1 Hz back toward its previous value so that the distance
                // becomes even and the midpoint is a whole hertz. For example, a distance of
                // 160e6+1 becomes 160e6.
                if (m_cfSegment2.Value < m_cfSegment2.PreviousValue)
                    m_cfSegment2.Value = m_cfSegment2.Value + 1.0;
                else
                    m_cfSegment2.Value = m_cfSegment2.Value - 1.0;
            }

            // Determine the distance between the cf segments
            Int64 BW = (Int64)Math.Abs(m_cfSegment2.Value - m_cfSegment1.Value);

            // Find the center frequency of the carrier freq segments
            double carrier_frequency = .5 * (m_cfSegment2.Value + m_cfSegment1.Value);

            // set CF to the center of the CF segments
            m_centerFreq.Value = carrier_frequency;

            // Determine if the CF dependency object needs to be updated
            if (m_centerFreq.Value > carrier_frequency)
            {
                // Runs only when the center frequency did not keep the midpoint written above. The
                // segments are then rebuilt from the coerced value, with the width BW kept.
                m_cfSegment1.Value = m_centerFreq.Value; // set value lower
                m_centerFreq.Value = m_cfSegment1.Value + .5 * BW;
                m_cfSegment2.Value = m_cfSegment1.Value + BW; // Set value higher
            }

            else if (m_centerFreq.Value < carrier_frequency)
            {
                // This mirrors the case above for a coerced value below the midpoint.
                m_cfSegment2.Value = m_centerFreq.Value; // set value higher
                m_centerFreq.Value = m_cfSegment2.Value - .5 * BW;
                m_cfSegment1.Value = m_cfSegment2.Value - BW; // set value lower
            }
        }
	}
}
