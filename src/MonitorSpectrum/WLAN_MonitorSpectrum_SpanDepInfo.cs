/*
 * Resets the span whenever the WLAN radio standard is adjusted. The radio-standard node is its
 * superior, so it runs after that node. Each adjust looks up a span default for the current
 * standard in a fixed chain of comparisons. It then overwrites the current span with that default,
 * so a span set by the user is replaced on every run.
 */
using System;

using BriroDor.Application;
using BriroDor.Measurements;
using BriroDor.Utils;
using Common.DR;

namespace BriroDor.Measurements.MonitorSpectrum
{
	public class WLAN_MonitorSpectrum_SpanDepInfo : SADepInfo
	{
		public WLAN_MonitorSpectrum_SpanDepInfo (BriroDor.InstInterfaces.IDataDictionary data) :
			base (m_superiors)
		{
			m_span = data.SafeGet<Keysight.SA.Data.IFrequencyParameter> ("Span");
			m_radioStd = data.SafeGet<Keysight.SA.Data.IEnumParameter> ("WLANRadioStd");
		}
		#region IDependencyInfo Members

		public override void Adjust ()
		{
			base.Adjust ();
			AdjustSpan ();
		}

		/// <summary>
		/// The comparisons are checked in order, and the first match sets the default: ax
		/// 20/40/80/160 MHz give 1.25e6/2.5e6/5e6/1e7; ac 20 gives 5e7; ac 80 gives 1e8; ac 160
		/// gives 2e8. Any standard that is not listed falls back to 25e6.
		/// </summary>
		private void AdjustSpan ()
		{
			if ((Types.WLANRadioStandard)m_radioStd.Value == Types.WLANRadioStandard.IEEE80211ax20MHz) {
				m_span.DefaultValue = 1.25E+6;
			}
			else if ((Types.WLANRadioStandard)m_radioStd.Value == Types.WLANRadioStandard.IEEE80211ax40MHz) {
				m_span.DefaultValue = 2.5E+6;
			}
			else if ((Types.WLANRadioStandard)m_radioStd.Value == Types.WLANRadioStandard.IEEE80211ax80MHz) {
				m_span.DefaultValue = 5E+6;
			}
			else if ((Types.WLANRadioStandard)m_radioStd.Value == Types.WLANRadioStandard.IEEE80211ax160MHz) {
				m_span.DefaultValue = 1E+7;
			}
			else if ((Types.WLANRadioStandard)m_radioStd.Value == Types.WLANRadioStandard.IEEE80211ax80Plus80MHz) {
				m_span.DefaultValue = 2E+7;
			}
			else if ((Types.WLANRadioStandard)m_radioStd.Value == Types.WLANRadioStandard.IEEE80211ac20MHz ||
				(Types.WLANRadioStandard)m_radioStd.Value == Types.WLANRadioStandard.IEEE80211ax20MHzDu ||
				(Types.WLANRadioStandard)m_radioStd.Value == Types.WLANRadioStandard.IEEE802116p20MHz)
			{
				m_span.DefaultValue = 5E+7;
			}
			else if ((Types.WLANRadioStandard)m_radioStd.Value == Types.WLANRadioStandard.IEEE80211ac40MHz ||
				(Types.WLANRadioStandard)m_radioStd.Value == Types.WLANRadioStandard.IEEE80211ac80MHz ||
				(Types.WLANRadioStandard)m_radioStd.Value == Types.WLANRadioStandard.IEEE80211ax40MHzDu ||
				(Types.WLANRadioStandard)m_radioStd.Value == Types.WLANRadioStandard.IEEE80211ax80MHzDu)
			{
				m_span.DefaultValue = 1E+8;
			}
			else if ((Types.WLANRadioStandard)m_radioStd.Value == Types.WLANRadioStandard.IEEE80211ac160MHz ||
				(Types.WLANRadioStandard)m_radioStd.Value == Types.WLANRadioStandard.IEEE80211ax160MHzDu)
			{
				m_span.DefaultValue = 2E+8;
			}
			else if ((Types.WLANRadioStandard)m_radioStd.Value == Types.WLANRadioStandard.IEEE80211ax10MHz)
			{
				m_span.DefaultValue = 1.25E+7;
			}
			else if ((Types.WLANRadioStandard)m_radioStd.Value == Types.WLANRadioStandard.IEEE80211ax5MHz)
			{
				m_span.DefaultValue = 6.25E+6;
			}
			else {
				m_span.DefaultValue = 25E+6;
			}
			// The value is forced to the new default, so the span always follows the radio
			// standard after an adjust.
			m_span.Value = m_span.DefaultValue;
		}

		#endregion

		/// <summary>
		/// The radio-standard node is the only superior, so only that node triggers this span
		/// update.
		/// </summary>
		private static Type[] m_superiors = new Type[] { 
			typeof (WlanModeSetupRadioStdDepInfo)
		};
		private Keysight.SA.Data.IFrequencyParameter m_span;
		private Keysight.SA.Data.IEnumParameter m_radioStd;
	}
}
