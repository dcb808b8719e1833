/*
 * Hooks the source parameters to handlers that keep the measurement in step. Changing the
 * preference or auto load can copy the SNS table into the measurement ENR table. The
 * cold-temperature mode control is enabled only for an attached Smart source, and most changes
 * restart the measurement. ConnectEvents adds new subscriptions on each call.
 */
using System;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;

using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
using BriroDor.Instrument;
using BriroDor.Types;

using Agilent.TMFramework;

using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.GpsaTypes;
using BriroDor.Vsa.Assets;
using BriroDor.PlatformDatabase;

namespace BriroDor.Measurements.NoiseFigure
{
	public partial class NoiseFigureSNS
	{
		public void ConnectEvents()
		{
			m_NoiseSourcePreference.ValueChanged += new EventHandler(EventHandleNoiseSourcePreferenceChanged);
			m_AutoLoadENR.ValueChanged += new EventHandler(EventHandleAutoLoadENRChanged);
			m_SNSTColdMode.ValueChanged += new EventHandler(EventHandleSNSTColdModeChanged);
			m_SNSAttached.ValueChanged += new EventHandler(EventHandleSNSAttachedValueChanged);
		}
		/// <summary>
		/// Always restarts the measurement, after first copying the table when the conditions allow
		/// and updating whether cold-temperature mode can be used.
		/// </summary>
		void EventHandleNoiseSourcePreferenceChanged(object sender, EventArgs e)
		{
			if (((NoiseFigureEnums.NFNoiseSourceType)m_NoiseSourcePreference.Value == NoiseFigureEnums.NFNoiseSourceType.Smart) &&
				m_SNSAttached.Value && m_SNSReady &&
				(m_AutoLoadENR.Value == OnOffValue.On))
			{
				m_ENR.GetMeasENRFromSNS();
			}

			// Show/hide T cold mode
			if (m_SNSAttached.Value && (NoiseFigureEnums.NFNoiseSourceType)m_NoiseSourcePreference.Value == NoiseFigureEnums.NFNoiseSourceType.Smart)
			{
				m_SNSTColdMode.Enabled = true;
			}
			else
			{
				m_SNSTColdMode.Enabled = false;
			}
			m_NoiseFigureMeasurement.NFAbortAndRestart(true);
		}
		void EventHandleSNSAttachedValueChanged(object sender, EventArgs e)
		{
			// Show/hide T cold mode
			if (m_SNSAttached.Value && (NoiseFigureEnums.NFNoiseSourceType)m_NoiseSourcePreference.Value == NoiseFigureEnums.NFNoiseSourceType.Smart)
			{
				m_SNSTColdMode.Enabled = true;
			}
			else
			{
				m_SNSTColdMode.Enabled = false;
			}
		}
		/// <summary>
		/// Restarts only when the copy happens, so turning auto load Off does nothing here.
		/// </summary>
		void EventHandleAutoLoadENRChanged(object sender, EventArgs e)
		{
			if (((NoiseFigureEnums.NFNoiseSourceType)m_NoiseSourcePreference.Value == NoiseFigureEnums.NFNoiseSourceType.Smart) &&
				m_SNSAttached.Value && m_SNSReady &&
				(m_AutoLoadENR.Value == OnOffValue.On))
			{ 
				m_ENR.GetMeasENRFromSNS();
				m_NoiseFigureMeasurement.NFAbortAndRestart(true);
			}
		}
		/// <summary>
		/// With no source attached, IsTColdFromSNSReady is false anyway, so the change triggers no
		/// restart.
		/// </summary>
		void EventHandleSNSTColdModeChanged(object sender, EventArgs e)
		{
			if (m_SNSAttached.Value)
			{
				m_NoiseFigureMeasurement.NFAbortAndRestart(true);
			}
		}
	}
}
