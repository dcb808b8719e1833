// Stand-in for the host platform's data model: LteEvmMeasDescriptorBase (BriroDor.Data).
namespace BriroDor.Data
{
    public class LteEvmMeasDescriptorBase : global::BriroDor.MAC.MeasurementDescriptorBase
    {
        public int MaxSupportedNumberofRB { get; set; }
        public int MaxSupportedNumberofSubCarriers { get; set; }
        public int SizeOflteTimingOffsetPerAntennaV { get; set; }
    }
}
