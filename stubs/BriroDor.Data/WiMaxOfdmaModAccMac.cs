// Stand-in for the host platform's data model: WiMaxOfdmaModAccMac (BriroDor.Data), the WiMAX OFDMA acquisition and
// modulation analysis engine. A plain stand-in: it demodulates nothing; the acquisition instance keeps the tuned centre,
// and the analysis fills what the measurement reads with what an ideal OFDMA signal gives (no I/Q impairments, one
// active burst, no collision), at the error of the simulated carrier against the noise in the nominal band, with its
// power and its frequency error against the tuning.
using System.Linq;

namespace BriroDor.Data
{
    public class WiMaxOfdmaModAccMac : global::BriroDor.MAC.MacEngineBase
    {
        public event System.EventHandler Aborted;
        public global::BriroDor.MAC.MiscEnums.IFAutomationType IFTypeAuto { get; set; }
        public double IFBW { get; set; }
        public object TimeCorrections { get; set; }
        public global::BriroDor.Types.BbiqGainRange BbiqIRange { get; set; }
        public global::BriroDor.Types.BbiqGainRange BbiqQRange { get; set; }
        public double MechAttenuation { get; set; }
        public bool ElecAttBypass { get; set; }
        public double ElecAttenuation { get; set; }
        public double FeGain { get; set; }
        public global::BriroDor.Types.ManualAutoOff FeGainMode { get; set; }
        public object Preamp { get; set; }
        public double ExternalAtten { get; set; }
        public bool UsePreSelector { get; set; }
        public bool LowBandSwitchBypass { get; set; }
        public object PhysicsSourceLocationType { get; set; }
        public string PhysicsSourceLocation { get; set; }
        public object PhysicsDataSourceSimulationType { get; set; }
        public object LOMode { get; set; }
        public int AcquisitionPoints { get; set; }
        public double SampleTime { get; set; }
        public enum WiMaxModAccMode { Mode_SpectrumAndEvm, Mode_RceAndPower }
        public int MaxAcqPoints { get; set; }
        public global::BriroDor.InstInterfaces.IBebopServer BebopServer { get; set; }
        public global::System.Collections.Hashtable StatusBits { get; set; } = new global::System.Collections.Hashtable();
        public float[] MeasV { get; set; }
        public double NormFactor { get; set; }
        public float[] ErrVectV { get; set; }
        public void Dispose() { }
        public void Initialize(global::BriroDor.MAC.IQAcqHandler iqAcqHandler) { }
        // The centre the last acquisition was tuned to, which the analysis works on.
        static double s_tunedHz = 1e9;
        public double CenterFrequency { get => s_tunedHz; set => s_tunedHz = value; }

        public override void Setup()
        {
            Variables["Zone Collided"].Value = false;
            Variables["ActiveBurstExist"].Value = true;
            Variables["BebopWorkCorrectly"].Value = true;
            double bw = System.Convert.ToDouble(Variables["wmanBW"].Value ?? 10e6), ratio = System.Convert.ToDouble(Variables["wmanBWRatio"].Value ?? 1.0);
            Variables["SampleTimeSwDecimated"].Value = 1.0 / (bw * ratio);
        }

