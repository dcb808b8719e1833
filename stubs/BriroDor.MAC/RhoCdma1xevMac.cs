// Stand-in for the host platform's measurement engines and signal processing: RhoCdma1xevMac (BriroDor.MAC),
// the 1xEV-DO forward link modulation accuracy engine. A plain stand-in: it demodulates nothing; it
// synchronises when the simulated carrier lies in the channel around the tuned frequency, and then fills what
// the measurement reads with what an ideal signal gives for each part of the slot (pilot, MAC, data, preamble
// and the overall parts): code 0 holding all of the carrier's power, rho 1, no error, QPSK points, and the
// carrier's frequency error.
namespace BriroDor.MAC
{
    public class RhoCdma1xevMac : BriroDor.StateMachine.FwdDemodMacBase
    {
        public double CenterFrequency { get; set; }
        // Whether the analysed slot holds a preamble: the simulated signal has none.
        public bool PreambleMeasured { get; set; }
        const int ChipsPerSlot = 2048;

        public override void Execute()
        {
            double chipRate = SignalChipRate > 0 ? SignalChipRate : 1.2288e6;
            if (SamplingFrequency <= 0) SamplingFrequency = 2 * chipRate;
            int samplesPerChip = System.Math.Max(1, (int)System.Math.Round(SamplingFrequency / chipRate));
            ActualAcquisitionPointsSr = (System.Math.Max(TotalNumSlots, 1) + 1) * ChipsPerSlot * samplesPerChip;
            double power = IdealModulation.PowerDbm(CenterFrequency, chipRate * 1.25), vSq = System.Math.Pow(10, power / 10) * 1e-3 * 50;
            double frequencyError = IdealModulation.FrequencyErrorHz(CenterFrequency);
            IqRawDataVr = IdealModulation.Segment(IqRawDataVr, IdealModulation.Scaled(IdealModulation.Oversampled(IdealModulation.PskSymbols(ActualAcquisitionPointsSr / samplesPerChip, 4), samplesPerChip), power));
            PassFail = SlotActive = SlotMeasured = System.Math.Abs(frequencyError) <= chipRate / 2;
            PilotFirstPcgIndexSr = 0;
            var chipPower = new float[ChipsPerSlot];
            for (int i = 0; i < chipPower.Length; i++) chipPower[i] = (float)vSq;
            ChipPowerTraceV = IdealModulation.Segment(ChipPowerTraceV, chipPower);
            float[] chips = IdealModulation.PskSymbols(ChipsPerSlot, 4), errors = new float[ChipsPerSlot];
            DescrambledIqTrace = chips;
            PilotGlobalDecisionPointV = PilotGlobalDescrambledDecisionPointV = MacGlobalDecisionPointV = MacGlobalDescrambledDecisionPointV = chips;
            DataGlobalDecisionPointV = DataGlobalDescrambledDecisionPointV = PreambleGlobalDecisionPointV = PreambleGlobalDescrambledDecisionPointV = chips;
            Overall1GlobalDecisionPointV = Overall1GlobalDescrambledDecisionPointV = Overall2GlobalDecisionPointV = Overall2GlobalDescrambledDecisionPointV = chips;
            PilotGlobalEVMV = PilotGlobalMagnitudeErrorV = PilotGlobalPhaseErrorV = MacGlobalEVMV = MacGlobalMagnitudeErrorV = MacGlobalPhaseErrorV = errors;
            DataGlobalEVMV = DataGlobalMagnitudeErrorV = DataGlobalPhaseErrorV = PreambleGlobalEVMV = PreambleGlobalMagnitudeErrorV = PreambleGlobalPhaseErrorV = errors;
            Overall1GlobalEVMV = Overall1GlobalMagnitudeErrorV = Overall1GlobalPhaseErrorV = Overall2GlobalEVMV = Overall2GlobalMagnitudeErrorV = Overall2GlobalPhaseErrorV = errors;
            // Rho, EVM, magnitude, phase and I/Q origin errors of an ideal signal; its frequency error and power.
            PilotGlobalRhoNumeratorSr = PilotGlobalRhoDenominatorSr = MacGlobalRhoNumeratorSr = MacGlobalRhoDenominatorSr = vSq;
            DataGlobalRhoNumeratorSr = DataGlobalRhoDenominatorSr = PreambleGlobalRhoNumeratorSr = PreambleGlobalRhoDenominatorSr = vSq;
            Overall1GlobalRhoNumeratorSr = Overall1GlobalRhoDenominatorSr = Overall2GlobalRhoNumeratorSr = Overall2GlobalRhoDenominatorSr = vSq;
            PilotGlobalIqOffsetSr = MacGlobalIqOffsetSr = DataGlobalIqOffsetSr = PreambleGlobalIqOffsetSr = Overall1GlobalIqOffsetSr = Overall2GlobalIqOffsetSr = IdealModulation.NoOffsetDb;
            PilotFrequenceErrorSr = MacFrequenceErrorSr = DataFrequenceErrorSr = PreambleFrequenceErrorSr = Overall1FrequenceErrorSr = Overall2FrequenceErrorSr = frequencyError;
            PilotTotalPowerInDbmSr = MacTotalPowerInDbmSr = DataTotalPowerInDbmSr = PreambleTotalPowerInDbmSr = OverallTotalPowerInDbmSr = power;
            RmsMagDescrambledChipsSr = System.Math.Sqrt(vSq);
            // The code domain of each part: code 0 holds the power (squared volts), the others none; no code domain error.
            PilotCDPV = Codes(64, vSq); PilotCdpActiveV = Active(64); PilotActChListV = Channel(vSq);
            MacCDPV = Codes(128, vSq); MacCdpActiveV = Active(128); MacActChListV = Channel(vSq);
            DataCDPV = Codes(32, vSq); DataCdpActiveV = Active(32); DataActChListV = Channel(vSq);
            PreambleCDPV = Codes(64, vSq); PreambleCdpActiveV = Active(64); PreambleActChListV = Channel(vSq);
            PilotCDPVRefPower = MacCDPVRefPower = DataCDPVRefPower = PreambleCDPVRefPower = vSq;
            PilotCDEVRefPower = MacCDEVRefPower = DataCDEVRefPower = PreambleCDEVRefPower = vSq;
            PilotCdeDenominatorSr = MacCdeDenominatorSr = DataCdeDenominatorSr = PreambleCdeDenominatorSr = vSq;
            MacIrefCDPowerSr = DataIrefCDPowerSr = vSq;
            PilotPeakCdeSr = MacPeakCdeSr = DataPeakCdeSr = PreamblePeakCdeSr = vSq * 1e-10;
            PilotNumActiveChSr = MacNumActiveChSr = DataNumActiveChSr = PreambleNumActiveChSr = 1;
            MacMaxInactivePowerSr = vSq * 1e-10;
            DataMinActivePowerSr = DataMaxActivePowerSr = vSq;
            Pilot_ICDEForAverageVr = IdealModulation.Zeros(Pilot_ICDEForAverageVr, 32); Pilot_QCDEForAverageVr = IdealModulation.Zeros(Pilot_QCDEForAverageVr, 32);
            Preamble_ICDEForAverageVr = IdealModulation.Zeros(Preamble_ICDEForAverageVr, 32); Preamble_QCDEForAverageVr = IdealModulation.Zeros(Preamble_QCDEForAverageVr, 32);
            Mac_ICDEForAverageVr = IdealModulation.Zeros(Mac_ICDEForAverageVr, 64); Mac_QCDEForAverageVr = IdealModulation.Zeros(Mac_QCDEForAverageVr, 64);
            Mac_ICDPForAverageVr = IdealModulation.Zeros(Mac_ICDPForAverageVr, 64); Mac_QCDPForAverageVr = IdealModulation.Zeros(Mac_QCDPForAverageVr, 64);
            Mac_ICDPActiveForAverageVr = IdealModulation.Zeros(Mac_ICDPActiveForAverageVr, 64); Mac_QCDPActiveForAverageVr = IdealModulation.Zeros(Mac_QCDPActiveForAverageVr, 64);
            Data_ICDEForAverageVr = IdealModulation.Zeros(Data_ICDEForAverageVr, 16); Data_QCDEForAverageVr = IdealModulation.Zeros(Data_QCDEForAverageVr, 16);
            Data_ICDPForAverageVr = IdealModulation.Zeros(Data_ICDPForAverageVr, 16); Data_QCDPForAverageVr = IdealModulation.Zeros(Data_QCDPForAverageVr, 16);
            Data_ICDPActiveForAverageVr = IdealModulation.Zeros(Data_ICDPActiveForAverageVr, 16); Data_QCDPActiveForAverageVr = IdealModulation.Zeros(Data_QCDPActiveForAverageVr, 16);
            OnCompleted();
        }

