using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.ComponentModel;

using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Vsa;
using Agilent.Common;
using Keysight.SA.Data;
using BriroDor.Physics;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Dsp;
using Keysight.SA.InstConfInterfaces;

using BriroDor.Graph.DrawEngine;               // Defines ILineTraceEnvelope. 
using BriroDor.Graph.DrawEngine.Wpf;           // Defines MarkerArrowDropLineStyle
using Agilent.TMFramework.DataAnalysis;
using BriroDor.MAC.PhysicsEnums;
#if FRAMEWORK_v3_3
using Agilent.TMFramework.DataVisualization;
#endif

using Spa = BriroDor.Physics.Analog;
using Spd = Agilent.TMFrameworkInternal.DataAnalysis.Dsp;
using Sp = BriroDor.Physics;
using Aa = BriroDor.Application;
using Dac = BriroDor.DataAccessClient;
using Mcda = BriroDor.MeasCoreDAClient;

using ImPreview = BriroDor.ImagePreview;
using Agilent.TMFrameworkInternal.DataVisualization;


namespace BriroDor.Measurements.CombinedWcdma
{
    /// <summary>
    /// The measurement's result state.
    /// </summary>
    [DesignerCategory("")]
    public class ResultStateFactory : StateFactoryBase
    {
#region Member Variables
        #region Measurement Results
        #region Result Vector Array

        IListParameterArray m_ResultVectors = new ListParameterArray();

        #endregion

        #region Integer Parameter Handles
        IListParameter m_ScalarResults1;
        IIntParameter m_dpcchSlotFormatDetected;
        IIntParameter m_prachPreambleSignatureDetected;
        IListParameter m_EvmVector;
        IListParameter m_MagErrorVector;
        IListParameter m_PhaseErrorVector;
        IListParameter m_IqTraceVector;
        IListParameter m_PassFailList;

        IIntParameter m_RmsEvmPassFail;
        IIntParameter m_PeakEvmPassFail;
        IIntParameter m_RhoPassFail;
        IIntParameter m_PeakCdePassFail;
        IIntParameter m_FreqErrorPassFail;
        IIntParameter m_CpichPowerPassFail;

        IListParameter m_OvsfResultsVector;
        IListParameter m_SingleSlotCdpVector;
        IListParameter m_SingleSlotSymbolWidth;
        IListParameter m_SingleSlotActiveStates;
        IListParameter m_RmsEvmVectorPerSlot;
        IListParameter m_PeakCdeTraceVector;

        IListParameter m_FreqErrorVectorPerSlot;
        IListParameter m_SlotCpichPowerVector;
        IListParameter m_SlotAverageTotalPowerVector;
        #endregion
        #region Double Parameter Handles
        IListParameter  m_ScalarResults14;
        IDoubleParameter m_RmsEvmAvg;
        IDoubleParameter m_PeakEvmAvg;
        IDoubleParameter m_MagErrorAvg;
        IDoubleParameter m_PhaseErrorAvg;
        
        IRelativeAmplitudeParameter m_IqOffsetAvg;
        IFrequencyParameter m_FreqErrorAvg;
        IDoubleParameter m_RhoResultAvg;
        IRelativeAmplitudeParameter m_PeakCdeAvg;
        IIntParameter m_PeakCdeChNum;
        IIntParameter m_NumOfActiveChannelsAvg;
        IDoubleParameter m_TimeOffsetAvg;
        IRelativeAmplitudeParameter m_CpichPowerSlotAvg;
        IAmplitudeParameter m_TotalPowerSlotAvg;
        IIntParameter m_FirstSlotNumber;

        IListParameter m_ScalarResults15;

        IDoubleParameter m_RmsEvmMax;
        IDoubleParameter m_PeakEvmMax;
        IDoubleParameter m_MagErrorMax;
        IDoubleParameter m_PhaseErrorMax;
        
        IRelativeAmplitudeParameter m_IqOffsetMax;
        IFrequencyParameter m_FreqErrorMax;
        IDoubleParameter m_RhoResultMax;
        IRelativeAmplitudeParameter m_PeakCdeMax;
        IDoubleParameter m_TimeOffsetMax;
        IRelativeAmplitudeParameter m_CpichPowerSlotMax;
        IAmplitudeParameter m_TotalPowerSlotMax;

