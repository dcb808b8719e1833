/*
 * Resets the state of one measurement run and pushes the current settings to the measurement
 * engine before acquisition starts. OnSetup clears the per-PLP MER accumulators, the LDPC/BCH
 * error statistics and the invalid-result traces, then posts or clears advisory messages to match
 * the current settings. Next it decides whether auto-attenuation must run and passes the MAC
 * parameters to TriggerUtils, with the measured peak power when attenuation ran. It can delete
 * raw-data files after the user confirms, and it prepares the MER monitor log and timer when drive
 * D: has room. It resets the MER-vs-time buffers and ends with SetupParametersToMac, the setup
 * assistant and m_macMeas.Setup, in that order. DoAutoAttenation reads its inputs under
 * DataObject.SyncRoot, runs the search outside the lock and writes the results back under the lock
 * again.
 */
using Agilent.Common.MemoryManager;
using Agilent.Physics;
using BriroDor.Application;
using Keysight.SA.Data;
using DataObject = Keysight.SA.Data.DataObject;
using BriroDor.MAC;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using BriroDor.Types;
using Agilent.TMFrameworkInternal.DataVisualization;
using System;
using System.IO;
using System.Security.AccessControl;
using System.Windows.Forms;


namespace BriroDor.Measurements.T2EVMMeasurement
{
	public partial class T2EVMMeasurement : MeasurementBase, IIQCaptureMeasurement
	{

        #region Private members

