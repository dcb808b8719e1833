// Stand-in for the host platform's measurement engines and signal processing: EdgeEvm (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class EdgeEvm : BriroDor.MAC.MacEngineBase
    {
        // The tuned frequency, the engine's CenterFrequency variable.
        public double CenterFrequency { get; set; }

        // A plain stand-in for the EDGE EVM demodulator: it fills the outputs the measurement reads with what an ideal
        // normal 8PSK burst gives (142 symbols with no error, its bits zero, no I/Q offset), with the simulated carrier's
        // frequency error against the tuning; a carrier outside the 200 kHz channel does not synchronise.
        public override void Execute()
        {
            const int symbols = 142;
            const double symbolRate = 13e6 / 48;
            TotalNumSymbols = symbols;
            IsSyncFailured = System.Math.Abs(IdealModulation.FrequencyErrorHz(CenterFrequency)) > 100e3;
            ModFormatStr = "NB 8PSK";
            TSC = ManualTscIndex;
            var iq = IdealModulation.PskSymbols(symbols, 8, 0);
            SymbolEvmVr = IdealModulation.Zeros(SymbolEvmVr, symbols);
            SymbolMagErrorVr = IdealModulation.Zeros(SymbolMagErrorVr, symbols);
            SymbolPhaseErrorVr = IdealModulation.Zeros(SymbolPhaseErrorVr, symbols);
            CorrectedIqVr = IdealModulation.Segment(CorrectedIqVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, iq);
            CorrectedDerotaedIqVr = IdealModulation.Segment(CorrectedDerotaedIqVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, iq);
            IqRawDataVr = IdealModulation.Segment(IqRawDataVr, IdealModulation.Scaled(IdealModulation.Oversampled(iq, 4), IdealModulation.PowerDbm(CenterFrequency, 200e3)));
            DemodBitsVr = IdealModulation.Zeros(DemodBitsVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, 3 * symbols);
            DemodBitsOsc0Vr = IdealModulation.Zeros(DemodBitsOsc0Vr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, 0);
            DemodBitsOsc1Vr = IdealModulation.Zeros(DemodBitsOsc1Vr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, 0);
            DemodBitsPayLoadOsc0Vr = IdealModulation.Zeros(DemodBitsPayLoadOsc0Vr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, 0);
            DemodBitsPayLoadOsc1Vr = IdealModulation.Zeros(DemodBitsPayLoadOsc1Vr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, 0);
            SymbolRmsEVM = SymbolPeakEVM = NinetyFifthPercentileEVM = 0;
            SymbolPeakEVMIndex = 0;
            SymbolRmsMagnitudeError = SymbolRmsPhaseError = SymbolPeakPhaseErrorAbs = SymbolPeakPhaseErrorIndex = 0;
            SymbolRmsFrequencyError = IdealModulation.FrequencyErrorHz(CenterFrequency);
            SymbolIQOffset = IdealModulation.NoOffsetDb;
            SymbolDroopRate = 0;
            T0OffsetSr = AMPMOffsetSr = 0;
            SymbolRateSr = symbolRate;
            SampleRateSr = 4 * symbolRate;
            OnCompleted();
        }

        public void Dispose() { }
        public void StoreBebopOutputs(string filePath) { }
        public void StoreBebopParams(string filePath) { }
        public double AMPMOffsetSr { get; set; }
        public bool AutoModFmt_NonTscSync { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public int BurstFormatForNonTsc { get; set; }
        public double BurstThresholdInDB { get; set; }
        public int CodeWordLength { get; set; }
        public bool CompensateDroop { get; set; }
        public bool CompensatePolarTimeSkew { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CorrectedDerotaedIqVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CorrectedIqVr { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DemodBitsOsc0Vr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DemodBitsOsc1Vr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DemodBitsPayLoadOsc0Vr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DemodBitsPayLoadOsc1Vr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DemodBitsVr { get; set; }
        public bool DemodEdgeHb16QamSlot { get; set; }
        public bool DemodEdgeHb32QamSlot { get; set; }
        public bool DemodEdgeHbQpskSlot { get; set; }
        public bool DemodEdgeNb16QamSlot { get; set; }
        public bool DemodEdgeNb32QamSlot { get; set; }
        public bool DemodEdgeNb8PskSlot { get; set; }
        public bool DemodGsmAccessSlot { get; set; }
        public bool DemodGsmNormalSlot { get; set; }
        public bool DemodGsmNormalVamos1Slot { get; set; }
        public bool DemodGsmSyncSlot { get; set; }
        public bool DemodOscDLSlotFlag { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public int FreqEstMethodInTscSyncBlock { get; set; }
        public bool FrequencyHoppingOn { get; set; }
        public bool HighSymbolRateModeFlag { get; set; }
        public int HsrPulseShapeFilter { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawDataVr { get; set; }
        public bool IsSyncFailured { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public int ManualSlotIndex { get; set; }
        public int ManualSymbolDelay { get; set; }
        public int ManualTscIndex { get; set; }
        public double MechAttenuation { get; set; }
        public int MidambleLength { get; set; }
        public double MidambleOffset { get; set; }
        public string ModFormatStr { get; set; }
        public bool MultiCarrierTolerantFilterOnFlag { get; set; }
        public double NinetyFifthPercentileEVM { get; set; }
        public int NsrPulseShapeFilter { get; set; }
        public string PhysicsServerLocation { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreSelectorOffset { get; set; }
        public bool SSyncNonTsc_selectHsr16QamFlag { get; set; }
        public bool SSyncNonTsc_selectHsr32QamFlag { get; set; }
        public bool SSyncNonTsc_selectHsrQpskFlag { get; set; }
        public bool SSyncNonTsc_selectNsr16QamFlag { get; set; }
        public bool SSyncNonTsc_selectNsr32QamFlag { get; set; }
        public bool SSyncNonTsc_selectNsr8PskFlag { get; set; }
        public bool SSyncNonTsc_selectNsrGmskFlag { get; set; }
        public bool SSyncNonTsc_selectNsrOscDlFlag { get; set; }
        public bool SSyncTsc_selectAccessGmskSlotFlag { get; set; }
        public bool SSyncTsc_selectHb16QamSlotFlag { get; set; }
        public bool SSyncTsc_selectHb32QamSlotFlag { get; set; }
        public bool SSyncTsc_selectHbQpskSlotFlag { get; set; }
        public bool SSyncTsc_selectNb16QamSlotFlag { get; set; }
        public bool SSyncTsc_selectNb32QamSlotFlag { get; set; }
        public bool SSyncTsc_selectNb8PskSlotFlag { get; set; }
        public bool SSyncTsc_selectNbGmskSlotFlag { get; set; }
        public bool SSyncTsc_selectNbOscDLSlotFlag { get; set; }
        public bool SSyncTsc_selectSyncGmskSlotFlag { get; set; }
        public double SampleRateSr { get; set; }
        public bool SelectiveSyncForNonTscSyncFlag { get; set; }
        public bool SelectiveSyncForTscSyncFlag { get; set; }
        public int SlotSyncMode { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public int SymbolDroopRate { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolEvmVr { get; set; }
        public double SymbolIQOffset { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolMagErrorVr { get; set; }
        public double SymbolPeakEVM { get; set; }
        public int SymbolPeakEVMIndex { get; set; }
        public double SymbolPeakPhaseErrorAbs { get; set; }
        public double SymbolPeakPhaseErrorIndex { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> SymbolPhaseErrorVr { get; set; }
        public double SymbolRateSr { get; set; }
        public double SymbolRmsEVM { get; set; }
        public double SymbolRmsFrequencyError { get; set; }
        public double SymbolRmsMagnitudeError { get; set; }
        public double SymbolRmsPhaseError { get; set; }
        public double T0OffsetSr { get; set; }
        public double TSC { get; set; }
        public string TailBitsHB16QAM_1 { get; set; }
        public string TailBitsHB16QAM_2 { get; set; }
        public string TailBitsHB32QAM_1 { get; set; }
        public string TailBitsHB32QAM_2 { get; set; }
        public string TailBitsHBQPSK_1 { get; set; }
        public string TailBitsHBQPSK_2 { get; set; }
        public string TailBitsNB16QAM_1 { get; set; }
        public string TailBitsNB16QAM_2 { get; set; }
        public string TailBitsNB32QAM_1 { get; set; }
        public string TailBitsNB32QAM_2 { get; set; }
        public double TanAqpskAlpha { get; set; }
        public int TotalNumSymbols { get; set; }
        public int TscSyncMode { get; set; }
        public bool UsePreSelector { get; set; }
        public float[] UserDefinedFilterCoefNsrV { get; set; }
    }
}
