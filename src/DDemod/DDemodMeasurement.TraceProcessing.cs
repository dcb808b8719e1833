/*
 * Turns the raw results held in the MAC measurement object into display traces. It builds the
 * channel frequency response, equalizer impulse, demodulated and decoded bits, spectrum, RF
 * envelope and normalized I/Q traces. Each trace is written into a reusable resizable segment and
 * published as a list value, and a single -999 point is used when a result is unavailable.
 * CollectResultVectors then maps marker trace kinds onto those list-value parameters in one shared
 * hashtable. The remaining methods handle lifecycle hooks (start couples settings, stop clears the
 * burst status, preset requests an equalizer reset), limit line offsets, SCPI registration and
 * copying the latest I/Q acquisition into the application's capture buffer while the measurement
 * is paused.
 */
using System;
using System.Collections;
using Agilent.Common.MemoryManager;
using Keysight.SA.Data;
using System.IO;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Dsp;

namespace BriroDor.Measurements.DDemod
{
	public partial class DDemodMeasurement : MeasurementBase, BriroDor.Application.IIQCaptureMeasurement, IDDemodMeasInfoProvider,IDDemodMarkerHandler
	{
		public object StateLock
		{
			get { return _stateLock; }
		}
		public MeasMode CurrentMeasMode { get; set; }
		public bool IsUserDefinedFilterAvailable { get { return _measParamsConfig.IsUserDefinedFilterAvailable; } }
		/// <summary>
		/// Returns the same hashtable instance that CollectResultVectors clears and refills, so a
		/// caller holding it sees every later rebuild.
		/// </summary>
		public Hashtable ResultTracesCollection
		{
			get { return _resultsVectorsCollection; }
		}
        /// <summary>
        /// Fills the channel frequency response amplitude, phase and group delay traces and the
        /// equalizer impulse trace. When the equalizer is off, unsupported, or the required sync
        /// was not found, all four become a single -999 point.
        /// </summary>
        private void GetResponseTraces()
        {
            // Sync mode 1 requires a burst, 2 requires both a burst and a sync word, and 3
            // requires a sync word; any other mode value leaves state true.
            bool state = true;
            if (_macMeas.SyncMode == 1)
                state = _macMeas.BurstFound;
            else if (_macMeas.SyncMode == 2)
                state = _macMeas.BurstFound && _macMeas.SyncWordFound;
            else if (_macMeas.SyncMode == 3)
                state = _macMeas.SyncWordFound;

            if (_eqFilterState.Value && state && DDemodMeasUtils.IsSupportEqualizer(DataDictionary))
            {
                int tempLength = _macMeas.ChannelFrequencyResponseV.Length;
                

                int freqPoints, gateWidth, from, to, count;

                // Fewer than two values cannot hold one complex bin, so only the three CFR traces
                // get placeholders here; the equalizer trace below is still computed.
                if (tempLength < 2)
                {
                    _resSymbolCfrAmptdArraySegment.Resize(1);
                    _resSymbolCfrAmptdArraySegment[0] = -999f;
                    _resSymbolCfrPhaseArraySegment.Resize(1);
                    _resSymbolCfrPhaseArraySegment[0] = -999f;
                    _resSymbolCfrGroupDelayArraySegment.Resize(1);
                    _resSymbolCfrGroupDelayArraySegment[0] = -999f;
                }
                else
                {
                    // Copies the interleaved I/Q response into the working segment that the loops
                    // below index.
                    _macMeas.ChannelFrequencyResponseV.CopyTo(_resSymbolChanFreqResponseArraySegment, 0, 0, tempLength, true);

                    // The response vector holds interleaved I/Q pairs, so freqPoints is the number
                    // of complex bins. The gate drops gateWidth bins at each edge. For example,
                    // 256 values give 128 bins, gateWidth = floor(128/1.28/2) = 50, to = 77, from
                    // = 50, and count = 28 bins (indices 50..77 after the gateWidth offset in the
                    // loop).
                    freqPoints = (int)tempLength / 2;
                    gateWidth = (int)Math.Floor(freqPoints / 1.28 / 2);
                    to = freqPoints - 1 - gateWidth;
                    from = gateWidth;
                    count = to - from + 1;

                    // Segments are resized only when the length changes. Group delay has one point
                    // fewer because it comes from differences of adjacent phase points.
                    if (_resSymbolCfrAmptdArraySegment.Length != count)
                        _resSymbolCfrAmptdArraySegment.Resize(count);
                    if (_resSymbolCfrPhaseArraySegment.Length != count)
                        _resSymbolCfrPhaseArraySegment.Resize(count);
                    if (_resSymbolCfrGroupDelayArraySegment.Length != count - 1)
                        _resSymbolCfrGroupDelayArraySegment.Resize(count - 1);

                    double rval = 0;
                    for (int n = 0; n < count; n++)
                    {
                        // Amplitude is power in dB, 10*log10(I^2+Q^2); a bin with I=3 and Q=4
                        // gives 10*log10(25), about 13.98 dB.
                        rval = Math.Log10(_resSymbolChanFreqResponseArraySegment[2 * (n + gateWidth)] * _resSymbolChanFreqResponseArraySegment[2 * (n + gateWidth)] + _resSymbolChanFreqResponseArraySegment[2 * (n + gateWidth) + 1] * _resSymbolChanFreqResponseArraySegment[2 * (n + gateWidth) + 1]);
                        _resSymbolCfrAmptdArraySegment[n] = 10 * (float)rval;

                        // The group delay loop divides phase differences by 360, so this phase is
                        // used as degrees.
                        rval = DDemodMeasUtils.CalcPhase(_resSymbolChanFreqResponseArraySegment[2 * (n + gateWidth)], _resSymbolChanFreqResponseArraySegment[2 * (n + gateWidth) + 1]);
                        _resSymbolCfrPhaseArraySegment[n] = (float)(rval);
                    }

                    double vaaa = 0;
                    for (int n = 0; n < count - 1; n++)
                    {
                        // The phase step is turned into cycles (difference/360), scaled by 1e9,
                        // and divided by the bin spacing symbolRate/(freqPoints-1). Example: a 36
                        // degree step, symbol rate 1e6 and 101 points give a spacing of 1e4, so
                        // 0.1*1e9/1e4 stores 10000.
                        vaaa = (_resSymbolCfrPhaseArraySegment[n + 1] - _resSymbolCfrPhaseArraySegment[n]) / 360 * 1e9 / (_symbolRate.Value / (freqPoints - 1));
                        _resSymbolCfrGroupDelayArraySegment[n] = (float)(vaaa);
                    }
                }

                // Both branches above reach this point, so the -999 placeholders are published the
                // same way as real data.
                _resSymbolCfrAmptdV.Value = ListValueUtil.GetSAListValue(_resSymbolCfrAmptdArraySegment);
                _resSymbolCfrPhaseV.Value = ListValueUtil.GetSAListValue(_resSymbolCfrPhaseArraySegment);
                _resSymbolCfrGroupDelayV.Value = ListValueUtil.GetSAListValue(_resSymbolCfrGroupDelayArraySegment);

                // Impulse length spans (filter length - 1) symbols at pointsPerSymbol points plus
                // one, capped by the complex taps in EqualizerV. Example: length 21 at 4 points
                // per symbol gives 81, but if EqualizerV holds 100 floats (50 taps), only 50
                // points are used.
                int temp = (_eqFilterLength.Value - 1) * _pointsPerSymbol.Value + 1;
                int count1 = temp;
                int count2 = _macMeas.EqualizerV.Length / 2;
                count1 = temp > count2 ? count2 : temp;
                // If the captured length is 1, we need to use some dummy data.
                if (count1 < 2)
                {
                    _resEqResponseArraySegment.Resize(1);
                    _resEqResponseArraySegment[0] = -999f;
                }
                else
                {
                    _resEqResponseArraySegment.Resize(count1);
                    for (int n = 0; n < count1; n++)
                    {
                        // Each point is tap power in dB, 10*log10(I^2+Q^2), read from interleaved
                        // I/Q pairs.
                        double val = _macMeas.EqualizerV[2 * n] * _macMeas.EqualizerV[2 * n] + _macMeas.EqualizerV[2 * n + 1] * _macMeas.EqualizerV[2 * n + 1];
                        _resEqResponseArraySegment[n] = (float)(Math.Log10(val) * 10);
                    }
                }

                _resEqResponseV.Value = ListValueUtil.GetSAListValue(_resEqResponseArraySegment);
            }
            else
            {
                // Equalizer results are not valid here, so every response trace is published as a
                // single -999 point.
                _resSymbolCfrAmptdArraySegment.Resize(1);
                _resSymbolCfrAmptdArraySegment[0] = -999f;
                _resSymbolCfrPhaseArraySegment.Resize(1);
                _resSymbolCfrPhaseArraySegment[0] = -999f;
                _resSymbolCfrGroupDelayArraySegment.Resize(1);
                _resSymbolCfrGroupDelayArraySegment[0] = -999f;

                _resSymbolCfrAmptdV.Value = ListValueUtil.GetSAListValue(_resSymbolCfrAmptdArraySegment);
                _resSymbolCfrPhaseV.Value = ListValueUtil.GetSAListValue(_resSymbolCfrPhaseArraySegment);
                _resSymbolCfrGroupDelayV.Value = ListValueUtil.GetSAListValue(_resSymbolCfrGroupDelayArraySegment);
                _resEqResponseArraySegment.Resize(1);
                _resEqResponseArraySegment[0] = -999f;

                _resEqResponseV.Value = ListValueUtil.GetSAListValue(_resEqResponseArraySegment);
            }
        }

