/*
 * Copies the measurement's data-dictionary settings into the MAC measurement object m_macMeas
 * before a measurement runs. SetupParametersToMac reads each parameter by name and derives MAC
 * codes from the UI enums. It also writes some values back into the dictionary for display: NP2,
 * the per-PLP vectors and the periodic timer period. State carries over between calls through the
 * one-shot m_resetClockRate flag and the GotFrameLen and GotTrigPeriod latches on m_macMeas. An
 * invalid import file or a failed CheckSettings posts an advisory and calls AbortAndRestart, and
 * the same text is cleared once a later call sees a valid state. GetDataSourceTypeValue turns the
 * UI data source into the capture-buffer enum that the MAC expects.
 */
#region

using System;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MAC.CaptureBufferEnums;
using BriroDor.Messaging;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.TMFramework;
using Agilent.TMFramework.DataAnalysis;
using Agilent.TMFramework.DataVisualization;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;


#endregion

namespace BriroDor.Measurements.T2EVMMeasurement
{
    public partial class T2EVMMeasurement : MeasurementBase, IIQCaptureMeasurement
    {
        /// <summary>
        /// The manual-mode block, which sets FFT size, guard interval, PLPs, L1-post sizes and
        /// frame length, runs only when the auto tune flag is false. When the flag is true,
        /// m_macMeas keeps whatever demodulation values it already holds, and the guard-interval
        /// ratio further down uses that retained GuardInterval code.
        /// </summary>
        private void SetupParametersToMac()
        {
            // With the auto tune flag off, IsMixed is forced false. The Base/Lite frame-length
            // selection further down then takes only its non-mixed branches.
            if (DataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value != true)
            {
                this.m_messageService.ClearAdvisoryMsg("No license for DVB-T2Lite");
                this.m_macMeas.IsMixed = false;
            }

            // The enum's underlying integer becomes the bandwidth number, cast through int to
            // float.
            this.m_macMeas.SystemBandwidth = (float)(int)DataDictionary.SafeGet<IEnumParameter>("Radio BW").Value;

            this.m_macMeas.T2Version_UserSetting = (int)DataDictionary.SafeGet<IEnumParameter>("Version").Value;

            // A SISO transmission forces T2Mode 0 whatever MISOMode is set to; any other
            // transmission mode passes the MISOMode enum's integer through.
            if (DataDictionary.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.SISO))
            {
                this.m_macMeas.T2Mode = 0; // if no miso signal indicated we dont have to remove dvb-t interfernce.
            }
            else
            {
                this.m_macMeas.T2Mode = (int)DataDictionary.SafeGet<IEnumParameter>("MISOMode").Value; // set to SISO, MISO or AUTO.
            }

            // The advisory is posted and cleared under the same text, so it disappears on the
            // first later call that finds the file valid; execution continues to the rest of the
            // setup after AbortAndRestart returns.
            if (DataDictionary.SafeGet<IBooleanParameter>("Import File Valid").Value == false)
            {
                m_messageService.PostAdvisoryMsg("Invalid import file");
                this.AbortAndRestart();
            }
            else
            {
                m_messageService.ClearAdvisoryMsg("Invalid import file");
            }

            this.MeasurementInvalid.Value = false;