        protected override void OnSetup()
        {
            // Both flags are cleared first so that accumulation starts over, and the
            // captured-frame count shown to the user starts from zero.
            m_AcqCompleted = false;
            m_accumulateStop = false;
            DataDictionary.SafeGet<IIntParameter>("CapturedFrames").Value = 0;

            int plpnum = DataDictionary.SafeGet<IIntParameter>("PLP Num").Value;
            // The three accumulators are sized to the current PLP Num, giving one slot per PLP
            // index. When PLP Num is 0 they become empty and the loop below does not run.
            m_DataMERV_Accumulated.Resize(plpnum);
            m_DataPeakMERV_Accumulated.Resize(plpnum);
            m_MERCountV_Accumulated.Resize(plpnum);
            m_BERStop = false;
            m_BERAccumultingTimes = 0;
            for (int i = 0; i < plpnum; i++)
            {
                m_DataMERV_Accumulated[i] = 0;
                // The peak accumulator is seeded with float.MaxValue rather than zero, unlike the
                // mean accumulator and the count beside it.
                m_DataPeakMERV_Accumulated[i] = float.MaxValue;
                m_MERCountV_Accumulated[i] = 0;
            }

            // The LDPC iteration statistics restart here. MinLDPCIterNum is seeded with
            // double.MaxValue and the other three with 0, so any real iteration count is below the
            // minimum's seed.
            DataDictionary.SafeGet<IDoubleParameter>("AvgLDPCIterNum").Value = 0;
            DataDictionary.SafeGet<IDoubleParameter>("CurrLDPCIterNum").Value = 0;
            DataDictionary.SafeGet<IDoubleParameter>("MaxLDPCIterNum").Value = 0;
            DataDictionary.SafeGet<IDoubleParameter>("MinLDPCIterNum").Value = double.MaxValue;
            // The error-bit counts, info-bit counts and BER ratios at three points (before LDPC,
            // before BCH, after BCH) are cleared, together with the packet error counts and rate,
            // so BER results start over with each setup.
            DataDictionary.SafeGet<IDoubleParameter>("ErrBitsBeforeLDPC").Value = 0;
            DataDictionary.SafeGet<IDoubleParameter>("InfoBitsBeforeLDPC").Value = 0;
            DataDictionary.SafeGet<IDoubleParameter>("BERBeforeLDPC").Value = 0;
            DataDictionary.SafeGet<IDoubleParameter>("ErrBitsBeforeBCH").Value = 0;
            DataDictionary.SafeGet<IDoubleParameter>("InfoBitsBeforeBCH").Value = 0;
            DataDictionary.SafeGet<IDoubleParameter>("BERBeforeBCH").Value = 0;
            DataDictionary.SafeGet<IDoubleParameter>("ErrBitsAfterBCH").Value = 0;
            DataDictionary.SafeGet<IDoubleParameter>("InfoBitsAfterBCH").Value = 0;
            DataDictionary.SafeGet<IDoubleParameter>("BERAfterBCH").Value = 0;
            DataDictionary.SafeGet<IDoubleParameter>("ErrPackets").Value = 0;
            DataDictionary.SafeGet<IDoubleParameter>("InfoPackets").Value = 0;
            DataDictionary.SafeGet<IDoubleParameter>("PacketErrRate").Value = 0;

            // The same one-element NaN list instance is assigned to every invalid-result entry, so
            // each one reads as a single not-a-number point until new data arrives.
            SAListValue<float> invalidDataValue = new SAListValue<float>(new float[] { float.NaN });
            for (int i = 0; i < m_InvalidResults.Value.Count; i++)
            {
                m_InvalidResults[i].Value = invalidDataValue;
            }

            // Advisory messages are only touched when a message service exists. Each message is
            // posted and cleared by its exact text, so a changed string in one call leaves its
            // counterpart unmatched.
            if (m_messageService != null)
            {
                // The sync-frame hint appears only when the sync-frame flag is set, the trigger
                // source is Soapp and the data source is BBLVAInput. In every other case it is
                // cleared.
                if (m_syncFrameFlag && DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.Soapp) && DataDictionary.SafeGet<IEnumParameter>("DataSource").Value.Equals(DataSourceSoapp.BBLVAInput))
                {
                    m_messageService.PostAdvisoryMsg("Press Meas Setup, Sync Frame Now for synchronization");
                }
                else
                {
                    m_messageService.ClearAdvisoryMsg("Press Meas Setup, Sync Frame Now for synchronization");
                }

                // The equalization hint applies only to the impulse-response view while blind
                // equalization is off. Any other view clears it.
                if (DataDictionary.SafeGet<IEnumParameter>("DispViewType").Value.Equals(ViewType.ImpulseResp))
                {
                    if (DataDictionary.SafeGet<IBooleanParameter>("BlindEqualizationFlag").Value)
                    {
                        m_messageService.ClearAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
                    }
                    else
                    {
                        m_messageService.PostAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
                    }
                }
                else
                {
                    m_messageService.ClearAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
                }

                // m_accumulateStop was reset to false at the start of OnSetup, so this clears the
                // accumulation-stopped message on each setup.
                if (!m_accumulateStop)
                {
                    m_messageService.ClearAdvisoryMsg("MER vs. PLP accumulation stopped. Total captured frames reached its Max");
                }

                // The no-trace hint needs all three conditions: MISO transmission, MISOMode
                // Tx1_Tx2 and the IQ-error view.
                if (DataDictionary.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.MISO) && DataDictionary.SafeGet<IEnumParameter>("MISOMode").Value.Equals(MISOModeEnum.Tx1_Tx2) && DataDictionary.SafeGet<IEnumParameter>("DispViewType").Value.Equals(ViewType.IQError))
                {
                    m_messageService.PostAdvisoryMsg("No MER vs. Carrier trace in Tx1+Tx2");
                }
                else
                {
                    m_messageService.ClearAdvisoryMsg("No MER vs. Carrier trace in Tx1+Tx2");
                }

                // The BER progress message is posted here but not cleared by OnSetup.
                if (DataDictionary.SafeGet<IBooleanParameter>("DecodingState").Value && DataDictionary.SafeGet<IEnumParameter>("DispViewType").Value.Equals(ViewType.BER))
                {
                    m_messageService.PostAdvisoryMsg("Calculating BER...");
                }