		/// <summary>
		/// Publishes at most measInterval symbols' worth of bits. For example, 100 symbols at 2
		/// bits per symbol allow 200 bits, or fewer if the MAC produced fewer.
		/// </summary>
		private void GetDemodBits()
		{
			var maxCount = _measInterval.Value*DDemodMeasUtils.GetBitsPerSymbol(DataDictionary);
			var count = Math.Min(maxCount, _macMeas.DemodBitsV.Length);

			_macMeas.DemodBitsV.CopyTo(_resDemodBitsArraySegment, 0, 0, count, true);
			_resDemodBitsV.Value = ListValueUtil.GetSAListValue(_resDemodBitsArraySegment);
		}

		/// <summary>
		/// With decoding off, publishes a -999 placeholder and returns. Otherwise GetDecodeResults
		/// is called before DecodeBitsV's length is read and copied.
		/// </summary>
		private void GetDecodeBits()
		{
			if (!_decodeState.Value)
			{
				_resDecodeBitsArraySegment.Resize(1);
				_resDecodeBitsArraySegment[0] = -999f;
				_resDecodeBitsV.Value = ListValueUtil.GetSAListValue(_resDecodeBitsArraySegment);
				return;
			}

			DDemodResultUtils.GetDecodeResults(DataDictionary, _macMeas);

			var count = _macMeas.DecodeBitsV.Length;
			_macMeas.DecodeBitsV.CopyTo(_resDecodeBitsArraySegment, 0, 0, count, true);
			_resDecodeBitsV.Value = ListValueUtil.GetSAListValue(_resDecodeBitsArraySegment);
		}

