/*
 * Keeps the center frequency tied to the two carrier segment frequencies. When the center
 * frequency parameter changes and the radio standard passes Utilities.IsTwo80, the value just set
 * is overwritten with the larger of segment 1 and segment 2. For any other standard the changed
 * value stands.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;

namespace BriroDor.Measurements.WlanEvm
{

	public class CenterFreqDepInfo : DataObjDepInfo
	{
		private IFrequencyParameter m_cfSegment1;
		private IFrequencyParameter m_cfSegment2;
		private IFrequencyParameter m_centerFreq;
		private IEnumParameter m_radioStd;
		private IMessageService m_messageService;

		public CenterFreqDepInfo(IDataDictionary dd)
			:base(dd.SafeGet<IParameter>("Center Frequency"), dd )
		{
			m_radioStd = _data.SafeGet("WLANRadioStd") as IEnumParameter;
			m_centerFreq = _data.SafeGet("Center Frequency") as IFrequencyParameter;
			m_cfSegment1 = _data.SafeGet("CarrierFreqSegment1") as IFrequencyParameter;
			m_cfSegment2 = _data.SafeGet("CarrierFreqSegment2") as IFrequencyParameter;
			m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
		}

		public override void FirstChange()
		{
			base.FirstChange();

			if (!Utilities.IsTwo80(m_radioStd))
				return;

			// Example: segments of 5,210,000,000 and 5,530,000,000 give a center of 5,530,000,000,
			// whatever center value was entered.
			m_centerFreq.Value = Math.Max(m_cfSegment1.Value, m_cfSegment2.Value);
		}
	}
}
