// Stand-in for the host platform's timing engine (BriroDor.MAC): it captures the envelope of the simulated
// input in the IF bandwidth (result length x points per symbol), as voltage into 50 ohms, and takes from it
// the peak power, the threshold half-way between the highest and the lowest level, the share of time above
// it, the ratio of the lowest to the highest level, the modulation index and the on/off ratio; then raises
// Completed.
namespace BriroDor.MAC
{
    public partial class EtcTiming
    {
        private const double ImpedanceOhm = 50.0;

        public override void Execute()
        {
            int points = System.Math.Max(ResultLength, 1) * System.Math.Max(SamplesPerSymbol, 1);
            if (MaxAcqPoints > 0) points = System.Math.Min(points, MaxAcqPoints);
            double watts = SimulatedEnvelope.InBandWatts(CenterFrequency, IFBW, -ExternalAtten);
            var trace = ResultBuffer ?? new Agilent.Common.MemoryManager.ArraySegmentEx<double>();
            trace.Resize(points);
            double max = double.NegativeInfinity, min = double.PositiveInfinity;
            for (int i = 0; i < points; i++)
            {
                trace[i] = System.Math.Sqrt(watts * ImpedanceOhm);
                max = System.Math.Max(max, trace[i]); min = System.Math.Min(min, trace[i]);
            }
            ResultBuffer = trace;
            Actual_AcquisitionPoints = points;
            Threshold = (max + min) / 2;
            int above = 0;
            for (int i = 0; i < points; i++) if (trace[i] >= Threshold) above++;
            TimeRatio = (double)above / points;
            AmplitudeRatio = max > 0 ? min / max : double.NaN;
            AmplitudeRatioDB = 20 * System.Math.Log10(AmplitudeRatio);
            ModulationIndexInner = ModulationIndexOuter = max + min > 0 ? (max - min) / (max + min) : double.NaN;
            OnOffRatioInner = OnOffRatioOuter = min > 0 ? 20 * System.Math.Log10(max / min) : double.PositiveInfinity;
            PeakPower_dBm = 10 * System.Math.Log10(max * max / ImpedanceOhm * 1e3);
            OnCompleted();
        }
    }
}