		/// <summary>
		/// For each of the six limit handlers with display on, binds the limit to its window, sets
		/// the X offset for raw time traces, forces a rebuild and raises the matching
		/// LimitIsChanged flag.
		/// </summary>
		protected virtual void UpdateLimitLines()
		{
			var limitTrace = DataDictionary.SafeGet<IIntParameterArray>("LimitTrace");
			var limitIsChanged = DataDictionary.SafeGet<IBooleanParameterArray>("LimitIsChanged");
			var syncWordStarTime = DataDictionary.SafeGet<IDoubleParameter>("ResSyncWordStartTime");
			for( int i = 0; i < 6; i++ )
			{
				if( _limitsHandler[i].LimitDisplayOn)
				{
					// LimitTrace holds 1-based window numbers, so 1 is subtracted to get the
					// window index.
					int windowIndex = limitTrace[i].Value -1;
					_limitsHandler.UpdateLimitResultTraceProperties(i, windowIndex);

					// Only raw main time traces get an X offset. Relative to sync uses the sync
					// word start plus the trigger delay, with 0 replacing a NaN start. Relative to
					// trigger uses the trigger delay alone. Other reference types keep their
					// current offset.
					if (IsPreDemodTimeTrace(i))
					{
						if (_limitsHandler[i].XReferenceType == LimitXReference.RelativeToSync)
						{
							_limitsHandler[i].XReferenceOffset = double.IsNaN(syncWordStarTime.Value) ? (0.0 + GetTriggerDelayTime()) : (syncWordStarTime.Value + GetTriggerDelayTime());
						}
						else if (_limitsHandler[i].XReferenceType == LimitXReference.RelativeToTrigger)
						{
							_limitsHandler[i].XReferenceOffset = GetTriggerDelayTime();
						}
					}
					_limitsHandler[i].ForceRebuildLimitTrace();
					limitIsChanged[i].Value = true;
				}
			}
		}
		/// <summary>
		/// Reads the limit's 1-based window number again and checks whether that window's result
		/// selection is RawMainTime.
		/// </summary>
		private bool IsPreDemodTimeTrace(int index)
		{
			int windowIndex = DataDictionary.SafeGet<IIntParameterArray>("LimitTrace")[index].Value - 1;
			TraceDataType dataType = (TraceDataType) DataDictionary.SafeGet<IEnumParameterArray>("WindowResultSelection")[windowIndex].Value;
			return dataType == TraceDataType.RawMainTime;
		}
		/// <summary>
		/// Crops input to the requested bandwidth, averages into buffer, then writes log values to
		/// output. Example: 1000 bins with 80 requested of 100 gives fraction 0.2, from=100 and
		/// to=899. Double sideband then starts at 100 for 800 bins; single sideband starts at
		/// round(500) for 400 bins.
		/// </summary>
		private void CalcSpectrum(ArraySegmentEx<float> input, ArraySegmentEx<float> output, ArraySegmentEx<float> buffer, double requestBw, double actualBw, double factor = 20, double offsetAmplitude = 0, bool isAlwaysDSB = false, Averaging.AverageType averageType = Averaging.AverageType.Rms)
		{
			if( requestBw <= actualBw)
			{
				double fraction = 1 - requestBw / actualBw;
				int from = (int)Math.Floor(input.Length * fraction / 2);
				int start = IsDoubleSideBandSpectrum(isAlwaysDSB) ? from : (int)Math.Round(input.Length / 2.0);
				int to = (input.Length - 1) - from;
				int count = to - start + 1;
				if (buffer.Length != count)
					buffer.Resize(count);
				// A counter below 2 overwrites buffer with the cropped input. Otherwise the
				// previous buffer contents, the counter and the average type are handed to
				// VectorAverage.
				if (_averageCounter.Value < 2)
				{					
					input.CopyTo(buffer, start, 0, count);
				}
				else
				{
                    BriroDor.Dsp.MathUtilities.VectorAverage(input, buffer, start, 0, count, _averageCounter.Value, averageType);
				}
			}
			else
			{
				// A request wider than the captured bandwidth cannot be cropped, so the whole
				// input is used.
				if (buffer.Length != input.Length)
					buffer.Resize(input.Length);
				if (_averageCounter.Value < 2)
				{					
					input.CopyTo(buffer, 0, 0, input.Length);
				}
				else
				{
					Averaging.DoAverage(input, buffer, _averageCounter.Value, averageType);
				}
			}

			if (output.Length != buffer.Length)
				output.Resize(buffer.Length);
			if (IsDoubleSideBandSpectrum(isAlwaysDSB))
			{
				// With the default factor 20, buffer values are treated as magnitudes, and
				// offsetAmplitude is added after the log.
				for (int i = 0; i < buffer.Length; i++)
				{
					output[i] = (float) (factor*MathUtilities.Log10(buffer[i]) + offsetAmplitude);
				}
			}
			else
			{
				// In single sideband every bin except index 0 is scaled before the log: by 2 with
				// I/Q normalization on, else by sqrt2. With factor 20 this adds about 6.02 dB or
				// 3.01 dB.
				double factor2 = _iqNormalize.Value ? 2 : (MathUtilities.Sqrt2);
				output[0] = (float) (factor * MathUtilities.Log10(buffer[0 ]) + offsetAmplitude);
				for (int i = 1; i < buffer.Length; i++)
				{
					output[i] = (float) (factor * MathUtilities.Log10(buffer[i]*factor2) + offsetAmplitude);
				}
			}
		}

