/*
 * Builds the displayed traces of one demodulation result: spectra, demod waveforms and raw
 * time-series data are copied or averaged from _macMeas into _results, along a general path, a PM
 * path with degree copies and an FM stereo path. _averageState and _averageCounter pick the mode:
 * averaging off refreshes live traces only, a count of 1 seeds live, average and max/min hold
 * traces, and higher counts average through the DoAverage overloads while holds widen.
 * CalculateGroupDelay compares unwrapped phase of a chosen demod trace with the reference trace
 * and stores a folded delay in ResGroupDelay. GenerateRFEnvelopeTrace fills a dBm envelope from
 * I/Q pairs.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Graph.DrawEngine.Wpf;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Measurements;
using BriroDor.UI;
using BriroDor.Utility.HelperClasses;
using BriroDor.Vsa.Interfaces;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Keysight.SA.UI.Tabbed;
using BriroDor.Graph.DrawEngine;
using Microsoft.Win32;
using BriroDor.MacUtilities;
using BriroDor.Dsp;
using BriroDor.GPSA;
using BriroDor.GpsaTypes;
using Keysight.SA.Hooks;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Types;
using StatusBar = BriroDor.Utility.HelperClasses.StatusBar;
// ReSharper disable RedundantNameQualifier

namespace BriroDor.Measurements.ADemod
{

    /// <summary>
    /// Represents the ADemod Measurement class
    /// </summary>
    public partial class ADemodMeasurement : MeasurementBase, IDemodMeasInfoProvider
    {
        /// <summary>
        /// Caculate Group Delay
        /// </summary>
        /// <param name="results"></param>
        private void CalculateGroupDelay(ADemodResults results)
        {
            // Runs only while group delay calculation is enabled. An empty reference trace posts
            // an error, writes NaN to ResGroupDelay and clears the enable flag, so later results
            // skip this method until it is enabled again.
            if (_calcGroupDelayState.Value)
            {
                if (_isRefTraceEmpty.Value)
                {
                    _messageService.PostErrorMsg(ScpiStatusNumber.ParameterNotAllowed, " Group delay calculation is disabled, since reference trace is empty!");
                    DataDictionary.SafeGet<IDoubleParameter>("ResGroupDelay").Value = Double.NaN;
                    _calcGroupDelayState.Value = false;
                }

                ArraySegmentEx<double> demodTraceY;
                double normalizeFactor = 1.0;

                // The trace source parameter picks which demod trace is compared with the
                // reference, together with the matching scale from GetNormalizeFactor; any value
                // other than the four listed falls back to the live Demod trace, the same as
                // Demod.
                DemodTrace traceSrc = (DemodTrace)_calcGroupDelayTraceSource.Value;
                switch (traceSrc)
                {
                    case DemodTrace.Demod:
                        {
                            demodTraceY = results.DemodTraceY;
                            normalizeFactor = GetNormalizeFactor(DemodTrace.Demod);
                        }
                        break;
                    case DemodTrace.DemodAvg:
                        {
                            demodTraceY = results.DemodAvgTraceY;
                            normalizeFactor = GetNormalizeFactor(DemodTrace.DemodAvg);
                        }
                        break;
                    case DemodTrace.DemodMax:
                        {
                            demodTraceY = results.DemodMaxTraceY;
                            normalizeFactor = GetNormalizeFactor(DemodTrace.DemodMax);
                        }
                        break;
                    case DemodTrace.DemodMin:
                        {
                            demodTraceY = results.DemodMinTraceY;
                            normalizeFactor = GetNormalizeFactor(DemodTrace.DemodMin);
                        }
                        break;
                    default:
                        {
                            demodTraceY = results.DemodTraceY;
                            normalizeFactor = GetNormalizeFactor(DemodTrace.Demod);
                        }
                        break;
                }

                // The modulation period is 1/ModulationRate. A rate at or below double.Epsilon
                // leaves the period at double.MaxValue, so the sweep-time check below fails and
                // the calculation is turned off. Example: 1 kHz gives a period of 1 ms.
                double fm = results.Metrics.ModulationRate;
                double period = (double.MaxValue);
                if (fm > double.Epsilon)
                {
                    period = 1 / fm;
                }

                // More than one full modulation period must fit in the sweep time before phase is
                // unwrapped; with a 1 ms period, a sweep time of 1 ms or less takes the error
                // branch.
                double t = DataDictionary.SafeGet<ITimeParameter>("Sweep Time").Value;

                if (t > period)
                {
                    // Both traces are unwrapped over the same sweep time and period into their own
                    // arrays on results; the measured trace is scaled by its normalize factor and
                    // the reference trace by the ResRefTraceDeviation result.
                    BriroDor.Utility.HelperClasses.ADemodUtils.CalcUnwrapPhaseTrace(demodTraceY, t, period, normalizeFactor, results.MeasUnwrapPhaseTrace);

                    double refTraceDeviation = DataDictionary.SafeGet<IDoubleParameter>("ResRefTraceDeviation").Value;

                    BriroDor.Utility.HelperClasses.ADemodUtils.CalcUnwrapPhaseTrace(results.RefDemodTraceY, t, period, refTraceDeviation, results.RefUnwrapPhaseTrace);

                    // Each unwrapped trace needs more than two points before CalcGroupDelay is
                    // called; otherwise NaN is written and an error is posted, but the enable flag
                    // stays on.
                    if (results.MeasUnwrapPhaseTrace.Length > 2 && results.RefUnwrapPhaseTrace.Length > 2)
                    {
                        double groupDelay = Double.NaN;
                        // CalcGroupDelay returns its value through the ref argument, which starts
                        // as NaN.
                        BriroDor.Utility.HelperClasses.ADemodUtils.CalcGroupDelay(results.MeasUnwrapPhaseTrace, results.RefUnwrapPhaseTrace, fm, ref groupDelay);

                        double shiftedDelay = Double.NaN;
                        // The negated delay is folded toward the range -period/2 to +period/2 by
                        // adding or subtracting one period. Example: period 1 ms and groupDelay
                        // -0.7 ms give 0.7 ms, which is above 0.5 ms, so 0.7 - 1 = -0.3 ms is
                        // stored. At most one period is shifted, and a NaN delay fails both
                        // comparisons and is stored as NaN.
                        if (-groupDelay < (-period / 2))
                        {
                            shiftedDelay = (-groupDelay) + period;
                        }
                        else if ((-groupDelay) > (period / 2))
                        {
                            shiftedDelay = (-groupDelay) - period;
                        }
                        else
                        {
                            shiftedDelay = -groupDelay;
                        }


                        DataDictionary.SafeGet<IDoubleParameter>("ResGroupDelay").Value = shiftedDelay;
                    }
                    else
                    {
                        DataDictionary.SafeGet<IDoubleParameter>("ResGroupDelay").Value = Double.NaN;
                        _messageService.PostErrorMsg(ScpiStatusNumber.ParameterNotAllowed, " Cannot apply group delay calculation to current selected trace!");
                    }
                }
                else
                {
                    // A sweep time not longer than one period posts an error, writes NaN and
                    // clears the enable flag.
                    _messageService.PostErrorMsg(ScpiStatusNumber.ParameterNotAllowed, " Group delay calculation is disabled, since Demod Waveform time is less than one period!");
                    DataDictionary.SafeGet<IDoubleParameter>("ResGroupDelay").Value = Double.NaN;
                    _calcGroupDelayState.Value = false;
                }
            }
        }

        /// <summary>
        /// Returns the scale for a demod trace. For Demod and for any value other than DemodAvg,
        /// DemodMax and DemodMin it is half the spread between the averaged positive and negative
        /// peaks, of depth for AM and of deviation for every other demod type; for those three
        /// traces it is MidPeak from the metrics of the _results field. Example: AM with average
        /// peaks +5 and -3 gives (5 - (-3)) / 2 = 4.
        /// </summary>
        private double GetNormalizeFactor(DemodTrace demodTrace)
        {
            if (demodTrace == DemodTrace.Demod || (demodTrace != DemodTrace.DemodMax && demodTrace != DemodTrace.DemodMin
                && demodTrace != DemodTrace.DemodAvg))
            {
                if (_demodType == DemodType.AM)
                {
                    return (_macMeas.DepthPosPeakAvg - _macMeas.DepthNegPeakAvg) / 2;
                }
                else
                {
                    return (_macMeas.DeviationPosPeakAvg - _macMeas.DeviationNegPeakAvg) / 2;
                }
            }
            else
            {
                return _results.Metrics.MidPeak;
            }
        }

        /// <summary>
        /// Moves one demod result from _macMeas into _results. With averaging off only live traces
        /// and raw data are copied; with averaging on, a count of 1 seeds every trace from the new
        /// data, and higher counts average the spectra and the average waveform and update the max
        /// and min holds.
        /// </summary>
        private void DoTraceAverage()
        {
            int waveformAverageCount = _averageCounter.Value;
            int numPoints = Points;
            if (_averageState.Value)
            {
                // A count of 1 restarts all averaged and hold traces from this result alone.
                if (waveformAverageCount == 1)
                {
                    _macMeas.RFSpectrum.CopyTo(_results.RFSpectrumY, 0, 0, numPoints);
                    _macMeas.AFSpectrum.CopyTo(_results.AFSpectrumY, 0, 0, numPoints);

                    if (_demodType == DemodType.AM)
                    {
                        // For AM the audio spectrum is also kept in dBc/Hz by subtracting
                        // AM_NOISE_OFFSET plus 10*log10 of the AF RBW from each point. Example: an
                        // AF RBW of 100 Hz subtracts 20 dB plus the offset.
                        double afdBcCorrectionValue = AM_NOISE_OFFSET + 10 * System.Math.Log10(_afRbw.Value);
                        if (_results.AFSpectrumYInDbcPerHz.Length != numPoints)
                        {
                            _results.AFSpectrumYInDbcPerHz.Resize(numPoints);
                        }
                        for (int i = 0; i < numPoints; i++)
                        {
                            _results.AFSpectrumYInDbcPerHz[i] = _macMeas.AFSpectrum[i] - afdBcCorrectionValue;
                        }


                    }


                    int waveformLength = _macMeas.Waveform.Length;

                    // All four demod traces start equal to the new waveform, so the max and min
                    // holds and the average grow from this result.
                    _macMeas.Waveform.CopyTo(_results.DemodTraceY, 0, 0, waveformLength);
                    _macMeas.Waveform.CopyTo(_results.DemodMaxTraceY, 0, 0, waveformLength);
                    _macMeas.Waveform.CopyTo(_results.DemodMinTraceY, 0, 0, waveformLength);
                    _macMeas.Waveform.CopyTo(_results.DemodAvgTraceY, 0, 0, waveformLength);



                    // The raw time-series length is the demod time divided by the post-demod
                    // sample interval, rounded down and clamped at zero, then capped at the raw
                    // segment length. Example: 10 ms at 2 µs gives 5000 samples; a 4096-sample
                    // segment limits the copy to 4096.
                    int tsTraceLength = (int)Math.Floor(_macMeas.DemodTime / _macMeas.SampleInterval_PostDemod);

                    if (tsTraceLength <= 0)
                    {
                        tsTraceLength = 0;
                    }

                    int minTimeseriesLength = Math.Min(_macMeas.DemodRawDataSegment.Length, tsTraceLength);

                    _macMeas.DemodRawDataSegment.CopyTo(_results.DemodRawDataTrace_Copy, 0, 0, minTimeseriesLength);

                    // The copied raw data is published through the _demodRawDataTrace parameter as
                    // a list value.
                    _demodRawDataTrace.Value = ListValueUtil.GetSAListValue(_results.DemodRawDataTrace_Copy);

                }
                else
                {
                   
                    // Output spectra are resized to the current point count before averaging so
                    // the averaged writes fit when Points has changed.
                    if (_results.RFSpectrumY.Length != numPoints)
                    {
                        _results.RFSpectrumY.Resize(numPoints);
                    }

                    if (_results.AFSpectrumY.Length != numPoints)
                    {
                        _results.AFSpectrumY.Resize(numPoints);
                    }

                    // Spectra use Voltage averaging and the average demod waveform uses Log
                    // averaging, each given the current count as K.
                    DoAverage(_macMeas.RFSpectrum, _results.RFSpectrumY, numPoints, AverageType.Voltage, waveformAverageCount);
                    DoAverage(_macMeas.AFSpectrum, _results.AFSpectrumY, numPoints, AverageType.Voltage, waveformAverageCount);

                    if (_demodType == DemodType.AM)
                    {
                        double afdBcCorrectionValue = AM_NOISE_OFFSET + 10 * System.Math.Log10(_afRbw.Value);
                        if (_results.AFSpectrumYInDbcPerHz.Length != numPoints)
                        {
                            _results.AFSpectrumYInDbcPerHz.Resize(numPoints);
                        }
                        for (int i = 0; i < numPoints; i++)
                        {
                            // Unlike the first-result branch, the dBc/Hz trace here is built from
                            // the averaged audio spectrum, not the new one.
                            _results.AFSpectrumYInDbcPerHz[i] = _results.AFSpectrumY[i] - afdBcCorrectionValue;
                        }


                    }

                    int waveformLength = _macMeas.Waveform.Length;

                    // Resize arrays
                    if (_results.DemodTraceY.Length != waveformLength)
                    {
                        _results.DemodTraceY.Resize(waveformLength);
                    }
                    if (_results.DemodAvgTraceY.Length != waveformLength)
                    {
                        _results.DemodAvgTraceY.Resize(waveformLength);
                    }
                    if (_results.DemodMaxTraceY.Length != waveformLength)
                    {
                        _results.DemodMaxTraceY.Resize(waveformLength);
                    }
                    if (_results.DemodMinTraceY.Length != waveformLength)
                    {
                        _results.DemodMinTraceY.Resize(waveformLength);
                    }

                    // Only DemodAvgTraceY is averaged; DemodTraceY takes the newest sample and the
                    // max and min traces keep the largest and smallest value seen at each point
                    // since the count was 1.
                    DoAverage(_macMeas.Waveform, _results.DemodAvgTraceY, waveformLength, AverageType.Log, waveformAverageCount);



                    for (int i = 0; i < waveformLength; i++)
                    {
                        _results.DemodTraceY[i] = _macMeas.Waveform[i];

                        // Comparing with the previous hold value keeps the widest excursion at
                        // each index; Math.Max and Math.Min return NaN when either argument is
                        // NaN, so a NaN sample stays in the hold until it is reseeded.
                        _results.DemodMaxTraceY[i] = Math.Max(_macMeas.Waveform[i], _results.DemodMaxTraceY[i]);

                        _results.DemodMinTraceY[i] = Math.Min(_macMeas.Waveform[i], _results.DemodMinTraceY[i]);

                    }


                    int tsTraceLength = (int)System.Math.Floor(_macMeas.DemodTime / _macMeas.SampleInterval_PostDemod);

                    if (tsTraceLength <= 0)
                    {
                        tsTraceLength = 0;
                    }

                    // Same length rule as the first-result branch; the destination is resized to
                    // that length before averaging.
                    int minTimeseriesLength = Math.Min(_macMeas.DemodRawDataSegment.Length, tsTraceLength);
                    if (_results.DemodRawDataTrace_Copy.Length != minTimeseriesLength)
                    {
                        _results.DemodRawDataTrace_Copy.Resize(minTimeseriesLength);
                    }

                    // Raw data uses the Scalar average of the Keysight averaging helper with the
                    // same count as the other traces.
                    Keysight.SA.UI.Tabbed.Averaging.DoAverage(_macMeas.DemodRawDataSegment, _results.DemodRawDataTrace_Copy, minTimeseriesLength, waveformAverageCount, Keysight.SA.UI.Tabbed.Averaging.AverageType.Scalar);

                    _demodRawDataTrace.Value = ListValueUtil.GetSAListValue(_results.DemodRawDataTrace_Copy);


                }
            }
            else
            {
                // Averaging off: live spectra, the live demod trace and raw data are refreshed;
                // the max, min and average demod traces keep their last values.
                _macMeas.RFSpectrum.CopyTo(_results.RFSpectrumY, 0, 0, numPoints);
                _macMeas.AFSpectrum.CopyTo(_results.AFSpectrumY, 0, 0, numPoints);
                if (_demodType == DemodType.AM)
                {
                    double afdBcCorrectionValue = AM_NOISE_OFFSET + 10 * System.Math.Log10(_afRbw.Value);
                    if (_results.AFSpectrumYInDbcPerHz.Length != numPoints)
                    {
                        _results.AFSpectrumYInDbcPerHz.Resize(numPoints);
                    }
                    for (int i = 0; i < numPoints; i++)
                    {
                        _results.AFSpectrumYInDbcPerHz[i] = _macMeas.AFSpectrum[i] - afdBcCorrectionValue;
                    }
                }
                // The live demod trace follows the length of the new waveform rather than Points.
                int waveformLength = _macMeas.Waveform.Length;
                _macMeas.Waveform.CopyTo(_results.DemodTraceY, 0, 0, waveformLength);


                int tsTraceLength = (int)System.Math.Floor(_macMeas.DemodTime / _macMeas.SampleInterval_PostDemod);

                if (tsTraceLength <= 0)
                {
                    tsTraceLength = 0;
                }

                int minTimeseriesLength = Math.Min(_macMeas.DemodRawDataSegment.Length, tsTraceLength);

                _macMeas.DemodRawDataSegment.CopyTo(_results.DemodRawDataTrace_Copy, 0, 0, minTimeseriesLength);

                _demodRawDataTrace.Value = ListValueUtil.GetSAListValue(_results.DemodRawDataTrace_Copy);

            }

        }

        /// <summary>
        /// PM version of DoTraceAverage. Alongside the radian traces it keeps degree copies: demod
        /// traces multiplied by 180/π, and the dB audio spectrum raised by 20*log10(180/π), about
        /// 35.16 dB, since scaling an amplitude adds 20*log10 of the factor in dB. Example: 1 rad
        /// becomes about 57.30 degrees.
        /// </summary>
        private void DoTraceAverage_PM()
        {
            int waveformAverageCount = _averageCounter.Value;
            int numPoints = Points;

            double units = 180.0 / Math.PI;//180/pi
            // unitsdBr is the degree scale expressed in dB, added to dB spectrum points instead of
            // multiplying them.
            double unitsdBr = 20.0 * Math.Log10(units); //35

            if (_averageState.Value)
            {
                if (waveformAverageCount == 1)
                {
                    if (_results.AFSpectrumYInDeg.Length != numPoints)
                    {
                        _results.AFSpectrumYInDeg.Resize(numPoints);
                    }
                    for (int i = 0; i < numPoints; i++)
                    {
                        // For the first result the degree audio spectrum comes straight from the
                        // new spectrum.
                        _results.AFSpectrumYInDeg[i] = _macMeas.AFSpectrum[i] + unitsdBr;
                    }


                    _macMeas.RFSpectrum.CopyTo(_results.RFSpectrumY, 0, 0, numPoints);
                    _macMeas.AFSpectrum.CopyTo(_results.AFSpectrumY, 0, 0, numPoints);

                    int waveformLength = _macMeas.Waveform.Length;
                    _macMeas.Waveform.CopyTo(_results.DemodTraceY, 0, 0, waveformLength);




                    _macMeas.Waveform.CopyTo(_results.DemodMaxTraceY, 0, 0, waveformLength);

                    _macMeas.Waveform.CopyTo(_results.DemodMinTraceY, 0, 0, waveformLength);


                    _macMeas.Waveform.CopyTo(_results.DemodAvgTraceY, 0, 0, waveformLength);



                    // The degree arrays are resized because the loop below writes them by index
                    // over the waveform length; all four start from the same converted waveform.
                    if (_results.DemodTraceYInDeg.Length != waveformLength)
                    {
                        _results.DemodTraceYInDeg.Resize(waveformLength);
                    }

                    if (_results.DemodAvgTraceYInDeg.Length != waveformLength)
                    {
                        _results.DemodAvgTraceYInDeg.Resize(waveformLength);
                    }

                    if (_results.DemodMaxTraceYInDeg.Length != waveformLength)
                    {
                        _results.DemodMaxTraceYInDeg.Resize(waveformLength);
                    }

                    if (_results.DemodMinTraceYInDeg.Length != waveformLength)
                    {
                        _results.DemodMinTraceYInDeg.Resize(waveformLength);
                    }


                    for (int i = 0; i < waveformLength; i++)
                    {
                        _results.DemodTraceYInDeg[i] = _macMeas.Waveform[i] * units;
                        _results.DemodAvgTraceYInDeg[i] = _macMeas.Waveform[i] * units;
                        _results.DemodMaxTraceYInDeg[i] = _macMeas.Waveform[i] * units;
                        _results.DemodMinTraceYInDeg[i] = _macMeas.Waveform[i] * units;
                    }


                    int tsTraceLength = (int)System.Math.Floor(_macMeas.DemodTime / _macMeas.SampleInterval_PostDemod);

                    if (tsTraceLength <= 0)
                    {
                        tsTraceLength = 0;
                    }

                    int minTimeseriesLength = Math.Min(_macMeas.DemodRawDataSegment.Length, tsTraceLength);

                    _macMeas.DemodRawDataSegment.CopyTo(_results.DemodRawDataTrace_Copy, 0, 0, minTimeseriesLength);

                    _demodRawDataTrace.Value = ListValueUtil.GetSAListValue(_results.DemodRawDataTrace_Copy);
                }
                else
                {
                    if (_results.RFSpectrumY.Length != numPoints)
                    {
                        _results.RFSpectrumY.Resize(numPoints);
                    }

                    if (_results.AFSpectrumY.Length != numPoints)
                    {
                        _results.AFSpectrumY.Resize(numPoints);
                    }
                    if (_results.AFSpectrumYInDeg.Length != numPoints)
                    {
                        _results.AFSpectrumYInDeg.Resize(numPoints);
                    }
                    // The degree audio spectrum is derived after these calls, from the averaged
                    // AFSpectrumY.
                    DoAverage(_macMeas.RFSpectrum, _results.RFSpectrumY, numPoints, AverageType.Voltage, waveformAverageCount);
                    DoAverage(_macMeas.AFSpectrum, _results.AFSpectrumY, numPoints, AverageType.Voltage, waveformAverageCount);

                    for (int i = 0; i < numPoints; i++)
                    {
                        _results.AFSpectrumYInDeg[i] = _results.AFSpectrumY[i] + unitsdBr;
                    }


                    int waveformLength = _macMeas.Waveform.Length;

                    if (_results.DemodTraceY.Length != waveformLength)
                    {
                        _results.DemodTraceY.Resize(waveformLength);
                    }

                    if (_results.DemodAvgTraceY.Length != waveformLength)
                    {
                        _results.DemodAvgTraceY.Resize(waveformLength);
                    }

                    if (_results.DemodMaxTraceY.Length != waveformLength)
                    {
                        _results.DemodMaxTraceY.Resize(waveformLength);
                    }

                    if (_results.DemodMinTraceY.Length != waveformLength)
                    {
                        _results.DemodMinTraceY.Resize(waveformLength);
                    }

                    if (_results.DemodTraceYInDeg.Length != waveformLength)
                    {
                        _results.DemodTraceYInDeg.Resize(waveformLength);
                    }

                    if (_results.DemodAvgTraceYInDeg.Length != waveformLength)
                    {
                        _results.DemodAvgTraceYInDeg.Resize(waveformLength);
                    }

                    if (_results.DemodMaxTraceYInDeg.Length != waveformLength)
                    {
                        _results.DemodMaxTraceYInDeg.Resize(waveformLength);
                    }

                    if (_results.DemodMinTraceYInDeg.Length != waveformLength)
                    {
                        _results.DemodMinTraceYInDeg.Resize(waveformLength);
                    }

                    // DemodAvgTraceY must be averaged before the loop, which converts it to
                    // degrees point by point; after the loop the degree average would be one
                    // result behind.
                    DoAverage(_macMeas.Waveform, _results.DemodAvgTraceY, waveformLength, AverageType.Log, waveformAverageCount);

                    for (int i = 0; i < waveformLength; i++)
                    {
                        _results.DemodTraceY[i] = _macMeas.Waveform[i];

                        _results.DemodMaxTraceY[i] = Math.Max(_macMeas.Waveform[i], _results.DemodMaxTraceY[i]);

                        _results.DemodMinTraceY[i] = Math.Min(_macMeas.Waveform[i], _results.DemodMinTraceY[i]);

                        // Each degree trace is taken from its radian trace after that trace was
                        // updated for this index, so the degree holds and average follow the
                        // radian ones.
                        _results.DemodTraceYInDeg[i] = _results.DemodTraceY[i] * units;

                        _results.DemodAvgTraceYInDeg[i] = _results.DemodAvgTraceY[i] * units;

                        _results.DemodMaxTraceYInDeg[i] = _results.DemodMaxTraceY[i] * units;

                        _results.DemodMinTraceYInDeg[i] = _results.DemodMinTraceY[i] * units;
                    }



                    int tsTraceLength = (int)System.Math.Floor(_macMeas.DemodTime / _macMeas.SampleInterval_PostDemod);

                    if (tsTraceLength <= 0)
                    {
                        tsTraceLength = 0;
                    }

                    int minTimeseriesLength = Math.Min(_macMeas.DemodRawDataSegment.Length, tsTraceLength);

                    if (_results.DemodRawDataTrace_Copy.Length != minTimeseriesLength)
                    {
                        _results.DemodRawDataTrace_Copy.Resize(minTimeseriesLength);
                    }

                    Keysight.SA.UI.Tabbed.Averaging.DoAverage(_macMeas.DemodRawDataSegment, _results.DemodRawDataTrace_Copy, minTimeseriesLength, waveformAverageCount, Keysight.SA.UI.Tabbed.Averaging.AverageType.Scalar);

                    _demodRawDataTrace.Value = ListValueUtil.GetSAListValue(_results.DemodRawDataTrace_Copy);

                }

            }
            else
            {

                // Averaging off: live spectra, the live demod trace, their degree copies and raw
                // data are refreshed; hold and average traces are left as they were.
                _macMeas.RFSpectrum.CopyTo(_results.RFSpectrumY, 0, 0, numPoints);
                _macMeas.AFSpectrum.CopyTo(_results.AFSpectrumY, 0, 0, numPoints);
                if (_results.AFSpectrumYInDeg.Length != numPoints)
                {
                    _results.AFSpectrumYInDeg.Resize(numPoints);
                }
                for (int i = 0; i < numPoints; i++)
                {
                    _results.AFSpectrumYInDeg[i] = _results.AFSpectrumY[i] + unitsdBr;
                }

                int waveformLength = _macMeas.Waveform.Length;

                _macMeas.Waveform.CopyTo(_results.DemodTraceY, 0, 0, waveformLength);

                if (_results.DemodTraceYInDeg.Length != waveformLength)
                {
                    _results.DemodTraceYInDeg.Resize(waveformLength);
                }

                for (int i = 0; i < waveformLength; i++)
                {
                    // Converted from DemodTraceY, so the copy above must come first.
                    _results.DemodTraceYInDeg[i] = _results.DemodTraceY[i] * units;
                }



                int tsTraceLength = (int)System.Math.Floor(_macMeas.DemodTime / _macMeas.SampleInterval_PostDemod);

                if (tsTraceLength <= 0)
                {
                    tsTraceLength = 0;
                }

                int minTimeseriesLength = Math.Min(_macMeas.DemodRawDataSegment.Length, tsTraceLength);

                _macMeas.DemodRawDataSegment.CopyTo(_results.DemodRawDataTrace_Copy, 0, 0, minTimeseriesLength);

                _demodRawDataTrace.Value = ListValueUtil.GetSAListValue(_results.DemodRawDataTrace_Copy);

            }

        }

        /// <summary>
        /// FM stereo version covering the composite trace plus mono, stereo, left and right spectra
        /// and waveforms, each waveform with live, max, min and average traces. Every output,
        /// waveforms included, is sized to Points, and every loop reads each _macMeas waveform at
        /// indices up to Points - 1, so those waveforms need at least that many samples. No raw
        /// time-series data is handled here.
        /// </summary>
        private void DoTraceAverage_FMStereo()
        {
            int waveformAverageCount = _averageCounter.Value;
            int numPoints = Points;

            // Resize arrays

            if (_results.RFSpectrumY.Length != numPoints)
            {
                _results.RFSpectrumY.Resize(numPoints);
            }

            if (_results.AFSpectrumY.Length != numPoints)
            {
                _results.AFSpectrumY.Resize(numPoints);
            }

            if (_results.DemodTraceY.Length != numPoints)
            {
                _results.DemodTraceY.Resize(numPoints);
            }

            if (_results.DemodMaxTraceY.Length != numPoints)
            {
                _results.DemodMaxTraceY.Resize(numPoints);
            }

            if (_results.DemodMinTraceY.Length != numPoints)
            {
                _results.DemodMinTraceY.Resize(numPoints);
            }

            if (_results.DemodAvgTraceY.Length != numPoints)
            {
                _results.DemodAvgTraceY.Resize(numPoints);
            }

            if (_results.MonoSpectrumY.Length != numPoints)
            {
                _results.MonoSpectrumY.Resize(numPoints);
            }

            if (_results.StereoSpectrumY.Length != numPoints)
            {
                _results.StereoSpectrumY.Resize(numPoints);
            }

            if (_results.LSpectrumY.Length != numPoints)
            {
                _results.LSpectrumY.Resize(numPoints);
            }

            if (_results.RSpectrumY.Length != numPoints)
            {
                _results.RSpectrumY.Resize(numPoints);
            }

            if (_results.MonoDemodTraceY.Length != numPoints)
            {
                _results.MonoDemodTraceY.Resize(numPoints);
            }

            if (_results.MonoDemodMaxTraceY.Length != numPoints)
            {
                _results.MonoDemodMaxTraceY.Resize(numPoints);
            }

            if (_results.MonoDemodMinTraceY.Length != numPoints)
            {
                _results.MonoDemodMinTraceY.Resize(numPoints);
            }

            if (_results.MonoDemodAvgTraceY.Length != numPoints)
            {
                _results.MonoDemodAvgTraceY.Resize(numPoints);
            }

            if (_results.StereoDemodTraceY.Length != numPoints)
            {
                _results.StereoDemodTraceY.Resize(numPoints);
            }

            if (_results.StereoDemodMaxTraceY.Length != numPoints)
            {
                _results.StereoDemodMaxTraceY.Resize(numPoints);
            }

            if (_results.StereoDemodMinTraceY.Length != numPoints)
            {
                _results.StereoDemodMinTraceY.Resize(numPoints);
            }

            if (_results.StereoDemodAvgTraceY.Length != numPoints)
            {
                _results.StereoDemodAvgTraceY.Resize(numPoints);
            }

            if (_results.LDemodTraceY.Length != numPoints)
            {
                _results.LDemodTraceY.Resize(numPoints);
            }

            if (_results.LDemodMaxTraceY.Length != numPoints)
            {
                _results.LDemodMaxTraceY.Resize(numPoints);
            }

            if (_results.LDemodMinTraceY.Length != numPoints)
            {
                _results.LDemodMinTraceY.Resize(numPoints);
            }

            if (_results.LDemodAvgTraceY.Length != numPoints)
            {
                _results.LDemodAvgTraceY.Resize(numPoints);
            }

            if (_results.RDemodTraceY.Length != numPoints)
            {
                _results.RDemodTraceY.Resize(numPoints);
            }

            if (_results.RDemodMaxTraceY.Length != numPoints)
            {
                _results.RDemodMaxTraceY.Resize(numPoints);
            }

            if (_results.RDemodMinTraceY.Length != numPoints)
            {
                _results.RDemodMinTraceY.Resize(numPoints);
            }

            if (_results.RDemodAvgTraceY.Length != numPoints)
            {
                _results.RDemodAvgTraceY.Resize(numPoints);
            }


            if (_averageState.Value)
            {
                // The first result seeds the live, hold and average traces of every signal from
                // the new data in one pass.
                if (waveformAverageCount == 1)
                {

                    for (int i = 0; i < numPoints; i++)
                    {
                        _results.RFSpectrumY[i] = _macMeas.RFSpectrum[i];

                        _results.AFSpectrumY[i] = _macMeas.AFSpectrum[i];

                        double sample = _macMeas.Waveform[i];

                        _results.DemodTraceY[i] = sample;

                        _results.DemodMaxTraceY[i] = sample;

                        _results.DemodMinTraceY[i] = sample;

                        _results.DemodAvgTraceY[i] = sample;

                        _results.MonoSpectrumY[i] = _macMeas.MonoSpectrum[i];

                        _results.StereoSpectrumY[i] = _macMeas.StereoSpectrum[i];

                        _results.LSpectrumY[i] = _macMeas.LSpectrum[i];

                        _results.RSpectrumY[i] = _macMeas.RSpectrum[i];

                        sample = _macMeas.MonoWaveform[i];

                        _results.MonoDemodTraceY[i] = sample;

                        _results.MonoDemodMaxTraceY[i] = sample;

                        _results.MonoDemodMinTraceY[i] = sample;

                        _results.MonoDemodAvgTraceY[i] = sample;

                        sample = _macMeas.StereoWaveform[i];

                        _results.StereoDemodTraceY[i] = sample;

                        _results.StereoDemodMaxTraceY[i] = sample;

                        _results.StereoDemodMinTraceY[i] = sample;

                        _results.StereoDemodAvgTraceY[i] = sample;

                        sample = _macMeas.LWaveform[i];

                        _results.LDemodTraceY[i] = sample;

                        _results.LDemodMaxTraceY[i] = sample;

                        _results.LDemodMinTraceY[i] = sample;

                        _results.LDemodAvgTraceY[i] = sample;

                        sample = _macMeas.RWaveform[i];

                        _results.RDemodTraceY[i] = sample;

                        _results.RDemodMaxTraceY[i] = sample;

                        _results.RDemodMinTraceY[i] = sample;

                        _results.RDemodAvgTraceY[i] = sample;
                    }

                }
                else
                {
                    // Spectra average with Voltage and all five waveform averages with Log, the
                    // same choice as the general path.
                    DoAverage(_macMeas.RFSpectrum, _results.RFSpectrumY, numPoints, AverageType.Voltage, waveformAverageCount);

                    DoAverage(_macMeas.AFSpectrum, _results.AFSpectrumY, numPoints, AverageType.Voltage, waveformAverageCount);

                    DoAverage(_macMeas.Waveform, _results.DemodAvgTraceY, numPoints, AverageType.Log, waveformAverageCount);

                    
                    // Now do the FmStereo-specific stuff...
                    DoAverage(_macMeas.MonoSpectrum, _results.MonoSpectrumY, numPoints, AverageType.Voltage, waveformAverageCount);

                    DoAverage(_macMeas.StereoSpectrum, _results.StereoSpectrumY, numPoints, AverageType.Voltage, waveformAverageCount);

                    DoAverage(_macMeas.LSpectrum, _results.LSpectrumY, numPoints, AverageType.Voltage, waveformAverageCount);

                    DoAverage(_macMeas.RSpectrum, _results.RSpectrumY, numPoints, AverageType.Voltage, waveformAverageCount);

                    DoAverage(_macMeas.MonoWaveform, _results.MonoDemodAvgTraceY, numPoints, AverageType.Log, waveformAverageCount);

                    DoAverage(_macMeas.StereoWaveform, _results.StereoDemodAvgTraceY, numPoints, AverageType.Log, waveformAverageCount);

                    DoAverage(_macMeas.LWaveform, _results.LDemodAvgTraceY, numPoints, AverageType.Log, waveformAverageCount);

                    DoAverage(_macMeas.RWaveform, _results.RDemodAvgTraceY, numPoints, AverageType.Log, waveformAverageCount);

                    // And do the min-max traces.
                    for (int i = 0; i < numPoints; i++)
                    {
                        // Live traces take the new sample and holds widen with it; the average
                        // traces were already filled by the calls above.
                        double sample = _macMeas.Waveform[i];
                        _results.DemodTraceY[i] = sample;
                        _results.DemodMaxTraceY[i] = Math.Max(sample, _results.DemodMaxTraceY[i]);
                        _results.DemodMinTraceY[i] = Math.Min(sample, _results.DemodMinTraceY[i]);

                        // Do mono, stereo, left and right traces
                        sample = _macMeas.MonoWaveform[i];
                        _results.MonoDemodTraceY[i] = sample;
                        _results.MonoDemodMaxTraceY[i] = Math.Max(sample, _results.MonoDemodMaxTraceY[i]);
                        _results.MonoDemodMinTraceY[i] = Math.Min(sample, _results.MonoDemodMinTraceY[i]);

                        sample = _macMeas.StereoWaveform[i];
                        _results.StereoDemodTraceY[i] = sample;
                        _results.StereoDemodMaxTraceY[i] = Math.Max(sample, _results.StereoDemodMaxTraceY[i]);
                        _results.StereoDemodMinTraceY[i] = Math.Min(sample, _results.StereoDemodMinTraceY[i]);

                        sample = _macMeas.LWaveform[i];
                        _results.LDemodTraceY[i] = sample;
                        _results.LDemodMaxTraceY[i] = Math.Max(sample, _results.LDemodMaxTraceY[i]);
                        _results.LDemodMinTraceY[i] = Math.Min(sample, _results.LDemodMinTraceY[i]);

                        sample = _macMeas.RWaveform[i];
                        _results.RDemodTraceY[i] = sample;
                        _results.RDemodMaxTraceY[i] = Math.Max(sample, _results.RDemodMaxTraceY[i]);
                        _results.RDemodMinTraceY[i] = Math.Min(sample, _results.RDemodMinTraceY[i]);
                    }
                }

            }
            else
            {

                // Averaging off: only live spectra and live waveforms are copied; holds and
                // averages keep their values.
                for (int i = 0; i < numPoints; i++)
                {
                    _results.RFSpectrumY[i] = _macMeas.RFSpectrum[i];

                    _results.AFSpectrumY[i] = _macMeas.AFSpectrum[i];

                    _results.DemodTraceY[i] = _macMeas.Waveform[i];

                    _results.MonoSpectrumY[i] = _macMeas.MonoSpectrum[i];

                    _results.StereoSpectrumY[i] = _macMeas.StereoSpectrum[i];

                    _results.LSpectrumY[i] = _macMeas.LSpectrum[i];

                    _results.RSpectrumY[i] = _macMeas.RSpectrum[i];

                    _results.MonoDemodTraceY[i] = _macMeas.MonoWaveform[i];

                    _results.StereoDemodTraceY[i] = _macMeas.StereoWaveform[i];

                    _results.LDemodTraceY[i] = _macMeas.LWaveform[i];

                    _results.RDemodTraceY[i] = _macMeas.RWaveform[i];
                }

            }

        }


        /// <summary> This function does averaging. </summary>
        private void DoAverage(double[] src, double[] dest, int srcOffset, int destOffset, int length, BriroDor.Types.AverageType averType, int K)
        {
            // Dispatches to AverageCore on backing arrays; the end index passed is inclusive,
            // srcOffset + length - 1, so offset 10 and length 5 cover indices 10 to 14. Results
            // are written to dest from destOffset, with K passed through.
            switch (averType)
            {
                case BriroDor.Types.AverageType.Log:
                    BriroDor.GPSA.AverageCore.LogPwrAvg(src, srcOffset, srcOffset + length - 1, dest, destOffset, K, 0.0);
                    break;
                case BriroDor.Types.AverageType.Voltage:
                    BriroDor.GPSA.AverageCore.PwrAvg(src, srcOffset, srcOffset + length - 1, dest, destOffset, K, 0.0);
                    break;
                default:
                    dest = src;
                    break;
            }
        }

        /// <summary>
        /// Adapter for ArraySegmentEx: each segment is unwrapped to its backing array and lower
        /// bound, so the array overload reads and writes at the segment's position in that array
        /// rather than at index 0.
        /// </summary>
        private void DoAverage(ArraySegmentEx<double> src, ArraySegmentEx<double> dest, int length, BriroDor.Types.AverageType averType, int K)
        {
            double[] orgSrc = src.InnerArray();
            int srcOffset = src.InnerLowerBound;
            double[] orgDest = dest.InnerArray();
            int destOffset = dest.InnerLowerBound;
            DoAverage(orgSrc, orgDest, srcOffset, destOffset, length, averType, K);
        }

        /// <summary>
        /// Fills the RF envelope trace in dBm from the first count interleaved I/Q pairs. With
        /// averaging on, each point is averaged in power with the trace of the earlier results,
        /// as the RF spectrum is; the first result of an average seeds the trace.
        /// </summary>
        private void GenerateRFEnvelopeTrace(ArraySegmentEx<float> iqData, ArraySegmentEx<float> envelope, int count, bool averageOn, int averageCount)
        {
            // Averaging applies only when it is on, the count is above 1 and the envelope already
            // holds count points; otherwise the envelope is resized to count and overwritten, so a
            // changed point count restarts the average.
            bool average = averageOn && averageCount > 1 && envelope.Length == count;
            if (!average)
            {
                envelope.Resize(count);
            }
            // The conversion factor is read once per call and added to every point.
            float dbmConversionFactor = BriroDor.Utils.IoUtils.GetVoltsSqToDbmForInputAsFloat();
            for (int i = 0; i < count; i++)
            {
                float x = iqData[2 * i];
                float y = iqData[2 * i + 1];
                // Power is I²+Q² in dB plus the volts-squared-to-dBm factor; a zero pair gives
                // negative infinity from Math.Log10(0). Example: I = 0.1, Q = 0 gives -20 dB
                // before the factor.
                double now = 10.0 * Math.Log10(x * x + y * y) + dbmConversionFactor;
                if (average)
                {
                    // The average runs in linear power: the stored dBm value is turned into mW,
                    // moved 1/averageCount of the way toward the new power, then turned back into
                    // dBm. Example: stored -10 dBm (0.1 mW), new about -7 dBm (0.2 mW), count 2
                    // gives 0.15 mW, about -8.24 dBm.
                    double avg = Math.Pow(10.0, envelope[i] / 10.0);
                    now = 10.0 * Math.Log10(avg + (Math.Pow(10.0, now / 10.0) - avg) / averageCount);
                }
                envelope[i] = (float)now;
            }
        }
    }
}