        IListParameter m_IqCompensatedVector;
        IListParameter m_SlotPeakCdeCodeLevel;
        IListParameter m_SlotPeakCdeCodeIndex;
        IListParameter m_SlotPeakCdeIqPart;
        IListParameter m_SlotPeakCdeValue;
        IListParameter m_ActiveSlotFlagVector;

        IIntParameter m_PeakCdeCodeLevel;
        IStringParameter m_PeakCdeCodeIq;
        IRelativeAmplitudeParameter m_PeakActiveCdeAvg;
        IRelativeAmplitudeParameter m_PeakActiveCdeMax;
        IIntParameter m_PeakActiveCdeCodeLevel;
        IIntParameter m_PeakActiveCdeCodeIndex;
        IStringParameter m_PeakActiveCdeIqPart;
        IIntParameter m_NumOfActiveChannelsMax;
        IListParameter m_FirstPcgIndexVectorSlot;
        IListParameter m_MagErrorVectorPerSlot;
        IListParameter m_PhaseErrorVectorPerSlot;


        IDoubleParameter m_RhoMeasOffset;
        IDoubleParameter m_RmsEvmMeasOffset;
        IDoubleParameter m_PeakEvmMeasOffset;
        IFrequencyParameter m_FreqErrorMeasOffset;
        IRelativeAmplitudeParameter m_CpichPowerMeasOffset;
        IAmplitudeParameter m_TotalPowerMeasOffset;
        IDoubleParameter m_MagErrorMeasOffset;
        IDoubleParameter m_PhaseErrorMeasOffset;
        IRelativeAmplitudeParameter m_IqOffsetMeasOffset;
        IDoubleParameter m_TimeOffsetMeasOffset;
        IIntParameter m_NumOfActiveChannelsMeasOffset;
        IRelativeAmplitudeParameter m_PeakCdeMeasOffset;
        IIntParameter m_PeakCdeCodeLevelMeasOffset;
        IIntParameter m_PeakCdeCodeIndexMeasOffset;
        IStringParameter m_PeakCdeIqPartMeasOffset;
        IRelativeAmplitudeParameter m_PeakActiveCdeMeasOffset;
        IIntParameter m_PeakActiveCdeCodeLevelMeasOffset;
        IIntParameter m_PeakActiveCdeCodeIndexMeasOffset;
        IStringParameter m_PeakActiveCdeIqPartMeasOffset;

        IAmplitudeParameter m_PschAvgPower;
        IAmplitudeParameter m_SschAvgPower;
        IIntParameter m_PreambleSignatureResult;

        IListParameter m_IPolarVector;
        IListParameter m_QPolarVector;
        IListParameter m_IFullPolarVector;
        IListParameter m_QFullPolarVector;

        IListParameter m_SingleSlotSymbolRate;

        IBooleanParameter m_PassFail;
        
        IListParameter m_PassFailListMeasOffset;
        IListParameter m_PassFailListAverage;
        IListParameter m_PassFailListPeak;

        IDoubleParameter m_IOffsetAvg;
        IDoubleParameter m_IOffsetMax;
        IDoubleParameter m_QOffsetAvg;
        IDoubleParameter m_QOffsetMax;
        IListParameterArray m_ResultTraceArray;
        IAmplitudeParameterArray m_OffsetPowerArray;
        SAListParameter<float> m_rfEnvelopeTrace;
        IFrequencyParameter m_infoBw;
        IEnumParameter m_ifFilterType;
        IIntParameter m_numOfSamples;
        ITimeParameter m_sampleInterval;
        ITimeParameter m_captureTime;
        #endregion
        #endregion


        #endregion

