// Stand-in for the host platform's measurement engines and signal processing: WLANCombinedSEMMeasurementDescriptor (BriroDor.MAC).
// The spectrum emission mask of one WLAN burst, combined from its centre, upper and lower captures: the list sequencer
// engine measures it on the simulated input with the SEM settings of the burst's radio standard (reference channel and
// offset table). Offset n of the table answers as Mn (1 to 6), its worse side; an offset that is off answers -999.
namespace BriroDor.MAC
{
    public class WLANCombinedSEMMeasurementDescriptor
    {
        readonly System.Collections.Generic.Dictionary<int, double> _results = new System.Collections.Generic.Dictionary<int, double>();
        readonly Agilent.Vsa.Measurement.Interop.WLANSemInterface _sem;
        readonly double _center;
        public string GetFormattedMeasurementResult(int resultId, object optionalParameter) { return GetMeasurementResult(resultId, optionalParameter).ToString(System.Globalization.CultureInfo.InvariantCulture); }
        public double GetMeasurementResult(int resultId, object optionalParameter) { return _results.TryGetValue(resultId, out double value) ? value : -999; }
        public WLANCombinedSEMMeasurementDescriptor(BriroDor.MAC.ArrayManagerObserver arrayManagerObserver, object sem, System.Collections.Hashtable platformDB, object centerFrequency) : this(arrayManagerObserver, sem, platformDB, System.Convert.ToDouble(centerFrequency)) { }
        public WLANCombinedSEMMeasurementDescriptor() { }
        public WLANCombinedSEMMeasurementDescriptor(BriroDor.MAC.ArrayManagerObserver arrayManagerObserver, object sem, System.Collections.Hashtable platformDB, double centerFrequency) { _sem = sem as Agilent.Vsa.Measurement.Interop.WLANSemInterface; _center = centerFrequency; }

        // The engine's measurement: the reference channel's total power, density and peak, then each offset's integrated and
        // peak power, absolute and relative to the reference, and its margin to the relative limit line.
        internal void Measure()
        {
            _results.Clear();
            if (_sem == null) return;
            double integ = _sem.SemChanIntegBw > 0 ? _sem.SemChanIntegBw : 18e6, rbw = _sem.SemChanResBw > 0 ? _sem.SemChanResBw : 100e3;
            double span = System.Math.Max(_sem.SemChanSpan, integ);
            const int points = 1001;
            var channel = SimulatedInput.SpectrumDbm(_center, span, rbw, points);
            double total = SimulatedInput.BandPowerDbm(channel, _center, span, rbw, _sem.SemChanNoiseBwRatio, integ);
            int peak = 0;
            for (int i = 1; i < points; i++) if (channel[i] > channel[peak]) peak = i;
            _results[(int)ListSequencerSemResults.TotalPowerRef] = total;
            _results[(int)ListSequencerSemResults.PsdRef] = total - 10 * System.Math.Log10(integ / 1e6);
            _results[(int)ListSequencerSemResults.PeakPowerRef] = channel[peak];
            _results[(int)ListSequencerSemResults.PeakFreqRef] = _center - span / 2 + span * peak / (points - 1);
            for (int n = 0; n < 6 && n < _sem.SemOffsetParametersTable.Length; n++)
            {
                var offset = _sem.SemOffsetParametersTable[n];
                if (!offset.State || offset.StopFreq <= offset.StartFreq) continue;
                double orbw = offset.ResBw > 0 ? offset.ResBw : rbw, width = offset.StopFreq - offset.StartFreq;
                double[] worst = null;
                foreach (int side in new[] { -1, 1 })
                {
                    double middle = _center + side * (offset.StartFreq + offset.StopFreq) / 2;
                    var segment = SimulatedInput.SpectrumDbm(middle, width, orbw, points);
                    double abs = SimulatedInput.BandPowerDbm(segment, middle, width, orbw, offset.NoiseBwRatio, width * (1 + 1e-9));
                    int top = 0, edge = 0; double margin = double.NegativeInfinity;
                    for (int i = 0; i < points; i++)
                    {
                        if (segment[i] > segment[top]) top = i;
                        double limit = offset.LimitRelStart + (offset.LimitRelStop - offset.LimitRelStart) * (side > 0 ? i : points - 1 - i) / (points - 1);
                        if (segment[i] - total - limit > margin) { margin = segment[i] - total - limit; edge = i; }
                    }
                    System.Func<int, double> frequency = i => middle - width / 2 + width * i / (points - 1);
                    var result = new[] { abs, abs - total, segment[top], segment[top] - total, frequency(top), margin, frequency(edge) };
                    if (worst == null || margin > worst[5]) worst = result;
                }
                var ids = new[] { ListSequencerSemResults.M1AbsolutePower, ListSequencerSemResults.M2AbsolutePower, ListSequencerSemResults.M3AbsolutePower,
                    ListSequencerSemResults.M4AbsolutePower, ListSequencerSemResults.M5AbsolutePower, ListSequencerSemResults.M6AbsolutePower };
                // Each offset's seven results follow its absolute power in the result list.
                for (int k = 0; k < 7; k++) _results[(int)ids[n] + k] = worst[k];
            }
        }
    }
}
