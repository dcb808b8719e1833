// Stand-in for the host platform's data model: LteEvmMeasDescriptorBase (BriroDor.Data).
namespace BriroDor.Data
{
    public class LteEvmMeasDescriptorBase
    {
        public object MaxSupportedNumberofRB { get; set; }
        public object MaxSupportedNumberofSubCarriers { get; set; }
        public object SizeOflteTimingOffsetPerAntennaV { get; set; }
        public object GetMeasurementResultArray(int p0) { return default; }
        public double GetMeasurementResult(int p0, object p1) { return default; }
        public double GetMeasurementResult(int p0) { return default; }
    }
}
