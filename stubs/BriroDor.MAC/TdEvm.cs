// Stand-in for the host platform's measurement engines and signal processing: TdEvm (BriroDor.MAC), the
// TD-SCDMA modulation analysis engine. A plain stand-in: it demodulates nothing; it synchronises when the
// simulated carrier lies in the channel around the tuned frequency, and then fills what the measurement reads
// with what an ideal signal gives (every timeslot at the carrier's power, one code channel holding it all,
// QPSK points, rho 1, no error) and the carrier's frequency error.
namespace BriroDor.MAC
{
    public class TdEvm : MacEngineBase
    {
        public event System.EventHandler BebopReport;
        public event System.EventHandler IQErrorReport;
        public double CenterFrequency { get; set; }
        const double ChipRate = 1.28e6;
        const int Slots = 7, Codes = 16, SubframeChips = 6400, DataChips = 704;

        public override void Execute() { Analyse(); OnCompleted(); }

        // The analysis again on the same capture: the same ideal results.
        public void ReprocessResults() { Analyse(); }

        /// <summary>
        /// Analyse reads only CenterFrequency and IQPoints, so every run on the same settings gives
        /// the same results; the capture and inputs such as CodeChannel, TdTimeSlot, Normalize and
        /// IQRotation change nothing here.
        /// </summary>
        void Analyse()
        {
            double power = IdealModulation.PowerDbm(CenterFrequency, ChipRate * 1.25);
            // The tolerance is half the chip rate, 640 kHz: a carrier 500 kHz off the tuned
            // frequency passes, one 700 kHz off fails.
            PassFail = System.Math.Abs(IdealModulation.FrequencyErrorHz(CenterFrequency)) <= ChipRate / 2;
            SampleRate = 2 * ChipRate;
            SampleInterval = 1 / SampleRate;
            // One subframe of 6400 chips at two samples per chip gives 12800 points over 6400 /
            // 1.28e6 = 5 ms.
            ActualAcquisitionPoints = 2 * SubframeChips;
            ActualAcqTime = SubframeChips / ChipRate;
            float[] chips = IdealModulation.PskSymbols(SubframeChips, 4);
            IqRawData = IdealModulation.Segment(IqRawData, IdealModulation.Scaled(IdealModulation.Oversampled(chips, 2), power));
            var magSqr = new float[2 * SubframeChips];
            for (int i = 0; i < magSqr.Length; i++) magSqr[i] = (float)power;
            CalculatedIQDataMagSqrLogV = IdealModulation.Segment(CalculatedIQDataMagSqrLogV, magSqr);
            CalculatedFilteredSubFrameV = IdealModulation.Segment(CalculatedFilteredSubFrameV, magSqr);
            float[] i1 = Part(chips, 0), q1 = Part(chips, 1);
            CalculatedUnnormalizedITraceV = IdealModulation.Segment(CalculatedUnnormalizedITraceV, i1);
            CalculatedUnnormalizedQTraceV = IdealModulation.Segment(CalculatedUnnormalizedQTraceV, q1);
            CalculatedNormalizedITraceV = IdealModulation.Segment(CalculatedNormalizedITraceV, i1);
            CalculatedNormalizedQTraceV = IdealModulation.Segment(CalculatedNormalizedQTraceV, q1);
            // IQPoints of 0 or less means the full 704 data chips, and any request is held to
            // 1..704: 100 gives 100, 1000 gives 704.
            int points = System.Math.Max(1, System.Math.Min(IQPoints > 0 ? IQPoints : DataChips, DataChips));
            float[] symbols = IdealModulation.PskSymbols(points, 4);
            CalculatedITrace = IdealModulation.Segment(CalculatedITrace, Part(symbols, 0));
            CalculatedQTrace = IdealModulation.Segment(CalculatedQTrace, Part(symbols, 1));
            CalculatedIFullTrace = IdealModulation.Segment(CalculatedIFullTrace, Part(symbols, 0));
            CalculatedQFullTrace = IdealModulation.Segment(CalculatedQFullTrace, Part(symbols, 1));
            GlobalEVMV = IdealModulation.Zeros(GlobalEVMV, points);
            GlobalMagnitudeErrorV = IdealModulation.Zeros(GlobalMagnitudeErrorV, points);
            GlobalPhaseErrorV = IdealModulation.Zeros(GlobalPhaseErrorV, points);

            CalculatedTotalPwrV = Filled(Slots, power);
            CalculatedMidPwrV = Filled(Slots, power);
            CalculatedLHDatPwrV = Filled(Slots, power);
            CalculatedRHDatPwrV = Filled(Slots, power);
            CalculatedTimeOffsetV = new double[Slots];
            CalculatedActiveSlotFlagV = new int[Slots];
            for (int i = 0; i < Slots; i++) CalculatedActiveSlotFlagV[i] = 1;
            // The code domain (spreading factor 16): code 0 holds all of the slot's power.
            CalculatedDispCDP = Filled(Codes, -100);
            CalculatedDispCDP[0] = 0;
            // The 15 idle codes sit 100 dB below the carrier power, which is -100 dB in the
            // displayed and normalised CDP and the fixed CDE floor.
            CalculatedUnnormalizeCDP = Filled(Codes, power - 100);
            CalculatedUnnormalizeCDP[0] = power;
            CalculatedNormalizeCDP = (double[])CalculatedDispCDP.Clone();
            CalculatedNormalizeCDE = Filled(Codes, -100);
            CalculatedDispActFlag = new bool[Codes];
            CalculatedActiveCdFlag = new bool[Codes];
            CalculatedDispActFlag[0] = CalculatedActiveCdFlag[0] = true;
            CalculatedCodeBarWidth = new int[Codes];
            for (int i = 0; i < Codes; i++) CalculatedCodeBarWidth[i] = 1;
            CalculatedCodeLength = new[] { Codes };
            CalculatedChannelListCodeLevelV = new[] { 4 };
            CalculatedChannelListCodeIndexV = new[] { 0 };
            CalculatedChannelListCdpInDbmV = new[] { power };
            CalculatedChannelListCdpInDbV = new[] { 0.0 };
            CalculatedChannelListCdeInDbV = new[] { -100.0 };
            CalculatedMidambleShift = new[] { 0.0 };
            CalculatedPhaseShiftV = new float[1];
            CalculatedCdpIndBm = CalculatedTotalPower = power;
            CalculatedCdpIndB = 0;
            CalculatedCdeIndBm = power - 100;
            CalculatedCdeIndB = CalculatedValueOfPeakCDE = CalculatedValueOfPeakActiveCDE = CalculatedPeakCdeValue = CalculatedPeakActiveCdeValue = -100;
            CalculatedLevelOfPeakCDE = CalculatedLevelOfPeakActiveCDE = CalculatedPeakCdeCodeLevel = CalculatedPeakActiveCdeCodeLevel = 4;
            CalculatedNoOfPeakCDE = CalculatedNoOfPeakActiveCDE = CalculatedPeakCdeCodeIndex = CalculatedPeakActiveCdeCodeIndex = 0;
            CalculatedNumOfActiveChannel = CalculatedNumUser = 1;
            CalculatedSlotTimeOffset = CalculatedGlobalGainImb = 0;
            CalculatedGlobalIQOffset = IdealModulation.NoOffsetDb;
            GlobalRho = 1.0;
            GlobalRmsEVM = GlobalPeakEVM = GlobalRmsMagnitudeError = GlobalPeakMagnitudeError = GlobalRmsPhaseError = GlobalPeakPhaseError = 0;
            GlobalIqQuadratureSkewInDegs = 0;
            GlobalRmsFrequencyError = IdealModulation.FrequencyErrorHz(CenterFrequency);
        }

