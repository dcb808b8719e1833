// Stand-in for the host platform's adjacent channel power engine (BriroDor.MAC): it sweeps the simulated
// input across all the channels of its parameter table, integrates the power of each channel over its
// integration bandwidth, sets absolute and relative powers and densities, and raises NewData and Completed.
namespace BriroDor.MAC
{
    public partial class Aclr
    {
        private const int SweepPoints = 1001;
        private volatile bool _aborted;

        public override void Setup() { _aborted = false; }
        public override void Abort() { _aborted = true; }

        public override void Execute()
        {
            _aborted = false;
            var channels = new System.Collections.Generic.List<AcpChannelParameters>();
            foreach (object o in ChannelParametersTable ?? new System.Collections.ArrayList())
                if (o is AcpChannelParameters c) channels.Add(c);
            double lo = CenterFrequency, hi = CenterFrequency, narrowest = double.MaxValue;
            // The sweep covers the enabled channels; a disabled one sets neither its span nor its resolution.
            foreach (var c in channels)
            {
                if (!c.IsEnable) continue;
                double bw = c.IntegBW > 0 ? c.IntegBW : 1e6;
                lo = System.Math.Min(lo, c.CenterFrequency - bw / 2); hi = System.Math.Max(hi, c.CenterFrequency + bw / 2);
                narrowest = System.Math.Min(narrowest, bw);
            }
            double span = hi - lo > 0 ? (hi - lo) * 1.1 : 1e6, start = (lo + hi) / 2 - span / 2;
            // The resolution spans a few points at least, so that a carrier between two points is not lost.
            double rbw = System.Math.Max(narrowest < double.MaxValue ? narrowest / 100.0 : span / 1000.0, 2.5 * span / (SweepPoints - 1));
            // The carrier of the simulated input sits at the engine's centre frequency.
            double[] trace = SimulatedInput.SpectrumDbm(CenterFrequency, span, rbw, SweepPoints);
            double shift = (lo + hi) / 2 - CenterFrequency;
            if (shift != 0) trace = Shifted(trace, span, shift, rbw);
            var seg = SpectrumTrace ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            seg.Resize(SweepPoints);
            for (int i = 0; i < SweepPoints; i++) seg[i] = (float)trace[i];
            SpectrumTrace = seg;

            var results = new System.Collections.ArrayList();
            double binWidth = span / (SweepPoints - 1), carrierMw = 0, refPower = double.NaN, refPsd = double.NaN;
            var powers = new double[channels.Count];
            for (int k = 0; k < channels.Count; k++)
            {
                var c = channels[k];
                double bw = c.IntegBW > 0 ? c.IntegBW : 1e6, sum = 0;
                for (int i = 0; i < SweepPoints; i++)
                {
                    double f = start + binWidth * i;
                    if (System.Math.Abs(f - c.CenterFrequency) <= bw / 2) sum += System.Math.Pow(10, trace[i] / 10) * binWidth / rbw;
                }
                powers[k] = sum > 0 ? 10 * System.Math.Log10(sum) : double.NegativeInfinity;
                if (c.IsCarrier && c.IsEnable) carrierMw += sum;
                if (c.IsReference && double.IsNaN(refPower)) { refPower = powers[k]; refPsd = powers[k] - 10 * System.Math.Log10(bw); }
            }
            TotalCarrierPower = carrierMw > 0 ? 10 * System.Math.Log10(carrierMw) : double.NegativeInfinity;
            if (double.IsNaN(refPower)) { refPower = TotalCarrierPower; refPsd = TotalCarrierPower - 10 * System.Math.Log10(narrowest < double.MaxValue ? narrowest : span); }
            ReferenceCarrierPower = refPower; ReferenceCarrierPSD = refPsd;
            TotalCarrierPSD = refPsd;
            for (int k = 0; k < channels.Count; k++)
            {
                var c = channels[k];
                double bw = c.IntegBW > 0 ? c.IntegBW : 1e6, psd = powers[k] - 10 * System.Math.Log10(bw);
                results.Add(new AcpChannelResults
                {
                    Name = c.Name, Enabled = c.IsEnable, IsCarrier = c.IsCarrier, IsCarrierPowerPresent = c.IsCarrierPowerPresent, IntegBw = bw,
                    AbsolutePower = powers[k], AbsolutePsd = psd, RelativePower = powers[k] - refPower, RelativePsd = psd - refPsd,
                    ReferencePowerInDbm = refPower, ReferencePsdInDbmPerHz = refPsd,
                    ReferenceBlockIndices = c.ReferenceBlockIndices, ReferenceCarrierIndices = c.ReferenceCarrierIndices,
                });
            }
            if (_aborted) return;
            ChannelResultsTable = results;
            DataAmount = SweepPoints;
            NumberOfValidPoints = SweepPoints;
            NewData?.Invoke(this, System.EventArgs.Empty);
            OnCompleted();
        }

        // The sweep is centred between the channels: read the spectrum around the carrier at the shifted frequencies.
        private static double[] Shifted(double[] around, double span, double shift, double rbw)
        {
            int n = around.Length; var t = new double[n];
            double noise = SimulatedInput.NoiseDbm(rbw);
            for (int i = 0; i < n; i++)
            {
                double x = i + shift / (span / (n - 1));
                int j = (int)System.Math.Round(x);
                t[i] = j >= 0 && j < n ? around[j] : noise;
            }
            return t;
        }
    }
}
