// Stand-in for the host platform's transmit power engine (BriroDor.MAC): it captures the simulated input
// in the information bandwidth for the acquisition time, fills the magnitude-squared, log and voltage
// traces, counts the points above the threshold, takes the burst as the run of them, averages the power
// over the points it measures, and raises Completed.
namespace BriroDor.MAC
{
    public partial class TxPower
    {
        private const double ImpedanceOhm = 50.0;

        public override void Execute()
        {
            int points = MaxAcqPoints > 0 ? System.Math.Min(MaxAcqPoints, 2001) : 2001;
            double dt = AcquisitionTime > 0 ? AcquisitionTime / points : 1e-6;
            double bw = IFBW > 0 ? IFBW : 1e6;
            // The simulated carrier and the noise of the bandwidth, in watts.
            double watts = (System.Math.Pow(10, SimulatedInput.CarrierDbm / 10) + System.Math.Pow(10, SimulatedInput.NoiseDbm(bw) / 10)) * 1e-3
                           * System.Math.Pow(10, -ExternalAtten / 10);
            var magSqr = IQ_Data_MagSqr ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            var log = IQ_Data_MagSqrLog ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            var volts = IQ_Data_Volts ?? new Agilent.Common.MemoryManager.ArraySegmentEx<float>();
            magSqr.Resize(points); log.Resize(points); volts.Resize(points);
            double threshold = IsThresholdLevelAbs ? ThresholdLevel : 10 * System.Math.Log10(watts * 1e3) + ThresholdLevel;
            int above = 0, first = -1, last = -1;
            double sum = 0, max = double.NegativeInfinity, min = double.PositiveInfinity;
            for (int i = 0; i < points; i++)
            {
                double dbm = 10 * System.Math.Log10(watts * 1e3);
                magSqr[i] = (float)watts; log[i] = (float)dbm; volts[i] = (float)System.Math.Sqrt(watts * ImpedanceOhm);
                max = System.Math.Max(max, dbm); min = System.Math.Min(min, dbm);
                if (dbm >= threshold) { above++; sum += watts; if (first < 0) first = i; last = i; }
                else if (!MeasMethodIsAboveThreshold) sum += watts;
            }
            IQ_Data_MagSqr = magSqr; IQ_Data_MagSqrLog = log; IQ_Data_Volts = volts;
            Actual_AcquisitionPoints = points; Actual_AcquisitionTime = points * dt; Actual_SampleInterval = dt;
            AboveThresholdPts = above;
            MeasuredBurstPoints = first >= 0 ? last - first + 1 : 0;
            MeasuredBurstStartTime = first >= 0 ? first * dt : 0;
            MeasuredBurstStopTime = last >= 0 ? (last + 1) * dt : 0;
            MeasuredBurstWidth = MeasuredBurstStopTime - MeasuredBurstStartTime;
            FullBurstWidth = MeasuredBurstWidth;
            SingleTimeSlotPts = MeasuredBurstPoints;
            int counted = MeasMethodIsAboveThreshold ? above : points;
            CurrentOutputPwr_Averaged = counted > 0 ? 10 * System.Math.Log10(sum / counted * 1e3) : double.NegativeInfinity;
            CurrentMaxValueInTrace = max; CurrentMinValueInTrace = min;
            OnCompleted();
        }
    }
}