        #region Constructor & Initializers
        public ResultStateFactory(Hashtable platform)
            : base("ResultStateFactory")
        {
            int noar = 0;

            #region Measurement Results
            m_ResultVectors.Key = "MEAS/READ/FETC Results";
            m_ResultVectors.Size = 20;
            m_ScalarResults1 = m_ResultVectors[1];
            m_ScalarResults1.Key = "Scalar Results n=1";

            m_dpcchSlotFormatDetected = new IntParameter();
            m_dpcchSlotFormatDetected.Key = "Dpcch Slot Format Detected";
            m_prachPreambleSignatureDetected = new IntParameter();
            m_prachPreambleSignatureDetected.Key = "Prach Preamble Signature Detected";            
            m_EvmVector = m_ResultVectors[2];
            m_EvmVector.Key = "EVM Vector";
            m_MagErrorVector = m_ResultVectors[3];
            m_MagErrorVector.Key = "Mag Error Vector";
            m_PhaseErrorVector = m_ResultVectors[4];
            m_PhaseErrorVector.Key = "Phase Error Vector";

            m_IqTraceVector = m_ResultVectors[5];
            m_IqTraceVector.Key = "IQ Trace Vector";
            m_PassFailList = m_ResultVectors[6];
            m_PassFailList.Key = "Pass/Fail List";

            m_RmsEvmPassFail = new IntParameter();
            m_RmsEvmPassFail.Key = "RMS EVM Pass/Fail Result";
            m_PeakEvmPassFail = new IntParameter();
            m_PeakEvmPassFail.Key = "Peak EVM Pass/Fail Result";
            m_RhoPassFail = new IntParameter();
            m_RhoPassFail.Key = "Rho Pass Fail";
            m_PeakCdePassFail = new IntParameter();
            m_PeakCdePassFail.Key = "Peak CDE Pass/Fail";
            m_FreqErrorPassFail = new IntParameter();
            m_FreqErrorPassFail.Key = "Frequency Error Pass/Fail";
            m_CpichPowerPassFail = new IntParameter();
            m_CpichPowerPassFail.Key = "CPICH Power over a Frame Pass/Fail";

            m_OvsfResultsVector = m_ResultVectors[7];
            m_OvsfResultsVector.Key = "OVSF Results Vector";
            m_SingleSlotCdpVector = m_ResultVectors[8];
            m_SingleSlotCdpVector.Key = "CDP Vector of Single Slot";
            m_SingleSlotSymbolWidth = new ListParameter();
            m_SingleSlotSymbolWidth.Key = "Symbol Width of Single Slot";
            m_SingleSlotActiveStates = new ListParameter();
            m_SingleSlotActiveStates.Key = "Active State of Single Slot";
            m_RmsEvmVectorPerSlot = m_ResultVectors[9];
            m_RmsEvmVectorPerSlot.Key = "RMS EVM Vector per Slot";
            m_PeakCdeTraceVector = m_ResultVectors[10];
            m_PeakCdeTraceVector.Key = "Peak CDE All Info Trace Vector";

            m_FreqErrorVectorPerSlot = m_ResultVectors[11];
            m_FreqErrorVectorPerSlot.Key = "Frequency Error per Slot";

            m_SlotCpichPowerVector = m_ResultVectors[12];
            m_SlotCpichPowerVector.Key = "Slot CPICH Power Vector";
            m_SlotAverageTotalPowerVector = m_ResultVectors[13];
            m_SlotAverageTotalPowerVector.Key = "Slot Average Total Power Vector";
            m_ScalarResults14 = m_ResultVectors[14];
            m_ScalarResults14.Key = "Scalar Results n=14";
            m_RmsEvmAvg = new DoubleParameter();
            m_RmsEvmAvg.Key = "RMS EVM Avg";
            m_RmsEvmAvg.FormatString = "{0:F2}";
            m_RmsEvmAvg.FormattedValueSuffix = "%";

            m_PeakEvmAvg = new DoubleParameter();
            m_PeakEvmAvg.Key = "Peak EVM Avg";
            m_PeakEvmAvg.FormatString = "{0:F2}";
            m_PeakEvmAvg.FormattedValueSuffix = "%";

            m_MagErrorAvg = new DoubleParameter();
            m_MagErrorAvg.Key = "Mag Error Avg";
            m_MagErrorAvg.FormatString = "{0:F2}";
            m_MagErrorAvg.FormattedValueSuffix = "%";

            m_PhaseErrorAvg = new DoubleParameter();
            m_PhaseErrorAvg.Key = "Phase Error Avg";
            m_PhaseErrorAvg.FormatString = "{0:F2}";
            m_PhaseErrorAvg.FormattedValueSuffix = "°";

            m_IqOffsetAvg = new RelativeAmplitudeParameter();
            m_IqOffsetAvg.Key = "I/Q Offset";
            m_IqOffsetAvg.FormatString = "{0:F2}dB";

            //For Avg FtErr have units as Hz, originall comes back as Hz
            m_FreqErrorAvg = new FrequencyParameter();
            m_FreqErrorAvg.Key = "Frequency Error Avg";
            m_FreqErrorAvg.FormatString = "{0:F2}Hz";

            m_RhoResultAvg = new DoubleParameter();//original units: none
            m_RhoResultAvg.Key = "Rho Result Avg";
            m_RhoResultAvg.FormatString = "{0:F5}";

            m_PeakCdeAvg = new RelativeAmplitudeParameter();
            m_PeakCdeAvg.Key = "Peak Cde Result Avg";
            m_PeakCdeAvg.FormatString = "{0:F2}dB";

            m_PeakCdeChNum = new IntParameter();//original units: None
            m_PeakCdeChNum.Key = "Peak Cde Channel Number";

            m_NumOfActiveChannelsAvg = new IntParameter();//original units: None
            m_NumOfActiveChannelsAvg.Key = "Number of Active Channels Averaged";

            m_TimeOffsetAvg = new DoubleParameter();//original units: chips
            m_TimeOffsetAvg.Key = "Time Offset Result";
            m_TimeOffsetAvg.FormatString = "{0:F3}";
            m_TimeOffsetAvg.FormattedValueSuffix = "chips";

            m_CpichPowerSlotAvg = new RelativeAmplitudeParameter();
            m_CpichPowerSlotAvg.Key = "CPICH Power over a Slot";
            m_CpichPowerSlotAvg.FormatString = "{0:F2}dB";

            m_TotalPowerSlotAvg = new AmplitudeParameter();//original units: dBm
            m_TotalPowerSlotAvg.NanAllowed = true;
            m_TotalPowerSlotAvg.Key = "Total Power over a Slot";
            m_TotalPowerSlotAvg.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_TotalPowerSlotAvg.FormatString = "{0:F2}dBm";

            m_FirstSlotNumber = new IntParameter();
            m_FirstSlotNumber.Key = "First Slot Number";

            m_ScalarResults15 = m_ResultVectors[15];
            m_ScalarResults15.Key = "Scalar Results n=15";
            m_RmsEvmMax = new DoubleParameter();
            m_RmsEvmMax.Key = "RMS EVM Max";
            m_RmsEvmMax.FormatString = "{0:F2}";
            m_RmsEvmMax.FormattedValueSuffix = "%";

            m_PeakEvmMax = new DoubleParameter();
            m_PeakEvmMax.Key = "Peak EVM PeakHold Max";
            m_PeakEvmMax.FormatString = "{0:F2}";
            m_PeakEvmMax.FormattedValueSuffix = "%";

            m_MagErrorMax = new DoubleParameter();
            m_MagErrorMax.Key = "Mag Error Max";
            m_MagErrorMax.FormatString = "{0:F2}";
            m_MagErrorMax.FormattedValueSuffix = "%";

            m_PhaseErrorMax = new DoubleParameter();
            m_PhaseErrorMax.Key = "Phase Error Max";
            m_PhaseErrorMax.FormatString = "{0:F2}";
            m_PhaseErrorMax.FormattedValueSuffix = "°";

            m_IqOffsetMax = new RelativeAmplitudeParameter();
            m_IqOffsetMax.Key = "I/Q Offset Max";
            m_IqOffsetMax.FormatString = "{0:F2}dB";

            // For Max FtErr keep as Hz having units comback in Hz
            m_FreqErrorMax = new FrequencyParameter();
            m_FreqErrorMax.Key = "Frequency Error Max";
            m_FreqErrorMax.FormatString = "{0:F2}Hz";

            m_RhoResultMax = new DoubleParameter();//original units: none
            m_RhoResultMax.Key = "Rho Result Max";
            m_RhoResultMax.FormatString = "{0:F5}";

            m_PeakCdeMax = new RelativeAmplitudeParameter();
            m_PeakCdeMax.Key = "Peak Cde Result Max";
            m_PeakCdeMax.FormatString = "{0:F2}dB";
            m_TimeOffsetMax = new DoubleParameter();//original units: chips
            m_TimeOffsetMax.Key = "Time Offset Result Max";
            m_TimeOffsetMax.FormatString = "{0:F3}";
            m_TimeOffsetMax.FormattedValueSuffix = "chips";
            m_CpichPowerSlotMax = new RelativeAmplitudeParameter();
            m_CpichPowerSlotMax.Key = "CPICH Power over a Slot Max";
            m_CpichPowerSlotMax.FormatString = "{0:F2}dB";

            m_TotalPowerSlotMax = new AmplitudeParameter();//original units: dBm
            m_TotalPowerSlotMax.NanAllowed = true;
            m_TotalPowerSlotMax.Key = "Total Power over a Slot Max";
            m_TotalPowerSlotMax.InternalUnit = AntennaAmplitudeUnit.dBm;
            m_TotalPowerSlotMax.FormatString = "{0:F2}dBm";

            m_IqCompensatedVector = new ListParameter();
            m_IqCompensatedVector.Key = "IQ Compensated Vector";
            m_SlotPeakCdeCodeLevel = new ListParameter();
            m_SlotPeakCdeCodeLevel.Key = "Slot Peak CDE Code Level";
            m_SlotPeakCdeCodeIndex = new ListParameter();
            m_SlotPeakCdeCodeIndex.Key = "Slot Peak CDE Code Index";
            m_SlotPeakCdeIqPart = new ListParameter();
            m_SlotPeakCdeIqPart.Key = "Slot Peak CDE I/Q Part";
            m_SlotPeakCdeValue = new ListParameter();
            m_SlotPeakCdeValue.Key = "Slot Peak CDE Value";
            m_ActiveSlotFlagVector = new ListParameter();
            m_ActiveSlotFlagVector.Key = "Active Slot Flag Vector";
            m_ActiveSlotFlagVector.ElementType = new BooleanParameter();

            m_PeakCdeCodeLevel = new IntParameter();
            m_PeakCdeCodeLevel.Key = "Peak CDE Code Level";
            m_PeakCdeCodeLevel.FormatString = "{0:D}";

            m_PeakCdeCodeIq = new StringParameter();
            m_PeakCdeCodeIq.Key = "Peak CDE Code I/Q Type";
            
            m_PeakActiveCdeAvg = new RelativeAmplitudeParameter();
            m_PeakActiveCdeAvg.Key = "Peak Active CDE Averaged";
            m_PeakActiveCdeAvg.FormatString = "{0:F2}dB";
            m_PeakActiveCdeMax = new RelativeAmplitudeParameter();
            m_PeakActiveCdeMax.Key = "Peak Active CDE Max";
            m_PeakActiveCdeMax.FormatString = "{0:F2}dB";
            m_PeakActiveCdeCodeLevel = new IntParameter();
            m_PeakActiveCdeCodeLevel.Key = "Peak Active CDE Code Level";
            m_PeakActiveCdeCodeLevel.FormatString = "{0:D}";
            m_PeakActiveCdeCodeIndex = new IntParameter();
            m_PeakActiveCdeCodeIndex.Key = "Peak Active CDE Code Index";
            m_PeakActiveCdeCodeIndex.FormatString = "{0:D}";
            m_PeakActiveCdeIqPart = new StringParameter();
            m_PeakActiveCdeIqPart.Key = "Peak Active CDE I/Q Type";

            m_NumOfActiveChannelsMax = new IntParameter();//original units: None
            m_NumOfActiveChannelsMax.Key = "Number of Active Channels Peak";
            m_FirstPcgIndexVectorSlot = new ListParameter();
            m_FirstPcgIndexVectorSlot.Key = "First PCG Index Vector per Slot";
            m_MagErrorVectorPerSlot = new ListParameter();
            m_MagErrorVectorPerSlot.Key = "RMS Magnitude Error per Slot";
            m_PhaseErrorVectorPerSlot = new ListParameter();
            m_PhaseErrorVectorPerSlot.Key = "RMS Phase Error per slot";
            

            m_RhoMeasOffset = new DoubleParameter();
            m_RhoMeasOffset.Key = "RHO Meas Offset";
            m_RmsEvmMeasOffset = new DoubleParameter();
            m_RmsEvmMeasOffset.Key = "RMS EVM Meas Offset";
            m_PeakEvmMeasOffset = new DoubleParameter();
            m_PeakEvmMeasOffset.Key = "Peak EVM Meas Offset";
            m_FreqErrorMeasOffset = new FrequencyParameter();
            m_FreqErrorMeasOffset.Key = "Frequency Error Meas Offset";
            m_CpichPowerMeasOffset = new RelativeAmplitudeParameter();
            m_CpichPowerMeasOffset.Key = "CPICH Power Meas Offset";
            m_TotalPowerMeasOffset = new AmplitudeParameter();
            m_TotalPowerMeasOffset.NanAllowed = true;
            m_TotalPowerMeasOffset.Key = "Total Power Meas Offset";
            m_MagErrorMeasOffset = new DoubleParameter();
            m_MagErrorMeasOffset.Key = "Mag Error Meas Offset";
            m_PhaseErrorMeasOffset = new DoubleParameter();
            m_PhaseErrorMeasOffset.Key = "Phase Error Meas Offset";
            m_IqOffsetMeasOffset = new RelativeAmplitudeParameter();
            m_IqOffsetMeasOffset.Key = "I/Q Offset Meas Offset";
            m_TimeOffsetMeasOffset = new TimeParameter();
            m_TimeOffsetMeasOffset.Key = "Time Offset Meas Offset";
            m_NumOfActiveChannelsMeasOffset = new IntParameter();
            m_NumOfActiveChannelsMeasOffset.Key = "Number of Active Channels Meas Offset";
            m_PeakCdeMeasOffset = new RelativeAmplitudeParameter();
            m_PeakCdeMeasOffset.Key = "Peak CDE Meas Offset";
            m_PeakCdeCodeLevelMeasOffset = new IntParameter();
            m_PeakCdeCodeLevelMeasOffset.Key = "Peak CDE Code Level Meas Offset";
            m_PeakCdeCodeIndexMeasOffset = new IntParameter();
            m_PeakCdeCodeIndexMeasOffset.Key = "Peak CDE Code Index Meas Offset";
            m_PeakCdeIqPartMeasOffset = new StringParameter();
            m_PeakCdeIqPartMeasOffset.Key = "Peak CDE I/Q Part Meas Offset";

            m_PeakActiveCdeMeasOffset = new RelativeAmplitudeParameter();
            m_PeakActiveCdeMeasOffset.Key = "PeakActive CDE Meas Offset";
            m_PeakActiveCdeCodeLevelMeasOffset = new IntParameter();
            m_PeakActiveCdeCodeLevelMeasOffset.Key = "PeakActive CDE Code Level Meas Offset";
            m_PeakActiveCdeCodeIndexMeasOffset = new IntParameter();
            m_PeakActiveCdeCodeIndexMeasOffset.Key = "PeakActive CDE Code Index Meas Offset";
            m_PeakActiveCdeIqPartMeasOffset = new StringParameter();
            m_PeakActiveCdeIqPartMeasOffset.Key = "PeakActive CDE I/Q Part Meas Offset";

            m_PreambleSignatureResult = new IntParameter();
            m_PreambleSignatureResult.Key = "Wcdma Preamble Signature Result";
            m_PassFail = new BooleanParameter();
            m_PassFail.Key = "Pass/Fail";
            m_PassFail.DefaultValue = true;
            m_PassFail.Value = m_PassFail.DefaultValue;
            m_PschAvgPower = new AmplitudeParameter();
            m_PschAvgPower.Key = "Unnormalized PSCH";
            m_PschAvgPower.NanAllowed = true;
            m_SschAvgPower = new AmplitudeParameter();
            m_SschAvgPower.Key = "Unnormalized SSCH";
            m_SschAvgPower.NanAllowed = true;
            m_IPolarVector = m_ResultVectors[16];
            m_IPolarVector.Key = "I Polar Vector";
            m_QPolarVector = m_ResultVectors[17];
            m_QPolarVector.Key = "Q Polar Vector";
            m_IFullPolarVector = m_ResultVectors[18];
            m_IFullPolarVector.Key = "I Full Polar Vector";
            m_QFullPolarVector = m_ResultVectors[19];
            m_QFullPolarVector.Key = "Q Full Polar Vector";

            m_SingleSlotSymbolRate = new ListParameter();
            m_SingleSlotSymbolRate.Key = "Symbol Rate of Single Slot";

            m_PassFailListMeasOffset = new ListParameter();
            m_PassFailListMeasOffset.Key = "Pass/Fail List MeasOffset";
            m_PassFailListAverage = new ListParameter();
            m_PassFailListAverage.Key = "Pass/Fail List Average";
            m_PassFailListPeak = new ListParameter();
            m_PassFailListPeak.Key = "Pass/Fail List Peak";
            
            #region Spectum Result Parameters
            m_ResultTraceArray = new ListParameterArray();
            m_ResultTraceArray.CustomerVisible = false;
            m_ResultTraceArray.DefaultValue = null;
            m_ResultTraceArray.DisabledErrorMessage = String.Empty;
            m_ResultTraceArray.Key = "ResultTraceArray";
            m_ResultTraceArray.SaveRecallType = noar;
            m_ResultTraceArray.Size = 1;
            
            m_OffsetPowerArray = new AmplitudeParameterArray();
            m_OffsetPowerArray.CustomerVisible = false;
            m_OffsetPowerArray.DefaultValue = -999.0;
            m_OffsetPowerArray.Key = "Offset Power Array";
            m_OffsetPowerArray.SaveRecallType = noar;
            m_OffsetPowerArray.Size = 3;

            for (int i=0; i<3; i++)
            {
                m_OffsetPowerArray[i].AmplitudeUnit = new AmplitudeUnitParameter();
                m_OffsetPowerArray[i].AmplitudeUnit.DefaultValue = AntennaAmplitudeUnit.dBm;
                m_OffsetPowerArray[i].InternalUnit = AntennaAmplitudeUnit.dBm;
                m_OffsetPowerArray[i].FormattedValue = "-999.00 dBm";
            }

            m_IOffsetAvg = new DoubleParameter();
            m_IOffsetAvg.Key = "I Offset";
            m_IOffsetMax = new DoubleParameter();
            m_IOffsetMax.Key = "I Offset Max";
            m_QOffsetAvg = new DoubleParameter();
            m_QOffsetAvg.Key = "Q Offset";
            m_QOffsetMax = new DoubleParameter();
            m_QOffsetMax.Key = "Q Offset Max";
            #endregion Spectum Result Parameters
                        
            #region Infobw, Ifbw,  and Sweep Result Parameters
            m_rfEnvelopeTrace = new SAListParameter<float>();
            m_rfEnvelopeTrace.CustomerVisible = false;
            m_rfEnvelopeTrace.DisabledErrorMessage = String.Empty;
            m_rfEnvelopeTrace.DisplayName = String.Empty;
            m_rfEnvelopeTrace.FormatProvider = null;
            m_rfEnvelopeTrace.Key = "RfEnvelopeTrace";
            m_rfEnvelopeTrace.SaveRecallType = noar;
            m_rfEnvelopeTrace.DefaultValue = new SAListValue<float>(new float[] { });
            
            m_infoBw = new FrequencyParameter();
            m_infoBw.Key = "InfoBw";
            m_infoBw.SaveRecallType = noar;

            m_ifFilterType = new EnumParameter<RBWType>(false);
            m_ifFilterType.Key = "IfFilterType";
            m_ifFilterType.Members.Add(new EnumMemberInfo(RBWType.Gaussian, SoftpanelResources.Gaussian, "GAUSsian", 0));
            m_ifFilterType.Members.Add(new EnumMemberInfo(RBWType.Flattop, SoftpanelResources.Flattop, "FLATtop", 1));
            m_ifFilterType.DefaultValue = RBWType.Gaussian;
            m_ifFilterType.Value = RBWType.Gaussian;
            m_ifFilterType.SaveRecallType = noar;

            m_numOfSamples = new IntParameter();
            m_numOfSamples.Key = "NumOfSamples";
            m_numOfSamples.SaveRecallType = noar;
            m_sampleInterval = new TimeParameter();
            m_sampleInterval.Key = "SampleInterval";
            m_sampleInterval.SaveRecallType = noar;
            m_captureTime = new TimeParameter();
            m_captureTime.Key = "CaptureTime";
            m_captureTime.SaveRecallType = noar;

            
            #endregion Ifbw, and Sweep Result Parameters

            #endregion Measurement Results
        }
        #endregion
    }
}
