// Stand-in for the host platform's data model: DVBT2EVMMac (BriroDor.Data), the DVB-T2 modulation analysis engine
// (the code names it among the engines). A plain stand-in: it demodulates nothing; it fills what the measurement reads
// with what an ideal DVB-T2 signal of the configured FFT size, guard interval, symbols and data pipes gives (P1 and L1
// checks passed, the frame of the configured profile found, a flat channel, no bit errors, the QPSK reference points),
// at the modulation error ratio of the simulated carrier against the noise in the band, with the carrier's frequency
// error and its power.
namespace BriroDor.Data
{
    public class DVBT2EVMMac : global::BriroDor.MAC.MacEngineBase
    {
        public override void Execute()
        {
            int fft = FFTSize > 0 ? FFTSize : 32768, carriers = fft * 213 / 256 + 1, pipes = System.Math.Max(PLPNum, 1);
            double band = carriers * SampleRate() / fft;
            double mer = global::BriroDor.MAC.IdealModulation.MerDb(CenterFrequency, band), evm = global::BriroDor.MAC.IdealModulation.EvmPercent(mer);
            double mag = global::BriroDor.MAC.IdealModulation.MagErrorPercent(mer), phase = global::BriroDor.MAC.IdealModulation.PhaseErrorDeg(mer);
            if (SamplingFrequency <= 0) SamplingFrequency = SampleRate();
            P1Check = L1PreCRC = L1PostCRC = true;
            L1DecodeErrFlag = false;
            IsMixed = false;
            HasBaseL1Flag = BaseProfileAnalysis;
            HasLiteL1Flag = !BaseProfileAnalysis;
            FrameLenBase = FrameLenLite = CalcFrameLen();
            MER = MERpk = OverallDataMER = L1PreMER = L1PostMER = P2PilotsMER = CPMER = SPMER = FCPilotsMER = mer;
            EVM = EVMpk = OverallDataEVM = L1PreEVM = L1PostEVM = P2PilotsEVM = CPEVM = SPEVM = FCPilotsEVM = evm;
            MagErr = MagErrPk = mag;
            PErr = PErrPk = phase;
            MERpkPos = EVMpkPos = MagErrPkPos = PErrPkPos = 0;
            FreqErr = global::BriroDor.MAC.IdealModulation.FrequencyErrorHz(CenterFrequency);
            QE = AIdB = TimingSkew = ClockErr = ClockErrFromDecode = TriggerDiff = 0;
            // Error-free decoding in one LDPC iteration: every bit the data cells carry, and every packet, is good.
            AvgLDPCIterNum = L1PreAvgLDPCIterNum = L1PostAvgLDPCIterNum = L1PostAvgLDPCIterNum_Dynamic = 1;
            int bitsPerCell = 2 * ((PLPMod.Length > 0 ? (int)PLPMod[0] : 0) + 1);
            InfoBitsBeforeLDPC = (double)System.Math.Max(NumDataSymbols, 1) * carriers * bitsPerCell;
            InfoBitsBeforeBCH = InfoBitsAfterBCH = InfoBitsBeforeLDPC * CodeRate(PLPCodeRate.Length > 0 ? (int)PLPCodeRate[0] : 0);
            InfoPackets = System.Math.Floor(InfoBitsAfterBCH / (188 * 8));
            ErrBitsBeforeLDPC = ErrBitsBeforeBCH = ErrBitsAfterBCH = ErrPackets = 0;
            DataMERV = global::BriroDor.MAC.IdealModulation.Filled(DataMERV, pipes, mer);
            PeakDataMERV = global::BriroDor.MAC.IdealModulation.Filled(PeakDataMERV, pipes, mer);
            DataEVMV = global::BriroDor.MAC.IdealModulation.Filled(DataEVMV, pipes, evm);
            PeakDataEVMV = global::BriroDor.MAC.IdealModulation.Filled(PeakDataEVMV, pipes, evm);
            DataMagErrV = global::BriroDor.MAC.IdealModulation.Filled(DataMagErrV, pipes, mag);
            PeakDataMagErrV = global::BriroDor.MAC.IdealModulation.Filled(PeakDataMagErrV, pipes, mag);
            DataPErrV = global::BriroDor.MAC.IdealModulation.Filled(DataPErrV, pipes, phase);
            PeakDataPErrV = global::BriroDor.MAC.IdealModulation.Filled(PeakDataPErrV, pipes, phase);
            MERPerSubV = global::BriroDor.MAC.IdealModulation.Filled(MERPerSubV, carriers, mer);
            EVMPerSubV = global::BriroDor.MAC.IdealModulation.Filled(EVMPerSubV, carriers, evm);
            // A flat channel from each transmitter: unit response at every carrier, one path in the impulse response over the noise.
            var response = new float[2 * carriers];
            for (int k = 0; k < carriers; k++) response[2 * k] = 1;
            var impulse = new float[2 * fft];
            for (int i = 0; i < fft; i++) impulse[2 * i] = i == 0 ? 1f : (float)System.Math.Pow(10, -mer / 20);
            ChanFreqV = global::BriroDor.MAC.IdealModulation.Segment(ChanFreqV, response);
            ChanFreq2V = global::BriroDor.MAC.IdealModulation.Segment(ChanFreq2V, response);
            ChanImpV = global::BriroDor.MAC.IdealModulation.Segment(ChanImpV, impulse);
            ChanImp2V = global::BriroDor.MAC.IdealModulation.Segment(ChanImp2V, impulse);
            float[] points = global::BriroDor.MAC.IdealModulation.PskSymbols(1024, 4);
            TruncMeasV = global::BriroDor.MAC.IdealModulation.Segment(TruncMeasV as global::Agilent.Common.MemoryManager.ArraySegmentEx<float>, points);
            TruncRefV = global::BriroDor.MAC.IdealModulation.Segment(TruncRefV as global::Agilent.Common.MemoryManager.ArraySegmentEx<float>, points);
            IqRawDataVr = global::BriroDor.MAC.IdealModulation.Segment(IqRawDataVr, global::BriroDor.MAC.IdealModulation.ScaledPeak(points, global::BriroDor.MAC.IdealModulation.PowerDbm(CenterFrequency, band)));
            OnCompleted();
        }

