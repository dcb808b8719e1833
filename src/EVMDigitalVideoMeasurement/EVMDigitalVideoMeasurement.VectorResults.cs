/*
 * Turns one demodulated capture into result vectors and scalars: channel power from the raw IQ
 * samples, the constellation split by carrier type, a rolling MER-versus-time history with a log
 * file and optional raw-data captures, elapsed-run counters, and per-carrier magnitude, phase,
 * equalizer, impulse-response, spectrum, group-delay and peak-EVM results. The methods share state
 * held in fields: buffers copied from m_macMeas, the interleaved I/Q arrays m_DvbMeasuredV and
 * m_DvbReferenceV, the MER history arrays and counters, and the run start time m_dateTime.
 * CalcTotalTime is called both after each MER point and from the timer handler, and the timer
 * handler runs it before WriteMERLogTail so the log tail prints the final elapsed time.
 */
namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    using Agilent.Common.MemoryManager;
    using BriroDor.Application;
    using BriroDor.Dsp;
    using BriroDor.Instrument.Shared.Utils;
    using BriroDor.MacUtilities;
    using BriroDor.Physics;
    using BriroDor.PlatformDatabase;
    using BriroDor.Serialize;
    using BriroDor.Types;
    using Keysight.SA.Data;
    using Microsoft.Win32;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;


    public partial class EVMDigitalVideoMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        #region private method

        /// <summary>
        /// Sets each running accumulator listed here back to zero, so any averaging that reads them
        /// afterwards starts over from no history.
        /// </summary>
        private void ClearAverage()
        {
            powerSumAvg = 0;
            EVMAvg_tmp = 0;
            PJAvg_tmp = 0;
            FreqErrAvg_tmp = 0;
            ClockErrAvg_tmp = 0;
            MagErrAvg_tmp = 0;
            PhaseErrAvg_tmp = 0;
            QEAvg_tmp = 0;
            AIAvg_tmp = 0;
            SNRAvg_tmp = 0;
            AIdBAvg_tmp = 0;
            CSAvg_tmp = 0;
            TPSPowerRatioAvg_tmp = 0;
            DataPowerRatio_tmp = 0;
            MERvsDataAvg_tmp = 0;
            MERvsPilotAvg_tmp = 0;
            MERvsTPSAvg_tmp = 0;
            EVMvsDataAvg_tmp = 0;
            EVMvsPilotAvg_tmp = 0;
            EVMvsTPSAvg_tmp = 0;
        }
        /// <summary>
        /// Copies the raw IQ capture, may dump it to a text file, computes channel power, then
        /// sorts the measured constellation points into data, pilot and TPS sets and publishes each
        /// set as a trace vector.
        /// </summary>
        private void CalcResultsIqMeasVec()
        {
            if ( m_macMeas.IqRawDataVr != null)
            {
                // Refreshes the local raw IQ buffer only when the demodulator produced one;
                // otherwise the previous m_IqRawData is reused below.
                m_IqRawDataVector.Value = ListValueUtil.CopyAndGetSAListValue( m_macMeas.IqRawDataVr, m_IqRawData );
            }

            bool isSaveRawData = DataDictionary.SafeGet<IBooleanParameter>("NeedSaveRawData").Value;
            double rawDataMerLimit = DataDictionary.SafeGet<IDoubleParameter>("MERDiffLimit").Value;
            // The dump happens only when saving is enabled and the averaged MER has fallen since
            // the previous value by more than the limit, e.g. previous 32 dB, current 29 dB, limit
            // 2 dB gives 3 > 2, so the file is written.
            if ( ( isSaveRawData == true ) && ( ( DataDictionary.SafeGet<IDoubleParameter>("dvbMERNAvg").PreviousValue - DataDictionary.SafeGet<IDoubleParameter>("dvbMERNAvg").Value) > rawDataMerLimit ) )
            {
                try
                {
                    // Naming by hour, minute and second means two dumps within the same second
                    // reuse one name.
                    string file = "C:\\DVBrawdata_" + DateTime.Now.Hour + "-" + DateTime.Now.Minute + "-" + DateTime.Now.Second + ".txt";
                    StreamWriter sw = File.CreateText(file);
                    // The file begins with the sample interval (one over the sampling frequency),
                    // followed by every raw value, each preceded by a space.
                    sw.Write(1.0 / m_SamplingFrequency.Value);
                    for (int i = 0; i < m_IqRawData.Length; i++)
                    {
                        sw.Write(' ');
                        sw.Write(m_IqRawData[i]);
                    }
                    sw.Close();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }

            //Channel power
            IDoubleParameter channelPower = DataDictionary.SafeGet<IDoubleParameter>("ChannelPowerNAvg");
            double flatPower = 0;
            // The raw buffer is interleaved I,Q pairs; the bound Length - 1 skips a trailing
            // unpaired value when the length is odd.
            for (int i = 0; i < m_IqRawData.Length - 1; i += 2)
            {
                flatPower += m_IqRawData[i] * m_IqRawData[i] + m_IqRawData[i + 1] * m_IqRawData[i + 1];
            }
            // Mean of I²+Q² over the pairs, in dB, plus a fixed 10 dB offset; e.g. pairs (1,0) and
            // (0,1) give 2 / 2 = 1, so 0 dB + 10 = 10 dB.
            channelPower.Value = 10 * Math.Log10(flatPower/(m_IqRawData.Length/2)) + 10;
            // With the RF input and a user-defined external gain, the gain in dB is taken back out
            // of the reported power.
            if (DataDictionary.SafeGet<IEnumParameter>("Input Port").Value.Equals(SignalInput.RF))
            {
                if (DataDictionary.SafeGet<IEnumParameter>("ExternalGainValueSelection").Value.Equals(ExtGain.UserDefined))
                {
                    channelPower.Value -= DataDictionary.SafeGet<IRelativeAmplitudeParameter>("ExtGainPreampDb").Value;
                }
            }

            //Const Diagram
            if (iqChipsArray == null || iqChipsArray.Length != m_macMeas.DvbMeasuredV.Length)
                iqChipsArray.Resize(m_macMeas.DvbMeasuredV.Length);

            // iqChipsArray receives the whole measured vector and is published unchanged as the
            // full constellation trace.
            m_macMeas.DvbMeasuredV.CopyTo(iqChipsArray);

            int numDemodSymbols = DataDictionary.SafeGet<IIntParameter>("NumDemodSymbols").Value;
            if (iqDataArraytmp == null || iqDataArraytmp.Length != m_DvbMeasuredV.Length / (numDemodSymbols))
                iqDataArraytmp.Resize(IQ_8K_50SYMBOL_CARRIER_NUM);

            if (iqPilotArraytmp == null || iqPilotArraytmp.Length != IQ_8K_50SYMBOL_PILOT_NUM)
                iqPilotArraytmp.Resize(IQ_8K_50SYMBOL_PILOT_NUM);

            if (iqTPSArraytmp == null || iqTPSArraytmp.Length != IQ_8K_50SYMBOL_TPS_NUM)
                iqTPSArraytmp.Resize(IQ_8K_50SYMBOL_TPS_NUM);
            if (m_DvbMeasuredV != null)
            {
                int fftSize = (int)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value;
                // Number of carriers per symbol; for an FFT size of 8192 this is 8192 * 213 / 256
                // + 1 = 6817.
                int carrOffset = fftSize * 213 / 256 + 1;

                int idx;
                int idxmax;
                int idxstart = DataDictionary.SafeGet<IIntParameter>("StartCarrNum").Value;
                int idxstop = DataDictionary.SafeGet<IIntParameter>("StopCarrNum").Value;
                // These counters count floats, not points, so each stored I/Q point adds 2 to its
                // counter.
                m_DataIndex = 0; m_PilotIndex = 0; m_TPSIndex = 0;

                // idx walks the selected carriers in interleaved units (two floats per carrier),
                // e.g. start 10 and stop 12 visit idx 20, 22 and 24.
                for (idx = idxstart * 2; idx <= idxstop * 2; idx += 2)
                {
                    idxmax = idx;
                    // The inner walk visits the same carrier in each following symbol, stepping
                    // one symbol of interleaved data (carrOffset * 2 floats) at a time until the
                    // measured vector ends.
                    while (idxmax < m_DvbMeasuredV.Length)
                    {
                        if (m_DvbReferenceV[idxmax + 1] == 0f)//data carrier check
                        {
                            if (Math.Abs(m_DvbReferenceV[idxmax]) == 1)//TPS check
                            {
                                iqTPSArraytmp[m_TPSIndex++] = m_DvbMeasuredV[idxmax];
                                iqTPSArraytmp[m_TPSIndex++] = m_DvbMeasuredV[idxmax + 1];
                            }
                            else
                            {
                                iqPilotArraytmp[m_PilotIndex++] = m_DvbMeasuredV[idxmax];
                                iqPilotArraytmp[m_PilotIndex++] = m_DvbMeasuredV[idxmax + 1];
                            }
                        }
                        else
                        {
                            iqDataArraytmp[m_DataIndex++] = m_DvbMeasuredV[idxmax];
                            iqDataArraytmp[m_DataIndex++] = m_DvbMeasuredV[idxmax + 1];
                        }
                        idxmax += carrOffset * 2;
                    }
                }
                // When the three counts together reach the short-array cap, the data count is cut
                // back so that data plus pilot plus TPS ends up 100 below that cap.
                if (m_DataIndex + m_PilotIndex + m_TPSIndex >= IQ_SHORTARRAY_MAX)
                {
                    m_DataIndex = IQ_SHORTARRAY_MAX - m_PilotIndex - m_TPSIndex - 100;
                }

                // A set is copied into its published array only when non-empty and within its
                // scratch capacity; otherwise the published array keeps its earlier contents.
                if (m_DataIndex != 0 && m_DataIndex <= IQ_8K_50SYMBOL_CARRIER_NUM)
                {
                    if (iqDataArray == null || iqDataArray.Length != m_DataIndex)
                        iqDataArray.Resize(m_DataIndex);

                    iqDataArraytmp.CopyTo(iqDataArray, 0, 0, m_DataIndex, true);
                }
                if (m_PilotIndex != 0 && m_PilotIndex <= IQ_8K_50SYMBOL_PILOT_NUM)
                {
                    if (iqPilotArray == null || iqPilotArray.Length != m_PilotIndex)
                        iqPilotArray.Resize(m_PilotIndex);

                    iqPilotArraytmp.CopyTo(iqPilotArray, 0, 0, m_PilotIndex, true);
                }
                if (m_TPSIndex != 0 && m_TPSIndex <= IQ_8K_50SYMBOL_TPS_NUM)
                {
                    if (iqTPSArray == null || iqTPSArray.Length != m_TPSIndex)
                        iqTPSArray.Resize(m_TPSIndex);

                    iqTPSArraytmp.CopyTo(iqTPSArray, 0, 0, m_TPSIndex, true);
                }

                // The four traces are refreshed together, so the full constellation and its data,
                // pilot and TPS subsets come from the same capture.
                m_IqTraceVector.Value = ListValueUtil.GetSAListValue(iqChipsArray);

                m_IqDataTraceVector.Value = ListValueUtil.GetSAListValue(iqDataArray);
                m_IqPilotTraceVector.Value = ListValueUtil.GetSAListValue(iqPilotArray);
                m_IqTPSTraceVector.Value = ListValueUtil.GetSAListValue(iqTPSArray);
            }
        }
        private void CalcMERvsTime()
        {
            // more than defined points, storage is cyclic
            if (m_MERTotalNum.Value >= m_MERTotalPointsSetup.Value)
            {
                // With a capacity of 3 and 3 stored points, entries 1 and 2 move to 0 and 1, the
                // count drops to 2, and the new point is written at index 2, dropping the oldest.
                for (int i = 0; i < m_MERTotalNum.Value - 1; i++)
                {
                    m_MERXTimeArray[i] = m_MERXTimeArray[i + 1];
                    m_MERvsTimeV[i] = m_MERvsTimeV[i + 1];
                }
                m_MERTotalNum.Value = m_MERTotalPointsSetup.Value - 1;
            }
            DateTime thisCalcTime = DateTime.Now;

            // The value logged is the averaged MER as it stands now, so this method is expected to
            // run after that result has been updated.
            double MERvsTimeValue = DataDictionary.SafeGet<IDoubleParameter>("dvbMERNAvg").Value;

            // save results to  DB
            m_MERXTimeArray[m_MERTotalNum.Value] = GetTimeInt(thisCalcTime);
            m_MERvsTimeV[m_MERTotalNum.Value] = (float)MERvsTimeValue;
            // m_MERTotalNum is the number held in the rolling window, while m_MERTotalPoints keeps
            // counting every point of the run and is what the log tail reports.
            m_MERTotalNum.Value++; m_MERTotalPoints.Value++;
            if (MERvsTimeValue < DataDictionary.SafeGet<IDoubleParameter>("MERvsTimeLimit").Value)
            {
                m_MERFailedPoints.Value++;
            }

            // Each new point also refreshes the elapsed day/hour/minute/second counters against
            // the run start time.
            CalcTotalTime(thisCalcTime);

            StreamWriter sw = null;
            try
            {
                // Every point appends one tab-separated line to the MER log: timestamp and MER,
                // plus a raw-file path or a notice when a capture is involved.
                sw = File.AppendText( m_MERLogFile);
                if ( DataDictionary.SafeGet<IBooleanParameter>("MERLimitLineState").Value
                    && (MERvsTimeValue < DataDictionary.SafeGet<IDoubleParameter>("MERvsTimeLimit").Value) )
                {
                    // Captures are saved only while the running file index is below the configured
                    // maximum; the index is not reset here, so it limits captures per run of this
                    // object.
                    if ( m_rawDataFileIndex < DataDictionary.SafeGet<IIntParameter>("MaxRawDataFileNum").Value )
                    {
                        m_rawDataFileIndex++;
                        string fileExt = ".bin";
                        string fileFolder = "D:\\userdata\\DVB-TH\\rawdata";
                        // The name joins the running index with a two-digit hour, minute and
                        // second, e.g. index 3 at 09:05:07 gives data3_090507.bin.
                        string fileNameRaw = "data" + m_rawDataFileIndex.ToString() + "_" + DateTime.Now.Hour.ToString("D2") + DateTime.Now.Minute.ToString("D2") + DateTime.Now.Second.ToString("D2") + fileExt;
                        string fileFullPath = fileFolder + "\\" + fileNameRaw;
                        sw.WriteLine(DateTime.Now.ToString() + "\t" + MERvsTimeValue + "\t" + fileFullPath);

                        if (fileExt == ".bin")
                        {
                            // The current raw data is placed in the application's capture buffer
                            // first, so the IQ table read next reflects this measurement.
                            StoreRawdataToCaptureBuffer();
                            IIQCaptureApplication app = this.ParentApplication as IIQCaptureApplication;
                            Hashtable ht = new Hashtable();

                            // The spanned float data is flattened to a jagged array and bundled
                            // with acquisition points, IF bandwidth, sample interval and
                            // acquisition time in one table for the serializer.
                            SpannedArray<float> dataFloat = app.IQDataTable["DataFloat"] as SpannedArray<float>;
                            float[][] dataJagged = dataFloat.ToArray();
                            ht["DataFloat"] = dataJagged;
                            ht["ActualAcquisitionPoints"] = app.IQDataTable["ActualAcquisitionPoints"];
                            ht["ActualIFBW"] = app.IQDataTable["ActualIFBW"];
                            ht["SampleInterval"] = app.IQDataTable["SampleInterval"];
                            ht["ActualAcqTime"] = app.IQDataTable["ActualAcqTime"];

                            SA.Serialize.SerializeService.Save(ht, fileFullPath, FileType.STaWave);
                            ht.Clear();
                            ht = null;
                        }
                        else if (fileExt == ".txt")
                        {
                            StreamWriter file = File.CreateText(fileFullPath);
                            file.Write(1.0 / m_SamplingFrequency.Value);
                            for (int i = 0; i < m_IqRawData.Length; i++)
                            {
                                file.Write(' ');
                                file.Write(m_IqRawData[i]);
                            }
                            file.Close();
                        }
                        // An advisory message tells the user the file name and folder of the saved
                        // capture.
                        m_messageService.PostAdvisoryMsg("File <" + fileNameRaw + "> saved in " + fileFolder);
                    }
                    else
                    {
                        // Once the maximum is reached, failing points are still logged but carry a
                        // notice instead of a file path.
                        sw.WriteLine(DateTime.Now.ToString() + "\t" + MERvsTimeValue + "\tFile Number exceeds MaxRawDataFileSaved. Raw Data are not saved.");
                    }
                }
                else
                {
                    // Points at or above the limit, or any point when the limit line is off, are
                    // logged as timestamp and MER only.
                    sw.WriteLine(DateTime.Now.ToString() + "\t" + MERvsTimeValue);
                }
                sw.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                if (sw != null) sw.Close();
            }

            if (m_MERTotalNum.Value > 0)
            {
                m_MERvsTimeVector.Value = ListValueUtil.GetSAListValue(m_MERvsTimeV);
                m_MERXTimeVector.Value = ListValueUtil.GetSAListValue(m_MERXTimeArray);
            }
        }

        /// <summary>
        /// Splits the time since m_dateTime into day, hour, minute and second fields by subtracting
        /// each calendar field and borrowing from the next larger field when a difference is
        /// negative.
        /// </summary>
        private void CalcTotalTime(DateTime time)
        {
            //level-day
            if (time.Month != m_dateTime.Month)
            {
                // When the month differs from the start, m_dayRecord and m_dayCount follow the
                // distinct days seen, but the day total is then set from the difference of the two
                // calendar dates.
                if (m_dayRecord == 0)
                {
                    m_dayRecord = time.Day;
                    m_dayCount = 1;
                    m_MERTotalTime_D.Value += m_dayCount;
                }
                else if (m_dayRecord != time.Day)
                {
                    m_dayRecord = time.Day;
                    m_dayCount++;
                    m_MERTotalTime_D.Value += 1;
                }
                m_MERTotalTime_D.Value = (time.Date - m_dateTime.Date).Days;
            }
            else
            {
                // Within the same month the day total is the simple day-of-month difference,
                // before any borrow below.
                m_MERTotalTime_D.Value = time.Day - m_dateTime.Day;
            }

            //level-hour
            if (time.Hour - m_dateTime.Hour < 0)
            {
                // Borrow example: start 23:50:40, now 01:10:20 one day later gives D=1; hours -22
                // borrow to D=0, H=2; minutes -40 borrow to H=1, M=20; seconds -20 borrow to M=19,
                // S=40, i.e. 1:19:40.
                m_MERTotalTime_D.Value -= 1;
                m_MERTotalTime_H.Value = time.Hour - m_dateTime.Hour + 24;
            }
            else
            {
                m_MERTotalTime_H.Value = time.Hour - m_dateTime.Hour;
            }

            //level-minute
            if (time.Minute - m_dateTime.Minute < 0)
            {
                m_MERTotalTime_H.Value -= 1;
                m_MERTotalTime_M.Value = time.Minute - m_dateTime.Minute + 60;
            }
            else
            {
                m_MERTotalTime_M.Value = time.Minute - m_dateTime.Minute;
            }

            //level-second
            if (time.Second - m_dateTime.Second < 0)
            {
                m_MERTotalTime_M.Value -= 1;
                m_MERTotalTime_S.Value = time.Second - m_dateTime.Second + 60;
            }
            else
            {
                m_MERTotalTime_S.Value = time.Second - m_dateTime.Second;
            }
        }
        /// <summary>
        /// Appends a summary block to the MER log: elapsed time, total points, failed points and
        /// the failure percentage.
        /// </summary>
        private void WriteMERLogTail()
        {
            try
            {
                StreamWriter sw = File.AppendText(m_MERLogFile);

                sw.WriteLine("Total Time:\t" + m_MERTotalTime_D.FormattedValue + " " + m_MERTotalTime_H.FormattedValue +
                " " + m_MERTotalTime_M.FormattedValue + " " + m_MERTotalTime_S.FormattedValue);
                sw.WriteLine("Total Points:\t" + m_MERTotalPoints.FormattedValue);
                sw.WriteLine("Failed Points:\t" + m_MERFailedPoints.FormattedValue);
                // Failure percentage is 100 * failed / total, e.g. 3 failed of 12 points gives 25.
                sw.WriteLine("Failed Percentage (%):\t" + ((double)(100 * m_MERFailedPoints.Value) / m_MERTotalPoints.Value).ToString());
                sw.WriteLine("------------------------------");

                sw.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        /// <summary>
        /// Timer handler that ends a MER-versus-time run: it raises the overflow flag, takes the
        /// final elapsed time, writes the log tail and stops the timer, so it acts once per timer
        /// start.
        /// </summary>
        private void OnTick(Object sender, EventArgs e)
        {
            m_MEROverflowFlag.Value = true;

            // update total time
            this.CalcTotalTime(DateTime.Now);

            // write log tail
            this.WriteMERLogTail();

            // stop the timer
            timer_MER.Stop();
        }
        /// <summary>
        /// Packs a timestamp into one integer whose bit fields keep time order, used as the x value
        /// of the MER-versus-time trace.
        /// </summary>
        ulong GetTimeInt(DateTime time)
        {
            ulong year = (ulong)time.Year;
            ulong month = (ulong)time.Month;
            ulong day = (ulong)time.Day;
            ulong hour = (ulong)time.Hour;
            ulong minute = (ulong)time.Minute;
            ulong second = (ulong)time.Second;

            // Fields are second in bits 0-5, minute 6-11, hour 12-16, day 17-21, month 22-25 and
            // year from 26; e.g. minute 5 and second 30 contribute (5 << 6) | 30 = 350.
            return (year << 26) | (month << 22) | (day << 17) | (hour << 12) | (minute << 6) | second;
        }
        /// <summary>
        /// Derives per-carrier and per-symbol error vectors from the interleaved measured,
        /// reference, equalizer, impulse-response and spectrum buffers, then reduces them to RMS,
        /// peak and impairment figures.
        /// </summary>
        private void CalcResultsIQErr()
        {
            int fftSize = (int)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value;
            int numDemodSymbols = DataDictionary.SafeGet<IIntParameter>("NumDemodSymbols").Value;
            int ModeTimeSize = fftSize;
            int numCarriers = fftSize * 213 / 256 + 1;
            int ARB_freq = (int)DataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;
            // Bin width of the spectrum; with FFT size 8192 and 8 MHz radio bandwidth it is 0.25 *
            // 8e6 / 1792 ≈ 1116 Hz.
            double elemBW = 2048.0 / fftSize * ARB_freq / (256 * 7);
            int m_specLen;
            // The displayed spectrum spans 7.5 MHz for radio bandwidths up to 6 MHz and 10 MHz
            // above; at 1116 Hz bins the 10 MHz span is 8960 bins.
            if ((int)DataDictionary.SafeGet<IEnumParameter>("Radio BW").Value <= 6000000)
            {
                m_specLen = (int)(7.5e6 / elemBW);
            }
            else
            {
                m_specLen = (int)(10e6 / elemBW);
            }

            //  Scale error results
            if (m_DvbMeasuredVI == null || m_DvbMeasuredVI.Length != m_DvbMeasuredV.Length / 2)
            {
                // Per-point buffers hold one entry per I/Q pair of the measured vector, i.e. half
                // its float length.
                m_DvbMeasuredVI.Resize(m_DvbMeasuredV.Length / 2);
                m_DvbMeasuredVQ.Resize(m_DvbMeasuredV.Length / 2);
                m_DvbReferenceVI.Resize(m_DvbMeasuredV.Length / 2);
                m_DvbReferenceVQ.Resize(m_DvbMeasuredV.Length / 2);
                m_MagMeasuredV.Resize(m_DvbMeasuredV.Length / 2);
                m_MagReferenceV.Resize(m_DvbMeasuredV.Length / 2);
                m_PhaseMeasuredV.Resize(m_DvbMeasuredV.Length / 2);
                m_PhaseReferenceV.Resize(m_DvbMeasuredV.Length / 2);
            }
            // Group-delay vectors get numCarriers - 1 entries because each value describes a step
            // between carriers; impulse-response vectors get one entry per FFT bin.
            if (m_DvbMeasuredVI == null || m_DvbMeasuredVI.Length != numCarriers)
            {
                m_EVMvsCarrier.Resize(numCarriers);
                m_MERvsCarrier.Resize(numCarriers);
                m_MagErrV.Resize(numCarriers);
                m_PhaseErrV.Resize(numCarriers);
                m_DvbEQVI.Resize(numCarriers);
                m_DvbEQVQ.Resize(numCarriers);
                m_AmpvsFreqV.Resize(numCarriers);
                m_PhasevsFreqV.Resize(numCarriers);
                m_GDvsFreqV.Resize(numCarriers - 1);
                m_DvbIRVI.Resize(fftSize);
                m_DvbIRVQ.Resize(fftSize);
                m_AmpvsTimeV.Resize(fftSize);
                m_SpectrumV.Resize(m_specLen);

                m_MERvsCarrierOneSym.Resize(numCarriers);
                m_EVMvsCarrier_Avg.Resize(numCarriers);
                m_MERvsCarrier_Avg.Resize(numCarriers);
                m_MERvsCarrierOneSym_Avg.Resize(numCarriers);
                m_AmpvsFreqV_Avg.Resize(numCarriers);
                m_PhasevsFreqV_Avg.Resize(numCarriers);
                m_GDvsFreqV_Avg.Resize(numCarriers - 1);
                m_AmpvsTimeV_Avg.Resize(fftSize);
                m_SpectrumV_Avg.Resize(m_specLen);
                m_CurrentCFRTrace.Resize(numCarriers);
                m_PreviousCFRTrace.Resize(numCarriers);
            }

            // Splits interleaved I/Q into separate arrays and computes magnitude and phase in
            // degrees for both measured and reference points.
            for (int i = 0; i < m_DvbMeasuredV.Length / 2; i++)
            {
                m_DvbMeasuredVI[i] = m_DvbMeasuredV[2 * i];
                m_DvbMeasuredVQ[i] = m_DvbMeasuredV[2 * i + 1];
                m_DvbReferenceVI[i] = m_DvbReferenceV[2 * i];
                m_DvbReferenceVQ[i] = m_DvbReferenceV[2 * i + 1];
                double Mag = Math.Sqrt(m_DvbMeasuredVI[i] * m_DvbMeasuredVI[i] + m_DvbMeasuredVQ[i] * m_DvbMeasuredVQ[i]);
                m_MagMeasuredV[i] = (float)Mag;
                Mag = Math.Sqrt(m_DvbReferenceVI[i] * m_DvbReferenceVI[i] + m_DvbReferenceVQ[i] * m_DvbReferenceVQ[i]);
                m_MagReferenceV[i] = (float)Mag;
                double phase = Math.Atan2(m_DvbMeasuredVQ[i], m_DvbMeasuredVI[i]) * 180.0 / (float)Math.PI;
                m_PhaseMeasuredV[i] = (float)phase;
                phase = Math.Atan2(m_DvbReferenceVQ[i], m_DvbReferenceVI[i]) * 180.0 / (float)Math.PI;
                m_PhaseReferenceV[i] = (float)phase;
            }

            for (int i = 0; i < numCarriers; i++)
            {
                m_DvbEQVI[i] = m_DvbEQV[2 * i];
                m_DvbEQVQ[i] = m_DvbEQV[2 * i + 1];
                // Equalizer amplitude is the log of I²+Q² scaled by the power-conversion constant;
                // phase is its angle in degrees.
                double amp = Math.Log10(m_DvbEQVI[i] * m_DvbEQVI[i] + m_DvbEQVQ[i] * m_DvbEQVQ[i]);
                m_AmpvsFreqV[i] = VOLTS_SQ_TO_0DBM_FOR_50OHM * (float)amp;
                double phase = Math.Atan2(m_DvbEQVQ[i], m_DvbEQVI[i]) * 180.0 / Math.PI;
                m_PhasevsFreqV[i] = (float)phase;
            }

            for (int i = 0; i < fftSize; i++)
            {
                // Impulse response uses the same log-power scaling as the equalizer amplitude, for
                // each of the fftSize bins.
                double amp = Math.Log10(m_DvbIRV[2 * i] * m_DvbIRV[2 * i] + m_DvbIRV[2 * i + 1] * m_DvbIRV[2 * i + 1]);
                m_AmpvsTimeV[i] = VOLTS_SQ_TO_0DBM_FOR_50OHM * (float)amp;
            }

            // When the spectrum is shorter than the display span this step is skipped and
            // m_SpectrumV keeps its previous values.
            if (m_DvbSpectrumV.Length >= m_specLen)
            {
                // Takes the centred window: equal numbers of bins are dropped from each end, e.g.
                // 9000 bins with a 8960 span give gap 20.
                int gap = (m_DvbSpectrumV.Length - m_specLen) / 2;
                for (int i = 0; i < m_specLen; i++)
                {
                    m_SpectrumV[i] = VOLTS_SQ_TO_0DBM_FOR_50OHM * (float)Math.Log10(m_DvbSpectrumV[i + gap]) + VOLTS_SQ_TO_0DBM_FOR_50OHM;
                }
            }

            // compute mag & phase errors
            for (int ii = 0; ii < numCarriers; ii++)
            {
                // Both errors are reset per carrier before summing over symbols; points are stored
                // symbol by symbol, so carrier ii of symbol jj sits at jj * numCarriers + ii.
                m_MagErrV[ii] = 0f;
                m_PhaseErrV[ii] = 0f;

                for (int jj = 0; jj < numDemodSymbols; jj++)
                {
                    m_MagErrV[ii] += (float)Math.Abs(m_MagMeasuredV[jj * numCarriers + ii] - m_MagReferenceV[jj * numCarriers + ii]);
                    // A phase difference below -180° is wrapped by adding 360. Differences above
                    // +180° are wrapped by subtracting 360.
                    if ((m_PhaseMeasuredV[jj * numCarriers + ii] - m_PhaseReferenceV[jj * numCarriers + ii]) < -180f)
                    {
                        // Example of the wrap: measured 170° and reference -175° differ by 345°,
                        // which is above 180, so 345 - 360 = -15 and 15° is added.
                        m_PhaseErrV[ii] += (float)Math.Abs(m_PhaseMeasuredV[jj * numCarriers + ii] - m_PhaseReferenceV[jj * numCarriers + ii] + 360f);
                    }
                    else if ((m_PhaseMeasuredV[jj * numCarriers + ii] - m_PhaseReferenceV[jj * numCarriers + ii]) > 180f)
                    {
                        m_PhaseErrV[ii] += (float)Math.Abs(m_PhaseMeasuredV[jj * numCarriers + ii] - m_PhaseReferenceV[jj * numCarriers + ii] - 360f);
                    }
                    else
                    {
                        m_PhaseErrV[ii] += (float)Math.Abs(m_PhaseMeasuredV[jj * numCarriers + ii] - m_PhaseReferenceV[jj * numCarriers + ii]);
                    }
                }

                // Sums become means over the demodulated symbols, so each carrier holds its
                // average absolute error.
                m_MagErrV[ii] = m_MagErrV[ii] / numDemodSymbols; // average error at each subcarrier
                m_PhaseErrV[ii] = m_PhaseErrV[ii] / numDemodSymbols; // average error at each subcarrier
            }

            if (m_carrierspacing != 0)
            {
                // The aperture is a percentage of the carrier span rounded up and forced odd, e.g.
                // 1% of 6816 gives ceil(68.16) = 69, half-width 34.
                int apertureGD = (int)Math.Ceiling(m_apertureForGD.Value / 100 * (numCarriers - 1));
                if (apertureGD % 2 == 0)
                {
                    apertureGD++;
                }

                int apertHalfWidth = (apertureGD - 1) / 2;
                double tmpi = 0;
                double tmpj = 0;
                double gd = 0;
                for (int i = apertHalfWidth; i < numCarriers - 1 - apertHalfWidth; i++)
                {
                    tmpi = Math.Atan2(m_DvbEQVQ[i - apertHalfWidth], m_DvbEQVI[i - apertHalfWidth]) * 180.0 / Math.PI;//deal with phase delay
                    tmpj = Math.Atan2(m_DvbEQVQ[i + apertHalfWidth], m_DvbEQVI[i + apertHalfWidth]) * 180.0 / Math.PI;
                    // Phase change in cycles across the aperture, negated, divided by the carrier
                    // spacing and by the carrier steps spanned, times 1e9; with spacing in hertz
                    // this gives nanoseconds.
                    gd = ((-(tmpj - tmpi) / 360.0) * 1000000000) / m_carrierspacing / (apertureGD - 1);
                    m_GDvsFreqV[i] = (float)(gd);
                }

                // Edge entries that the centred aperture cannot reach copy the nearest computed
                // value at each end.
                for (int i = 0; i < apertHalfWidth; i++)
                {
                    m_GDvsFreqV[i] = m_GDvsFreqV[apertHalfWidth];
                    m_GDvsFreqV[numCarriers - 1 - 1 - i] = m_GDvsFreqV[numCarriers - 1 - 1 - apertHalfWidth];
                }
            }
            // EVM per carrier, then RMS and peak of magnitude and phase errors; the peak calls
            // also return the carrier index of the peak through ref.
            Calc_EVM(m_EVMvsCarrier, numCarriers, numDemodSymbols);

            m_MagErrRms = Calc_Rms(m_MagMeasuredV, m_MagReferenceV, numCarriers, true);
            m_MagErrPk = Calc_Pk(m_MagErrV, numCarriers, ref m_MagErrPkPos, true);

            m_PhaseErrRms = Calc_PhaseRms(m_PhaseMeasuredV, m_PhaseReferenceV, numCarriers);
            m_PhaseErrPk = Calc_Pk(m_PhaseErrV, numCarriers, ref m_PhaseErrPkPos, false);

            if (m_macMeas.DvbPeakEVMValuesV != null
                && m_macMeas.DvbPeakEVMCarrierValuesV != null
                && m_macMeas.DvbPeakEVMValuesV.Length != 0
                && m_macMeas.DvbPeakEVMCarrierValuesV.Length != 0)
            {
                // Peak EVM is the largest of the demodulator's peak values, and its carrier is
                // taken from the matching position of the carrier array.
                float[] tmpEVM_v = m_macMeas.DvbPeakEVMValuesV;
                float[] tmpEVM_p = m_macMeas.DvbPeakEVMCarrierValuesV;
                m_EVMpk = tmpEVM_v[0];
                m_EVMpkPos = (int)tmpEVM_p[0];
                for (int i = 1; i < tmpEVM_v.Length; i++)
                {
                    if (tmpEVM_v[i] > m_EVMpk)
                    {
                        m_EVMpk = tmpEVM_v[i];
                        m_EVMpkPos = (int)tmpEVM_p[i];
                    }
                }
                m_MERpkPos = m_EVMpkPos;
                // Peak MER follows from peak EVM in percent; e.g. 1% gives -20 * log10(0.01) = 40
                // dB, and it shares the EVM peak position.
                m_MERpk = -20 * Math.Log10(m_EVMpk / 100);
            }

            // Impairment figures are computed last, after the per-carrier vectors above have been
            // filled.
            Calc_Impairment( numCarriers );
        }
#endregion
    }
}
