// Stand-in for the host platform's WLAN power vs time engine (BriroDor.MAC): it captures the envelope of the
// simulated input in the IF bandwidth for the burst time plus the ramp length (half before, half after), at
// 1.25 times that bandwidth and no more points than the result trace holds (squared volts into 50 ohms, and
// the IQ pairs), takes the burst's mean and peak power, finds the ramps where the trace crosses the ramp
// levels (dB relative to the mean power), and raises Completed. The simulated carrier is on all the time,
// so its burst spans the capture and its ramps take no time.
namespace BriroDor.MAC
{
    public partial class PvTWlan
    {
        private const double ImpedanceOhm = 50.0;

        public override void Execute()
        {
            double capture = (RequestedCaptureTime > 0 ? RequestedCaptureTime : 1e-3) + System.Math.Max(RampTimeLength, 0);
            double rate = 1.25 * (IFBW > 0 ? IFBW : 1e6);
            int points = (int)System.Math.Min(System.Math.Round(capture * rate), int.MaxValue);
            if (PointsInResultTrace > 0) points = System.Math.Min(points, PointsInResultTrace);
            points = System.Math.Max(points, 2);
            double dt = capture / points;
            double volts = System.Math.Sqrt(SimulatedEnvelope.InBandWatts(CenterFrequency, IFBW, -ExternalAtten) * ImpedanceOhm);
            var magSqr = IQ_Data_MagSqr ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            var raw = RawData ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            magSqr.Resize(points); raw.Resize(2 * points);
            for (int i = 0; i < points; i++) { magSqr[i] = (float)(volts * volts); raw[2 * i] = (float)volts; raw[2 * i + 1] = 0f; }
            IQ_Data_MagSqr = magSqr; RawData = raw;
            Actual_SampleInterval = dt;
            Actual_IFBW = IFBW;
            Entire_AcquisitionPoints = points;
            Entire_AcquisitionTime = ActualAcqTime = points * dt;

            double sum = 0, peak = 0;
            for (int i = 0; i < points; i++) { sum += magSqr[i]; peak = System.Math.Max(peak, magSqr[i]); }
            double mean = sum / points;
            BurstFound = mean > 0;
            MeanPower = Dbm(mean);
            MaxPower = Dbm(peak);
            RampUpStartLevel_dBm = MeanPower + UpStartLevel;
            RampUpStopLevel_dBm = MeanPower + UpEndLevel;
            RampDownStartLevel_dBm = MeanPower + DownStartLevel;
            RampDownStopLevel_dBm = MeanPower + DownEndLevel;
            // Ramp up: the first points at or above its start and stop levels; ramp down: the last ones.
            RampUpStartTime = First(magSqr, RampUpStartLevel_dBm) * dt;
            RampUpStopTime = First(magSqr, RampUpStopLevel_dBm) * dt;
            RampDownStartTime = (Last(magSqr, RampDownStartLevel_dBm) + 1) * dt;
            RampDownStopTime = (Last(magSqr, RampDownStopLevel_dBm) + 1) * dt;
            RampUpTime = RampUpStopTime - RampUpStartTime;
            RampDownTime = RampDownStopTime - RampDownStartTime;
            LatestDisplayStartTime = System.Math.Max(0, RampUpStartTime - DisplayMarginTime);
            OnCompleted();
        }

        private static double Dbm(double voltsSq) => voltsSq > 0 ? 10 * System.Math.Log10(voltsSq / ImpedanceOhm * 1e3) : -999;

        private static int First(Agilent.Common.MemoryManager.ArraySegmentEx<float> magSqr, double dbm)
        {
            for (int i = 0; i < magSqr.Length; i++) if (Dbm(magSqr[i]) >= dbm) return i;
            return 0;
        }

        private static int Last(Agilent.Common.MemoryManager.ArraySegmentEx<float> magSqr, double dbm)
        {
            for (int i = magSqr.Length - 1; i >= 0; i--) if (Dbm(magSqr[i]) >= dbm) return i;
            return magSqr.Length - 1;
        }
    }
}
