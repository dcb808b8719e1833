/*
 * Keeps Span a whole, odd number of MHz and resets it when Geography changes. FirstChange only
 * rounds the current span, while Adjust first picks a span from the geography.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.AcpMeasurement
{
    public class SpanDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter m_Span;
        private IEnumParameter m_Geography;
		private IMessageService m_messageService;

        private static System.Type[] sups = new System.Type[] { typeof(BTGeographyDepInfo) };

		public SpanDepInfo(IDataDictionary dd, IMessageService messageService)
			: base((IParameter)dd["Span"], dd, sups)
		{
			m_messageService = messageService;
			m_Span = _data.SafeGet<IFrequencyParameter>("Span");
			m_Geography = _data["Geography"] as IEnumParameter;
		}

		public override void FirstChange()
		{
			base.FirstChange();
			AdjustSpanToOddMHz();
		}

        public override void Adjust()
        {
			base.Adjust();

			// Without an instigator, the adjustment stops after the base step and the span is left
			// unchanged.
			if (_dependencyResolver.Instigator == null)
			{
				return;
			}
			
			// The Others geography uses a 23 MHz span; every other geography uses Max_Span, which
			// is 79 MHz.
			if ((int)(BtModeStateFactory.Geography)m_Geography.Value == (int)BtModeStateFactory.Geography.Others)
			{
				m_Span.Value = 23e6;
            }
            else
            {
				m_Span.Value = Constants.Max_Span;
			}

			AdjustSpanToOddMHz();
        }

		/// <summary>
		/// Truncates the span to whole MHz and bumps an even result up by one, posting an advisory
		/// whenever the value changes. For example, 24.5 MHz becomes 25 MHz, 23.5 MHz becomes 23
		/// MHz, 24 MHz becomes 25 MHz, and 23 MHz is kept without a message.
		/// </summary>
		private void AdjustSpanToOddMHz()
		{
			double span1 = m_Span.Value/Constants.INTEGRATION_SPAN;
			int span2 = (int)span1;

			if (span1 - span2 != 0)
			{	
				m_messageService.PostAdvisoryMsg("Span has to be odd MHz");
				if (span2 % 2 == 0)
				{
					span2++;
				} 
			} 
			else if (span2 % 2 == 0)
			{
				m_messageService.PostAdvisoryMsg("Span has to be odd MHz");
				span2++;
			}

			m_Span.Value = span2 * Constants.INTEGRATION_SPAN;
		}

    }
}
