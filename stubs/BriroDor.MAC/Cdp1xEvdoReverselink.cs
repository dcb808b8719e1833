// Stand-in for the host platform's measurement engines and signal processing: Cdp1xEvdoReverselink (BriroDor.MAC),
// the 1xEV-DO reverse link code domain engine. A plain stand-in: it despreads nothing; it fills what the
// measurement reads with what an ideal signal gives (all of its power in the pilot, code 0 of the I branch;
// no error), at the power of the simulated carrier where it lies in the channel around the tuned frequency.
namespace BriroDor.MAC
{
    public class Cdp1xEvdoReverselink : BriroDor.StateMachine.RevDemodMacBase
    {
        public double CenterFrequency { get; set; }
        const int ChipsPerSlot = 2048, Codes = 16;

        /// <summary>
        /// Unlike the real code domain engine, which despreads the captured signal into code
        /// powers, this stub reads no capture buffer, sync, code-level or compensation setting. Its
        /// results depend only on SignalChipRate, SamplingFrequency, TotalNumSlots and the
        /// simulated carrier's power at CenterFrequency, and it sets IsPassOnPostProcess to true on
        /// every run.
        /// </summary>
        public override void Execute()
        {
            double chipRate = SignalChipRate > 0 ? SignalChipRate : 1.2288e6;
            if (SamplingFrequency <= 0) SamplingFrequency = 2 * chipRate;
            int samplesPerChip = System.Math.Max(1, (int)System.Math.Round(SamplingFrequency / chipRate));
            int chips = (TotalNumSlots + 1) * ChipsPerSlot, symbols = ChipsPerSlot / Codes;
            double power = IdealModulation.PowerDbm(CenterFrequency, chipRate * 1.25);
            float[] chipIq = IdealModulation.PskSymbols(chips, 4);
            IqRawDataVr = IdealModulation.Segment(IqRawDataVr, IdealModulation.Scaled(IdealModulation.Oversampled(chipIq, samplesPerChip), power));
            // Code powers (dB relative to the total) of the I and Q branches, code by code.
            var cdp = Filled(2 * Codes, -100);
            cdp[0] = 0;
            CodeDomainPowerVr = IdealModulation.Segment(CodeDomainPowerVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, cdp);
            CodeDomainErrorVr = IdealModulation.Segment(CodeDomainErrorVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, Filled(2 * Codes, -100));
            SymbolRateVr = IdealModulation.Segment(SymbolRateVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, Filled(2 * Codes, (float)(chipRate / Codes)));
            var active = new float[2 * Codes];
            active[0] = 1;
            ActiveStateVr = IdealModulation.Segment(ActiveStateVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, active);
            SymbolWidthVr = Filled(2 * Codes, 1);
            SymbolEvmVr = IdealModulation.Zeros(SymbolEvmVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, symbols);
            SymbolMagErrorVr = IdealModulation.Zeros(SymbolMagErrorVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, symbols);
            SymbolPhaseErrorVr = IdealModulation.Zeros(SymbolPhaseErrorVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, symbols);
            SymbolPowerVr = IdealModulation.Zeros(SymbolPowerVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, symbols);
            CorrectedIqVr = IdealModulation.Segment(CorrectedIqVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, IdealModulation.PskSymbols(symbols, 4));
            ChipPowerVr = IdealModulation.Segment(ChipPowerVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, Filled(ChipsPerSlot, (float)power));
            DemodBitsAllVr = IdealModulation.Zeros(DemodBitsAllVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, 0);
            DemodBitsVr = IdealModulation.Zeros(DemodBitsVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, 0);
            DemodBitsPackedVr = IdealModulation.Zeros(DemodBitsPackedVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, 0);
            ModSchemeSlotVr = IdealModulation.Zeros(ModSchemeSlotVr as Agilent.Common.MemoryManager.ArraySegmentEx<float>, TotalNumSlots + 1);
            SymbolEvmRmsSr = SymbolEvmPeakSr = SymbolMagErrorSr = SymbolPhaseErrorSr = 0;
            TotalPowerByChipSr = TotalSlotPowerByChipSr = power;
            TotalActivePowerSr = PilotPowerSr = AvgChanPowerSr = IChanAvgActivePowerSr = 0;
            IChanMaxInactivePowerSr = QChanMaxInactivePowerSr = QChanAvgActivePowerSr = ChannelCdeSr = -100;
            NumOfActiveChannelsSr = 1;
            IsPassOnPostProcess = true;
            OnCompleted();
        }

