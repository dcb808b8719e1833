/*
 * Turns raw measurement arrays from the measurement object (`m_macMeas`, `m_fftSemMac`) into
 * published list parameters: per-user power minimum and maximum, averaged and smoothed traces,
 * flatness and FFT SEM traces, an IQ polar trace, IQ point windows and a decoded MAC header
 * string. Each result path copies source data into a reusable `*Copy` buffer, which is resized
 * only when its length changes, and then publishes that buffer. Missing or unusable data is
 * published as a short list of -999 values instead of being left stale. Call order matters in
 * places: `GetFFTSemResults` fills `m_semSpectrumVCopy` before `CalculateRelativeSemSpectrum`
 * reads it, and in `DisplayChanged` DC removal runs before rotation. Running state such as
 * `_axUserPowerMin` and `_axUserPowerMax` lives in fields and carries across calls while the
 * average counter advances.
 */
namespace BriroDor.Measurements.WlanEvm
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;
    using Agilent.Common.MemoryManager;

    public partial class ResultsGenerator
    {
        #region Methods
                   
      /// <summary>
      /// Reads `m_ofdm11acUserInfoV` as records of 20 values per user and takes element 9 of each
      /// record as that user's power. The minimum and maximum are folded in across successive
      /// averages.
      /// </summary>
      public void ComputeUserPowerStatistics()
      {
        // Integer division drops any trailing partial record, so a length of 45 gives 2 users.
        int n_Users = m_ofdm11acUserInfoV.Value.Length / 20;
        int averageCnt = (int)m_averageCounter.Value;

        // A counter of 1 starts a new averaging run, so both arrays are recreated with zeros and
        // sized to the current user count.
        if (averageCnt == 1)
        {
          _axUserPowerMax = new double[n_Users];
          _axUserPowerMin = new double[n_Users];
        }

        // Min/max folding only happens while averaging is on and at least one earlier pass exists.
        // Otherwise the else branch overwrites the arrays with the current values.
        if (m_averageState.Value && averageCnt > 1)
        {
          // If the user count changed since the arrays were allocated, this pass is skipped and
          // the stored statistics stay as they were. This also prevents indexing past the old
          // arrays.
          if (_axUserPowerMin.Length == n_Users)
          {
            for (int user = 0; user < n_Users; user++)
            {
              // For user 2 this reads index 2 * 20 + 9 = 49.
              double value = m_ofdm11acUserInfoV.Value[user * 20 + 9];

              // `Averaging.DoAverage` combines the new value with the stored value using the
              // minimum rule. The line below does the same for the maximum.
              _axUserPowerMin[user] = Averaging.DoAverage(
                value, _axUserPowerMin[user], averageCnt,
                Averaging.AverageType.Minimum);

              _axUserPowerMax[user] = Averaging.DoAverage(
                value, _axUserPowerMax[user], averageCnt,
                Averaging.AverageType.Maximum);
            }
          }
        }
        else
        {
          // With averaging off, or on the first pass, minimum and maximum both equal the single
          // current reading.
          for (int user = 0; user < n_Users; user++)
          {
            double value = m_ofdm11acUserInfoV.Value[user * 20 + 9];
            _axUserPowerMin[user] = value;
            _axUserPowerMax[user] = value;
          }
        }
      }

      /// <summary>
      /// Same statistics as `ComputeUserPowerStatistics`, but the user info is laid out as 6 values
      /// per user, with the power taken from element 4 of each record.
      /// </summary>
      public void ComputeUserPowerStatisticsForAC()
      {
        // A length of 20 gives 3 users, and any remainder is ignored.
        int n_Users = m_ofdm11acUserInfoV.Value.Length / 6;
        int averageCnt = (int)m_averageCounter.Value;

        if (averageCnt == 1)
        {
          _axUserPowerMax = new double[n_Users];
          _axUserPowerMin = new double[n_Users];
        }

        if (m_averageState.Value && averageCnt > 1)
        {
          if (_axUserPowerMin.Length == n_Users)
          {
            for (int user = 0; user < n_Users; user++)
            {
              // For user 3 this reads index 3 * 6 + 4 = 22.
              double value = m_ofdm11acUserInfoV.Value[user * 6 + 4];

              _axUserPowerMin[user] = Averaging.DoAverage(
                value, _axUserPowerMin[user], averageCnt,
                Averaging.AverageType.Minimum);

              _axUserPowerMax[user] = Averaging.DoAverage(
                value, _axUserPowerMax[user], averageCnt,
                Averaging.AverageType.Maximum);
            }
          }
        }
        else
        {
          for (int user = 0; user < n_Users; user++)
          {
            double value = m_ofdm11acUserInfoV.Value[user * 6 + 4];
            _axUserPowerMin[user] = value;
            _axUserPowerMax[user] = value;
          }
        }
      }

      /// <summary>
      /// Integer-divides sizes up to 484 by 26, so 26 gives 1, 106 gives 4, 242 gives 9 and 484
      /// gives 18. Every larger size returns 37.
      /// </summary>
      protected int GetRuBandWidth(int ruSize)
      {
        if (ruSize <= 484)
        {
          return ruSize / 26;
        }

        return 37;
      }

      /// <summary>
      /// Writes the averaged form of `inputTrace` into `averagedTrace` when averaging is on and the
      /// counter is above 1. Otherwise it copies the input straight through, so the first pass and
      /// the non-averaging case produce the raw trace.
      /// </summary>
      private void AverageTrace(ArraySegmentEx<float> inputTrace, ref ArraySegmentEx<float> averagedTrace)
        {
            int AverageCnt = (int)m_averageCounter.Value;

            if (m_averageState.Value && AverageCnt > 1)
            {
                int tracePoints = inputTrace.Length;
                // The accumulator is resized only when the trace length changes, so its running
                // contents survive between passes of the same length.
                if (averagedTrace.Length != tracePoints)
                {
                    averagedTrace.Resize(tracePoints);
                }
                // The scalar rule weights the new trace against the accumulated one using the
                // current count.
                Averaging.DoAverage(inputTrace, averagedTrace, tracePoints, AverageCnt, Averaging.AverageType.Scalar);
            }
            else
            {
                inputTrace.CopyTo(averagedTrace);
            }
        }

        /// <summary>
        /// Forward-looking moving average: output point i is the mean of input points i through i +
        /// w - 1, where w is `m_smoothWindowLength`.
        /// </summary>
        private void SmoothTrace(ArraySegmentEx<float> inputTrace, ref ArraySegmentEx<float> smoothedTrace)
        {
            if (m_smoothState.Value && m_smoothWindowLength.Value > 1)
            {
                int tracePoints = inputTrace.Length;
                // Resized before the loop because every output index is written below.
                smoothedTrace.Resize(tracePoints);

                for (int i = 0; i < tracePoints; i++)
                {
                    // Near the end the window shrinks to the points that remain. With 5 points and
                    // w = 3, i = 2 uses 3 points, i = 3 uses 2 and i = 4 uses only itself.
                    int windowRange = (i + m_smoothWindowLength.Value > tracePoints) ? tracePoints - i : m_smoothWindowLength.Value;

                    float sum = 0.0f;
                    for (int j = 0; j < windowRange; j++)
                    {
                        sum += inputTrace[i + j];
                    }
                    // Final Step: Divide by the total number of constituents to arrive at the average.
                    smoothedTrace[i] = sum / windowRange;
                }
            }
            else
            {
                // With smoothing off, or a window of 1 or less, the trace passes through
                // unchanged.
                inputTrace.CopyTo(smoothedTrace);
            }
        }

        /// <summary>
        /// Publishes the spectral flatness trace and its upper and lower limit traces. It does so
        /// only for standards other than 802.11b and Two80, and only when the measurement has
        /// flatness enabled. Each array goes through `GetArrayFromMac`, which falls back to a
        /// single -999 if the source is empty.
        /// </summary>
        private void GetFlatnessArrays()
        {
            if (((WLANRadioStandard)m_radioStd.Value != WLANRadioStandard.Radio80211b) && !Utilities.IsTwo80(m_radioStd) && m_macMeas.EnableFlatness)
            {
                GetArrayFromMac(m_macMeas.SpectralFlatnessV, m_spetralFlatnssCopy, m_flatnessTrace);
                GetArrayFromMac(m_macMeas.FlatnessUpperLimitV, m_flatnessUpperLimitCopy, m_flatnessUpperLimitTrace);
                GetArrayFromMac(m_macMeas.FlatnessLowerLimitV, m_flatnessLowerLimitCopy, m_flatnessLowerLimitTrace);
            }
            else
            {
                // When flatness does not apply, all three traces become a one-element -999 list
                // rather than keeping the previous values.
                m_flatnessTrace.Value = new SAListValue<float>(new float[] { -999 });
                m_flatnessUpperLimitTrace.Value = new SAListValue<float>(new float[] { -999 });
                m_flatnessLowerLimitTrace.Value = new SAListValue<float>(new float[] { -999 });
            }
        }

        /// <summary>
        /// Publishes the FFT SEM spectrum, relative limit, failed-point list and summary info.
        /// Two80 standards and all other standards take separate paths. Both paths size the copy
        /// buffers to the spectrum length, preset the failed points to -999, copy the spectrum, and
        /// then fill and publish the limit and info. The info list holds `semFailed`,
        /// `semWorstDeltaLimit`, `semWorstDeltaFreq` and the spectrum length.
        /// </summary>
        protected virtual void GetFFTSemResults()
        {
            int resultLen = 0;

            if (Utilities.IsTwo80(m_radioStd))
            {
                ISystemApplication sysApp = InstrumentServiceProvider.GetService<ISystemApplication>();
                // The two segment frequencies are ordered so the separation is never negative,
                // whichever segment was set higher.
                double segment1Freq = Math.Min(m_segment1Frequency.Value, m_segment2Frequency.Value);
                double segment2Freq = Math.Max(m_segment1Frequency.Value, m_segment2Frequency.Value);
                // For example, 5.18e9 and 5.775e9 give a separation of 5.95e8, which exceeds the
                // 565000000 limit checked below.
                double freqSep = segment2Freq - segment1Freq;

                bool isMxaOrExa = (BriroDor.Utils.LicenseUtil.InstrumentProductFamily == Keysight.SA.InstConfInterfaces.ProductFamilyEnum.MXA)
                   || (BriroDor.Utils.LicenseUtil.InstrumentProductFamily == Keysight.SA.InstConfInterfaces.ProductFamilyEnum.EXA);

                // Only MXA and EXA instruments are subject to this separation limit. On other
                // product families the spectrum is processed whenever it is non-empty.
                if (isMxaOrExa && freqSep > 565000000)
                {
                    //Do not set up the points if the segment frequency difference is greater than 565MHz
                    m_fftSemSpectrum.Value = new SAListValue<float>(new float[] { -999 });
                    m_fftSemRelLimit.Value = new SAListValue<float>(new float[] { -999 });
                    m_fftSemInfo.Value = new SAListValue<double>(new double[] { -999 });
                }
                else if ((m_fftSemMac != null) && (m_fftSemMac.SemSpectrumV.Length != 0))
                {
                    #region Prepare Traces for Test Skipped Case
                    resultLen = m_fftSemMac.SemSpectrumV.Length;
                    // Buffers are resized only when the length differs, so repeated sweeps of the
                    // same size reuse the same storage.
                    if (m_semSpectrumVCopy.Length != resultLen)
                    {
                        m_semSpectrumVCopy.Resize(resultLen);
                    }
                    if (m_semRelLimitVCopy.Length != resultLen)
                    {
                        m_semRelLimitVCopy.Resize(resultLen);
                    }
                    // The Two80 path always uses 36 failed-point slots.
                    if (m_semFailedPoints.Length != 36)
                    {
                        m_semFailedPoints.Resize(36);
                    }
                    // Presetting every slot to -999 means any slot not written later reads as
                    // invalid.
                    for (int i = 0; i < 36; i++)
                    {
                        m_semFailedPoints[i] = -999;
                    }
                    #endregion

                    // Copies the measurement spectrum into `m_semSpectrumVCopy` and publishes it.
                    // `CreateRelativeLimitTraceForTwo80M` then runs with the spectrum length
                    // before the limit buffer and failed points are published.
                    m_fftSemSpectrum.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue<float, float>(
                        m_fftSemMac.SemSpectrumV, m_semSpectrumVCopy);
                    CreateRelativeLimitTraceForTwo80M(resultLen);
                    m_fftSemRelLimit.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue<float>(
                        m_semRelLimitVCopy);
                    m_fftSemFailedPoints.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue<float>(
                        m_semFailedPoints);
                    // The length is stored as a double in the fourth info slot.
                    m_fftSemInfo.Value = new Keysight.SA.Data.SAListValue<double>(new double[] { semFailed, semWorstDeltaLimit, semWorstDeltaFreq, resultLen});
                }
                else
                {
                    m_fftSemSpectrum.Value = new SAListValue<float>(new float[] { -999f } );
                    m_fftSemRelLimit.Value = new SAListValue<float>(new float[] { -999f } );
                    m_fftSemInfo.Value = new SAListValue<double>(new double[] { -999f } );
                }

                // Two80 results never carry a normalized spectrum or an OBW value, so both are
                // forced to -999 on every Two80 call.
                m_fftSemSpectrumNormalized.Value = new SAListValue<float>(new float[] { -999f } );
                m_obwResult = -999;
            }
            else
            {
                if ((m_fftSemMac != null) && (m_fftSemMac.SemSpectrumV.Length != 0))
                {
                    #region Prepare Traces for Test Skipped Case
                    resultLen = m_fftSemMac.SemSpectrumV.Length;
                    if (m_semSpectrumVCopy.Length != resultLen)
                    {
                        m_semSpectrumVCopy.Resize(resultLen);
                    }
                    if (m_semSpectrumNormalizedVCopy.Length != resultLen)
                    {
                        m_semSpectrumNormalizedVCopy.Resize(resultLen);
                    }
                    if (m_semRelLimitVCopy.Length != resultLen)
                    {
                        m_semRelLimitVCopy.Resize(resultLen);
                    }
                    // Each mask section uses an x/y pair of slots, so there are 12 slots normally
                    // and 16 when the wide-span option adds two sections.
                    int segLen = 6;
                    //11ah wide span masks has 2 more sections then the 802.11ac masks
                    if (m_fftSemWideSpanNonT80.Value)
                    {
                        segLen += 2;
                    }
                    //*2 to store one float array of x and y
                    if (m_semFailedPoints.Length != segLen * 2)
                    {
                        m_semFailedPoints.Resize(segLen * 2);
                    }
                    for (int i = 0; i < segLen * 2; i++)
                    {
                        m_semFailedPoints[i] = -999;
                    }
                    #endregion

                    // The spectrum copy must be filled here before `CalculateRelativeSemSpectrum`
                    // runs below, because that method reads this buffer.
                    m_fftSemSpectrum.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue<float, float>(
                        m_fftSemMac.SemSpectrumV, m_semSpectrumVCopy);
                    // Runs after the spectrum copy and before the limit buffer, failed points and
                    // info values are published, so whatever it writes there is what gets
                    // published.
                    GetOffsetRelResults();
                    m_fftSemRelLimit.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue<float>(
                        m_semRelLimitVCopy);
                    m_fftSemFailedPoints.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue<float>(
                        m_semFailedPoints);
                    m_fftSemInfo.Value = new Keysight.SA.Data.SAListValue<double>(new double[] { semFailed, semWorstDeltaLimit, semWorstDeltaFreq, resultLen });
                    CalculateRelativeSemSpectrum();
                    // Only this path takes the OBW from the measurement. The placeholder branch
                    // below leaves `m_obwResult` unchanged.
                    m_obwResult = m_fftSemMac.ObwResult;
                }
                else
                {
                    m_fftSemSpectrum.Value = new SAListValue<float>(new float[] { -999f } );
                    m_fftSemSpectrumNormalized.Value = new SAListValue<float>(new float[] { -999f } );
                    m_fftSemRelLimit.Value = new SAListValue<float>(new float[] { -999f } );
                    m_fftSemInfo.Value = new SAListValue<double>(new double[] { -999f } );
                }
            }
        }

        /// <summary>
        /// Decodes the frame control field to decide how many address and sequence fields the
        /// header has. It then writes them as seven quoted, comma-separated hex fields, with unused
        /// fields left as empty quotes. Field offsets are 0, 2, 4, 10, 16, 22 and 24, with lengths
        /// 2, 2, 6, 6, 6, 2 and 6.
        /// </summary>
        private void ComposeMacHeader()
        {
            // The header bytes arrive as floats. The frame type is taken from bits 2-3 and the
            // subtype from bits 4-7 of the first byte after bit reversal.
            int fCtrl = ReverseByte((int)(float)m_macHeaderVector.Value[0]);
            // For example, a raw first byte of 16 reverses to 8, giving type (8 & 0xC) >> 2 = 2
            // (data) and subtype 0.
            int fType = (fCtrl & 0xC) >> 2;
            int fSubType = (fCtrl & 0xF0) >> 4;

            // The second control byte is used without bit reversal, so ToDS is read from bit 7 and
            // FromDS from bit 6. A value of 0xC0 sets both.
            int fSecondCtrl = (int)(float)m_macHeaderVector.Value[1];

            int toDs = (fSecondCtrl & 0x80) >> 7;
            int fromDs = (fSecondCtrl & 0x40) >> 6;

            int vectLen = m_macHeaderVector.Value.Length;

            // Resetting to the default first means an unknown type, or a vector too short for its
            // type, publishes the default rather than the previous frame's header.
            m_macHeaderVectorString.Value = m_macHeaderVectorString.DefaultValue;

            switch (fType)
            {
                case 0:    //Management Frame
                    // Requires 24 bytes because the last field used starts at 22 and spans 2
                    // bytes.
                    if (vectLen >= 24)
                        m_macHeaderVectorString.Value = ("\"" + GetStringFromByteStream(m_macHeaderVector.Value, 0, 2, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 2, 2, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 4, 6, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 10, 6, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 16, 6, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 22, 2, byteRev: false) + "\"" + "," + "\"\"");
                    break;
                case 1:    //Control Frame
                    switch (fSubType)
                    {
                        case 12: //CTsToSelf
                        case 13: //Cts/Ack
                            // CTS and ACK frames carry only three fields, needing 4 + 6 = 10
                            // bytes, and the remaining four fields are empty.
                            if (vectLen >= 10)
                                m_macHeaderVectorString.Value = ("\"" + GetStringFromByteStream(m_macHeaderVector.Value, 0, 2, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 2, 2, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 4, 6, byteRev: true) + "\",\"\",\"\",\"\",\"\"");
                            break;
                        default:
                            // Other control frames add a second address and need 10 + 6 = 16
                            // bytes.
                            if (vectLen >= 16)
                                m_macHeaderVectorString.Value = ("\"" + GetStringFromByteStream(m_macHeaderVector.Value, 0, 2, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 2, 2, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 4, 6, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 10, 6, byteRev: true) + "\",\"\",\"\",\"\"");
                            break;
                    }
                    break;
                case 2:    //Data Frame
                    // Only when both ToDS and FromDS are set does a data frame carry the fourth
                    // address at offset 24, needing 30 bytes.
                    if ((toDs == 1) && (fromDs == 1))
                    {
                        if (vectLen >= 30)
                            m_macHeaderVectorString.Value = ("\"" + GetStringFromByteStream(m_macHeaderVector.Value, 0, 2, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 2, 2, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 4, 6, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 10, 6, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 16, 6, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 22, 2, byteRev: false) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 24, 6, byteRev: true) + "\"");
                    }
                    else
                    {
                        if (vectLen >= 24)
                            m_macHeaderVectorString.Value = ("\"" + GetStringFromByteStream(m_macHeaderVector.Value, 0, 2, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 2, 2, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 4, 6, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 10, 6, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 16, 6, byteRev: true) + "\"" + "," + "\"" + GetStringFromByteStream(m_macHeaderVector.Value, 22, 2, byteRev: false) + "\"" + "," + "\"\"");
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Mirrors the low 8 bits by swapping adjacent bits, then bit pairs, then nibbles. For
        /// example, 0x01 becomes 0x80 and 0x0C becomes 0x30. The masks drop any bits above bit 7.
        /// </summary>
        private int ReverseByte(int val)
        {
            val = ((val & 0xaa) >> 1) | ((val & 0x55) << 1);
            val = ((val & 0xcc) >> 2) | ((val & 0x33) << 2);
            val = ((val & 0xf0) >> 4) | ((val & 0x0f) << 4);
            return val;
        }

        /// <summary>
        /// Formats `len` values starting at `start` as two-digit uppercase hex, bit-reversing each
        /// byte the same way as `ReverseByte`. A value of -999 becomes "-". When `byteRev` is true
        /// the bytes are appended in order, and when it is false each byte is prepended, so the
        /// byte order comes out reversed.
        /// </summary>
        private string GetStringFromByteStream(SAListValue<float> fList, int start, int len, bool byteRev = true)
        {
            string strTemp = "";
            for (int i = 0; i < len; i++)
            {
                // The float is truncated to an int before the -999 check and the bit operations.
                int byteInt = (int)fList[i + start];
                if (byteInt == -999)
                {
                    if (byteRev)
                    {
                        strTemp += "-";
                    }
                    else
                    {
                        strTemp = "-" + strTemp;
                    }
                }
                else
                {
                    byteInt = ((byteInt & 0xaa) >> 1) | ((byteInt & 0x55) << 1);
                    byteInt = ((byteInt & 0xcc) >> 2) | ((byteInt & 0x33) << 2);
                    byteInt = ((byteInt & 0xf0) >> 4) | ((byteInt & 0x0f) << 4);

                    if (byteRev)
                    {
                        // For example, values 0x01 and 0x80 become "8001" here. With `byteRev`
                        // false the same values become "0180".
                        strTemp += byteInt.ToString("X2");
                    }
                    else
                    {
                        strTemp = byteInt.ToString("X2") + strTemp;
                    }
                }
            }
            return strTemp;
        }

        /// <summary>
        /// Same as the overload below, with -999 as the value published when the source array is
        /// empty.
        /// </summary>
        private void GetArrayFromMac(ArraySegmentEx<float> macArray, ArraySegmentEx<float> measAray, SAListParameter<float> listParam)
        {
            GetArrayFromMac(macArray, measAray, listParam, -999);
        }

        /// <summary>
        /// Copies a measurement array into a reusable buffer, resizing it only on a length change,
        /// and publishes the copy to `listParam`. A null or empty source instead publishes a single
        /// `invalidValue`.
        /// </summary>
        private void GetArrayFromMac(ArraySegmentEx<float> macArray, ArraySegmentEx<float> measAray, SAListParameter<float> listParam, float invalidValue)
        {
            int resultLen = 0;
            if ((macArray != null) && (macArray.Length != 0))
            {
                resultLen = macArray.Length;
                if (measAray.Length != resultLen)
                {
                    measAray.Resize(resultLen);
                }
                listParam.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.CopyAndGetSAListValue<float, float>(macArray, measAray);
            }
            else
            {
                listParam.Value = new SAListValue<float>(new float[] { invalidValue });
            }
        }

        /// <summary>
        /// Publishes the SEM spectrum shifted so its highest point sits at 0. For example, -20, -5
        /// and -30 become -15, 0 and -25.
        /// </summary>
        private void CalculateRelativeSemSpectrum()
        {
            // Keeps the normalized buffer the same length as the source so the loop below covers
            // every point.
            if (m_semSpectrumVCopy.Length != m_semSpectrumNormalizedVCopy.Length)
            {
                m_semSpectrumNormalizedVCopy.Resize(m_semSpectrumVCopy.Length);
            }

            // The search starts at -999, so a spectrum whose values are all below -999 is shifted
            // by -999 instead of by its own peak.
            float maxVal = -999f;
            foreach (float value in m_semSpectrumVCopy)
            {
                if (value > maxVal)
                    maxVal = value;
            }

            for (int i = 0; i < m_semSpectrumNormalizedVCopy.Length; i++)
            {
                m_semSpectrumNormalizedVCopy[i] = m_semSpectrumVCopy[i] - maxVal;
            }

            m_fftSemSpectrumNormalized.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue<float>(
                m_semSpectrumNormalizedVCopy);
        }
        #endregion

        #region Methods to get Meas. Results
        /// <summary>
        /// Event handler that rebuilds the IQ polar trace. It uses DSSS data for 802.11b and OFDM
        /// data otherwise, copies the data into `m_iqPolarVCopy`, optionally rotates it and then
        /// publishes it. With no data it publishes a single -999 I/Q pair.
        /// </summary>
        void DisplayChanged(object sender, EventArgs e)
        {
            if ((WLANRadioStandard)m_radioStd.Value == WLANRadioStandard.Radio80211b)
            {
                if ((m_macMeas.DsssEvmMeasuredDataV != null) && (m_macMeas.DsssEvmMeasuredDataV.Length != 0))
                {
                    int resultLen = m_macMeas.DsssEvmMeasuredDataV.Length;
                    if (m_iqPolarVCopy.Length != resultLen)
                    {
                        m_iqPolarVCopy.Resize(resultLen);
                    }
                    m_macMeas.DsssEvmMeasuredDataV.CopyTo(m_iqPolarVCopy);

                    // Full degree rotation view
                    if (m_degreeRotationState.Value)
                    {
                        CalculateFullTrace(m_iqPolarVCopy);
                    }
                    //11b IQ View doesn't have DC points to reset

                    m_iqPolarV.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue<float>(m_iqPolarVCopy);
                }
                else
                {
                    m_iqPolarV.Value = new SAListValue<float>(new float[] { -999, -999 });
                }
            }
            else
            {
                if ((m_macMeas.OfdmEvmMeasuredDataV != null) && (m_macMeas.OfdmEvmMeasuredDataV.Length != 0))
                {
                    int resultLen = m_macMeas.OfdmEvmMeasuredDataV.Length;
                    if (m_iqPolarVCopy.Length != resultLen)
                    {
                        m_iqPolarVCopy.Resize(resultLen);
                    }
                    m_macMeas.OfdmEvmMeasuredDataV.CopyTo(m_iqPolarVCopy);
                    // DC points are removed from the unrotated copy, before `CalculateFullTrace`
                    // runs.
                    RemoveDcPoints(m_iqPolarVCopy, false);

                    // Full degree rotation view                 
                    if (m_degreeRotationState.Value)
                    {
                        CalculateFullTrace(m_iqPolarVCopy);
                    }

                    m_iqPolarV.Value = BriroDor.Instrument.Shared.Utils.ListValueUtil.GetSAListValue<float>(m_iqPolarVCopy);

                    // Guards the division. For example, 1040 floats with a result length of 10
                    // give 1040 / 2 / 10 = 52 carriers.
                    if (m_acturalResultLen.Value != 0)
                    {
                        m_acturalCarriewNum.Value = resultLen / 2 / m_acturalResultLen.Value;
                    }
                }
                else
                {
                    m_iqPolarV.Value = new SAListValue<float>(new float[] { -999, -999 });
                }

            }
        }

        /// <summary>
        /// Rotates each interleaved (I, Q) pair in place by the angle derived from
        /// `m_degreeRotation`. At 90 degrees, cos is 0 and sin is 1, so (1, 0) becomes (0, 1). An
        /// odd trailing float is left untouched.
        /// </summary>
        protected void CalculateFullTrace(ArraySegmentEx<float> iqArray)
        {
            double cosAngle = Math.Cos(Math.PI / (180 / m_degreeRotation.Value));
            double sinAngle = Math.Sin(Math.PI / (180 / m_degreeRotation.Value));

            int traceLen = iqArray.Length / 2;
            for (int i = 0; i < traceLen; i++)
            {
                float iPoint = iqArray[2 * i];
                float qPoint = iqArray[2 * i + 1];
                iqArray[2 * i] = (float)(cosAngle * iPoint - sinAngle * qPoint);
                iqArray[2 * i + 1] = (float)(sinAngle * iPoint + cosAngle * qPoint);
            }
        }

        // For callers that keep no full-trace copies; only the OFDM path (is11bg false) runs without them.
        protected void CalculateIQTrace(ArraySegmentEx<float> iqArray, bool is11bg, ArraySegmentEx<float> iVCopy, ArraySegmentEx<float> qVCopy)
        {
            CalculateIQTrace(iqArray, is11bg, iVCopy, qVCopy, null, null);
        }

        protected void CalculateIQTrace(ArraySegmentEx<float> iqArray, bool is11bg, ArraySegmentEx<float> iVCopy, ArraySegmentEx<float> qVCopy, ArraySegmentEx<float> iFullVCopy, ArraySegmentEx<float> qFullVCopy)
        {
            IIntParameter numPj = m_data.SafeGet<IIntParameter>(NameStrings.ViewIQPoints);
            IIntParameter pjIndex = m_data.SafeGet<IIntParameter>(NameStrings.ViewIQPointsOffset);

            if (is11bg)
            {
                int resultDataLen = numPj.Value * 2;  // Times 2 for I & Q Points
                int resultDataOffset = pjIndex.Value * 2;  // Times 2 for I & Q Points
                int traceLength = iqArray.Length;  // Times 2 for I & Q Points

                // Clamps the window to the data that remains. With 100 points at offset 950 on a
                // 2000-float trace, the offset is 1900 and only 100 floats, or 50 points, are
                // taken.
                if (resultDataLen > traceLength - resultDataOffset)
                {
                    resultDataLen = traceLength - resultDataOffset;
                    // An offset at or past the end yields an empty window instead of a negative
                    // length.
                    if (resultDataLen <= 0)
                    {
                        resultDataLen = 0;
                    }
                }
                int xSampLen = resultDataLen / 2;
                iVCopy.Resize(xSampLen);
                qVCopy.Resize(xSampLen);

                for (int i = 0; i < xSampLen; i++)
                {
                    iVCopy[i] = iqArray[resultDataOffset + i * 2];
                    qVCopy[i] = iqArray[resultDataOffset + i * 2 + 1];
                }

                // The full-trace copies are rebuilt from the whole array, whatever the window is.
                iFullVCopy.Resize(traceLength / 2);
                qFullVCopy.Resize(traceLength / 2);
                for (int i = 0; i < traceLength / 2; i++)
                {
                    iFullVCopy[i] = iqArray[i * 2];
                    qFullVCopy[i] = iqArray[i * 2 + 1];
                }
            }
            else
            {
                int subcarrierNum = 0;
                int distributedSubcarNum = 0;

                WLANRadioStandard currentRadioStd = (WLANRadioStandard)m_radioStd.Value;
                switch (currentRadioStd)
                {
                    case WLANRadioStandard.Radio80211ah_1:
                        subcarrierNum = 2;
                        break;
                    case WLANRadioStandard.Radio80211g:
                    case WLANRadioStandard.RadioStdNone:
                    default:
                        // Any standard without its own case falls through to 4.
                        subcarrierNum = 4; // Subcarrier number for OFDM normal subcarrier
                        break;
                    case WLANRadioStandard.Radio80211n:
                    case WLANRadioStandard.Radio80211n_40:
                        // Standard 40DL or MCS 32 doubles the count from 6 to 8.
                        if ((Ofdm11nStd)m_ofdm11NStd.Value == Ofdm11nStd.Std80211n40DL || m_mcsIndex.Value == 32)
                        {
                            subcarrierNum = 8;
                        }
                        else
                        {
                            subcarrierNum = 6;
                        }
                        break;
                    case WLANRadioStandard.Radio80211ah:
                        if ((SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd4M_D1M
                            || (SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd4M_D2M)
                        {
                            subcarrierNum = 8;  // Subcarrier number of Normal subcarrier 11ah, 4Mhz bandwidth
                        }
                        else
                        {
                            subcarrierNum = 6; // Subcarrier number of Normal subcarrier 11ah, 2Mhz bandwidth
                        }
                        break;
                    case WLANRadioStandard.Radio80211ac:
                    case WLANRadioStandard.Radio80211p:
                        if ((Ofdm11nStd)m_ofdm11NStd.Value == Ofdm11nStd.Std80211ac80DL)
                        {
                            subcarrierNum = 16;  // Subcarrier number of Normal subcarrier 11ac 80Mhz bandwidth
                        }
                        else
                        {
                            subcarrierNum = 8;  // Subcarrier number of Normal subcarrier
                        }
                        break;
                    case WLANRadioStandard.Radio80211ah_8:
                        if ((SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd8M_D1M
                            || (SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd8M_D2M)
                            subcarrierNum = 16; // Subcarrier number of Normal subcarrier 11ah, 8Mhz bandwidth
                        else
                            subcarrierNum = 8;
                        break;
                    case WLANRadioStandard.Radio80211ac_160:
                        if ((Ofdm11nStd)m_ofdm11NStd.Value == Ofdm11nStd.Std80211ac160DL)
                        {
                            subcarrierNum = 32;  // Subcarrier number of Normal subcarrier 11ac 160Mhz bandwidth
                        }
                        else
                        {
                            subcarrierNum = 16;  // Subcarrier number of Normal subcarrier
                        }
                        break;
                    case WLANRadioStandard.Radio80211ah_16:
                        if ((SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd16M_D1M
                        || (SubCarStd11ah)m_subCarrierStd11ah.Value == SubCarStd11ah.SubcarStd16M_D2M)
                            subcarrierNum = 32; // Subcarrier number of Normal subcarrier 11ah, 16Mhz bandwidth
                        else
                            subcarrierNum = 16;
                        break;
                }

                // `PILOT` steps by the per-standard count, `SINGLE` by one subcarrier, and any
                // other type by every subcarrier in the symbol.
                if ((SubCarrier)m_sucCarrierType.Value == SubCarrier.PILOT)
                {
                    distributedSubcarNum = subcarrierNum;
                }
                else if ((SubCarrier)m_sucCarrierType.Value == SubCarrier.SINGLE)
                {
                    distributedSubcarNum = 1;
                }
                else
                {
                    distributedSubcarNum = m_totalSubCarrierNum.Value;
                }

                // For example, with 802.11g pilots (4 per point), 10 points and offset 3, this
                // gives 80 floats, or 40 I/Q pairs, starting at index 24.
                int resultDataLen = 2 * numPj.Value * distributedSubcarNum;  // Times 2 for I & Q Points
                int resultDataOffset = 2 * pjIndex.Value * distributedSubcarNum;  // Times 2 for I & Q Points
                int traceLength = iqArray.Length;  // Times 2 for I & Q Points

                if (resultDataLen > traceLength - resultDataOffset)
                {
                    resultDataLen = traceLength - resultDataOffset;
                    if (resultDataLen <= 0)
                    {
                        resultDataLen = 0;
                    }
                }
                int xSampLen = resultDataLen / 2;
                iVCopy.Resize(xSampLen);
                qVCopy.Resize(xSampLen);
                for (int i = 0; i < xSampLen; i++)
                {
                    iVCopy[i] = iqArray[resultDataOffset + i * 2];
                    qVCopy[i] = iqArray[resultDataOffset + i * 2 + 1];
                }
            }
        }

        /// <summary>
        /// Overwrites the DC subcarrier entries in every result block. Non-reference traces get NaN
        /// in both slots, and reference traces get 1 and 0. Each block is `totalSubcarrier * 2`
        /// floats. For example, with 64 subcarriers, block 1 and DC index 0, the writes land at 128
        /// + 63 = 191 and 192.
        /// </summary>
        private void ResetDC(ArraySegmentEx<float> array, bool isRef, int[] dcArray)
        {
            int iqArrayLen = array.Length;
            int totalSubcarrier = m_totalSubCarrierNum.Value;
            int acturalResultLen = m_acturalResultLen.Value;
            // Returns without change if the array holds fewer floats than the expected blocks
            // times subcarriers times 2.
            if (iqArrayLen < acturalResultLen * totalSubcarrier * 2)
            {
                return;
            }

            for (int i = 0; i < acturalResultLen; i++)
            {
                for (int j = 0; j < dcArray.Length; j++)
                {
                    int dcSubcarrierIndex = dcArray[j];
                    if (!isRef)
                    {
                        array[i * totalSubcarrier * 2 + (totalSubcarrier - 1) + 2 * dcSubcarrierIndex] = float.NaN;
                        array[i * totalSubcarrier * 2 + (totalSubcarrier - 1) + 2 * dcSubcarrierIndex + 1] = float.NaN;
                    }
                    else
                    {
                        array[i * totalSubcarrier * 2 + (totalSubcarrier - 1) + 2 * dcSubcarrierIndex] = 1;
                        array[i * totalSubcarrier * 2 + (totalSubcarrier - 1) + 2 * dcSubcarrierIndex + 1] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// In agent mode, all points will be set zero when the average count = 0 
        /// because all values in measurement array will be initialized to zero at the beginning.
        /// In order to show in the GUI, the zero value should be set to NaN.
        /// </summary>
        /// <param name="array">IQ trace</param>
        private void ResetZeroPoints(ArraySegmentEx<float> array)
        {
            // Uses the same length guard as `ResetDC`, but then scans the whole array rather than
            // only the expected blocks.
            int iqArrayLen = array.Length;
            int totalSubcarrier = m_totalSubCarrierNum.Value;
            int acturalResultLen = m_acturalResultLen.Value;
            if (iqArrayLen < acturalResultLen * totalSubcarrier * 2)
            {
                return;
            }

            for (int i = 0; i < array.Length; i++)
            {
                // Only 0 and -0 satisfy this test. NaN compares false, so existing NaN entries
                // stay as they are.
                if (Math.Abs(array[i]) <= 0)
                {
                    array[i] = float.NaN;
                }
            }
        }
        #endregion
    }
}
