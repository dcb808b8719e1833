using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using BriroDor.Application;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Utils;
using BriroDor.Data;

namespace BriroDor.Measurements.T2EVMMeasurement
{
	//*****************************************************************
	// MEASUREMENT SETUP STATE FACTORY CLASS
	//*****************************************************************
	[System.ComponentModel.DesignerCategory("")]//use this attribute to prevent the dev studio Forms designer from generating additional code for this class
	public class MeasSetupStateFactory : StateFactoryBase
	{
		//*************************************************************
		// MEMBER VARIABLES
		//*************************************************************
		private T2EVMMeasurement m_meas;
		private IDataDictionary m_data;
		private IEnumParameter m_profile = new EnumParameter<enumProfile>(false);
		private ImmediateAction m_SyncTrig = new ImmediateAction();
		private IBooleanParameter m_SyncTrigFlag = new BooleanParameter();

		private IEnumParameter m_S1 = new EnumParameter<enumPreambleFormat>(false);
		private IEnumParameter m_GuardInterval = new EnumParameter<enumGaurdInterval>(false);
		private IEnumParameter m_FFTSize = new EnumParameter<enumFFTSize>(false);
		private IEnumParameter m_CarrierMode = new EnumParameter<enumCarrierMode>(false);
		private IEnumParameter m_PilotPattern = new EnumParameter<enumPilotPattern>(false);
		private IEnumParameter m_L1PostMod = new EnumParameter<enumL1PostMod>(false);
		private IIntParameter m_DataSymbols = new IntParameter();
		private IEnumParameter m_PAPR = new EnumParameter<enumPAPR>(false);
		private IBooleanParameter m_L1PostScrambled = new BooleanParameter();

		private IEnumParameter m_PLPMod = new EnumParameter<enumPLPMod>(false);
		private IBooleanParameter m_PLPRotation = new BooleanParameter();
		private IEnumParameter m_PLPCod = new EnumParameter<enumPLPCR>(false);
		private IEnumParameter m_FECType = new EnumParameter<enumFECType>(false);
		private IIntParameter m_TimeILLen = new IntParameter();
		private IIntParameter m_FECBlockNum = new IntParameter();

		private IStringParameter m_GItoExport = new StringParameter();
		private IStringParameter m_FFTSizetoExport = new StringParameter();
		private IStringParameter m_L1PostModtoExport = new StringParameter();

		private IIntParameter m_NumSlices = new IntParameter();
		private IIntParameter m_SubSlicesIntvl = new IntParameter();
		private IIntParameter m_PLPNum = new IntParameter();

		private SAListParameter<int> m_PLPIDV;
		private SAListParameter<int> m_PLPTypeV;
		private SAListParameter<int> m_PLPStartV;
		private SAListParameter<int> m_PLPModV;
		private SAListParameter<bool> m_PLPRotationV;
		private SAListParameter<int> m_PLPCodV;
		private SAListParameter<bool> m_FECTypeV;
		private SAListParameter<int> m_TimeILLenV;
		private SAListParameter<int> m_FECBlockNumV;
		private SAListParameter<string> m_PLPTypeVtoExport;
		private SAListParameter<string> m_PLPModVtoExport;
		private SAListParameter<string> m_PLPCodVtoExport;
		private SAListParameter<string> m_FECTypeVtoExport;

		private IBooleanParameter m_ImportFileValid = new BooleanParameter();
		private IBooleanParameter m_DecodingState = new BooleanParameter();
		private IBooleanParameter m_DecodingStateAutoStart = new BooleanParameter();
		private IIntParameter m_PLPIDForBER = new IntParameter();
		private IIntParameter m_PLPIndexForBER = new IntParameter();
		private IEnumParameter m_BERCountType = new EnumParameter<enumBERCountType>(false);
		private IDoubleParameter m_BERBitCount = new DoubleParameter();
		private IEnumParameter m_MirrorSpecFlag = new EnumParameter<enumSpectrum>(false);
		private IBooleanParameter m_EqualizationFlag = new BooleanParameter();

		private IFrequencyParameter m_SampleRate = new FrequencyParameter();
		private IBooleanParameter m_SampleRateState = new BooleanParameter();
		private IBooleanParameter m_OutofBandFilteringFlag = new BooleanParameter();
		private IBooleanParameter m_FrameTracking = new BooleanParameter();
		private IEnumParameter m_FFTStartPos = new EnumParameter<FFTStartPosEnum>(false);
		private IEnumParameter m_MISOMode = new EnumParameter<MISOModeEnum>(false);

		private IIntParameter m_PhNoiseOpt = new IntParameter();

		private IBooleanParameter m_MERMonitorAutoStart = new BooleanParameter();
		private IBooleanParameter m_MERvsTimeState = new BooleanParameter();
		private IDoubleParameter m_MERMonitorTime = new DoubleParameter();
		private IDoubleParameter m_MERTotalTime_D = new DoubleParameter();
		private IDoubleParameter m_MERTotalTime_H = new DoubleParameter();
		private IDoubleParameter m_MERTotalTime_M = new DoubleParameter();
		private IDoubleParameter m_MERTotalTime_S = new DoubleParameter();
		private IIntParameter m_MERvsTimePointNumSetup = new IntParameter();
		private IDoubleParameter m_MERvsTimeLimit = new DoubleParameter();
		private IBooleanParameter m_MERLimitLineState = new BooleanParameter();
		private IBooleanParameter m_MEROverflowFlag = new BooleanParameter();
		private IIntParameter m_MaxRawDataFileNum = new IntParameter();
		private ImmediateAction m_DeleteAllRawDataFile = new ImmediateAction();
		private IBooleanParameter m_DeleteAllRawDataFileFlag = new BooleanParameter();
		private IIntParameter m_MERvsTimeInterval = new IntParameter();
		private IIntParameter m_MERTotalNum = new IntParameter();
		private IIntParameter m_MERFailedPoints = new IntParameter();
		private IIntParameter m_MERTotalPoints = new IntParameter();

		private IBooleanParameter m_IfGainAutoMan = new BooleanParameter();
		private IBooleanParameter m_IfGainState = new BooleanParameter();

		private IBooleanParameter m_normalState = new BooleanParameter();
		private IRelativeAmplitudeParameter m_normRefLvl = new RelativeAmplitudeParameter();
		private IIntParameter m_normRefPos = new IntParameter();
		private IBooleanParameter m_refTraceDisplay = new BooleanParameter();
		private ImmediateAction m_storeRefTrace = new ImmediateAction();
		private IBooleanParameter m_refTraceExistFlag = new BooleanParameter();

