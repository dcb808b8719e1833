using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.ChannelPower
{
	/// <summary>
	/// Controls Dependency between Center Frequency and Carrier Freq Segment 1
	/// </summary>
	public class CarrierFrequencySegment1DepInfo : DataObjDepInfo
	{
		private IFrequencyParameter m_cfSegment1;
        private IFrequencyParameter m_cfSegment2;
        private IFrequencyParameter m_centerFreq;
        private IEnumParameter m_radioStd;

        /// <summary>
        /// Constructor
        /// </summary>
		public CarrierFrequencySegment1DepInfo(IDataDictionary data) : base((IFrequencyParameter)data.SafeGet("CarrierFreqSegment1"))
		{
            m_radioStd = data.SafeGet(("WLANRadioStd")) as IEnumParameter; 
            m_centerFreq  = data.SafeGet(("Center Frequency")) as IFrequencyParameter;
            m_cfSegment1  = data.SafeGet(("CarrierFreqSegment1")) as IFrequencyParameter;
            m_cfSegment2  = data.SafeGet(("CarrierFreqSegment2")) as IFrequencyParameter;
		}

        /// <summary>
        /// The dependency adjustment.
        /// </summary>
        public override void FirstChange()
        {
            if ((WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.a80plus80 &&
                (WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.a80plus80TestMode)
                return;

            // change cf segments if the span is odd (not allowed)
            Int64 span = ((Int64)(m_cfSegment2.Value - m_cfSegment1.Value));
            // Integer division truncates, so this holds only for an even distance; the distance is
            // first cast to Int64, which drops any fractional hertz.
            if (span / 2 * 2 != span)
            {
                // Nudges segment 1 by 1 Hz back toward its previous value, which makes the
                // distance even. For example, 5210e6 to 5210e6+1 moving down becomes 5210e6+2, so
                // the midpoint lands on a whole hertz.
                if (m_cfSegment1.Value < m_cfSegment1.PreviousValue)
                    m_cfSegment1.Value = m_cfSegment1.Value + 1.0;
                else
                    m_cfSegment1.Value = m_cfSegment1.Value - 1.0;
            }

            // Determine the distance between the cf segments
            Int64 BW = (Int64)Math.Abs(m_cfSegment2.Value - m_cfSegment1.Value);

            // Find the center frequency of the carrier freq segments
            double carrier_frequency = 0.5 * (m_cfSegment2.Value + m_cfSegment1.Value);

            // set CF to the center of the CF segments
            m_centerFreq.Value = carrier_frequency;

            // Determine if the CF dependency object needs to be updated
            if (m_centerFreq.Value > carrier_frequency)
            {
                // Runs only if the parameter coerced the midpoint written just above. Segment 1
                // then takes the coerced value, and the pair is rebuilt around it, keeping the
                // width BW.
                m_cfSegment1.Value = m_centerFreq.Value; // set value lower
                m_centerFreq.Value = m_cfSegment1.Value + 0.5 * BW;
                m_cfSegment2.Value = m_cfSegment1.Value + BW; // Set value higher
            }

            else if (m_centerFreq.Value < carrier_frequency)
            {
                // This is the mirror case for a coerced value below the midpoint: segment 2 takes
                // it, and segment 1 is placed BW below.
                m_cfSegment2.Value = m_centerFreq.Value; // set value higher
                m_centerFreq.Value = m_cfSegment2.Value - 0.5 * BW;
                m_cfSegment1.Value = m_cfSegment2.Value - BW; // set value lower
            }
        }
	}
}
