/*
 * Copies the results of one combined WLAN MAC measurement into data-dictionary parameters and
 * packs them into the published trace arrays. Construction binds every parameter, reserves working
 * segments from the array managers and writes invalid markers into the outputs. Go then fills
 * transmit power, SEM, RF envelope and modulation results from the MAC object before
 * ReadandFetchResults gathers those same parameters into the trace slots. The order is needed
 * because the packing step reads the parameters that the earlier steps write. PassFailTest reads
 * the limit-fail flag that the SEM step sets, so it belongs after Go.
 */
using System;
using System.Collections.Generic;

using Keysight.SA.Data;
using Agilent.Common.MemoryManager;
using BriroDor.MAC;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.Measurements.Misc;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.CombinedWlan
{
  /// <summary>
  /// Keeps the bound parameters and the pre-sized segments between calls, so repeated Go calls
  /// reuse the same storage instead of allocating new arrays.
  /// </summary>
  internal class ResultsGenerator
  {

    #region fields
    IDataDictionary m_data;
    /// <summary>
    /// Reserved for 4,000,000 points and resized for each measurement; it holds the envelope that
    /// gets published and is scanned afterwards for its maximum.
    /// </summary>
    private ArraySegmentEx<float> m_RfEnvelopeTraceall = new ArraySegmentEx<float>();

    private BriroDor.MAC.CombinedWlan m_MacMeas;
    /// <summary>
    /// Sized 904 = 76 transmit power + 432 SEM + 396 modulation values, placed one after another in
    /// that order by ReadandFetchResults.
    /// </summary>
    private ArraySegmentEx<double> m_AllOutputResults = new ArraySegmentEx<double>();
    private ArraySegmentEx<double> m_TxPowerList = new ArraySegmentEx<double>();
    private ArraySegmentEx<double> m_TxOutputPowerList = new ArraySegmentEx<double>();
    private ArraySegmentEx<double> m_DemodList = new ArraySegmentEx<double>();
    private ArraySegmentEx<double> m_SpectralList = new ArraySegmentEx<double>();
    /// <summary>
    /// ClearResults sets all 28 entries to 1 and ReleaseResources sets them to 0.
    /// </summary>
    private double[] m_scalarResultsPassFail = new double[28];
    IMeasurementStatusBitsManager m_statusBitsManager = null;
    IDoubleParameterArray m_OutputPwr = null;
    IDoubleParameterArray m_OutputSemPwr = null;

    SAListParameter<float> m_RfEnvelopeTrace;

    private ArrayManager<double> m_ArrayManagerDouble;
    private ArrayManager<float> m_ArrayManagerFloat;
    private IDoubleParameter m_detectedPeakPower;

    SAListParameterArray<double> m_traceArray;
    SAListParameterArray<float> m_traceArrayFloat;

    /// <summary>
    /// Two-point -999 trace that ClearResults publishes as the envelope before any measurement has
    /// run.
    /// </summary>
    SAListValue<double> m_invalidTrace = new SAListValue<double>(new double[] { -999, -999 });
    SAListValue<float> m_invalidTraceFloat = new SAListValue<float>(new float[] { -999, -999 });

    /// <summary>
    /// Reset to 1 by ClearResults; GetIQMacResults sets it to 1 / SampleInterval, so an interval of
    /// 1e-8 gives 1e8.
    /// </summary>
    private double m_SampleRate = 1;

    private IBooleanParameter m_LimitTestState, m_PassFail;

    private IBooleanParameter m_TxOutputLimitFail;
    private IBooleanParameter m_TxOutputLimitFailClear;

    IDoubleParameterArray m_ModScalerReslutsArray = null;
    
    ITimeParameter m_ActualSampleInterval;
    IFrequencyParameter m_ActualIFBW;
    IIntParameter m_ActualNumOfSamples;
    ITimeParameter m_ActualAcqTime;
    IIntParameter m_NumOfOffset;
    IIntParameter m_NumOfRealOffset;
    
    int m_AcqPoints;
    double[] m_MultiOffsetResults;
    private IAmplitudeParameter m_MaxCurrentRfEnvPwr;
    #endregion

    #region ctor and interfaces
    /// <summary>
    /// Stores the dependencies first because BindResultData, and the PrepareResources call inside
    /// it, use the data dictionary and both array managers during construction.
    /// </summary>
    internal ResultsGenerator(BriroDor.MAC.CombinedWlan macMeas, IDataDictionary data,
      IMeasurementStatusBitsManager statusBitsMgr, ArrayManager<double> arrayManagerDouble, ArrayManager<float> arrayManagerFloat) 
    {
      m_MacMeas = macMeas;
      m_data = data;
      m_statusBitsManager = statusBitsMgr;
      m_ArrayManagerDouble = arrayManagerDouble;
      m_ArrayManagerFloat = arrayManagerFloat;
      BindResultData();

    }

    private void BindResultData() 
    {

      // Each direct cast expects the entry to have that interface; an entry of another type throws
      // InvalidCastException here, at construction.
      m_detectedPeakPower = (IDoubleParameter)m_data.SafeGet(ResultNames.DetectedPeakPowerLevelRFBurstRel); 
      m_traceArray = m_data.SafeGet<SAListParameterArray<double>>(ResultNames.ResultTraceArray);
      m_traceArrayFloat = m_data.SafeGet<SAListParameterArray<float>>(ResultNames.ResultTraceArrayFloat);
      m_OutputPwr = (IDoubleParameterArray)m_data.SafeGet(VsaEvmParamFactory.OutputPwr);
      m_OutputSemPwr = (IDoubleParameterArray)m_data.SafeGet(VsaEvmParamFactory.OutputSemPwr);
      m_RfEnvelopeTrace = m_data.SafeGet<SAListParameter<float>>(WlanModeParamFactory.RfEnvelopeTrace);
      m_ModScalerReslutsArray = (IDoubleParameterArray)m_data.SafeGet(VsaEvmParamFactory.ModScalerReslutsArray);
      m_LimitTestState = (IBooleanParameter)m_data.SafeGet(WlanParamFactory.TxOutputLimitState);
      m_PassFail = (IBooleanParameter)m_data.SafeGet(ResultNames.PassFail);

      m_ActualSampleInterval = (ITimeParameter)m_data.SafeGet(ResultNames.ActualSampleInterval);
      m_ActualIFBW = (IFrequencyParameter)m_data.SafeGet(ResultNames.SampleInterval);
      m_ActualNumOfSamples = (IIntParameter)m_data.SafeGet(ResultNames.ActualNumOfSamples);
      m_ActualAcqTime = (ITimeParameter)m_data.SafeGet(ResultNames.ActualAcqTime);

      m_NumOfOffset = (IIntParameter)m_data.SafeGet(ResultNames.NumOfOffset);
      m_NumOfRealOffset = (IIntParameter)m_data.SafeGet(ResultNames.NumOfRealOffset);

      m_MaxCurrentRfEnvPwr = (IAmplitudeParameter)m_data.SafeGet(WlanModeParamFactory.MaxCurrentRfEnvPwr);

      m_TxOutputLimitFail = (IBooleanParameter)m_data.SafeGet(WlanParamFactory.TxOutputLimitFail);
      m_TxOutputLimitFailClear = (IBooleanParameter)m_data.SafeGet(WlanModeParamFactory.TxOutputLimitFailClear);

      // Runs after every field is bound, because ClearResults inside it writes to the output
      // parameters and the envelope trace.
      PrepareResources();
    }
    /// <summary>
    /// Each segment reserves its size from the manager and is then resized to 0, so it starts empty
    /// until ReadandFetchResults or the envelope code sets its length.
    /// </summary>
    internal void PrepareResources()
    {
      m_ArrayManagerFloat.AllocSegment(m_RfEnvelopeTraceall, 4000000);
      m_RfEnvelopeTraceall.Resize(0);

      m_ArrayManagerDouble.AllocSegment(m_AllOutputResults, 904);
      m_AllOutputResults.Resize(0);

      m_ArrayManagerDouble.AllocSegment(m_TxPowerList, 76);
      m_TxPowerList.Resize(0);

      m_ArrayManagerDouble.AllocSegment(m_TxOutputPowerList, 432);
      m_TxOutputPowerList.Resize(0);

      m_ArrayManagerDouble.AllocSegment(m_DemodList, 396);
      m_DemodList.Resize(0);

      m_ArrayManagerDouble.AllocSegment(m_SpectralList, 4212);
      m_SpectralList.Resize(0);

      // An empty array makes the ClearArray call in ClearResults return at once.
      m_MultiOffsetResults = new double[0];
      ClearResults();
    }
    /// <summary>
    /// Zeroes the pass/fail flags and drops the multi-offset array; the segments from
    /// PrepareResources are left as they are.
    /// </summary>
    internal void ReleaseResources()
    {
      Array.Clear(m_scalarResultsPassFail, 0, m_scalarResultsPassFail.Length);
      m_MultiOffsetResults = null;
    }

    /// <summary>
    /// Writes INVALID_RESULT_VALUE into every power, SEM and modulation parameter, publishes the
    /// two-point -999 envelope and sets all pass/fail flags to 1.
    /// </summary>
    internal void ClearResults()
    {
      m_SampleRate = 1;

      for (int i = 0; i < m_OutputPwr.Size; i++)
      {
        m_OutputPwr[i].Value = Constants.INVALID_RESULT_VALUE;
      }

      for (int p = 0; p < m_OutputSemPwr.Size; p++)
      {
        m_OutputSemPwr[p].Value = Constants.INVALID_RESULT_VALUE;
      }
      m_RfEnvelopeTrace.Value = m_invalidTraceFloat;

      for (int i = 0; i < m_scalarResultsPassFail.Length; i++)
      {
        m_scalarResultsPassFail[i] = 1;
      }

      for (int i = 0; i < m_ModScalerReslutsArray.Size; i++)
      {
        m_ModScalerReslutsArray[i].Value = Constants.INVALID_RESULT_VALUE;
      }

      ClearArray(ref m_MultiOffsetResults);
    }

    #endregion

    #region go

    /// <summary>
    /// The four Get steps fill the bound parameters and ReadandFetchResults then packs those
    /// parameters, so it has to follow them. After a failed capture the power, SEM and modulation
    /// steps return without writing, and the packing step publishes whatever values those
    /// parameters already held.
    /// </summary>
    internal void Go()
    {
      LogTimeToFile("GetIQMacResults: ");
      GetTxPowerMacResults();
      GetSemMacResults();
      GetRfEnvelopeMacResults();
      GetModAccuracyResults();
      ReadandFetchResults();
      UpdateTriggerLevel();
    }

    /// <summary>
    /// LimitTest reads the flag that GetSemMacResults sets, so this call gives current results only
    /// after Go.
    /// </summary>
    internal void PassFailTest()
    {
      LimitTest();
      SetScalarResults();
    }

    private void LimitTest()
    {
      // When the limit test is off, m_PassFail keeps its earlier value.
      if (m_LimitTestState.Value)
      {
        m_PassFail.Value = !m_TxOutputLimitFail.Value;
      }
    }

    private void SetScalarResults()
    {
      List<double> results = new List<double>();
    }

    #endregion

    #region retrieve
    /// <summary>
    /// Turns MaxRfEnvPower into 10*log10(p)+10, the same formula as ConvertWattToDBm, so 0.01
    /// becomes -10. The stored peak and the RF burst trigger change only when the new value differs
    /// by more than 0.5, so -10.3 against -10 leaves both unchanged. Non-positive power is skipped
    /// because its logarithm is -infinity or NaN.
    /// </summary>
    private void UpdateTriggerLevel()
    {
      double maxPower = m_MacMeas.MaxRfEnvPower;
      if (maxPower > 0)
      {
        double maxCurrEnvelope = (10* Math.Log10(maxPower) + 10);

        if (Math.Abs(maxCurrEnvelope - m_detectedPeakPower.Value) > 0.5)
        {
          m_detectedPeakPower.Value = maxCurrEnvelope;
          if (TriggerUtils.IsRfBurstRel(m_data))
          {
            TriggerUtils.AdjustRfBurstRel(m_MacMeas, m_data, maxCurrEnvelope);
          }
        }
      }
    }
    /// <summary>
    /// After a failed capture it writes -999 into the four actual-acquisition parameters. Otherwise
    /// it copies the interval, IF bandwidth and acquisition time from the MAC object, and the
    /// sample count is not written on that path.
    /// </summary>
    private void GetIQMacResults()
    {
      if (!m_MacMeas.CaptureSuccess)
      {
        m_ActualSampleInterval.Value = -999;
        m_ActualIFBW.Value = -999;
        m_ActualNumOfSamples.Value = -999;
        m_ActualAcqTime.Value = -999;
        return ;
      }
      m_SampleRate = 1 / m_MacMeas.SampleInterval;
      m_AcqPoints = m_MacMeas.ActualAcquisitionPoints;
      m_ActualAcqTime.Value = m_MacMeas.ActualAcqTime;
      m_ActualSampleInterval.Value = m_MacMeas.SampleInterval;
      m_ActualIFBW.Value = m_MacMeas.ActualIFBw;

      double ActualSampleInterval = m_ActualSampleInterval.Value;
      double ActualIFBW = m_ActualIFBW.Value;
      int ActualNumOfSamples = m_ActualNumOfSamples.Value;
    }

    /// <summary>
    /// Copies index by index, so TxPowerResultsTable must not be longer than m_OutputPwr;
    /// ReadandFetchResults later reads the first 76 entries.
    /// </summary>
    private void GetTxPowerMacResults()
    {
      if (!m_MacMeas.CaptureSuccess)
      {
        return ;
      }
      for (int i = 0; i < m_MacMeas.TxPowerResultsTable.Length; i++)
      {
        m_OutputPwr[i].Value = m_MacMeas.TxPowerResultsTable[i];
      }
    }
    /// <summary>
    /// Copies the SEM table the same way, so it must not be longer than m_OutputSemPwr, then copies
    /// both offset counts.
    /// </summary>
    private void GetSemMacResults()
    {
      if (!m_MacMeas.CaptureSuccess)
      {
        return ;
      }
      for (int j = 0; j < m_MacMeas.SemResultsTable.Length; j++)
      {
        m_OutputSemPwr[j].Value = m_MacMeas.SemResultsTable[j];
      }
      m_NumOfOffset.Value = m_MacMeas.NumOfOffset ;
      m_NumOfRealOffset.Value = m_MacMeas.NumOfRealOffset;

      // A set clear flag forces the limit-fail flag to false without looking at any SEM value.
      if (m_TxOutputLimitFailClear.Value)
      {
        m_TxOutputLimitFail.Value = false;
      }
      else
      {
        // Reads the SEM values in groups of four and takes the fourth one (j + 3) as the check:
        // the first positive value sets the fail flag and ends the loop. With Size 432 that is 108
        // groups. A Size that is not a multiple of 4 would read past the end, and a Size of 0
        // leaves the flag unchanged.
        for (int j = 0; j < m_OutputSemPwr.Size; j += 4)
        {
          if (m_OutputSemPwr[j + 3].Value > 0)
          {
            m_TxOutputLimitFail.Value = true;
            break;
          }
          else
          {
            m_TxOutputLimitFail.Value = false;
          }
        }
      }
    }

    /// <summary>
    /// Fills the envelope in one of three ways: a -999 marker, a straight copy for continuous
    /// bursts, or a rebuilt trace for bursted signals that copies each prefix and length span from
    /// the MAC trace and fills each suffix span with a constant level. The maximum at the end is
    /// computed only when the method does not return early.
    /// </summary>
    private void GetRfEnvelopeMacResults()
    {

      if (!m_MacMeas.CaptureSuccess)
      {
        m_ActualSampleInterval.Value = -999;
        m_ActualNumOfSamples.Value = -999;
        m_ActualIFBW.Value = -999;
        m_ActualAcqTime.Value = -999;
        // A single -999 point replaces the envelope. The early return skips the maximum scan, so
        // m_MaxCurrentRfEnvPwr keeps its earlier value.
        m_RfEnvelopeTraceall.Resize(1);
        m_RfEnvelopeTraceall[0] = -999;
        m_RfEnvelopeTrace.Value = m_RfEnvelopeTraceall.GetSAListValue();
        return;
      }

      bool rfEnvelopeOn = DDUtil.ExtractBoolVal(m_data, WlanModeParamFactory.RfEnvelopeOn);
      // With the envelope off, the actual-acquisition parameters are left untouched, unlike the
      // failed-capture case above.
      if (!rfEnvelopeOn)
      {
        m_RfEnvelopeTraceall.Resize(1);
        m_RfEnvelopeTraceall[0] = -999;
        m_RfEnvelopeTrace.Value = m_RfEnvelopeTraceall.GetSAListValue();
        return;
      }

      IEnumParameter burstType = (IEnumParameter)m_data.SafeGet("BurstType");
      if ((WlanModeParamFactory.BurstType)burstType.Value == WlanModeParamFactory.BurstType.Continuous)
      {
        m_ActualNumOfSamples.Value = m_MacMeas.RfEnvelopeTrace.Count;
        m_ActualIFBW.Value = m_MacMeas.Actual_IFBW;
        m_ActualSampleInterval.Value = m_MacMeas.Actual_SampleInterval;
        m_ActualAcqTime.Value = m_MacMeas.Actual_AcquisitionTime;
        m_RfEnvelopeTraceall.Resize(m_MacMeas.RfEnvelopeTrace.Count);
        m_MacMeas.RfEnvelopeTrace.CopyTo(m_RfEnvelopeTraceall, 0, 0, m_MacMeas.RfEnvelopeTrace.Count, true);
        // The published value comes from the MAC trace itself, while m_RfEnvelopeTraceall keeps a
        // copy only for the maximum scan below.
        m_RfEnvelopeTrace.Value = m_MacMeas.RfEnvelopeTrace.GetSAListValue();
      }
      else
      {
        ITimeParameterArray burstPrixArray = (ITimeParameterArray)m_data.SafeGet(WlanModeParamFactory.BurstPrefixArray);
        ITimeParameterArray burstLength = (ITimeParameterArray)m_data.SafeGet(WlanModeParamFactory.BurstLengthArray);
        ITimeParameterArray burstSuffixArray = (ITimeParameterArray)m_data.SafeGet(WlanModeParamFactory.BurstSuffixArray);
        double CaptureOffset = DDUtil.ExtractDoubleVal(m_data, WlanParamFactory.CaptureOffset);
        double actualSampleRate = 1/m_MacMeas.Actual_SampleInterval;
        int totalpoints;
        int burstCount = DDUtil.ExtractIntVal(m_data, WlanModeParamFactory.BurstCount);
        // Reads the capture offset again as the starting time. For example, an offset of 0.001 and
        // two bursts of 0.0001 + 0.002 + 0.0005 each give 0.0062; at a sample rate of 1e7 that is
        // 62000 points.
        double acqTime = DDUtil.ExtractDoubleVal(m_data, WlanParamFactory.CaptureOffset);

        int baseOffset;

        int totalIndex;

        int readPoints;
        int writePoints;

        int writeRemainder;

        double remainder;
        int lastIndex;
        int indexType;

        int i;

        // The three burst arrays are read up to burstCount - 1 and must each have at least that
        // many entries.
        for (i = 0; i < burstCount; i++)
        {
          acqTime += burstPrixArray[i].Value + burstLength[i].Value + burstSuffixArray[i].Value;
        }
        // The 0.0885 cap bounds the rebuilt trace; at a sample rate of 1e7 it allows at most
        // 885000 points.
        if (acqTime > 0.0885)
        {
          acqTime = 0.0885;
        }
        totalpoints = (int)(acqTime * actualSampleRate);
        m_RfEnvelopeTraceall.Resize(totalpoints); 

        totalIndex = 0;

        // Number of samples the capture offset covers; 0.001 at 1e7 gives 10000.
        baseOffset = (int)(CaptureOffset * actualSampleRate);
        // An offset longer than the whole trace copies just the offset span and returns before
        // anything is published or scanned.
        if (baseOffset > totalpoints)
        {
          m_MacMeas.RfEnvelopeTrace.CopyTo(m_RfEnvelopeTraceall, totalIndex, 0, baseOffset, true);
          return ;
        }

        writePoints = 0;
        if (baseOffset != 0)
        {
          // Going by the src_length checks below, totalIndex is the read position in the MAC trace
          // and writePoints is the write position in m_RfEnvelopeTraceall.
          m_MacMeas.RfEnvelopeTrace.CopyTo(m_RfEnvelopeTraceall, totalIndex, writePoints, baseOffset, true);
        }


        // Setting readPoints to the offset length makes the first burst iteration move both
        // positions past the span just copied; writeRemainder counts the output points still free.
        readPoints = baseOffset;
        writeRemainder = totalpoints - baseOffset;
        remainder = CaptureOffset;

        lastIndex = 0;
        indexType = 0;
        // Walks the cumulative time through each burst's prefix, length and suffix, stopping at the
        // first segment that reaches 0.0885. indexType 3 means none reached it, and 0, 1 or 2 mean
        // a prefix, length or suffix reached it. lastIndex is the burst where that happened.
        for (i = 0; i < burstCount; i++)
        {
          remainder = remainder + burstPrixArray[i].Value;
          if (remainder >= 0.0885)
          {
            lastIndex = i;
            indexType = 0;
            break;
          }
          else
          {
            indexType = 3;
          }

          remainder = remainder + burstLength[i].Value;
          if (remainder >= 0.0885)
          {
            lastIndex = i;
            indexType = 1;
            break;
          }
          else
          {
            indexType = 3;
          }

          remainder = remainder + burstSuffixArray[i].Value;
          if (remainder >= 0.0885)
          {
            lastIndex = i;
            indexType = 2;
            break;
          }
          else
          {
            indexType = 3;
          }
        }
        // When no segment reached the cap, every burst is processed. The read position moves only
        // by the copied prefix and length spans, while the write position also steps over each
        // filled suffix. So the MAC trace is read without gaps, and the suffix gaps exist only in
        // the output.
        if (indexType == 3)
        {
          for (i = 0; i < burstCount; i++)
          {
            totalIndex = totalIndex + baseOffset;
            writePoints = writePoints + readPoints;
            
            baseOffset = (int)((burstPrixArray[i].Value + burstLength[i].Value) * actualSampleRate);
            // A span longer than the room left is cut to that room and to what the MAC trace still
            // holds past totalIndex, then copying stops.
            if (baseOffset > writeRemainder)
            {
              int src_length = m_MacMeas.RfEnvelopeTrace.Length;
              // Detect extreme case is captured data are short.
              if (writeRemainder > src_length - totalIndex)
                              {
                                writeRemainder = src_length - totalIndex;
                              }
              m_MacMeas.RfEnvelopeTrace.CopyTo(m_RfEnvelopeTraceall, totalIndex, writePoints, writeRemainder, true);
              break ;
            }
            m_MacMeas.RfEnvelopeTrace.CopyTo(m_RfEnvelopeTraceall, totalIndex, writePoints, baseOffset, true);
            writeRemainder = writeRemainder - baseOffset;
            writePoints = writePoints + baseOffset;
            readPoints = (int)(burstSuffixArray[i].Value * actualSampleRate);
            // The suffix fill is clipped so it never passes the end of the resized output.
            if (readPoints > writeRemainder)
            {
              readPoints = writeRemainder;
            }
            for (int j = writePoints; j < writePoints + readPoints; j++)
            {
              // Each suffix point gets the "RFBurst Trigger Level Abs" value times 3, read again
              // for every point; a level of 0.5 writes 1.5.
              m_RfEnvelopeTraceall[j] = (float)(DDUtil.ExtractDoubleVal(m_data, "RFBurst Trigger Level Abs") * 3);
            }
            writeRemainder = writeRemainder - readPoints;
          }
        }
        else
        {
          // Bursts before lastIndex are handled as in the loop above. At lastIndex, a cap reached
          // inside the prefix or length copies the rest of the source up to the room left, and a
          // cap reached inside the suffix fills all the remaining room with the trigger-level
          // value.
          for (i = 0; i <= lastIndex; i++)
          {
            if (i == lastIndex)
            {
              totalIndex = totalIndex + baseOffset;
              writePoints = writePoints + readPoints;
              if (indexType == 0)
              {
                int src_length = m_MacMeas.RfEnvelopeTrace.Length;
                // Detect extreme case is captured data are short.
                if (writeRemainder > src_length - totalIndex)
                {
                  writeRemainder = src_length - totalIndex;
                }
                m_MacMeas.RfEnvelopeTrace.CopyTo(m_RfEnvelopeTraceall, totalIndex, writePoints, writeRemainder, true);
                break ;
              }
              else if (indexType == 1)
              {
                int src_length = m_MacMeas.RfEnvelopeTrace.Length;
                // Detect extreme case is captured data are short.
                if (writeRemainder > src_length - totalIndex)
                                {
                                  writeRemainder = src_length - totalIndex;
                                }
                m_MacMeas.RfEnvelopeTrace.CopyTo(m_RfEnvelopeTraceall, totalIndex, writePoints, writeRemainder, true);
                break ;
              }
              else if (indexType == 2)
              {
                for (int j = writePoints; j < writePoints + writeRemainder; j++)
                {
                  m_RfEnvelopeTraceall[j] = (float)(DDUtil.ExtractDoubleVal(m_data, "RFBurst Trigger Level Abs") * 3);
                }
              }
            }
            else
            {
              totalIndex = totalIndex + baseOffset;
              writePoints = writePoints + readPoints;
              baseOffset = (int)((burstPrixArray[i].Value + burstLength[i].Value) * actualSampleRate);
              if (baseOffset > writeRemainder)
              {
                int src_length = m_MacMeas.RfEnvelopeTrace.Length;
                // Detect extreme case is captured data are short.
                if (writeRemainder > src_length - totalIndex)
                  {
                    writeRemainder = src_length - totalIndex;
                  }
                m_MacMeas.RfEnvelopeTrace.CopyTo(m_RfEnvelopeTraceall, totalIndex, writePoints, writeRemainder, true);
                break;
              }
              m_MacMeas.RfEnvelopeTrace.CopyTo(m_RfEnvelopeTraceall, totalIndex, writePoints, baseOffset, true);
              writeRemainder = writeRemainder - baseOffset;
              writePoints = writePoints + baseOffset;
              readPoints = (int)(burstSuffixArray[i].Value * actualSampleRate);
              if (readPoints > writeRemainder)
              {
                readPoints = writeRemainder;
              }
              for (int j = writePoints; j < writePoints + readPoints; j++)
              {
                m_RfEnvelopeTraceall[j] = (float)(DDUtil.ExtractDoubleVal(m_data, "RFBurst Trigger Level Abs") * 3);
              }
              writeRemainder = writeRemainder - readPoints;
            }
          }
        }

        // With a rate of 1, each point is copied onto itself and totalpoints stays the same; the
        // reported interval and acquisition time are scaled by this same rate.
        int decimateRate = 1;
        int m = 0;
        for (i = 0; i < totalpoints; i += decimateRate)
        {
          m_RfEnvelopeTraceall[m] = m_RfEnvelopeTraceall[i];
          m++;
        }

        totalpoints = totalpoints / decimateRate;

        m_ActualNumOfSamples.Value = totalpoints;
        m_ActualIFBW.Value = m_MacMeas.Actual_IFBW;
        m_ActualSampleInterval.Value = m_MacMeas.Actual_SampleInterval * decimateRate;
        // Samples times interval, so 62000 points at 1e-7 gives 0.0062.
        m_ActualAcqTime.Value = m_ActualNumOfSamples.Value * m_ActualSampleInterval.Value;
        
        m_RfEnvelopeTraceall.Resize(totalpoints);
        
        m_RfEnvelopeTrace.Value = m_RfEnvelopeTraceall.GetSAListValue();
      }
      // Starts at the -999 sentinel, so a trace holding only the -999 marker reports -999. For the
      // continuous path m_RfEnvelopeTraceall holds a copy of the trace just published.
      m_MaxCurrentRfEnvPwr.Value = -999;
      for (int i = 0; i < m_RfEnvelopeTraceall.Count; i++)
      {
        if (m_RfEnvelopeTraceall[i] > m_MaxCurrentRfEnvPwr.Value)
        {
          m_MaxCurrentRfEnvPwr.Value = m_RfEnvelopeTraceall[i];
        }
      }
    }
    /// <summary>
    /// Uses fixed counts of 76, 432, 396 and 4212, so the bound parameter arrays must hold at least
    /// 76, 432 and 396 entries. The combined trace in slot 1 places transmit power at 0-75, SEM at
    /// 76-507 and modulation at 508-903.
    /// </summary>
    private void ReadandFetchResults()
    {
      m_traceArrayFloat[2].Value = this.m_RfEnvelopeTrace.Value;          // 3 Rf Envelope Power Trace
      m_TxPowerList.Resize(76);
      for (int i = 0; i < 76; i++)
      {
        m_TxPowerList[i] = m_OutputPwr[i].Value;
      }
      m_traceArray[4].Value = m_TxPowerList.GetSAListValue();

      m_TxOutputPowerList.Resize(432);
      for (int i = 0; i < 432; i++)
      {
        m_TxOutputPowerList[i] = m_OutputSemPwr[i].Value;
      }
      m_traceArray[5].Value = m_TxOutputPowerList.GetSAListValue();

      m_DemodList.Resize(396);
      // Slots 6 and 7 are copied straight from the MAC tables into the pre-sized segments, not
      // from the bound parameters, so they follow the MAC object even after a failed capture.
      m_traceArray[6].Value = m_MacMeas.ModScalerReslutsTable.CopyAndGetSAListValue(m_DemodList);

      m_SpectralList.Resize(4212);
      m_traceArray[7].Value = m_MacMeas.SpectralFlatnessV.CopyAndGetSAListValue(m_SpectralList);

      m_AllOutputResults.Resize(904);
      int txPowerNumbers = 0, semNumbers = 0, demodNumbers = 0;
      txPowerNumbers = 0;
      for (; txPowerNumbers < 76; txPowerNumbers++)
      {
        m_AllOutputResults[txPowerNumbers] = m_OutputPwr[txPowerNumbers].Value;
      }
      semNumbers = 432;
      for (int i = 0; i < semNumbers; i++)
      {
        m_AllOutputResults[i + txPowerNumbers] = m_OutputSemPwr[i].Value;
      }
      
      demodNumbers = 396;
      for (int i = 0; i < demodNumbers; i++)
      {
        m_AllOutputResults[i + txPowerNumbers + semNumbers] = m_ModScalerReslutsArray[i].Value; 
      }
      m_traceArray[1].Value = m_AllOutputResults.GetSAListValue();
    }
    /// <summary>
    /// Copies index by index, so ModScalerReslutsTable must not be longer than
    /// m_ModScalerReslutsArray.
    /// </summary>
    private void GetModAccuracyResults()
    {
      if (!m_MacMeas.CaptureSuccess)
      {
        return ;
      }
      for (int i = 0; i < m_MacMeas.ModScalerReslutsTable.Length; i++)
      {
        m_ModScalerReslutsArray[i].Value = m_MacMeas.ModScalerReslutsTable[i];
      }
      }
    #endregion

    #region  helper functions

    /// <summary>
    /// A null or empty array is left as it is; otherwise every element is zeroed and the array
    /// keeps its length.
    /// </summary>
    private void ClearArray(ref double[] input)
    {
      if (input == null || input.Length == 0)
      {
        return;
      }
      Array.Clear(input, 0, input.Length);
    }

    private void ClearArray(ref int[] input)
    {
      if (input == null || input.Length == 0)
      {
        return;
      }
      Array.Clear(input, 0, input.Length);
    }

    private void ClearArray(ref bool[] input)
    {
      if (input == null || input.Length == 0)
      {
        return;
      }
      Array.Clear(input, 0, input.Length);
    }

    /// <summary>
    /// A new array is created only when the local one is null or has a different length; otherwise
    /// the existing one is reused and overwritten.
    /// </summary>
    private void GetMacResultArray(double[] arrayFromMac, ref double[] arrayLocal)
    {
      if (arrayLocal == null || arrayLocal.Length != arrayFromMac.Length)
      {
        arrayLocal = new double[arrayFromMac.Length];
      }
      Array.Copy(arrayFromMac, arrayLocal, arrayFromMac.Length);
    }

    private void GetMacResultArray(float[] arrayFromMac, ref float[] arrayLocal)
    {
      if (arrayLocal == null || arrayLocal.Length != arrayFromMac.Length)
      {
        arrayLocal = new float[arrayFromMac.Length];
      }
      Array.Copy(arrayFromMac, arrayLocal, arrayFromMac.Length);
    }

    private void GetMacResultArray(int[] arrayFromMac, ref int[] arrayLocal)
    {
      if (arrayLocal == null || arrayLocal.Length != arrayFromMac.Length)
      {
        arrayLocal = new int[arrayFromMac.Length];
      }
      Array.Copy(arrayFromMac, arrayLocal, arrayFromMac.Length);
    }

    private void GetMacResultArray(bool[] arrayFromMac, ref bool[] arrayLocal)
    {
      if (arrayLocal == null || arrayLocal.Length != arrayFromMac.Length)
      {
        arrayLocal = new bool[arrayFromMac.Length];
      }
      Array.Copy(arrayFromMac, arrayLocal, arrayFromMac.Length);
    }

    /// <summary>
    /// Loops over the input's length, so the output must be at least as long. An input of 1 gives
    /// 10, 0 gives -infinity and a negative value gives NaN.
    /// </summary>
    private void ConvertWattToDBm(double[] input, double[] output)
    {
      int i = input.Length;
      for (int j = 0; j < i; j++)
      {
        output[j] = 10 * Math.Log10(input[j]) + 10;
      }
    }

    /// <summary>
    /// Loops over the output's length, so the input must be at least as long; a negative input
    /// gives NaN.
    /// </summary>
    private void ConvertToSqrRoot(double[] input, double[] output)
    {
      int i = output.Length; 
      for (int j = 0; j < i; j++)
      {
        output[j] = Math.Sqrt(input[j]);
      }
    }

    /// <summary>
    /// 20 becomes 100.
    /// </summary>
    private double ConvertDbmToLinear(double input)
    {
      return Math.Pow(10, input / 10);
    }

    /// <summary>
    /// Inverse of ConvertDbmToLinear: 100 becomes 20.
    /// </summary>
    private double ConvertLinearToDbm(double input)
    {
      return 10 * Math.Log10(input);
    }

    /// <summary>
    /// Same +10 offset as UpdateTriggerLevel: 0.01 becomes -10.
    /// </summary>
    private double ConvertWattToDBm(double input)
    {
      return 10 * Math.Log10(input) + 10;
    }

    /// <summary>
    /// Inverse of the +10 conversion: -10 becomes 10^-2 = 0.01.
    /// </summary>
    private double ConvertDbmToWatt(double input)
    {
      return Math.Pow(10, (input - 10) / 10);
    }

    /// <summary>
    /// Inclusive magnitude check, so -3 against a limit of 3 passes.
    /// </summary>
    private bool PassedTheAbsResult(double result, double limitValue)
    {
      bool pass = false;
      if (Math.Abs(result) <= limitValue)
        pass = true;
      return pass;
    }

    /// <summary>
    /// One-sided inclusive check, so any result at or below the limit passes, however negative.
    /// </summary>
    private bool PassedTheResult(double result, double limitValue)
    {
      bool pass = false;
      if (result <= limitValue)
        pass = true;
      return pass;
    }

    /// <summary>
    /// Scales the error to parts per million of refFrequency: 2400 at 2.4e9 is 1, which passes a
    /// limit of 1. A refFrequency of 0 produces infinity or NaN, and either one fails.
    /// </summary>
    private bool PassedFreqErrorResult(double result, double limitValue, double refFrequency)
    {
      double newResult = Math.Abs(result / refFrequency * 1e6);
      bool pass = false;
      if (newResult <= limitValue)
        pass = true;
      return pass;
    }
    #endregion
    #region logging

    private void LogTimeToFile(string title)
    {
    }

    internal void FlushLogFile()
    {
    }

    internal void CloseLogFile()
    {
    }
    #endregion
  }
}
