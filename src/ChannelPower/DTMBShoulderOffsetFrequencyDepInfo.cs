/*
 * Keeps the shoulder offset frequency within range while the ShoulderAtten view is selected. It is
 * declared dependent on span and view-switch changes. On its own first change it clamps the offset
 * to [MinValue, span/2]. When the span or view triggers the update, it reapplies only the span/2
 * ceiling.
 */
using System;

using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.ChannelPower
{
	public class DTMBShoulderOffsetFrequencyDepInfo : DataObjDepInfo
	{
		private const double REDUNDANCY = 0.5e6;

		private readonly IFrequencyParameter m_span;
		private readonly IFrequencyParameter m_usefulBW;
		private readonly IFrequencyParameter m_offsetFreq;
		private readonly IEnumParameter m_currentView;

		/// <summary>
		/// superior type array
		/// </summary>
		private static Type[] m_superiors = new Type[] { typeof( SpanDepInfo ), typeof( DTMBChpViewSwitchDepInfo ) };

		public DTMBShoulderOffsetFrequencyDepInfo(
			IFrequencyParameter offsetFreq,
			IFrequencyParameter span,
			IFrequencyParameter usefulBW,
			IEnumParameter currentView
		) : base( offsetFreq, m_superiors )
		{
			m_offsetFreq = offsetFreq;
			m_usefulBW = usefulBW;
			m_span = span;
			m_currentView = currentView;
		}

		public override void FirstChange()
		{
			// In other views the offset is left untouched.
			if ( ( enumViewSelectDTMB )m_currentView.Value == enumViewSelectDTMB.ShoulderAtten )
			{
				if ( m_offsetFreq.Value < m_offsetFreq.MinValue )
				{
					m_offsetFreq.Value = m_offsetFreq.MinValue;
				}
				if ( m_offsetFreq.Value > m_span.Value / 2 )
				{
					// Example: a span of 20 MHz with an offset of 12 MHz reduces the offset to 10
					// MHz.
					m_offsetFreq.Value = m_span.Value / 2;
				}
			}
		}

		/// <summary>
		/// When the span or the view is the instigator, only the span/2 upper bound is reapplied.
		/// </summary>
		public override void Adjust()
		{
			// An instigator that is not a DataObjDepInfo becomes null here, so neither type test
			// matches and nothing changes.
			DataObjDepInfo dep = _dependencyResolver.Instigator as DataObjDepInfo;
			if ( dep is SpanDepInfo || dep is DTMBChpViewSwitchDepInfo )
			{
				if ( ( enumViewSelectDTMB )m_currentView.Value == enumViewSelectDTMB.ShoulderAtten )
				{
					if ( m_offsetFreq.Value > m_span.Value / 2.0 )
					{
						m_offsetFreq.Value = m_span.Value / 2.0;
					}
				}
			}

		}
	}
}