		/// <summary>
		/// The spectrum is double sideband for I/Q modulation formats or whenever the caller forces
		/// it.
		/// </summary>
		private bool IsDoubleSideBandSpectrum(bool isAlwaysDSB)
		{
			return DDemodMeasUtils.IsIqModulation(DataDictionary) || isAlwaysDSB;			
		}

		/// <summary>
		/// Converts interleaved I/Q points from offsetPoints up to numPoints into dBm power using
		/// the input's volts-squared to dBm offset. Powers below double.Epsilon are raised to it so
		/// the log stays finite.
		/// </summary>
		private void GenerateRFEnvelopeTrace(IArraySegmentEx<float> input, ArraySegmentEx<float> output, int numPoints, int offsetPoints,bool averageState, int averageCount)
		{
			int count = numPoints - offsetPoints;
			double volttosqdbm = ActiveInput.GetVoltsSqToDbm();
			if (output.Length != count)
				output.Resize(count);

			if (averageState)
			{
				// An average count of 1 starts a new average, so output is overwritten instead of
				// blended.
				if (averageCount == 1)
				{
					for (int i = 0; i < count; i++)
					{
						double val = input[2 * (offsetPoints + i)] * input[2 * (offsetPoints + i)] + input[2 * (offsetPoints + i) + 1] * input[2 * (offsetPoints + i) + 1];
						if (val < double.Epsilon)
							val = double.Epsilon;
						output[i] = (float)(10 * Math.Log10(val) + volttosqdbm);
					}
				}
				else
				{
					
					for (int i = 0; i < count; i++)
					{
						double val = input[2 * (offsetPoints + i)] * input[2 * (offsetPoints + i)] + input[2 * (offsetPoints + i) + 1] * input[2 * (offsetPoints + i) + 1];
						if (val < double.Epsilon)
							val = double.Epsilon;
						// Output still holds the previous averaged dBm trace. It is converted back
						// to linear power and weighted (n-1)/n against 1/n of the new point. For
						// example, count 4 with previous 1.0 and new 2.0 gives (3*1+2)/4 = 1.25
						// before returning to dBm.
						double val2 = Math.Pow(10, (output[i] - volttosqdbm) / 10f);
						val2 = ((averageCount - 1) * val2 + val) / averageCount;
						output[i] = (float)(10 * Math.Log10(val2) + volttosqdbm);
					}
				}
			}
			else
			{
				for (int i = 0; i < count; i++)
				{
					double val = input[2 * (offsetPoints + i)] * input[2 * (offsetPoints + i)] + input[2 * (offsetPoints + i) + 1] * input[2 * (offsetPoints + i) + 1];
					if (val < double.Epsilon)
						val = double.Epsilon;
					output[i] = (float)(10 * Math.Log10(val) + volttosqdbm);
				}
			}
		}

