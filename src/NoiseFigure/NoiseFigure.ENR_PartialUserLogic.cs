/*
 * Wires the ENR parameters to the measurement: any change to either table restarts it, spot
 * settings restart it only in spot mode, and attaching a smart source can switch to the common
 * table. UpdateMeasEnrState grades the measurement table against the measured frequency range and
 * sets the ENR state parameter and the calibration status bit. ConnectEvents needs the parameters
 * fetched by InitializeObjects, and each call adds another subscription.
 */
using System;
using System.Linq;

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
using System.Diagnostics.CodeAnalysis;

namespace BriroDor.Measurements.NoiseFigure
{
	public partial class NoiseFigureENR
	{
		public void ConnectEvents()
		{
			m_MeasENRFrequencies.ValueChanged += EventHandlerAbortAndRestart;
			m_MeasENRValues.ValueChanged += EventHandlerAbortAndRestart;
			m_CalENRFrequencies.ValueChanged += EventHandlerAbortAndRestart;
			m_CalENRValues.ValueChanged += EventHandlerAbortAndRestart;
			m_SpotENR.ValueChanged += EventHandleSpot;
			m_SpotTHot.ValueChanged += EventHandleSpot;
			m_SpotENRMode.ValueChanged += EventHandleSpot;
			m_SNSAttached.ValueChanged += SNSAttachedValueChanged;
		}
		/// <summary>
		/// Switches to the common table only when a source is attached, the preference is Smart and
		/// auto load is On; it never switches back. NoiseFigureSNS subscribes to the same parameter
		/// separately.
		/// </summary>
		void SNSAttachedValueChanged(object sender, EventArgs e)
		{
			if (m_SNSAttached.Value && !m_UseCommonENRTable.Value &&
				(NoiseFigureEnums.NFNoiseSourceType)m_NoiseSourcePreference.Value == NoiseFigureEnums.NFNoiseSourceType.Smart &&
				m_AutoLoadEnr.Value == OnOffValue.On)
				m_UseCommonENRTable.Value = true;
		}
		private void EventHandlerAbortAndRestart(object sender, EventArgs e)
		{
			m_NoiseFigureMeasurement.NFAbortAndRestart(true);
		}
		void EventHandleSpot(object sender, EventArgs e)
		{
			if ((NoiseFigureEnums.ENRMode)m_ENRMode.Value == NoiseFigureEnums.ENRMode.Spot)
			{
				m_NoiseFigureMeasurement.NFAbortAndRestart(true);
			}
		}

		/// <summary>
		/// Spot mode always gives Ideal and clears the calibration bit. An empty measurement list
		/// gives Invalid and leaves the bit as it was. Otherwise only the measurement table is
		/// used, whatever UseCommonENRTable says.
		/// </summary>
		public void UpdateMeasEnrState()
		{
			if ((NoiseFigureEnums.ENRMode)m_ENRMode.Value == NoiseFigureEnums.ENRMode.Spot)
			{
				m_EnrState.Value = NoiseFigureEnums.ENRStatus.Ideal;
				m_messageService.ClearStatusBit(StatusQuestionableIntegrityUncal.Calibration);
			}
			else if ( 
				(m_MeasENRFrequencies.Value.ToArray().Length == 0) ||
				(m_MeasENRValues.Value.ToArray().Length == 0) )
			{
				m_EnrState.Value = NoiseFigureEnums.ENRStatus.Invalid;
			}
			else
			{
				double enrMin, enrMax;
				double[] enrFreqArray = (double[])m_MeasENRFrequencies.Value.ToArray();
				// Takes the first and last frequencies as the table's span, which assumes the list
				// is in ascending order.
				enrMin = enrFreqArray[0];
				enrMax = enrFreqArray[enrFreqArray.Length - 1];

				// get measurement frequencies
				double freqStart = NoiseFigureFunctions.GetRFStartFrequency(m_Data);
				double freqStop = NoiseFigureFunctions.GetRFStopFrequency(m_Data);
				// Prevent inverted starting and ending frequencies in fixed frequency mode
				if (freqStart > freqStop)
				{
					double temp = freqStop;
					freqStop = freqStart;
					freqStart = temp;
				}
				NoiseFigureEnums.FreqMode frequencyMode = m_Data.SafeGetValue<NoiseFigureEnums.FreqMode>(NameStrings.FrequencyMode);
				if (frequencyMode == NoiseFigureEnums.FreqMode.Fixed)
				{
					// Fixed Frequency Mode
					freqStart = freqStop = NoiseFigureFunctions.GetRFFixedFrequency(m_Data);
				}

				// For example, a 10 MHz to 18 GHz table covers a 100 MHz to 1 GHz sweep and gives
				// Ideal. A 5 MHz start falls outside the table and gives the interpolated state,
				// and the status bit is then set only when SuppressStatusMessages is false.
				if (freqStart >= enrMin && freqStop <= enrMax)
				{
					// It's ideal ENR if the extreme of source frequencies is covered
					m_EnrState.Value = NoiseFigureEnums.ENRStatus.Ideal;
					m_messageService.ClearStatusBit(StatusQuestionableIntegrityUncal.Calibration);
				}
				else
				{
					// Interpolated ENR in the case of boundary-crossing
					m_EnrState.Value = NoiseFigureEnums.ENRStatus.Interporlated;
					IBooleanParameter showMessage = m_Data.SafeGet<IBooleanParameter>(NameStrings.SuppressStatusMessages);
					if(!showMessage.Value)
						m_messageService.SetStatusBit(StatusQuestionableIntegrityUncal.Calibration, NoiseFigureResources.ENRTableExtrapolated);
				}
			}
		}
	}
}
