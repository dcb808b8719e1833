// Stand-in for the host platform's physics and hardware layer: SEMMeasurementDescriptor (BriroDor.Instrument).
namespace BriroDor.Instrument
{
    public class SEMMeasurementDescriptor : global::BriroDor.MAC.MeasurementDescriptorBase
    {
    }
}
