/*
 * Computes marker readouts from a trace of dB values: band power, band density, and a noise marker
 * with detector correction. FindBucket turns marker frequency and span into fractional point
 * positions. Band power and density then sum linear power over whole points inside the band and
 * weight the two edge points by the share the band covers (CalculatePower). Non-RMS averages and
 * the noise marker use GetAveragePowerInDBm over whole points only. Everything is static and
 * stateless, and a band reaching past either trace end throws ArgumentOutOfRangeException.
 */
using System;
using System.Globalization;
using Ccl = Keysight.Ccl;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Helper class for marker functions "Peak",  "Band Power" etc. 
	/// </summary>
	public class FreqDomainMarkerFunctionCalculation
	{
		/// <summary>
		/// Returns the fractional point index of freq, with 0 at the start frequency and
		/// sweepPoints - 1 at the stop. For example, center 1000, span 1000 and 11 points give
		/// start 500 and spacing 100, so 750 maps to 2.5. With one point, the span covers -0.5 to
		/// 0.5 around point 0.
		/// </summary>
		private static double FindBucket(double freq, double centerFreq, double span, 
			int sweepPoints)
		{
			double startFreq = centerFreq - (span / 2);

			if (sweepPoints == 1)
			{
				return (freq - startFreq) / span - 0.5;
			}

			double bucketWidth = span / (sweepPoints - 1);
			double bucket = (freq - startFreq) / bucketWidth;
			return bucket;
		}

        public static void BandPower(ListValue trace, double centerFreq, double span,
            double noiseBw, int sweepPoints, Types.AverageType avgType,
            double markerFreq, double markerSpan,
            out double average, out double result)
        {

            BandPower(trace, true, centerFreq, span, noiseBw, sweepPoints, avgType, markerFreq, markerSpan,
                out average, out result);
        }



		public static void BandPower(ListValue trace, bool isFreqDomain, double centerFreq, double span,
			double noiseBw, int sweepPoints, Types.AverageType avgType,
			double markerFreq, double markerSpan,
			out double average, out double result)
		{
			double startFreq = markerFreq - markerSpan / 2;
			double stopFreq = markerFreq + markerSpan / 2;

			if (startFreq < (centerFreq - (span / 2)) ||
				stopFreq > (centerFreq + (span / 2)))
			{
				throw new ArgumentOutOfRangeException("MarkerSpan",
					"MarkerSpan is out of the trace frequency Range");
			}

			double startBucket = FindBucket(startFreq, centerFreq, span, sweepPoints);
			double stopBucket = FindBucket(stopFreq, centerFreq, span, sweepPoints);

			// Points startIndex..endIndex count whole, while startIndex - 1 and endIndex + 1 are
			// the edges CalculatePower weights. For example, buckets 2.3 and 6.8 give indexes
			// 3..6, with point 2 weighted 0.2 and point 7 weighted 0.3: 4.5 points, equal to
			// stopBucket - startBucket.
			int startIndex = (int) Math.Round(startBucket) + 1;
			int endIndex = (int) Math.Round(stopBucket) - 1;
			double totalPower = CalculatePower(trace, stopBucket, startBucket, startIndex, endIndex);
			// A zero-width band counts as one point so the divisions below stay defined.
			double totalBuckets = startBucket == stopBucket ? 1 : (stopBucket - startBucket);

			if (isFreqDomain)
			{
				if (markerSpan == 0)
				{
					// A zero marker span becomes one point spacing, matching the single point
					// CalculatePower returned for it.
					markerSpan = span / (sweepPoints - 1);
				}

				// Power(dB/Hz) * markerSpan(Hz)
				double powerDBc = (markerSpan / noiseBw) * (1 / totalBuckets) * totalPower;
				// Mean linear power per point times markerSpan / noiseBw, in dB. For example, a
				// flat 0 dB trace, a 1 MHz band and a 100 kHz noise bandwidth give 10.
				result = (10 * Math.Log10(powerDBc));
			}
			else
			{
				result = (10 * Math.Log10((1 / totalBuckets) * totalPower));
			}

            // calc Average
            if (avgType == Types.AverageType.Rms)
            {
                average = 10 * Math.Log10(totalPower / totalBuckets);
            }
            else
            {
                // Other average types use only points lying inside the band and pass
                // Detector.Normal, so the Sample-detector switch to RMS never applies here.
                startIndex = (int)Math.Ceiling(startBucket);
                endIndex = (int)Math.Floor(stopBucket);
                average = GetAveragePowerInDBm(avgType, Types.Detector.Normal, startIndex, endIndex, trace);
            }
		}

		public static void BandDensity(ListValue trace, double centerFreq, double span,
			double noiseBw, int sweepPoints, Types.AverageType avgType,
			double markerFreq, double markerSpan,
			out double average, out double result)
		{
			double startFreq = markerFreq - markerSpan / 2;
			double stopFreq = markerFreq + markerSpan / 2;

			if (startFreq < (centerFreq - (span / 2)) ||
				stopFreq > (centerFreq + (span / 2)))
			{
				throw new ArgumentOutOfRangeException("MarkerSpan",
					"MarkerSpan is out of the trace frequency Range");
			}

			double startBucket = FindBucket(startFreq, centerFreq, span, sweepPoints);
			double stopBucket = FindBucket(stopFreq, centerFreq, span, sweepPoints);

			int startIndex = (int)Math.Round(startBucket) + 1;
			int endIndex = (int)Math.Round(stopBucket) - 1;
			// Same steps as BandPower, but the result is mean power per point divided by noiseBw,
			// so it does not depend on markerSpan.
			double totalPower = CalculatePower(trace, stopBucket, startBucket, startIndex, endIndex);
			double totalBuckets = startBucket == stopBucket ? 1 : (stopBucket - startBucket);

			// Power(dB/Hz) * markerSpan(Hz)
			double powerDBc = totalPower / (noiseBw * totalBuckets);
			result = (10 * Math.Log10(powerDBc));

            // calc Average
            if (avgType == Types.AverageType.Rms)
            {
                average = 10 * Math.Log10(totalPower / totalBuckets);
            }
            else
            {
                // As in BandPower, non-RMS averages use the points whose position lies inside
                // the band.
                startIndex = (int)Math.Ceiling(startBucket);
                endIndex = (int)Math.Floor(stopBucket);
                average = GetAveragePowerInDBm(avgType, Types.Detector.Normal, startIndex, endIndex, trace);
            }
		}

		/// <summary>
		/// Trace values are dB and are summed as 10^(x/10): whole points plus the two neighbouring
		/// points, each scaled by its fraction inside the band.
		/// </summary>
		private static double CalculatePower(ListValue trace, double endBucket, 
			double startBucket, int startIndex, int endIndex)
		{
			double totalPower = 0;
			for (int i = startIndex; i <= endIndex; i++)
			{
				totalPower += Math.Pow(10, Convert.ToDouble(trace[i],CultureInfo.InvariantCulture) / 10);
			}

			// A difference of 2 means both edges rounded to one point, so the loop added nothing.
			// That point is then weighted by the band width in points, or by 1 for a zero-width
			// band; for example, buckets 3.1 and 3.3 weight point 3 by 0.2.
			if(startIndex - endIndex == 2)
			{
				double totalBuckets = startBucket == endBucket ? 1 : endBucket - startBucket;
				totalPower = Math.Pow(10, Convert.ToDouble(trace[startIndex - 1],CultureInfo.InvariantCulture) / 10)
                    * totalBuckets;
			}
			else
			{
				// When the edges round to adjacent points, such as 3.4 and 3.6, the loop is empty
				// and each edge point gets weight 0.1.
				totalPower += Math.Pow(10, Convert.ToDouble(trace[startIndex - 1], CultureInfo.InvariantCulture) / 10) 
                    * (startIndex - 0.5 - startBucket);
				totalPower += Math.Pow(10, Convert.ToDouble(trace[endIndex + 1], CultureInfo.InvariantCulture) / 10) 
                    * (endBucket - (endIndex + 0.5));
			}

			return totalPower;
		}

        /// <summary>
        /// Calibrated measuring receiver noise floor measurement
        /// </summary>
        /// <param name="trace">Fft traces</param>
        /// <param name="isFftMode">True if it's FFT trace, False if it's swept (not supported yet)</param>
        /// <param name="centerFreq">Measurement center frequency (Hz)</param>
        /// <param name="span">Measurement span (Hz)</param>
        /// <param name="rbw">Measurement rbw (Hz)</param>
        /// <param name="noiseBw">rbw * noise corrections (Hz)</param>
        /// <param name="vbw">Measurement vbw (Hz)</param>
        /// <param name="sweepTime">Measurement sweep time</param>
        /// <param name="sweepPoints">Measurement sweep points</param>
        /// <param name="detector">Sweep point detector type</param>
        /// <param name="avgType">Log, Rms, Lin -- mean averaging type</param>
        /// <param name="markerFreq">Position of the frequency marker</param>
        /// <param name="markerSpan">Points to sum to calculate peak value</param>
        /// <param name="average">Mean average power across markerSpan</param>
        /// <param name="correction">Detector correction</param>
        ///<param name="result">Peak value of markerSpan with detector correction</param>
        public static void MarkerNoise(ListValue trace, bool isFftMode, double centerFreq, double span,
            double rbw, double noiseBw, double vbw, double sweepTime, int sweepPoints, Types.Detector detector, Types.AverageType avgType,
            double markerFreq, double markerSpan, out double average, out double correction, out double result)
        {
            double startFreq = markerFreq - markerSpan / 2;
            double stopFreq = markerFreq + markerSpan / 2;

            if (startFreq < (centerFreq - (span / 2)) ||
                stopFreq > (centerFreq + (span / 2)))
            {
                throw new ArgumentOutOfRangeException("MarkerSpan",
                    "MarkerSpan is out of the trace frequency Range");
            }
            
            int startIndex = (int) Math.Ceiling(FindBucket(startFreq, centerFreq, span, sweepPoints));
            int endIndex = (int) Math.Floor(FindBucket(stopFreq, centerFreq, span, sweepPoints));
            average = GetAveragePowerInDBm(avgType, detector, startIndex, endIndex, trace);

            // The correction is the negated output of the matching function. PeakFast and
            // QpPkCISPR get none, and any other detector throws.
            switch (detector)
            {
                case Types.Detector.Sample:
                    correction = -PositiveDetectorCorrection(span, rbw, vbw, sweepTime, sweepPoints, isFftMode);
                    break;
                case Types.Detector.Negative:
                    correction = -NegativeDetectorCorrection(span, rbw, vbw, sweepTime, sweepPoints, isFftMode);
                    break;
                case Types.Detector.Normal:
                    correction = -NormalDetectorCorrection(span, rbw, vbw, sweepTime, sweepPoints, isFftMode);
                    break;
                case Types.Detector.PeakFast:
                case Types.Detector.QpPkCISPR:
                    correction = 0;
                    break;
                default:
                    throw new Exception("CalculateMarkerNoise: Unspecified Detector Type");
            }

            // Subtracting 10 * log10(noiseBw) normalises to 1 Hz; for example, average -80, zero
            // correction and 1 kHz give -110.
            result = average + correction - 10 * Math.Log10(noiseBw);
        }

		/// <summary>
		/// Averages points startIndex..endIndex inclusive. Rms averages linear power, Log averages
		/// dB values, and Lin averages 10^(x/20) and returns 20 * log10; for -10 and -20 these give
		/// about -12.6, -15 and -13.6. With the Sample detector, Log and Lin fall back to Rms.
		/// </summary>
		private static double GetAveragePowerInDBm(Types.AverageType avgType, Types.Detector detector, int startIndex, int endIndex, 
			ListValue trace)
		{
			double average = 0;
			switch (avgType)
			{
                case Types.AverageType.Rms:
                    for (int i = startIndex; i <= endIndex; i++)
                    {
                        average += Math.Pow(10, Convert.ToDouble(trace[i], CultureInfo.InvariantCulture) / 10);
                    }
                    average = 10 * Math.Log10(average / (endIndex - startIndex + 1));
					break;
				case Types.AverageType.Log:
					if (detector == Types.Detector.Sample)
					{
						average = GetAveragePowerInDBm(Types.AverageType.Rms, detector, startIndex, endIndex, trace);
						break;
					}
					for (int i = startIndex; i <= endIndex; i++)
					{
						average += Convert.ToDouble(trace[i], CultureInfo.InvariantCulture);
					}
					average /= (endIndex - startIndex + 1);
					break;
				case Types.AverageType.Lin:
					if (detector == Types.Detector.Sample)
					{
						average = GetAveragePowerInDBm(Types.AverageType.Rms, detector, startIndex, endIndex, trace);
						break;
					}
					for (int i = startIndex; i <= endIndex; i++)
					{
						average += Math.Pow(10, Convert.ToDouble(trace[i],CultureInfo.InvariantCulture) / 20);
					}
					average = 20 * Math.Log10(average / (endIndex - startIndex + 1));
					break;
				default:
					throw new ArgumentException("GetAveragePower: Unspecified average type", avgType.ToString());
			}
			return average;
		}

		/// <summary>
		/// Forms 1 / sqrt(1/a^2 + 1/b^2) from an RBW term and a VBW term, so the result lies below
		/// both and is set mostly by the smaller.
		/// </summary>
		private static double CalculateBwx(double rbw, double vbw)
		{
			const double factor1 = 1.499;
			double bwx = 1/Math.Sqrt(1/Math.Pow((2*Math.PI*factor1*rbw), 2) 
				    + 1/Math.Pow((vbw*Math.PI/2), 2));
			return bwx;
		}

		private static double PositiveDetectorCorrection(double span, double rbw, double vbw, 
			double sweepTime, int sweepPoints, bool isFftMode)
		{
			double result = 0;
			if (!isFftMode)
			{
				double bwx = CalculateBwx(rbw, vbw);
				// Math.Max keeps the per-point divisor at least 1 for a single sweep point. When
				// the added term is 0, ln(2.71828) is about 1, so the result is about 0 dB.
				result = 10 * Math.Log10(Math.Log(2.71828 + bwx * sweepTime / Math.Max(1, sweepPoints - 1)));
			}
			else
			{
				double navg = CalcNavg(rbw, vbw);
				double rbwx = rbw;
				result = 10 * Math.Log10(Math.Log(2.71828 + 1.35 * span * navg / (rbwx * Math.Max(1, sweepPoints - 1))));
			}
			return result;
		}

        private static double NegativeDetectorCorrection(double span, double rbw, double vbw,
			double sweepTime, int sweepPoints, bool isFftMode)
		{
			const double resolutionBwFactor = 0.79099;
			double result = 0;
			if (!isFftMode)
			{
				double bwx = CalculateBwx(rbw, vbw);
				// For a term x >= 0, 1 - 1 / (2 * (0.79099 + x)) lies between 0 and 1, so the
				// negated log is positive. At x = 0 it is about 1, giving about 0 dB.
				result = 10 * Math.Log10(-1 * Math.Log(1 - 1 / (2 * (resolutionBwFactor + bwx * sweepTime / Math.Max(1, sweepPoints - 1)))));
			}
			else
			{
				double rbwx = rbw;
				double navg = CalcNavg(rbw, vbw);
				result = 10 * Math.Log10(-Math.Log(1 - (1 / (2 * (resolutionBwFactor + 1.35 * span * navg / (rbwx * Math.Max(1, sweepPoints - 1)))))));
			}
			return result;
		}
		 
        private static double NormalDetectorCorrection(double span, double rbw, double vbw,
			double sweepTime, int sweepPoints, bool isFftMode)
		{
			double posCorr = 0;
			if (!isFftMode)
			{
				// The positive part uses a doubled per-point term: twice the sweep time, or twice
				// the span for FFT.
				posCorr = PositiveDetectorCorrection(span, rbw, vbw, sweepTime * 2, sweepPoints, isFftMode);
			}
			else 
			{
				posCorr = PositiveDetectorCorrection(span * 2, rbw, vbw, sweepTime, sweepPoints, isFftMode);
			}
			double negCorr = NegativeDetectorCorrection(span, rbw, vbw, sweepTime, sweepPoints, isFftMode);
			// Linear-power mean in dB; for example, 1 dB and -1 dB give about 0.11 dB.
			double correction = 10 * Math.Log10((Math.Pow(10, posCorr / 10) + Math.Pow(10, negCorr / 10)) / 2);

			return correction;
		}

		/// <summary>
		/// Truncates to a whole number: rbw equal to vbw gives 1.68, so 1, and rbw ten times vbw
		/// gives 5.1, so 5.
		/// </summary>
		private static double CalcNavg(double rbwx, double vbw)
		{
			const double alpha0 = 1.3;
			const double alpha1 = 0.38;
			return (int)(alpha0 + alpha1*rbwx/vbw);
		}
	}
}