            // One-shot reset: the raw sample rate is used without the decoded clock error, the L1
            // detection flags, frame lengths and trigger delays are zeroed, and the flag clears
            // itself so later calls take the SampleRateState branch. Because HasBaseL1Flag and
            // HasLiteL1Flag are now false, the profile block below cannot latch FrameLenBase or
            // FrameLenLite until they are set true again.
            if (this.m_resetClockRate == true)
            {
                this.m_macMeas.ClockRate = DataDictionary.SafeGet<IDoubleParameter>("SampleRate").Value;
                this.m_showCompenClockErr = false;
                this.m_macMeas.HasBaseL1Flag = false;
                this.m_macMeas.HasLiteL1Flag = false;
                this.m_macMeas.FrameLenBase = 0;
                this.m_macMeas.FrameLenLite = 0;
                this.m_macMeas.BaseTrigDelay = 0;
                this.m_macMeas.LiteTrigDelay = 0;
                this.m_macMeas.TrigDelayComp = 0;
                this.m_resetClockRate = false;
            }
            else
                if (DataDictionary.SafeGet<IBooleanParameter>("SampleRateState").Value)
                {   //If Sample Rate Flag is checked, Factor (Clock Error + Demod IF ) into Clock Rate value.
                    // The clock error is added to the UI sample rate; for example, a SampleRate of
                    // 9,142,857 with m_clockErrFromDecode of 12 gives a ClockRate of 9,142,869.
                    // m_showCompenClockErr records that the compensated rate is in use.
                    this.m_macMeas.ClockRate = DataDictionary.SafeGet<IDoubleParameter>("SampleRate").Value + m_clockErrFromDecode;
                    this.m_showCompenClockErr = true;
                }
                else
                {
                    this.m_macMeas.ClockRate = DataDictionary.SafeGet<IDoubleParameter>("SampleRate").Value;
                    this.m_showCompenClockErr = false;
                }

            // AutoDetectKeyValue mirrors the auto tune flag and later decides whether ForceDecode,
            // the period and the frame length are set here.
            this.m_macMeas.AutoDetectKeyValue = DataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value;

