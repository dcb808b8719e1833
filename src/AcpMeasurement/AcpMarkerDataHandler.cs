/*
 * Manages the markers of an adjacent channel power measurement. Each marker sits on one of two
 * traces: trace index 0 is an envelope over time from zero to DisplayTime, and index 1 is a
 * spectrum from Center Frequency minus half the Span to plus half. A marker can also carry a
 * function (Noise, BandPower, BandDensity) that is computed over a band centred on the marker's x
 * with the marker's band span. Event handlers keep function, marker type and trace consistent: an
 * active function forces a Normal marker on the spectrum trace, and a Delta type or a non-spectrum
 * trace switches the function Off. The cached parameter fields stay null until InitializeLocal
 * fills them, and the handlers and calculations depend on them.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Measurements.MarkerDepInfos;
using ParameterStateFactory = BriroDor.Vsa.ParameterStateFactory;
using MarkerFunctionType = BriroDor.Measurements.BluetoothEnums.MarkerFunctionType;
using Keysight.Ccl.Api.UI;
using BriroDor.Types;
using System.Collections;

namespace BriroDor.Measurements.AcpMeasurement
{
	public class AcpMarkerDataHandler : MarkerDataHandlerBase
	{
		internal delegate void PeakSearchDelegate(int markerNum);

		/// <summary>
		/// When true, every marker function read returns NaN instead of a computed value.
		/// </summary>
		private IBooleanParameter m_dirtyFlag;

		/// <summary>
		/// Noise bandwidth to RBW ratio for swept acquisition when the platform table has no entry
		/// for the current RBW.
		/// </summary>
		private const double NOISEBW_FACTOR_DEFAULT = 1.06;
		/// <summary>
		/// Noise bandwidth to RBW ratio used for every FFT acquisition, whatever the RBW.
		/// </summary>
		private const double FFT_NORMFACTOR_GAUSSIAN = 1.0559;
		/// <summary>
		/// Per-marker arrays indexed by the zero-based marker index, the same index used by the
		/// base class marker arrays.
		/// </summary>
		private IEnumParameterArray m_markerFuncTypeArray;
		private IDoubleParameterArray m_bandSpanArray;
		private IDoubleParameterArray m_bandRightArray;
		private IDoubleParameterArray m_bandLeftArray;

		private IDoubleParameter m_rbw;
		private IDoubleParameter m_vbw;
		private IDoubleParameter m_sweepTime;
		private IIntParameter m_sweepPoints;
		private IEnumParameter m_sweepTypeUI;
		private IEnumParameter m_detector;

		private ParameterStateFactory.RelativeStepProvider m_RfEnvelopeStepProvider;
		private ParameterStateFactory.RelativeStepProvider m_RfEnvelopeRpgProvider;
		private ParameterStateFactory.RelativeSpecMarkerStepProvider m_RfSpectrumStepProvider;
		private ParameterStateFactory.RelativeSpecMarkerStepProvider m_RfSpectrumRpgProvider;

		/// <summary>
		/// Maps an RBW value to its noise bandwidth factor; lookups need an exact key match on the
		/// RBW value.
		/// </summary>
		private Hashtable m_noiseTable;

		private const double FLATTOP_ENBW = 3.8193596326113513;

		public AcpMarkerDataHandler(int markerCount, IDataDictionary dd): base(markerCount, dd)
		{
		}

		/// <summary>
		/// Looked up in the data dictionary on every access instead of being cached like the other
		/// parameters.
		/// </summary>
		protected virtual IDoubleParameter CenterFrequency
		{
			get { return _dataDictionary.SafeGet<IDoubleParameter>("Center Frequency"); }
		}

		protected virtual IDoubleParameter Span
		{
			get { return _dataDictionary.SafeGet<IDoubleParameter>("Span"); }
		}

		protected override void InitializeLocal()
		{
			base.InitializeLocal();

			m_markerFuncTypeArray = _dataDictionary.SafeGet<IEnumParameterArray>(AcpNames.MarkerFunctionType);
			m_bandSpanArray = _dataDictionary.SafeGet<IDoubleParameterArray>(AcpNames.MarkerBandSpan);
			m_bandRightArray = _dataDictionary.SafeGet<IDoubleParameterArray>(AcpNames.MarkerBandRight);
			m_bandLeftArray = _dataDictionary.SafeGet<IDoubleParameterArray>(AcpNames.MarkerBandLeft);

			m_rbw = _dataDictionary.SafeGet<IDoubleParameter>("Resolution Band Width");
			m_vbw = _dataDictionary.SafeGet<IDoubleParameter>("Video Bandwidth");
			m_sweepTime = _dataDictionary.SafeGet<IDoubleParameter>("Sweep Time");
			m_sweepTypeUI = _dataDictionary.SafeGet<IEnumParameter>("MeasSweepTypeUI");
			m_sweepPoints = _dataDictionary.SafeGet<IIntParameter>("FftPoints");
			m_detector = _dataDictionary.SafeGet<IEnumParameter>("Detector");

			m_dirtyFlag = _dataDictionary.SafeGet<IBooleanParameter>("DirtyMarker");

			Hashtable noiseMap = _dataDictionary.SafeGet<Hashtable>("PlatformDatabase");
			// The factor table is a nested Hashtable stored under one key of the platform database
			// table.
			m_noiseTable = (Hashtable)noiseMap["RbwGaussianNoiseBwFactor"];

			// Spectrum x steps are fractions of Span (1% per step, 0.1% per knob click); envelope
			// steps are fractions of XScalePerDivision (10% and 5%).
			m_RfSpectrumStepProvider = new ParameterStateFactory.RelativeSpecMarkerStepProvider(0.01, "Span", _dataDictionary);
			m_RfSpectrumRpgProvider = new ParameterStateFactory.RelativeSpecMarkerStepProvider(0.001, "Span", _dataDictionary);
			m_RfEnvelopeStepProvider = new ParameterStateFactory.RelativeStepProvider(0.1, "XScalePerDivision", _dataDictionary);
			m_RfEnvelopeRpgProvider = new ParameterStateFactory.RelativeStepProvider(0.05, "XScalePerDivision", _dataDictionary);
		}

		protected override void InitializeEvents()
		{
			base.InitializeEvents();
			_eventConnectionManager.Add(m_markerFuncTypeArray, MarkerFuncTypeValueChanged);
			_eventConnectionManager.Add(m_bandSpanArray, BandSpanDataTouchedOrChanged);
			// Band handlers are also hooked to data-touched events, so writing a band edge or span
			// can trigger them even when the stored value does not change.
			_eventConnectionManager.AddToDataTouched(m_bandSpanArray, BandSpanDataTouchedOrChanged);

			_eventConnectionManager.Add(m_bandRightArray, BandRightDataTouchedOrChanged);
			_eventConnectionManager.AddToDataTouched(m_bandRightArray, BandRightDataTouchedOrChanged);
			_eventConnectionManager.Add(m_bandLeftArray, BandLeftDataTouchedOrChanged);
			_eventConnectionManager.AddToDataTouched(m_bandLeftArray, BandLeftDataTouchedOrChanged);
			_eventConnectionManager.Add(MarkerTraceDataArray, MarkerTraceValueChanged);
		}

		private void MarkerTraceValueChanged(object sender, EventArgs args) 
		{ 
			int index = MarkerTraceDataArray.FindIndex(sender);
			
			// if Function is not off, we won't allow changes to be made
			if (!MarkerTraceDataArray[index].Value.Equals(MarkerTrace.RfSpectrum) && !m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off))
			{
				m_markerFuncTypeArray[index].Value = MarkerFunctionType.Off;
			}

			UpdateXArrayFromMarkerTrace(index);
		}
		/// <summary>
		/// Delta markers are reset to Normal, and the step providers and unit suffix are swapped
		/// only when the trace actually changes to the envelope (seconds) or to the spectrum (Hz).
		/// The marker then always jumps to the default position for its new trace, because an x
		/// value from the other domain would be meaningless there.
		/// </summary>
		public void UpdateXArrayFromMarkerTrace(int index)
		{
			IEnumParameter markerTraceParam = MarkerTraceDataArray[index];
			MarkerTrace markerTrace = (MarkerTrace)markerTraceParam.Value;

			if (GetMarkerType(index) == MarkerType.Delta)
			{
				MarkerTypeDataArray[index].Value = MarkerType.Normal;
			}

			// change the state of the step and rpg providers
			// change units and step size/step provider based on domain change
			if (markerTrace == MarkerTrace.RfEnvelope)
			{
				if (((MarkerTrace)markerTraceParam.PreviousValue) != MarkerTrace.RfEnvelope)
				{
					MarkerXDataArray[index].StepProvider = m_RfEnvelopeStepProvider;
					MarkerXDataArray[index].RpgProvider = m_RfEnvelopeRpgProvider;
					MarkerXDataArray[index].FormattedValueSuffix = "s";
				}
			}
			else
			{
				if (markerTrace == MarkerTrace.RfSpectrum && ((MarkerTrace)markerTraceParam.PreviousValue) != MarkerTrace.RfSpectrum)
				{
					MarkerXDataArray[index].StepProvider = m_RfSpectrumStepProvider;
					MarkerXDataArray[index].RpgProvider = m_RfSpectrumRpgProvider;
					MarkerXDataArray[index].FormattedValueSuffix = "Hz";
				}
			}

			SetMarkerAbsXPosition(index, DefaultPositionForMarker(index), true);

		}
		protected override double MarkerDefaultPosition()
		{
			// SelectedMarker holds a one-based marker number, so one is subtracted to get the
			// array index.
			return DefaultPositionForMarker(SelectedMarker.Value - 1);
		}

		private double DefaultPositionForMarker(int markerIndex)
		{
			// Trace 0 gets the middle of the envelope time window; every other trace gets 50 kHz
			// above the center frequency, e.g. center 2.44 GHz gives 2.44005 GHz.
			int traceIndex = GetMarkerTrace(markerIndex);

			if (traceIndex != 0)
			{	
				return _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value + 50000;
			}
			else 
			{
				return _dataDictionary.SafeGet<ITimeParameter>("DisplayTime").Value / 2.0;
			}
		}

		public override double GetMarkerAbsYPosition(int index)
		{
			// A negative index, as produced from a missing reference marker, yields NaN instead of
			// an array access.
			if (index < 0)
				return Double.NaN;

			double d_function, center, span, left, right;
			double abs_position;
			double index_exact;

			SAListValue<float> markerTraceValues = GetMarkerTraceValues(index);
			// With the function Off the result is the raw trace sample nearest the marker, or NaN
			// when the marker is off, the trace is empty, or the marker x lies outside the
			// displayed window.
			if (m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off))
			{
				if (!GetMarkerState(index) || ((ListValue)markerTraceValues).Length == 0)
				{
					return Double.NaN;
				}

				switch (GetMarkerTrace(index))
				{
					case 0: // width field of rf envelope trace
						center = _dataDictionary.SafeGet<ITimeParameter>("DisplayTime").Value / 2.0;
						span = _dataDictionary.SafeGet<ITimeParameter>("DisplayTime").Value;
						break;
					case 1: // rf spectrum trace
						center = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value;
						span = _dataDictionary.SafeGet<IFrequencyParameter>("Span").Value;
						break;
					default:
						return Double.NaN;
				}
				left = center - span / 2.0;
				right = center + span / 2.0;

				abs_position = GetMarkerAbsXPosition(index);
				index_exact = GetMarkerXIndex(index);


				if (BriroDor.Measurements.MarkerDepInfos.HelperFunctions.IsInTheFrequencyRange(abs_position, center, span))
				{

					// The fractional x index is rounded to the nearest sample, e.g. 12.6 reads
					// sample 13.
					d_function = Convert.ToDouble(markerTraceValues[(int)Math.Round(index_exact)]);
				}
				else
				{
					d_function = Double.NaN;
				}
			}
			else
			{
				if (!GetMarkerState(index) || ((ListValue)GetMarkerTraceValues(index)).Length == 0)
				{
					return Double.NaN;
				}
				// With a function active, the whole band must lie inside the displayed span and
				// the dirty flag must be clear, otherwise the result is NaN.
				if (!BriroDor.Measurements.MarkerDepInfos.HelperFunctions.IsInTheFrequencyRange(GetBandLeft(index), CenterFrequency.Value, Span.Value) || !BriroDor.Measurements.MarkerDepInfos.HelperFunctions.IsInTheFrequencyRange(GetBandRight(index), CenterFrequency.Value, Span.Value) || m_dirtyFlag.Value)
				{
					return Double.NaN;
				}

				double average;
				double correction = 0;
				double result = 0;

				CalculateMarkerFunctionY(index, out result, out average, out correction);
				d_function = result;
			}

			return d_function;
		}

		protected override void MarkerTypeValueChanged(object sender, EventArgs args)
		{
			base.MarkerTypeValueChanged(sender, args);
			int index = MarkerTypeDataArray.FindIndex(sender);

			// A Delta marker cannot carry a function, so it is switched Off whenever the type
			// becomes Delta.
			if (GetMarkerType(index) == MarkerType.Delta)
			{
				m_markerFuncTypeArray[index].Value = MarkerFunctionType.Off;
			}
		}

		public override void MarkerAllOff()
		{
			base.MarkerAllOff();

			for (int i = 0; i < _numOfMarkers; i++)
			{
				// Functions are stored separately from marker state, so they are cleared here as
				// well as the base class marker state.
				m_markerFuncTypeArray[i].Value = MarkerFunctionType.Off;
			}
		}

		//Xindex, independent
		public override double GetMarkerXIndex(int index)
		{
			return GetMarkerXIndex(index, false);
		}

		//Xindex, independent
		public double GetMarkerXIndex(int index, bool useLastTraceValue)
		{
			// Only the length of this array is used below; it sets how many samples the window
			// spans.
			float[] xValues = GetMarkerXValues(index);
			double retIndex = 0.0f;


			double markerX = GetMarkerAbsXPosition(index);

			// A NaN position gives index 0, so callers get 0 rather than NaN in that case.
			if (Double.IsNaN(markerX))
				return 0;

			int traceIndex = GetMarkerTrace(index); // trace index

			// find absolute x
			double absX;
			double endX;
			switch (traceIndex)
			{
				case 0:
					absX = 0;
					endX = _dataDictionary.SafeGet<ITimeParameter>("DisplayTime").Value;
					break;

				case 1:
					endX = _dataDictionary.SafeGet<IFrequencyParameter>("Span").Value;
					absX = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value - endX / 2.0;
					break;

				default:
					return 0;
			}

			// xvalue -> xindex
			if (markerX != absX)
			{
				retIndex = ((double)(xValues.Length - 1)) * (markerX - absX) / endX;
			}

			return retIndex;
		}

		/// <summary>
		/// Inverse of GetMarkerXIndex: start + index·width/(points − 1). With the example above,
		/// index 600 gives 995 MHz + 600·10 kHz = 1.001 GHz.
		/// </summary>
		protected override double MarkerAbsXFromXIndex(int markerIndex, double xIndex)
		{
			int traceLen;
			double absX, endX;
			switch (GetMarkerTrace(markerIndex))
			{
				case 0:
					absX = 0;
					endX = _dataDictionary.SafeGet<ITimeParameter>("DisplayTime").Value;
					traceLen = ((SAListValue<float>)_dataDictionary.SafeGet<SAListParameter<float>>("RfEnvelopeTrace").Value).Length;
					break;

				case 1:
					endX = _dataDictionary.SafeGet<IFrequencyParameter>("Span").Value;
					// The start point here matches GetMarkerXValues and GetMarkerXIndex, so
					// converting an index to an x and back returns the same value on the
					// spectrum trace.
					absX = _dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value - endX / 2.0;
					traceLen = ((SAListValue<float>)_dataDictionary.SafeGet<SAListParameter<float>>("SpectrumTrace").Value).Length;
					break;

				default:
					return 0;
			}

			// With zero or one sample there is no step width to divide by, so x is reported as 0.
			if (traceLen <= 1)
			{
				return 0;
			}

			double xStep = endX / (traceLen - 1);
			return absX + xStep * xIndex;
		}
		private SAListValue<float> GetMarkerTraceValues(int index)
		{
			switch (GetMarkerTrace(index))
			{
				case 0:
					return _dataDictionary.SafeGet<SAListParameter<float>>("RfEnvelopeTrace").Value;
				case 1:
					return _dataDictionary.SafeGet<SAListParameter<float>>("SpectrumTrace").Value;
				default:
					// Any other trace index yields a one-sample zero array, so length checks see
					// one point rather than zero.
					return new SAListValue<float>(new float[1]);
			}
		}

		/// <summary>
		/// Builds the evenly spaced x axis of the marker's trace in single precision; traces with
		/// fewer than two points are left all zero, and an unknown trace gives an empty array.
		/// </summary>
		private float[] GetMarkerXValues(int index)
		{
			int traceLen;
			float absX, endX;
			switch (GetMarkerTrace(index))
			{
				case 0:
					absX = 0;
					endX = (float)_dataDictionary.SafeGet<ITimeParameter>("DisplayTime").Value;
					traceLen = ((SAListValue<float>)_dataDictionary.SafeGet<SAListParameter<float>>("RfEnvelopeTrace").Value).Length;
					break;

				case 1:
					endX = (float)_dataDictionary.SafeGet<IFrequencyParameter>("Span").Value;
					absX = (float)(_dataDictionary.SafeGet<IFrequencyParameter>("Center Frequency").Value - endX / 2.0);
					traceLen = ((SAListValue<float>)_dataDictionary.SafeGet<SAListParameter<float>>("SpectrumTrace").Value).Length;
					break;

				default:
					return new float[0];
			}

			float[] xvals = new float[traceLen];
			if (traceLen > 1)
			{
				// xval of first point
				xvals[0] = absX;
				for (int i = 1; i < xvals.Length; i++)
				{
					// relative index times xstep + frequency of first point
					xvals[i] = absX + i * (endX / (traceLen - 1));
				}
			}

			return xvals;
		}

		public override double GetMarkerScpiY(int index)
		{
			SAListValue<float> markerTraceValues = GetMarkerTraceValues(index);
			// Off function: Normal returns the absolute amplitude, Delta returns the amplitude
			// minus that of its reference marker, and any other type returns NaN. An active
			// function returns the band result under the same guards as GetMarkerAbsYPosition.
			if (m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off))
			{
				MarkerType t = GetMarkerType(index);
				if (t.Equals(MarkerType.Normal))
				{
					return GetMarkerAbsYPosition(index);
				}
				else if (t.Equals(MarkerType.Delta))
				{
					// The reference is stored as a one-based marker number.
					int refIndex = GetMarkerReference(index) - 1;
					double amplitude = GetMarkerAbsYPosition(index);
					double refAmplitude = GetMarkerAbsYPosition(refIndex);
					return amplitude - refAmplitude;

				}
				return Double.NaN;
			}
			else
			{
				if (!GetMarkerState(index) || ((ListValue)GetMarkerTraceValues(index)).Length == 0)
				{
					return Double.NaN;
				}
				if (!BriroDor.Measurements.MarkerDepInfos.HelperFunctions.IsInTheFrequencyRange(GetBandLeft(index), CenterFrequency.Value, Span.Value) || !BriroDor.Measurements.MarkerDepInfos.HelperFunctions.IsInTheFrequencyRange(GetBandRight(index), CenterFrequency.Value, Span.Value) || m_dirtyFlag.Value)
				{
					return Double.NaN;
				}

				double average;
				double correction;
				double result;

				CalculateMarkerFunctionY(index, out result, out average, out correction);
				return result;
			}
		}

		public override double GetMarkerScpiX(int index)
		{
			double scpix = 0;
			// Reads are taken under the data object's lock so the marker and its reference are
			// read from the same data state.
			lock (DataObject.SyncRoot)
			{
				// Normal returns absolute x; any other type returns the x offset from its
				// reference marker.
				if (GetMarkerType(index) == MarkerType.Normal)
				{
					return GetMarkerAbsXPosition(index);
				}
				else
				{
					int refIndex = GetMarkerReference(index) - 1;
					scpix = GetMarkerAbsXPosition(index) - GetMarkerAbsXPosition(refIndex);
				}
			}
			return scpix;
		}

		private void MarkerFuncTypeValueChanged(object sender, EventArgs args)
		{
			int index = m_markerFuncTypeArray.FindIndex(sender);

			// Set a reasonable band span when Function goes from Off to something else.
			if (((MarkerFunctionType)m_markerFuncTypeArray[index].PreviousValue).Equals(MarkerFunctionType.Off))
			{
				m_bandSpanArray[index].Value = Span.Value * .05;
			}

			// Turn marker on when function is turned on.
			if (!m_markerFuncTypeArray[index].Value.Equals(MarkerFunctionType.Off))
			{
				// Activating a function also turns the marker on, makes it Normal and moves it to
				// the spectrum trace. The trace write runs UpdateXArrayFromMarkerTrace, which
				// recentres the marker at its default position.
				MarkerStateDataArray[index].Value = true;
				// Normal marker mode only is valid
				if (GetMarkerType(index) != MarkerType.Normal)
				{
					MarkerTypeDataArray[index].Value = MarkerType.Normal;
				}

				// move marker to a valid graph
				if ((MarkerTrace)MarkerTraceDataArray[index].Value != MarkerTrace.RfSpectrum)
				{
					MarkerTraceDataArray[index].Value = MarkerTrace.RfSpectrum;
				}
			}
		}

		private void BandSpanDataTouchedOrChanged(object sender, EventArgs args)
		{
			int index = m_bandSpanArray.FindIndex(sender);

			GetMarkerState(index);
		}

		/// <summary>
		/// The band is stored as a centre (the marker x) plus a span, so editing the right edge
		/// moves both. Example: marker 100 MHz, span 2 MHz gives left 99 MHz; a new right edge of
		/// 103 MHz moves the marker to 101 MHz with span 4 MHz. A right edge below 99 MHz is
		/// clamped to 99 MHz, giving a zero-width band at 99 MHz.
		/// </summary>
		private void BandRightDataTouchedOrChanged(object sender, EventArgs args)
		{
			int index = m_bandRightArray.FindIndex(sender);

			if (GetMarkerState(index) && GetMarkerFunctionType(index) != MarkerFunctionType.Off)
			{
				double bandRightValue = m_bandRightArray[index].Value;
				// The left edge is read before the marker moves, so it is the edge that stays
				// fixed.
				double left = GetBandLeft(index);

				if (bandRightValue < left)
				{
					m_bandRightArray[index].Value = left;
					bandRightValue = left;
				}

				// The marker moves before the span is written, so the fixed edge is taken from the
				// old marker position and span.
				SetMarkerAbsXPosition(index, (left + bandRightValue) / 2);
				m_bandSpanArray[index].Value = bandRightValue - left;
			}
		}

		/// <summary>
		/// Mirror of the right-edge handler: the right edge stays fixed, a left edge above it is
		/// clamped to it, and the marker and span are recomputed from the two edges.
		/// </summary>
		private void BandLeftDataTouchedOrChanged(object sender, EventArgs args)
		{
			int index = m_bandLeftArray.FindIndex(sender);
			if (GetMarkerState(index) && GetMarkerFunctionType(index) != MarkerFunctionType.Off)
			{
				double right = GetBandRight(index);
				double bandLeftValue = m_bandLeftArray[index].Value;

				if (bandLeftValue > right)
				{
					m_bandLeftArray[index].Value = right;
					bandLeftValue = right;
				}

				SetMarkerAbsXPosition(index, (bandLeftValue + right) / 2);
				m_bandSpanArray[index].Value = right - bandLeftValue;
			}
		}

		public double GetBandSpan(int index)
		{
			return m_bandSpanArray[index].Value;
		}

		/// <summary>
		/// Band edges are derived from the marker x and band span, not read from the edge arrays,
		/// and are NaN while the marker is off. Example: x 100 MHz, span 2 MHz gives right 101 MHz
		/// and left 99 MHz.
		/// </summary>
		public double GetBandRight(int index)
		{
			if (GetMarkerState(index))
			{
				return (GetMarkerAbsXPosition(index) + ((m_bandSpanArray[index].Value) / 2.0));
			}
			else
			{
				return Double.NaN;
			}
		}
		public double GetBandLeft(int index)
		{
			if (GetMarkerState(index))
			{
				return (GetMarkerAbsXPosition(index) - ((m_bandSpanArray[index].Value) / 2.0));
			}
			else
			{
				return Double.NaN;
			}
		}

		public MarkerFunctionType GetMarkerFunctionType(int index)
		{
			return (MarkerFunctionType)m_markerFuncTypeArray[index].Value;
		}

		/// <summary>
		/// The noise bandwidth is the RBW times a factor. FFT acquisition always uses the Gaussian
		/// FFT factor; swept acquisition uses the table entry for the exact RBW, or the default.
		/// For example, RBW 100 kHz with the default gives 106 kHz. The band centre is the marker x
		/// and the width is the band span; BandPower and BandDensity report no correction.
		/// </summary>
		private void CalculateMarkerFunctionY(int index, out double result, out double average, out double correction)
		{

			// Determine Noise bw factors
			double noiseBWFactor;

			if (m_sweepTypeUI.Value.Equals(AcquisitionTech.Fft))
			{
				noiseBWFactor = FFT_NORMFACTOR_GAUSSIAN;
			}
			else if (m_noiseTable.Contains(m_rbw.Value))
			{
				noiseBWFactor = Convert.ToDouble(m_noiseTable[m_rbw.Value]);
			}
			else
			{
				noiseBWFactor = NOISEBW_FACTOR_DEFAULT;
			}
			double noisebw = noiseBWFactor * m_rbw.Value;

			SAListValue<float> markerTraceValues = GetMarkerTraceValues(index);
			SAListValue dispData = markerTraceValues;
			int fftpts = m_sweepPoints.Value;
			bool fftAcq = m_sweepTypeUI.Value.Equals(AcquisitionTech.Fft);

			switch ((MarkerFunctionType)m_markerFuncTypeArray[index].Value)
			{

				case MarkerFunctionType.Noise:
					FreqDomainMarkerFunctionCalculation.MarkerNoise(dispData, fftAcq,
						CenterFrequency.Value, Span.Value,
						m_rbw.Value, noisebw, m_vbw.Value, m_sweepTime.Value, fftpts,
						(Detector)m_detector.Value, AverageType.Log, GetMarkerAbsXPosition(index), GetBandSpan(index),
						out average, out correction, out result);
					break;

				case MarkerFunctionType.BandPower:

					FreqDomainMarkerFunctionCalculation.BandPower(dispData,
						CenterFrequency.Value, Span.Value,
						noisebw, fftpts, AverageType.Log, GetMarkerAbsXPosition(index), GetBandSpan(index),
						out average, out result);
					correction = 0;
					break;

				case MarkerFunctionType.BandDensity:

					FreqDomainMarkerFunctionCalculation.BandDensity(dispData,
						CenterFrequency.Value, Span.Value,
						noisebw, fftpts, AverageType.Log, GetMarkerAbsXPosition(index), GetBandSpan(index),
						out average, out result);
					correction = 0;
					break;

				default:
					// Reached for Off or any unknown type; callers only call this when the
					// function is not Off.
					throw new Exception("MarkerFunctionHandler: Unspecified MarkerFunctionType");
			}
		}

		// panel MKR menu peak search commands

		// Sets the marker to 'scpiIndex' and moves it maximum of the selected trace
		internal void MarkerMax(int scpiIndex)
		{
			// Peak commands take one-based SCPI marker numbers, and each turns the marker on
			// before searching.
			int index = scpiIndex - 1;

			if (!GetMarkerState(index))
			{
				MarkerStateDataArray[index].Value = true;
			}

			// locate the trace
			SAListParameterArray<float> resultTraceArray = (SAListParameterArray<float>)_dataDictionary.SafeGet("ResultTraceArray");

			if (resultTraceArray == null)
				return;

			int traceIndex = GetMarkerTrace(index);
			SAListValue<float> markerData = resultTraceArray[GetMarkerTrace(index)].Value;

			if (((ListValue)markerData).Length != 0)
			{
				float amptOfMarker = Single.MinValue;
				int maxX = -1;
				for (int x = 0; x < ((ListValue)markerData).Length; x++)
				{
					// Strict comparison keeps the first of equal maxima; the index stays −1 only
					// if no sample compares greater, e.g. all NaN.
					if (((float)((ListValue)markerData)[x]) > amptOfMarker)
					{
						amptOfMarker = (float)((ListValue)markerData)[x];
						maxX = x;
					}
				}
				if (maxX != -1)
				{
					MarkerXIndexDataArray[index].Value = maxX;
				}
			}
		}

		// Sets the marker to 'scpiIndex' and moves it to the closest data point that is lower in amplitude
		internal void MarkerNextLower(int scpiIndex)
		{
			int index = scpiIndex - 1;

			if (!GetMarkerState(index))
			{
				MarkerStateDataArray[index].Value = true;
			}

			// locate the trace
			SAListParameterArray<float> resultTraceArray = (SAListParameterArray<float>)_dataDictionary.SafeGet("ResultTraceArray");

			if (resultTraceArray == null)
				return;

			if (double.IsNaN(GetMarkerXIndex(index)))
			{
				return;
			}

			int traceIndex = GetMarkerTrace(index);
			SAListValue<float> markerData = resultTraceArray[GetMarkerTrace(index)].Value;

			if (((ListValue)markerData).Length != 0)
			{
				float amplOfMarkerPos = (float)((ListValue)markerData)[(int)GetMarkerXIndex(index)];
				float nextMinAmplitude = Single.MinValue;
				int nextMinX = -1;
				for (int x = 0; x < ((ListValue)markerData).Length; x++)
				{
					if (((float)((ListValue)markerData)[x]) < amplOfMarkerPos && ((float)((ListValue)markerData)[x]) > nextMinAmplitude)
					{
						nextMinAmplitude = (float)((ListValue)markerData)[x];
						nextMinX = x;
					}
				}
				if (nextMinX != -1)
				{
					MarkerXIndexDataArray[index].Value = nextMinX;
				}
			}
		}

		// Sets the marker to 'scpiIndex' and moves it to the highest data point to the left
		internal void MarkerNextLeft(int scpiIndex)
		{
			int index = scpiIndex - 1;

			if (!GetMarkerState(index))
			{
				MarkerStateDataArray[index].Value = true;
			}

			// locate the trace
			SAListParameterArray<float> resultTraceArray = (SAListParameterArray<float>)_dataDictionary.SafeGet("ResultTraceArray");

			if (resultTraceArray == null)
				return;

			if (double.IsNaN(GetMarkerXIndex(index)))
			{
				return;
			}

			int traceIndex = GetMarkerTrace(index);
			SAListValue<float> markerData = resultTraceArray[GetMarkerTrace(index)].Value;

			if (((ListValue)markerData).Length != 0)
			{
				float localMax = Single.MinValue;
				int leftX = (int)GetMarkerXIndex(index);
				for (int x = 0; x < ((int)GetMarkerXIndex(index)); x++)
				{
					if (((float)((ListValue)markerData)[x]) > localMax)
					{
						localMax = (float)((ListValue)markerData)[x];
						leftX = x;
					}
				}
				MarkerXIndexDataArray[index].Value = leftX;
			}
		}

		// Sets the marker to 'scpiIndex' and moves it to the highest data point to the right
		internal void MarkerNextRight(int scpiIndex)
		{
			int index = scpiIndex - 1;

			if (!GetMarkerState(index))
			{
				MarkerStateDataArray[index].Value = true;
			}

			// locate the trace
			SAListParameterArray<float> resultTraceArray = (SAListParameterArray<float>)_dataDictionary.SafeGet("ResultTraceArray");

			if (resultTraceArray == null)
				return;

			if (double.IsNaN(GetMarkerXIndex(index)))
			{
				return;
			}

			int traceIndex = GetMarkerTrace(index);
			SAListValue<float> markerData = resultTraceArray[GetMarkerTrace(index)].Value;

			if (((ListValue)markerData).Length != 0)
			{
				float localMax = Single.MinValue;
				int rightX = (int)GetMarkerXIndex(index);
				for (int x = ((int)GetMarkerXIndex(index) + 1); x < ((ListValue)markerData).Length; x++)
				{
					if (((float)((ListValue)markerData)[x]) > localMax)
					{
						localMax = (float)((ListValue)markerData)[x];
						rightX = x;
					}
				}
				MarkerXIndexDataArray[index].Value = rightX;
			}
		}

		internal void MarkerMin(int scpiIndex)
		{
			int index = scpiIndex - 1;

			if (!GetMarkerState(index))
			{
				MarkerStateDataArray[index].Value = true;
			}

			// locate the trace
			SAListParameterArray<float> resultTraceArray = _dataDictionary["ResultTraceArray"] as SAListParameterArray<float>;

			if (resultTraceArray == null)
				return;

			int traceIndex = GetMarkerTrace(index);
			SAListValue<float> markerData = resultTraceArray[GetMarkerTrace(index)].Value;

			if (((ListValue)markerData).Length != 0)
			{
				float amplOfMarkerPos = Single.MaxValue;
				int minX = -1;
				for (int x = 0; x < ((ListValue)markerData).Length; x++)
				{
					// Strict comparison keeps the first of equal minima.
					if (((float)((ListValue)markerData)[x]) < amplOfMarkerPos)
					{
						amplOfMarkerPos = (float)((ListValue)markerData)[x];
						minX = x;
					}
				}
				if (minX != -1)
				{
					MarkerXIndexDataArray[index].Value = minX;
				}
			}
		}

		/// <summary>
		/// Turns the given marker into a Delta marker on the trace minimum and moves its reference
		/// to the trace maximum, so the delta reading is the peak-to-peak span. It does nothing
		/// when markers are coupled, since the reference must move independently.
		/// MarkerTypeValueChanged switches the function Off for a Delta marker.
		/// </summary>
		internal void MarkerPkToPk(int scpiIndex)
		{
			// if not allowed to move reference marker, this function is invalid
			IBooleanParameter coupleMarkers = _dataDictionary["CoupleMarkers"] as IBooleanParameter;
			if (coupleMarkers != null && coupleMarkers.Value)
				return;

			int index = scpiIndex - 1;
			MarkerTypeDataArray[index].Value = MarkerType.Delta;
			int referenceIndex = GetMarkerReference(index) - 1;

			if (!GetMarkerState(referenceIndex))
			{
				MarkerStateDataArray[referenceIndex].Value = true;
			}

			// Set delta marker to trace min
			MarkerMin(index + 1);

			// move reference marker to trace max
			MarkerMax(referenceIndex+1);
		}
	}
}
