// Stand-in for the host platform's data model: LteEvmMeasDescriptorBase (BriroDor.Data).
namespace BriroDor.Data
{
    public class LteEvmMeasDescriptorBase
    {
        public int MaxSupportedNumberofRB { get; set; }
        public int MaxSupportedNumberofSubCarriers { get; set; }
        public int SizeOflteTimingOffsetPerAntennaV { get; set; }
        public float[] GetMeasurementResultArray(int p0) { return default; }
        public double GetMeasurementResult(int p0, object p1) { return default; }
        public double GetMeasurementResult(int p0) { return default; }
    }
}