		private double NormalizeIqTrace(ArraySegmentEx<float> iqInputTrace, ArraySegmentEx<float> iTraceToNormalized, ArraySegmentEx<float> qTraceToNormalized)
		{
			if (iqInputTrace.Length % 2 != 0)
			{
				throw new ArgumentException(
					String.Concat(
						"DDemodMeasurement.NormalizeIqTrace(): The length of iqInputTrace (", iqInputTrace.Length,
						") is an odd number."));
			}

			int count = (int)(iqInputTrace.Length / 2);

			double magMax = 1;

			if (count > 0)
				// Normalize the trace to the max mag.
				magMax = BriroDor.Dsp.MathUtilities.MagMax(iqInputTrace);

			double arg = 1 / magMax;

			iTraceToNormalized.Resize(count);
			qTraceToNormalized.Resize(count);
			for (int i = 0; i < count; i++)
			{
				iTraceToNormalized[i] = (float)(arg * iqInputTrace[2 * i]);
				qTraceToNormalized[i] = (float)(arg * iqInputTrace[2 * i + 1]);
			}
			return arg;
		}

		private double NormalizeTrace(ArraySegmentEx<float> inputTrace, ArraySegmentEx<float> iTraceToNormalized, ArraySegmentEx<float> qTraceToNormalized)
		{
			
			int count = inputTrace.Length;

			double magMax = 1;

			if (count > 0)
				// Normalize the trace to the max mag.
				magMax = BriroDor.Dsp.MathUtilities.MagMax(inputTrace);

			double arg = 1 / magMax;

			iTraceToNormalized.Resize(count);
			qTraceToNormalized.Resize(count);
			for (int i = 0; i < count; i++)
			{
				iTraceToNormalized[i] = (float)(arg * inputTrace[i]);
				qTraceToNormalized[i] = (float)(0);
			}
			return arg;
		}

		/// <summary>
		/// With truncateTo set, copies every interval-th element and shrinks count so index
		/// (count-1)*interval stays inside src. Example: src 10, length 5, interval 3 needs index
		/// 12, so count becomes 9/3+1 = 4 and reads 0, 3, 6 and 9. Without it, interval is ignored
		/// and the first min(length, src.Length) elements are copied.
		/// </summary>
		private void CopyArrayWithDecimation(ArraySegmentEx<float> src, ArraySegmentEx<float> dst, int length, int interval, bool truncateTo)
		{
			int count = length;
			if (truncateTo)
			{
				if (src.Length < (count - 1) * interval + 1)
					count = (src.Length - 1) / interval + 1;
				if (dst.Length != count)
					dst.Resize(count);

				for (int i = 0; i < count; i++)
				{
					dst[i] = src[i * interval];
				}
			}
			else
			{
				if (src.Length < count)
					count = src.Length;
				if (dst.Length != count)
					dst.Resize(count);

				for (int i = 0; i < count; i++)
				{
					dst[i] = src[i];
				}
			}
		}