        static float[] Filled(int count, float value)
        {
            var a = new float[count];
            for (int i = 0; i < count; i++) a[i] = value;
            return a;
        }

        public enum RLMeasType
        {
        }
        public void Dispose() { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public float[] ActiveFlagUserEntryV { get; set; }
        public int ActiveIDMode { get; set; }
        public float ActiveIDPowerThresholdInDB { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ActiveStateVr { get; set; }
        public float Alpha { get; set; }
        public int AnalysisMode { get; set; }
        public double AvgChanPowerSr { get; set; }
        public int BaseCodeLevelUplink { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public Keysight.NativeMemory.Arrays.SingleArray CaptureBuffer { get; set; }
        public int ChanDemodBitLength { get; set; }
        public double ChannelCdeSr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ChipPowerVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CodeDomainErrorVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CodeDomainPowerVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> CorrectedIqVr { get; set; }
        public Agilent.SAPhysics.SweptBuckets.DataFormat DataFormat { get; set; }
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public int DemodAnalysisCodeIndex { get; set; }
        public int DemodAnalysisCodeLevel { get; set; }
        public string DemodAnalysisIQPart { get; set; }
        public int DemodAnalysisPCGInterval { get; set; }
        public int DemodAnalysisPCGOffset { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DemodBitsAllVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DemodBitsPackedVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> DemodBitsVr { get; set; }
        public BriroDor.MAC.EVDO.DemodExecutionMode DemodExecutionMode { get; set; }
        public int DesiredSlotIndex { get; set; }
        public bool DisableFrequencyCompensation { get; set; }
        public bool DisablePhaseCompensation { get; set; }
        public object DispCodeOrder { get; set; }
        public bool DoPreFrequencyEstimationFlag { get; set; }
        public bool[] EVDOUpLongCodeMaskBV { get; set; }
        public int EVDOUpSubtype { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public bool EnableMultiChannelTimingCompensation { get; set; }
        public bool EvmIncludingIQOffset { get; set; }
        public double ExternalAtten { get; set; }
        public double FeGain { get; set; }
        public BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public int FirstPcgIndex { get; set; }
        public double IChanAvgActivePowerSr { get; set; }
        public double IChanMaxInactivePowerSr { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public System.Collections.Hashtable IQAcquisitionTable { get; set; } = new System.Collections.Hashtable();
        public bool IQCombined { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawDataVr { get; set; }
        public bool IsPassOnPostProcess { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public int MaximumCodeLevel { get; set; }
        public BriroDor.MAC.Cdp1xEvdoReverselink.RLMeasType MeasType { get; set; }
        public double MechAttenuation { get; set; }
        public int MinimumCodeLevel { get; set; }
        public int ModFormatIDMode { get; set; }
        public float[] ModFormatUserEntryV { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> ModSchemeSlotVr { get; set; }
        public int ModSchemeSr { get; set; }
        public int NumOfActiveChannelsSr { get; set; }
        public string PhysicsServerLocation { get; set; }
        public double PilotPowerSr { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public double PreFilterBW { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public double QChanAvgActivePowerSr { get; set; }
        public double QChanMaxInactivePowerSr { get; set; }
        public double SampleTime { get; set; }
        public double SamplingFrequency { get; set; }
        public float SignalChipRate { get; set; }
        public bool SpectralInversion { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public double SymbolEvmPeakSr { get; set; }
        public double SymbolEvmRmsSr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolEvmVr { get; set; }
        public double SymbolMagErrorSr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolMagErrorVr { get; set; }
        public double SymbolPhaseErrorSr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolPhaseErrorVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolPowerVr { get; set; }
        public Agilent.Common.MemoryManager.IArraySegmentEx<float> SymbolRateVr { get; set; }
        public float[] SymbolWidthVr { get; set; }
        public int SyncConfig { get; set; }
        public int SyncModeSelection { get; set; }
        public double TotalActivePowerSr { get; set; }
        public int TotalNumSlots { get; set; }
        public double TotalPowerByChipSr { get; set; }
        public double TotalSlotPowerByChipSr { get; set; }
        public bool UseMultiChannelEstimator { get; set; }
        public bool UsePreSelector { get; set; }
    }
}
