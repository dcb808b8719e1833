/*
 * Finds a two-tone signal automatically and sets the TOI measurement up around it. Execute runs
 * DoTuneInternal. DoTuneInternal presets the measurement and starts with a wide max-hold sweep. It
 * then alternates TakeSweep and CountValidPeaks, which reads the parent's main trace and refills
 * the shared m_peaks list that picks the next center and span. When two valid peaks survive the
 * centering sweeps, their frequencies become the lower and upper tones and the temporary settings
 * are restored. Any exception raised while tuning is caught in Execute and reported as a warning.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Keysight.Ccl.Api.UI.Scpi.ScpiCore;
using Keysight.Ccl.Api;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.GPSA;
using BriroDor.Types;
using BriroDor.SystemInternal;

namespace BriroDor.Measurements.Toi
{
	/// <summary>
	/// Encapsulates the auto-tune function.
	/// </summary>
	internal class AutoTune
	{
		/// <summary>
		/// Maximum wait passed to WaitMeasureDone for each sweep; exceeding it makes TakeSweep
		/// throw.
		/// </summary>
		private const int m_timeout = 90000;
		/// <summary>
		/// Used both as the sweep point count set during the search and as the size of m_trace, so
		/// the two always match.
		/// </summary>
		private const int m_points = 1001;
		private const string m_name = "TOIAutoTune";
		private ToiMeasurement m_parent;
		private IDataDictionary m_data;
		private IFrequencyParameter m_cfP;
		private IFrequencyParameter m_spanP;
		private IIntParameter m_pointsP;
		private IEnumParameter m_traceTypeP;
		private IMessageService m_messageService;
		private IFrequencyParameter m_rbwP;
		private TraceSwitch m_debug = new TraceSwitch(m_name, m_name);
		private ParamPeakSearch m_peakSearch = new ParamPeakSearch {Threshold = -45.0, Excursion = 2.0};
		private List<XYPair> m_peaks;
		private Spectrum m_trace;

		// The peaks must be within 10 dB of each other
		private const double m_maxPeakAmplDelta = 10.0;
		// The peaks must be within 2GHz of each other to be considered valid
		private const double m_maxPeakFreqDelta = 2e9;
		// The minimum span that will be use to do the manual 
		// (non presentation) measurement at the end (to make sure we can get both tones)
		private const double m_minSpan = 5000;

		/// <summary>
		/// Constructor for the class.
		/// </summary>
		/// <param name="parent">The measurement object</param>
		public AutoTune(ToiMeasurement parent)
		{
			m_parent = parent;
			m_data = parent.DataDictionary;
			m_messageService = InstrumentServiceProvider.GetService<IMessageService>();

			// Initialize submeas specific stuff
			m_cfP = m_data.SafeGet<IFrequencyParameter>("Center Frequency");
			m_spanP = m_data.SafeGet<IFrequencyParameter>("Span");
			m_pointsP = m_data.SafeGet<IIntParameter>("Sweep Points");
			m_rbwP = m_data.SafeGet<IFrequencyParameter>("Resolution Band Width");
			m_traceTypeP = m_data.SafeGet<IEnumParameter>("Trace Type");
			m_trace = new Spectrum(m_points);
			m_peaks = new List<XYPair>();
		}

		/// <summary>
		/// Entry point for the measurement thread.
		/// </summary>
		public void Execute()
		{
			// This exception is thrown outside the try, so it reaches the caller instead of being
			// reported as a tune failure.
			if (!m_parent.IsActive)
				throw new ActionAbortedException();

			try
			{
				DoTuneInternal();
			}
			catch (Exception e)
			{
				ReportFailure(e);
			}
			// Runs after success and after a caught failure alike, clearing the main-sweep-only
			// state set for the search.
			m_parent.MainSweepOnly = false;
		}

		private void ReportFailure(Exception e)
		{
			Trace.WriteLineIf(m_debug.TraceError, "Exception in AutoTune", m_name);
			if (m_messageService != null)
			{
				MessageLogger.Instance.PublishException(e);
				m_messageService.PostWarningMsg(ScpiStatusNumber.SystemError, 
					ApplicationResourceHelper.GetMessage(ResourceCatalog.files.Common.CommonResources.Unable_to_auto_tune));
			}
		}

		private void DoTuneInternal()
		{
			Trace.WriteLineIf(m_debug.TraceVerbose, "AutoTune begin");
			IDataDictionary data = m_parent.DataDictionary;
			bool originalContinuousMode = m_parent.ContinuousMode.Value;

			// Initialize parameters.
			IEnumParameter inputCouplerP = data.SafeGet<IEnumParameter>("Input Coupling");
			// The coupling is read before Preset and written back after it, so the user's choice
			// survives the preset; the search's low edge below depends on it.
			InputCoupling couple = (InputCoupling)inputCouplerP.Value;
			m_parent.Preset();
			m_parent.ContinuousMode.Value = false;
			inputCouplerP.Value = couple;
			m_parent.Abort();
			m_parent.WaitMeasureDone();

			// Setup initial search conditions.
			m_parent.AverageState.Value = false;
			// The search covers lowEdge up to the default stop frequency (default CF plus half the
			// default span). For example, a default CF of 5 GHz and span of 10 GHz with AC
			// coupling give CF = (10 GHz + 10 MHz)/2 = 5.005 GHz and a span of 9.99 GHz.
			double lowEdge = (couple == InputCoupling.Dc) ? 100e3 : 10e6;
			double standardCenter = m_cfP.DefaultValue + m_spanP.DefaultValue/2.0;
			m_cfP.Value = (standardCenter + lowEdge)/2.0;
			m_spanP.Value = standardCenter - lowEdge;
			m_pointsP.Value = m_points;
			m_traceTypeP.Value = TraceType.MaxHold;
			m_parent.MainSweepOnly = true;

			// See if we can find the peaks we want.
			bool success = false;
			// This allows at most four sweeps, since CountValidPeaks returns only 0, 1 or 2 and
			// setting i to 4 ends the loop. No peak gives up at once. One peak zooms in on it and
			// sweeps again, so four single-peak results in a row fail.
			for (int i = 0; i < 4; i++)
			{
				TakeSweep();
				switch (CountValidPeaks())
				{
					case 0:
						i = 4;
						break;
					case 1:
						// The new span is the largest of two RBWs, one hundredth of the current
						// span and m_minSpan. For example, a 9.99 GHz span with a narrow RBW
						// becomes 99.9 MHz, centered on the peak.
						double fracSpan = m_spanP.Value/1000.0;
						m_spanP.Value = Math.Max(Math.Max(m_rbwP.Value*2, m_maxPeakAmplDelta*fracSpan), m_minSpan);
						m_cfP.Value = m_peaks[0].X;
						break;
					case 2:
						success = true;
						i = 4;
						break;
				}
			}

			if (!success)
			{
				m_parent.Preset();
				m_messageService.PostErrorMsg(ResourceCatalog.files.GpsaError.GpsaError.Unable_to_detect_peak_tone_pair, "");
				m_parent.ContinuousMode.Value = originalContinuousMode;
				return;
			}

			// Center the peaks on screen.
			Trace.WriteLineIf(m_debug.TraceVerbose, "Centering peaks on screen", m_name);
			IAmplitudeParameter ampParm = m_data.SafeGet<IAmplitudeParameter>("YRefValue");
			for (int i = 0; i < 3; i++)
			{
				if (i == 1)
				{
					// On the second pass only, the reference level goes 3 above the stronger peak,
					// rounded to a multiple of 5 with ties to even. For example, -9.4 gives
					// round(-1.88) = -2, so -10.
					double newRefValue = Math.Max(m_peaks[0].Y, m_peaks[1].Y) + 3;
					newRefValue = Math.Round(newRefValue / 5.0) * 5.0;
					ampParm.Value = newRefValue;
				}

				// Each pass centers on the midpoint of the last measured peaks with a span of four
				// tone spacings, at least m_minSpan. Tones 1 MHz apart give 4 MHz.
				double toneSpacing = Math.Abs(m_peaks[0].X - m_peaks[1].X);
				m_spanP.Value = Math.Max(4 * toneSpacing, m_minSpan);
				m_cfP.Value = (m_peaks[0].X + m_peaks[1].X)/2.0;
				TakeSweep();

				success = (CountValidPeaks() >= 2);
				if (!success)
				{
					// break out early if we fail at any time
					break;
				}
			}

			if (!success)
			{
				// A little more paranoia just in case
				Trace.WriteLineIf(m_debug.TraceVerbose, "Final presentation routine failed to get peaks");
				m_parent.Preset();
				m_messageService.PostErrorMsg(ResourceCatalog.files.GpsaError.GpsaError.Unable_to_detect_peak_tone_pair, "");
				m_parent.ContinuousMode.Value = originalContinuousMode;
				return;
			}

			// Initialize tone frequency parameters
			IFrequencyParameter freqOffsetP = m_data.SafeGet<IFrequencyParameter>("Frequency Offset");
			IFrequencyParameter ltP = m_data.SafeGet<IFrequencyParameter>("Lower Tone");
			IFrequencyParameter utP = m_data.SafeGet<IFrequencyParameter>("Upper Tone");
			// The tones are ordered by frequency rather than by list order, and each includes the
			// frequency offset.
			ltP.Value = Math.Min(m_peaks[0].X, m_peaks[1].X) + freqOffsetP.Value;
			utP.Value = Math.Max(m_peaks[0].X, m_peaks[1].X) + freqOffsetP.Value;

			// Put back all changed state that was not already preset.
			m_parent.ContinuousMode.Value = originalContinuousMode;
			m_pointsP.Preset();
			m_traceTypeP.Preset();
			m_parent.AverageState.Preset();
			m_parent.MainSweepOnly = false;

			// When in single mode, take one more (normal) sweep so the
			// results reflect the restored settings.
			if (!originalContinuousMode)
				TakeSweep();

			Trace.WriteLineIf(m_debug.TraceVerbose, "AutoTune end");
		}

		private int CountValidPeaks()
		{
			// This labels the parent's latest main trace with the current CF, span and RBW so that
			// peaks get frequencies. Clearing m_peaks first keeps stale peaks out.
			m_trace.SetCFSpan(m_cfP.Value, m_spanP.Value);
			m_trace.Rbw = m_rbwP.Value;
			m_trace.Y = m_parent.MainTrace;
			m_trace.NumValidPoints = m_trace.NumPoints = m_points;

			m_peaks.Clear();
			m_peakSearch.TargetTrace = m_trace;
			m_peakSearch.GetPeaksXYList(m_peaks);

			int numPeaks = m_peaks.Count;
			// Zero or one peak is returned as found. With more peaks, only the first two entries
			// are compared.
			if (numPeaks <= 1)
			{
				if (m_debug.TraceVerbose)
				{
					if (numPeaks == 1)
						Trace.WriteLine("Single peak found at: " + m_peaks[0].X / 1e6 + " MHz, " + m_peaks[0].Y + " dBm", m_name);
					else 
						Trace.WriteLine("No peaks found", m_name);
				}
				return numPeaks;
			}

			if (m_debug.TraceVerbose)
			{
				Trace.WriteLine("Got two peaks: " + m_peaks[0].X / 1e6 + " MHz, " + m_peaks[0].Y + " dBm ; "
					 + m_peaks[1].X / 1e6 + " MHz, " + m_peaks[1].Y + " dBm", m_name);
			}
			double peakAmplDelta = Math.Abs(m_peaks[0].Y - m_peaks[1].Y);
			double peakFreqDelta = Math.Abs(m_peaks[0].X - m_peaks[1].X);
			bool returnOnePeak = false;
			// A pair more than 10 apart in amplitude or 2 GHz apart in frequency is not a tone
			// pair. For example, peaks at -10 and -25 count as one peak.
			if (peakAmplDelta > m_maxPeakAmplDelta)
			{
				if (m_debug.TraceVerbose)
					Trace.WriteLine("However, Y delta too high so returning 1 peak - " + peakAmplDelta, m_name);
				returnOnePeak = true;
			}
			if (peakFreqDelta > m_maxPeakFreqDelta)
			{
				if (m_debug.TraceVerbose)
					Trace.WriteLine("However, X delta too high so returning 1 peak - " + peakFreqDelta, m_name);
				returnOnePeak = true;
			}
			if (returnOnePeak)
			{
				// Copy so peaks[0] is the tone we care about if needed.
				if (m_peaks[1].Y > m_peaks[0].Y)
				{
					m_peaks[0].Y = m_peaks[1].Y;
					m_peaks[0].X = m_peaks[1].X;
				}
				return 1;
			}

			return 2;
		}

		private void TakeSweep()
		{
			if (m_debug.TraceVerbose)
				Trace.WriteLineIf(m_debug.TraceVerbose, "Doing sweep, CF: " + m_cfP.FormattedValue + 
					" Span: " + m_spanP.FormattedValue, m_name);
			m_parent.Abort();
			m_parent.InitiateMeasurement();
			// A timeout throws with the current settings in its message, which ends the tune
			// through Execute's catch.
			bool success = m_parent.WaitMeasureDone(m_timeout);
			if (!success)
				throw new ApplicationException("Internal Sweep timeout, CF=" + m_cfP.FormattedValue +
					" SP=" + m_spanP.FormattedValue + " RBW=" + m_rbwP.FormattedValue );

		}
	}
}
