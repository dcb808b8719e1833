/*
 * Keeps a rolling history of the averaged data MER for a DVB-T2 measurement and handles several
 * related control events. Each CalcMERvsTime call adds one timestamped point and drops the oldest
 * point once the configured capacity is full. It counts points below the limit, refreshes the
 * elapsed time since m_dateTime and appends a line to the MER log, saving the IQ capture as a raw
 * file when the limit line is on and the point fails. OnTick closes the run with a summary at the
 * end of the log. The remaining handlers cover profile and trigger resynchronisation, MAC
 * completion under m_lock, per-PLP MER accumulation, copying the MAC acquisition into the IQ
 * capture application, and reference trace copies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;
using System.Timers;

using Agilent.Common.MemoryManager;
using BriroDor.Application;

using BriroDor.Instrument;

using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.GpsaTypes;
using BriroDor.Dsp;
using BriroDor.Types;
using BriroDor.Physics;
using BriroDor.Serialize;
using BriroDor.Data;
using BriroDor.Instrument.Shared;
using BriroDor.Instrument.Shared.Utils;
using BriroDor.MAC;
using Keysight.SA.Data;
using Keysight.NativeMemory.Arrays;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    public partial class T2EVMMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        private static readonly float VOLTS_SQ_TO_0DBM_FOR_50OHM = 10f;

        /// <summary>
        /// Folder shared by CalcMERvsTime, which writes failing-point captures here, and
        /// DeleteRawDataFile, which removes every file directly inside it.
        /// </summary>
        private const string RawDataFolder = @"D:\userdata\DVB-T2\rawdata";

        /// <summary>
        /// Zeroes every running-average accumulator, including the per-section MER and EVM sums, so
        /// the next average starts from nothing.
        /// </summary>
        private void ClearAverage()
        {
            PowerAvg_tmp = 0;
            EVMAvg_tmp = 0;
            MagErrAvg_tmp = 0;
            PhaseErrAvg_tmp = 0;
            FreqErrAvg_tmp = 0;
            QEAvg_tmp = 0;
            AIAvg_tmp = 0;
            AIdBAvg_tmp = 0;

            DataMERAvg_tmp = 0;
            L1PreMERAvg_tmp = 0;
            L1PostMERAvg_tmp = 0;
            P2PilotMERAvg_tmp = 0;
            CPMERAvg_tmp = 0;
            SPMERAvg_tmp = 0;
            FCPMERAvg_tmp = 0;

            DataEVMAvg_tmp = 0;
            L1PreEVMAvg_tmp = 0;
            L1PostEVMAvg_tmp = 0;
            P2PilotEVMAvg_tmp = 0;
            CPEVMAvg_tmp = 0;
            SPEVMAvg_tmp = 0;
            FCPEVMAvg_tmp = 0;
        }

        private void CalcMERvsTime()
        {
            int index;

            // When the buffer is full, every entry is shifted one slot left, discarding the
            // oldest. The count is then set to capacity minus one so the new point lands in the
            // last slot. With a capacity of 100 and a count of 100, indices 1..99 move to 0..98
            // and the count becomes 99. The new point is written at 99 and the count returns to
            // 100.
            if (m_MERTotalNum.Value >= m_MERTotalPointsSetup.Value)
            {
                for (index = 0; index < m_MERTotalNum.Value - 1; index++)
                {
                    m_MERXTimeArray[index] = m_MERXTimeArray[index + 1];
                    m_MERvsTimeV[index] = m_MERvsTimeV[index + 1];
                }
                m_MERTotalNum.Value = m_MERTotalPointsSetup.Value - 1;
            }

            DateTime currentTime = DateTime.Now;

            // This one dictionary value is plotted, compared against the limit and written to the
            // log.
            double DataMERN_Avg = DataDictionary.SafeGet<IDoubleParameter>("DataMERNAvg").Value;
            
            // The timestamp is packed into an integer by GetTimeInt, so later points always get
            // larger values.
            m_MERXTimeArray[m_MERTotalNum.Value] = GetTimeInt(currentTime);
            m_MERvsTimeV[m_MERTotalNum.Value] = (float)DataMERN_Avg;
            ++m_MERTotalNum.Value;
            // m_MERTotalPoints keeps counting past the buffer capacity, unlike m_MERTotalNum.
            // WriteMERLogTail uses it for the failed percentage.
            ++m_MERTotalPoints.Value;

            // A point counts as failed whether or not the limit line is enabled. Saving raw data
            // below also requires MERLimitLineState.
            if (DataMERN_Avg < DataDictionary.SafeGet<IDoubleParameter>("MERvsTimeLimit").Value)
            {
                ++m_MERFailedPoints.Value;
            }

            // Elapsed time is refreshed on every point, so the log tail always reflects the latest
            // point.
            this.CalcTotalTime(currentTime);

            StreamWriter streamWriter = null;
            try
            {
                // AppendText creates the log file if it does not exist yet.
                streamWriter = File.AppendText(m_MERLogFile);

                if (DataDictionary.SafeGet<IBooleanParameter>("MERLimitLineState").Value
                    && (DataMERN_Avg < DataDictionary.SafeGet<IDoubleParameter>("MERvsTimeLimit").Value))
                {
                    // m_rawDataFileIndex caps how many raw files a run saves. It is incremented
                    // before naming, so the first file is data1_.
                    if (m_rawDataFileIndex < DataDictionary.SafeGet<IIntParameter>("MaxRawDataFileNum").Value)
                    {
                        m_rawDataFileIndex++;

                        string fileNameSuffix = ".bin";
                        string filePath = RawDataFolder;
                        // The clock is read again here rather than using currentTime. Index 3 at
                        // 14:05:09 gives "data3_140509.bin".
                        string fileNameFull = "data" + m_rawDataFileIndex.ToString() + "_" + DateTime.Now.Hour.ToString("D2") + DateTime.Now.Minute.ToString("D2") + DateTime.Now.Second.ToString("D2") + fileNameSuffix;
                        string fileNameAndPath = filePath + "\\" + fileNameFull;

                        //- update record file
                        streamWriter.WriteLine(DateTime.Now.ToString() + '\t' + DataMERN_Avg + '\t' + fileNameAndPath);

                        //- store raw data

                        if (fileNameSuffix == ".bin")
                        {
                            // This publishes the MAC acquisition table to the IQ capture
                            // application. When the data is complete, it also replaces the
                            // DataFloat entry with the native capture buffer, which the next lines
                            // read back as a SpannedArray.
                            this.StoreRawdataToCaptureBuffer();
                            IIQCaptureApplication iqCaptureApp = this.ParentApplication as IIQCaptureApplication;
                            Hashtable iqDataSet = new Hashtable();
                            SpannedArray<float> rawData = iqCaptureApp.IQDataTable["DataFloat"] as SpannedArray<float>;
                            // The samples are turned into managed float[][] so the Hashtable
                            // passed to SerializeService holds plain arrays.
                            float[][] senddata = rawData.ToArray();
                            iqDataSet["DataFloat"] = senddata;
                            iqDataSet["ActualAcquisitionPoints"] = iqCaptureApp.IQDataTable["ActualAcquisitionPoints"];
                            iqDataSet["ActualIFBW"] = iqCaptureApp.IQDataTable["ActualIFBW"];
                            iqDataSet["SampleInterval"] = iqCaptureApp.IQDataTable["SampleInterval"];
                            iqDataSet["ActualAcqTime"] = iqCaptureApp.IQDataTable["ActualAcqTime"];
                            // Only these five entries of the IQ table are saved to the binary
                            // file.
                            SerializeService.Save(iqDataSet, fileNameAndPath, FileType.BinaryFile);
                            iqDataSet.Clear();
                            iqDataSet = null;
                        }
                        else if (fileNameSuffix == ".txt")
                        {
                            // Text format: the sample period 1/fs comes first, then every raw
                            // sample, each preceded by a space.
                            StreamWriter streamWriter2 = File.CreateText(fileNameAndPath);
                            streamWriter2.Write(1 / (m_SamplingFrequency.Value));
                            for (int i = 0; i < (int)m_IqRawData.Length; i++)
                            {
                                streamWriter2.Write(' ');
                                streamWriter2.Write(m_IqRawData[i]);
                            }
                            streamWriter2.Close();
                        }

                        m_messageService.PostAdvisoryMsg("File <" + fileNameFull + "> saved in " + filePath);
                    }
                    else
                    {
                        // Once the file limit is reached, failing points are still logged but
                        // carry a note in place of a file path.
                        streamWriter.WriteLine(DateTime.Now.ToString() + '\t' + DataMERN_Avg + '\t' + "File Number exceeds MaxRawDataFileSaved. RawData are not saved.");
                    }

                }
                else
                {
                    // Passing points are logged as local time, a tab, then the MER value.
                    streamWriter.WriteLine(DateTime.Now.ToString() + '\t' + DataMERN_Avg);
                }

                //- close write io
                streamWriter.Close();
            }
            catch (Exception e)
            {
                // File errors are printed and swallowed, so the history arrays are still published
                // below. The finally block closes the writer on the error path too.
                Console.WriteLine(e.Message);
            }
            finally
            {
                if (streamWriter != null) streamWriter.Close();
            }

            // The arrays are published to the list parameters only once they hold at least one
            // point.
            if (m_MERTotalNum.Value > 0)
            {
                m_MERvsTimeVector.Value = ListValueUtil.GetSAListValue((IArraySegmentEx<float>)m_MERvsTimeV);
                m_MERXTimeVector.Value = ListValueUtil.GetSAListValue((IArraySegmentEx<double>)m_MERXTimeArray);
            }
        }

        /// <summary>
        /// Computes elapsed days, hours, minutes and seconds since m_dateTime, field by field with
        /// borrowing. For a start at 10:50:30 and a call at 11:10:20 on the same day, hours give 1.
        /// Minutes give -40, so hours drop to 0 and minutes become 20. Seconds give -10, so minutes
        /// drop to 19 and seconds become 50, for 0 d 0 h 19 m 50 s.
        /// </summary>
        private void CalcTotalTime(DateTime time)
        {
            // Within the start month, days are a plain difference of day numbers. In a later month
            // they are the difference of the dates.
            if (time.Month != m_dateTime.Month)
            {
                // m_dayRecord is zero until the first call after the month changes. From then on
                // it holds the last day seen, and m_dayCount counts the distinct days.
                if (m_dayRecord == 0)
                {
                    m_dayRecord = time.Day;
                    m_dayCount = 1;

                    m_MERTotalTime_D.Value += m_dayCount;
                }
                else
                {
                    if (m_dayRecord != time.Day)
                    {
                        m_dayRecord = time.Day;
                        m_dayCount++;

                        m_MERTotalTime_D.Value += m_dayCount;
                    }
                }
                // The day total is set from the difference of the two dates, which also spans a
                // change of year.
                m_MERTotalTime_D.Value = (double)(time.Date - m_dateTime.Date).Days;
            }
            else
            {
                m_MERTotalTime_D.Value = (double)(time.Day - m_dateTime.Day);
            }

            // A negative hour difference means the last day is not complete, so one day is
            // borrowed and 24 hours are added.
            if ((time.Hour - m_dateTime.Hour) < 0)
            {
                m_MERTotalTime_D.Value--;
                m_MERTotalTime_H.Value = (double)(time.Hour - m_dateTime.Hour + 24);
            }
            else
            {
                m_MERTotalTime_H.Value = (double)(time.Hour - m_dateTime.Hour);
            }

            if ((time.Minute - m_dateTime.Minute) < 0)
            {
                m_MERTotalTime_H.Value--;
                m_MERTotalTime_M.Value = (double)(time.Minute - m_dateTime.Minute + 60);
            }
            else
            {
                m_MERTotalTime_M.Value = (double)(time.Minute - m_dateTime.Minute);
            }

            if ((time.Second - m_dateTime.Second) < 0)
            {
                m_MERTotalTime_M.Value--;
                m_MERTotalTime_S.Value = (double)(time.Second - m_dateTime.Second + 60);
            }
            else
            {
                m_MERTotalTime_S.Value = (double)(time.Second - m_dateTime.Second);
            }
        }

        /// <summary>
        /// Appends a summary block for the run to the same log file that CalcMERvsTime writes point
        /// lines to. Errors are printed and swallowed.
        /// </summary>
        private void WriteMERLogTail()
        {
            try
            {
                StreamWriter streamWriter = File.AppendText(m_MERLogFile);

                streamWriter.WriteLine("Total Time:" + '\t' + m_MERTotalTime_D.FormattedValue + " "
                                                            + m_MERTotalTime_H.FormattedValue + " "
                                                            + m_MERTotalTime_M.FormattedValue + " "
                                                            + m_MERTotalTime_S.FormattedValue);
                streamWriter.WriteLine("Total Points:" + '\t' + m_MERTotalPoints.FormattedValue);
                streamWriter.WriteLine("Failed Points:" + '\t' + m_MERFailedPoints.FormattedValue);
                // With 3 failed points out of 120, this writes 2.5. With no points recorded, the
                // double division 0/0 writes NaN.
                streamWriter.WriteLine("Failed Percentage (%):" + '\t' + 100d * m_MERFailedPoints.Value / m_MERTotalPoints.Value);
                streamWriter.WriteLine("------------------------------");

                //- close write io
                streamWriter.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Ends a timed MER run: it raises the overflow flag, takes a final elapsed time, writes
        /// the log tail and stops timer_MER so the handler runs once per start.
        /// </summary>
        private void OnTick(object sender, EventArgs e)
        {
            m_MEROverflowFlag.Value = true;
            CalcTotalTime(DateTime.Now);
            WriteMERLogTail();
            timer_MER.Stop();
        }

        /// <summary>
        /// Packs the local time into bit fields. Seconds take bits 0-5 and minutes bits 6-11, hours
        /// start at bit 12, day at 17, month at 22 and year at 26. Every field fits its width, so
        /// packed values sort in time order. Hour 13, minute 5 and second 9 contribute 53248 + 320
        /// + 9 = 53577.
        /// </summary>
        private ulong GetTimeInt(DateTime time)
        {
            ulong year = (ulong)time.Year;
            ulong month = (ulong)time.Month;
            ulong day = (ulong)time.Day;
            ulong hour = (ulong)time.Hour;
            ulong minute = (ulong)time.Minute;
            ulong second = (ulong)time.Second;

            return year << 26 | month << 22 | day << 17 | hour << 12 | minute << 6 | second;
        }

        public override void DoAutoCouple(BriroDor.Types.CoupleType option)
        {
            // Only CoupleType.All turns the three couplings on; every other option turns them off.
            Boolean flag = option == CoupleType.All;

            // Dependency resolution is deferred so the three changes are resolved together once
            // all of them are set.
            DependencyResolver.DeferResolve();
            this.m_centerFreqStepState.Value = flag;
            DataDictionary.SafeGet<IBooleanParameter>("SampleRateState").Value = flag;
            this.m_IfGainAutoMan.Value = flag;
            DependencyResolver.Resolve();

            if (m_messageService != null)
            {
                if (flag)
                {
                    m_messageService.PostAdvisoryMsg(
                        ApplicationResourceHelper.GetMessage(
                        ResourceCatalog.files.Common.CommonResources.Info_CoupleAll));
                }
                else
                {
                    m_messageService.ClearMsgLine();
                }
            }
        }
        
        /// <summary>
        /// Copies the diagnostic data source settings into both the MAC measurement and the common
        /// IQ acquisition variables, then restarts so the next acquisition uses the new source.
        /// </summary>
        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            EventArgsDiagAcq diagAcq = (EventArgsDiagAcq)e;
            m_macMeas.DataSourceLocationType = diagAcq.PhysicsSourceLocationType;
            m_macMeas.DataSourceLocation = diagAcq.PhysicsSourceLocation;
            m_macMeas.DataSourceSimulationType = diagAcq.SimulationType;

            if (m_CommonIqAcq != null)
            {
                m_CommonIqAcq.Variables["DataSourceLocation"].Value = diagAcq.PhysicsSourceLocation;
                m_CommonIqAcq.Variables["DataSourceLocationType"].Value = diagAcq.PhysicsSourceLocationType;
                m_CommonIqAcq.Variables["DataSourceSimulationType"].Value = diagAcq.SimulationType;
            }

            this.AbortAndRestart();
        }

        private void OnMacCompleted(object sender, EventArgs args)
        {
            // The completion flag, status bits and control event are updated inside m_lock, so
            // code taking the same lock sees them change together.
            lock (m_lock)
            {
                m_AcqCompleted = true;

                this._statusBitsManager.SetStatusBits(m_macMeas.StatusBits);

                SignalMeasControlEv(MeasControlEv.AcquisitionCompleted);
            }
        }

        private void OnProfileValueChanged(object sender, EventArgs e)
        {
            // Profile switching applies only when the Version parameter is Version131.
            if (this.DataDictionary.SafeGet<IEnumParameter>("Version").Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2Version.Version131))
            {
                //----DVB-T2 Base
                if (m_profile.Value.Equals(enumProfile.Base))
                {
                    m_macMeas.FrameLen = m_macMeas.FrameLenBase;
                    // The previous profile's trigger delay is swapped for the new one. A
                    // compensation of 5 with a lite delay of 2 and a base delay of 3 becomes 5 - 2
                    // + 3 = 6.
                    m_macMeas.TrigDelayComp = m_macMeas.TrigDelayComp
                                            - m_macMeas.LiteTrigDelay
                                            + m_macMeas.BaseTrigDelay;
                    // Stored L1 settings are reapplied only if L1 signalling has already been
                    // decoded for the base profile. The results are then refreshed, and pushed
                    // into the measurement when auto tune is on.
                    if (m_macMeas.HasBaseL1Flag)
                    {
                        m_macMeas.SetL1ParameterByProfile(true);
                        m_macMeas.SetBebopParameterFromP1P2(true);
                        GetMacP1L1Result();

                        if (DataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value)
                        {
                            ApplyL1ToMeas();
                        }
                    }
                }
                else
                {
                    m_macMeas.FrameLen = m_macMeas.FrameLenLite;
                    m_macMeas.TrigDelayComp = m_macMeas.TrigDelayComp
                                            - m_macMeas.BaseTrigDelay
                                            + m_macMeas.LiteTrigDelay;
                    // Same reapplication as the base branch, using the lite profile's L1 settings.
                    if (m_macMeas.HasLiteL1Flag)
                    {
                        m_macMeas.SetL1ParameterByProfile(false);
                        m_macMeas.SetBebopParameterFromP1P2(false);
                        GetMacP1L1Result();

                        if (DataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value)
                        {
                            ApplyL1ToMeas();
                        }
                    }
                }

                // The restart happens after any profile change under Version131, whether or not L1
                // data was available.
                this.AbortAndRestart();
            }
        }

        public void AutoTune()
        {
        }

        /// <summary>
        /// Forces a fresh synchronisation. It does nothing unless this is the application's current
        /// measurement.
        /// </summary>
        public void SyncTrig()
        {
            if (this.ParentApplication.CurrentMeasurement != this)
            {
                return;
            }

            m_messageService.ClearAdvisoryMsg("No license for DVB-T2Lite");
            Stop();

            DataDictionary.SafeGet<IBooleanParameter>("SyncTrigFlag").Value = true;

            bool autoTune = DataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value;
            // With auto tune on, the trigger period and frame length must be found again.
            // Otherwise the current ones are kept as known.
            m_macMeas.GotTrigPeriod = !autoTune;
            m_macMeas.GotFrameLen = !autoTune;

            bool periodicTrigger = DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.Periodic);
            // Under a periodic trigger, the trigger delay must be measured again.
            m_macMeas.GotTrigDelay = !periodicTrigger;

            // All L1 and sync state is cleared before Start, so the MAC and the measurement decode
            // L1 signalling again from scratch.
            m_macMeas.GotL1SignallingInMac = false;
            m_gotL1SignallingInMeas = false;
            m_setPeriodfromBebop = false;
            m_syncFrameFlag = false;
            m_resetClockRate = true;

            Start();
        }

        /// <summary>
        /// Removes the files directly in the raw data folder, without recursing, and deletes the
        /// MER log. Errors are printed, and the measurement restarts either way.
        /// </summary>
        public void DeleteRawDataFile()
        {
            try
            {
                string folder = RawDataFolder;
                if (Directory.Exists(folder))
                {
                    foreach (string fileName in Directory.GetFiles(folder))
                    {
                        File.Delete(fileName);
                    }
                }

                if (File.Exists(m_MERLogFile))
                {
                    File.Delete(m_MERLogFile);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            this.AbortAndRestart();
        }

        /// <summary>
        /// PLP configuration import and export are delegated to m_PLPConfigSerializer.
        /// </summary>
        public void DoImportFile(string path)
        {
            m_PLPConfigSerializer.Import(path, 0, null);
        }

        public void DoExportFile(string path)
        {
            m_PLPConfigSerializer.Export(path, 0);
        }

        /// <summary>
        /// Turns the integer values of three enum parameters into display strings. A value with no
        /// case leaves its string unchanged.
        /// </summary>
        private void ExportEnumDemodParas()
        {
            IStringParameter guardInterval = DataDictionary.SafeGet<IStringParameter>("Guard Interval");
            // For the plain fractions, the enum value is the denominator: 32 gives " 1/32". The
            // values 7 and 14 are the ones mapped to 19/128 and 19/256.
            switch ((int)DataDictionary.SafeGet<IEnumParameter>("GI").Value)
            {
                case 32:
                    guardInterval.Value = " 1/32";
                    break;
                case 16:
                    guardInterval.Value = " 1/16";
                    break;
                case 8:
                    guardInterval.Value = " 1/8";
                    break;
                case 4:
                    guardInterval.Value = " 1/4";
                    break;
                case 128:
                    guardInterval.Value = " 1/128";
                    break;
                case 7:
                    guardInterval.Value = " 19/128";
                    break;
                case 14:
                    guardInterval.Value = " 19/256";
                    break;
            }

            IStringParameter fftSize = DataDictionary.SafeGet<IStringParameter>("FFT Size");
            // The enum value is the FFT point count, shown in K: 1024 gives "1K" and 32768 gives
            // "32K".
            switch ((int)DataDictionary.SafeGet<IEnumParameter>("FFTSize").Value)
            {
                case 1024:
                    fftSize.Value = "1K";
                    break;
                case 2048:
                    fftSize.Value = "2K";
                    break;
                case 4096:
                    fftSize.Value = "4K";
                    break;
                case 8192:
                    fftSize.Value = "8K";
                    break;
                case 16384:
                    fftSize.Value = "16K";
                    break;
                case 32768:
                    fftSize.Value = "32K";
                    break;
            }

            IStringParameter l1PostModulation = DataDictionary.SafeGet<IStringParameter>("L1Post Modulation");
            switch ((int)DataDictionary.SafeGet<IEnumParameter>("L1Post Mod").Value)
            {
                case 0:
                    l1PostModulation.Value = "BPSK";
                    break;
                case 1:
                    l1PostModulation.Value = "QPSK";
                    break;
                case 2:
                    l1PostModulation.Value = "16QAM";
                    break;
                case 3:
                    l1PostModulation.Value = "64QAM";
                    break;
            }
        }

        /// <summary>
        /// Adds the current per-PLP data MER into running accumulations, one captured frame per
        /// call.
        /// </summary>
        private void MER_Accumated(SAListParameter<int> numFECBlocksV)
        {
            const string accumulationStoppedMsg = "MER vs. PLP accumulation stopped. Total captured frames reached its Max";

            IIntParameter capturedFrames = DataDictionary.SafeGet<IIntParameter>("CapturedFrames");
            // Reaching the CapturedFrames maximum sets m_accumulateStop. Nothing in this method
            // clears it, so every later call returns early.
            if (capturedFrames.Value >= capturedFrames.MaxValue)
            {
                m_accumulateStop = true;
                m_messageService.PostAdvisoryMsg(accumulationStoppedMsg);
            }

            if (m_accumulateStop)
            {
                return;
            }

            m_messageService.ClearAdvisoryMsg(accumulationStoppedMsg);
            ++capturedFrames.Value;

            for (int plp = 0; plp < numFECBlocksV.Value.Length; plp++)
            {
                // PLPs with no FEC blocks in this frame are skipped, and so is every PLP when
                // there is no current MER data.
                if (numFECBlocksV.Value[plp] == 0 || m_DataMERV.Length <= 0)
                {
                    continue;
                }

                float mer = m_DataMERV[plp];
                float count = m_MERCountV_Accumulated[plp];

                // The peak MER is the lowest MER seen so far, that is, the worst frame.
                if (mer < m_DataPeakMERV_Accumulated[plp])
                {
                    m_DataPeakMERV_Accumulated[plp] = mer;
                }

                // Running mean: an average of 20 over 3 frames plus a new 24 gives (60 + 24) / 4 =
                // 21, and the count becomes 4.
                m_DataMERV_Accumulated[plp] = (m_DataMERV_Accumulated[plp] * count + mer) / (count + 1f);
                m_MERCountV_Accumulated[plp] = count + 1f;
            }

            m_DataMERVector_Accumulated.Value = ListValueUtil.GetSAListValue((IArraySegmentEx<float>)m_DataMERV_Accumulated);
            m_DataPeakMERVector_Accumulated.Value = ListValueUtil.GetSAListValue((IArraySegmentEx<float>)m_DataPeakMERV_Accumulated);
            m_MERCountVector_Accumulated.Value = ListValueUtil.GetSAListValue((IArraySegmentEx<float>)m_MERCountV_Accumulated);
        }

        /// <summary>
        /// Copies the MAC's latest IQ acquisition into the IQ capture application. Pause and Resume
        /// bracket the work, and every return path resumes.
        /// </summary>
        public void StoreRawdataToCaptureBuffer()
        {
            this.Pause();

            IIQCaptureApplication iqCaptureApp = this.ParentApplication as IIQCaptureApplication;
            Hashtable acquisitionTable = m_macMeas.IQAcquisitionTable;
            if (iqCaptureApp == null || acquisitionTable == null)
            {
                this.Resume();
                return;
            }

            // The table is published before the completeness checks, so the application sees it
            // even when the copy below is skipped.
            iqCaptureApp.IQDataTable = acquisitionTable;

            if (!acquisitionTable.Contains("DataFloat")
                || !acquisitionTable.Contains("ActualAcquisitionPoints")
                || !acquisitionTable.Contains("SampleInterval"))
            {
                this.Resume();
                return;
            }

            double sampleInterval = 0;
            if (acquisitionTable["SampleInterval"] != null)
            {
                sampleInterval = (double)acquisitionTable["SampleInterval"];
            }

            // A zero or missing sample interval would make the sampling frequency infinite, so the
            // copy is skipped.
            if (sampleInterval == 0)
            {
                this.Resume();
                return;
            }

            // A sample interval of 1e-7 s gives a sampling frequency of 10 MHz.
            m_macMeas.SamplingFrequency = (float)(1 / sampleInterval);

            float[] iqData = acquisitionTable["DataFloat"] as float[];
            int points = (int)acquisitionTable["ActualAcquisitionPoints"];
            int length = points * 2;

            if (iqData != null && iqData.Length >= length)
            {
                // The native capture buffer is created on first use and resized to the current
                // length on every call. The DataFloat entry then points at that buffer instead of
                // the managed array.
                if (iqCaptureApp.CaptureBuffer == null)
                {
                    iqCaptureApp.CaptureBuffer = new SingleArray(length);
                }
                iqCaptureApp.CaptureBuffer.Resize(length);
                NativeArray.CopyFrom(iqCaptureApp.CaptureBuffer, iqData, 0, 0, length, false);
                iqCaptureApp.IQDataTable["DataFloat"] = iqCaptureApp.CaptureBuffer;
            }

            this.Resume();
        }

        /// <summary>
        /// Each time the measurement is swapped in, the valid microwave path settings are rebuilt
        /// from the paths the instrument reports as implemented.
        /// </summary>
        protected override void SwappedIn()
        {
            base.SwappedIn();

            Hashtable implementedPaths = _dataDictionary.SafeGet<Hashtable>("Microwave Path Implemented");
            MicrowavePathStateUtility.UpdateValidSettings(_dataDictionary, implementedPaths);
        }

        /// <summary>
        /// Saves the current averaged frequency-response traces as reference traces. It does
        /// nothing until the measurement is prepared.
        /// </summary>
        public void DoCopyTrace()
        {
            if (!this.IsPrepared)
            {
                return;
            }

            // Under m_lock, each reference buffer is resized to match its source before copying.
            // The reference flag is set only after both copies finish.
            lock (m_lock)
            {
                if (m_PreviousCFRTrace.Length != m_AmpvsFreqV_Avg.Length)
                {
                    m_PreviousCFRTrace.Resize(m_AmpvsFreqV_Avg.Length);
                }
                m_AmpvsFreqV_Avg.CopyTo<float>(m_PreviousCFRTrace);

                if (m_PreviousCFR2Trace.Length != m_AmpvsFreq2V_Avg.Length)
                {
                    m_PreviousCFR2Trace.Resize(m_AmpvsFreq2V_Avg.Length);
                }
                m_AmpvsFreq2V_Avg.CopyTo<float>(m_PreviousCFR2Trace);

                m_RefTraceExistFlag.Value = true;
            }
        }

    }
}
