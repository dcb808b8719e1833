/*
 * Prepares one run of the digital video EVM measurement by resetting per-run fields and
 * data-dictionary results, then configuring the instrument side. OnSetup clears cell-ID and
 * bit-error results and handles the one-shot raw-data delete request. It sets up the MER monitor's
 * folders, log header and timer, sizes the constellation arrays for the modulation and has
 * GenIdealConstellation fill the ideal points. When attenuation is required, it runs
 * DoAutoAttenation, which reads GetExtGainValue. It then pushes settings to the MAC object and
 * updates advisory messages. GenIdealConstellation writes the shared fields num, SQRT and m_amp,
 * so the arrays and m_amp must be allocated before it runs.
 */
using System;
using BriroDor.Types;
using BriroDor.Application;
using BriroDor.Measurements.MeasurementOperation;
using BriroDor.Measurements.Misc;
using Agilent.Common.MemoryManager;
using BriroDor.Vsa.Assets;
using System.IO;
using System.Security.AccessControl;
using Keysight.SA.Data;
using Agilent.Common;
using Agilent.TMFrameworkInternal.DataAnalysis;
using MeasCoreCommon;
using BriroDor.Vsa.LTE.UI.ObjectModel;
using BriroDor.Instrument;
using System.Windows;
using System.Windows.Controls;
using System.Timers;
using BriroDor.MAC;

namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    public partial class EVMDigitalVideoMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        /// <summary>
        /// Runs once per setup. The order matters: the constellation arrays and m_amp are allocated
        /// before GenIdealConstellation writes into them, and auto-attenuation finishes before its
        /// peak power is handed to the trigger setup.
        /// </summary>
        protected override void OnSetup()
        {
            // Clears the BER stop and acquisition-complete flags so nothing from the previous run
            // carries into this one.
            m_BERStop = false;
            m_AcqCompleted = false;
            m_CellIDLow = false;
            m_CellIDHigh = false;
            // -1 marks both cell-ID halves as not yet found; the published TPSCellID parameter
            // gets the same value.
            m_CellID_L = -1;
            m_CellID_H = -1;
            DataDictionary.SafeGet<IIntParameter>("TPSCellID").Value = -1;
            // A single one-element NaN list is built once and assigned to every invalid-result
            // entry, so each shows NaN until new data arrives.
            SAListValue<float> NaNArrayResult = new SAListValue<float>(new float[] { float.NaN });
            for (int i = 0; i < m_InvalidResults.Value.Count; i++)
                m_InvalidResults[i].Value = NaNArrayResult;

            IBooleanParameter internalPreampParm = DataDictionary.SafeGet<IBooleanParameter>("Internal Preamp");
            // Decided here, before any parameter below changes, and used later to choose between
            // the auto-attenuation path and the plain trigger setup.
            bool attenRequired = AttenParamFactory.AutoAttenRequired(m_platformDB, m_ElecAttenAvailable.Value,
                                                                     m_ElecAttenOnOff.Value,
                                                                     m_EnforceAutoAtten.Value,
                                                                     (PreAdjustAttenMethod)m_PreAdjustAtten.Value,
                                                                     internalPreampParm.Value,
                                                                     m_IsAutoAtten);

            // Each of the six auto-scale-once flags is raised so code that checks them can act
            // once for this new setup.
            IBooleanParameter MERAutoScaleOnceFlag = DataDictionary.SafeGet<IBooleanParameter>("MERAutoScaleOnceFlag");
            IBooleanParameter SpectrumAutoScaleOnceFlag = DataDictionary.SafeGet<IBooleanParameter>("SpectrumAutoScaleOnceFlag");
            IBooleanParameter AmpCarrAutoScaleOnceFlag = DataDictionary.SafeGet<IBooleanParameter>("AmpCarrAutoScaleOnceFlag");
            IBooleanParameter PhaseCarrAutoScaleOnceFlag = DataDictionary.SafeGet<IBooleanParameter>("PhaseCarrAutoScaleOnceFlag");
            IBooleanParameter GDCarrAutoScaleOnceFlag = DataDictionary.SafeGet<IBooleanParameter>("GDCarrAutoScaleOnceFlag");
            IBooleanParameter AmpTimeAutoScaleOnceFlag = DataDictionary.SafeGet<IBooleanParameter>("AmpTimeAutoScaleOnceFlag");
            MERAutoScaleOnceFlag.Value = true;
            SpectrumAutoScaleOnceFlag.Value = true;
            AmpCarrAutoScaleOnceFlag.Value = true;
            PhaseCarrAutoScaleOnceFlag.Value = true;
            GDCarrAutoScaleOnceFlag.Value = true;
            AmpTimeAutoScaleOnceFlag.Value = true;
            // Restarts the count that tracks BER completion.
            m_BERfinishCounter = 0;

            //added for Back view measurements
            IDoubleParameter dvbHPErrNumbeforeViterbi = DataDictionary.SafeGet<IDoubleParameter>("dvbHPErrNumbeforeViterbi");
            IDoubleParameter dvbHPTotalNumbeforeViterbi = DataDictionary.SafeGet<IDoubleParameter>("dvbHPTotalNumbeforeViterbi");
            IDoubleParameter dvbHPBERbeforeViterbi = DataDictionary.SafeGet<IDoubleParameter>("dvbHPBERbeforeViterbi");
            IDoubleParameter ResdvbHPConfidenceLevelBV = DataDictionary.SafeGet<IDoubleParameter>("ResdvbHPConfidenceLevelBV");
            IDoubleParameter dvbLPErrNumbeforeViterbi = DataDictionary.SafeGet<IDoubleParameter>("dvbLPErrNumbeforeViterbi");
            IDoubleParameter dvbLPTotalNumbeforeViterbi = DataDictionary.SafeGet<IDoubleParameter>("dvbLPTotalNumbeforeViterbi");
            IDoubleParameter dvbLPBERbeforeViterbi = DataDictionary.SafeGet<IDoubleParameter>("dvbLPBERbeforeViterbi");
            IDoubleParameter ResdvbLPConfidenceLevelBV = DataDictionary.SafeGet<IDoubleParameter>("ResdvbLPConfidenceLevelBV");

            IDoubleParameter dvbHPErrNumbeforeRS = DataDictionary.SafeGet<IDoubleParameter>("dvbHPErrNumbeforeRS");
            IDoubleParameter dvbHPTotalNumbeforeRS = DataDictionary.SafeGet<IDoubleParameter>("dvbHPTotalNumbeforeRS");
            IDoubleParameter dvbHPBERbeforeRS = DataDictionary.SafeGet<IDoubleParameter>("dvbHPBERbeforeRS");
            IDoubleParameter dvbLPErrNumbeforeRS = DataDictionary.SafeGet<IDoubleParameter>("dvbLPErrNumbeforeRS");
            IDoubleParameter dvbLPTotalNumbeforeRS = DataDictionary.SafeGet<IDoubleParameter>("dvbLPTotalNumbeforeRS");
            IDoubleParameter dvbLPBERbeforeRS = DataDictionary.SafeGet<IDoubleParameter>("dvbLPBERbeforeRS");

            IDoubleParameter dvbHPErrNumafterRS = DataDictionary.SafeGet<IDoubleParameter>("dvbHPErrNumafterRS");
            IDoubleParameter dvbHPTotalNumafterRS = DataDictionary.SafeGet<IDoubleParameter>("dvbHPTotalNumafterRS");
            IDoubleParameter dvbHPBERafterRS = DataDictionary.SafeGet<IDoubleParameter>("dvbHPBERafterRS");
            IDoubleParameter dvbLPErrNumafterRS = DataDictionary.SafeGet<IDoubleParameter>("dvbLPErrNumafterRS");
            IDoubleParameter dvbLPTotalNumafterRS = DataDictionary.SafeGet<IDoubleParameter>("dvbLPTotalNumafterRS");
            IDoubleParameter dvbLPBERafterRS = DataDictionary.SafeGet<IDoubleParameter>("dvbLPBERafterRS");

            IDoubleParameter dvbHPPacketErrNum = DataDictionary.SafeGet<IDoubleParameter>("dvbHPPacketErrNum");
            IDoubleParameter ResdvbHPPacketNum = DataDictionary.SafeGet<IDoubleParameter>("ResdvbHPPacketNum");
            IDoubleParameter dvbHPPacketErrRate = DataDictionary.SafeGet<IDoubleParameter>("dvbHPPacketErrRate");
            IDoubleParameter dvbLPPacketErrNum = DataDictionary.SafeGet<IDoubleParameter>("dvbLPPacketErrNum");
            IDoubleParameter ResdvbLPPacketNum = DataDictionary.SafeGet<IDoubleParameter>("ResdvbLPPacketNum");
            IDoubleParameter dvbLPPacketErrRate = DataDictionary.SafeGet<IDoubleParameter>("dvbLPPacketErrRate");

            // In reception mode the high-priority counters start at 0 and the low-priority ones
            // are set to NaN, so low-priority results show as unavailable. In transmission mode
            // every counter starts at 0.
            if (!DataDictionary.SafeGet<IBooleanParameter>("Transmission").Value) //Reception -- No need monitor values at Transmission end; initiate these matrices
            {
            	dvbHPErrNumbeforeViterbi.Value = 0;
            	dvbHPTotalNumbeforeViterbi.Value = 0;
            	dvbHPBERbeforeViterbi.Value = 0;
            	ResdvbHPConfidenceLevelBV.Value = 0;
            	dvbLPErrNumbeforeViterbi.Value = double.NaN;
            	dvbLPTotalNumbeforeViterbi.Value = double.NaN;
            	dvbLPBERbeforeViterbi.Value = double.NaN;
            	ResdvbLPConfidenceLevelBV.Value = double.NaN;

            	dvbHPErrNumbeforeRS.Value = 0;
            	dvbHPTotalNumbeforeRS.Value = 0;
            	dvbHPBERbeforeRS.Value = 0;
            	dvbLPErrNumbeforeRS.Value = double.NaN;
            	dvbLPTotalNumbeforeRS.Value = double.NaN;
            	dvbLPBERbeforeRS.Value = double.NaN;

            	dvbHPErrNumafterRS.Value = 0;
            	dvbHPTotalNumafterRS.Value = 0;
            	dvbHPBERafterRS.Value = 0;
            	dvbLPErrNumafterRS.Value = double.NaN;
            	dvbLPTotalNumafterRS.Value = double.NaN;
            	dvbLPBERafterRS.Value = double.NaN;

            	dvbHPPacketErrNum.Value = 0;
            	ResdvbHPPacketNum.Value = 0;
            	dvbHPPacketErrRate.Value = 0;
            	dvbLPPacketErrNum.Value = double.NaN;
            	ResdvbLPPacketNum.Value = double.NaN;
            	dvbLPPacketErrRate.Value = double.NaN;
            }
            else
            {
            	dvbHPErrNumbeforeViterbi.Value = 0;
            	dvbHPTotalNumbeforeViterbi.Value = 0;
            	dvbHPBERbeforeViterbi.Value = 0;
            	ResdvbHPConfidenceLevelBV.Value = 0;
            	dvbLPErrNumbeforeViterbi.Value = 0;
            	dvbLPTotalNumbeforeViterbi.Value = 0;
            	dvbLPBERbeforeViterbi.Value = 0;
            	ResdvbLPConfidenceLevelBV.Value = 0;

            	dvbHPErrNumbeforeRS.Value = 0;
            	dvbHPTotalNumbeforeRS.Value = 0;
            	dvbHPBERbeforeRS.Value = 0;
            	dvbLPErrNumbeforeRS.Value = 0;
            	dvbLPTotalNumbeforeRS.Value = 0;
            	dvbLPBERbeforeRS.Value = 0;

            	dvbHPErrNumafterRS.Value = 0;
            	dvbHPTotalNumafterRS.Value = 0;
            	dvbHPBERafterRS.Value = 0;
            	dvbLPErrNumafterRS.Value = 0;
            	dvbLPTotalNumafterRS.Value = 0;
            	dvbLPBERafterRS.Value = 0;

            	dvbHPPacketErrNum.Value = 0;
            	ResdvbHPPacketNum.Value = 0;
            	dvbHPPacketErrRate.Value = 0;
            	dvbLPPacketErrNum.Value = 0;
            	ResdvbLPPacketNum.Value = 0;
            	dvbLPPacketErrRate.Value = 0; 
            }

            // A completed amplitude-normalize adjustment is re-armed to Wait only while
            // normalization is on; otherwise the flag keeps its value.
            if(DataDictionary.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag").Value.Equals(AdjustNormalizeYRefValueEnum.Done) &&
               DataDictionary.SafeGet<IBooleanParameter>("NormalizeState").Value)
            {
            	DataDictionary.SafeGet<IEnumParameter>("AdjustNormalizeAmptdYAxisFlag").Value = AdjustNormalizeYRefValueEnum.Wait;
            }

			m_MERLogFile = "D:\\userdata\\DVB-TH\\MER_log_DVB_TH.txt";
            // One-shot request: the flag is cleared first, so the request is used up even if the
            // user cancels or a delete throws.
            if (DataDictionary.SafeGet<IBooleanParameter>("DeleteAllRawDataFileFlag").Value)
			{
				try
				{
					DataDictionary.SafeGet<IBooleanParameter>("DeleteAllRawDataFileFlag").Value = false;
					string ss = "Please press Enter or OK key to delete Raw Data files.\nPress Esc or Cancel to close this dialog.\n";
					// Deletion happens only when the warning dialog returns OK; Cancel or Esc
					// leaves every file in place.
					if (System.Windows.Forms.MessageBox.Show(ss, "Delete Raw Data Files", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.OK)
					{
						string strPath = "D:\\userdata\\DVB-TH\\rawdata";
						if (Directory.Exists(strPath))
						{
							// Only files directly in the raw-data folder are removed; subfolders
							// and their contents are left alone.
							string[] files = Directory.GetFiles(strPath);
							foreach(string file in files)
							{
								File.Delete(file);
							}				
						}
						// Check whether file exists					
						if (File.Exists(m_MERLogFile))
						{
							File.Delete(m_MERLogFile);
						}
					}
				}
				catch(Exception e)
				{
					// Any IO failure is only written to the console, so a delete that stops
					// partway leaves the remaining files in place and setup carries on.
					Console.WriteLine(e.Message);	
				}
			}

            // With the MER monitor on, setup checks free space on drive D: and starts the timer
            // only if there is room; otherwise the timer stays off.
            if (m_MERMonitorState.Value)
			{//if begin monitor
				DriveInfo driveInfo = new DriveInfo("D:");
				long fbytes = driveInfo.AvailableFreeSpace;	//Get the number of bytes on your drive

				// Space needed is 825000 bytes per demod symbol per raw file, in long arithmetic.
				// For example, 10 symbols and 5 files need 41,250,000 bytes.
				long numBytes = 825000L*DataDictionary.SafeGet<IIntParameter>("NumDemodSymbols").Value*
					DataDictionary.SafeGet<IIntParameter>("MaxRawDataFileNum").Value;
				// The comparison is strict, so free space exactly equal to the requirement counts
				// as not enough.
				if (fbytes > numBytes) 	// enough space for MER Monitor
				{ 
					if (m_messageService != null) 
					{
						m_messageService.ClearAdvisoryMsg("No enough space for MER Monitor in D:\\. Free at least " + (8250000*DataDictionary.SafeGet<IIntParameter>("NumDemodSymbols").Value-fbytes).ToString() + " bytes.");
					}
					// Enough space: the raw-data file index restarts at 0 for this monitoring
					// session.
					m_diskSpaceEnough = true;
					m_rawDataFileIndex = 0;
					//Create data directory	
					if (!Directory.Exists("D:\\userdata\\DVB-TH"))
					{
						// Full-control rules for the named account are added only when the folder
						// is newly created, for both it and its parent userdata folder; folders
						// that already exist keep their current permissions.
						DirectoryInfo uinfo = Directory.CreateDirectory("D:\\userdata\\DVB-TH");
						DirectorySecurity uSecurity = uinfo.GetAccessControl();
						uSecurity.AddAccessRule(new FileSystemAccessRule("instrument", FileSystemRights.FullControl, AccessControlType.Allow));
						uinfo.SetAccessControl(uSecurity);
						uinfo = new DirectoryInfo("D:\\userdata");
						uSecurity = uinfo.GetAccessControl();
						uSecurity.AddAccessRule(new FileSystemAccessRule("instrument", FileSystemRights.FullControl, AccessControlType.Allow));
						uinfo.SetAccessControl(uSecurity);
					}
					//Create data directory for RawData
					if (!Directory.Exists("D:\\userdata\\DVB-TH\\rawdata"))
					{
						// The raw-data subfolder gets the same full-control rule, again only when
						// it is created here.
						DirectoryInfo dinfo = Directory.CreateDirectory("D:\\userdata\\DVB-TH\\rawdata");
						DirectorySecurity dSecurity = dinfo.GetAccessControl();
						dSecurity.AddAccessRule(new FileSystemAccessRule("instrument", FileSystemRights.FullControl, AccessControlType.Allow));
						dinfo.SetAccessControl(dSecurity);					
					}
					// Create or open the log file
					try
					{
						// The log is created empty if missing and then reopened for append, so
						// each monitoring start adds a header block without erasing earlier
						// entries.
						StreamWriter log; 
						// Check whether file exists
						if (!File.Exists(m_MERLogFile))
						{
							log = File.CreateText(m_MERLogFile);
							log.Close();
						}
						// Open the log file for append
						log = File.AppendText(m_MERLogFile);
						// Append to the end of log file								
						log.WriteLine("------------------------------");
						// The header records the start time, the MER limit, the monitor time and
						// the unit, using the parameters' formatted display values.
						log.WriteLine("Starting Time:\t" + DateTime.Now.ToString());
						log.WriteLine("MER Limit:\t" + DataDictionary.SafeGet<IDoubleParameter>("MERvsTimeLimit").FormattedValue);
						log.WriteLine("Monitor Time:\t" + DataDictionary.SafeGet<IDoubleParameter>("MERMonitorTime").FormattedValue);
						log.WriteLine("MER Unit:\tdB");
						log.Close();
					}
					catch(Exception e)
					{
						// Log write failures go to the console only; the timer below is still
						// started.
						Console.WriteLine(e.Message);
					}

					// MERMonitorTime is in hours and the timer interval is in milliseconds. For
					// example, 2 hours × 60 × 60 × 1000 = 7,200,000 ms.
					timer_MER.Interval = DataDictionary.SafeGet<IDoubleParameter>("MERMonitorTime").Value*60*60*1000;//MS
					timer_MER.Enabled = true;
					timer_MER.Start();	//Start MER Monitor

				}
				else //No enough space for MER Monitor -- Notices
				{
					// Marks the disk as too full and keeps the timer off, so no raw data is
					// written.
					m_diskSpaceEnough = false;
					timer_MER.Enabled = false;
					if (m_messageService != null)
					{
						// The message shows the shortfall. For example, needing 41,250,000 bytes
						// with 40,000,000 free reports 1,250,000 bytes.
						m_messageService.PostAdvisoryMsg("No enough space for MER Monitor in D:\\. Free at least " + (numBytes-fbytes).ToString() + " bytes.");
					}				
				}
			}					
			else 
			{					
				// With monitoring off, the timer is disabled so an earlier session cannot keep
				// firing.
				timer_MER.Enabled = false;
			}

            // Resets the MER-vs-time buffers to the configured point count and zeroes every
            // counter, elapsed-time part and day counter. The start time becomes now.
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
            // The constellation grids are square with side 2 × num, as GenIdealConstellation uses
            // it: QPSK 2×2, 16QAM 4×4, 64QAM 8×8. Each quadrant then holds num × num points.
            switch ((int)DataDictionary.SafeGet<IEnumParameter>("Mod Format").Value)
            {
                case (int)ModulationModes.QPSK:
                    int OrderQPSK = 2;
                    m_IdealConstlnArray = new Agilent.TMFrameworkInternal.Complex[OrderQPSK, OrderQPSK];
                    m_ConstlnArray = new Agilent.TMFrameworkInternal.Complex[OrderQPSK, OrderQPSK];
                    m_ConstlnNumArray = new int[OrderQPSK, OrderQPSK];
                    break;
                case (int)ModulationModes.QAM16:
                    int Order16QAM = 4;
                    m_IdealConstlnArray = new Agilent.TMFrameworkInternal.Complex[Order16QAM, Order16QAM];
                    m_ConstlnArray = new Agilent.TMFrameworkInternal.Complex[Order16QAM, Order16QAM];
                    m_ConstlnNumArray = new int[Order16QAM, Order16QAM];
                    break;
                case (int)ModulationModes.QAM64:
                    int Order64QAM = 8;
                    m_IdealConstlnArray = new Agilent.TMFrameworkInternal.Complex[Order64QAM, Order64QAM];
                    m_ConstlnArray = new Agilent.TMFrameworkInternal.Complex[Order64QAM, Order64QAM];
                    m_ConstlnNumArray = new int[Order64QAM, Order64QAM];
                    break;
            }
            // The BPSK arrays and m_amp have four entries; m_amp needs all four for 64QAM and must
            // exist before GenIdealConstellation writes into it.
            m_ConstlnArrayBPSK = new Agilent.TMFrameworkInternal.Complex[4];
            m_ConstlnNumArrayBPSK = new int[4];
            m_amp = new float[4];
            // Fills the ideal grid from the Mod Format and Alpha parameters; the array is passed
            // by ref to this class's own method.
            GenIdealConstellation(ref m_IdealConstlnArray,
                DataDictionary.SafeGet<IEnumParameter>("Mod Format"),
                DataDictionary.SafeGet<IEnumParameter>("Alpha"));
            m_CSnum = 0;
            m_Sig2RCPowerRatio = 0;
            // Copies output values from the measurement data to the MAC measurement object before
            // any MAC parameters are set.
            InputOutputUtility.SetOutputValues(m_data, m_macMeas);
            if (attenRequired)
            {
                // The combination type is read while the enforce flag still holds its current
                // value, before it is cleared below.
                AttenCombinationType attCombType = AttenParamFactory.GetAttenCombinationType(m_ElecAttenAvailable.Value, m_ElecAttenOnOff.Value,
                                                                                             m_EnforceAutoAtten.Value, 
                                                                                             (PreAdjustAttenMethod)m_PreAdjustAtten.Value);

                DoAutoAttenation(attCombType);
                // The enforce request is cleared after the attenuation has run, so
                // DoAutoAttenation still sees it when deciding whether to store results.
                m_EnforceAutoAtten.Value = false;

                // The auto-attenuation path passes the peak power just measured into the trigger
                // setup; the other branch calls it without a power value.
                TriggerUtils.SetMacParameters(m_macMeas, DataDictionary, m_AttenAndMaxPower.PeakPower);
            }
            else
            {
                TriggerUtils.SetMacParameters(m_macMeas, DataDictionary);
            }

            // Parameters go to the MAC first, then the setup assistant runs, and only then is the
            // MAC told to set up.
            SetupParametersToMac();
            m_setupAssistant.Run();
            m_macMeas.Setup();

            // The BER progress message is posted only when TPS auto-detection is on and the BER
            // view is showing.
            if (DataDictionary.SafeGet<IBooleanParameter>("TPSAutoDetectorState").Value &&
                DataDictionary.SafeGet<IEnumParameter>("DispViewType").Value.Equals(ViewType.BER))
            {
                m_messageService.PostAdvisoryMsg("Calculating BER...");
            }

            // The equalization advisory is posted only for the impulse-response view with
            // BlindEqualizationFlag false; in every other case it is cleared.
            if (DataDictionary.SafeGet<IEnumParameter>("DispViewType").Value.Equals(ViewType.ImpulseResp))
            {
                if (DataDictionary.SafeGet<IBooleanParameter>("BlindEqualizationFlag").Value)
                    m_messageService.ClearAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
                else
                    m_messageService.PostAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
            }
            else
                m_messageService.ClearAdvisoryMsg("Turn on Equalization (Meas Setup, Advanced) for more accurate results");
            

            // With neither auto-tune nor TPS auto-detection active, the first such setup only arms
            // m_clearAutoTuneFailedMsg. Later setups clear the "Unable to demod" advisory.
            if ((!DataDictionary.SafeGet<IBooleanParameter>("AutoTuneFlag").Value)
                && (!DataDictionary.SafeGet<IBooleanParameter>("TPSAutoDetectorState").Value))
            {
                if (m_clearAutoTuneFailedMsg)
                    m_messageService.ClearAdvisoryMsg("Unable to demod the signal");
                else
                    m_clearAutoTuneFailedMsg = true;
            }
        }

        /// <summary>
        /// Sets num to half the grid side, SQRT as the normalizing divisor and m_amp as per-level
        /// magnitudes in descending order. It then mirrors them into four quadrants. The array must
        /// be at least 2·num on each side. If an alpha value matches no case, SQRT and m_amp keep
        /// their earlier contents.
        /// </summary>
        void GenIdealConstellation(ref Agilent.TMFrameworkInternal.Complex[,] idealConstlnArray, Keysight.SA.Data.IEnumParameter modulationType, Keysight.SA.Data.IEnumParameter alpha)
        {
			int moduType;
			moduType = (int)modulationType.Value;
			switch (moduType)
			{
				case (int)ModulationModes.QPSK:
					// QPSK uses one level per axis, so each quadrant holds a single point of
					// magnitude 1/SQRT.
					num = 1;
					SQRT = SQRT_2;
				    m_amp[0] = 1;
					break;
				case (int)ModulationModes.QAM16:
					num = 2;
					// For 16QAM and 64QAM, the Alpha parameter picks both the divisor and the
					// level magnitudes, and moduType is reused to hold it.
					moduType = (int)alpha.Value;
					switch (moduType)
					{
                        case (int)ConstelAlphaMode.ALPHA_MODE_0_10:
						    SQRT = SQRT_10;
						    m_amp[0] = 3;
						    m_amp[1] = 1;
						    break;
                        case (int)ConstelAlphaMode.ALPHA_MODE_0_20:
						    SQRT = SQRT_20;
						    m_amp[0] = 4;
						    m_amp[1] = 2;
						    break;
                        case (int)ConstelAlphaMode.ALPHA_MODE_0_52:
						    SQRT = SQRT_52;
						    m_amp[0] = 6;
						    m_amp[1] = 4;
						    break;
					}
					break;
				case (int)ModulationModes.QAM64:
					num = 4;
					moduType = (int)alpha.Value;
					switch (moduType)
					{
                        case (int)ConstelAlphaMode.ALPHA_MODE_0_42:
						    SQRT = SQRT_42;
						    m_amp[0] = 7;
						    m_amp[1] = 5;
						    m_amp[2] = 3;
						    m_amp[3] = 1;
						    break;
                        case (int)ConstelAlphaMode.ALPHA_MODE_0_60:
						    SQRT = SQRT_60;
						    m_amp[0] = 8;
						    m_amp[1] = 6;
						    m_amp[2] = 4;
						    m_amp[3] = 2;
						    break;
                        case (int)ConstelAlphaMode.ALPHA_MODE_0_108:
						    SQRT = SQRT_108;
						    m_amp[0] = 10;
						    m_amp[1] = 8;
						    m_amp[2] = 6;
						    m_amp[3] = 4;
						    break;
					}
					break;
			}	
			// Lower indices get negative coordinates taken from m_amp in order, and upper indices
			// get positive ones in reverse. For 16QAM with amplitudes 3 and 1, rows run -3, -1,
			// +1, +3 over SQRT, so each axis ascends through the grid.
			for (int i = 0; i < num; i++)
			{
				for (int j = 0; j < num; j++)
				{
					// Bottom-left quadrant: both coordinates negative.
					idealConstlnArray[i, j].Real = -1 * m_amp[i] / SQRT;
					idealConstlnArray[i, j].Imaginary = -1 * m_amp[j] / SQRT;

					// Top-left quadrant: real part negative, imaginary part positive and mirrored
					// through num - j - 1.
					idealConstlnArray[i, j+num].Real = -1 * m_amp[i] / SQRT;
					idealConstlnArray[i, j+num].Imaginary = 1 * m_amp[num - j -1] / SQRT;

					// Bottom-right quadrant: real part positive and mirrored, imaginary part
					// negative.
					idealConstlnArray[i+num, j].Real = 1 * m_amp[num - i -1] / SQRT;
					idealConstlnArray[i+num, j].Imaginary = -1 * m_amp[j] / SQRT;

					// Top-right quadrant: both coordinates positive and mirrored.
					idealConstlnArray[i+num, j+num].Real = 1 * m_amp[num - i -1] / SQRT;
					idealConstlnArray[i+num, j+num].Imaginary = 1 * m_amp[num - j -1] / SQRT;
				}
			}			
		}

        /// <summary>
        /// Does nothing unless m_IsAutoAtten is true. In that case m_AttenAndMaxPower keeps its
        /// previous value, and OnSetup still reads it.
        /// </summary>
        private void DoAutoAttenation(AttenCombinationType attCombType)
        {
            if (m_IsAutoAtten == true)
            {
                // Measurement parameters are read under the shared data-object lock; the Operate
                // call below runs outside it.
                lock (Keysight.SA.Data.DataObject.SyncRoot)
                {
                    // For a per-input frequency parameter, the Source1 frequency is used; any
                    // other parameter type gives its plain value.
                    InputFreqSetParameter freqParm = m_CenterFreq as InputFreqSetParameter;
                    if (freqParm == null)
                        m_AutoAtten.CentFreq = m_CenterFreq.Value;
                    else
                        m_AutoAtten.CentFreq = ((FrequencySetParameter)freqParm).GetFreqParm(SignalInput.Source1).Value;

                    m_AutoAtten.MAttenInitValue = m_MechAtten.Value;

                    m_AutoAtten.PeakToMeanRatio = m_PeakToMeanRatio.Value;

                    // External gain is applied as an amplitude adjustment; it is 0 when no
                    // external preamp is set up.
                    m_AutoAtten.AmplitudeAdjustment = GetExtGainValue();

                    m_AutoAtten.IfGainHigh = m_IfGainOnOff.Value;

                }

                // Fixed acquisition settings: IQ pairs, peak power search, 8 MHz IF bandwidth, 10
                // ms acquisition, dither off, no external attenuation, full calculation and
                // decimation 4.
                m_AutoAtten.AcqDataType = AcquisitionDataType.IQPairs;
                m_AutoAtten.PowerSearchMode = PowerSearchModeType.modePEAK;
                m_AutoAtten.IfBw = 8e+6;
                m_AutoAtten.IqAcqTime = 10e-3;
                m_AutoAtten.AttenCombination = attCombType;
                /*Dither comment added for no dither.*/
                m_AutoAtten.IsDitherOn = false;
                m_AutoAtten.ExtAttenValue = 0.0;

                //Native UI MS code to set Video Decimation.
                m_AutoAtten.IsPartialCalc = false;
                m_AutoAtten.VideoDecimation = 4;

                // Runs the attenuation search and keeps the result, including the peak power used
                // later for the trigger setup.
                m_AttenAndMaxPower = m_AutoAtten.Operate();

                lock (Keysight.SA.Data.DataObject.SyncRoot)
                {

                    // The computed electrical and mechanical attenuation is written back only when
                    // a pre-adjust method is chosen or auto-attenuation is enforced; otherwise the
                    // result is kept but not published.
                    if (!((PreAdjustAttenMethod)m_PreAdjustAtten.Value).Equals(PreAdjustAttenMethod.None)
                       || m_EnforceAutoAtten.Value)
                    {
                        m_AutoCalcElecAtten.Value = m_AttenAndMaxPower.EAttenValue;
                        m_AutoCalcMechAtten.Value = m_AttenAndMaxPower.MAttenValue;
                    }
                }

            }
        }

        /// <summary>
        /// Returns the external preamp gain only when both the selection and the preamp parameter
        /// exist; otherwise it returns 0.0.
        /// </summary>
        private double GetExtGainValue()
        {
            if (m_extGainValueSelection != null)
            {
                if (m_extGainPreamp != null)
                {
                    return m_extGainPreamp.Value;
                }
            }
            return 0.0;
        }
    }
}