                // The signal-presence check runs only for Version131. It reads the L1 flags that
                // m_macMeas holds before its Setup call at the end of this method. A present
                // signal clears both the Base and the Lite messages.
                if (DataDictionary.SafeGet<IEnumParameter>("Version").Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2Version.Version131))
                {
                    if (DataDictionary.SafeGet<IEnumParameter>("T2Profile").Value.Equals(enumProfile.Base))
                    {
                        if (!m_macMeas.HasBaseL1Flag)
                        {
                            m_messageService.PostAdvisoryMsg("No T2-Base signal");
                        }
                        else
                        {
                            m_messageService.ClearAdvisoryMsg("No T2-Base signal");
                            m_messageService.ClearAdvisoryMsg("No T2-Lite signal");
                        }
                    }
                    else
                    {
                        if (!m_macMeas.HasLiteL1Flag)
                        {
                            m_messageService.PostAdvisoryMsg("No T2-Lite signal");
                        }
                        else
                        {
                            m_messageService.ClearAdvisoryMsg("No T2-Base signal");
                            m_messageService.ClearAdvisoryMsg("No T2-Lite signal");
                        }
                    }

                }
            }

            // The value of the "Internal Preamp" parameter is passed as the sixth argument of
            // AutoAttenRequired.
            IBooleanParameter extMixerSetupParams = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            bool autoAttenEnabled = AttenParamFactory.AutoAttenRequired(m_platformDB,
                m_ElecAttenAvailable.Value,
                m_ElecAttenOnOff.Value,
                m_EnforceAutoAtten.Value,
                (PreAdjustAttenMethod)m_PreAdjustAtten.Value,
                extMixerSetupParams.Value, m_IsAutoAtten);

            // Output values are set from m_data and m_macMeas before any attenuation search or MAC
            // parameter update.
            InputOutputUtility.SetOutputValues(m_data, m_macMeas);

            // When auto-attenuation is required, DoAutoAttenation fills m_AttenAndMaxPower, and
            // its PeakPower goes into SetMacParameters. Clearing m_EnforceAutoAtten afterwards
            // means a forced search is not repeated on the next setup unless the flag is set
            // again.
            if (autoAttenEnabled)
            {
                AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(m_ElecAttenAvailable.Value,
                    m_ElecAttenOnOff.Value,
                    m_EnforceAutoAtten.Value,
                    (PreAdjustAttenMethod)m_PreAdjustAtten.Value);
                DoAutoAttenation(attCombType);
                m_EnforceAutoAtten.Value = false;
                TriggerUtils.SetMacParameters(m_macMeas, DataDictionary, m_AttenAndMaxPower.PeakPower);
            }
            else
            {
                TriggerUtils.SetMacParameters(m_macMeas, DataDictionary);
            }

            // When normalization is on and the Y-axis adjustment is marked Done, the flag goes
            // back to Wait, so the adjustment is made again for this run.
            if (DataDictionary.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag").Value.Equals(AdjustNormalizeYRefValueEnum.Done) && DataDictionary.SafeGet<IBooleanParameter>("NormalizeState").Value)
            {
                DataDictionary.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag").Value = AdjustNormalizeYRefValueEnum.Wait;
            }

            m_MERLogFile = "D:\\userdata\\DVB-T2\\MER_log_DVB_T2.txt";
            if (DataDictionary.SafeGet<IBooleanParameter>("DeleteAllRawDataFileFlag").Value)
            {
                try
                {
                    // The flag is cleared before the dialog opens, so a Cancel or a failed delete
                    // does not bring the prompt back on the next setup.
                    DataDictionary.SafeGet<IBooleanParameter>("DeleteAllRawDataFileFlag").Value = false;
                    string msg = "Please press Enter or OK key to delete files.\nPress Esc or Cancel to close this dialog.\n";
                    // MessageBox.Show blocks setup until the user answers. Only OK deletes
                    // anything.
                    if (DialogResult.OK == MessageBox.Show(msg, "Delete Files", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning))
                    {
                        string rawdataFolder = "D:\\userdata\\DVB-T2\\rawdata";
                        if (Directory.Exists(rawdataFolder))
                        {
                            // Directory.GetFiles lists only the files directly in the raw-data
                            // folder, so subfolders and their contents are left in place.
                            string[] fileList = Directory.GetFiles(rawdataFolder);
                            foreach (string f in fileList)
                            {
                                File.Delete(f);
                            }
                        }

                        if (File.Exists(m_MERLogFile))
                        {
                            File.Delete(m_MERLogFile);
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure while deleting is written to the console and setup continues.
                    Console.WriteLine(e.Message);
                }
            }

            if (m_MERMonitorState.Value)
            {
                // Free space on D: must be strictly greater than the required size, so an exact
                // match counts as not enough.
                DriveInfo drive = new DriveInfo("D:");
                long freesize = drive.AvailableFreeSpace;
                // The required size is 825000 bytes per data symbol per raw-data file, e.g. 100
                // symbols and 10 files need 825,000,000 bytes; the product is computed as a long.
                long sizeforRawdata = 825000L * DataDictionary.SafeGet<IIntParameter>("Data Symbols").Value * DataDictionary.SafeGet<IIntParameter>("MaxRawDataFileNum").Value;
                if (freesize > sizeforRawdata)
                {
                    if (m_messageService != null)
                    {
                        m_messageService.ClearAdvisoryMsg("No enough space for MER Monitor in D:\\. Free at least " + (8250000 * DataDictionary.SafeGet<IIntParameter>("Data Symbols").Value - freesize) + " bytes.");
                    }
                    m_diskSpaceEnough = true;
                    m_rawDataFileIndex = 0;
                    try
                    {
                        // When the raw-data folder is missing it is created, and the same
                        // full-control allow rule is added to the raw-data folder and its two
                        // parent folders.
                        if (!Directory.Exists("D:\\userdata\\DVB-T2\\rawdata"))
                        {
                            FileSystemAccessRule rule = new FileSystemAccessRule("instrument", FileSystemRights.FullControl, AccessControlType.Allow);
                            DirectoryInfo dirInfo = System.IO.Directory.CreateDirectory("D:\\userdata\\DVB-T2\\rawdata");
                            DirectorySecurity dirSecurity = dirInfo.GetAccessControl();
                            dirSecurity.AddAccessRule(rule);
                            dirInfo.SetAccessControl(dirSecurity);
                            dirInfo = new DirectoryInfo("D:\\userdata");
                            dirSecurity = dirInfo.GetAccessControl();
                            dirSecurity.AddAccessRule(rule);
                            dirInfo.SetAccessControl(dirSecurity);
                            dirInfo = new DirectoryInfo("D:\\userdata\\DVB-T2");
                            dirSecurity = dirInfo.GetAccessControl();
                            dirSecurity.AddAccessRule(rule);
                            dirInfo.SetAccessControl(dirSecurity);
                        }

                        // The log file is created empty when it does not exist, so AppendText
                        // always appends to an existing file. Each run adds a separator and a
                        // header with the start time, the MER limit, the monitor time and the
                        // unit.
                        if (!File.Exists(m_MERLogFile))
                        {
                            StreamWriter txtfile = File.CreateText(m_MERLogFile);
                            txtfile.Close();
                        }
                        StreamWriter sw = File.AppendText(m_MERLogFile);
                        sw.WriteLine("------------------------------");
                        sw.WriteLine("Starting Time:\t" + DateTime.Now.ToString());
                        sw.WriteLine("MER Limit:\t" + DataDictionary.SafeGet<IDoubleParameter>("MERvsTimeLimit").FormattedValue);
                        sw.WriteLine("Monitor Time:\t" + DataDictionary.SafeGet<IDoubleParameter>("MERMonitorTime").FormattedValue);
                        sw.WriteLine("MER Unit:\tdB");
                        sw.Close();
                    }
                    catch (Exception e)
                    {
                        // Logging failures are only printed, so the timer is still started below.
                        Console.WriteLine(e.Message);
                    }
                    // MERMonitorTime is in hours and the timer interval is in milliseconds. For
                    // example, 0.5 hours gives 0.5 × 3600 × 1000 = 1,800,000 ms.
                    timer_MER.Interval = DataDictionary.SafeGet<IDoubleParameter>("MERMonitorTime").Value * 3600 * 1000;
                    timer_MER.Enabled = true;
                    timer_MER.Start();
                }
                else
                {
                    // Without enough space the timer is disabled and the message gives the
                    // shortfall. For example, needing 825,000,000 bytes with 800,000,000 free asks
                    // the user to free 25,000,000 bytes.
                    m_diskSpaceEnough = false;
                    timer_MER.Enabled = false;
                    if (m_messageService != null)
                    {
                        m_messageService.PostAdvisoryMsg("No enough space for MER Monitor in D:\\. Free at least " + (sizeforRawdata - freesize) + " bytes.");
                    }
                }
            }
            else
            {
                timer_MER.Enabled = false;
            }

            // The MER-vs-time value and time arrays are resized to the configured total points.
            // The counters and the day/hour/minute/second totals are zeroed, and m_dateTime marks
            // the start time for elapsed-time tracking.
            m_MEROverflowFlag.Value = false;
            m_MERvsTimeV.Resize(m_MERTotalPointsSetup.Value);
            m_MERXTimeArray.Resize(m_MERTotalPointsSetup.Value);
            m_MERTotalNum.Value = 0;
            m_MERFailedPoints.Value = 0;
            m_MERTotalPoints.Value = 0;
            m_MERTotalTime_D.Value = 0;
            m_MERTotalTime_H.Value = 0;
            m_MERTotalTime_M.Value = 0;
            m_MERTotalTime_S.Value = 0;
            m_dateTime = DateTime.Now;
            m_dayRecord = 0;
            m_dayCount = 0;
            // These three calls run after all the state above is reset: the parameters go to the
            // MAC first, then the setup assistant runs, and m_macMeas.Setup comes last.
            SetupParametersToMac();

            m_setupAssistant.Run();
            m_macMeas.Setup();
        }

        #region Auto Attenuation

        private void DoAutoAttenation(AttenCombinationType attCombType)
        {
            // The method does nothing when auto-attenuation is off, which leaves
            // m_AttenAndMaxPower and the auto-calculated attenuation values unchanged.
            if (!m_IsAutoAtten)
                return;

            // The inputs are read under DataObject.SyncRoot so they form one consistent snapshot.
            // Operate runs outside the lock, so the search does not hold it.
            lock (DataObject.SyncRoot)
            {
                // When the center frequency is an InputFreqSetParameter, the frequency for Input1
                // is used. Otherwise the plain value of m_CenterFreq is used.
                FrequencySetParameter freqSetParm = m_CenterFreq as InputFreqSetParameter;
                m_AutoAtten.CentFreq = freqSetParm == null
                    ? m_CenterFreq.Value
                    : ((InputFreqSetParameter)freqSetParm)
                    .GetFreqParm(SignalInput.Input1).Value;

                m_AutoAtten.MAttenInitValue = m_MechAtten.Value;

                m_AutoAtten.PeakToMeanRatio = m_PeakToMeanRatio.Value;

                m_AutoAtten.AmplitudeAdjustment = GetExtGainValue();

                m_AutoAtten.IfGainHigh = m_IfGainOnOff.Value;
            }
            // The search uses fixed settings: IQ-pair acquisition, peak power search, an 8 MHz IF
            // bandwidth, a 10 ms acquisition, dither off, zero external attenuation, no partial
            // calculation and video decimation 4.
            m_AutoAtten.AcqDataType = AcquisitionDataType.IQPairs;
            m_AutoAtten.PowerSearchMode = PowerSearchModeType.modePEAK;
            m_AutoAtten.IfBw = 8.000000e+6;
            m_AutoAtten.IqAcqTime = 0.01;
            m_AutoAtten.AttenCombination = attCombType;
            m_AutoAtten.IsDitherOn = false;
            m_AutoAtten.ExtAttenValue = 0;
            m_AutoAtten.IsPartialCalc = false;
            m_AutoAtten.VideoDecimation = 4;

            m_AttenAndMaxPower = m_AutoAtten.Operate();

            lock (DataObject.SyncRoot)
            {
                // OnSetup clears m_EnforceAutoAtten only after this method returns, so a forced
                // search still sees it as true here. With the MechAttenEq0dBelowElecAtten method
                // and no forcing, neither auto-calculated value changes.
                if (!m_PreAdjustAtten.Value.Equals(PreAdjustAttenMethod.MechAttenEq0dBelowElecAtten)
                    || m_EnforceAutoAtten.Value) //don't set mech atten in mech atten eq op in case user wants to stay at mech atten
                {
                    m_AutoCalcElecAtten.Value =
                        m_AttenAndMaxPower.EAttenValue;

                    m_AutoCalcMechAtten.Value =
                        m_AttenAndMaxPower.MAttenValue;
                }
            }
        }

        /// <summary>
        /// The preamp value is returned only when both m_extGainValueSelection and m_extGainPreamp
        /// are non-null. Otherwise 0.0 is returned, so no amplitude adjustment is applied.
        /// </summary>
        private double GetExtGainValue()
        {
            if (m_extGainValueSelection != null)
            {
                if (m_extGainPreamp == null)
                {
                    return 0.0;
                }
                return m_extGainPreamp.Value;
            }
            return 0.0;
        }
        #endregion

		#endregion


	}
}
