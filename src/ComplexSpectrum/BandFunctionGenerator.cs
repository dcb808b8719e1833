/*
 * Computes band marker results for one marker index from either the spectrum trace or the averaged
 * spectrum trace, both taken from a shared data dictionary. The constructor looks up every
 * parameter once. DoBandCalculation sets the impedance and noise-bandwidth factors, rejects bands
 * outside the displayed span, and then calls GetBandPower and GetNoise; both map the band edges to
 * trace bins through GetXPos and walk the same bin range. Results stay in fields and are read
 * through the properties, so they reflect the latest call. All four dBm/linear converters use
 * _ImpedanceFactor, which only DoBandCalculation sets, so they depend on that call having run
 * first.
 */
using System;
using System.Diagnostics;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.SystemInternal;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.ComplexSpectrum
{
    public class BandFunctionGenerator
    {
		/// <summary>
		/// Band results kept between calls: power and density in dBm, noise in dBm per hertz; NaN
		/// marks a band that could not be measured, though _AvgBandPower is only written when
		/// GetBandPower reaches its average.
		/// </summary>
		private double _BandPower;
		private double _BandDensity;
		private double _BandNoise;
		private double _AvgBandPower;
		private double _PtsInBand;

        /// <summary>
        /// Array parameters hold one entry per marker and are read with the same index passed to
        /// DoBandCalculation.
        /// </summary>
        private IDoubleParameterArray _MarkerYValue;
        private ITimeFreqParameterArray _MarkerXValueAbs;
		private IDoubleParameterArray _MarkerXPositionAbs;
		private IEnumParameterArray _MarkerTrace;
        private IEnumParameterArray _BandFunctionType;
        private ITimeFreqParameterArray _BandFunctionSpan;
        private ITimeFreqParameterArray _BandFunctionLeft;
        private ITimeFreqParameterArray _BandFunctionRight;
        private IFrequencyParameter _CenterFrequency;
        private IFrequencyParameter _Span;
        private IDoubleParameter _DeltaFreq;
        private IDoubleParameter _WindowZeropadRatio;
        private IDoubleParameter _ENBW;
        private IEnumParameter _AverageType;
        private IBooleanParameter _AverageState;
        private IIntParameter _AverageNumber;
        private IFrequencyParameter _ResBw;
        private IEnumParameter _FilterType;
        private NativeSingleListParameter _SpectrumTrace;
        private NativeSingleListParameter _AvgSpectrumTrace;
        private NativeSingleListParameter _ITrace;
        private NativeSingleListParameter _QTrace;
        private double[] _Trace;
        /// <summary>
        /// Offset added after 10·log10 of a linear value to give dBm; refreshed at the start of
        /// every DoBandCalculation.
        /// </summary>
        private double _ImpedanceFactor;
        /// <summary>
        /// Ratio of noise bandwidth to resolution bandwidth for the IF filter shape, shared by the
        /// density and noise calculations.
        /// </summary>
        private double _NoiseBwFactor;

        /// <summary>
        /// Only handles are stored here; their Value properties are read at calculation time, so
        /// later parameter changes are seen without rebuilding the generator.
        /// </summary>
        public BandFunctionGenerator(IDataDictionary data)
        {
            _CenterFrequency = data.SafeGet<IFrequencyParameter>("SPEC_Used_CenterFrequency");
            _Span = data.SafeGet<IFrequencyParameter>("SPEC_Used_Span");
            _DeltaFreq = data.SafeGet<IDoubleParameter>("SPEC_Used_DeltaFreq");
            _WindowZeropadRatio = data.SafeGet<IDoubleParameter>("SPEC_Used_WindowZeropadRatio");
            _ENBW = data.SafeGet<IDoubleParameter>("SPEC_Used_ENBW");
            _AverageType = data.SafeGet<IEnumParameter>("Average Type");
            _AverageState = data.SafeGet<IBooleanParameter>("Average State");
            _AverageNumber = data.SafeGet<IIntParameter>("Average Number");
            _ResBw = data.SafeGet<IFrequencyParameter>("SPEC_ResBw");
            _FilterType = data.SafeGet<IEnumParameter>("SPEC_IFFilterShape");
            _BandFunctionSpan = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandWidth");
            _BandFunctionLeft = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandLeft");
            _BandFunctionRight = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerFunctionBandRight");
            _BandFunctionType = data.SafeGet<IEnumParameterArray>("SPEC_MarkerFunctionType");
			_MarkerXValueAbs = data.SafeGet<ITimeFreqParameterArray>("SPEC_MarkerXValueAbs");
            _MarkerYValue = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerYValue");
			_MarkerXPositionAbs = data.SafeGet<IDoubleParameterArray>("SPEC_MarkerXPositionAbs");
			_MarkerTrace = data.SafeGet<IEnumParameterArray>("SPEC_MarkerTrace");
            _SpectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_SpectrumTrace");
            _AvgSpectrumTrace = data.SafeGet<NativeSingleListParameter>("SPEC_AvgSpectrumTrace");
            _ITrace = data.SafeGet<NativeSingleListParameter>("SPEC_ITrace");
            _QTrace = data.SafeGet<NativeSingleListParameter>("SPEC_QTrace");
            _Trace = new double[0];
        }

        public double BandPower
        {
            get { return _BandPower; }
        }

        public double BandDensity
        {
            get { return _BandDensity; }
        }

        public double BandNoise
        {
            get { return _BandNoise; }
        }

        public double AvgBandPower
        {
            get { return _AvgBandPower; }
        }
            

        /// <summary>
        /// Fills BandPower, BandDensity and BandNoise for the given marker; all three become NaN
        /// when a band edge lies outside center ± span/2 or the band power is exactly zero.
        /// </summary>
        public void DoBandCalculation(int index)
        {
            // Must be set before any conversion below, because GetBandPower and GetNoise convert
            // through it.
            _ImpedanceFactor = IoUtils.GetVoltsSqToDbmForInput();
            
            if ((ChannelFilterType)_FilterType.Value == ChannelFilterType.Gaussian)
            {
                _NoiseBwFactor = 1.013;
            }
            else
            {
                _NoiseBwFactor = 1.0559;
            }

            // Example: center 1 GHz and span 10 MHz give limits of 995 MHz and 1005 MHz, so a band
            // starting at 994 MHz is rejected.
            double leftLimit = _CenterFrequency.Value - _Span.Value / 2;
            double rightLimit = _CenterFrequency.Value + _Span.Value / 2;
            double span = _BandFunctionSpan[index].Value;
            if (_BandFunctionLeft[index].Value < leftLimit ||
                _BandFunctionRight[index].Value > rightLimit)
            {
                _BandPower = Double.NaN;
                _BandDensity = Double.NaN;
                _BandNoise = Double.NaN;
                return;
            }

            // Mean linear power per bin across the band; zero when the right edge maps left of the
            // left edge, while a NaN from empty traces passes through to the results because only
            // zero is caught.
            double calBandPower = GetBandPower(index);

            if (calBandPower == 0)
            {
                _BandPower = Double.NaN;
                _BandDensity = Double.NaN;
                _BandNoise = Double.NaN;
                return;
            }

            // Density is mean bin power over the noise bandwidth, and band power scales it by the
            // band width. Example: Gaussian filter with RBW 1 kHz gives 1013 Hz, so a 1 MHz band
            // is about 987 times the mean bin power, roughly +29.9 dB.
            double noiseBw = _NoiseBwFactor * _ResBw.Value;
            double calcBandDensity = calBandPower / noiseBw;
            double bandPower = calcBandDensity * span;

            if (_WindowZeropadRatio.Value == 0)
            {
                _WindowZeropadRatio.Value = 1;
            }

            _BandPower = ConvertWattToDBm(bandPower);

            if (span < _DeltaFreq.Value)
            {
                span = _DeltaFreq.Value;
            }
            if (span < 1)
            {
                span = 1;
            }

            _BandDensity = ConvertWattToDBm(calcBandDensity);
            // GetNoise reuses the _NoiseBwFactor chosen at the top of this method.
            _BandNoise = GetNoise(index);
        }

        /// <summary>
        /// Converts each bin between the two edge bins from dBm to linear power, averages them,
        /// stores that average in dBm as AvgBandPower and returns the linear average.
        /// </summary>
        private double GetBandPower(int index)
        {
            double bandPower = 0;
            int tracePoints = 0;

            eBandFunctionType bandType = (eBandFunctionType)_BandFunctionType[index].Value;
            MarkerTraceType traceType = (MarkerTraceType)_MarkerTrace[index].Value;

            // Both traces must be non-empty whichever one the marker uses, otherwise the result is
            // NaN.
            if ((_SpectrumTrace.Value == null) ||
                (_SpectrumTrace.Value.Length <= 0))
            {
                return Double.NaN;
            }
            if ((_AvgSpectrumTrace.Value == null) ||
                (_AvgSpectrumTrace.Value.Length <= 0))
            {
                return Double.NaN;
            }

            // Markers on any trace other than spectrum or averaged spectrum yield NaN.
            if (traceType == MarkerTraceType.Spectrum)
            {
                tracePoints = _SpectrumTrace.Value.Length;
            }
            else if (traceType == MarkerTraceType.SpectrumAvg)
            {
                tracePoints = _AvgSpectrumTrace.Value.Length;
            }
            else
            {
                return Double.NaN;
            }
            
            int xPosLeft = GetXPos(_BandFunctionLeft[index].Value, tracePoints);
            int xPosRight = GetXPos(_BandFunctionRight[index].Value, tracePoints);

            if (xPosRight < xPosLeft)
            {
                return 0;
            }

            if ((xPosRight > tracePoints) || (xPosLeft < 0))
            {
                return Double.NaN;
            }

            double totalPower = 0;
            double avgPower = 0;
            int indexStart = 1;            
            // indexEnd maps to the right bin, so the loop covers xPosRight - xPosLeft + 1
            // points.
            int indexEnd = xPosRight - xPosLeft + indexStart;
            _PtsInBand = (indexEnd - indexStart + 1);
            if (_PtsInBand < 0)
            {
                _PtsInBand = 1;
            }
            // inav runs from xPosLeft to xPosRight; example left 750, right 752 gives indexEnd 3
            // and reads bins 750, 751 and 752.
            for (int i = indexStart; i <= indexEnd; i++)
            {
                int inav = i + xPosLeft - 1;

		        // Clamping keeps every read inside the trace array at both ends.
		        if (inav > tracePoints - 1)
				{
					inav = tracePoints - 1;
				}
                
				if (inav < 0)
				{
					inav = 0;
				}

                double dBmVal = 0;
                double wattVal = 0;
                if (traceType == MarkerTraceType.SpectrumAvg)
                {
                    dBmVal = Convert.ToDouble(_AvgSpectrumTrace.Value[inav]);
                }
                else
                {
                    dBmVal = Convert.ToDouble(_SpectrumTrace.Value[inav]);
                }
                // Summing happens in linear power, since dBm values cannot be averaged by plain
                // addition.
                wattVal = ConvertDbmToWatt(dBmVal);
                totalPower += wattVal;
            }

            int pts = (indexEnd - indexStart + 1);
            if (pts <= 0)
            {
                return Double.NaN;
            }

            avgPower = totalPower / pts;
            _AvgBandPower = ConvertWattToDBm(avgPower);
            bandPower = avgPower;

            return bandPower;
        }

        /// <summary>
        /// Averages the same bins as GetBandPower, but in the domain set by the average type: dBm
        /// values for Log, voltages for Scalar, linear power otherwise; the mean is then brought
        /// back to dBm and normalized per hertz.
        /// </summary>
        private double GetNoise(int index)
        {
		    double noise = 0;
            int tracePoints = 0;

            eBandFunctionType bandType = (eBandFunctionType)_BandFunctionType[index].Value;
            MarkerTraceType traceType = (MarkerTraceType)_MarkerTrace[index].Value;
            AverageStateFactory.AverageType averageType = (AverageStateFactory.AverageType)_AverageType.Value;

            if ((_SpectrumTrace.Value == null) ||
                (_SpectrumTrace.Value.Length <= 0))
            {
                return Double.NaN;
            }
            if ((_AvgSpectrumTrace.Value == null) ||
                (_AvgSpectrumTrace.Value.Length <= 0))
            {
                return Double.NaN;
            }
            
            if (traceType == MarkerTraceType.Spectrum)
            {
                tracePoints = _SpectrumTrace.Value.Length;
            }
            else if (traceType == MarkerTraceType.SpectrumAvg)
            {
                tracePoints = _AvgSpectrumTrace.Value.Length;
            }
            else
            {
                return Double.NaN;
            }

            int xPosLeft = GetXPos(_BandFunctionLeft[index].Value, tracePoints);
            int xPosRight = GetXPos(_BandFunctionRight[index].Value, tracePoints);

            if (xPosRight < xPosLeft)
            {
                return 0;
            }

            if ((xPosRight > tracePoints) || (xPosLeft < 0))
            {
                return Double.NaN;
            }

            double totalPower = 0;
            double avgPower = 0;
            int indexStart = 1;            
            int indexEnd = xPosRight - xPosLeft + indexStart;
            _PtsInBand = (indexEnd - indexStart + 1);
            if (_PtsInBand < 0)
            {
                _PtsInBand = 1;
            }
            for (int i = indexStart; i <= indexEnd; i++)
            {
                int inav = i + xPosLeft - 1;

		        if (inav > tracePoints - 1)
				{
					inav = tracePoints - 1;
				}
                
				if (inav < 0)
				{
					inav = 0;
				}

                double dBmVal = 0;
                if (traceType == MarkerTraceType.SpectrumAvg)
                {
                    dBmVal = Convert.ToDouble(_AvgSpectrumTrace.Value[inav]);
                }
                else
                {
                    dBmVal = Convert.ToDouble(_SpectrumTrace.Value[inav]);
                }

                if (averageType == AverageStateFactory.AverageType.Log)
                {
                    totalPower += dBmVal;
                }
                else if (averageType == AverageStateFactory.AverageType.Scalar)
                {
                    totalPower += ConvertDbmToVolts(dBmVal);
                }
                else
                {
                    totalPower += ConvertDbmToWatt(dBmVal);
                }
            }

            int pts = (indexEnd - indexStart + 1);
            if (pts <= 0)
            {
                return Double.NaN;
            }

            // Log and Scalar results get fixed dB offsets added; the power average gets none.
            if (averageType == AverageStateFactory.AverageType.Log)
            {
                avgPower = totalPower / pts;
                avgPower += 2.506;
            }
            else if (averageType == AverageStateFactory.AverageType.Scalar)
            {
                avgPower = ConvertVoltsToDbm(totalPower / pts);
                avgPower += 1.049;
            }
            else
            {
                avgPower = ConvertWattToDBm(totalPower / pts);
            }

            // Subtracting 10·log10(noiseBw) expresses the mean per hertz; example noiseBw 1013 Hz
            // subtracts about 30.06 dB.
            double noiseBw = _NoiseBwFactor * _ResBw.Value;
            noise = avgPower - 10.0 * Math.Log10(noiseBw);

            return noise;
        }

        /// <summary>
        /// Maps a frequency linearly onto bins 0 to tracePoints-1 across center ± span/2; NaN or
        /// out-of-span values return 0, and a failed conversion is logged and also returns 0.
        /// Example: center 1 GHz, span 10 MHz, 1001 points and 1.0025 GHz give 1000 × 7.5e6 / 10e6
        /// = 750.
        /// </summary>
        private int GetXPos(double xVal, int tracePoints)
        {
            int fxs = tracePoints / 2;
            int tmpval = 0;
            double center = _CenterFrequency.Value;
            double span = _Span.Value / 2;
            double xmin = center - span;
            double xmax = center + span;

            if (Double.IsNaN(xVal) ||
                (xVal < xmin) ||
                (xVal > xmax))
            {
                return 0;
            }
            
            try
            {
                tmpval = ConvertUtil.SafeConvertToInt32((tracePoints - 1) * (xVal - xmin) / _Span.Value);
            }
            catch (Exception e)
            {
                MessageLogger.Instance.Publish("GetXPos", EventLogEntryType.Error, e.Message);
            }

            return tmpval;
        }

        /// <summary>
        /// dBm = 10·log10(watts) + _ImpedanceFactor; a zero input gives negative infinity.
        /// </summary>
        private double ConvertWattToDBm(double input)
        {
            return 10.0 * Math.Log10(input) + _ImpedanceFactor;
        }

        /// <summary>
        /// Exact inverse of ConvertWattToDBm using the same offset.
        /// </summary>
        private double ConvertDbmToWatt(double input)
        {
            return Math.Pow(10.0, (input - _ImpedanceFactor) / 10.0);
        }

        /// <summary>
        /// Voltage form uses 20·log10, so it pairs with ConvertDbmToVolts as an exact inverse.
        /// </summary>
        private double ConvertVoltsToDbm(double input)
        {
            return 20.0 * Math.Log10(input) + _ImpedanceFactor;
        }

        private double ConvertDbmToVolts(double input)
        {
            return Math.Pow(10.0, (input - _ImpedanceFactor) / 20.0);
        }
    }
}
