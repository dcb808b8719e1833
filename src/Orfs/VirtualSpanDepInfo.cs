/*
 * Derives the virtual span from the swept span widened by the center-frequency offset on both
 * sides. FirstChange does nothing.
 */
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Orfs;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Orfs
{
	public class VirtualSpanDepInfo : global::Common.DR.DataObjDepInfo
	{
		public VirtualSpanDepInfo(string name,
              IFrequencyParameter virtualSpan,
              IFrequencyParameter sweptSpan,
		          IFrequencyParameter centerFrequencyOffset,
		          string[] superiors)
			: base(virtualSpan, superiors, name)
		{
			m_virtualSpan = virtualSpan;
			m_sweptSpan = sweptSpan;
			m_centerFrequencyOffset = centerFrequencyOffset;
		}

		public override void FirstChange() { }

		public override void Adjust()
		{
			// Example: swept span 3.6 MHz and offset 1 MHz give 3.6e6 + 2.0e6 = 5.6e6.
			m_virtualSpan.Value = m_sweptSpan.Value + 2.0 * m_centerFrequencyOffset.Value;
		}

		private IFrequencyParameter m_virtualSpan;
		private IFrequencyParameter m_sweptSpan;
		private IFrequencyParameter m_centerFrequencyOffset;
	}
}
