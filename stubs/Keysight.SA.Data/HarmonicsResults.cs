// Stand-in for the host platform's data model: HarmonicsResults (Keysight.SA.Data), the tone results
// of a harmonics measurement: per tone its frequency, amplitude and amplitude relative to the
// fundamental, and the total harmonic distortion computed from them.
namespace Keysight.SA.Data
{
    public class HarmonicsResults
    {
        public const int MaxTones = 10;

        public class HarmonicTone
        {
            public double Frequency { get; set; }
            public double Amplitude { get; set; }
            public double RelativeAmplitude { get; set; }
        }

        private readonly global::BriroDor.InstInterfaces.IDataDictionary _data;

        public HarmonicsResults(global::BriroDor.InstInterfaces.IDataDictionary data) { _data = data; Setup(); }

        public void Setup()
        {
            for (int i = 0; i < MaxTones; i++) Tone[i] = new HarmonicTone { Amplitude = double.NaN, RelativeAmplitude = double.NaN };
            ThdDbc = ThdPercent = double.NaN;
        }
        public void Executing() { }
        public void MacCompleted(global::BriroDor.MAC.Harmonics mac) { TraceUpdate(mac); Compute(); }
        public void TraceUpdate(global::BriroDor.MAC.Harmonics mac)
        {
            if (mac?.HarmonicFrequency == null) return;
            for (int i = 0; i < MaxTones && i < mac.HarmonicFrequency.Length; i++)
            {
                Tone[i].Frequency = mac.HarmonicFrequency[i];
                if (mac.HarmonicAmplitude != null && i < mac.HarmonicAmplitude.Length) Tone[i].Amplitude = mac.HarmonicAmplitude[i];
            }
        }

        private void Compute()
        {
            double sum = 0;
            bool any = false;
            for (int i = 1; i < MaxTones; i++)
            {
                Tone[i].RelativeAmplitude = Tone[i].Amplitude - Tone[0].Amplitude;
                if (double.IsNaN(Tone[i].RelativeAmplitude)) continue;
                sum += System.Math.Pow(10, Tone[i].RelativeAmplitude / 10);
                any = true;
            }
            ThdDbc = any ? 10 * System.Math.Log10(sum) : double.NaN;
            ThdPercent = any ? 100 * System.Math.Sqrt(sum) : double.NaN;
        }

        public double ThdDbc { get; set; }
        public double ThdPercent { get; set; }
        public HarmonicTone[] Tone { get; } = new HarmonicTone[MaxTones];
        public double[] m_trace { get; set; } = new double[0];
    }
}
