using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.ChannelPower
{
	/// <summary>
	/// Centers the Center Frequency between CF segments 1 and 2 while in 80+80 mode
	/// </summary>
	public class WlanCenterFrequencyDepInfo : CenterFreqDepInfo
	{
        private IEnumParameter m_radioStd;
        private IFrequencyParameter m_cfSegment1;
        private IFrequencyParameter m_cfSegment2;
        private IFrequencyParameter m_centerFreq;

		/// <summary>
		/// Only used for default Wlan CF dependency
		/// </summary>
        public WlanCenterFrequencyDepInfo(IDataDictionary data)
            : base(data)
        {
			// The name is taken from the base type, not this subclass, so this object stands in
			// for the default center frequency dependency.
			_name             = typeof(CenterFreqDepInfo).Name;
            m_cfSegment1      = data.SafeGet(("CarrierFreqSegment1")) as IFrequencyParameter;
            m_cfSegment2      = data.SafeGet(("CarrierFreqSegment2"))as IFrequencyParameter;
            m_radioStd = data.SafeGet(("WLANRadioStd")) as IEnumParameter;
            m_centerFreq = data.SafeGet(("Center Frequency")) as IFrequencyParameter;
        }

        /// <summary>
        /// The dependency adjustment.
        /// </summary>
		public override void FirstChange()
		{
            // Any standard other than the two 80+80 variants keeps the base behavior; in 80+80
            // mode the center is derived from the segments instead.
            if ((WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.a80plus80 &&
                (WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.a80plus80TestMode)
            {
                base.FirstChange();
            }
            else
            {
                // centered in the middle of the CF segments
                m_centerFreq.Value = (m_cfSegment1.Value + m_cfSegment2.Value) / 2;
            }
		}
	}
}
