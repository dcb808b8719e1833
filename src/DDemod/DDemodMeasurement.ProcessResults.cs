/*
 * Pulls each finished digital-demodulation result out of the shared `_macMeas` engine into the
 * measurement's result parameters, and turns the engine's flags into instrument status bits.
 * `OnProcessResults` holds `_stateLock` and then a lock on `_macMeas` while `GetMeasResults` runs
 * the trace readers in a fixed order, so the engine's buffers stay unchanged while they are
 * copied. The time-domain traces are built from interleaved float IQ data, with two floats per
 * sample. Spectra are passed through `CalcSpectrum` into averaged result segments. Local status
 * bits with messages are then merged with the engine's bits and handed to the status manager in
 * one call.
 */
using Agilent.Common.MemoryManager;
using BriroDor.Application;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.SA.Data;
using System;
using System.Collections;
namespace BriroDor.Measurements.DDemod
{
  public partial class DDemodMeasurement : MeasurementBase, IIQCaptureMeasurement, IDDemodMeasInfoProvider, IDDemodMarkerHandler
  {
    protected override void OnProcessResults()
    {
      lock (this._stateLock)
      {
        // An aborted measurement publishes nothing; the early return also skips clearing
        // `_dirtyMarker` and `SetStatusForUpdate` at the end of the method.
        if (this._isAborted)
          return;
        // A pending equalizer-filter reset uses up this whole cycle: the flag is cleared and no
        // results, status or dirty-marker updates happen until the next call.
        if (DDemodMeasUtils.IsSupportEqualizer(this.DataDictionary) && ((IParameter<bool>) this._eqFilterReset).Value)
        {
          ((IParameter<bool>) this._eqFilterReset).Value = false;
          return;
        }
        else
        {
          lock (this._macMeas)
          {
            this.GetMeasResults();
            if (this._measParamsConfig.IsLimitLineAvailable)
              this.UpdateLimitLines();
            ((IParameter<bool>) this._isSyncWordFound).Value = false;
            if (((IParameter<bool>) this._syncSearchState).Value)
            {
              if (!this._macMeas.SyncWordFound)
              {
                ((IParameter<bool>) this._isSyncWordFound).Value = false;
                StatusBit key1 = StatusQuestionableIntegritySignal.SyncError;
                if (!this._statusBits.ContainsKey((object) key1))
                  this._statusBits.Add((object) key1, (object) "Sync Pattern not found!");
              }
              else
              {
                ((IParameter<bool>) this._isSyncWordFound).Value = true;
                // Start and end are bit indices built from a symbol offset. For example, offset 10
                // with 2 bits per symbol gives start 20, and a 16-character pattern gives end 20 +
                // 16 - 1 = 35, inclusive.
                int bitsPerSymbol = DDemodMeasUtils.GetBitsPerSymbol(this.DataDictionary);
                int num = ((IParameter<int>) this._syncSearchOffset).Value;
                ((IParameter<int>) this._syncWordFoundStartIndex).Value = num * bitsPerSymbol;
                int length = ((IParameter<string>) this._syncPattern).Value.Length;
                ((IParameter<int>) this._syncWordFoundEndIndex).Value = ((IParameter<int>) this._syncWordFoundStartIndex).Value + length - 1;
                StatusBit key2 = StatusQuestionableIntegritySignal.SyncError;
                if (this._statusBits.ContainsKey((object) key2))
                  this._statusBits.Remove((object) key2);
              }
            }
            else
            {
              // With sync search off, a sync error left over from an earlier run must not stay
              // reported.
              StatusBit key = StatusQuestionableIntegritySignal.SyncError;
              if (this._statusBits.ContainsKey((object) key))
                this._statusBits.Remove((object) key);
            }
            if (this._macMeas.SettingsValidityStatus == DigitalDemod.SettingsValidity.FIFOAlmostFull)
            {
              // `_settingsAlert` latches the alert, so the message service is called only when the
              // FIFO condition starts or ends, not on every cycle.
              if (!this._settingsAlert)
              {
                this._messageService.SetStatusBit(StatusQuestionableIntegrity.SettingsAlert, "Acquisition truncated!");
                this._settingsAlert = true;
              }
            }
            else if (this._settingsAlert)
            {
              this._messageService.ClearStatusBit(StatusQuestionableIntegrity.SettingsAlert);
              this._settingsAlert = false;
            }
            if (((IParameter<bool>) this._isInsufficientInputData).Value)
            {
              StatusBit key = StatusQuestionableIntegrity.InsufficientData;
              if (!this._statusBits.ContainsKey((object) key))
                this._statusBits.Add((object) key, (object) "Input data is too short!");
            }
            else
            {
              StatusBit key = StatusQuestionableIntegrity.InsufficientData;
              if (this._statusBits.ContainsKey((object) key))
                this._statusBits.Remove((object) key);
            }
            // `_combinedStatusBits` is rebuilt from empty on each call. Local bits keep their
            // custom messages, and engine bits get a null message only when no local entry exists,
            // so a bit present in both tables is added once with its local text.
            Hashtable statusBits = ((MacIQMeasBase) this._macMeas).StatusBits;
            this._combinedStatusBits.Clear();
            foreach (object key1 in this._statusBits.Keys)
            {
              StatusBit key2 = key1 as StatusBit;
              if ((object) key2 != null)
                this._combinedStatusBits.Add((object) key2, this._statusBits[(object) key2]);
            }
            foreach (object key1 in statusBits.Keys)
            {
              StatusBit key2 = key1 as StatusBit;
              if ((object) key2 != null && !this._statusBits.ContainsKey((object) key2))
                this._combinedStatusBits.Add((object) key2, (object) null);
            }
            ((IStatusBitsManager) this._statusBitsManager).SetStatusBitsWithCustomMessage(this._combinedStatusBits);
          }
        }
      }
      ((IParameter<bool>) this._dirtyMarker).Value = false;
      this.SetStatusForUpdate();
    }
    private void GetMeasResults()
    {
      // Scalar results come first, then the trace groups in a fixed sequence, all read while the
      // caller holds the `_macMeas` lock.
      DDemodResultUtils.GetScalarResults(this.DataDictionary, this._macMeas);
      this.GetPreDemodTraces();
      this.GetDemodTraces();
      this.GetDemodErrorTraces();
      this.GetResponseTraces();
      this.GetSpectrumTraces();
      this.GetDemodBits();
      this.GetDecodeBits();
    }
    private void GetPreDemodTraces()
    {
      this._resIqRawDataV.Value = ListValueUtil.CopyAndGetSAListValue<float, float>((IArraySegmentEx<float>) this._macMeas.IqRawData, (IArraySegmentEx<float>) this._resIqRawDataArraySegment);
      // The search-time trace holds the full raw capture only while burst or sync search is on;
      // otherwise it shrinks to a single -999 element.
      if (((IParameter<bool>) this._burstSearchState).Value || ((IParameter<bool>) this._syncSearchState).Value)
        this._macMeas.IqRawData.CopyTo<float>((IArraySegmentEx<float>) this._resIqSearchTimeArraySegment);
      else
      {
        this._resIqSearchTimeArraySegment.Resize(1);
        this._resIqSearchTimeArraySegment[0] = -999f;
      }
      ((IParameter<double>) this._resSearchTimeTraceLength).Value = this._macMeas.ActualAquisitionTime;
      ((IParameter<double>) this._resSearchTimeTraceOffset).Value = (-this._macMeas.HwSettlingTime / 2.0 + this.GetTriggerDelayTime());
      // Counts the samples that span `measInterval - 1` symbol periods. For example, 101 symbols
      // at 1e6 symbols/s with a 0.25 µs sample interval gives 100e-6 / 0.25e-6 = 400.
      int num1 = (int) Math.Round((double) (((IParameter<int>) this._measInterval).Value - 1) / ((IParameter<double>) this._symbolRate).Value / this._macMeas.ActualSampleInterval);
      int num2 = 0;
      int num3 = this._macMeas.EvmCalcStartIndex - num2;
      // `num3` is a sample index; doubling it gives the float offset into the interleaved I/Q
      // buffer. A negative start is clamped to offset 0 for the copy.
      int num4 = num3 < 0 ? 0 : 2 * num3;
      // Asks for `num1 + 1` samples (802 floats in the example) but never more than remain after
      // the start offset.
      int length = Math.Min((num1 + 1 + 2 * num2) * 2, this._macMeas.IqRawData.Length - num4);
      // A negative length, or a window that would run past the raw buffer, leaves a single -999
      // element instead of a partial copy.
      if (length < 0 || length + num3 * 2 > this._macMeas.IqRawData.Length)
      {
        this._resIqTimeArraySegment.Resize(1);
        this._resIqTimeArraySegment[0] = -999f;
      }
      else
        this._macMeas.IqRawData.CopyTo<float>((IArraySegmentEx<float>) this._resIqTimeArraySegment, num4, 0, length, true);
      ((IParameter<double>) this._resTimeTraceLength).Value = (double) (num1 + 2 * num2) * this._macMeas.ActualSampleInterval;
      ((IParameter<double>) this._resTimeTraceOffset).Value = (double) num3 * this._macMeas.ActualSampleInterval - this._macMeas.HwSettlingTime / 2.0 + this.GetTriggerDelayTime();
      // Envelope traces take a sample count, so the float length is halved. Each call gets the
      // current averaging state and counter.
      this.GenerateRFEnvelopeTrace(this._macMeas.IqRawData, this._resIqRawEnvelopeArraySegment, this._macMeas.IqRawData.Length / 2, 0, ((IParameter<bool>) this._averageState).Value, ((IParameter<int>) this._averageCounter).Value);
      this._resIqRawDataEnvelopeV.Value = ListValueUtil.GetSAListValue<float>((IArraySegmentEx<float>) this._resIqRawEnvelopeArraySegment);
      ((IParameter<double>) this._resRfEnvelopeTraceLength).Value = this._macMeas.ActualAquisitionTime;
      ((IParameter<double>) this._resRfEnvelopeTraceOffset).Value = (-this._macMeas.HwSettlingTime / 2.0 + this.GetTriggerDelayTime());
      this.GenerateRFEnvelopeTrace((IArraySegmentEx<float>) this._resIqSearchTimeArraySegment, this._resIqSearchTimeEnvelopeArraySegment, this._resIqSearchTimeArraySegment.Length / 2, 0, ((IParameter<bool>) this._averageState).Value, ((IParameter<int>) this._averageCounter).Value);
      this._resIqSearchTimeEnvelopeV.Value = ListValueUtil.GetSAListValue<float>((IArraySegmentEx<float>) this._resIqSearchTimeEnvelopeArraySegment);
      this.GenerateRFEnvelopeTrace((IArraySegmentEx<float>) this._resIqTimeArraySegment, this._resIqTimeEnvelopeArraySegment, this._resIqTimeArraySegment.Length / 2, 0, ((IParameter<bool>) this._averageState).Value, ((IParameter<int>) this._averageCounter).Value);
      this._resIqTimeEnvelopeV.Value = ListValueUtil.GetSAListValue<float>((IArraySegmentEx<float>) this._resIqTimeEnvelopeArraySegment);
    }
    private void GetSpectrumTraces()
    {
      // This dBm ceiling feeds the spectra that are scaled to the input: the raw IQ spectrum here,
      // and the measured, reference and EVM spectra unless the format is FSK or CPM FM.
      float sensedPeakPowerMax = IoUtils.GetVoltsSqToDbmForInputAsFloat();
      // Only the raw spectrum uses the engine's IF bandwidth and its actual sampling frequency.
      // The symbol-domain spectra below all pass the fixed 1.0 and 1.28 in those arguments.
      this.CalcSpectrum(this._macMeas.IqRawSpectrumV, this._resAvgRfSpecArrSeg, this._resRfSpectrumArraySegment, ((MacIQMeasBase) this._macMeas).IFBW, this._macMeas.ActualSamplingFrequency, 20.0, sensedPeakPowerMax, true, Averaging.AverageType.Rms);
      this._resIqRawSpectrumV.Value = ListValueUtil.GetSAListValue<float>((IArraySegmentEx<float>) this._resAvgRfSpecArrSeg);
      ((IParameter<double>) this._resIqRawSpectrumRbw).Value = (double) this._macMeas.IqRawSpectrumRbw;
      ((IParameter<double>) this._resIqRawSpectrumEnbw).Value = (double) this._macMeas.IqRawSpectrumEnbw;
      // FSK and CPM FM formats use 0 instead of the sensed ceiling for the measured, reference and
      // non-ASK EVM spectra.
      float measSpecPeakPwrSensedMax = DDemodMeasUtils.IsFskFormat(this.DataDictionary) || DDemodMeasUtils.IsCpmFmFormat(this.DataDictionary) ? 0.0f : sensedPeakPowerMax;
      this.CalcSpectrum(this._macMeas.MeasSpectrumV, this._resAvgMeasSpecArrSeg, this._resMeasSpecArrSeg, 1.0, 1.28, 20.0, (double) measSpecPeakPwrSensedMax, false, Averaging.AverageType.Rms);
      // Normalized spectra always get a ceiling of 0, whatever the format.
      this.CalcSpectrum(this._macMeas.NormalizedMeasSpectrumV, this._resAvgNormMeasSpecArrSeg, this._resNormalizedMeasSpecArrSeg, 1.0, 1.28, 20.0, 0.0, false, Averaging.AverageType.Rms);
      this._resIqMeasSpectrumV.Value = ListValueUtil.GetSAListValue<float>((IArraySegmentEx<float>) this._resAvgMeasSpecArrSeg);
      this._resNormalizedIqMeasSpectrumV.Value = ListValueUtil.GetSAListValue<float>((IArraySegmentEx<float>) this._resAvgNormMeasSpecArrSeg);
      ((IParameter<double>) this._resIqMeasSpectrumRbw).Value = (double) this._macMeas.SymbolEvmSpectrumRbw;
      this.CalcSpectrum(this._macMeas.RefSpectrumV, this._resAvgRefSpecArrSeg, this._resRefSpecArrSeg, 1.0, 1.28, 20.0, (double) measSpecPeakPwrSensedMax, false, Averaging.AverageType.Rms);
      this.CalcSpectrum(this._macMeas.NormalizedRefSpectrumV, this._resAvgNormRefSpecArrSeg, this._resNormalizedRefSpecArrSeg, 1.0, 1.28, 20.0, 0.0, false, Averaging.AverageType.Rms);
      this._resIqRefSpectrumV.Value = ListValueUtil.GetSAListValue<float>((IArraySegmentEx<float>) this._resAvgRefSpecArrSeg);
      this._resNormalizedIqRefSpectrumV.Value = ListValueUtil.GetSAListValue<float>((IArraySegmentEx<float>) this._resAvgNormRefSpecArrSeg);
      ((IParameter<double>) this._resIqRefSpectrumRbw).Value = (double) this._macMeas.SymbolEvmSpectrumRbw;
      if (DDemodMeasUtils.IsAskFormat(this.DataDictionary))
      {
        // For ASK, the ceiling rises by `20·log10(100 / rmsRefAmptd)` dB: a reference amplitude of
        // 10 adds 20 dB, and 100 adds 0 dB. An amplitude at or below `double.Epsilon` skips the
        // log so it cannot divide by zero.
        double peakPowerSensedMax = this._rmsRefAmptd <= double.Epsilon ? sensedPeakPowerMax : (double) sensedPeakPowerMax + 20.0 * Math.Log10(100.0 / this._rmsRefAmptd);
        this.CalcSpectrum(this._macMeas.SymbolEvmSpectrumV, this._resAvgEvmSpecArrSeg, this._resEvmSpectrumArraySegment, 1.0, 1.28, 20.0, peakPowerSensedMax, false, Averaging.AverageType.Rms);
      }
      else
        this.CalcSpectrum(this._macMeas.SymbolEvmSpectrumV, this._resAvgEvmSpecArrSeg, this._resEvmSpectrumArraySegment, 1.0, 1.28, 20.0, (double) measSpecPeakPwrSensedMax, false, Averaging.AverageType.Rms);
      // The normalized EVM spectrum is computed the same way for every format, with no ASK
      // adjustment.
      this.CalcSpectrum(this._macMeas.SymbolNormalizedEvmSpectrumV, this._resAvgNormEvmSpecArrSeg, this._resNormalizedEvmSpectrumArraySegment, 1.0, 1.28, 20.0, 0.0, false, Averaging.AverageType.Rms);
      this._resEvmSpectrumV.Value = ListValueUtil.GetSAListValue<float>((IArraySegmentEx<float>) this._resAvgEvmSpecArrSeg);
      this._resNormalizedEvmSpectrumV.Value = ListValueUtil.GetSAListValue<float>((IArraySegmentEx<float>) this._resAvgNormEvmSpecArrSeg);
      ((IParameter<double>) this._resEvmSpectrumRbw).Value = (double) this._macMeas.SymbolEvmSpectrumRbw;
    }
  }
}
