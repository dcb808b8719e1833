// Stand-in for the host platform's measurement engines and signal processing: DiagHardbopCalcEngine (BriroDor.MAC.Msr).
namespace BriroDor.MAC.Msr
{
    public class DiagHardbopCalcEngine : Keysight.SA.Data.BebopCalcEngineLteFdd
    {
        public double ActualAcquisitionPoints { get; set; }
        public double ActualIFBW { get; set; }
        public double HardbopSyncCorrIndex { get; set; }
        public int RunNumber { get; set; }
        public double SampleInterval { get; set; }
        public DiagHardbopCalcEngine() { }
    }
}
