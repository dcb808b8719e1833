// Stand-in for the host platform's channel power engine (BriroDor.MAC): it sweeps the simulated input
// across its span, integrates the power within the integration bandwidth (and within each carrier's, and each format's
// carriers', for a multi-carrier measurement) and raises Completed.
namespace BriroDor.MAC
{
    public partial class ChannelPower : BriroDor.Instrument.Shared.IMacSweptMeas
    {
        // The swept acquisition it runs: every bucket of the sweep is valid.
        public SweptAcqHandler AcqHandler { get; } = new SweptAcqHandler();
        private const int SweepPoints = 1001;
        private volatile bool _aborted;
        private double _powerSumMw;

        public override void Setup() { _aborted = false; DataValid = false; }

        /// <summary>
        /// Unlike the real engine, which measures acquired sweep data, this stub reads no
        /// acquisition: the trace comes from the simulated input, and AmplitudeAdjustment, the
        /// amplitude correction handlers and the trigger settings are not read.
        /// </summary>
        public override void Execute()
        {
            _aborted = false;
            double span = Span > 0 ? Span : (IntegrationBW > 0 ? IntegrationBW * 1.5 : 1e6);
            double rbw = ResolutionBW > 0 ? ResolutionBW : span / 100.0;
            double band = IntegrationBW > 0 ? IntegrationBW : span;
            double[] trace = SimulatedInput.SpectrumDbm(CenterFrequency, span, rbw, SweepPoints);
            double power = SimulatedInput.BandPowerDbm(trace, CenterFrequency, span, rbw, NoiseBwRatio, band);
            if (AverageState && AverageCounter > 0)
            {
                _powerSumMw += System.Math.Pow(10, power / 10);
                power = 10 * System.Math.Log10(_powerSumMw / (AverageCounter + 1));
            }
            else _powerSumMw = System.Math.Pow(10, power / 10);
            if (_aborted) return;
            var spectrum = new float[trace.Length];
            for (int i = 0; i < trace.Length; i++) spectrum[i] = (float)trace[i];
            var segment = SpectrumTrace as Agilent.Common.MemoryManager.ArraySegmentEx<float> ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            segment.CopyFrom(spectrum);
            SpectrumTrace = segment;
            if (MultiCarrierMeasEnabled && InfoPerCarrierCollection != null)
            {
                ChannelPowerPerCarrier = new System.Collections.Generic.List<float>();
                PsdPerCarrier = new System.Collections.Generic.List<float>();
                var formatMw = new double[System.Math.Max(NumberOfFormats, 1)];
                foreach (var carrier in InfoPerCarrierCollection)
                {
                    double carrierPower = SimulatedInput.BandPowerDbm(trace, CenterFrequency, span, rbw, NoiseBwRatio, carrier.IntegrationBW, carrier.Frequency);
                    ChannelPowerPerCarrier.Add((float)carrierPower);
                    PsdPerCarrier.Add((float)(carrierPower - 10 * System.Math.Log10(carrier.IntegrationBW)));
                    if (carrier.MeasureOn && carrier.Format >= 0 && carrier.Format < formatMw.Length) formatMw[carrier.Format] += System.Math.Pow(10, carrierPower / 10);
                }
                ChannelPowerPerFormat = new System.Collections.Generic.List<float>();
                foreach (var mw in formatMw) ChannelPowerPerFormat.Add(mw > 0 ? (float)(10 * System.Math.Log10(mw)) : -999f);
            }
            ChannelPowerResult = power;
            PowerSpecralDensityResult = power - 10 * System.Math.Log10(band);
            DataAmount = SweepPoints;
            AcqHandler.NumValidBuckets = SweepPoints;
            DataValid = true;
            OnCompleted();
        }

        public override void Abort() { _aborted = true; }
    }
}
