using System;
using BriroDor.Types;
using BriroDor.GPSA;
using BriroDor.MAC;
using Keysight.SA.Data;
using Math=System.Math;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Toi
{
	/// <summary>
	/// Container for intercept measurement results.
	/// </summary>
	public class ToiResults
	{
		/// <summary>
		/// Event that fires when a new copy of the trace data is available.
		/// </summary>
		public event EventHandler TraceUpdated;
		/// <summary>
		/// Event that fires when the TOI results change.
		/// </summary>
		public event EventHandler ResultsComplete;

		/// <summary>
		/// Container for information for each tone.
		/// </summary>
		public class ToneData
		{
			private readonly ToiResults m_results;
			private readonly int m_tone;
			private double m_frequency;
			private double m_amplitude;
			private double m_toi = Double.NaN;

			internal ToneData(ToiResults results, int tone)
			{
				m_results = results;
				m_tone = tone;
			}

			/// <summary>
			/// The exact frequency of the tone.
			/// </summary>
			public double Frequency
			{
				get { return m_frequency; }
				set { m_frequency = value; }
			}

			/// <summary>
			/// The amplitude of the tone.
			/// </summary>
			public double Amplitude
			{
				get { return m_amplitude; }
				set { m_amplitude = value; }
			}

			/// <summary>
			/// The amplitude difference between this tone and one of the fundamental tones.
			/// </summary>
			public double RelativeAmplitude
			{
				get
				{
					// A third-order tone is compared with the fundamentals weighted two to one
					// toward its nearer tone. For example, tone 1 at -10 and tone 2 at -13 give a
					// reference of -11, and tone 0 at -71 reads -60.
					if (m_tone == 0)
						return Amplitude - (2.0 * m_results.Tone[1].Amplitude + m_results.Tone[2].Amplitude) / 3.0;
					if (m_tone == 3)
						return Amplitude - (m_results.Tone[1].Amplitude + 2.0 * m_results.Tone[2].Amplitude) / 3.0;
					// Only tones 0 and 3 are third-order products; indexes 1 and 2 are the
					// fundamentals and have no relative value.
					throw new Exception("RelativeAmplitude not defined for fundamental tones");
				}
			}

			/// <summary>
			/// The TOI of this tone individually
			/// </summary>
			public double Toi
			{
				get { return m_toi; }
				set { m_toi = value; }
			}
		}

		private IDataDictionary m_data;
		private Spectrum m_trace;
		private MaxTransformer m_maxTrans;
		private AvgPwrTransformer m_avgTrans;
		private IRelativeAmplitudeParameter m_rflOffsetParm ;
		private IFrequencyParameter m_freqOffsetParm; 

		private int m_tracePoint = 0;
		private int m_averageNumber = 0;
		private bool m_averageState = false;
		private bool m_zeroSpan;
		private TraceType m_traceType;
		/// <summary>
		/// Average Numbers.
		/// </summary>
		private int _averCount;
		private Spectrum m_inTrace;
		/// <summary>
		/// Container for information about the individual tones.
		/// </summary>
		public ToneData[] Tone;
		/// <summary>
		/// Absolute TOI value.
		/// </summary>
		public double m_toiAbs = Double.NaN;

		/// <summary>
		/// Creates the results container for the given data dictionary.
		/// </summary>
		/// <param name="dict">The measurement's data dictionary</param>
		public ToiResults(IDataDictionary dict)
		{
			m_data = dict;
			// Index order is fixed: 0 lower third, 1 lower tone, 2 upper tone, 3 upper third.
			// RelativeAmplitude and Worst depend on this order.
			Tone = new ToneData[4];
			for (int i = 0; i < 4; i++)
			{
				Tone[i] = new ToneData(this, i);
			}
			m_inTrace = new Spectrum(1001);
			m_trace = new Spectrum(1001);
			m_trace.AverageType = Types.AverageType.Power;
			m_maxTrans = new MaxTransformer();
			m_avgTrans = new AvgPwrTransformer();
			m_rflOffsetParm = m_data.SafeGetIfExists<IRelativeAmplitudeParameter>("ReferenceLevelOffsetUI");
			m_freqOffsetParm = m_data.SafeGet<IFrequencyParameter>("Frequency Offset");
		}

		///////////////////////////////////////////////////////////////////
		// Public Properties
		// read-only

		/// <summary>
		/// TOI in an absolute form, relative to 0 dBm.
		/// </summary>
		public double Toi
		{
			get { return m_toiAbs; }
		}

		/// <summary>
		/// Maximum relative amplitude of the two third-order tones.
		/// </summary>
		public double Delta
		{
			get { return Math.Max(Tone[0].RelativeAmplitude, Tone[3].RelativeAmplitude); }
		}

		/// <summary>
		/// The tone with the lowest TOI.
		/// </summary>
		public ToneData Worst
		{
			// A NaN on either side makes the comparison false, so tone 3 is returned.
			get { return Tone[0].Toi < Tone[3].Toi ? Tone[0] : Tone[3]; }
		}

		/// <summary>
		/// X axis (frequency data)
		/// </summary>
		public double[] X
		{
			get { return m_trace.X; }
		}

		/// <summary>
		/// Y axis (amplitude data)
		/// </summary>
		public double[] Y
		{
			get { return m_trace.Y; }
		}

		/// <summary>
		/// Returns true if the measurement is running in zero span.
		/// </summary>
		public bool ZeroSpan
		{
			get { return m_zeroSpan; }
		}

		///////////////////////////////////////////////////////////////////
		// semi-private
		// for internal use of the measurement (ToiMeasurement only)

		/// <summary>
		/// Initializes the class to get ready for a new measurement.
		/// </summary>
		/// <param name="mac">The measurement engine for this measurement</param>
		public void Setup(BriroDor.MAC.Toi mac)
		{
			m_traceType = (TraceType)m_data.SafeGet<IEnumParameter>("Trace Type").Value;
			// -1 marks that no result has arrived since setup. Set, ToiSet and TraceUpdate treat
			// it as the first pass.
			_averCount = -1;

			for (int i = 0; i < 4; i++)
			{
				Tone[i].Amplitude = Double.NaN;
				Tone[i].Frequency = Double.NaN;
				Tone[i].Toi = Double.NaN;
			}
			m_toiAbs = Double.NaN;

			double offset = m_freqOffsetParm.Value;
			// Both traces are moved together so the incoming and accumulated traces share one
			// frequency axis.
			if (m_trace.CenterFreq != mac.CenterFrequency + offset || m_trace.Span != mac.Span)
			{
				m_trace.SetCFSpan(mac.CenterFrequency + offset, mac.Span);
				m_inTrace.SetCFSpan(mac.CenterFrequency + offset, mac.Span);
			}
			if (m_trace.SweepTime != mac.SweepTime)
			{
				m_trace.SweepTime = mac.SweepTime;
			}
			m_trace.Rbw = mac.ResolutionBW;
			m_trace.Vbw = mac.VideoBW;
			if (mac.DataAmount != m_inTrace.NumPoints)
			{
				m_inTrace.Resize(mac.DataAmount);
				m_trace.Resize(mac.DataAmount);
			}

			// Initialize trace data.
			double[] y = m_trace.Y;
			for (int i = 0; i < m_trace.NumPoints; i++)
			{
				// A very low floor lets the first max-hold transform overwrite every point.
				y[i] = -1000.0;
			}
		}

		/// <summary>
		/// Initializes before each execution of the measurement.
		/// </summary>
		public void Executing()
		{
			m_tracePoint = 0;
			m_averageState = m_data.SafeGet<IBooleanParameter>("Average State").Value;
			m_averageNumber = m_data.SafeGet<IIntParameter>("Average Number").Value;
			// Lowering the average number mid-run caps the running count so new data is not
			// weighted down by more old averages than allowed.
			if (_averCount > m_averageNumber)
				_averCount = m_averageNumber;
		}

		/// <summary>
		/// Signals that the measurement engine has reported that it has completed its work.
		/// </summary>
		/// <param name="mac">The measurement engine</param>
		public void MacCompleted(BriroDor.MAC.Toi mac)
		{
			// Compute amplitude offset.
			double rflOffset = m_rflOffsetParm.Value;
			double extGain = InputOutputUtility.GetExtGainValue(m_data, false);
			// The reference level offset is added and external gain taken away, so reported
			// amplitudes reflect the user's offsets.
			double ampOffset = rflOffset - extGain;

			// zero span frequency offset
			m_zeroSpan = m_data.SafeGet<IBooleanParameter>("ZeroSpanMeasurement").Value;
			double freqOffset = m_freqOffsetParm.Value;

			// Update MeasValues
			Tone[0].Frequency = mac.LowerThirdFreq + freqOffset;
			Tone[0].Amplitude = Set(mac.LowerThirdAmpl + ampOffset, Tone[0].Amplitude);
			Tone[0].Toi = ToiSet(mac.TOILower + ampOffset, Tone[0].Toi);
			
			Tone[1].Frequency = mac.LowerToneFreq + freqOffset;
			Tone[1].Amplitude = Set(mac.LowerToneAmpl + ampOffset, Tone[1].Amplitude);
			
			Tone[2].Frequency = mac.UpperToneFreq + freqOffset;
			Tone[2].Amplitude = Set(mac.UpperToneAmpl + ampOffset, Tone[2].Amplitude);
			
			Tone[3].Frequency = mac.UpperThirdFreq + freqOffset;
			Tone[3].Amplitude = Set(mac.UpperThirdAmpl + ampOffset, Tone[3].Amplitude);
			Tone[3].Toi = ToiSet(mac.TOIUpper + ampOffset, Tone[3].Toi);

			// The TOI values use ToiSet, where max hold keeps the minimum, because the lowest
			// intercept is the worst case.
			m_toiAbs = ToiSet(mac.TOI + ampOffset, m_toiAbs);

			// Update the trace.
			TraceUpdate(mac);
			// The counter goes from -1 to 1 on the first completion, and then counts up once per
			// result.
			if(_averCount == -1)
				_averCount = 1;
			else
				_averCount++;

			if (ResultsComplete != null)
				ResultsComplete(this, EventArgs.Empty);
		}

		private double Set(double NewValue, double OldValue)
		{
			// Special case for first data
			if (double.IsNaN(OldValue))
				return NewValue;
			if (m_traceType == TraceType.MaxHold)
				return Math.Max(NewValue, OldValue);
			else if (!m_averageState)
				return NewValue;
			else
			{
				// Running mean: with old 10 over 3 results and new 14, the result is (14 + 30) / 4
				// = 11.
				int OldAvgCount = (_averCount < 0) ? 0 : _averCount;				
				return (NewValue + OldValue*OldAvgCount) / (1 + OldAvgCount);
			}
		}

		private double ToiSet(double newValue, double oldValue)
		{
			// Special case for first data
			if (double.IsNaN(oldValue))
				return newValue;
			if (m_traceType == TraceType.MaxHold)
				return Math.Min(newValue, oldValue);
			else if (!m_averageState)
				return newValue;
			else
			{
				int OldAvgCount = (_averCount < 0) ? 0 : _averCount;				
				return (newValue + oldValue * OldAvgCount) / (1 + OldAvgCount);
			}
		}

		/// <summary>
		/// Updated the internal trace given the given MAC trace results.  Only
		/// new data from the measurement since the last update are adjusted and
		/// put into the trace collection.
		/// </summary>
		/// <param name="mac"></param>
		public void TraceUpdate(BriroDor.MAC.Toi mac)
		{
			int traceValid = mac.MainTraceValid;

			if (traceValid == 0) // if 0, nothing was captured
				return;

			// Nothing new arrives once the trace is full or the valid count has not moved since
			// the last update.
			if ((m_tracePoint == m_trace.NumPoints) || (traceValid == m_tracePoint))
				return;

			// Compute amplitude offset.
			double rflOffset = m_rflOffsetParm.Value;
			double extGain = InputOutputUtility.GetExtGainValue(m_data, false);
			double ampOffset = rflOffset - extGain;

			// Update trace spectrum.
			m_inTrace.Y = mac.MainTrace;
			// The first pass always uses the max transform with overlap 1 so the initial data
			// simply replaces the floor values.
			if ((m_traceType == TraceType.MaxHold) || (_averCount == -1))
			{
				int overlap = _averCount == -1 ? 1 : 2;
				m_maxTrans.Transform(m_inTrace, m_tracePoint, traceValid - 1, m_trace, overlap, ampOffset, false);
			}
			else
			{
				int averageCount = (m_averageState) ? _averCount + 1 : 1;
				m_avgTrans.Transform(m_inTrace, m_tracePoint, traceValid - 1, m_trace, averageCount, ampOffset, false);
			}

			// Update spectrum data.
			m_trace.NumValidPoints = traceValid;
			// Only points from m_tracePoint up to traceValid - 1 were processed, so the next call
			// resumes here.
			m_tracePoint = traceValid;

			if (TraceUpdated != null)
				TraceUpdated(this, EventArgs.Empty);
			
		}
	}
}
