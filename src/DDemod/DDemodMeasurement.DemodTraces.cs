namespace BriroDor.Measurements.DDemod
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Agilent.Common.MemoryManager;
    using BriroDor.Application;
    using BriroDor.GpsaTypes;
    using BriroDor.Instrument.Shared;
    using BriroDor.Instrument.Shared.Utils;
    using BriroDor.Interfaces;
    using BriroDor.MAC;
    using BriroDor.Types;
    using BriroDor.Vsa;
    using Keysight.SA.Data;
    using Math = System.Math;

    /// <summary>
    /// The top-level class to control the Digital Demod measurement application.
    /// </summary>
    public partial class DDemodMeasurement : MeasurementBase, IIQCaptureMeasurement, IDDemodMeasInfoProvider, IDDemodMarkerHandler
    {
        #region Methods

        /// <summary>
        /// Update demodulation traces
        /// </summary>
        protected virtual void GetDemodTraces()
        {
            // decision point trace
            int totalReSample;
            // totalDecPoints is the working length for each trace in turn; every section reassigns
            // it before use, so a count from one trace never carries into the next.
            int totalDecPoints;
            // decPointDecim is the step, in resampled points, between per-symbol samples. It is
            // chosen once and shared by all four symbol-trace decimations below.
            int decPointDecim;
            if (DDemodMeasUtils.IsFskFormat(DataDictionary)
                || DDemodMeasUtils.IsCpmFmFormat(DataDictionary)
                || DDemodMeasUtils.IsAskFormat(DataDictionary))
            {
                totalDecPoints = _macMeas.SymbolDecisionPointV.Length;
                // The buffer is resized only when the point count changes, so its length always
                // matches the vector it is filled from.
                if(_resIqDecisionPointArraySegment.Length != totalDecPoints)
                {
                    _resIqDecisionPointArraySegment.Resize(totalDecPoints);
                }

                // calculate normalization scale factor
                double scaleFactor = NormalizeTrace(_macMeas.SymbolDecisionPointV, _resDecisionIArraySegment, _resDecisionQArraySegment);
                for(int i = 0; i < totalDecPoints; ++i)
                {
                    _resIqDecisionPointArraySegment[i] = _macMeas.SymbolDecisionPointV[i] * (float)scaleFactor;
                }

                // Published after the loop, so the result value wraps the fully scaled buffer.
                _resIqDecisionDataV.Value = ListValueUtil.GetSAListValue(_resIqDecisionPointArraySegment);
                _resDecisionIDataV.Value = ListValueUtil.GetSAListValue(_resDecisionIArraySegment);
                _resDecisionQDataV.Value = ListValueUtil.GetSAListValue(_resDecisionQArraySegment);                
            }
            else if((ModulationFormat)_modulationFormat.Value == ModulationFormat.OffsetQpsk 
                    || (ModulationFormat)_modulationFormat.Value == ModulationFormat.ShapedOffsetQpsk)
            {
                // Offset-QPSK uses the offset decision point vector, which carries the
                // half-symbol-shifted points, instead of the plain symbol decision points.
                totalDecPoints = _macMeas.SymbolOffsetDecisionPointV.Length;
                // Here the buffer length follows the offset vector rather than the plain
                // decision-point vector.
                if(_resIqDecisionPointArraySegment.Length != totalDecPoints)
                {
                    _resIqDecisionPointArraySegment.Resize(totalDecPoints);
                }

                // calculate normalization scale factor
                double scaleFactor = NormalizeIqTrace(_macMeas.SymbolOffsetDecisionPointV, _resDecisionIArraySegment, _resDecisionQArraySegment);
                for(int i = 0; i < totalDecPoints; ++i)
                {
                    _resIqDecisionPointArraySegment[i] = _macMeas.SymbolOffsetDecisionPointV[i] * (float)scaleFactor;
                }

                _resIqDecisionDataV.Value = ListValueUtil.GetSAListValue(_resIqDecisionPointArraySegment);
                _resDecisionIDataV.Value = ListValueUtil.GetSAListValue(_resDecisionIArraySegment);
                _resDecisionQDataV.Value = ListValueUtil.GetSAListValue(_resDecisionQArraySegment);
            }
            else
            {
                // All remaining formats use the plain decision points with NormalizeIqTrace.
                totalDecPoints = _macMeas.SymbolDecisionPointV.Length;
                if(_resIqDecisionPointArraySegment.Length != totalDecPoints)
                {
                    _resIqDecisionPointArraySegment.Resize(totalDecPoints);
                }

                // calculate normalization scale factor
                double scaleFactor = NormalizeIqTrace(_macMeas.SymbolDecisionPointV, _resDecisionIArraySegment, _resDecisionQArraySegment);
                for(int i = 0; i < totalDecPoints; ++i)
                {
                    _resIqDecisionPointArraySegment[i] = _macMeas.SymbolDecisionPointV[i] * (float)scaleFactor;
                }

                _resIqDecisionDataV.Value = ListValueUtil.GetSAListValue(_resIqDecisionPointArraySegment);               
                _resDecisionIDataV.Value = ListValueUtil.GetSAListValue(_resDecisionIArraySegment);
                _resDecisionQDataV.Value = ListValueUtil.GetSAListValue(_resDecisionQArraySegment);
            }

            // meas trace
            totalReSample = (_measInterval.Value - 1) * _pointsPerSymbol.Value + 1;
            // I/Q formats deliver their measured, normalized and reference vectors as interleaved
            // I,Q values, two per resampled point, so the length doubles. For example, 100 symbols
            // at 5 points per symbol give 496 points and 992 values.
            if(DDemodMeasUtils.IsIqModulation(DataDictionary))
            {
                totalReSample = totalReSample * 2;
            }

            totalDecPoints = totalReSample;

            // The default step is the points per symbol. A step of 5 over 496 points spans exactly
            // 100 positions, 0, 5, ..., 495, one per symbol of the interval.
            decPointDecim = _pointsPerSymbol.Value;

            if((ModulationFormat)_modulationFormat.Value == ModulationFormat.OffsetQpsk
               || (ModulationFormat)_modulationFormat.Value == ModulationFormat.ShapedOffsetQpsk)
            {
                // Integer division: 8 points per symbol give a step of 4, and an odd count rounds
                // down, so 5 gives 2.
                decPointDecim = _pointsPerSymbol.Value / 2; // 1/2 PS decimation for Offset-QPSK
            }

            // Clip to the length the demodulator actually produced, so the copy never reads past
            // the end of a shorter vector.
            totalDecPoints = totalReSample > _macMeas.CompensatedMeasuredV.Length ? _macMeas.CompensatedMeasuredV.Length : totalReSample;
            _macMeas.CompensatedMeasuredV.CopyTo(_resIqMeasDataArraySegment, dstIndex: 0, srcIndex: 0, count: totalDecPoints,
                truncateTo: true);
            // The interleaved measured trace is published on its own, before any per-part trace is
            // built.
            _resIqMeasDataV.Value = ListValueUtil.GetSAListValue(_resIqMeasDataArraySegment);

            // The same format test as for the decision points; here it decides whether the copied
            // buffer holds one real value per point or interleaved I,Q pairs.
            if(DDemodMeasUtils.IsFskFormat(DataDictionary)
                || DDemodMeasUtils.IsCpmFmFormat(DataDictionary)
                || DDemodMeasUtils.IsAskFormat(DataDictionary))
            {
                if(_resMeasIArraySegment.Length != totalDecPoints)
                {
                    _resMeasIArraySegment.Resize(totalDecPoints);
                }

                if(_resMeasQArraySegment.Length != totalDecPoints)
                {
                    _resMeasQArraySegment.Resize(totalDecPoints);
                }

                double rms = 0;
                float val = 0;
                // Scalar formats have no quadrature part, so Q is zero-filled to keep the I/Q
                // trace pairs the same length.
                for(int i = 0; i < totalDecPoints; i++)
                {
                    val = _resIqMeasDataArraySegment[i];
                    _resMeasIArraySegment[i] = val;
                    _resMeasQArraySegment[i] = 0;
                    rms = rms + val * val;
                }

                // For real-valued formats the display factor is the sample RMS halved. For
                // example, samples 1, -1, 1, -1 give sqrt(4 / 4) / 2 = 0.5.
                _resNormFactorForDisplay.Value = Math.Sqrt(rms / totalDecPoints) / 2;

                _resMeasPointIDataV.Value = ListValueUtil.GetSAListValue(_resMeasIArraySegment);
                _resMeasPointQDataV.Value = ListValueUtil.GetSAListValue(_resMeasQArraySegment);
            }
            else
            {
                if(_resMeasIArraySegment.Length != totalDecPoints / 2)
                {
                    _resMeasIArraySegment.Resize(totalDecPoints / 2);
                }

                if(_resMeasQArraySegment.Length != totalDecPoints / 2)
                {
                    _resMeasQArraySegment.Resize(totalDecPoints / 2);
                }

                double rms = 0;
                float valI, valQ;
                for(int i = 0; i < totalDecPoints / 2; i++)
                {
                    valI = _resIqMeasDataArraySegment[2 * i];
                    valQ = _resIqMeasDataArraySegment[2 * i + 1];
                    _resMeasIArraySegment[i] = valI;
                    _resMeasQArraySegment[i] = valQ;
                    rms = rms + valI * valI + valQ * valQ;
                }

                // I/Q formats hold interleaved pairs, so the RMS is per complex point, over half
                // the interleaved count, and is scaled by the square root of two for display. An
                // odd count leaves the last unpaired value out.
                _resNormFactorForDisplay.Value = Math.Sqrt(rms / (totalDecPoints / 2)) * Sqrt2;

                _resMeasPointIDataV.Value = ListValueUtil.GetSAListValue(_resMeasIArraySegment);
                _resMeasPointQDataV.Value = ListValueUtil.GetSAListValue(_resMeasQArraySegment);
            }

            // symbol meas
            CopyArrayWithDecimation(_resMeasIArraySegment, _resMeasSymbolIArray, _measInterval.Value,
                decPointDecim, truncateTo: true);
            CopyArrayWithDecimation(_resMeasQArraySegment, _resMeasSymbolQArray, _measInterval.Value,
                decPointDecim, truncateTo: true);

            // The symbol traces are published only after both decimations are done.
            _resMeasSymbolIDataV.Value = ListValueUtil.GetSAListValue(_resMeasSymbolIArray);
            _resMeasSymbolQDataV.Value = ListValueUtil.GetSAListValue(_resMeasSymbolQArray);

            // normalized meas trace
            totalDecPoints = totalReSample > _macMeas.NormalizedMeasV.Length ? _macMeas.NormalizedMeasV.Length : totalReSample;
            // The normalized measured trace is clipped against NormalizedMeasV's own length,
            // separately from the measured vector.
            if(DDemodMeasUtils.IsQamFormat(DataDictionary)
               || DDemodMeasUtils.IsDvbQamFormat(DataDictionary))
            {
                // With reference-RMS normalization, QAM traces are divided by a format-dependent
                // factor, so the display scale follows the reference constellation rather than the
                // demodulator's own normalization.
                if((NormalizationReference)_evmNormalizationRef.Value == NormalizationReference.ReferenceRms)
                {
                    // Each normalized value is divided by this factor. For example, 3.0 with a
                    // factor of 1.5 displays as 2.0.
                    double refScale = DDemodMeasUtils.GetNormalizationScaleFactor(DataDictionary); 
                    for(int i = 0; i < totalDecPoints; i++)
                    {
                        _resIqNormalizedMeasDataArraySegment[i] = (float)(_macMeas.NormalizedMeasV[i] / refScale);
                    }
                }
                else
                {
                    // Without reference-RMS normalization, the demodulator's normalized values are
                    // copied unchanged.
                    _macMeas.NormalizedMeasV.CopyTo(_resIqNormalizedMeasDataArraySegment, dstIndex: 0, srcIndex: 0, count: totalDecPoints,
                        truncateTo: true);
                }
            }
            else
            {
                _macMeas.NormalizedMeasV.CopyTo(_resIqNormalizedMeasDataArraySegment, dstIndex: 0, srcIndex: 0, count: totalDecPoints,
                    truncateTo: true);
            }

            // The interleaved normalized trace is published before it is split.
            _resIqNormalizedMeasDataV.Value = ListValueUtil.GetSAListValue(_resIqNormalizedMeasDataArraySegment);

            // Same split as for the measured trace, but it reads the normalized buffer filled just
            // above and uses the clipped normalized count. The per-part normalized traces
            // therefore follow NormalizedMeasV's length, not CompensatedMeasuredV's.
            if(DDemodMeasUtils.IsFskFormat(DataDictionary)
                || DDemodMeasUtils.IsCpmFmFormat(DataDictionary)
                || DDemodMeasUtils.IsAskFormat(DataDictionary))
            {
                if(_resMeasINormalizedArraySegment.Length != totalDecPoints)
                {
                    _resMeasINormalizedArraySegment.Resize(totalDecPoints);
                }

                if(_resMeasQNormalizedArraySegment.Length != totalDecPoints)
                {
                    _resMeasQNormalizedArraySegment.Resize(totalDecPoints);
                }

                for(int i = 0; i < totalDecPoints; i++)
                {
                    _resMeasINormalizedArraySegment[i] = _resIqNormalizedMeasDataArraySegment[i];
                    _resMeasQNormalizedArraySegment[i] = 0;
                }

                _resMeasPointINormDataV.Value = ListValueUtil.GetSAListValue(_resMeasINormalizedArraySegment);
                _resMeasPointQNormDataV.Value = ListValueUtil.GetSAListValue(_resMeasQNormalizedArraySegment);
            }
            else
            {
                if(_resMeasINormalizedArraySegment.Length != totalDecPoints / 2)
                {
                    _resMeasINormalizedArraySegment.Resize(totalDecPoints / 2);
                }

                if(_resMeasQNormalizedArraySegment.Length != totalDecPoints / 2)
                {
                    _resMeasQNormalizedArraySegment.Resize(totalDecPoints / 2);
                }

                for(int i = 0; i < totalDecPoints / 2; i++)
                {
                    _resMeasINormalizedArraySegment[i] = _resIqNormalizedMeasDataArraySegment[2 * i];
                    _resMeasQNormalizedArraySegment[i] = _resIqNormalizedMeasDataArraySegment[2 * i + 1];
                }

                _resMeasPointINormDataV.Value = ListValueUtil.GetSAListValue(_resMeasINormalizedArraySegment);
                _resMeasPointQNormDataV.Value = ListValueUtil.GetSAListValue(_resMeasQNormalizedArraySegment);
            }

            // symbol normalized meas
            CopyArrayWithDecimation(_resMeasINormalizedArraySegment, _resMeasSymbolINormArray, _measInterval.Value,
                decPointDecim, truncateTo: true);
            // The normalized symbol traces use the same symbol count and step as the measured
            // symbol traces.
            CopyArrayWithDecimation(_resMeasQNormalizedArraySegment, _resMeasSymbolQNormArray, _measInterval.Value,
                decPointDecim, truncateTo: true);

            // Published after both normalized decimations are done.
            _resMeasSymbolINormDataV.Value = ListValueUtil.GetSAListValue(_resMeasSymbolINormArray);
            _resMeasSymbolQNormDataV.Value = ListValueUtil.GetSAListValue(_resMeasSymbolQNormArray);

            // reference trace
            totalDecPoints = totalReSample > _macMeas.ReferenceV.Length ? _macMeas.ReferenceV.Length : totalReSample;

            _macMeas.ReferenceV.CopyTo(_resIqRefDataArraySegment, dstIndex: 0, srcIndex: 0, count: totalDecPoints, truncateTo: true);
            _resIqRefDataV.Value = ListValueUtil.GetSAListValue(_resIqRefDataArraySegment);

            // The ASK reference RMS is cached here and is reused later when GetDemodErrorTraces
            // turns the symbol error into a percentage EVM. This method must therefore run before
            // the error traces are built.
            if(DDemodMeasUtils.IsAskFormat(this.DataDictionary))
            {
                // Computed over the buffer just copied, so the value reflects this run's
                // reference; for other formats this method leaves _rmsRefAmptd unchanged.
                _rmsRefAmptd = DDemodMeasUtils.CalcRms(_resIqRefDataArraySegment, resample: false);                                
            }

            if(DDemodMeasUtils.IsFskFormat(DataDictionary)
                || DDemodMeasUtils.IsCpmFmFormat(DataDictionary)
                || DDemodMeasUtils.IsAskFormat(DataDictionary))
            {
                // The buffers take the full clipped reference count because each value is one
                // point here.
                if(_resRefIArraySegment.Length != totalDecPoints)
                {
                    _resRefIArraySegment.Resize(totalDecPoints);
                }

                if(_resRefQArraySegment.Length != totalDecPoints)
                {
                    _resRefQArraySegment.Resize(totalDecPoints);
                }

                for(int i = 0; i < totalDecPoints; i++)
                {
                    _resRefIArraySegment[i] = _resIqRefDataArraySegment[i];
                    _resRefQArraySegment[i] = 0;
                }

                _resRefPointIDataV.Value = ListValueUtil.GetSAListValue(_resRefIArraySegment);
                _resRefPointQDataV.Value = ListValueUtil.GetSAListValue(_resRefQArraySegment);
            }
            else
            {
                // Half the interleaved reference count gives the number of complex reference
                // points.
                if(_resRefIArraySegment.Length != totalDecPoints / 2)
                {
                    _resRefIArraySegment.Resize(totalDecPoints / 2);
                }

                if(_resRefQArraySegment.Length != totalDecPoints / 2)
                {
                    _resRefQArraySegment.Resize(totalDecPoints / 2);
                }

                for(int i = 0; i < totalDecPoints / 2; i++)
                {
                    _resRefIArraySegment[i] = _resIqRefDataArraySegment[2 * i];
                    _resRefQArraySegment[i] = _resIqRefDataArraySegment[2 * i + 1];
                }

                _resRefPointIDataV.Value = ListValueUtil.GetSAListValue(_resRefIArraySegment);
                _resRefPointQDataV.Value = ListValueUtil.GetSAListValue(_resRefQArraySegment);
            }

            // symbol ref
            CopyArrayWithDecimation(_resRefIArraySegment, _resRefSymbolIArray, _measInterval.Value,
                decPointDecim, truncateTo: true);
            // The reference symbol traces use the same step and symbol count as the measured
            // symbol traces.
            CopyArrayWithDecimation(_resRefQArraySegment, _resRefSymbolQArray, _measInterval.Value,
                decPointDecim, truncateTo: true);

            // Published after both reference decimations are done.
            _resRefSymbolIDataV.Value = ListValueUtil.GetSAListValue(_resRefSymbolIArray);
            _resRefSymbolQDataV.Value = ListValueUtil.GetSAListValue(_resRefSymbolQArray);

            // normalized reference trace
            totalDecPoints = totalReSample > _macMeas.NormalizedRefV.Length ? _macMeas.NormalizedRefV.Length : totalReSample;
            // The normalized reference trace gets the same format test and the same
            // GetNormalizationScaleFactor call as the normalized measured trace. With
            // reference-RMS normalization, both are divided by a factor from the same input.
            if(DDemodMeasUtils.IsQamFormat(DataDictionary)
                || DDemodMeasUtils.IsDvbQamFormat(DataDictionary))
            {
                if((NormalizationReference)_evmNormalizationRef.Value == NormalizationReference.ReferenceRms)
                {
                    double refScale = DDemodMeasUtils.GetNormalizationScaleFactor(
                            DataDictionary);

                    for(int i = 0; i < totalDecPoints; i++)
                    {
                        _resIqNormalizedRefDataArraySegment[i] = (float)(_macMeas.NormalizedRefV[i] / refScale);
                    }
                }
                else
                {
                    // Without reference-RMS normalization, the demodulator's normalized reference
                    // values are copied unchanged.
                    _macMeas.NormalizedRefV.CopyTo(_resIqNormalizedRefDataArraySegment, dstIndex: 0, srcIndex: 0, count: totalDecPoints,
                        truncateTo: true);
                }
            }
            else
            {
                _macMeas.NormalizedRefV.CopyTo(_resIqNormalizedRefDataArraySegment, dstIndex: 0, srcIndex: 0, count: totalDecPoints,
                    truncateTo: true);
            }

            // The interleaved normalized reference trace is published before it is split.
            _resIqNormalizedRefDataV.Value = ListValueUtil.GetSAListValue(_resIqNormalizedRefDataArraySegment);

            // Final split for the normalized reference. It reads the buffer filled just above and
            // uses the clipped NormalizedRefV count.
            if(DDemodMeasUtils.IsFskFormat(DataDictionary)
                || DDemodMeasUtils.IsCpmFmFormat(DataDictionary)
                || DDemodMeasUtils.IsAskFormat(DataDictionary))
            {
                if(_resRefINormalizedArraySegment.Length != totalDecPoints)
                {
                    _resRefINormalizedArraySegment.Resize(totalDecPoints);
                }

                if(_resRefQNormalizedArraySegment.Length != totalDecPoints)
                {
                    _resRefQNormalizedArraySegment.Resize(totalDecPoints);
                }

                // Q is zero-filled for real-valued formats, as for the other traces.
                for(int i = 0; i < totalDecPoints; i++)
                {
                    _resRefINormalizedArraySegment[i] = _resIqNormalizedRefDataArraySegment[i];
                    _resRefQNormalizedArraySegment[i] = 0;
                }

                _resRefPointINormDataV.Value = ListValueUtil.GetSAListValue(_resRefINormalizedArraySegment);
                _resRefPointQNormDataV.Value = ListValueUtil.GetSAListValue(_resRefQNormalizedArraySegment);
            }
            else
            {
                if(_resRefINormalizedArraySegment.Length != totalDecPoints / 2)
                {
                    _resRefINormalizedArraySegment.Resize(totalDecPoints / 2);
                }

                if(_resRefQNormalizedArraySegment.Length != totalDecPoints / 2)
                {
                    _resRefQNormalizedArraySegment.Resize(totalDecPoints / 2);
                }

                for(int i = 0; i < totalDecPoints / 2; i++)
                {
                    _resRefINormalizedArraySegment[i] = _resIqNormalizedRefDataArraySegment[2 * i];
                    _resRefQNormalizedArraySegment[i] = _resIqNormalizedRefDataArraySegment[2 * i + 1];
                }

                _resRefPointINormDataV.Value = ListValueUtil.GetSAListValue(_resRefINormalizedArraySegment);
                _resRefPointQNormDataV.Value = ListValueUtil.GetSAListValue(_resRefQNormalizedArraySegment);
            }

            // symbol normalized ref
            CopyArrayWithDecimation(_resRefINormalizedArraySegment, _resRefSymbolINormArray, _measInterval.Value,
                decPointDecim, truncateTo: true);
            // The last pair of symbol traces uses the shared step, so all eight per-symbol traces
            // are decimated the same way.
            CopyArrayWithDecimation(_resRefQNormalizedArraySegment, _resRefSymbolQNormArray, _measInterval.Value,
                decPointDecim, truncateTo: true);

            // These are the method's final results; nothing after them reads the segment buffers.
            _resRefSymbolINormDataV.Value = ListValueUtil.GetSAListValue(_resRefSymbolINormArray);
            _resRefSymbolQNormDataV.Value = ListValueUtil.GetSAListValue(_resRefSymbolQNormArray);
        }

        /// <summary>
        /// Update demodulation error traces
        /// </summary>
        protected virtual void GetDemodErrorTraces()
        {
            // Sample count spanning the measurement interval at the resampled rate: symbols minus
            // one times points per symbol, plus one. For example, 100 symbols at 5 points per
            // symbol gives 99 * 5 + 1 = 496 points. Every error trace is clipped to this count or
            // to the demodulator trace length, whichever is smaller.
            int totalReSample = (_measInterval.Value - 1) * _pointsPerSymbol.Value + 1;
            // symbCnt is reassigned before each trace is copied, so every error trace gets its own
            // clipped count.
            int symbCnt = totalReSample;

            // Only formats with a magnitude-error trace get real data here; the others get the
            // -999 marker in both magnitude traces.
            if(DDemodMeasUtils.HasMagErrorTrace(this.DataDictionary))
            {
                symbCnt = totalReSample > _macMeas.SymbolMagErrorTrace.Length ? _macMeas.SymbolMagErrorTrace.Length : totalReSample;
                // The percentage magnitude error is copied as produced; the absolute trace below
                // is derived from the same vector.
                _macMeas.SymbolMagErrorTrace.CopyTo(_resSymbolMagErrorArraySegment, dstIndex: 0, srcIndex: 0, count: symbCnt,
                    truncateTo: true);
                // Both magnitude traces are resized to the clipped count, so any single-entry -999
                // marker left from an earlier run is dropped.
                _resSymbolMagErrorArraySegment.Resize(symbCnt);
                _resSymbolMagErrorAbsArraySegment.Resize(symbCnt);

                if(DDemodMeasUtils.IsFskFormat(DataDictionary)
                    || DDemodMeasUtils.IsCpmFmFormat(DataDictionary))
                {
                    // The averaged envelope is read once and applied to every point.
                    double avgEnvelope = _macMeas.FskAveragedEnvelope;
                    for(int i = 0; i < symbCnt; ++i)
                    {
                        // FSK and CPM-FM scale the percentage error by the averaged envelope. For
                        // example, 2 % on an envelope of 0.5 gives 0.01.
                        _resSymbolMagErrorAbsArraySegment[i] = (float)(_macMeas.SymbolMagErrorTrace[i] * avgEnvelope / 100);
                    }
                }
                else
                {
                    // The first normalization entry converts the percentage magnitude error into
                    // an absolute value; percent * norm / 100. If there are no entries or the
                    // value is not positive, the trace is replaced with the single -999 marker.
                    double symNormV = _macMeas.SymbolNormalizationV.Length > 0 ? _macMeas.SymbolNormalizationV[0] : 0;
                    if(symNormV > 0)
                    {
                        for(int i = 0; i < symbCnt; ++i)
                        {
                            // For example, 3 % with a normalization of 2 gives 0.06.
                            _resSymbolMagErrorAbsArraySegment[i] = (float)(_macMeas.SymbolMagErrorTrace[i] * symNormV / 100);
                        }
                    }
                    else
                    {
                        // No MagerrdB Trace
                        _resSymbolMagErrorAbsArraySegment.Resize(1);
                        // A one-element trace holding -999 marks the trace as unavailable for this
                        // format.
                        _resSymbolMagErrorAbsArraySegment[0] = -999;
                    }
                }
            }
            else
            {
                // No MagerrdB Trace
                _resSymbolMagErrorArraySegment.Resize(1);
                // Without a magnitude-error trace, both the percentage trace and the absolute
                // trace carry only the -999 marker.
                _resSymbolMagErrorArraySegment[0] = -999;

                // No MagerrdB Trace
                _resSymbolMagErrorAbsArraySegment.Resize(1);
                _resSymbolMagErrorAbsArraySegment[0] = -999;
            }

            // The phase error follows the same pattern: it is copied when the format has one, and
            // replaced by the -999 marker otherwise.
            if(DDemodMeasUtils.HasPhaseErrorTrace(this.DataDictionary))
            {
                symbCnt = totalReSample > _macMeas.SymbolPhaseErrorTrace.Length ? _macMeas.SymbolPhaseErrorTrace.Length : totalReSample;
                _macMeas.SymbolPhaseErrorTrace.CopyTo(_resSymbolPhaseErrorArraySegment, dstIndex: 0, srcIndex: 0, count: symbCnt,
                    truncateTo: true);
            }
            else
            {
                // A single -999 entry takes the place of the whole phase-error trace.
                _resSymbolPhaseErrorArraySegment.Resize(1);
                _resSymbolPhaseErrorArraySegment[0] = -999;
            }

            if(DDemodMeasUtils.IsAskFormat(this.DataDictionary))
            {
                symbCnt = totalReSample > _macMeas.SymbolErrorTrace.Length ? _macMeas.SymbolErrorTrace.Length : totalReSample;
                // The buffer is resized to the clipped symbol-error count before the loop fills
                // it.
                _resSymbolEvmArraySegment.Resize(symbCnt);
                // EVM is given as the percentage of the reference RMS from GetDemodTraces. If that
                // RMS is not above zero, the loop is skipped and the resized trace keeps whatever
                // the buffer already held.
                if(_rmsRefAmptd > double.Epsilon)
                {
                    for(int i = 0; i < symbCnt; i++)
                    {
                        // The absolute symbol error is expressed relative to the reference RMS; an
                        // error of 0.05 on an RMS of 0.5 gives 10 %.
                        _resSymbolEvmArraySegment[i] = (float)(Math.Abs(_macMeas.SymbolErrorTrace[i]) * 100 / _rmsRefAmptd);
                    }
                }
            }
            else
            {
                // Every format other than ASK takes the demodulator's EVM trace directly, clipped
                // to its length.
                symbCnt = totalReSample > _macMeas.SymbolEvmTrace.Length ? _macMeas.SymbolEvmTrace.Length : totalReSample;
                _macMeas.SymbolEvmTrace.CopyTo(_resSymbolEvmArraySegment, dstIndex: 0, srcIndex: 0, count: symbCnt,
                    truncateTo: true);
            }

            // The symbol error trace is published for every format, independent of the EVM branch
            // above.
            symbCnt = totalReSample > _macMeas.SymbolErrorTrace.Length ? _macMeas.SymbolErrorTrace.Length : totalReSample;
            _macMeas.SymbolErrorTrace.CopyTo(_resSymbolErrorArraySegment, dstIndex: 0, srcIndex: 0, count: symbCnt,
                truncateTo: true);

            // All five result values are published together, after every buffer has been filled or
            // marked with -999.
            _resSymbolMagErrorV.Value = ListValueUtil.GetSAListValue(_resSymbolMagErrorArraySegment);
            // Each published value wraps the buffer in the state set above, either copied data or
            // a single -999 entry.
            _resSymbolMagErrorAbsV.Value = ListValueUtil.GetSAListValue(_resSymbolMagErrorAbsArraySegment);
            _resSymbolPhaseErrorV.Value = ListValueUtil.GetSAListValue(_resSymbolPhaseErrorArraySegment);
            _resSymbolEvmV.Value = ListValueUtil.GetSAListValue(_resSymbolEvmArraySegment);
            _resSymbolErrorV.Value = ListValueUtil.GetSAListValue(_resSymbolErrorArraySegment);
        }

        #endregion

    }
}
