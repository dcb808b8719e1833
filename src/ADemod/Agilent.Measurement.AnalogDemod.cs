/*
 * Runs one analog-demodulation acquisition on the _macMeas engine, then turns the engine's outputs
 * into published metrics, traces, marker amplitudes, status bits and advisory messages.
 * OnAcquisition only starts the engine. OnProcessResults locks _stateLock and _macMeas, copies the
 * carrier data, re-runs _listen when carrier power jumps, and hands off to GetMeasResults for AM,
 * FM and PM or to GetMeasResults_FMStereo for FM stereo. Both result paths write into the shared
 * _results object and the bound trace parameters, and they keep running holds that persist across
 * calls while averaging is on. After the locks are released, the engine's validity flags are
 * mapped onto this measurement's own status-bit table, which is merged with the engine's hardware
 * bits and posted in one call.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;

using BriroDor.InstInterfaces;
using BriroDor.GPSA;
using BriroDor.MAC;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Vsa.Assets;
using BriroDor.Dsp;

using BriroDor.Graph.DrawEngine;

using Keysight.SA.Data;
using Keysight.SA.InstConfInterfaces;
using System.Security.Cryptography;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using System.Runtime.CompilerServices;
using System.Linq;

using Keysight.Dca.Hooks;

namespace BriroDor.Measurements.ADemod
{
    public partial class ADemodMeasurement : MeasurementBase, IDemodMeasInfoProvider
    {
        #region IMeasurement Members

        /// <summary>
        /// Starts the engine without taking _stateLock or the _macMeas lock. OnProcessResults takes
        /// both locks before it reads any engine property, so reading results must stay there.
        /// </summary>
        protected override void OnAcquisition()
        {
            _macMeas.Execute();		// results will be processed in OnProcessResults()
        }

        protected override void OnProcessResults()
        {
            // The finally block also runs on the early return for an aborted measurement and when
            // result extraction throws. If it throws, the exception leaves the method, so the
            // status-bit processing after this block is skipped for that result.
            try
            {
                // Locks are taken as _stateLock, then _macMeas. Any other code that takes both
                // must use the same order, or the two can deadlock.
                lock (_stateLock)
                {
                    // Returning here skips the status-bit and advisory processing below as well,
                    // so an aborted run leaves those as the last processed result set them. The
                    // finally block still clears the dirty flags.
                    if (_isAborted)
                    {
                        /* this is a new result and we need to get out since this measurement was aborted. */
                        return;
                    }

                    lock (_macMeas)
                    {
                        _results.Metrics.CenterFrequency = _macMeas.CenterFrequency;

                        // The center frequency of wideband FM could be changed, in this case the demod meas center freqeuncy should be adjusted accordingly.
                        // This case is handled here for safety
                        // when the carrier power changes by more than the allowed margin
                        if (Double.IsNaN(_carrierPowerPrevious)) _carrierPowerPrevious = _macMeas.CarrierPower;
                        else if (Math.Abs(_macMeas.CarrierPower - _carrierPowerPrevious) > _carrierPowerMargin.Value)
                        {
                            // The first result only seeds _carrierPowerPrevious from NaN. After
                            // that, take a margin of 3 and a previous power of -10: a new power of
                            // -14 gives 4 > 3, so _listen is enforced and executed; a new power of
                            // -12 gives 2, and nothing happens.
                            _listen.IsEnforced = true;
                            _listen.Execute();
                        }
                        // This is updated on every result, not only after a jump, so the margin is
                        // checked between consecutive results. A drift of 1 per result never trips
                        // a margin of 3, however far it adds up.
                        _carrierPowerPrevious = _macMeas.CarrierPower;

                        _results.Metrics.CarrierPower = _macMeas.CarrierPower;

                        // FM stereo results come from named engine variables and have their own
                        // trace set. Every other demod type goes through GetMeasResults.
                        if (this._demodType != DemodType.FMStereo)
                        {
                            GetMeasResults();
                        }
                        else
                        {
                            GetMeasResults_FMStereo();
                        }

                        // after results are generated, update peak/trough/threshold related marker amplitude from trace data

                        for (int i = 0; i < 12; i++)
                        {
                            // This runs after the result traces are rebuilt, so peak and trough
                            // markers take their Y from the new data. The loop covers indexes 0 to
                            // 11 and needs _markerMode to hold at least 12 entries; markers in any
                            // other mode keep their Y value.
                            if ((MarkerMode)_markerMode[i].Value == MarkerMode.Peak ||
                                (MarkerMode)_markerMode[i].Value == MarkerMode.Trough)
                            {
                                UpdateMarkerYFromTrace(i);
                            }
                        }
                    }
                }
            }
            finally
            {
                // these two flags needs to be set to false regardless of errors
                _dirtyMarker.Value = false;
                _results.Dirty = false;
            }

            #region Processing Critical Flags

            // _settingsAlert latches the posted state. The status bit is set once on the first
            // truncated result and cleared once on the first clean one, and repeated truncated
            // results post nothing new. Either a truncated parameter set or a truncated result
            // counts.
            if (_macMeas.ParameterValidity == ParamsValidity.Truncated || _macMeas.ResultValidity == Validity.Truncated)
            {
                // AF/RF BW too large, or demodulation time too short
                if (!_settingsAlert)
                {
                    _messageService.SetStatusBit(StatusQuestionableIntegrity.SettingsAlert, "Acquisition truncated");
                    _settingsAlert = true;
                }
            }
            else if (_settingsAlert)
            {
                // This is reached only when this code set the bit earlier, so a SettingsAlert
                // posted elsewhere is left alone while _settingsAlert is false.
                _messageService.ClearStatusBit(StatusQuestionableIntegrity.SettingsAlert);
                _settingsAlert = false;
            }

            #region HW status bits

            // See also MacIQMeasBase.InitializeStatusBits()
            // MacIQMeasBase have already been adding these status bits, but we will check and mutate
            // them here in our own way so that they are more consistent with other measurements
            // For example, we want to make sure they are marked "cumulative".

            if (_macMeas.ResultValidity == Validity.NoMod)
            {
                // Unlike SettingsAlert, the no-modulation and settings-modified cases go into
                // _statusBits, a table this measurement keeps and merges below. The ContainsKey
                // checks stop the Add from meeting a duplicate key on repeated results and skip
                // the Remove when the key is absent.
                StatusBit key = StatusQuestionableIntegrity.InsufficientData;
                if (!_statusBits.ContainsKey(key))
                {
                    _statusBits.Add(key, "Periodic signal not found within demod time");
                }
            }
            else
            {
                StatusBit key = StatusQuestionableIntegrity.InsufficientData;
                if (_statusBits.ContainsKey(key))
                {
                    _statusBits.Remove(key);
                }
            }

            // Either a modified parameter set or a result with the filter not applied marks
            // SettingModified.
            if (_macMeas.ParameterValidity == ParamsValidity.Modified || _macMeas.ResultValidity == Validity.FilterNotApplied)
            {
                StatusBit key = StatusQuestionableIntegrity.SettingModified;
                if (!_statusBits.ContainsKey(key))
                {
                    _statusBits.Add(key, "Filter not applied");
                }
            }
            else
            {
                StatusBit key = StatusQuestionableIntegrity.SettingModified;
                if (_statusBits.ContainsKey(key))
                {
                    _statusBits.Remove(key);
                }
            }

            // The message text depends on the AFP license check, and clearing makes the same
            // choice. A clear therefore matches the posted text only while the license state stays
            // the same between results. These messages are posted or cleared on every result
            // rather than latched like SettingsAlert.
            if (_macMeas.ResultValidity == Validity.InsufficientData)
            {
                if (LicenseUtils.IsOptionAFPLicensed)
                {
                    _messageService.PostAdvisoryMsg("SINAD BW too large or Demod Time too short!");
                }
                else
                {
                    _messageService.PostAdvisoryMsg("Demod Time too short!");
                }
            }
            else
            {
                if (LicenseUtils.IsOptionAFPLicensed)
                {
                    _messageService.ClearAdvisoryMsg("SINAD BW too large or Demod Time too short!");
                }
                else
                {
                    _messageService.ClearAdvisoryMsg("Demod Time too short!");
                }

            }
            #endregion

            #region Maintenance

            // The engine's hardware status bits are read here, after the locks have been released.
            Hashtable hwStateBits = _macMeas.StatusBits;

            // combine our "cumulative" status bits and "custom messages" and MAC "cumulative" bits
            _combinedStatusBits.Clear();
            // _combinedStatusBits is rebuilt from scratch for each result: the measurement's own
            // bits come first with their messages, then the hardware bits. The as-cast silently
            // skips any key that is not a StatusBit.
            foreach (Object statusBit in _statusBits.Keys)
            {
                StatusBit bit = statusBit as StatusBit;
                if (bit != null) 	// not bothering with exceptions if we are not given correct keys
                {
                    _combinedStatusBits.Add(bit, _statusBits[bit]);
                }
            }
            // A hardware bit whose key is already in _statusBits is not added again. The
            // measurement's own message wins, and the Add never meets a duplicate key.
            foreach (Object statusBit in hwStateBits.Keys)
            {
                StatusBit bit = statusBit as StatusBit;
                // avoid overriding
                if (bit != null && !_statusBits.ContainsKey(bit)) 	// not bothering with exceptions if we are not given correct keys
                {
                    _combinedStatusBits.Add(bit, null);		// pass in null to use the message provided by the HW class (i.e. message service)
                }
            }

            // post the on-scream status bits from the HW layer.  Note that here we are not clearing the
            // already-posted status bits; they are managed by HW layer.
            _statusBitsManager.SetStatusBitsWithCustomMessage(_combinedStatusBits);

            #endregion

            #endregion Processing Critical Flags
        }

        #endregion

        #region Results Methods

        // refactored to its own method just to keep the code modular
        private void GetMeasResults()
        {
            _sampleInterval_PreDemod.Value = _macMeas.SampleInterval_PreDemod;
            // For example, a raw segment of 2048 floats holds 1024 complex samples, so the
            // published pre-demod count is 1024.
            int preDemodSampleCount = _macMeas.IqRawDataSegment.Length / 2;            // because iq data contains I and Q components which interleave in the raw data
            _numberOfSamples_PreDemod.Value = preDemodSampleCount;
            // The raw IQ is published through the reusable _results.IqRawDataTrace_Copy buffer
            // rather than a new list for each result.
            _iqRawDataTrace.Value = ListValueUtil.CopyAndGetSAListValue<float, float>(_macMeas.IqRawDataSegment, _results.IqRawDataTrace_Copy);


            _sampleInterval_PostDemod.Value = _macMeas.SampleInterval_PostDemod;
            int postDemodRawSampleCount = _macMeas.DemodRawDataSegment.Length;
            // This caps the post-demod count at the number of whole sample intervals in DemodTime.
            // With DemodTime 0.01 and an interval of 0.00001, floor gives 1000, so a raw segment
            // of 1024 points publishes 1000 while a segment of 900 publishes 900.
            int postDemodMaxSampleCount = (int)Math.Floor(_macMeas.DemodTime / _macMeas.SampleInterval_PostDemod);
            int postDemodSampleCount = Math.Min(postDemodRawSampleCount, postDemodMaxSampleCount);
            _numberOfSamples_PostDemod.Value = postDemodSampleCount;

            // When modulation-rate results are off, the metric is not written, so it keeps its
            // last value instead of being cleared. The distortion metrics below behave the same
            // way.
            if (_results.Metrics.ModulationRateState)
            {
                _results.Metrics.ModulationRate = _macMeas.ModulationRate;
            }

            if (_results.Metrics.DistortionState)
            {
                _results.Metrics.SINAD = _macMeas.SINAD;
                _results.Metrics.DistortionOverTotalPower = _macMeas.DistOverTotalPower;
                _results.Metrics.THD = _macMeas.THD;
                _results.Metrics.SNR = _macMeas.SNR;
            }

            if (this._demodType == DemodType.AM)
            {
                // AM reports depth rather than deviation, and its carrier frequency error is set
                // to 0.
                _results.Metrics.CarrierFreqError = 0;
                _results.Metrics.RMS = _macMeas.DepthRMS;
                // With averaging on, the displayed peaks are the engine's averaged values, while
                // the holds compare against the per-result peaks. A NaN hold takes the first
                // value. After that, positive peaks of 40, 45 and 42 hold 40, 45, 45, and negative
                // peaks of -30, -35 and -32 hold -30, -35, -35. The ratio hold reads RMSRatio from
                // the metrics, not from the engine.
                if (_averageState.Value)
                {
                    _results.Metrics.PosPeak = _macMeas.DepthPosPeakAvg;
                    _results.Metrics.NegPeak = _macMeas.DepthNegPeakAvg;
                    if (Double.IsNaN(_results.Metrics.PosPeakMaxhold) || _results.Metrics.PosPeakMaxhold < _macMeas.DepthPosPeak)
                        _results.Metrics.PosPeakMaxhold = _macMeas.DepthPosPeak;
                    if (Double.IsNaN(_results.Metrics.NegPeakMaxhold) || _results.Metrics.NegPeakMaxhold > _macMeas.DepthNegPeak)
                        _results.Metrics.NegPeakMaxhold = _macMeas.DepthNegPeak;
                    if (Double.IsNaN(_results.Metrics.RMSMaxhold) || _results.Metrics.RMSMaxhold < _macMeas.DepthRMS)
                        _results.Metrics.RMSMaxhold = _macMeas.DepthRMS;
                    if (Double.IsNaN(_results.Metrics.RMSRatioMaxHold) || _results.Metrics.RMSRatioMaxHold < _results.Metrics.RMSRatio)
                        _results.Metrics.RMSRatioMaxHold = _results.Metrics.RMSRatio;
                }
                else
                {
                    // Turning averaging off resets every hold to NaN, so the holds restart from
                    // the next result once averaging is back on.
                    _results.Metrics.PosPeak = _macMeas.DepthPosPeak;
                    _results.Metrics.NegPeak = _macMeas.DepthNegPeak;
                    _results.Metrics.PosPeakMaxhold = double.NaN;
                    _results.Metrics.NegPeakMaxhold = double.NaN;
                    _results.Metrics.RMSMaxhold = double.NaN;
                    _results.Metrics.RMSRatioMaxHold = double.NaN;
                }
            }
            else // FM / PM
            {
                // FM/PM AF BW may need to be updated only in this mode
                if (this._demodType == DemodType.FM)
                {
                    // Only FM updates ActualInfoBandwidth from ActualIFBw and builds the RF
                    // envelope; PM skips both.
                    _dataDictionary.SafeGet<IFrequencyParameter>("ActualInfoBandwidth").Value = _macMeas.ActualIFBw;

                    // calculate RF envelope trace
                    int alignedSampleCount = _macMeas.AlignedIqDataSegment.Length / 2;       // because iq data contains I and Q components which interleave in the raw data
                    // This applies the same cap as the post-demod count to the aligned IQ pairs.
                    // For example, 4096 floats give 2048 pairs, and with 1000 intervals in
                    // DemodTime the envelope uses 1000 samples.
                    int postDemodMaxSampleCount2 = (int)Math.Floor(_macMeas.DemodTime / _macMeas.SampleInterval_PostDemod);
                    int alignedSampleCount2 = Math.Min(alignedSampleCount, postDemodMaxSampleCount2);				// make sure that raw IQ samples is aligned with "DemodTime"
                    // The averaging state and counter are passed in so the envelope can follow the
                    // averaging setting across results. RfEnvelopeTrace_Copy serves as the output
                    // buffer and is then published as it stands.
                    GenerateRFEnvelopeTrace(_macMeas.AlignedIqDataSegment, _results.RfEnvelopeTrace_Copy,
                                            alignedSampleCount2, _averageState.Value, _averageCounter.Value);   // reuse RfEnvelopeTrace_Copy, just need space

                    _rfEnvelopeTrace.Value = ListValueUtil.GetSAListValue<float>(_results.RfEnvelopeTrace_Copy);	//_rfEnvelopeTrace value is set to _results.RfEnvelopeTrace_Copy here
                }

                // FM and PM share the deviation metrics and use the same hold rules as the AM
                // branch, with deviation values in place of depth values.
                _results.Metrics.CarrierFreqError = _macMeas.CarrierFreqError;
                _results.Metrics.RMS = _macMeas.DeviationRMS;
                if (_averageState.Value)
                {
                    _results.Metrics.PosPeak = _macMeas.DeviationPosPeakAvg;
                    _results.Metrics.NegPeak = _macMeas.DeviationNegPeakAvg;
                    if (Double.IsNaN(_results.Metrics.PosPeakMaxhold) || _results.Metrics.PosPeakMaxhold < _macMeas.DeviationPosPeak)
                        _results.Metrics.PosPeakMaxhold = _macMeas.DeviationPosPeak;
                    if (Double.IsNaN(_results.Metrics.NegPeakMaxhold) || _results.Metrics.NegPeakMaxhold > _macMeas.DeviationNegPeak)
                        _results.Metrics.NegPeakMaxhold = _macMeas.DeviationNegPeak;
                    if (Double.IsNaN(_results.Metrics.RMSMaxhold) || _results.Metrics.RMSMaxhold < _macMeas.DeviationRMS)
                        _results.Metrics.RMSMaxhold = _macMeas.DeviationRMS;
                    if (Double.IsNaN(_results.Metrics.RMSRatioMaxHold) || _results.Metrics.RMSRatioMaxHold < _results.Metrics.RMSRatio)
                        _results.Metrics.RMSRatioMaxHold = _results.Metrics.RMSRatio;
                }
                else
                {
                    _results.Metrics.PosPeak = _macMeas.DeviationPosPeak;
                    _results.Metrics.NegPeak = _macMeas.DeviationNegPeak;
                    _results.Metrics.PosPeakMaxhold = double.NaN;
                    _results.Metrics.NegPeakMaxhold = double.NaN;
                    _results.Metrics.RMSMaxhold = double.NaN;
                    _results.Metrics.RMSRatioMaxHold = double.NaN;
                }
            }

            // PM has its own averaging routine, while AM and FM use DoTraceAverage. Averaging runs
            // before the traces are published, so the published max, min and average traces
            // include this result.
            if (this._demodType == DemodType.PM)
            {
                DoTraceAverage_PM();
            }
            else
            {
                DoTraceAverage();	// Calculate Avg, Peak and Trough traces
            }

            // traces within ADemodResults
            _rfSpectrumX.Value = ListValueUtil.GetSAListValue<double>(_results.RFSpectrumX);
            // X axes are published as double. Y values are copied into the float buffers held in
            // _results and published from there.
            _rfSpectrumY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.RFSpectrumY, _results.RFSpectrumY_Float);
            _afSpectrumX.Value = ListValueUtil.GetSAListValue<double>(_results.AFSpectrumX);
            _afSpectrumY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.AFSpectrumY, _results.AFSpectrumY_Float);
            _demodTraceX.Value = ListValueUtil.GetSAListValue<double>(_results.DemodTraceX);
            _demodTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.DemodTraceY, _results.DemodTraceY_Float);
            _demodMaxTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.DemodMaxTraceY, _results.DemodMaxTraceY_Float);
            _demodMinTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.DemodMinTraceY, _results.DemodMinTraceY_Float);
            _demodAvgTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.DemodAvgTraceY, _results.DemodAvgTraceY_Float);
            if (this._demodType == DemodType.AM)
            {
                // AM adds a dBc/Hz form of the AF spectrum, and PM adds degree forms of the AF
                // spectrum and demod traces; FM publishes neither.
                _afSpectrumYInDbcPerHz.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.AFSpectrumYInDbcPerHz, _results.AFSpectrumYInDbcPerHz_Float);
            }
            if (this._demodType == DemodType.PM)
            {
                _afSpectrumYInDeg.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.AFSpectrumYInDeg, _results.AFSpectrumYInDeg_Float);
                _demodTraceYInDeg.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.DemodTraceYInDeg, _results.DemodTraceYInDeg_Float);
                _demodMaxTraceYInDeg.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.DemodMaxTraceYInDeg, _results.DemodMaxTraceYInDeg_Float);
                _demodMinTraceYInDeg.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.DemodMinTraceYInDeg, _results.DemodMinTraceYInDeg_Float);
                _demodAvgTraceYInDeg.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.DemodAvgTraceYInDeg, _results.DemodAvgTraceYInDeg_Float);
            }

            // Group delay runs last and reads the completed _results for AM, FM and PM.
            CalculateGroupDelay(_results);
        }

        // FM stereo: the engine hands its stereo/RDS results as named variables, under the names the
        // metrics carry; the sample counts, RF envelope and group delay exist for AM, FM and PM only.
        private void GetMeasResults_FMStereo()
        {
            // Only the carrier frequency error is read as an engine property. Every other stereo
            // and RDS value is looked up by name, so a name the engine does not hold reads as NaN
            // through StereoResult instead of failing.
            _results.Metrics.CarrierFreqError = _macMeas.CarrierFreqError;
            _results.Metrics.StereoFreqErr = StereoResult("StereoFreqErr");
            _results.Metrics.StereoPhaseErr = StereoResult("StereoPhaseErr");
            _results.Metrics.LeftToRightInDB = StereoResult("LeftToRightInDB");
            _results.Metrics.MonoToStereoInDB = StereoResult("MonoToStereoInDB");
            // The detection flags use SafeGetValue<bool> directly rather than StereoResult.
            _results.Metrics.PilotDetected = _macMeas.Variables.SafeGetValue<bool>("PilotDetected");
            _results.Metrics.RDSDetected = _macMeas.Variables.SafeGetValue<bool>("RDSDetected");

            // As in GetMeasResults, when modulation rate or distortion is off, these metrics keep
            // their previous values.
            if (_results.Metrics.ModulationRateState)
            {
                _results.Metrics.MPXModFreq = StereoResult("MPXModFreq");
                _results.Metrics.MonoModFreq = StereoResult("MonoModFreq");
                _results.Metrics.StereoModFreq = StereoResult("StereoModFreq");
                _results.Metrics.LeftModFreq = StereoResult("LeftModFreq");
                _results.Metrics.RightModFreq = StereoResult("RightModFreq");
                _results.Metrics.PilotModFreq = StereoResult("PilotModFreq");
            }

            if (_results.Metrics.DistortionState)
            {
                _results.Metrics.MPXSINAD = StereoResult("MPXSINAD");
                _results.Metrics.MPXDistortion = StereoResult("MPXDistortion");
                _results.Metrics.MPXTHD = StereoResult("MPXTHD");
                _results.Metrics.MonoSINAD = StereoResult("MonoSINAD");
                _results.Metrics.MonoDistortion = StereoResult("MonoDistortion");
                _results.Metrics.MonoTHD = StereoResult("MonoTHD");
                _results.Metrics.LeftSINAD = StereoResult("LeftSINAD");
                _results.Metrics.LeftDistortion = StereoResult("LeftDistortion");
                _results.Metrics.LeftTHD = StereoResult("LeftTHD");
                _results.Metrics.RightSINAD = StereoResult("RightSINAD");
                _results.Metrics.RightDistortion = StereoResult("RightDistortion");
                _results.Metrics.RightTHD = StereoResult("RightTHD");
            }

            // Deviation metrics are written on every result, whatever the rate and distortion
            // switches say. This covers all seven signal parts: MPX, mono, stereo, left, right,
            // pilot and RDS.
            _results.Metrics.MPXDevPosPk = StereoResult("MPXDevPosPk");
            _results.Metrics.MPXDevNegPk = StereoResult("MPXDevNegPk");
            _results.Metrics.MPXDevRMS = StereoResult("MPXDevRMS");
            _results.Metrics.MonoDevPosPk = StereoResult("MonoDevPosPk");
            _results.Metrics.MonoDevNegPk = StereoResult("MonoDevNegPk");
            _results.Metrics.MonoDevRMS = StereoResult("MonoDevRMS");
            _results.Metrics.StereoDevPosPk = StereoResult("StereoDevPosPk");
            _results.Metrics.StereoDevNegPk = StereoResult("StereoDevNegPk");
            _results.Metrics.StereoDevRMS = StereoResult("StereoDevRMS");
            _results.Metrics.LeftDevPosPk = StereoResult("LeftDevPosPk");
            _results.Metrics.LeftDevNegPk = StereoResult("LeftDevNegPk");
            _results.Metrics.LeftDevRMS = StereoResult("LeftDevRMS");
            _results.Metrics.RightDevPosPk = StereoResult("RightDevPosPk");
            _results.Metrics.RightDevNegPk = StereoResult("RightDevNegPk");
            _results.Metrics.RightDevRMS = StereoResult("RightDevRMS");
            _results.Metrics.PilotDevPosPk = StereoResult("PilotDevPosPk");
            _results.Metrics.PilotDevNegPk = StereoResult("PilotDevNegPk");
            _results.Metrics.PilotDevRMS = StereoResult("PilotDevRMS");
            _results.Metrics.RDSDevPosPk = StereoResult("RDSDevPosPk");
            _results.Metrics.RDSDevNegPk = StereoResult("RDSDevNegPk");
            _results.Metrics.RDSDevRMS = StereoResult("RDSDevRMS");

            // The same hold rules as GetMeasResults: NaN seeds a hold, the positive, RMS and ratio
            // holds keep the largest value and the negative hold the smallest; averaging off drops them.
            if (_averageState.Value)
            {
                // Each hold compares against a fresh StereoResult lookup of the current value, so
                // a missing engine result (NaN) leaves an existing hold unchanged. The ratio holds
                // read the ratio properties already on the metrics.
                _results.Metrics.MPXDevPosPkMaxhold = HoldMax(_results.Metrics.MPXDevPosPkMaxhold, StereoResult("MPXDevPosPk"));
                _results.Metrics.MPXDevNegPkMaxhold = HoldMin(_results.Metrics.MPXDevNegPkMaxhold, StereoResult("MPXDevNegPk"));
                _results.Metrics.MPXDevRMSMaxhold = HoldMax(_results.Metrics.MPXDevRMSMaxhold, StereoResult("MPXDevRMS"));
                _results.Metrics.MPXDevRMSRatioMaxhold = HoldMax(_results.Metrics.MPXDevRMSRatioMaxhold, _results.Metrics.MPXDevRMSRatio);
                _results.Metrics.MonoDevPosPkMaxhold = HoldMax(_results.Metrics.MonoDevPosPkMaxhold, StereoResult("MonoDevPosPk"));
                _results.Metrics.MonoDevNegPkMaxhold = HoldMin(_results.Metrics.MonoDevNegPkMaxhold, StereoResult("MonoDevNegPk"));
                _results.Metrics.MonoDevRMSMaxhold = HoldMax(_results.Metrics.MonoDevRMSMaxhold, StereoResult("MonoDevRMS"));
                _results.Metrics.MonoDevRMSRatioMaxhold = HoldMax(_results.Metrics.MonoDevRMSRatioMaxhold, _results.Metrics.MonoDevRMSRatio);
                _results.Metrics.StereoDevPosPkMaxhold = HoldMax(_results.Metrics.StereoDevPosPkMaxhold, StereoResult("StereoDevPosPk"));
                _results.Metrics.StereoDevNegPkMaxhold = HoldMin(_results.Metrics.StereoDevNegPkMaxhold, StereoResult("StereoDevNegPk"));
                _results.Metrics.StereoDevRMSMaxhold = HoldMax(_results.Metrics.StereoDevRMSMaxhold, StereoResult("StereoDevRMS"));
                _results.Metrics.StereoDevRMSRatioMaxhold = HoldMax(_results.Metrics.StereoDevRMSRatioMaxhold, _results.Metrics.StereoDevRMSRatio);
                _results.Metrics.LeftDevPosPkMaxhold = HoldMax(_results.Metrics.LeftDevPosPkMaxhold, StereoResult("LeftDevPosPk"));
                _results.Metrics.LeftDevNegPkMaxhold = HoldMin(_results.Metrics.LeftDevNegPkMaxhold, StereoResult("LeftDevNegPk"));
                _results.Metrics.LeftDevRMSMaxhold = HoldMax(_results.Metrics.LeftDevRMSMaxhold, StereoResult("LeftDevRMS"));
                _results.Metrics.LeftDevRMSRatioMaxhold = HoldMax(_results.Metrics.LeftDevRMSRatioMaxhold, _results.Metrics.LeftDevRMSRatio);
                _results.Metrics.RightDevPosPkMaxhold = HoldMax(_results.Metrics.RightDevPosPkMaxhold, StereoResult("RightDevPosPk"));
                _results.Metrics.RightDevNegPkMaxhold = HoldMin(_results.Metrics.RightDevNegPkMaxhold, StereoResult("RightDevNegPk"));
                _results.Metrics.RightDevRMSMaxhold = HoldMax(_results.Metrics.RightDevRMSMaxhold, StereoResult("RightDevRMS"));
                _results.Metrics.RightDevRMSRatioMaxhold = HoldMax(_results.Metrics.RightDevRMSRatioMaxhold, _results.Metrics.RightDevRMSRatio);
                _results.Metrics.PilotDevPosPkMaxhold = HoldMax(_results.Metrics.PilotDevPosPkMaxhold, StereoResult("PilotDevPosPk"));
                _results.Metrics.PilotDevNegPkMaxhold = HoldMin(_results.Metrics.PilotDevNegPkMaxhold, StereoResult("PilotDevNegPk"));
                _results.Metrics.PilotDevRMSMaxhold = HoldMax(_results.Metrics.PilotDevRMSMaxhold, StereoResult("PilotDevRMS"));
                _results.Metrics.PilotDevRMSRatioMaxhold = HoldMax(_results.Metrics.PilotDevRMSRatioMaxhold, _results.Metrics.PilotDevRMSRatio);
                _results.Metrics.RDSDevPosPkMaxhold = HoldMax(_results.Metrics.RDSDevPosPkMaxhold, StereoResult("RDSDevPosPk"));
                _results.Metrics.RDSDevNegPkMaxhold = HoldMin(_results.Metrics.RDSDevNegPkMaxhold, StereoResult("RDSDevNegPk"));
                _results.Metrics.RDSDevRMSMaxhold = HoldMax(_results.Metrics.RDSDevRMSMaxhold, StereoResult("RDSDevRMS"));
                _results.Metrics.RDSDevRMSRatioMaxhold = HoldMax(_results.Metrics.RDSDevRMSRatioMaxhold, _results.Metrics.RDSDevRMSRatio);
            }
            else
            {
                // Chained assignments set both holds of each pair to NaN in one statement.
                _results.Metrics.MPXDevPosPkMaxhold = _results.Metrics.MPXDevNegPkMaxhold = double.NaN;
                _results.Metrics.MPXDevRMSMaxhold = _results.Metrics.MPXDevRMSRatioMaxhold = double.NaN;
                _results.Metrics.MonoDevPosPkMaxhold = _results.Metrics.MonoDevNegPkMaxhold = double.NaN;
                _results.Metrics.MonoDevRMSMaxhold = _results.Metrics.MonoDevRMSRatioMaxhold = double.NaN;
                _results.Metrics.StereoDevPosPkMaxhold = _results.Metrics.StereoDevNegPkMaxhold = double.NaN;
                _results.Metrics.StereoDevRMSMaxhold = _results.Metrics.StereoDevRMSRatioMaxhold = double.NaN;
                _results.Metrics.LeftDevPosPkMaxhold = _results.Metrics.LeftDevNegPkMaxhold = double.NaN;
                _results.Metrics.LeftDevRMSMaxhold = _results.Metrics.LeftDevRMSRatioMaxhold = double.NaN;
                _results.Metrics.RightDevPosPkMaxhold = _results.Metrics.RightDevNegPkMaxhold = double.NaN;
                _results.Metrics.RightDevRMSMaxhold = _results.Metrics.RightDevRMSRatioMaxhold = double.NaN;
                _results.Metrics.PilotDevPosPkMaxhold = _results.Metrics.PilotDevNegPkMaxhold = double.NaN;
                _results.Metrics.PilotDevRMSMaxhold = _results.Metrics.PilotDevRMSRatioMaxhold = double.NaN;
                _results.Metrics.RDSDevPosPkMaxhold = _results.Metrics.RDSDevNegPkMaxhold = double.NaN;
                _results.Metrics.RDSDevRMSMaxhold = _results.Metrics.RDSDevRMSRatioMaxhold = double.NaN;
            }

            // RDS: OnSetup clears the block counts, so they add up over the runs of one setting.
            _results.Metrics.RDSFreqError = StereoResult("RDSFreqError");
            _results.Metrics.RDSPhaseError = StereoResult("RDSPhaseError");
            _results.Metrics.RDSMsgVLen = _macMeas.Variables.SafeGetValue<int>("RDSMsgVLen");
            _results.Metrics.RDSMsgBits = _macMeas.Variables.SafeGetValue<string>("RDSMsgBits");
            _results.Metrics.RDSTotalBlockCount += _macMeas.Variables.SafeGetValue<double>("RDSTotalBlockCount");
            _results.Metrics.RDSErrBlockCount += _macMeas.Variables.SafeGetValue<double>("RDSErrBlockCount");
            // For example, runs giving 100 and 100 blocks with 3 and 1 errors total 200 and 4, so
            // the BLER is 0.02. With no blocks counted yet, the BLER is 0 instead of a division by
            // zero.
            _results.Metrics.RDSBLER = _results.Metrics.RDSTotalBlockCount > 0 ? _results.Metrics.RDSErrBlockCount / _results.Metrics.RDSTotalBlockCount : 0.0;
            // StereoText keeps the previous text when the engine gives none. Decoded RDS fields
            // therefore stay in place across results that carry no value for that field.
            _results.Metrics.RDS_GroupType0_TA = StereoText("RDS_GroupType0_TA", _results.Metrics.RDS_GroupType0_TA);
            _results.Metrics.RDS_GroupType0_MS = StereoText("RDS_GroupType0_MS", _results.Metrics.RDS_GroupType0_MS);
            _results.Metrics.RDS_GroupType0_PS = StereoText("RDS_GroupType0_PS", _results.Metrics.RDS_GroupType0_PS);
            _results.Metrics.RDS_GroupType0_AFS = StereoText("RDS_GroupType0_AFS", _results.Metrics.RDS_GroupType0_AFS);
            _results.Metrics.RDS_GroupType0_AF = StereoText("RDS_GroupType0_AF", _results.Metrics.RDS_GroupType0_AF);
            _results.Metrics.RDS_GroupType0_PTY = StereoText("RDS_GroupType0_PTY", _results.Metrics.RDS_GroupType0_PTY);
            _results.Metrics.RDS_GroupType0_Compress = StereoText("RDS_GroupType0_Compress", _results.Metrics.RDS_GroupType0_Compress);
            _results.Metrics.RDS_GroupType0_Artificial = StereoText("RDS_GroupType0_Artificial", _results.Metrics.RDS_GroupType0_Artificial);
            _results.Metrics.RDS_GroupType0_Stereo = StereoText("RDS_GroupType0_Stereo", _results.Metrics.RDS_GroupType0_Stereo);
            _results.Metrics.RDS_GroupType1_LA = StereoText("RDS_GroupType1_LA", _results.Metrics.RDS_GroupType1_LA);
            _results.Metrics.RDS_GroupType1_ECC = StereoText("RDS_GroupType1_ECC", _results.Metrics.RDS_GroupType1_ECC);
            _results.Metrics.RDS_GroupType1_PINC = StereoText("RDS_GroupType1_PINC", _results.Metrics.RDS_GroupType1_PINC);
            _results.Metrics.RDS_GroupType1_Langurage = StereoText("RDS_GroupType1_Langurage", _results.Metrics.RDS_GroupType1_Langurage);
            _results.Metrics.RDS_GroupType2_Text = StereoText("RDS_GroupType2_Text", _results.Metrics.RDS_GroupType2_Text);
            _results.Metrics.RDS_GroupType4_MJD = StereoText("RDS_GroupType4_MJD", _results.Metrics.RDS_GroupType4_MJD);
            _results.Metrics.RDS_GroupType4_UTCH = StereoText("RDS_GroupType4_UTCH", _results.Metrics.RDS_GroupType4_UTCH);
            _results.Metrics.RDS_GroupType4_UTCM = StereoText("RDS_GroupType4_UTCM", _results.Metrics.RDS_GroupType4_UTCM);
            _results.Metrics.RDS_GroupType4_LTO = StereoText("RDS_GroupType4_LTO", _results.Metrics.RDS_GroupType4_LTO);

            // Averaging of the stereo trace set runs before any of those traces is published.
            DoTraceAverage_FMStereo();

            _rfSpectrumX.Value = ListValueUtil.GetSAListValue<double>(_results.RFSpectrumX);
            _rfSpectrumY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.RFSpectrumY, _results.RFSpectrumY_Float);
            _afSpectrumX.Value = ListValueUtil.GetSAListValue<double>(_results.AFSpectrumX);
            _afSpectrumY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.AFSpectrumY, _results.AFSpectrumY_Float);
            _demodTraceX.Value = ListValueUtil.GetSAListValue<double>(_results.DemodTraceX);
            _demodTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.DemodTraceY, _results.DemodTraceY_Float);
            _demodMaxTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.DemodMaxTraceY, _results.DemodMaxTraceY_Float);
            _demodMinTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.DemodMinTraceY, _results.DemodMinTraceY_Float);
            _demodAvgTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.DemodAvgTraceY, _results.DemodAvgTraceY_Float);
            // Beyond the shared RF, AF and demod traces, FM stereo publishes a spectrum plus a
            // current, max, min and average demod trace for each of mono, stereo, left and right.
            _monoSpectrumY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.MonoSpectrumY, _results.MonoSpectrumY_Float);
            _stereoSpectrumY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.StereoSpectrumY, _results.StereoSpectrumY_Float);
            _lSpectrumY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.LSpectrumY, _results.LSpectrumY_Float);
            _rSpectrumY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.RSpectrumY, _results.RSpectrumY_Float);
            _monoDemodTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.MonoDemodTraceY, _results.MonoDemodTraceY_Float);
            _monoDemodMaxTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.MonoDemodMaxTraceY, _results.MonoDemodMaxTraceY_Float);
            _monoDemodMinTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.MonoDemodMinTraceY, _results.MonoDemodMinTraceY_Float);
            _monoDemodAvgTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.MonoDemodAvgTraceY, _results.MonoDemodAvgTraceY_Float);
            _stereoDemodTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.StereoDemodTraceY, _results.StereoDemodTraceY_Float);
            _stereoDemodMaxTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.StereoDemodMaxTraceY, _results.StereoDemodMaxTraceY_Float);
            _stereoDemodMinTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.StereoDemodMinTraceY, _results.StereoDemodMinTraceY_Float);
            _stereoDemodAvgTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.StereoDemodAvgTraceY, _results.StereoDemodAvgTraceY_Float);
            _lDemodTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.LDemodTraceY, _results.LDemodTraceY_Float);
            _lDemodMaxTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.LDemodMaxTraceY, _results.LDemodMaxTraceY_Float);
            _lDemodMinTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.LDemodMinTraceY, _results.LDemodMinTraceY_Float);
            _lDemodAvgTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.LDemodAvgTraceY, _results.LDemodAvgTraceY_Float);
            _rDemodTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.RDemodTraceY, _results.RDemodTraceY_Float);
            _rDemodMaxTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.RDemodMaxTraceY, _results.RDemodMaxTraceY_Float);
            _rDemodMinTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.RDemodMinTraceY, _results.RDemodMinTraceY_Float);
            _rDemodAvgTraceY.Value = ListValueUtil.CopyAndGetSAListValue<double, float>(_results.RDemodAvgTraceY, _results.RDemodAvgTraceY_Float);
        }

        // A result the engine did not give reads as NaN, the metrics' "no value".
        private double StereoResult(string key)
        {
            return _macMeas.Variables.Contains(key) ? Convert.ToDouble(_macMeas.Variables[key].Value) : double.NaN;
        }

        private string StereoText(string key, string current)
        {
            // A null from the lookup leaves the caller's current text in place.
            return _macMeas.Variables.SafeGetValue<string>(key) ?? current;
        }

        private static double HoldMax(double hold, double value)
        {
            // For example, a NaN hold with 5 gives 5, and a hold of 5 with 7 gives 7. A hold of 5
            // with NaN gives 5, because 5 < NaN is false, so a NaN result never replaces a number.
            return (Double.IsNaN(hold) || hold < value) ? value : hold;
        }

        private static double HoldMin(double hold, double value)
        {
            // This mirrors HoldMax but keeps the smaller value: a hold of -3 with -5 gives -5,
            // with -1 stays -3, and with NaN stays -3.
            return (Double.IsNaN(hold) || hold > value) ? value : hold;
        }

        #endregion
    }
}
