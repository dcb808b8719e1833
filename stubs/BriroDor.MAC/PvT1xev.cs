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
            FindBursts(IQ_Data_MagSqr, Decimated_SampleInterval > 0 ? Decimated_SampleInterval : Actual_SampleInterval);
            EventErrorId = BurstFound ? BriroDor.Dsp.EvdoPvtBebopReturnErrors.NO_ERROR : BriroDor.Dsp.EvdoPvtBebopReturnErrors.NO_BURST_FOUND;
        }

        // Finds the first burst in a trace of squared volts: the run of points above the threshold.
        public void FindBurstWidth(Agilent.Common.MemoryManager.IArraySegmentEx<float> magSqr)
        {
            FindBursts(magSqr, Decimated_SampleInterval > 0 ? Decimated_SampleInterval : Actual_SampleInterval);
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
