// Stand-in for the host platform's measurement engines and signal processing: the PvT1xev engine (BriroDor.MAC), with its types.
namespace BriroDor.MAC
{
    public partial class PvT1xev : PvT
    {
        public int MeasSlotIndex { get; set; }
        public double IdleSlotThreshold { get; set; }
        public bool IdleSlotFiltering { get; set; }
        public BriroDor.Dsp.EvdoPvtBebopReturnErrors EventErrorId { get; set; }
        public BriroDor.GPSA.IMPAdapterAmpcorHandler MPAdapterAmpcorHandler { get; set; }

        // Sets BurstFound and the error id from whether the captured power crosses the threshold at all.
        public void FindBurstType()
        {
            var mag = IQ_Data_MagSqr;
            double peak = 0;
            if (mag != null) for (int i = 0; i < mag.Length; i++) peak = System.Math.Max(peak, mag[i]);
            BurstFound = peak > 0 && 10 * System.Math.Log10(peak) > ThresholdLevel;
            NumOfBurstsFound = BurstFound ? 1 : 0;
            EventErrorId = BurstFound ? BriroDor.Dsp.EvdoPvtBebopReturnErrors.NO_ERROR : BriroDor.Dsp.EvdoPvtBebopReturnErrors.NO_BURST_FOUND;
        }

        // Finds the first burst in a power trace: the run of points above the threshold.
        public void FindBurstWidth(Agilent.Common.MemoryManager.IArraySegmentEx<float> magSqr)
        {
            int first = -1, last = -1;
            double threshold = System.Math.Pow(10, ThresholdLevel / 10);
            for (int i = 0; magSqr != null && i < magSqr.Length; i++)
                if (magSqr[i] > threshold) { if (first < 0) first = i; last = i; }
            double dt = Decimated_SampleInterval > 0 ? Decimated_SampleInterval : Actual_SampleInterval;
            BurstFound = first >= 0;
            NumOfBurstsFound = BurstFound ? 1 : 0;
            BurstStartTime = BurstFound ? new[] { first * dt } : new double[0];
            BurstWidthTime = BurstFound ? new[] { (last - first + 1) * dt } : new double[0];
        }
        public enum StepsToExecuteType
        {
            OnlyCapture,
            FindAndAcquire,
            SEARCH_SETUP,
            AcquireOnly,
        }
    }
}
