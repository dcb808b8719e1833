/*
 * Copies the current measurement settings into the MAC measurement object and drives the
 * measurement lifecycle hooks around it. SetupParametersToMac reads DataDictionary parameters,
 * instrument fields and platform values. It turns them into MAC integers, strings, flags and
 * enums, and derives the sample clock adjustment and the symbol timing offset. OnAcquisition runs
 * the MAC. OnProcessResults then acts only if m_AcqCompleted is set: under nested locks it
 * forwards status bits, updates advisory messages, and runs DoProcessResults, TPSDecoding, or
 * both, depending on the AutoTuneFlag and TPSAutoDetectorState parameters. The abort paths stop
 * the MAC, and the auto-detect progress dialog is hidden after processing and on abort.
 */
using BriroDor.Types;
using Keysight.SA.Data;

using Keysight.SA.Hooks;
using Keysight.SA.InstConf;
using Keysight.SA.InstConfInterfaces;
using CaptureBufferEnums = BriroDor.MAC.CaptureBufferEnums;


namespace BriroDor.Measurements.EVMDigitalVideoMeasurement
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;

    using Agilent.Physics;
    using BriroDor.MAC;
    using BriroDor.StateMachine;
    using BriroDor.InstInterfaces;
    using BriroDor.Licensing;
    using BriroDor.Utils;
    using BriroDor.PlatformDatabase;
    using BriroDor.Graph.DrawEngine;
    using BriroDor.Application;
    using Agilent.SAPhysics.Interfaces;
    using Keysight.SA.InstConfInterfaces;
    using Keysight.SA.Hooks;
    using DataObject = Keysight.SA.Data.DataObject;

    public partial class EVMDigitalVideoMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        /// <summary>
        /// Properties assigned more than once here keep their last value, so the later attenuation
        /// assignments decide what the MAC receives.
        /// </summary>
        private void SetupParametersToMac()
        {
            // The standard selector is fixed rather than read from a parameter.
            m_macMeas.DvbStd = 3;
            // Enum parameters are passed as their raw integer values, with no translation table.
            m_macMeas.DvbGuardInterval = (int)DataDictionary.SafeGet<IEnumParameter>("Guard Interval").Value;
            m_macMeas.DvbModulationType = (int)DataDictionary.SafeGet<IEnumParameter>("Mod Format").Value;
            m_macMeas.DvbAlpha = (int)DataDictionary.SafeGet<IEnumParameter>("Alpha").Value;
			
            //if user define bw  is valid, use user define bw.
            if ((int)DataDictionary.SafeGet<IFrequencyParameter>("UserDefineBW").Value > 0)
            {
                // The int cast runs before the comparison, so a user bandwidth of 0.5 truncates to
                // 0 and falls back to the Radio BW enum value.
                m_macMeas.DvbSystemBandwidth = (int)DataDictionary.SafeGet<IFrequencyParameter>("UserDefineBW").Value;
            }
            else
            {
                // The Radio BW enum's integer value is used directly as the bandwidth, and this
                // bandwidth is the divisor in the sample clock calculation further down.
                m_macMeas.DvbSystemBandwidth = (int)DataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;
            }

            m_macMeas.DvbNumDemodSymbols = DataDictionary.SafeGet<IIntParameter>("NumDemodSymbols").Value;
            m_macMeas.AnalysisSymIndex = DataDictionary.SafeGet<IIntParameter>("AnalysisSymIndex").Value;
            m_macMeas.TPSState = DataDictionary.SafeGet<IBooleanParameter>("TPSAutoDetectorState").Value;
            ILoMapping lo = m_platformDB["LOMapping"] as ILoMapping;
            AssertUtil.DebugAssert("LO Map", lo != null);
            IIntParameter pn = DataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            // The phase noise option is mapped through the platform LO mapping for FFT acquisition
            // with the small table, then converted to the MAC's enum.
            m_macMeas.LOMode = MacEnumConverter.ToMacEnum(lo.Mapping(pn.Value, AcquisitionTech.FFT, 0, double.NaN, PNOMappingTable.Small));

            // A false Transmission flag gives "Non-Hierarchical" and true gives "Hierarchical";
            // the MAC takes this as text.
            if (!DataDictionary.SafeGet<IBooleanParameter>("Transmission").Value)
            {
                m_macMeas.DvbTransmissionType = "Non-Hierarchical";
            }
            else
            {
                m_macMeas.DvbTransmissionType = "Hierarchical";
            }

            // A code rate outside the five listed cases leaves DvbHPCodeRate at whatever value the
            // MAC already held.
            switch ((enumCodeRate)DataDictionary.SafeGet<IEnumParameter>("HPCodeRate").Value)
            {
                case enumCodeRate.CR_1of2:
                    m_macMeas.DvbHPCodeRate = "1/2";
                    break;
                case enumCodeRate.CR_2of3:
                    m_macMeas.DvbHPCodeRate = "2/3";
                    break;
                case enumCodeRate.CR_3of4:
                    m_macMeas.DvbHPCodeRate = "3/4";
                    break;
                case enumCodeRate.CR_5of6:
                    m_macMeas.DvbHPCodeRate = "5/6";
                    break;
                case enumCodeRate.CR_7of8:
                    m_macMeas.DvbHPCodeRate = "7/8";
                    break;
                default:
                    break;
            }

            // Same mapping as the HP rate; an unlisted value leaves DvbLPCodeRate unchanged.
            switch ((enumCodeRate)DataDictionary.SafeGet<IEnumParameter>("LPCodeRate").Value)
            {
                case enumCodeRate.CR_1of2:
                    m_macMeas.DvbLPCodeRate = "1/2";
                    break;
                case enumCodeRate.CR_2of3:
                    m_macMeas.DvbLPCodeRate = "2/3";
                    break;
                case enumCodeRate.CR_3of4:
                    m_macMeas.DvbLPCodeRate = "3/4";
                    break;
                case enumCodeRate.CR_5of6:
                    m_macMeas.DvbLPCodeRate = "5/6";
                    break;
                case enumCodeRate.CR_7of8:
                    m_macMeas.DvbLPCodeRate = "7/8";
                    break;
                default:
                    break;
            }

            // Any interleaver value other than Native is sent as "In-depth".
            if (DataDictionary.SafeGet<IEnumParameter>("InnerInterlvType").Value.Equals(enumInnerInterleaver.Native))
            {
                m_macMeas.DvbInnerInterleaver = "Native";
            }
            else
            {
                m_macMeas.DvbInnerInterleaver = "In-depth";
            }

            // Only RMS yields "RMS"; every other EVMRef value yields "PEAK".
            if ((enumEVMRef)DataDictionary.SafeGet<IEnumParameter>("EVMRef").Value == enumEVMRef.RMS)
            {
                m_macMeas.DvbEVMType = "RMS";
            }
            else
            {
                m_macMeas.DvbEVMType = "PEAK";
            }

            // Every spectrum value other than Normal sets the mirror flag.
            if ((enumSpectrum)DataDictionary.SafeGet<IEnumParameter>("DVBMirrorSpecFlag").Value == enumSpectrum.Normal)
            {
                m_macMeas.DvbMirrorSpectrumFlag = false;
            }
            else
            {
                m_macMeas.DvbMirrorSpectrumFlag = true;
            }

            // Only the NULL payload sets the null packet flag.
            if ((enumPayload)DataDictionary.SafeGet<IEnumParameter>("PayloadType").Value == enumPayload.NULL)
            {
                m_macMeas.DvbNullPacketFlag = true;
            }
            else
            {
                m_macMeas.DvbNullPacketFlag = false;
            }

            m_macMeas.DvbDoBlindEQFlag = DataDictionary.SafeGet<IBooleanParameter>("BlindEqualizationFlag").Value;
            m_macMeas.DvbOutofBandFilteringFlag = DataDictionary.SafeGet<IBooleanParameter>("OutofBandFilteringFlag").Value;

            // This must follow the bandwidth assignment. The result is SampleRate*7/8 as a
            // relative deviation from the system bandwidth. Example: SampleRate 9.142857e6 with
            // bandwidth 8e6 gives 8e6/8e6 - 1 = 0. The arithmetic is double, so a zero bandwidth
            // produces an infinite or NaN value instead of an exception.
            m_macMeas.DvbSampleClockAdjust = (float)(DataDictionary.SafeGet<IDoubleParameter>("SampleRate").Value * 7 / 8 / m_macMeas.DvbSystemBandwidth - 1);
			m_macMeas.DvbSampleClockAdjustState = DataDictionary.SafeGet<IBooleanParameter>("SampleRateState").Value;
            m_macMeas.AutoTuneFlag = DataDictionary.SafeGet<IBooleanParameter>("AutoTuneFlag").Value;
            // Auto-tune sends mode -1 instead of an FFT size and, when the dialog exists, opens
            // the progress dialog with a maximum of 9 steps.
            if (m_macMeas.AutoTuneFlag)
            {
                m_macMeas.DvbMode = -1;
                if (m_AutoDetectProgressDialog != null)
                {
                    m_AutoDetectProgressDialog.SetProgressMax(9);
                    ShowAutoDetectForm();
                }
            }
            else
            {
                m_macMeas.DvbMode = (int)DataDictionary.SafeGet<IEnumParameter>("FFT Size").Value;
            }

            // The division by 8.0 makes this floating point. Example: FFTStartPos 2 with guard
            // interval 4 gives -2/8.0/4*100 = -6.25.
            m_macMeas.SymTimeAdj = (-1) * (int)DataDictionary.SafeGet<IEnumParameter>("FFTStartPos").Value / 8.0 / m_macMeas.DvbGuardInterval * 100;
          // Amplitude, phase and timing tracking are always on, regardless of parameters.
          m_macMeas.TrkAmp = true;
            m_macMeas.TrkPhase = true;
            m_macMeas.TrkTiming = true;
            
            // These three values are replaced further down by the m_ElecAtten, m_ElecAttBypass and
            // m_MechAtten field values.
            m_macMeas.MechAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten").Value;
            m_macMeas.ElecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value;
            m_macMeas.ElecAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten").Value;

            // The preamp settings come from m_data, not DataDictionary.
            IBooleanParameter intPreamp = m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            IEnumParameter intPreampBand = m_data.SafeGet<IEnumParameter>("Internal Preamp Band");

            // Only the two add-on bands select Add1 or Add2; preamp off or any other band gives
            // Standard.
            if (intPreamp.Value)
            {
                switch ((PreampBand)intPreampBand.Value)
                {
                    case PreampBand.AddOnPreamp1:
                        m_macMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.Add1;
                        break;
                    case PreampBand.AddOnPreamp2:
                        m_macMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.Add2;
                        break;
                    default:
                        m_macMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.Standard;
                        break;
                }
            }
            else
            {
                m_macMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.Standard;
            }
			
            m_macMeas.DataSourceLocation = m_diagAcqParamsEvents.PhysicsSourceLocation;
            m_macMeas.DataSourceLocationType = m_diagAcqParamsEvents.PhysicsSourceLocationType;
            m_macMeas.DataSourceSimulationType = m_diagAcqParamsEvents.SimulationType;
			
            // Signal maps to Air, and every other source, Capture included, maps to File.
            m_macMeas.DataSource = GetDataSourceTypeValue((DataSourceSoapp)this.m_dataSource.Value);

            // For Capture, the buffer and IQ table reach the MAC only when the parent application
            // implements IIQCaptureApplication and the buffer-valid flag exists and is true;
            // otherwise the MAC keeps its current buffer.
            if( (DataSourceSoapp)this.m_dataSource.Value == DataSourceSoapp.Capture)
            {
				IIQCaptureApplication iqcApp = this.ParentApplication as IIQCaptureApplication;

                if(iqcApp != null && this.m_isCaptureBufferValid != null && this.m_isCaptureBufferValid.Value)
                {
                    m_macMeas.CaptureBuffer = iqcApp.CaptureBuffer;
                    m_macMeas.SaveCaptureResults(iqcApp.IQDataTable);
                }
            }
           
            AssignOperationUtility.SetupCenterFrequency(m_macMeas, this.DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"));
            // IF gain is either the platform's maximum or zero, with no intermediate setting.
            if (m_IfGainOnOff.Value)
            {
                double maxIfGainInDb_=m_platformDB.SafeGet<double>("MaxIfGainInDb");
                m_macMeas.IFGain = maxIfGainInDb_;
            }
            else
            {
                m_macMeas.IFGain = 0;
            }

            if (_dataDictionary.SafeGet<IBooleanParameter>("AdcDitherState").Value)
            {
                m_macMeas.ADCDither = BriroDor.MAC.PhysicsEnums.AdcDither.On;
            }
            else
            {
                m_macMeas.ADCDither = BriroDor.MAC.PhysicsEnums.AdcDither.Off;
            }
            
            m_macMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(this.DataDictionary, false);
            m_macMeas.IFBW = this.DataDictionary.SafeGet<IFrequencyParameter>("SetupInfoBw").Value; 
            // Prefilter bandwidth, prefilter auto enable and Gaussian filter shape are fixed
            // values here.
            m_macMeas.PreFilterBW = 1e7;
            m_macMeas.PreFilterEnable = BriroDor.MAC.PhysicsEnums.PreFilterEnable.Auto;
            m_macMeas.FilterShape = BriroDor.MAC.PhysicsEnums.RBWType.Gaussian;
            m_macMeas.ElecAttenuation = this.m_ElecAtten.Value;
            m_macMeas.ElecAttBypass = this.m_ElecAttBypass.Value;
            m_macMeas.MechAttenuation = this.m_MechAtten.Value;
            IEnumParameter triggerSource = DataDictionary.SafeGet<IEnumParameter>("TriggerSource");

            // For any trigger source other than free run, 5e-05 is subtracted from the MAC's
            // current TriggerDelay variable rather than from a parameter. Example: 1e-4 becomes
            // 5e-5.
            if(!triggerSource.Value.Equals(TriggerSource.Free_Run))
            {
                m_macMeas.Variables["TriggerDelay"].Value = (double)m_macMeas.Variables["TriggerDelay"].Value + -5e-05;
            }
            
            m_macMeas.TriggerHoldoff = _dataDictionary.SafeGet<ITimeParameter>("Trigger Holdoff").Value;
            m_macMeas.TriggerHoldoffMode = _dataDictionary.SafeGet<IBooleanParameter>("Trigger Holdoff State").Value;
            m_macMeas.UsePreSelector = MicrowavePathStateUtility.SetupUsePreselector(DataDictionary);
                    m_macMeas.LowBandSwitchBypass = MicrowavePathStateUtility.SetupLowBandSwitchBypass(DataDictionary);
            IEnumParameter iRange = _dataDictionary.SafeGet<IEnumParameter>("BBIQ I Range");
            IEnumParameter qRange = _dataDictionary.SafeGet<IEnumParameter>("BBIQ Q Range");

            m_macMeas.BbiqIRange = (BbiqGainRange)iRange.Value;
            m_macMeas.BbiqQRange = (BbiqGainRange)qRange.Value;
        }

        /// <summary>
        /// Maps the UI data source to the MAC type: Signal becomes Air and anything else becomes
        /// File.
        /// </summary>
        private CaptureBufferEnums.DataSourceType GetDataSourceTypeValue(DataSourceSoapp dataSourceUi)
        {
            if (dataSourceUi == DataSourceSoapp.Signal)
            {
                return CaptureBufferEnums.DataSourceType.Air;
            }
            else
            {
                return CaptureBufferEnums.DataSourceType.File;
            }
        }

        /// <summary>
        /// The MAC is aborted before the base class abort runs.
        /// </summary>
        public override void Abort()
        {
            m_macMeas.Abort();

            base.Abort();
        }

        /// <summary>
        /// Besides stopping the MAC, this hides the auto-detect dialog in case setup opened it.
        /// </summary>
        protected override void OnAbort(MeasStateMachine.MeasState lastState)
        {            
            m_macMeas.Abort();
            HideAutoDetectForm();
        }

        /// <summary>
        /// Event handler signature wrapper, so AbortAndRestart can be subscribed to events.
        /// </summary>
        private void AbortAndRestartMeas(object sender, EventArgs e) 
        {
            AbortAndRestart();
        }

        /// <summary>
        /// Copies the average state to the state machine. With averaging on in Repeat mode and a
        /// counter of zero, accumulated averages are cleared before the next run.
        /// </summary>
        protected override void OnReady()
        {
            _measSM.AverageState = _averageState.Value;
            if (_averageState.Value && _averageMode.Value == ExpRepeatParameter.ExpRepeat.Repeat && _averageCounter.Value == 0)
            {
                ClearAverage();
            }
        }

        /// <summary>
        /// Runs the MAC with the inputs set by SetupParametersToMac.
        /// </summary>
        protected override void OnAcquisition()
        {
            m_macMeas.Execute();
        }

        /// <summary>
        /// Results are handled only when m_AcqCompleted is true, but the dialog is hidden in every
        /// case.
        /// </summary>
        protected override void OnProcessResults()
        {
            if (m_AcqCompleted == true)
            {
                // Locks are taken in the order SyncRoot and then DataObject.SyncRoot.
                lock (SyncRoot)
                {
                    if (m_macMeas.StatusBits != null)
                        _statusBitsManager.SetStatusBits(m_macMeas.StatusBits);//send status data to non-meas side.

                    if (m_messageService != null)
                    {
                        // The message is posted or cleared on every pass, so the advisory follows
                        // the current overflow flag.
                        if (this.m_MEROverflowFlag.Value == true)
                        {
                            m_messageService.PostAdvisoryMsg("MER Monitor Completed!");
                        }
                        else
                        {
                            m_messageService.ClearAdvisoryMsg("MER Monitor Completed!");
                        }

                        double MER = DataDictionary.SafeGet<IDoubleParameter>("dvbMER").Value;
                        double iteration = DataDictionary.SafeGet<IDoubleParameter>("MERvsTimeLimit").Value;

                        // A nonzero BER finish counter posts the message, and zero clears it.
                        if (m_BERfinishCounter != 0)
                        {
                            m_messageService.PostAdvisoryMsg("BER calculating finished!");
                        }
                        else
                        {
                            m_messageService.ClearAdvisoryMsg("BER calculating finished!");
                        }
                    }

                    lock (DataObject.SyncRoot)
                    {
                        // With auto-tune off and TPS auto-detect on, both DoProcessResults and
                        // TPSDecoding run.
                        if (!DataDictionary.SafeGet<IBooleanParameter>("AutoTuneFlag").Value)
                        {
                            DoProcessResults();
                        }
                        if (DataDictionary.SafeGet<IBooleanParameter>("AutoTuneFlag").Value//if auto detect or TPS auto auto detect, bool is true.
                                || DataDictionary.SafeGet<IBooleanParameter>("TPSAutoDetectorState").Value)
                        {
                            TPSDecoding();
                        }
                    }
                }
            }
            HideAutoDetectForm();
        }

        //Processing mac results and update data dictionary
        private void DoProcessResults()
        {
            // MAC output is fetched first so that the calculations below work on the latest
            // results.
            GetMacOutput();

            m_messageService.ClearAdvisoryMsg("Calculating BER...");
            
            CalcResultsIQErr();
            
           
            CalcResultsScalars();
			
			CalcResultsIqMeasVec();
           	                    
            // MER-vs-time runs only with the monitor on, no overflow, and enough disk space.
            if (m_MERMonitorState.Value && !m_MEROverflowFlag.Value&&m_diskSpaceEnough)
            {
                CalcMERvsTime();
            }

            Average();
            
            // Set last, so the flag becomes true only after the results and averaging have been
            // updated.
            IBooleanParameter isResultsUpdated = DataDictionary.SafeGet<IBooleanParameter>("IsResultsUpdated");
            isResultsUpdated.Value = true;
        }
    }
}
