// Stand-in for the host platform's data model: DVBT2EVMMac (BriroDor.Data).
namespace BriroDor.Data
{
    public class DVBT2EVMMac : global::BriroDor.MAC.MacEngineBase
    {
        public bool HasBaseL1Flag { get; set; }
        public bool HasLiteL1Flag { get; set; }
        public bool IsMixed { get; set; }
        public float SystemBandwidth { get; set; }
        public int T2Version_UserSetting { get; set; }
        public int T2Mode { get; set; }
        public double ClockRate { get; set; }
        public double FrameLenBase { get; set; }
        public double FrameLenLite { get; set; }
        public double BaseTrigDelay { get; set; }
        public double LiteTrigDelay { get; set; }
        public double TrigDelayComp { get; set; }
        public bool AutoDetectKeyValue { get; set; }
        public bool L1DecodedFlag { get; set; }
        public bool TriggerDtc { get; set; }
        public bool L1PostScrambled { get; set; }
        public object MirrorSpectrumFlag { get; set; }
        public bool EqTraining { get; set; }
        public bool AntiAliasFilter { get; set; }
        public bool BERFlag { get; set; }
        public int PLPIndexForBER { get; set; }
        public int S1_FromMeas { get; set; }
        public int GuardInterval { get; set; }
        public int FFTSize { get; set; }
        public int PilotPattern { get; set; }
        public int NumSlices { get; set; }
        public int SubSliceIntvl { get; set; }
        public int PLPNum { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> PLPType { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> PLPStart { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> PLPMod { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> PLPRotation { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> PLPNumBlocks { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> PLPNumBlocksMax { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> PLPShortFEC { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> TimeILLength { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> PLPCodeRate { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public bool ExtCarrier { get; set; }
        public bool TR { get; set; }
        public int L1PostMod { get; set; }
        public int NumDataSymbols { get; set; }
        public int L1PostInfoSize { get; set; }
        public int L1PostSize { get; set; }
        public double FrameLen { get; set; }
        public bool ValidSettings { get; set; }
        public double FFTStartPosition { get; set; }
        public double SymTimeAdj { get; set; }
        public object LOMode { get; set; }
        public bool BaseProfileAnalysis { get; set; }
        public bool GotFrameLen { get; set; }
        public bool ForceDecode { get; set; }
        public bool GotTrigPeriod { get; set; }
        public double Period { get; set; }
        public double MechAttenuation { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public object PreAmpMode { get; set; }
        public string DataSourceLocation { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public global::BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public object CaptureBuffer { get; set; }
        public double IFGain { get; set; }
        public object ADCDither { get; set; }
        public global::BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public double IFBW { get; set; }
        public bool UsePreSelector { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public global::BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public global::BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public bool P1Check { get; set; }
        public object S1_P1 { get; set; }
        public int FFTSize_P1 { get; set; }
        public bool S2Mixed_P1 { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> L1Pre { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> L1Post { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public bool L1PreCRC { get; set; }
        public object TxInput_L1 { get; set; }
        public bool ExtCarr_L1 { get; set; }
        public object S1_L1 { get; set; }
        public object FFTSize_L1 { get; set; }
        public bool S2Mixed_L1 { get; set; }
        public object GI_L1 { get; set; }
        public object PAPR_L1 { get; set; }
        public object L1PostMod_L1 { get; set; }
        public int L1PostCR_L1 { get; set; }
        public int L1PostFEC_L1 { get; set; }
        public int PilotPattern_L1 { get; set; }
        public int CellID_L1 { get; set; }
        public int NetworkID_L1 { get; set; }
        public int T2SysID_L1 { get; set; }
        public int T2Frames_L1 { get; set; }
        public int DataSymbols_L1 { get; set; }
        public bool L1PostExt_L1 { get; set; }
        public int RFNum_L1 { get; set; }
        public int T2Version_L1 { get; set; }
        public int L1PostSize_L1 { get; set; }
        public bool L1PostCRC { get; set; }
        public int SubSlices_L1 { get; set; }
        public int SubSliceIntvl_L1 { get; set; }
        public int SubSliceIntvl_FromBebop { get; set; }
        public bool StaticFlag2SetBebop { get; set; }
        public int PLPNum_L1 { get; set; }
        public int AuxNum_L1 { get; set; }
        public int[] PLPIDV { get; set; }
        public int[] PLPTypeV { get; set; }
        public int[] PLPPayloadTypeV { get; set; }
        public int[] PLPGroupIDV { get; set; }
        public int[] PLPCodeRateV { get; set; }
        public int[] PLPModV { get; set; }
        public bool[] PLPRotationV { get; set; }
        public bool[] PLPShortFECV { get; set; }
        public int[] TimeILLenV { get; set; }
        public int[] TimeILTypeV { get; set; }
        public int[] PLPStartV { get; set; }
        public int[] PLPNumBlocksV { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> PLPStartV_FromBebop { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> PLPNumBlocksV_FromBebop { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public int[] StaticFlagV { get; set; }
        public double SamplingFrequency { get; set; }
        public bool L1DecodeErrFlag { get; set; }
        public double ClockErrFromDecode { get; set; }
        public bool GotL1SignallingInMac { get; set; }
        public double TriggerDiff { get; set; }
        public bool GotTrigDelay { get; set; }
        public int S1Value { get; set; }
        public int FEFIntvlBase_L1 { get; set; }
        public int FrameIdxBase_L1 { get; set; }
        public int FEFIntvlLite_L1 { get; set; }
        public int FrameIdxLite_L1 { get; set; }
        public double MER { get; set; }
        public double MERpk { get; set; }
        public int MERpkPos { get; set; }
        public double EVM { get; set; }
        public double EVMpk { get; set; }
        public int EVMpkPos { get; set; }
        public double MagErr { get; set; }
        public double MagErrPk { get; set; }
        public int MagErrPkPos { get; set; }
        public double PErr { get; set; }
        public double PErrPk { get; set; }
        public int PErrPkPos { get; set; }
        public double FreqErr { get; set; }
        public double QE { get; set; }
        public double AIdB { get; set; }
        public double TimingSkew { get; set; }
        public double ClockErr { get; set; }
        public double OverallDataMER { get; set; }
        public double L1PreMER { get; set; }
        public double L1PostMER { get; set; }
        public double P2PilotsMER { get; set; }
        public double CPMER { get; set; }
        public double SPMER { get; set; }
        public double FCPilotsMER { get; set; }
        public double OverallDataEVM { get; set; }
        public double L1PreEVM { get; set; }
        public double L1PostEVM { get; set; }
        public double P2PilotsEVM { get; set; }
        public double CPEVM { get; set; }
        public double SPEVM { get; set; }
        public double FCPilotsEVM { get; set; }
        public double InfoBitsBeforeLDPC { get; set; }
        public double InfoBitsBeforeBCH { get; set; }
        public double AvgLDPCIterNum { get; set; }
        public double L1PreAvgLDPCIterNum { get; set; }
        public bool StaticFlag { get; set; }
        public double L1PostAvgLDPCIterNum { get; set; }
        public double L1PostAvgLDPCIterNum_Dynamic { get; set; }
        public double ErrBitsBeforeLDPC { get; set; }
        public double ErrBitsBeforeBCH { get; set; }
        public double InfoBitsAfterBCH { get; set; }
        public double ErrBitsAfterBCH { get; set; }
        public double InfoPackets { get; set; }
        public double ErrPackets { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> DataEVMV { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> DataMERV { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> DataMagErrV { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> DataPErrV { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> PeakDataEVMV { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> PeakDataMERV { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> PeakDataMagErrV { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> PeakDataPErrV { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawDataVr { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public object TruncMeasV { get; set; }
        public object TruncRefV { get; set; }
        public object SpecialRefV { get; set; }
        public object TruncDataTypeV { get; set; }
        public object TruncMeasFECDataV { get; set; }
        public object TruncRefFECDataV { get; set; }
        public object TruncFECDataLenV { get; set; }
        public object TruncMeasL1DataV { get; set; }
        public object TruncRefL1DataV { get; set; }
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> MERPerSubV { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> EVMPerSubV { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> ChanFreqV { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> ChanImpV { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> ChanFreq2V { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::Agilent.Common.MemoryManager.ArraySegmentEx<float> ChanImp2V { get; set; } = new global::Agilent.Common.MemoryManager.ArraySegmentEx<float>();
        public global::System.Collections.Hashtable StatusBits { get; set; } = new global::System.Collections.Hashtable();
        public global::System.Collections.Hashtable IQAcquisitionTable { get; set; }
        public bool UseExtTrig { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public global::BriroDor.GPSA.IAmpcorHandler AmpcorHandler { get; set; } = new global::BriroDor.GPSA.EngineAmpcorHandler(0);
        public bool DynamicDecodeError { get; set; }
        public void Setup() { }
        public void Dispose() { }
        public double CalcFrameLen() { return default; }
        public bool CheckSettings() { return default; }
        public double CalcPeriod() { return default; }
        public void SaveCaptureResults(object p0) { }
        public void SetL1ParameterByProfile(bool p0) { }
        public void SetBebopParameterFromP1P2(bool p0) { }
    }
}