		protected virtual void CollectResultVectors()
		{
			// Clear is needed first because Hashtable.Add throws on a key that is already present.
			// The eye diagram and time markers of the same I/Q component share one parameter
			// object.
			_resultsVectorsCollection.Clear();
			_resultsVectorsCollection.Add(MarkerTrace.IqMeasPolar, _resIqNormalizedMeasDataV);
			_resultsVectorsCollection.Add(MarkerTrace.IqRefPolar, _resIqNormalizedRefDataV);

			_resultsVectorsCollection.Add(MarkerTrace.RfEnvelope, _resIqRawDataEnvelopeV);
			_resultsVectorsCollection.Add(MarkerTrace.SearchTime, _resIqSearchTimeEnvelopeV);
			_resultsVectorsCollection.Add(MarkerTrace.Time, _resIqTimeEnvelopeV);

			_resultsVectorsCollection.Add(MarkerTrace.RfSpectrum, _resIqRawSpectrumV);
			_resultsVectorsCollection.Add(MarkerTrace.EVM, _resSymbolEvmV);
			_resultsVectorsCollection.Add(MarkerTrace.MagError, _resSymbolMagErrorV);
			_resultsVectorsCollection.Add(MarkerTrace.PhaseError, _resSymbolPhaseErrorV);
			_resultsVectorsCollection.Add(MarkerTrace.IMeasEyeDiagram, _resMeasPointINormDataV);
			_resultsVectorsCollection.Add(MarkerTrace.QMeasEyeDiagram, _resMeasPointQNormDataV);
			_resultsVectorsCollection.Add(MarkerTrace.IRefEyeDiagram, _resRefPointINormDataV);
			_resultsVectorsCollection.Add(MarkerTrace.QRefEyeDiagram, _resRefPointQNormDataV);
			_resultsVectorsCollection.Add(MarkerTrace.IMeasTime, _resMeasPointINormDataV);
			_resultsVectorsCollection.Add(MarkerTrace.QMeasTime, _resMeasPointQNormDataV);
			_resultsVectorsCollection.Add(MarkerTrace.IRefTime, _resRefPointINormDataV);
			_resultsVectorsCollection.Add(MarkerTrace.QRefTime, _resRefPointQNormDataV);
			_resultsVectorsCollection.Add(MarkerTrace.IqMeasSpectrum, _resIqMeasSpectrumV);
			_resultsVectorsCollection.Add(MarkerTrace.IqRefSpectrum, _resIqRefSpectrumV);
			_resultsVectorsCollection.Add(MarkerTrace.EvmSpectrum, _resEvmSpectrumV);
			_resultsVectorsCollection.Add(MarkerTrace.ChFreqRespAmptd, _resSymbolCfrAmptdV);
			_resultsVectorsCollection.Add(MarkerTrace.ChFreqRespPhase, _resSymbolCfrPhaseV);
			_resultsVectorsCollection.Add(MarkerTrace.ChFreqRespGroupDelay, _resSymbolCfrGroupDelayV);
			_resultsVectorsCollection.Add(MarkerTrace.EqImpulse, _resEqResponseV);
		}

		private double GetTriggerDelayTime()
		{
			// The delay counts only when the trigger source is not the enum's default value and
			// the delay state is on; otherwise 0 is returned.
			if (_triggerSource.Value == default(TriggerSource) || !_triggerDelayState.Value)
				return 0;

			return _triggerDelay.Value;
		}

		public override void Start()
		{
			base.Start();
			// Coupling runs after the base start so that format-dependent choices match the
			// current settings.
			DoDefaultCoupling();
		}

		public override void Stop()
		{
			base.Stop();
			// The burst-not-found status is cleared and published only when it was set, so a stop
			// without that status publishes nothing.
			if( _statusBitsManager.BurstNotFoundState )
			{
				_statusBitsManager.BurstNotFoundState = false;
				_statusBitsManager.PublishBurstNotFoundStatus();
			}
		}

		protected override void SwappedIn()
		{
			base.SwappedIn( );
			var validDataSettings = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
			MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, validDataSettings);
		}


		public override void Preset()
		{
			base.Preset();
			// After the base preset, an equalizer reset is requested only where the format
			// supports an equalizer.
			if (DDemodMeasUtils.IsSupportEqualizer(DataDictionary)) _eqFilterReset.Value = true;
		}