            // Only when SyncTrigFlag is false are L1DecodedFlag and TriggerDtc written; otherwise
            // both keep their previous values. A periodic timer, external frame trigger 1 or TTL2
            // trigger together with the Acquisition data source forces L1DecodedFlag true; every
            // other case follows the auto tune flag.
            if (DataDictionary.SafeGet<IBooleanParameter>("SyncTrigFlag").Value == false)
            {
                if (DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.PeriodicTimer) ||
                         DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.ExternalFrameTrigger1) ||
                         DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.Ttl2))
                {
                    if (DataDictionary.SafeGet<IEnumParameter>("DataSource").Value.Equals(DataSourceSoapp.Acquisition))
                    {
                        this.m_macMeas.L1DecodedFlag = true;
                    }
                    else
                    {
                        this.m_macMeas.L1DecodedFlag = DataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value;
                    }
                }
                else
                {
                    this.m_macMeas.L1DecodedFlag = DataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value;
                }

                this.m_macMeas.TriggerDtc = false;
            }

            this.m_macMeas.L1PostScrambled = DataDictionary.SafeGet<IBooleanParameter>("L1Post Scrambled").Value;

            // True only for the Invert choice; any other enum value clears the flag.
            this.m_macMeas.MirrorSpectrumFlag = DataDictionary.SafeGet<IEnumParameter>("MirrorSpecFlag").Value.Equals(enumSpectrum.Invert);
            this.m_macMeas.EqTraining = DataDictionary.SafeGet<IBooleanParameter>("BlindEqualizationFlag").Value;
            this.m_macMeas.AntiAliasFilter = DataDictionary.SafeGet<IBooleanParameter>("OutofBandFilteringFlag").Value;

            this.m_macMeas.BERFlag = DataDictionary.SafeGet<IBooleanParameter>("DecodingState").Value;
            this.m_macMeas.PLPIndexForBER = DataDictionary.SafeGet<IIntParameter>("PLPIndexForBER").Value;

            // Manual mode: the frame structure is not detected from the signal here, so it is
            // built from the user's settings.
            if (DataDictionary.SafeGet<IBooleanParameter>("DVB-T2 Auto Tune Flag").Value != true)
            {   //if we are in Manual mode
                if (DataDictionary.SafeGet<IEnumParameter>("Transmission Mode").Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.MISO))
                {
                    this.m_macMeas.S1_FromMeas = 1;
                }
                else
                {
                    this.m_macMeas.S1_FromMeas = 0;
                }
                //NP2
                IIntParameter np2 = DataDictionary.SafeGet<IIntParameter>("NP2");
                // The result is written back to the NP2 parameter. Each listed size times its NP2
                // gives 16384: 1024×16, 2048×8, 4096×4 and 8192×2. Any other FFTSize value gives
                // 1.
                switch ((int)DataDictionary.SafeGet<IEnumParameter>("FFTSize").Value)
                {
                    case 1024: np2.Value = 16; break;
                    case 2048: np2.Value = 8; break;
                    case 4096: np2.Value = 4; break;
                    case 8192: np2.Value = 2; break;
                    default: np2.Value = 1; break;
                }
                //Guard Interval
                switch ((int)DataDictionary.SafeGet<IEnumParameter>("GI").Value)
                {
                    case 4: this.m_macMeas.GuardInterval = 3; break;
                    case 5: this.m_macMeas.GuardInterval = 3; break;
                    case 6: this.m_macMeas.GuardInterval = 3; break;
                    case 7: this.m_macMeas.GuardInterval = 5; break;
                    case 8: this.m_macMeas.GuardInterval = 2; break;
                    case 14: this.m_macMeas.GuardInterval = 6; break;
                    case 16: this.m_macMeas.GuardInterval = 1; break;
                    case 32: this.m_macMeas.GuardInterval = 0; break;
                    case 128: this.m_macMeas.GuardInterval = 4; break;
                    default: this.m_macMeas.GuardInterval = 3; break;
                }
                //FFT Size
                this.m_macMeas.FFTSize = (int)DataDictionary.SafeGet<IEnumParameter>("FFTSize").Value;
                //Pilot Pattern
                this.m_macMeas.PilotPattern = (int)DataDictionary.SafeGet<IEnumParameter>("Pilot Pattern").Value - 1;
                //NumSlices
                this.m_macMeas.NumSlices = DataDictionary.SafeGet<IIntParameter>("SubSlices Num").Value;
                this.m_macMeas.SubSliceIntvl = DataDictionary.SafeGet<IIntParameter>("SubSlice Interval").Value;
                // number of PLPs
                this.m_macMeas.PLPNum = DataDictionary.SafeGet<IIntParameter>("PLP Num").Value;
                //resize all vectors to hold PLp enumes
                this.m_macMeas.PLPType.Resize(this.m_macMeas.PLPNum);
                this.m_macMeas.PLPStart.Resize(this.m_macMeas.PLPNum);
                this.m_macMeas.PLPMod.Resize(this.m_macMeas.PLPNum);
                this.m_macMeas.PLPRotation.Resize(this.m_macMeas.PLPNum);
                this.m_macMeas.PLPNumBlocks.Resize(this.m_macMeas.PLPNum);
                this.m_macMeas.PLPNumBlocksMax.Resize(this.m_macMeas.PLPNum);
                this.m_macMeas.PLPShortFEC.Resize(this.m_macMeas.PLPNum);
                this.m_macMeas.TimeILLength.Resize(this.m_macMeas.PLPNum);
                this.m_macMeas.PLPCodeRate.Resize(this.m_macMeas.PLPNum);

                //enumes for MAc are stored
                ExportEnumDemodParas();


                //if no PLP number was selected we copy the values from flat UI vector to single PLP parameters.
                //they are created for each PLP to deduce FEC block sizes since these are also used by ignore mode.
                if (this.m_macMeas.PLPNum == 1)
                {
                    int[] DataPlpMod = { (int)DataDictionary.SafeGet<IEnumParameter>("PLP Mod").Value };
                    bool[] DataPlpRotation = { DataDictionary.SafeGet<IBooleanParameter>("PLP Rotation").Value };
                    bool[] DataPlpShortFEC = { DataDictionary.SafeGet<IEnumParameter>("FEC Type").Value.Equals(enumFECType.Short) };
                    int[] DataPlpNumFecBlock = { DataDictionary.SafeGet<IIntParameter>("FEC Block Num").Value };
                    int[] TimeILLength = { DataDictionary.SafeGet<IIntParameter>("Time IL Len").Value };
                    int[] DataPlpCodeRate = { (int)DataDictionary.SafeGet<IEnumParameter>("PLP Cod").Value };

                    DataDictionary.SafeGet<SAListParameter<int>>("PLP Modulation Vec").Value = new SAListValue<int>(DataPlpMod);
                    DataDictionary.SafeGet<SAListParameter<bool>>("Vector-PLP Rotation").Value = new SAListValue<bool>(DataPlpRotation);
                    DataDictionary.SafeGet<SAListParameter<bool>>("FEC Type Vec").Value = new SAListValue<bool>(DataPlpShortFEC);
                    DataDictionary.SafeGet<SAListParameter<int>>("Vector-FEC Block Num").Value = new SAListValue<int>(DataPlpNumFecBlock);
                    DataDictionary.SafeGet<SAListParameter<int>>("Vector-Time IL Length").Value = new SAListValue<int>(TimeILLength);
                    DataDictionary.SafeGet<SAListParameter<int>>("PLP Code Rate Vec").Value = new SAListValue<int>(DataPlpCodeRate);
                }

                // The copy runs only when the modulation vector length equals PLPNum; the other
                // vectors are indexed on that assumption. On a mismatch, the MAC vectors keep
                // their resized contents and the display string vectors are not rewritten.
                if (DataDictionary.SafeGet<SAListParameter<Int32>>("PLP Modulation Vec").Value.Length == this.m_macMeas.PLPNum)
                {
                    for (int i = 0; i < this.m_macMeas.PLPNum; i++)
                    {
                        // For a single PLP no type or start vector was built above, so PLPType[0]
                        // and PLPStart[0] keep whatever the resized vectors hold.
                        if (this.m_macMeas.PLPNum != 1)
                        {
                            this.m_macMeas.PLPType[i] = DataDictionary.SafeGet<SAListParameter<int>>("PLP Type Vec").Value[i];
                            this.m_macMeas.PLPStart[i] = DataDictionary.SafeGet<SAListParameter<int>>("Vector-PLP Start").Value[i];
                        }

                        this.m_macMeas.PLPMod[i] = DataDictionary.SafeGet<SAListParameter<int>>("PLP Modulation Vec").Value[i];
                        // The MAC vectors take integers, so each bool becomes 1 or 0; the same
                        // happens for PLPShortFEC.
                        this.m_macMeas.PLPRotation[i] = (DataDictionary.SafeGet<SAListParameter<bool>>("Vector-PLP Rotation").Value[i] == true) ? 1 : 0;
                        this.m_macMeas.PLPNumBlocks[i] = DataDictionary.SafeGet<SAListParameter<int>>("Vector-FEC Block Num").Value[i];
                        // The maximum block count is set equal to the configured count, so the two
                        // start out identical on every manual setup.
                        this.m_macMeas.PLPNumBlocksMax[i] = this.m_macMeas.PLPNumBlocks[i];
                        this.m_macMeas.PLPShortFEC[i] = (DataDictionary.SafeGet<SAListParameter<bool>>("FEC Type Vec").Value[i] == true) ? 1 : 0;
                        this.m_macMeas.TimeILLength[i] = DataDictionary.SafeGet<SAListParameter<int>>("Vector-Time IL Length").Value[i];
                        this.m_macMeas.PLPCodeRate[i]  = DataDictionary.SafeGet<SAListParameter<int>>("PLP Code Rate Vec").Value[i];
                    }

                    //transform VECTOR-PLP Values
                    String[] VectorPLPType = new String[this.m_macMeas.PLPNum];
                    String[] VectorPLPMod = new String[this.m_macMeas.PLPNum];
                    String[] VectorPLPFECType = new String[this.m_macMeas.PLPNum];
                    String[] VectorPLPCodeRate = new String[this.m_macMeas.PLPNum];

                    for (int i = 0; i < this.m_macMeas.PLPNum; i++)
                    {
                        switch ((int)this.m_macMeas.PLPType[i])
                        {
                            case 0: VectorPLPType[i] = "Common"; break;
                            case 1: VectorPLPType[i] = "Data Type 1"; break;
                            case 2: VectorPLPType[i] = "Data Type 2"; break;
                            default: VectorPLPType[i] = "invalid value"; break;
                        }

                        switch ((int)this.m_macMeas.PLPMod[i])
                        {
                            case 0: VectorPLPMod[i] = "QPSK"; break;
                            case 1: VectorPLPMod[i] = "16QAM"; break;
                            case 2: VectorPLPMod[i] = "64QAM"; break;
                            case 3: VectorPLPMod[i] = "256QAM"; break;
                            default: VectorPLPMod[i] = "invalid value"; break;
                        }

                        switch ((int)this.m_macMeas.PLPCodeRate[i])
                        {
                            case 0: VectorPLPCodeRate[i] = "CR1/2"; break;
                            case 1: VectorPLPCodeRate[i] = "CR3/5"; break;
                            case 2: VectorPLPCodeRate[i] = "CR2/3"; break;
                            case 3: VectorPLPCodeRate[i] = "CR3/4"; break;
                            case 4: VectorPLPCodeRate[i] = "CR4/5"; break;
                            case 5: VectorPLPCodeRate[i] = "CR5/6"; break;
                            default: VectorPLPCodeRate[i] = "invalid value"; break;
                        }

                        if ((int)this.m_macMeas.PLPShortFEC[i] == 1)
                        { VectorPLPFECType[i] = "Short"; }
                        else
                            if ((int)this.m_macMeas.PLPShortFEC[i] == 0)
                            { VectorPLPFECType[i] = "Normal"; }
                            else { VectorPLPFECType[i] = "invalid value"; }
                    }

                    // The string vectors replace the UI display parameters as whole lists, one
                    // entry per PLP.
                    DataDictionary.SafeGet<SAListParameter<string>>("Vector-PLP Type").Value = new SAListValue<string>(VectorPLPType);
                    DataDictionary.SafeGet<SAListParameter<string>>("Vector-PLP Modulation").Value = new SAListValue<string>(VectorPLPMod);
                    DataDictionary.SafeGet<SAListParameter<string>>("Vector-FEC Type").Value = new SAListValue<string>(VectorPLPFECType);
                    DataDictionary.SafeGet<SAListParameter<string>>("Vector-PLP Code Rate").Value = new SAListValue<string>(VectorPLPCodeRate);
                }

                this.m_macMeas.ExtCarrier = DataDictionary.SafeGet<IEnumParameter>("Carrier Mode").Value.Equals(enumCarrierMode.Extended);
                // PAPR values 2, 3, 6 and 7 set TR true, and 0, 1, 4 and 5 set it false; any other
                // value has no case, so TR keeps its value from the previous call.
                switch ((int)DataDictionary.SafeGet<IEnumParameter>("PAPR").Value)
                {
                    case 0:
                    case 1:
                    case 4:
                    case 5: this.m_macMeas.TR = false; break;
                    case 2:
                    case 3:
                    case 6:
                    case 7: this.m_macMeas.TR = true; break;
                }


                this.m_macMeas.L1PostMod = (int)DataDictionary.SafeGet<IEnumParameter>("L1Post Mod").Value;
                this.m_macMeas.NumDataSymbols = DataDictionary.SafeGet<IIntParameter>("Data Symbols").Value;

                int numCells;
                int l1PostFecSize;
                // CalcL1PostSize returns two sizes through out parameters: the cell count goes to
                // L1PostInfoSize and the FEC size goes to L1PostSize.
                CalcL1PostSize(out numCells, out l1PostFecSize);
                this.m_macMeas.L1PostInfoSize = numCells;
                this.m_macMeas.L1PostSize = l1PostFecSize;

                // Frame length is recomputed on every manual-mode call, regardless of GotFrameLen,
                // and feeds the periodic timer period below.
                this.m_macMeas.FrameLen = this.m_macMeas.CalcFrameLen();

                //Periodic Timer Settings when timer source is chosen.
                if (DataDictionary.SafeGet<IEnumParameter>("TriggerSource").Value.Equals(TriggerSource.PeriodicTimer))
                {
                    // With the periodic timer as trigger source, the timer period is set to one
                    // frame length. The MAC variable FrameTriggerPeriod is updated too, but only
                    // if it exists, which the null check tests.
                    DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period").Value = this.m_macMeas.FrameLen;
                    // set the variable of measMovingAvg in ECD class to the new calculated period
                    if (this.m_macMeas.Variables["FrameTriggerPeriod"] != null)
                        this.m_macMeas.Variables["FrameTriggerPeriod"].Value = DataDictionary.SafeGet<ITimeParameter>("Periodic Timer Period").Value;
                }


                // The CheckSettings result is kept on m_macMeas; false posts an advisory and
                // restarts, while true clears the same advisory text.
                this.m_macMeas.ValidSettings = this.m_macMeas.CheckSettings();

                if (this.m_macMeas.ValidSettings == false)
                {
                    m_messageService.PostAdvisoryMsg("Invalid settings");
                    this.AbortAndRestart();
                }
                else
                {
                    m_messageService.ClearAdvisoryMsg("Invalid settings");
                }
            }

            // Converts the MAC guard-interval code to a fraction of the symbol, in both manual and
            // auto mode. Case order does not affect matching, so codes 4, 5 and 6 reach their own
            // cases, and only code 3 or unlisted codes fall to 1/4.
            double gi = 0.0;
            //GUARD INTERVAL ENUM to Ratio conversion
            switch ((int)this.m_macMeas.GuardInterval)
            {
                case 0: gi = 1.0 / 32.0; break;
                case 1: gi = 1.0 / 16.0; break;
                case 2: gi = 1.0 / 8.0; break;
                default: gi = 1.0 / 4.0; break;

                //ext guard intervals for 32k fft
                case 4: gi = 1.0 / 128.0; break;
                case 5: gi = 19.0 / 128.0; break;
                case 6: gi = 19.0 / 128.0 / 2.0; break;
            }

            // Maps the FFTStartPos choice to k/8 for k from 0 to 8; an unmatched value leaves the
            // ratio at 0.
            double fftStartRatio = 0.0;
            //fft Start Pos
            switch ((FFTStartPosEnum)DataDictionary.SafeGet<IEnumParameter>("FFTStartPos").Value)
            {
                case FFTStartPosEnum.CP_0of8: fftStartRatio = 0.0; break;
                case FFTStartPosEnum.CP_1of8: fftStartRatio = 1.0 / 8.0; break;
                case FFTStartPosEnum.CP_2of8: fftStartRatio = 2.0 / 8.0; break;
                case FFTStartPosEnum.CP_3of8: fftStartRatio = 3.0 / 8.0; break;
                case FFTStartPosEnum.CP_4of8: fftStartRatio = 4.0 / 8.0; break;
                case FFTStartPosEnum.CP_5of8: fftStartRatio = 5.0 / 8.0; break;
                case FFTStartPosEnum.CP_6of8: fftStartRatio = 6.0 / 8.0; break;
                case FFTStartPosEnum.CP_7of8: fftStartRatio = 7.0 / 8.0; break;
                case FFTStartPosEnum.CP_8of8: fftStartRatio = 1.0; break;
            }
            this.m_macMeas.FFTStartPosition = fftStartRatio;


            // Both branches compute -ratio × gi × 100. For example, CP_4of8 (0.5) with a guard
            // interval of 1/8 gives -0.5 × 0.125 × 100 = -6.25.
            if (this.m_macMeas.AntiAliasFilter)
            {
                this.m_macMeas.SymTimeAdj = -fftStartRatio * gi * 100;
            }
            else
            {
                this.m_macMeas.SymTimeAdj = -fftStartRatio * gi * 100;
            }

            // Convert LO_OPTIONS (PNO Opt) into LOMode
            ILoMapping m_map = m_platformDB["LOMapping"] as ILoMapping;
            BriroDor.Utils.AssertUtil.DebugAssert("LO Map", m_map != null,
                                                    "LO Mapping array object is null", "",
                                                    null);

            IIntParameter LoPnoOptParam = DataDictionary.SafeGet<IIntParameter>("Phase Noise Opt");
            // The Phase Noise Opt integer is mapped through the IqSoft acquisition and the
            // SignalAnalyzerMainModel table, then converted to the MAC LO mode enum.
            this.m_macMeas.LOMode = MacEnumConverter.ToMacEnum(m_map.Mapping(LoPnoOptParam.Value, AcquisitionTech.IqSoft, 0.0,
                                                  double.NaN, PNOMappingTable.SignalAnalyzerMainModel));

            // Configure the profile being analyzed (Base or Lite) if the measurement
            // is not in Auto Detect DVB-T2 mode
            // The ECD code internally handles the L1 from this information and how it is constructed
            if (DataDictionary.SafeGet<IEnumParameter>("T2Profile").Value.Equals(enumProfile.Base))
            {
                // The Base frame length is latched once, while GotFrameLen is false. A mixed
                // signal needs both Base and Lite L1 to have been seen; a non-mixed signal needs
                // only Base L1. For example, IsMixed false, HasBaseL1Flag true and GotFrameLen
                // false give FrameLen = FrameLenBase, and later calls skip this step.
                this.m_macMeas.BaseProfileAnalysis = true;

                if ((this.m_macMeas.GotFrameLen == false && (  // No manually configured frame length has been received yet and...
                      (this.m_macMeas.IsMixed && this.m_macMeas.HasBaseL1Flag && this.m_macMeas.HasLiteL1Flag)     //    It's a Mixed profile transmission and the
                     || (this.m_macMeas.IsMixed == false && this.m_macMeas.HasBaseL1Flag))))                       // Base L1 has already been detected
                {
                    this.m_macMeas.FrameLen = this.m_macMeas.FrameLenBase;
                    this.m_macMeas.GotFrameLen = true;
                }
            }
            else
            {
                // Same latch as the Base branch, but for Lite: a non-mixed signal needs only Lite
                // L1, and a mixed signal needs both.
                this.m_macMeas.BaseProfileAnalysis = false;

                if (this.m_macMeas.GotFrameLen == false)  // No manually configured frame length has been received yet and...
                { //                                    (It's a Mixed profile transmission and the     or    Lite L1 has already been detected)
                    if ((this.m_macMeas.IsMixed && this.m_macMeas.HasBaseL1Flag && this.m_macMeas.HasLiteL1Flag) || (this.m_macMeas.IsMixed == false && this.m_macMeas.HasLiteL1Flag))
                    {
                        this.m_macMeas.FrameLen = this.m_macMeas.FrameLenLite;
                        this.m_macMeas.GotFrameLen = true;
                    }
                }
            }

            // if no auto detect trigger delay comp from MAc will be used
            if (this.m_macMeas.AutoDetectKeyValue == false)
            {
                this.m_macMeas.ForceDecode = true;
                // These can be used when not in AutoDetect mode if manually triggering is desired
                // (Whith the current MAC layer, a trigger frame is required for L1 parsing)
                if (this.m_macMeas.GotTrigPeriod == false)
                {
                    this.m_macMeas.Period = this.m_macMeas.CalcPeriod();
                    this.m_macMeas.GotTrigPeriod = true;
                }
                // These can be used when not in AutoDetect mode if manually triggering is desired
                // (Whith the current MAC layer, a trigger frame is required for L1 parsing)
                if (this.m_macMeas.GotFrameLen == false)
                {
                    this.m_macMeas.FrameLen = this.m_macMeas.CalcFrameLen();
                    this.m_macMeas.GotFrameLen = true;
                }
            }

            // Attenuation and bypass are copied unchanged from the UI parameters.
            this.m_macMeas.MechAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten").Value;
            this.m_macMeas.ElecAttBypass = DataDictionary.SafeGet<IBooleanParameter>("Electrical Atten Bypass").Value;
            this.m_macMeas.ElecAttenuation = DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten").Value;           

            // set up internal preamp for the MAC call
            var enableParam = this.m_data.SafeGet<IBooleanParameter>("Internal Preamp");
            var preampBand = this.m_data.SafeGet<IEnumParameter>("Internal Preamp Band");

            // The preamp is enabled only when the Internal Preamp flag is on and the band is Low
            // or Full; any other band, or a disabled flag, gives OFF.
            if (enableParam.Value)
            {
                switch ((BriroDor.Types.PreampBand)preampBand.Value)
                {
                    case BriroDor.Types.PreampBand.Low:
                        this.m_macMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.ENABLED_LOW_BAND;
                        break;

                    case BriroDor.Types.PreampBand.Full:
                        this.m_macMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.ENABLED_FULL_BAND;
                        break;

                    default:
                        this.m_macMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.OFF;
                        break;
                }
            }
            else
            {
                this.m_macMeas.PreAmpMode = BriroDor.MAC.PhysicsEnums.PreAmpMode.OFF;
            }

            // Source location and simulation type come from the diagnostic acquisition event
            // object, not from the data dictionary.
            this.m_macMeas.DataSourceLocation = this.m_diagAcqParamsEvents.PhysicsSourceLocation;
            this.m_macMeas.DataSourceLocationType = this.m_diagAcqParamsEvents.PhysicsSourceLocationType;
            this.m_macMeas.DataSourceSimulationType = this.m_diagAcqParamsEvents.SimulationType;
            this.m_macMeas.DataSource = this.GetDataSourceTypeValue((DataSourceSoapp)this.m_dataSource.Value);
            
            // With Memory as source, the capture buffer is handed to the MAC and the IQ data table
            // saved. This happens only when the parent application implements
            // IIQCaptureApplication and the capture-buffer-valid parameter exists and is true;
            // otherwise nothing is attached.
            if ((DataSourceSoapp)this.m_dataSource.Value == DataSourceSoapp.Memory)
            {
                IIQCaptureApplication myApp = this.ParentApplication as IIQCaptureApplication;
                if (myApp != null && m_isCaptureBufferValid != null && m_isCaptureBufferValid.Value == true)
                {
                    m_macMeas.CaptureBuffer = myApp.CaptureBuffer;
                    m_macMeas.SaveCaptureResults(myApp.IQDataTable);
                }
            }           

            // Set the center frequency
            AssignOperationUtility.SetupCenterFrequency(this.m_macMeas, DataDictionary.SafeGet<IFrequencyParameter>("Center Frequency"));

            // Configure IF path
            if (m_IfGainOnOff.Value)
            {
                double maxIfGain = m_platformDB.SafeGet<double>("MaxIfGainInDb");
                this.m_macMeas.IFGain = maxIfGain;
            }
            else
            {
                this.m_macMeas.IFGain = 0.0;
            }

            if (this._dataDictionary.SafeGet<IBooleanParameter>("AdcDitherState").Value)
            {
                this.m_macMeas.ADCDither = BriroDor.MAC.PhysicsEnums.AdcDither.Enabled;
            }
            else
            {
                this.m_macMeas.ADCDither = BriroDor.MAC.PhysicsEnums.AdcDither.Disabled;
            }
            // Automation type and IF bandwidth are derived from the data dictionary; IFBW takes
            // the SetupInfoBw value.
            this.m_macMeas.IFTypeAuto = IFPathStateHelpers.SetIfAutomationType(this.DataDictionary, false);
            this.m_macMeas.IFBW = DataDictionary.SafeGet<IFrequencyParameter>("SetupInfoBw").Value;

            // Configure microwave path
            this.m_macMeas.UsePreSelector = ((MicrowavePathStateUtility.SetupUsePreselector(this.DataDictionary)));
            this.m_macMeas.LowBandSwitchBypass = ((MicrowavePathStateUtility.SetupLowBandSwitchBypass(this.DataDictionary)));

            // Configure BBIQ path
            var bbiqIRange = this._dataDictionary.SafeGet<IEnumParameter>("BBIQ I Range");
            var bbiqQRange = this._dataDictionary.SafeGet<IEnumParameter>("BBIQ Q Range");
         
            this.m_macMeas.BbiqIRange = (BriroDor.Types.BbiqGainRange)bbiqIRange.Value;
            this.m_macMeas.BbiqQRange = (BriroDor.Types.BbiqGainRange)bbiqQRange.Value;
        }

        /// <summary>
        /// Only Acquisition maps to Acquisition; every other UI source value, Memory included, maps
        /// to Memory.
        /// </summary>
        private BriroDor.MAC.CaptureBufferEnums.DataSourceType GetDataSourceTypeValue(BriroDor.Types.DataSourceSoapp dataSourceUi)
        {
            switch (dataSourceUi)
            {
                case BriroDor.Types.DataSourceSoapp.Acquisition:
                    return BriroDor.MAC.CaptureBufferEnums.DataSourceType.Acquisition;

                default:
                    return BriroDor.MAC.CaptureBufferEnums.DataSourceType.Memory;
            }
        }
    }
}