		private IEnumParameter m_adjustAmptdYAxisFlag = new EnumParameter<AdjustNormalizeYRefValueEnum>(false);
		private IDoubleParameter m_yRefValueReg = new DoubleParameter();
		private IDoubleParameter m_yRefValue2Reg = new DoubleParameter();

		private IIntParameter m_AnalysisSymIndex = new IntParameter();


		private IFrequencyParameter m_InfoBw = new FrequencyParameter();

		//*************************************************************
		// CONSTRUCTORS
		//*************************************************************
		public MeasSetupStateFactory(T2EVMMeasurement meas, IDataDictionary data)
			: base("MeasSetup")
		{
			m_meas = meas;
			m_data = data;

			InitializeDataObjects(data);
			SetScpis();
		}

		//*************************************************************
		// INITIALIZE DATA OBJECTS
		//*************************************************************
		private void InitializeDataObjects(IDataDictionary data)
		{
			System.Collections.Hashtable hashtable =
				data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");

			//*********** T2 process ***********

			m_profile.Key = "T2Profile";
			m_profile.Members.Add(new EnumMemberInfo(enumProfile.Base, "Base", "BASE", 1, true, true));
			m_profile.Members.Add(new EnumMemberInfo(enumProfile.Lite, "Lite", "LITE", 0, true, true));
			m_profile.DefaultValue = enumProfile.Base;
			m_profile.Value = m_profile.DefaultValue;
			m_profile.SaveRecallType = SaveRecallTypes.StateOnly;
			m_SyncTrig.CallbackDelegate = new Action(m_meas.SyncTrig);
			m_SyncTrigFlag.Key = "SyncTrigFlag";
			m_SyncTrigFlag.DisplayName = "m_SyncTrigFlag";
			m_SyncTrigFlag.DefaultValue = false;
			m_SyncTrigFlag.Value = m_SyncTrigFlag.DefaultValue;

			m_S1.Key = "S1";
			m_S1.Members.Add(new EnumMemberInfo(enumPreambleFormat.SISO, "SISO", "SISO", 0, true, true));
			m_S1.Members.Add(new EnumMemberInfo(enumPreambleFormat.MISO, "MISO", "MISO", 1, true, true));
			m_S1.Members.Add(new EnumMemberInfo(enumPreambleFormat.SISO_Lite, "SISO_Lite", "LSISo", 3, true, true));
			m_S1.Members.Add(new EnumMemberInfo(enumPreambleFormat.MISO_Lite, "MISO_Lite", "LMISo", 4, true, true));
			m_S1.DefaultValue = enumPreambleFormat.SISO;
			m_S1.Value = m_S1.DefaultValue;
			m_S1.SaveRecallType = SaveRecallTypes.StateOnly;

			m_GuardInterval.Key = "GI";
			m_GuardInterval.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_4, "1/4", "R1BY4", 0, true, true));    // Guard interval 1/4
			m_GuardInterval.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_8, "1/8", "R1BY8", 1, true, true));  //Guard interval 1/8
			m_GuardInterval.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_16, "1/16", "R1BY16", 2, true, true));   // Guard interval 1/16
			m_GuardInterval.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_32, "1/32", "R1BY32", 3, true, true));  //Guard interval 1/32
			m_GuardInterval.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_128, "1/128", "R1BY128", 4, true, true));     // Guard interval 1/128
			m_GuardInterval.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_19_128, "19/128", "R19BY128", 5, true, true));     // Guard interval 19/128
			m_GuardInterval.Members.Add(new EnumMemberInfo(enumGaurdInterval.GI_19_256, "19/256", "R19BY256", 6, true, true));     // Guard interval 19/256
			m_GuardInterval.DefaultValue = enumGaurdInterval.GI_4;
			m_GuardInterval.Value = m_GuardInterval.DefaultValue;
			m_GuardInterval.SaveRecallType = SaveRecallTypes.StateOnly;

			m_FFTSize.Key = "FFTSize";
			m_FFTSize.Members.Add(new EnumMemberInfo(enumFFTSize.car_num2k, "2K", "N2K", 0, true, true));    // FFT size 2k
			m_FFTSize.Members.Add(new EnumMemberInfo(enumFFTSize.car_num4k, "4K", "N4K", 1, true, true));   // FFT size 4k
			m_FFTSize.Members.Add(new EnumMemberInfo(enumFFTSize.car_num8k, "8K", "N8K", 2, true, true));    // FFT size 8k
			m_FFTSize.Members.Add(new EnumMemberInfo(enumFFTSize.car_num16k, "16K", "N16K", 3, true, true));   // FFT size 16k
			m_FFTSize.Members.Add(new EnumMemberInfo(enumFFTSize.car_num32k, "32K", "N32K", 4, true, true));   // FFT size 32k
			m_FFTSize.Members.Add(new EnumMemberInfo(enumFFTSize.car_num1k, "1K", "N1K", 5, true, true));   // FFT size 1k
			m_FFTSize.DefaultValue = enumFFTSize.car_num2k;
			m_FFTSize.Value = m_FFTSize.DefaultValue;
			m_FFTSize.SaveRecallType = SaveRecallTypes.StateOnly;

			m_CarrierMode.Key = "Carrier Mode";
			m_CarrierMode.Members.Add(new EnumMemberInfo(enumCarrierMode.Normal, "Normal", "NORMal", 0, true, true));
			m_CarrierMode.Members.Add(new EnumMemberInfo(enumCarrierMode.Extended, "Extended", "EXTended", 1, true, true));
			m_CarrierMode.DefaultValue = enumCarrierMode.Normal;
			m_CarrierMode.Value = m_CarrierMode.DefaultValue;
			m_CarrierMode.SaveRecallType = SaveRecallTypes.StateOnly;

			m_PilotPattern.Key = "Pilot Pattern";
			m_PilotPattern.Members.Add(new EnumMemberInfo(enumPilotPattern.PP1, "PP1", "PP1", 1, true, true));
			m_PilotPattern.Members.Add(new EnumMemberInfo(enumPilotPattern.PP2, "PP2", "PP2", 2, true, true));
			m_PilotPattern.Members.Add(new EnumMemberInfo(enumPilotPattern.PP3, "PP3", "PP3", 3, true, true));
			m_PilotPattern.Members.Add(new EnumMemberInfo(enumPilotPattern.PP4, "PP4", "PP4", 4, true, true));
			m_PilotPattern.Members.Add(new EnumMemberInfo(enumPilotPattern.PP5, "PP5", "PP5", 5, true, true));
			m_PilotPattern.Members.Add(new EnumMemberInfo(enumPilotPattern.PP6, "PP6", "PP6", 6, true, true));
			m_PilotPattern.Members.Add(new EnumMemberInfo(enumPilotPattern.PP7, "PP7", "PP7", 7, true, true));
			m_PilotPattern.Members.Add(new EnumMemberInfo(enumPilotPattern.PP8, "PP8", "PP8", 8, true, true));
			m_PilotPattern.Value = enumPilotPattern.PP1;
			m_PilotPattern.DefaultValue = m_PilotPattern.Value;
			m_PilotPattern.SaveRecallType = SaveRecallTypes.StateOnly;

			m_L1PostMod.Key = "L1Post Mod";
			m_L1PostMod.Members.Add(new EnumMemberInfo(enumL1PostMod.BPSK, "BPSK", "BPSK", 0, true, true));
			m_L1PostMod.Members.Add(new EnumMemberInfo(enumL1PostMod.QPSK, "QPSK", "QPSK", 1, true, true));
			m_L1PostMod.Members.Add(new EnumMemberInfo(enumL1PostMod.QAM16, "16QAM", "QAM16", 2, true, true));
			m_L1PostMod.Members.Add(new EnumMemberInfo(enumL1PostMod.QAM64, "64QAM", "QAM64", 3, true, true));
			m_L1PostMod.DefaultValue = enumL1PostMod.QPSK;
			m_L1PostMod.Value = m_L1PostMod.DefaultValue;
			m_L1PostMod.SaveRecallType = SaveRecallTypes.StateOnly;

			m_DataSymbols.Key = "Data Symbols";
			m_DataSymbols.DisplayName = "Data Symbol Number";
			m_DataSymbols.MinValue = 3;
			m_DataSymbols.MaxValue = 2082;
			m_DataSymbols.DefaultValue = 7;
			m_DataSymbols.Value = m_DataSymbols.DefaultValue;
			m_DataSymbols.RpgProvider = new ConstantStepProvider(1);
			m_DataSymbols.StepProvider = new ConstantStepProvider(20);
			m_DataSymbols.SaveRecallType = SaveRecallTypes.StateOnly;

			m_PAPR.Key = "PAPR";
			m_PAPR.Members.Add(new EnumMemberInfo(enumPAPR.OFF, "No PAPR", "OFF", 0, true, true));
			m_PAPR.Members.Add(new EnumMemberInfo(enumPAPR.ACE, "ACE", "ACE", 1, true, true));
			m_PAPR.Members.Add(new EnumMemberInfo(enumPAPR.TR, "TR", "TR", 2, true, true));
			m_PAPR.Members.Add(new EnumMemberInfo(enumPAPR.ACE_TR, "ACE_TR", "ACETr", 3, true, true));
			m_PAPR.Members.Add(new EnumMemberInfo(enumPAPR.L1ACE_P2TR, "L1-ACE && P2-TR", "L1P2TR", 4, true, true));
			m_PAPR.Members.Add(new EnumMemberInfo(enumPAPR.L1ACE_ACE, "L1-ACE && ACE", "L1ACE", 5, true, true));
			m_PAPR.Members.Add(new EnumMemberInfo(enumPAPR.L1ACE_TR, "L1-ACE && TR", "L1TR", 6, true, true));
			m_PAPR.Members.Add(new EnumMemberInfo(enumPAPR.L1ACE_ACETR, "L1-ACE && ACE_TR", "L1AT", 7, true, true));
			m_PAPR.DefaultValue = enumPAPR.L1ACE_P2TR;
			m_PAPR.Value = m_PAPR.DefaultValue;
			m_PAPR.SaveRecallType = SaveRecallTypes.StateOnly;

			m_L1PostScrambled.Key = "L1Post Scrambled";
			m_L1PostScrambled.DisplayName = "m_L1PostScrambled";
			m_L1PostScrambled.DefaultValue = false;
			m_L1PostScrambled.Value = m_SyncTrigFlag.DefaultValue;

			m_PLPMod.Key = "PLP Mod";
			m_PLPMod.Members.Add(new EnumMemberInfo(enumPLPMod.QPSK, "QPSK", "QPSK", 0, true, true));
			m_PLPMod.Members.Add(new EnumMemberInfo(enumPLPMod.QAM16, "16QAM", "QAM16", 1, true, true));
			m_PLPMod.Members.Add(new EnumMemberInfo(enumPLPMod.QAM64, "64QAM", "QAM64", 2, true, true));
			m_PLPMod.Members.Add(new EnumMemberInfo(enumPLPMod.QAM256, "256QAM", "QAM256", 3, true, true));
			m_PLPMod.DefaultValue = enumPLPMod.QPSK;
			m_PLPMod.Value = m_PLPMod.DefaultValue;
			m_PLPMod.SaveRecallType = SaveRecallTypes.StateOnly;

			m_PLPRotation.Key = "PLP Rotation";
			m_PLPRotation.DefaultValue = false;
			m_PLPRotation.Value = m_PLPRotation.DefaultValue;
			m_PLPRotation.SaveRecallType = SaveRecallTypes.StateOnly;

			m_PLPCod.Key = "PLP Cod";
			m_PLPCod.Members.Add(new EnumMemberInfo(enumPLPCR.CR_1of2, "1/2", "R1BY2", 0, true, true));
			m_PLPCod.Members.Add(new EnumMemberInfo(enumPLPCR.CR_3of5, "3/5", "R3BY5", 1, true, true));
			m_PLPCod.Members.Add(new EnumMemberInfo(enumPLPCR.CR_2of3, "2/3", "R2BY3", 2, true, true));
			m_PLPCod.Members.Add(new EnumMemberInfo(enumPLPCR.CR_3of4, "3/4", "R3BY4", 3, true, true));
			m_PLPCod.Members.Add(new EnumMemberInfo(enumPLPCR.CR_4of5, "4/5", "R4BY5", 4, true, true));
			m_PLPCod.Members.Add(new EnumMemberInfo(enumPLPCR.CR_5of6, "5/6", "R5BY6", 5, true, true));
			m_PLPCod.Members.Add(new EnumMemberInfo(enumPLPCR.CR_1of3, "1/3", "R1BY3", 6, true, true));
			m_PLPCod.Members.Add(new EnumMemberInfo(enumPLPCR.CR_2of5, "2/5", "R2BY5", 7, true, true));
			m_PLPCod.DefaultValue = enumPLPCR.CR_1of2;
			m_PLPCod.Value = m_PLPCod.DefaultValue;
			m_PLPCod.SaveRecallType = SaveRecallTypes.StateOnly;

			m_FECType.Key = "FEC Type";
			m_FECType.Members.Add(new EnumMemberInfo(enumFECType.Normal, "Normal", "NORMal", 0, true, true));
			m_FECType.Members.Add(new EnumMemberInfo(enumFECType.Short, "Short", "SHORt", 1, true, true));
			m_FECType.DefaultValue = enumFECType.Short;
			m_FECType.Value = m_FECType.DefaultValue;
			m_FECType.SaveRecallType = SaveRecallTypes.StateOnly;

			m_TimeILLen.Key = "Time IL Len";
			m_TimeILLen.DisplayName = "Time IL Length";
			m_TimeILLen.MinValue = 0;
			m_TimeILLen.MaxValue = 255;
			m_TimeILLen.DefaultValue = 1;
			m_TimeILLen.Value = m_TimeILLen.DefaultValue;
			m_TimeILLen.RpgProvider = new ConstantStepProvider(1);
			m_TimeILLen.StepProvider = new ConstantStepProvider(20);
			m_TimeILLen.SaveRecallType = SaveRecallTypes.StateOnly;

			m_FECBlockNum.Key = "FEC Block Num";
			m_FECBlockNum.DisplayName = "FEC Block Num";
			m_FECBlockNum.MinValue = 1;
			m_FECBlockNum.MaxValue = 1023;
			m_FECBlockNum.DefaultValue = 2;
			m_FECBlockNum.Value = m_FECBlockNum.DefaultValue;
			m_FECBlockNum.RpgProvider = new ConstantStepProvider(1);
			m_FECBlockNum.StepProvider = new ConstantStepProvider(20);
			m_FECBlockNum.SaveRecallType = SaveRecallTypes.StateOnly;

			m_GItoExport.Key = "Guard Interval";
			m_FFTSizetoExport.Key = "FFT Size";
			m_L1PostModtoExport.Key = "L1Post Modulation";

			m_NumSlices.Key = "SubSlices Num";
			m_NumSlices.DisplayName = "SubSlices Num";
			m_NumSlices.MinValue = 1;
			m_NumSlices.MaxValue = 65535;
			m_NumSlices.DefaultValue = 1;
			m_NumSlices.Value = m_NumSlices.DefaultValue;
			m_NumSlices.RpgProvider = new ConstantStepProvider(1);
			m_NumSlices.StepProvider = new ConstantStepProvider(10);
			m_NumSlices.SaveRecallType = SaveRecallTypes.StateOnly;

			m_SubSlicesIntvl.Key = "SubSlice Interval";
			m_SubSlicesIntvl.DisplayName = "SubSlices Interval";
			m_SubSlicesIntvl.MinValue = 0;
			m_SubSlicesIntvl.MaxValue = 4194303;
			m_SubSlicesIntvl.DefaultValue = 0;
			m_SubSlicesIntvl.Value = m_SubSlicesIntvl.DefaultValue;
			m_SubSlicesIntvl.RpgProvider = new ConstantStepProvider(1);
			m_SubSlicesIntvl.StepProvider = new ConstantStepProvider(10);
			m_SubSlicesIntvl.SaveRecallType = SaveRecallTypes.StateOnly;

			m_PLPNum.Key = "PLP Num";
			m_PLPNum.DisplayName = "PLP Num";
			m_PLPNum.MinValue = 1;
			m_PLPNum.MaxValue = 256;
			m_PLPNum.DefaultValue = 1;
			m_PLPNum.Value = m_PLPNum.DefaultValue;
			m_PLPNum.RpgProvider = new ConstantStepProvider(1);
			m_PLPNum.StepProvider = new ConstantStepProvider(10);
			m_PLPNum.SaveRecallType = SaveRecallTypes.StateOnly;

			m_PLPIDV = new SAListParameter<int>();
			m_PLPIDV.Key = "Vector-PLP ID";
			m_PLPTypeV = new SAListParameter<int>();
			m_PLPTypeV.Key = "PLP Type Vec";
			m_PLPStartV = new SAListParameter<int>();
			m_PLPStartV.Key = "Vector-PLP Start";
			m_PLPModV = new SAListParameter<int>();
			m_PLPModV.Key = "PLP Modulation Vec";
			m_PLPRotationV = new SAListParameter<bool>();
			m_PLPRotationV.Key = "Vector-PLP Rotation";
			m_PLPCodV = new SAListParameter<int>();
			m_PLPCodV.Key = "PLP Code Rate Vec";
			m_FECTypeV = new SAListParameter<bool>();
			m_FECTypeV.Key = "FEC Type Vec";
			m_TimeILLenV = new SAListParameter<int>();
			m_TimeILLenV.Key = "Vector-Time IL Length";
			m_FECBlockNumV = new SAListParameter<int>();
			m_FECBlockNumV.Key = "Vector-FEC Block Num";
			m_PLPTypeVtoExport = new SAListParameter<string>();
			m_PLPTypeVtoExport.Key = "Vector-PLP Type";
			m_PLPModVtoExport = new SAListParameter<string>();
			m_PLPModVtoExport.Key = "Vector-PLP Modulation";
			m_PLPCodVtoExport = new SAListParameter<string>();
			m_PLPCodVtoExport.Key = "Vector-PLP Code Rate";
			m_FECTypeVtoExport = new SAListParameter<string>();
			m_FECTypeVtoExport.Key = "Vector-FEC Type";

			m_ImportFileValid.Key = "Import File Valid";
			m_ImportFileValid.DefaultValue = true;
			m_ImportFileValid.Value = m_ImportFileValid.DefaultValue;
			m_ImportFileValid.SaveRecallType = SaveRecallTypes.StateOnly;

			m_DecodingState.Key = "DecodingState";
			m_DecodingState.DisplayName = "DecodingState";
			m_DecodingState.DefaultValue = false;
			m_DecodingState.Value = m_DecodingState.DefaultValue;
			m_DecodingState.SaveRecallType = SaveRecallTypes.StateOnly;

			m_DecodingStateAutoStart.Key = "DecodingStateAutoStart";
			m_DecodingStateAutoStart.DisplayName = "DecodingStateAutoStart";
			m_DecodingStateAutoStart.DefaultValue = false;
			m_DecodingStateAutoStart.Value = m_DecodingStateAutoStart.DefaultValue;
			m_DecodingStateAutoStart.SaveRecallType = SaveRecallTypes.StateOnly;

			m_PLPIDForBER.Key = "PLPIDForBER";
			m_PLPIDForBER.DisplayName = "BER PLP ID";
            m_PLPIDForBER.MinValue = 0;
            m_PLPIDForBER.MaxValue = 255;
            m_PLPIDForBER.DefaultValue = m_PLPIDForBER.MinValue;
			m_PLPIDForBER.Value = m_PLPIDForBER.DefaultValue;
			m_PLPIDForBER.RpgProvider = new ConstantStepProvider(1);
			m_PLPIDForBER.StepProvider = new ConstantStepProvider(1);

			m_PLPIndexForBER.Key = "PLPIndexForBER";
			m_PLPIndexForBER.DisplayName = "PLP Index for BER";
			m_PLPIndexForBER.MinValue = 0;
			m_PLPIndexForBER.MaxValue = m_PLPNum.Value - 1;
			m_PLPIndexForBER.DefaultValue = m_PLPIndexForBER.MinValue;
			m_PLPIndexForBER.Value = m_PLPIndexForBER.DefaultValue;
			m_PLPIndexForBER.RpgProvider = new ConstantStepProvider(1);
			m_PLPIndexForBER.StepProvider = new ConstantStepProvider(1);
			m_PLPIndexForBER.SaveRecallType = SaveRecallTypes.StateOnly;

			m_BERCountType.Key = "BERCountType";
			m_BERCountType.Members.Add(new EnumMemberInfo(enumBERCountType.BLDPC, "Before LDPC", "BLDPc", 0, true, true));
			m_BERCountType.Members.Add(new EnumMemberInfo(enumBERCountType.BBCH, "Before BCH", "BBCH", 1, true, true));
			m_BERCountType.DefaultValue = enumBERCountType.BLDPC;
			m_BERCountType.Value = m_BERCountType.DefaultValue;
			m_BERCountType.SaveRecallType = SaveRecallTypes.StateOnly;

			m_BERBitCount.Key = "BERBitCount";
			m_BERBitCount.DisplayName = "BER Bit Count";
			m_BERBitCount.MinValue = 1;
			m_BERBitCount.MaxValue = 1e25;
			m_BERBitCount.DefaultValue = 1e12;
			m_BERBitCount.Value = m_BERBitCount.DefaultValue;
			m_BERBitCount.RpgProvider = new ConstantStepProvider(1000);
			m_BERBitCount.StepProvider = new ConstantStepProvider(100000);
			m_BERBitCount.FormatString = "{0:E4}";
			m_BERBitCount.FormattedValueSuffix = "bits";

			m_MirrorSpecFlag.Key = "MirrorSpecFlag";
			m_MirrorSpecFlag.Members.Add(new EnumMemberInfo(enumSpectrum.Normal, "Normal", "NORMal", 0, true, true));
			m_MirrorSpecFlag.Members.Add(new EnumMemberInfo(enumSpectrum.Invert, "Invert", "INVert", 1, true, true));
			m_MirrorSpecFlag.DefaultValue = enumSpectrum.Normal;
			m_MirrorSpecFlag.Value = m_MirrorSpecFlag.DefaultValue;
			m_MirrorSpecFlag.SaveRecallType = SaveRecallTypes.StateOnly;

			m_EqualizationFlag.Key = "BlindEqualizationFlag";
			m_EqualizationFlag.DisplayName = "BlindEqualizationFlag";
			m_EqualizationFlag.DefaultValue = false;
			m_EqualizationFlag.Value = m_EqualizationFlag.DefaultValue;
			m_EqualizationFlag.SaveRecallType = SaveRecallTypes.StateOnly;

			m_SampleRate.Key = "SampleRate";
			m_SampleRate.FormatString = "{0:A7} Hz";
			m_SampleRate.DisplayName = "Clock Rate";
			m_SampleRate.MinValue = Math.Floor(8.228571428571428) * 1e6;
			m_SampleRate.MaxValue = Math.Ceiling(10.057142857142857) * 1e6;
			m_SampleRate.DefaultValue = 9.142857e6;
			m_SampleRate.Value = m_SampleRate.DefaultValue;
			m_SampleRate.RpgProvider = new ConstantStepProvider(1);
			m_SampleRate.StepProvider = new ConstantStepProvider(5); 
			m_SampleRate.SaveRecallType = SaveRecallTypes.StateOnly;

			m_SampleRateState.Key = "SampleRateState";
			m_SampleRateState.DisplayName = "Clock Rate State";
			m_SampleRateState.DefaultValue = true;
			m_SampleRateState.Value = m_SampleRateState.DefaultValue;
			m_SampleRateState.SaveRecallType = SaveRecallTypes.StateOnly;

			m_OutofBandFilteringFlag.Key = "OutofBandFilteringFlag";
			m_OutofBandFilteringFlag.DisplayName = "OutofBandFilteringFlag";
			m_OutofBandFilteringFlag.DefaultValue = false;
			m_OutofBandFilteringFlag.Value = m_OutofBandFilteringFlag.DefaultValue;
			m_OutofBandFilteringFlag.SaveRecallType = SaveRecallTypes.StateOnly;

			m_FrameTracking.Key = "FrameTracking";
			m_FrameTracking.DisplayName = "FrameTracking";
			m_FrameTracking.DefaultValue = true;
			m_FrameTracking.Value = m_FrameTracking.DefaultValue;
			m_FrameTracking.SaveRecallType = SaveRecallTypes.StateOnly;

			m_FFTStartPos.Key = "FFTStartPos";
			m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_0of8, "0/8 GI", "GI08", 0, true, true));
			m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_1of8, "1/8 GI", "GI18", 1, true, true));
			m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_2of8, "2/8 GI", "GI28", 2, true, true));
			m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_3of8, "3/8 GI", "GI38", 3, true, true));
			m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_4of8, "4/8 GI", "GI48", 4, true, true));
			m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_5of8, "5/8 GI", "GI58", 5, true, true));
			m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_6of8, "6/8 GI", "GI68", 6, true, true));
			m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_7of8, "7/8 GI", "GI78", 7, true, true));
			m_FFTStartPos.Members.Add(new EnumMemberInfo(FFTStartPosEnum.CP_8of8, "8/8 GI", "GI88", 8, true, true));
			m_FFTStartPos.DefaultValue = FFTStartPosEnum.CP_4of8;
			m_FFTStartPos.Value = m_FFTStartPos.DefaultValue;
			m_FFTStartPos.SaveRecallType = SaveRecallTypes.StateOnly;

			m_MISOMode.Key = "MISOMode";
			m_MISOMode.Members.Add(new EnumMemberInfo(MISOModeEnum.Tx1Only, "Tx1 Only", "TX1", 1, true, true));
			m_MISOMode.Members.Add(new EnumMemberInfo(MISOModeEnum.Tx2Only, "Tx2 Only", "TX2", 2, true, true));
			m_MISOMode.Members.Add(new EnumMemberInfo(MISOModeEnum.Tx1_Tx2, "Tx1 + Tx2", "TX1TX2", 3, true, true));
			m_MISOMode.DefaultValue = MISOModeEnum.Tx1_Tx2;
			m_MISOMode.Value = m_MISOMode.DefaultValue;
			m_MISOMode.SaveRecallType = SaveRecallTypes.StateOnly;

			//this part is for LF phase noise optimization
			ILoMapping loMapping = hashtable["LOMapping"] as ILoMapping;

			m_PhNoiseOpt.Key = "Phase Noise Opt";
			m_PhNoiseOpt.MaxValue = loMapping.HasSpurAvoidance ? 5 : 3;
			m_PhNoiseOpt.MinValue = 1;

			m_PhNoiseOpt.DefaultValue = loMapping.AutoRule_PhaseNoiseOptDefaultValue(2);

			//it looks like we have to set this parameter manually
			m_PhNoiseOpt.Value = m_PhNoiseOpt.DefaultValue;

			m_MERvsTimeState.Key = "MERvsTimeState";
			m_MERvsTimeState.DisplayName = "MERvsTimeState";
			m_MERvsTimeState.DefaultValue = false;
			m_MERvsTimeState.Value = m_MERvsTimeState.DefaultValue;
			m_MERvsTimeState.SaveRecallType = SaveRecallTypes.StateOnly;

			m_MERMonitorAutoStart.Key = "MERMonitorAutoStart";
			m_MERMonitorAutoStart.DisplayName = "MERMonitorAutoStart";
			m_MERMonitorAutoStart.DefaultValue = false;
			m_MERMonitorAutoStart.Value = m_MERMonitorAutoStart.DefaultValue;
			m_MERMonitorAutoStart.SaveRecallType = SaveRecallTypes.StateOnly;

			m_MERMonitorTime.Key = "MERMonitorTime";
			m_MERMonitorTime.DisplayName = "Monitor Time";
			m_MERMonitorTime.DefaultValue = 1;
			m_MERMonitorTime.MinValue = 0.1;
			m_MERMonitorTime.MaxValue = 240;
			m_MERMonitorTime.Accuracy = AccuracyFactory.Fixed(1);
			m_MERMonitorTime.RpgProvider = new ConstantStepProvider(0.5);
			m_MERMonitorTime.StepProvider = new ConstantStepProvider(1);
			m_MERMonitorTime.FormatString = "{0:F1}";
			m_MERMonitorTime.FormattedValueSuffix = "hour";
			m_MERMonitorTime.SaveRecallType = SaveRecallTypes.StateOnly;

			m_MERvsTimePointNumSetup.Key = "MERvsTimePointNumSetup";
			m_MERvsTimePointNumSetup.DisplayName = "Total Points";
			m_MERvsTimePointNumSetup.MinValue = 10;
			m_MERvsTimePointNumSetup.MaxValue = 20000;
			m_MERvsTimePointNumSetup.DefaultValue = 2000;
			m_MERvsTimePointNumSetup.Value = m_MERvsTimePointNumSetup.DefaultValue;
			m_MERvsTimePointNumSetup.RpgProvider = new ConstantStepProvider(10);
			m_MERvsTimePointNumSetup.StepProvider = new ConstantStepProvider(100);

			m_MERvsTimeLimit.Key = "MERvsTimeLimit";
			m_MERvsTimeLimit.DisplayName = "Limit Line";
			m_MERvsTimeLimit.MinValue = 0;
			m_MERvsTimeLimit.MaxValue = 60;
			m_MERvsTimeLimit.DefaultValue = 32;
			m_MERvsTimeLimit.Value = m_MERvsTimeLimit.DefaultValue;
			m_MERvsTimeLimit.RpgProvider = new ConstantStepProvider(0.1);
			m_MERvsTimeLimit.StepProvider = new ConstantStepProvider(1);
			m_MERvsTimeLimit.FormatString = "{0:F1}";
			m_MERvsTimeLimit.Accuracy = AccuracyFactory.Fixed(1);
			m_MERvsTimeLimit.FormattedValueSuffix = "dB";

			m_MERLimitLineState.Key = "MERLimitLineState";
			m_MERLimitLineState.DisplayName = "MERLimitLineState";
			m_MERLimitLineState.DefaultValue = true;
			m_MERLimitLineState.Value = m_MERLimitLineState.DefaultValue;
			m_MERLimitLineState.SaveRecallType = SaveRecallTypes.StateOnly;

			m_MaxRawDataFileNum.Key = "MaxRawDataFileNum";
			m_MaxRawDataFileNum.MinValue = 0;
			m_MaxRawDataFileNum.MaxValue = 20;
            m_MaxRawDataFileNum.Value = m_MaxRawDataFileNum.DefaultValue = 5;
            m_MaxRawDataFileNum.RpgProvider = new ConstantStepProvider(1);
            m_MaxRawDataFileNum.StepProvider = new ConstantStepProvider(1);
            m_DeleteAllRawDataFile = new ImmediateAction();
			m_DeleteAllRawDataFile.CallbackDelegate = new Action(m_meas.DeleteRawDataFile);

			m_DeleteAllRawDataFileFlag.Key = "DeleteAllRawDataFileFlag";
			m_DeleteAllRawDataFileFlag.DisplayName = "m_DeleteAllRawDataFileFlag";
			m_DeleteAllRawDataFileFlag.DefaultValue = false;
			m_DeleteAllRawDataFileFlag.Value = m_DeleteAllRawDataFileFlag.DefaultValue;

			m_MEROverflowFlag.Key = "MEROverflowFlag";
			m_MEROverflowFlag.DisplayName = "MEROverflowFlag";
			m_MEROverflowFlag.DefaultValue = false;
			m_MEROverflowFlag.Value = m_MEROverflowFlag.DefaultValue;
			m_MEROverflowFlag.SaveRecallType = SaveRecallTypes.StateOnly;

			m_MERvsTimeInterval.Key = "MERvsTimeInterval";
			m_MERvsTimeInterval.DisplayName = "Time Interval";
			m_MERvsTimeInterval.MinValue = 1;
			m_MERvsTimeInterval.MaxValue = 120;
			m_MERvsTimeInterval.DefaultValue = 10;
			m_MERvsTimeInterval.Value = m_MERvsTimeInterval.DefaultValue;
			m_MERvsTimeInterval.RpgProvider = new ConstantStepProvider(1);
			m_MERvsTimeInterval.StepProvider = new ConstantStepProvider(5);
			m_MERvsTimeInterval.FormattedValueSuffix = "min";

			// ---- MER vs T ----
			m_MERTotalNum.Key = "MERTotalNum";
			m_MERTotalNum.MinValue = 0;
			m_MERTotalNum.MaxValue = int.MaxValue;

			m_MERFailedPoints.Key = "MERFailedPoints";
			m_MERFailedPoints.FormatString = "{0:D}";
			m_MERFailedPoints.SaveRecallType = SaveRecallTypes.None;

			m_MERTotalPoints.Key = "MERTotalPoints";
			m_MERTotalPoints.FormatString = "{0:D}";
			m_MERTotalPoints.SaveRecallType = SaveRecallTypes.None;

			m_MERTotalTime_D.Key = "MERTotalTime_D";
			m_MERTotalTime_D.FormatString = "{0:F0}";
			m_MERTotalTime_D.FormattedValueSuffix = "d";
			m_MERTotalTime_D.SaveRecallType = SaveRecallTypes.None;

			m_MERTotalTime_H.Key = "MERTotalTime_H";
			m_MERTotalTime_H.FormatString = "{0:F0}";
			m_MERTotalTime_H.FormattedValueSuffix = "h";
			m_MERTotalTime_H.SaveRecallType = SaveRecallTypes.None;

			m_MERTotalTime_M.Key = "MERTotalTime_M";
			m_MERTotalTime_M.FormatString = "{0:F0}";
			m_MERTotalTime_M.FormattedValueSuffix = "m";
			m_MERTotalTime_M.SaveRecallType = SaveRecallTypes.None;

			m_MERTotalTime_S.Key = "MERTotalTime_S";
			m_MERTotalTime_S.FormatString = "{0:F0}";
			m_MERTotalTime_S.FormattedValueSuffix = "s";
			m_MERTotalTime_S.SaveRecallType = SaveRecallTypes.None;

			m_IfGainAutoMan.Key = "IFGainAuto";
			m_IfGainAutoMan.DefaultValue = true;
			m_IfGainAutoMan.Value = m_IfGainAutoMan.DefaultValue;
			m_IfGainAutoMan.SaveRecallType = SaveRecallTypes.StateOnly;

			m_IfGainState.Key = "IFGain";
			m_IfGainState.Value = false;
			m_IfGainState.Value = m_IfGainState.DefaultValue;
			m_IfGainState.SaveRecallType = SaveRecallTypes.StateOnly;

			m_InfoBw.Key = "SetupInfoBw";
			m_InfoBw.MinValue = 1e6;
			m_InfoBw.DefaultValue = 8e6;
			m_InfoBw.Value = m_InfoBw.DefaultValue;
			m_InfoBw.Accuracy = AccuracyFactory.Fixed(0);
			m_InfoBw.RpgTicksPerRevolution = 24;

			#region relative amplitude

			m_normalState.Key = "NormalizeState";
			m_normalState.DefaultValue = false; //normalizing is off out of box
			m_normalState.Value = false;

			m_normRefLvl.Key = "NormalizeRefLevel";
			m_normRefLvl.DisplayName = "Normalized Ref Level";
			m_normRefLvl.DefaultValue = 0;	
			m_normRefLvl.Value = 0;	
			m_normRefLvl.Accuracy = AccuracyFactory.Fixed(2);
			m_normRefLvl.MinValue = -327.6;
			m_normRefLvl.MaxValue = 327.6;	
			m_normRefLvl.FormatString = "{0:F2} dB";
			m_normRefLvl.StepProvider = new LinearSequenceProvider(10);
			m_normRefLvl.RpgProvider = new LinearSequenceProvider(0.1);
			m_normRefLvl.RpgTicksPerRevolution = 24;

			m_normRefPos.Key = "NormalizeRefPosition";
			m_normRefPos.DisplayName = "Normalized Ref Posn";
			m_normRefPos.DefaultValue = 10;	//Graticule div default
			m_normRefPos.Value =  10;	//Graticule div default
			m_normRefPos.MinValue = 0;
			m_normRefPos.MaxValue = 10;
			m_normRefPos.StepProvider = new LinearSequenceProvider(1);
			m_normRefPos.RpgProvider = new LinearSequenceProvider(1);

			m_refTraceDisplay.Key = "RefTraceDisplay";
			m_refTraceDisplay.DefaultValue = false;

			m_storeRefTrace.CustomerVisible = true;
			m_storeRefTrace.DisabledErrorMessage = "";
			m_storeRefTrace.IsArray = false;
			m_storeRefTrace.MethodParameters = null;
			m_storeRefTrace.ScpiParameters = null;
			m_storeRefTrace.CallbackDelegate = new Action(m_meas.DoCopyTrace);

			m_refTraceExistFlag.Key = "RefTraceExistFlag";
			m_refTraceExistFlag.DefaultValue = false;
			m_refTraceExistFlag.Value = false;

			m_adjustAmptdYAxisFlag.Key = "AdjustNormalizeAmptdYAxisFlag";
			m_adjustAmptdYAxisFlag.DefaultValue = AdjustNormalizeYRefValueEnum.Off;
			m_adjustAmptdYAxisFlag.Value = AdjustNormalizeYRefValueEnum.Off;

			m_yRefValueReg.Key = "NormalizeYRefValueReg";
			m_yRefValueReg.DefaultValue = 0;
			m_yRefValueReg.Value = 0;

			m_yRefValue2Reg.Key = "NormalizeYRefValue2Reg";
			m_yRefValue2Reg.DefaultValue = 0;
			m_yRefValue2Reg.Value = 0;

			#endregion
		}

		private void SetScpis()
		{
			string T2Root = "EVMTtwo";
			base.SetScpiCommand(m_profile, "[:SENSe]:" + T2Root + ":PROFile");
			m_meas.ScpiExtender.SetImmediateActionCommand(m_SyncTrig, "[:SENSe]:" + T2Root + ":SFRame[:IMMediate]");
			base.SetScpiCommand(m_GuardInterval, "[:SENSe]:" + T2Root + ":GINTerval:RATio");
			base.SetScpiCommand(m_FFTSize, "[:SENSe]:" + T2Root + ":NFFT");
			base.SetScpiCommand(m_CarrierMode, "[:SENSe]:" + T2Root + ":CARRier");
			base.SetScpiCommand(m_PilotPattern, "[:SENSe]:" + T2Root + ":PPILot");
			base.SetScpiCommand(m_L1PostMod, "[:SENSe]:" + T2Root + ":L1Modulation");
			base.SetScpiCommand(m_DataSymbols, "[:SENSe]:" + T2Root + ":DSYMbols");
			base.SetScpiCommand(m_PAPR, "[:SENSe]:" + T2Root + ":PAPR");

			base.SetScpiCommand(m_PLPMod, "[:SENSe]:" + T2Root + ":PLP:MODulation");
			base.SetScpiCommand(m_PLPRotation, "[:SENSe]:" + T2Root + ":PLP:ROTation");
			base.SetScpiCommand(m_FECType, "[:SENSe]:" + T2Root + ":PLP:FECType");
			base.SetScpiCommand(m_TimeILLen, "[:SENSe]:" + T2Root + ":PLP:TILLength");
			base.SetScpiCommand(m_FECBlockNum, "[:SENSe]:" + T2Root + ":PLP:FECBlock");
			base.SetScpiCommand(m_PLPNum, "[:SENSe]:" + T2Root + ":PLP:NUMBer");

			base.SetScpiCommand(m_DecodingState, "[:SENSe]:" + T2Root + ":DECoding:STATe");
			base.SetScpiCommand(m_PLPIDForBER, "[:SENSe]:" + T2Root + ":BERPlpid");
			base.SetScpiCommand(m_PLPCod, "[:SENSe]:" + T2Root + ":CRATe");
			base.SetScpiCommand(m_BERCountType, "[:SENSe]:" + T2Root + ":BERCount:TYPE");
			base.SetScpiCommand(m_BERBitCount, "[:SENSe]:" + T2Root + ":BERCount:BITS");

			base.SetScpiCommand(m_MirrorSpecFlag, "[:SENSe]:" + T2Root + ":SPECtrum");
			base.SetScpiCommand(m_EqualizationFlag, "[:SENSe]:" + T2Root + ":EQUalization:STATe");
			base.SetScpiCommand(m_SampleRate, "[:SENSe]:" + T2Root + ":CLKRate");
			base.SetScpiCommand(m_SampleRateState, "[:SENSe]:" + T2Root + ":CLKRate:AUTO");
			base.SetScpiCommand(m_OutofBandFilteringFlag, "[:SENSe]:" + T2Root + ":OBFiltering");
			base.SetScpiCommand(m_FrameTracking, "[:SENSe]:" + T2Root + ":FTRacking");
			base.SetScpiCommand(m_FFTStartPos, "[:SENSe]:" + T2Root + ":FFTStart");
			base.SetScpiCommand(m_MISOMode, "[:SENSe]:" + T2Root + ":MISO:TSETup");
		
			base.SetScpiCommand(m_MERvsTimeState, "[:SENSe]:" + T2Root + ":MERMonitor:STATe");
			base.SetScpiCommand(m_MERMonitorTime, "[:SENSe]:" + T2Root + ":MERMonitor:TIME");
			base.SetScpiCommand(m_MERvsTimePointNumSetup, "[:SENSe]:" + T2Root + ":MERMonitor:DPOints");
			base.SetScpiCommand(m_MERvsTimeLimit, "[:SENSe]:" + T2Root + ":MERMonitor:LIMit");
			base.SetScpiCommand(m_MERLimitLineState, "[:SENSe]:" + T2Root + ":MERMonitor:LIMit:STATe");
			base.SetScpiCommand(m_MaxRawDataFileNum, "[:SENSe]:" + T2Root + ":MERMonitor:RDFiles:MAX");
			m_meas.ScpiExtender.SetImmediateActionCommand(m_DeleteAllRawDataFile, "[:SENSe]:" + T2Root + ":MERMonitor:FILes:DELete");

			if (IoUtils.IFGainIsAvailable)
			{
				base.SetScpiCommand(m_IfGainAutoMan, "[:SENSe]:" + T2Root + ":IF:GAIN:AUTO[:STATe]");
				base.SetScpiCommand(m_IfGainState, "[:SENSe]:" + T2Root + ":IF:GAIN[:STATe]");
			}
			if (LOModeUtilities.PhaseNoiseOptimizationIsAvailable || LOModeUtilities.PhaseNoiseOptimizationIsAvailableForUpgrade)
			{
				//this part is for LF phase noise optimization
				base.SetScpiCommand(m_PhNoiseOpt, "[:SENSe]:" + T2Root + ":FREQuency:SYNThesis[:STATe]");
			}


			string root = ":CALCulate:" + T2Root;

			base.SetScpiCommand(m_normalState, root + ":NTData[:STATe]");


			root = ":DISPlay:" + T2Root + ":VIEW3";
			root += ":WINDow1:TRACe:Y[:SCALe]";

			base.SetScpiCommand(m_normRefLvl, root + ":NRLevel");

			base.SetScpiCommand(m_normRefPos, root + ":NRPosition");

			base.SetScpiCommand(m_refTraceDisplay, ":TRACe<>:" + T2Root + ":RTRace:DISPlay");


			m_meas.ScpiExtender.SetImmediateActionCommand(m_storeRefTrace, "TRACe<>:" + T2Root + ":RTRace:STORe[:IMMediate]");
		}

	}//class MeasSetupStateFactory

}//namespace