		/// <summary>
		/// Enables or disables filter and normalization choices to match the modulation format.
		/// Format-specific parts run only in Vma mode; the equalizer part runs in every mode.
		/// </summary>
		private void DoDefaultCoupling()
		{
			if( CurrentMeasMode == MeasMode.Vma)
			{
				if (DDemodMeasUtils.IsCpmFmFormat(DataDictionary))
				{
					_refFilterType.Members[RefFilterType.RectangularOneSymbolDuration].Enabled = true;
					_refFilterType.Members[RefFilterType.RaisedCosineThreeSymbolDuration].Enabled = true;
					_refFilterType.Members[RefFilterType.RaisedCosineFourSymbolDuration].Enabled = true;
				}
				else
				{
					_refFilterType.Members[RefFilterType.RectangularOneSymbolDuration].Enabled = false;
					_refFilterType.Members[RefFilterType.RaisedCosineThreeSymbolDuration].Enabled = false;
					_refFilterType.Members[RefFilterType.RaisedCosineFourSymbolDuration].Enabled = false;
				}
				if (DDemodMeasUtils.IsShapedOqpskFormat(DataDictionary))
				{
					_refFilterType.Members[RefFilterType.ShapedOffsetQpskTGIrig10604].Enabled = true;
				}
				else
				{
					_refFilterType.Members[RefFilterType.ShapedOffsetQpskTGIrig10604].Enabled = false;
				}

				if (DDemodMeasUtils.IsEdgeFormat(DataDictionary))
				{
					_measFilterType.Members[MeasFilterType.Edge].Enabled = true;
					_refFilterType.Members[RefFilterType.Edge].Enabled = true;
				}
				else
				{
					_measFilterType.Members[MeasFilterType.Edge].Enabled = false;
					_refFilterType.Members[RefFilterType.Edge].Enabled = false;
				}

				if (DDemodMeasUtils.IsOffsetQpskFormat(DataDictionary) || DDemodMeasUtils.IsShapedOqpskFormat(DataDictionary))
					DDemodMeasUtils.DoCouplingForOffsetQpsk(DataDictionary);

				// EDGE forces one point per symbol and locks that setting.
				if (DDemodMeasUtils.IsEdgeFormat(DataDictionary))
				{
					_pointsPerSymbol.Value = 1;
					_pointsPerSymbol.Enabled = false;
				}
				else
					_pointsPerSymbol.Enabled = true;

				// Reference RMS normalization stays selectable only for the QAM, APSK and DVB QAM
				// formats listed. For other formats, a current ReferenceRms value is moved to
				// ConstellationMaximum before the member is disabled.
				switch ((ModulationFormat) _modulationFormat.Value)
				{
					case ModulationFormat.Qam16:
					case ModulationFormat.Qam32:
					case ModulationFormat.Qam64:
					case ModulationFormat.Qam256:
					case ModulationFormat.Qam128:
					case ModulationFormat.Qam512:
					case ModulationFormat.Qam1024:
					case ModulationFormat.Apsk16:
					case ModulationFormat.Apsk32:
					case ModulationFormat.DvbQam16:
					case ModulationFormat.DvbQam32:
					case ModulationFormat.DvbQam64:
					case ModulationFormat.DvbQam128:
					case ModulationFormat.DvbQam256:
						_evmNormalizationRef.Members[NormalizationReference.ReferenceRms].Enabled = true;
						break;
					default:
						if ((NormalizationReference) _evmNormalizationRef.Value == NormalizationReference.ReferenceRms)
							_evmNormalizationRef.Value = NormalizationReference.ConstellationMaximum;
						_evmNormalizationRef.Members[NormalizationReference.ReferenceRms].Enabled = false;
						break;
				}
			}

			// Without equalizer support, the equalizer state value is set to false and the other
			// equalizer settings are disabled.
			if( DDemodMeasUtils.IsSupportEqualizer(DataDictionary))
			{
				_eqFilterState.Enabled = true;
				_eqFilterLength.Enabled = true;
				_eqFilterHoldState.Enabled = true;
				_eqFilterConvergence.Enabled = true;
				_eqFilterReset.Enabled = true;
			}
			else
			{
				_eqFilterState.Value = false;
				_eqFilterLength.Enabled = false;
				_eqFilterHoldState.Enabled = false;
				_eqFilterConvergence.Enabled = false;
				_eqFilterReset.Enabled = false;
			}
		}

