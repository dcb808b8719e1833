// Stand-in for the host platform's power vs time engine (BriroDor.MAC): it captures the envelope of the
// simulated input in the IF bandwidth for the requested capture time at 1.25 times that bandwidth (the points of the result trace, as
// squared and plain voltage into 50 ohms), finds the burst as the run of points above the threshold
// (absolute in dBm, or relative to the peak), and raises Completed. The simulated carrier is on all the time,
// so its one burst spans the capture.
namespace BriroDor.MAC
{
    public partial class PvT
    {
        private const double ImpedanceOhm = 50.0;

        public override void Execute()
        {
            double capture = RequestedCaptureTime > 0 ? RequestedCaptureTime : AcquisitionTime > 0 ? AcquisitionTime : 1e-3;
            // Samples at 1.25 times the IF bandwidth, no more than the result trace and the engine hold.
            double rate = 1.25 * (IFBW > 0 ? IFBW : 1e6);
            int points = (int)System.Math.Min(System.Math.Round(capture * rate), int.MaxValue);
            if (PointsInResultTrace > 0) points = System.Math.Min(points, PointsInResultTrace);
            if (MaxPointsAfterDecimation > 0) points = System.Math.Min(points, MaxPointsAfterDecimation);
            if (MaxAcqPoints > 0) points = System.Math.Min(points, MaxAcqPoints);
            points = System.Math.Max(points, 2);
            double dt = capture / points;
            double watts = SimulatedEnvelope.InBandWatts(CenterFrequency, IFBW, -ExternalAtten);
            var magSqr = IQ_Data_MagSqr ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            var volts = IQ_Data_Volts ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            magSqr.Resize(points); volts.Resize(points);
            for (int i = 0; i < points; i++) { magSqr[i] = (float)(watts * ImpedanceOhm); volts[i] = (float)System.Math.Sqrt(watts * ImpedanceOhm); }
            IQ_Data_MagSqr = magSqr; IQ_Data_Volts = volts;
            Actual_SampleInterval = Decimated_SampleInterval = dt;
            Decimated_AcquisitionPoints = points;
            Decimated_AcquisitionTime = points * dt;
            Actual_IFBW = IFBW;
            FindBursts(magSqr, dt);
            OnCompleted();
        }

        // The threshold in squared volts: absolute in dBm, or in dB relative to the peak.
        protected double ThresholdVoltsSquared(double peak) => IsThresholdLevelAbs ? System.Math.Pow(10, ThresholdLevel / 10) * 1e-3 * ImpedanceOhm : peak * System.Math.Pow(10, ThresholdLevel / 10);

        // The first burst of a trace of squared volts: the run of points above the threshold.
        protected virtual void FindBursts(Agilent.Common.MemoryManager.IArraySegmentEx<float> magSqr, double dt)
        {
            double peak = 0;
            for (int i = 0; magSqr != null && i < magSqr.Length; i++) peak = System.Math.Max(peak, magSqr[i]);
            double threshold = ThresholdVoltsSquared(peak);
            int first = -1, last = -1;
            for (int i = 0; magSqr != null && i < magSqr.Length; i++)
                if (magSqr[i] >= threshold && magSqr[i] > 0) { if (first < 0) first = i; last = i; }
            BurstFound = first >= 0;
            NumOfBurstsFound = BurstFound ? 1 : 0;
            BurstStartTime = BurstFound ? new[] { first * dt } : new double[0];
            BurstWidthTime = BurstFound ? new[] { (last - first + 1) * dt } : new double[0];
            BurstThresholdResult = BurstFound ? new[] { 10 * System.Math.Log10(threshold / ImpedanceOhm * 1e3) } : new double[0];
        }
    }
}