        public override void Execute()
        {
            double bw = System.Convert.ToDouble(Variables["wmanBW"].Value ?? 10e6);
            double mer = global::BriroDor.MAC.IdealModulation.MerDb(s_tunedHz, bw), evm = global::BriroDor.MAC.IdealModulation.EvmPercent(mer);
            foreach (var name in new[] { "fofdmEVM", "fofdmEVMPk", "ofdmaDataEVM", "ofdmaDataEVMPk", "fofdmPilotEVM", "ofdmaUnmodEVM", "ofdmaPmblEVM" })
                Variables[name].Value = evm;
            foreach (var name in new[] { "fofdmEVMPkIdx", "fofdmEVMPkSubcarIdx", "ofdmaDataEVMPkIdx", "ofdmaDataEVMPkSubcarIdx", "ofdmaPmblNumErrs" })
                Variables[name].Value = 0;
            double power = global::BriroDor.MAC.IdealModulation.PowerDbm(s_tunedHz, bw);
            Variables["ofdmaRssi"].Value = System.Math.Pow(10, (power - 30) / 10);
            Variables["ofdmaPmblCINR_R1"].Value = mer;
            Variables["ofdmaPmblCINR_R3"].Value = mer;
            Variables["ofdmaPmblBoosting"].Value = 0.0;
            Variables["fofdmFreqErr"].Value = global::BriroDor.MAC.IdealModulation.FrequencyErrorHz(s_tunedHz);
            Variables["fofdmIQOffset"].Value = System.Math.Pow(10, global::BriroDor.MAC.IdealModulation.NoOffsetDb / 10);
            foreach (var name in new[] { "fofdmIQTimingSkew", "fofdmIQQuadErr", "fofdmIQGainImb", "fofdmSymClkErr" })
                Variables[name].Value = 0.0;
            Variables["fofdmSyncCorr"].Value = 1.0;
            Variables["wmanOfdmaTruncSearchPoints"].Value = 0.0;
            Variables["WiMAX-OFDMA Total Power"].Value = power;
            Variables["WiMAX-OFDMA Channel Power"].Value = power;
            // The occupied band of an ideal signal: its used subcarriers at the subcarrier spacing.
            double ratio = System.Convert.ToDouble(Variables["wmanBWRatio"].Value ?? 1.0);
            int fft = int.TryParse(new string(System.Convert.ToString(Variables["wmanOfdmaFFTLength"].Value).Where(char.IsDigit).ToArray()), out var n) ? n : 1024;
            int used = Variables["wmanOfdmaSubcarrierInterval"].Value is int u ? u : 841;
            Variables["WiMAX-OFDMA Occupied BW"].Value = bw * ratio * used / fft;
            Variables["fofdmNormFactor"].Value = 1.0f;
            // One frame's zone as the map gives it: no seed detected, the first cell, segment and antenna, one active burst.
            Variables["ofdmaPrbsSeedDetected"].Value = false;
            foreach (var name in new[] { "ofdmaPrbsSeed", "wmanOfdmaZoneCellID", "wmanOfdmaSegNum", "ofdmaUsedAntenna", "wmanOfdmaSubcarIndx", "Region Offset In Symbol" })
                Variables[name].Value = 0;
            Variables["Region Interval In Symbol"].Value = 1;
            Variables["Region Offset In Time"].Value = 0.0;
            Variables["Region Interval In Time"].Value = 0.0;
            Variables["ZoneSubcarMax"].Value = used;
            if (!(Variables["fofdmMeasInt"].Value is int)) Variables["fofdmMeasInt"].Value = 1;
            if (!(Variables["fofdmMeasOffset"].Value is int)) Variables["fofdmMeasOffset"].Value = 0;
            if (!(Variables["wmanOfdmaSubcarrierInterval"].Value is int)) Variables["wmanOfdmaSubcarrierInterval"].Value = used;
            Variables["ActiveBurstIndex"].Value = new[] { 0 };
            Variables["ofdmaAutoBurstNames"].Value = string.Empty;
            // The demodulated points of one symbol's used subcarriers: ideal QPSK, no error.
            float[] points = global::BriroDor.MAC.IdealModulation.PskSymbols(used, 4);
            Variables["fofdmMeasV"].Value = global::BriroDor.MAC.IdealModulation.Segment(null, points);
            Variables["fofdmStatePosV"].Value = global::BriroDor.MAC.IdealModulation.Segment(null, global::BriroDor.MAC.IdealModulation.PskSymbols(4, 4));
            foreach (var name in new[] { "wmanOfdmaDataBurstV", "wmanOfdmaDataBurstModFmtV", "Averaged ABS Spectral Flatness Amplitude", "Averaged Amlitude Diff Spectral Flatness" })
                Variables[name].Value = global::BriroDor.MAC.IdealModulation.Zeros(null, 0);
            MeasV = points;
            ErrVectV = new float[points.Length];
            Variables["ofdmaDataEvmPerBurstV"].Value = global::BriroDor.MAC.IdealModulation.Filled(null, 1, evm);
            Variables["wmanOfdmaEvmPerDataBurstV"].Value = global::BriroDor.MAC.IdealModulation.Filled(null, 1, evm);
            Variables["ofdmaPwrBurstDataV"].Value = global::BriroDor.MAC.IdealModulation.Filled(null, 1, power);
            Variables["ofdmaPwrBurstPilotV"].Value = global::BriroDor.MAC.IdealModulation.Filled(null, 1, power);
            Variables["WiMAX-OFDMA Averaged Spectrum Trace dB"].Value = global::BriroDor.MAC.IdealModulation.Filled(null, 1001, power - 10 * System.Math.Log10(1001));
            OnCompleted();
        }
        public void StoreBebopParams(string filePath) { }
        public void StoreBebopOutputs(string filePath) { }
        public void StoreBebopInputsAscii(string filePath) { }
    }
}