		public override void AddScpi(ScpiTree theTree)
		{
			base.AddScpi(theTree);
			// Removes the synthesis auto state node under this measurement's SENSe subtree after
			// the base tree has been built.
			theTree.RemoveNode(":SENSe:"+ ScpiName + ":FREQuency:SYNThesis:AUTO:STATe");
            // The user-defined filter, sync pattern and constellation SCPI events are all gated by
            // the same user-defined filter flag.
            if(_measParamsConfig.IsUserDefinedFilterAvailable)
                _udFilterCoefParamEvents.ConnectSpiderman(theTree, ScpiExtender);
            if(_measParamsConfig.IsUserDefinedFilterAvailable)
                _udSyncPatternParamEvents.ConnectSpiderman(theTree, ScpiExtender);
            if(_measParamsConfig.IsUserDefinedFilterAvailable)
                _udConstlnStateParamEvents.ConnectSpiderman(theTree, ScpiExtender);
			if (_measParamsConfig.IsLimitLineAvailable)
				_limitParamEvents.ConnectSpiderman(theTree, ScpiExtender, ScpiName);
			_rds.ConnectSpiderman(theTree);
		}

		public void SetStatusForUpdate()
		{
			_statusForUpdate = true;
		}

		public bool GetStatusForUpdate()
		{
			return _statusForUpdate;
		}

		/// <summary>
		/// Pauses the measurement, and every exit path resumes it. The MAC acquisition table is
		/// handed to the application before its keys are checked, so early returns after that point
		/// still leave it assigned.
		/// </summary>
		public void StoreRawdataToCaptureBuffer()
		{
			Pause();
			var app = ParentApplication as IIQCaptureApplication;
			if( app == null)
			{
				Resume();
				return;
			}
			if (_macMeas.IQAcquisitionTable == null)
			{
				Resume();
				return;
			}
			app.IQDataTable = _macMeas.IQAcquisitionTable;
			if (!_macMeas.IQAcquisitionTable.Contains("DataFloat") ||
				!_macMeas.IQAcquisitionTable.Contains("ActualAcquisitionPoints") ||
				!_macMeas.IQAcquisitionTable.Contains("SampleInterval"))
			{
				Resume();
				return;
			}

			double sampleInterval = 0 ;
			if (_macMeas.IQAcquisitionTable["SampleInterval"] != null)
			    sampleInterval= (double) _macMeas.IQAcquisitionTable["SampleInterval"];
			
			// A missing or null SampleInterval leaves the value at 0, which ends the copy here.
			if (sampleInterval == 0)
			{
				Resume();
				return;
			}
			float[] iqData = _macMeas.IQAcquisitionTable["DataFloat"] as float[];
			Int32 pairs = (Int32)_macMeas.IQAcquisitionTable["ActualAcquisitionPoints"];

			// Copies only when the float array holds at least the reported number of pairs; for
			// example, 1000 pairs need 2000 floats. The capture buffer is created once and then
			// resized on each call.
			if (iqData != null && iqData.Length >= pairs * 2)
			{
				if (app.CaptureBuffer == null)
					app.CaptureBuffer = new Keysight.NativeMemory.Arrays.SingleArray(pairs * 2);
				app.CaptureBuffer.Resize(2 * pairs);
				Keysight.NativeMemory.Arrays.NativeArray.CopyFrom(app.CaptureBuffer, iqData, 0, 0, pairs * 2);
				// The table's DataFloat entry is replaced by the native capture buffer after the
				// copy.
				app.IQDataTable["DataFloat"] = app.CaptureBuffer;
			}
			Resume();
		}
		
		/// <summary>
		/// Rejects the reset with a settings-conflict message when the equalizer cannot apply: for
		/// 2FSK formats in ZigBee mode, or for non-I/Q modulation in other modes. Otherwise sets
		/// the reset flag and calls AbortAndRestart(true).
		/// </summary>
		public void DoResetEqualizerCoeffs()
		{
			if (CurrentMeasMode == MeasMode.ZigBee)
			{
				if (DDemodMeasUtils.Is2FskFormat(DataDictionary))
				{
					_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
						SoftpanelResources.EqualizerNotAvailForZWave);
					return;
				}
			}
			else
			{
				if (!DDemodMeasUtils.IsIqModulation(DataDictionary))
				{
					string err = string.Format(SoftpanelResources.EqualizerNotAvailWhileModFormatIs,
						EnumUtils.GetGuiName((ModulationFormat)_modulationFormat.Value));
					_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, err);
					return;
				}
			}
			_eqFilterReset.Value = true;
			AbortAndRestart(true);
		}
	}
}
