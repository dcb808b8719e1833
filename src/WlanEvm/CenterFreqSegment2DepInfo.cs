/*
 * Recomputes the center frequency when carrier segment 2 changes, mirroring the segment 1 class.
 * If the radio standard passes Utilities.IsTwo80, the center is set to the larger of the two
 * segment frequencies; otherwise it is left alone. The result depends only on the two segment
 * values, not on which one was edited.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Types;

namespace BriroDor.Measurements.WlanEvm
{
	/// <summary>
	/// Summary description for CenterFreqSegment2DepInfo.
	/// </summary>

	public class CenterFreqSegment2DepInfo : DataObjDepInfo
	{
		private IFrequencyParameter m_cfSegment1;
		private IFrequencyParameter m_cfSegment2;
		private IFrequencyParameter m_centerFreq;
		private IEnumParameter m_radioStd;

		public CenterFreqSegment2DepInfo(IDataDictionary dd)
			: base( dd.SafeGet<IFrequencyParameter>("CarrierFreqSegment2"), dd)
		{
			m_radioStd = _data.SafeGet("WLANRadioStd") as IEnumParameter;
			m_centerFreq = _data.SafeGet("Center Frequency") as IFrequencyParameter;
			m_cfSegment1 = _data.SafeGet("CarrierFreqSegment1") as IFrequencyParameter;
			m_cfSegment2 = _data.SafeGet("CarrierFreqSegment2") as IFrequencyParameter;
		}

		public override void FirstChange()
		{
			base.FirstChange();

			AjustCF();
		}

		private void AjustCF()
		{
			if ( !Utilities.IsTwo80(m_radioStd) )
				return;

			// Example: segment 1 at 300 and segment 2 lowered to 200 gives a center of 300, so the
			// center follows segment 1 from then on.
			m_centerFreq.Value = Math.Max(m_cfSegment1.Value, m_cfSegment2.Value);
		}
	}
}
