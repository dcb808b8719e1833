// Stand-in for the host platform's measurement engines and signal processing: DigitalCATVEvmMac (BriroDor.MAC), the
// digital cable TV (J.83 QAM) modulation analysis engine. A plain stand-in: it demodulates nothing; it fills what the
// measurement reads with what an ideal single-carrier QAM signal of the configured order gives (the constellation
// points, a flat channel, no decoding errors), at the modulation error ratio of the simulated carrier against the noise
// in the symbol-rate band, with the carrier's frequency error and power.
namespace BriroDor.MAC
{
    public class DigitalCATVEvmMac : MacEngineBase
    {
        public override void Execute()
        {
            int symbols = System.Math.Max(NumSymbols, 1), points = System.Math.Max(ModulationOrder, 4);
            double band = SymbolRate > 0 ? SymbolRate : 6.9e6, mer = IdealModulation.MerDb(CenterFrequency, band);
            double evm = IdealModulation.EvmPercent(mer);
            RmsEVM = evm;
            RmsMER = SNR = mer;
            RmsMagError = IdealModulation.MagErrorPercent(mer);
            RmsPhaseError = IdealModulation.PhaseErrorDeg(mer);
            FreqError = IdealModulation.FrequencyErrorHz(CenterFrequency);
            IqOffset = IdealModulation.NoOffsetDb;
            QuadError = GainImbalance = ClockError = 0;
            // The symbols the receiver decides on are the reference: measured and reference coincide.
            float[] constellation = QamSymbols(symbols, points);
            IqMeasDataV = constellation;
            IqRefDataV = constellation;
            EvmV = Constant(symbols, evm);
            MagErrV = Constant(symbols, RmsMagError);
            PhaseErrV = Constant(symbols, RmsPhaseError);
            MerV = Constant(symbols, mer);
            // A flat channel: unit response in each bin of the equalizer, one path in the impulse response over the noise.
            int taps = System.Math.Max(EqualizerLength, 1);
            ChannelFreqResponseV = new float[2 * 1024];
            for (int i = 0; i < 1024; i++) ChannelFreqResponseV[2 * i] = 1;
            ChannelImpulseResponseV = new float[taps];
            for (int i = 0; i < taps; i++) ChannelImpulseResponseV[i] = i == (taps - 1) / 2 ? 1f : (float)System.Math.Pow(10, -mer / 20);
            // Every decoded bit is right.
            int bitsPerSymbol = (int)System.Math.Round(System.Math.Log(points, 2));
            BitCount = (double)symbols * bitsPerSymbol;
            BitErrorCount = 0;
            SampleInterval = band > 0 ? 1 / band : 0;
            IqRawDataV = IdealModulation.ScaledPeak(constellation, IdealModulation.PowerDbm(CenterFrequency, band));
            OnCompleted();
        }

        // Interleaved I/Q of square (or cross) QAM points of unit mean power, a known sequence over the whole alphabet.
        static float[] QamSymbols(int count, int points)
        {
            int side = (int)System.Math.Ceiling(System.Math.Sqrt(points));
            double scale = System.Math.Sqrt(2.0 * (side * side - 1) / 3);
            var iq = new float[2 * count];
            for (int i = 0; i < count; i++)
            {
                int k = (i * 7 + i / 3) % (side * side);
                iq[2 * i] = (float)((2 * (k % side) - side + 1) / scale);
                iq[2 * i + 1] = (float)((2 * (k / side) - side + 1) / scale);
            }
            return iq;
        }

        static float[] Constant(int count, double value)
        {
            var v = new float[count];
            for (int i = 0; i < count; i++) v[i] = (float)value;
            return v;
        }

        public void Dispose() { }
        public BriroDor.MAC.PhysicsEnums.AdcDither ADCDither { get; set; }
        public double BitCount { get; set; }
        public double BitErrorCount { get; set; }
        public double CenterFrequency { get; set; }
        public float[] ChannelFreqResponseV { get; set; }
        public float[] ChannelImpulseResponseV { get; set; }
        public double ClockError { get; set; }
        public bool DecodingOn { get; set; }
        public double ElecAttenuation { get; set; }
        public int EqualizerLength { get; set; }
        public bool EqualizerOn { get; set; }
        public float[] EvmV { get; set; }
        public double FilterAlpha { get; set; }
        public double FreqError { get; set; }
        public double GainImbalance { get; set; }
        public double IFBW { get; set; }
        public double IFGain { get; set; }
        public double IqOffset { get; set; }
        public float[] IqMeasDataV { get; set; }
        public float[] IqRawDataV { get; set; }
        public float[] IqRefDataV { get; set; }
        public float[] MagErrV { get; set; }
        public double MechAttenuation { get; set; }
        public float[] MerV { get; set; }
        public int ModulationOrder { get; set; }
        public int NumSymbols { get; set; }
        public float[] PhaseErrV { get; set; }
        public double QuadError { get; set; }
        public double RmsEVM { get; set; }
        public double RmsMagError { get; set; }
        public double RmsMER { get; set; }
        public double RmsPhaseError { get; set; }
        public bool RRCFilterOn { get; set; }
        public double SampleInterval { get; set; }
        public double SNR { get; set; }
        public bool SpectrumInverted { get; set; }
        public System.Collections.Hashtable StatusBits { get; set; } = new System.Collections.Hashtable();
        public double SymbolRate { get; set; }
    }
}
