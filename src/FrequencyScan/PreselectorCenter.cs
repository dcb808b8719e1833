using System;
using Measurement = BriroDor.Application.IMeasurement;
using BriroDor.Vsa;
using BriroDor.GpsaEngine;
using Agilent.Physics;
using BriroDor.Hooks;
using BriroDor.Types;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
	/// <summary>
	/// Preselector Centering routine for EMI measurements.
	/// </summary>
	public class PreselectorCenter : CommonPreselectorCenter
	{
		FreqScanMeasurement m_freqScanMeas;
		// Standard Constructor
		public PreselectorCenter(FreqScanMeasurement meas) : base(meas)
		{
			m_freqScanMeas = meas;
		}

		#region Protected Member Functions
		/// Overridden GetPreselectorCenteringFrequency() to tailor it for EMI measurements.
		protected override double GetPreselectorCenteringFrequency()
		{
			// Check if maximum display detector bar is active. If it's active, check if the selected marker is off the screen (not within Start/Stop freqs).
			if (_state.SafeGet<IBooleanParameter>("MAMActive").Value || 
				!_state.SafeGet<IBooleanParameter>(NameStrings.DetecteorBarOn).Value ||
				((ViewMode)_state.SafeGet<IEnumParameter>(NameStrings.ViewMode).Value == ViewMode.Span))  // for SPAN VM we always return MKR value.
			{
				// Marker numbers start at 1 while the arrays start at 0, hence the - 1 below.
				int selectedMarker	= _state.SafeGet<IIntParameter>("SelectedMarker").Value;
				IEnumParameterArray markerModeArray = _state.SafeGet<IEnumParameterArray>("MarkerTypeEnum");
				MarkerType markerMode = (MarkerType)markerModeArray[selectedMarker - 1].Value;
				IFrequencyParameter startFreq		= _state.SafeGet<IFrequencyParameter>("Start Frequency");
				IFrequencyParameter stopFreq		= _state.SafeGet<IFrequencyParameter>("Stop Frequency");
				IDoubleParameterArray markAbsLoc	= _state.SafeGet<IDoubleParameterArray>("MarkerAbsX");
				bool markerOffScreen = false;
				// A marker that is off counts as off screen, so the marker max below gives it a
				// position before its frequency is read.
				if (markerMode == MarkerType.OFF)
				{
					markerOffScreen = true;
				}
				else
				{
					double markerX = markAbsLoc[selectedMarker - 1].Value;
					if (markerX < startFreq.Value || markerX > stopFreq.Value)
					{
						markerOffScreen = true;
					}
				}

				// If marker is off the screen do marker max, then return Preselector centering frequency.
				if (markerOffScreen)
				{
					// This moves the selected marker onto the highest peak inside the span, so the
					// frequency read next is on screen.
					m_freqScanMeas.MarkerDataHandler.MarkerMax(selectedMarker);
				}

				// return selected marker frequency if it's visible on the screen.
				return markAbsLoc[selectedMarker - 1].Value;
			}
			else // MAX DETECTOR BAR IS ON
			{
				// With the detector bar in use, centring follows the display centre rather than a
				// marker.
				IFrequencyParameter centFreq = _state.SafeGet<IFrequencyParameter>("Center Frequency");
				return centFreq.Value;
			}
		}
		#endregion
	}
}
