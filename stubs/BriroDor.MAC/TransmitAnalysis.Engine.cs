// Stand-in for the host platform's Bluetooth transmit analysis engine (BriroDor.MAC), a plain stand-in: a run
// acquires the simulated input at its centre frequency across its IF bandwidth (the IQ samples, their power
// envelope and spectrum) and fills the results of the burst it holds: its power from the signal, the carrier's
// offset as the frequency offset, no frequency deviation (the carrier is unmodulated) and the noise of the band
// as the DEVM; the packet type is the one configured (with auto-detect none is found in the unmodulated carrier:
// Unknown); no bit was demodulated. Then it raises Completed.
namespace BriroDor.MAC
{
    public partial class TransmitAnalysis
    {
        public double CenterFrequency { get; set; }

        public override void Execute()
        {
            double band = IFBW > 0 ? IFBW : 4e6, rate = 1.25 * band;
            int points = (int)System.Math.Min(System.Math.Max(AcquisitionTime * rate, 1024), 100000);
            float[] iq = SimulatedIq.Samples(CenterFrequency, rate, points);
            var envelope = new float[points];
            for (int k = 0; k < points; k++) envelope[k] = (float)(10 * System.Math.Log10(iq[2 * k] * iq[2 * k] + iq[2 * k + 1] * iq[2 * k + 1]) + SimulatedIq.VoltsSqToDbm);
            IQ_Data_MagSqrLog = Segment(envelope);
            const int spectrumPoints = 1001;
            ActualRfSpectrumRBW = band / 100;
            double[] spectrum = SimulatedInput.SpectrumDbm(CenterFrequency, band, ActualRfSpectrumRBW, spectrumPoints);
            var fft = new float[spectrum.Length];
            for (int k = 0; k < fft.Length; k++) fft[k] = (float)spectrum[k];
            FftData_MagSqrLog = Segment(fft);
            FftDataUsed = fft.Length;
            double power = SimulatedIq.BandDbm(CenterFrequency, band);
            double devm = 100 * System.Math.Sqrt(SimulatedIq.NoiseToSignal(CenterFrequency, band));
            BluetoothResult_AvgPower = BluetoothResult_PeakPower = BluetoothResult_GFSKAvgPower = BluetoothResult_DPSKAvgPower = power;
            MaxRfEnvPower = System.Math.Pow(10, (power - 30) / 10);
            BluetoothResult_CarrierFreq = BluetoothResult_HeaderFreqOffset = BluetoothResult_MaxFreq = SimulatedIq.OffsetHz(CenterFrequency, band);
            BluetoothResult_MaxRmsDEVM = BluetoothResult_MaxPeakDEVM = BluetoothResult_NinetyNinthPercentileDEVM = devm;
            BluetoothResult_PacketType = PacketTypeInput == BriroDor.MAC.BTEnums.PacketTypeEnum.TRANSMIT ? BriroDor.MAC.BTEnums.PacketTypeEnum.Unknown : PacketTypeInput;
            BluetoothResult_ErrorStatus = BriroDor.MAC.BTEnums.ErrorStatus.ERR_NONE;
            BluetoothResult_TraceHz = Segment(new float[points]);
            foreach (var property in GetType().GetProperties())
                if (property.CanWrite && property.PropertyType == typeof(Agilent.Common.MemoryManager.ArraySegmentEx<float>) && property.GetValue(this) == null)
                    property.SetValue(this, new Agilent.Common.MemoryManager.ArraySegmentEx<float>());
            BluetoothResult_LEAdvAV = BluetoothResult_LEAdvAV ?? new float[0];
            SampleInterval = 1 / rate;
            ActualAcquisitionPoints = points;
            OnCompleted();
        }

        private static Agilent.Common.MemoryManager.ArraySegmentEx<float> Segment(float[] values) { var segment = new Agilent.Common.MemoryManager.ArraySegmentEx<float>(); segment.CopyFrom(values); return segment; }
    }
}