        // The sample rate of the signal: 8/7 of its channel bandwidth (an elementary period of 7/64 us at 8 MHz).
        double SampleRate() => (SystemBandwidth > 0 ? SystemBandwidth : 8e6) * 8 / 7;

        // The data pipe's LDPC code rate: 1/2, 3/5, 2/3, 3/4, 4/5, 5/6.
        static double CodeRate(int code) => new[] { 1.0 / 2, 3.0 / 5, 2.0 / 3, 3.0 / 4, 4.0 / 5, 5.0 / 6 }[System.Math.Min(System.Math.Max(code, 0), 5)];

        public double CenterFrequency { get; set; }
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
        // A frame: the P1 symbol (2048 elementary periods), the P2 symbols of the FFT size and the data symbols, each
        // with its guard interval.
        public double CalcFrameLen()
        {
            int fft = FFTSize > 0 ? FFTSize : 32768;
            double[] guard = { 1.0 / 32, 1.0 / 16, 1.0 / 8, 1.0 / 4, 1.0 / 128, 19.0 / 128, 19.0 / 256 };
            double period = 1 / SampleRate(), symbol = fft * (1 + guard[GuardInterval >= 0 && GuardInterval < guard.Length ? GuardInterval : 3]) * period;
            return 2048 * period + (System.Math.Max(16384 / fft, 1) + NumDataSymbols) * symbol;
        }
        public bool CheckSettings() { return FFTSize > 0 && NumDataSymbols > 0; }
        // The frame trigger comes once a frame.
        public double CalcPeriod() { return CalcFrameLen(); }
        public void SaveCaptureResults(object iqDataTable) { }
        public void SetL1ParameterByProfile(bool p0) { }
        public void SetBebopParameterFromP1P2(bool p0) { }
    }
}
