// Stand-in for the host platform's physics and hardware layer: LteTddPvtMeasDescriptor (BriroDor.Physics).
namespace BriroDor.Physics
{
    public class LteTddPvtMeasDescriptor : BriroDor.MAC.MeasurementDescriptorBase
    {
    }
}