        static double[] Codes(int count, double vSq) { var v = new double[count]; v[0] = vSq; return v; }
        static int[] Active(int count) { var v = new int[count]; v[0] = 1; return v; }
        // One active channel, seven values: code 0 at its level on the I branch, with all of the power and no error.
        static double[] Channel(double vSq) => new double[] { 0, 0, 0, 0, vSq, 0, 0 };

        public void Dispose() { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public bool ActiveAutoMan { get; set; }
        public float ActiveIDPowerThresholdInDB { get; set; }
        public bool ActiveIDThresholdSettingMode { get; set; }
        public int ActualAcquisitionPointsSr { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> ChipPowerTraceV { get; set; }
        public double[] DataActChListV { get; set; }
        public double DataCDEVRefPower { get; set; }
        public double[] DataCDPV { get; set; }
        public double DataCDPVRefPower { get; set; }
        public double DataCdeDenominatorSr { get; set; }
        public int[] DataCdpActiveV { get; set; }
        public Agilent.SAPhysics.SweptBuckets.DataFormat DataFormat { get; set; }
        public double DataFrequenceErrorSr { get; set; }
        public System.Collections.Generic.IList<float> DataGlobalDecisionPointV { get; set; }
        public System.Collections.Generic.IList<float> DataGlobalDescrambledDecisionPointV { get; set; }
        public System.Collections.Generic.IList<float> DataGlobalEVMV { get; set; }
        public double DataGlobalIqOffsetSr { get; set; }
        public double DataGlobalMagErrorSr { get; set; }
        public System.Collections.Generic.IList<float> DataGlobalMagnitudeErrorV { get; set; }
        public double DataGlobalPeakEvmSr { get; set; }
        public double DataGlobalPhaseErrorSr { get; set; }
        public System.Collections.Generic.IList<float> DataGlobalPhaseErrorV { get; set; }
        public double DataGlobalRhoDenominatorSr { get; set; }
        public double DataGlobalRhoNumeratorSr { get; set; }
        public double DataGlobalRmsEvmSr { get; set; }
        public double DataIrefCDPowerSr { get; set; }
        public int DataMaxActivePowerAxisSr { get; set; }
        public int DataMaxActivePowerIndexSr { get; set; }
        public int DataMaxActivePowerLevelSr { get; set; }
        public double DataMaxActivePowerSr { get; set; }
        public double DataMaxChPhaseOffsetInRadSr { get; set; }
        public double DataMaxChTimingOffsetInNSecSr { get; set; }
        public int DataMinActivePowerAxisSr { get; set; }
        public int DataMinActivePowerIndexSr { get; set; }
        public int DataMinActivePowerLevelSr { get; set; }
        public double DataMinActivePowerSr { get; set; }
        public int DataModFormatSr { get; set; }
        public int DataNumActiveChSr { get; set; }
        public int DataPeakCdeAxisSr { get; set; }
        public int DataPeakCdeCodeIndexSr { get; set; }
        public int DataPeakCdeCodeLevelSr { get; set; }
        public double DataPeakCdeSr { get; set; }
        public BriroDor.MAC.CaptureBufferEnums.DataSourceType DataSource { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public double DataTimeOffsetSr { get; set; }
        public double DataTotalPowerInDbmSr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Data_ICDEForAverageVr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Data_ICDPActiveForAverageVr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Data_ICDPForAverageVr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Data_QCDEForAverageVr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Data_QCDPActiveForAverageVr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Data_QCDPForAverageVr { get; set; }
        public BriroDor.MAC.DemodFlowModeType DemodFlowMode { get; set; }
        public System.Collections.Generic.IList<float> DescrambledIqTrace { get; set; }
        public bool DisableFilterDelayTruncation { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public int EvmSlotIndex { get; set; }
        public double ExternalAtten { get; set; }
        public BriroDor.MAC.PhysicsEnums.RBWType FilterShape { get; set; }
        public int HalfslotFlag { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public global::BriroDor.MAC.PhysicsEnums.LOMode LOMode { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public double[] MacActChListV { get; set; }
        public double MacCDEVRefPower { get; set; }
        public double[] MacCDPV { get; set; }
        public double MacCDPVRefPower { get; set; }
        public double MacCdeDenominatorSr { get; set; }
        public int[] MacCdpActiveV { get; set; }
        public double MacFrequenceErrorSr { get; set; }
        public System.Collections.Generic.IList<float> MacGlobalDecisionPointV { get; set; }
        public System.Collections.Generic.IList<float> MacGlobalDescrambledDecisionPointV { get; set; }
        public System.Collections.Generic.IList<float> MacGlobalEVMV { get; set; }
        public double MacGlobalIqOffsetSr { get; set; }
        public double MacGlobalMagErrorSr { get; set; }
        public System.Collections.Generic.IList<float> MacGlobalMagnitudeErrorV { get; set; }
        public double MacGlobalPeakEvmSr { get; set; }
        public double MacGlobalPhaseErrorSr { get; set; }
        public System.Collections.Generic.IList<float> MacGlobalPhaseErrorV { get; set; }
        public double MacGlobalRhoDenominatorSr { get; set; }
        public double MacGlobalRhoNumeratorSr { get; set; }
        public double MacGlobalRmsEvmSr { get; set; }
        public double MacIrefCDPowerSr { get; set; }
        public double MacMaxChPhaseOffsetInRadSr { get; set; }
        public double MacMaxChTimingOffsetInNSecSr { get; set; }
        public int MacMaxInactivePowerAxisSr { get; set; }
        public int MacMaxInactivePowerIndexSr { get; set; }
        public int MacMaxInactivePowerLevelSr { get; set; }
        public double MacMaxInactivePowerSr { get; set; }
        public int MacNumActiveChSr { get; set; }
        public int MacPeakCdeAxisSr { get; set; }
        public int MacPeakCdeCodeIndexSr { get; set; }
        public int MacPeakCdeCodeLevelSr { get; set; }
        public double MacPeakCdeSr { get; set; }
        public double MacTimeOffsetSr { get; set; }
        public double MacTotalPowerInDbmSr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Mac_ICDEForAverageVr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Mac_ICDPActiveForAverageVr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Mac_ICDPForAverageVr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Mac_QCDEForAverageVr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Mac_QCDPActiveForAverageVr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Mac_QCDPForAverageVr { get; set; }
        public BriroDor.MAC.EVDO.MeasSlotType MeasSlotType { get; set; }
        public double MechAttenuation { get; set; }
        public int ModFormatIDMode { get; set; }
        public int ModFormatType { get; set; }
        public double Overall1FrequenceErrorSr { get; set; }
        public System.Collections.Generic.IList<float> Overall1GlobalDecisionPointV { get; set; }
        public System.Collections.Generic.IList<float> Overall1GlobalDescrambledDecisionPointV { get; set; }
        public System.Collections.Generic.IList<float> Overall1GlobalEVMV { get; set; }
        public double Overall1GlobalIqOffsetSr { get; set; }
        public double Overall1GlobalMagErrorSr { get; set; }
        public System.Collections.Generic.IList<float> Overall1GlobalMagnitudeErrorV { get; set; }
        public double Overall1GlobalPeakEvmSr { get; set; }
        public double Overall1GlobalPhaseErrorSr { get; set; }
        public System.Collections.Generic.IList<float> Overall1GlobalPhaseErrorV { get; set; }
        public double Overall1GlobalRhoDenominatorSr { get; set; }
        public double Overall1GlobalRhoNumeratorSr { get; set; }
        public double Overall1GlobalRmsEvmSr { get; set; }
        public double Overall1TimeOffsetSr { get; set; }
        public double Overall2FrequenceErrorSr { get; set; }
        public System.Collections.Generic.IList<float> Overall2GlobalDecisionPointV { get; set; }
        public System.Collections.Generic.IList<float> Overall2GlobalDescrambledDecisionPointV { get; set; }
        public System.Collections.Generic.IList<float> Overall2GlobalEVMV { get; set; }
        public double Overall2GlobalIqOffsetSr { get; set; }
        public double Overall2GlobalMagErrorSr { get; set; }
        public System.Collections.Generic.IList<float> Overall2GlobalMagnitudeErrorV { get; set; }
        public double Overall2GlobalPeakEvmSr { get; set; }
        public double Overall2GlobalPhaseErrorSr { get; set; }
        public System.Collections.Generic.IList<float> Overall2GlobalPhaseErrorV { get; set; }
        public double Overall2GlobalRhoDenominatorSr { get; set; }
        public double Overall2GlobalRhoNumeratorSr { get; set; }
        public double Overall2GlobalRmsEvmSr { get; set; }
        public double Overall2TimeOffsetSr { get; set; }
        public bool OverallOnOff { get; set; }
        public double OverallTotalPowerInDbmSr { get; set; }
        public bool PassFail { get; set; }
        public string PhysicsServerLocation { get; set; }
        public double[] PilotActChListV { get; set; }
        public double PilotCDEVRefPower { get; set; }
        public double[] PilotCDPV { get; set; }
        public double PilotCDPVRefPower { get; set; }
        public double PilotCdeDenominatorSr { get; set; }
        public int[] PilotCdpActiveV { get; set; }
        public int PilotFirstPcgIndexSr { get; set; }
        public double PilotFrequenceErrorSr { get; set; }
        public System.Collections.Generic.IList<float> PilotGlobalDecisionPointV { get; set; }
        public System.Collections.Generic.IList<float> PilotGlobalDescrambledDecisionPointV { get; set; }
        public System.Collections.Generic.IList<float> PilotGlobalEVMV { get; set; }
        public double PilotGlobalIqOffsetSr { get; set; }
        public double PilotGlobalMagErrorSr { get; set; }
        public System.Collections.Generic.IList<float> PilotGlobalMagnitudeErrorV { get; set; }
        public double PilotGlobalPeakEvmSr { get; set; }
        public double PilotGlobalPhaseErrorSr { get; set; }
        public System.Collections.Generic.IList<float> PilotGlobalPhaseErrorV { get; set; }
        public double PilotGlobalRhoDenominatorSr { get; set; }
        public double PilotGlobalRhoNumeratorSr { get; set; }
        public double PilotGlobalRmsEvmSr { get; set; }
        public double PilotMaxChPhaseOffsetInRadSr { get; set; }
        public double PilotMaxChTimingOffsetInNSecSr { get; set; }
        public int PilotNumActiveChSr { get; set; }
        public int PilotPeakCdeAxis { get; set; }
        public int PilotPeakCdeCodeIndexSr { get; set; }
        public int PilotPeakCdeCodeLevelSr { get; set; }
        public double PilotPeakCdeSr { get; set; }
        public double PilotTimeOffsetSr { get; set; }
        public double PilotTotalPowerInDbmSr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Pilot_ICDEForAverageVr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Pilot_QCDEForAverageVr { get; set; }
        public System.Collections.Hashtable PlatformDatabase { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreAmpMode PreAmpMode { get; set; }
        public double PreFilterBW { get; set; }
        public BriroDor.MAC.PhysicsEnums.PreFilterEnable PreFilterEnable { get; set; }
        public double PreSelectorOffset { get; set; }
        public double[] PreambleActChListV { get; set; }
        public double PreambleCDEVRefPower { get; set; }
        public double[] PreambleCDPV { get; set; }
        public double PreambleCDPVRefPower { get; set; }
        public double PreambleCdeDenominatorSr { get; set; }
        public int[] PreambleCdpActiveV { get; set; }
        public double PreambleFrequenceErrorSr { get; set; }
        public System.Collections.Generic.IList<float> PreambleGlobalDecisionPointV { get; set; }
        public System.Collections.Generic.IList<float> PreambleGlobalDescrambledDecisionPointV { get; set; }
        public System.Collections.Generic.IList<float> PreambleGlobalEVMV { get; set; }
        public double PreambleGlobalIqOffsetSr { get; set; }
        public double PreambleGlobalMagErrorSr { get; set; }
        public System.Collections.Generic.IList<float> PreambleGlobalMagnitudeErrorV { get; set; }
        public double PreambleGlobalPeakEvmSr { get; set; }
        public double PreambleGlobalPhaseErrorSr { get; set; }
        public System.Collections.Generic.IList<float> PreambleGlobalPhaseErrorV { get; set; }
        public double PreambleGlobalRhoDenominatorSr { get; set; }
        public double PreambleGlobalRhoNumeratorSr { get; set; }
        public double PreambleGlobalRmsEvmSr { get; set; }
        public bool PreambleInclude { get; set; }
        public int PreambleIndexSr { get; set; }
        public int PreambleLengthSr { get; set; }
        public double PreambleMaxChPhaseOffsetInRadSr { get; set; }
        public double PreambleMaxChTimingOffsetInNSecSr { get; set; }
        public int PreambleNumActiveChSr { get; set; }
        public int PreamblePeakCdeAxis { get; set; }
        public int PreamblePeakCdeCodeIndexSr { get; set; }
        public int PreamblePeakCdeCodeLevelSr { get; set; }
        public double PreamblePeakCdeSr { get; set; }
        public double PreambleTimeOffsetSr { get; set; }
        public double PreambleTotalPowerInDbmSr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Preamble_ICDEForAverageVr { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> Preamble_QCDEForAverageVr { get; set; }
        public float RhoIdleSlotThreshold { get; set; }
        public double RmsMagDescrambledChipsSr { get; set; }
        public int SampleTime { get; set; }
        public bool SlotActive { get; set; }
        public bool SlotMeasured { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public bool UsePreSelector { get; set; }
    }
}