        static float[] Part(float[] iq, int part)
        {
            var a = new float[iq.Length / 2];
            for (int i = 0; i < a.Length; i++) a[i] = iq[2 * i + part];
            return a;
        }

        static double[] Filled(int count, double value)
        {
            var a = new double[count];
            for (int i = 0; i < count; i++) a[i] = value;
            return a;
        }
        public double ActualAcqTime { get; set; }
        public int ActualAcquisitionPoints { get; set; }
        public double ActualIFBw { get; set; }
        public int AnalysisSubFrame { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public bool[] CalculatedActiveCdFlag { get; set; }
        public int[] CalculatedActiveSlotFlagV { get; set; }
        public double CalculatedCdeIndB { get; set; }
        public double CalculatedCdeIndBm { get; set; }
        public double CalculatedCdpIndB { get; set; }
        public double CalculatedCdpIndBm { get; set; }
        public double[] CalculatedChannelListCdeInDbV { get; set; }
        public double[] CalculatedChannelListCdpInDbV { get; set; }
        public double[] CalculatedChannelListCdpInDbmV { get; set; }
        public int[] CalculatedChannelListCodeIndexV { get; set; }
        public int[] CalculatedChannelListCodeLevelV { get; set; }
        public int[] CalculatedCodeBarWidth { get; set; }
        public int[] CalculatedCodeLength { get; set; }
        public bool[] CalculatedDispActFlag { get; set; }
        public double[] CalculatedDispCDP { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedFilteredSubFrameV { get; set; }
        public double CalculatedGlobalGainImb { get; set; }
        public double CalculatedGlobalIQOffset { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedIFullTrace { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedIQDataMagSqrLogV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedITrace { get; set; }
        public double[] CalculatedLHDatPwrV { get; set; }
        public int CalculatedLevelOfPeakActiveCDE { get; set; }
        public int CalculatedLevelOfPeakCDE { get; set; }
        public double[] CalculatedMidPwrV { get; set; }
        public double[] CalculatedMidambleShift { get; set; }
        public int CalculatedNoOfPeakActiveCDE { get; set; }
        public int CalculatedNoOfPeakCDE { get; set; }
        public double[] CalculatedNormalizeCDE { get; set; }
        public double[] CalculatedNormalizeCDP { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedNormalizedITraceV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedNormalizedQTraceV { get; set; }
        public int CalculatedNumOfActiveChannel { get; set; }
        public int CalculatedNumUser { get; set; }
        public int CalculatedPeakActiveCdeCodeIndex { get; set; }
        public int CalculatedPeakActiveCdeCodeLevel { get; set; }
        public double CalculatedPeakActiveCdeValue { get; set; }
        public int CalculatedPeakCdeCodeIndex { get; set; }
        public int CalculatedPeakCdeCodeLevel { get; set; }
        public double CalculatedPeakCdeValue { get; set; }
        public float[] CalculatedPhaseShiftV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedQFullTrace { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedQTrace { get; set; }
        public double[] CalculatedRHDatPwrV { get; set; }
        public double CalculatedSlotTimeOffset { get; set; }
        public double[] CalculatedTimeOffsetV { get; set; }
        public double CalculatedTotalPower { get; set; }
        public double[] CalculatedTotalPwrV { get; set; }
        public double[] CalculatedUnnormalizeCDP { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedUnnormalizedITraceV { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> CalculatedUnnormalizedQTraceV { get; set; }
        public double CalculatedValueOfPeakActiveCDE { get; set; }
        public double CalculatedValueOfPeakCDE { get; set; }
        public int CodeChannel { get; set; }
        public string DataSourceLocation { get; set; }
        public BriroDor.MAC.PhysicsEnums.LocationType DataSourceLocationType { get; set; }
        public BriroDor.MAC.PhysicsEnums.SimulationType DataSourceSimulationType { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> GlobalEVMV { get; set; }
        public float GlobalIqQuadratureSkewInDegs { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> GlobalMagnitudeErrorV { get; set; }
        public double GlobalPeakEVM { get; set; }
        public double GlobalPeakMagnitudeError { get; set; }
        public double GlobalPeakPhaseError { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> GlobalPhaseErrorV { get; set; }
        public double GlobalRho { get; set; }
        public double GlobalRmsEVM { get; set; }
        public double GlobalRmsFrequencyError { get; set; }
        public double GlobalRmsMagnitudeError { get; set; }
        public double GlobalRmsPhaseError { get; set; }
        public System.Collections.Hashtable IQAcquisitionTable { get; set; } = new System.Collections.Hashtable();
        public bool IQBackTrace { get; set; }
        public int IQPoints { get; set; }
        public double IQPointsOffset { get; set; }
        public bool IQRotation { get; set; }
        public bool Interpolation { get; set; }
        public Agilent.Common.MemoryManager.ArraySegmentEx<float> IqRawData { get; set; }
        public bool Normalize { get; set; }
        public bool PassFail { get; set; }
        public float[] PhaseShiftV { get; set; }
        public string PhysicsServerLocation { get; set; }
        public double SampleInterval { get; set; }
        public double SampleRate { get; set; }
        public int SpreadCodeLen { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public int TdTimeSlot { get; set; }
    }
}
