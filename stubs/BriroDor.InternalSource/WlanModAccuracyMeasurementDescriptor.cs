// Stand-in for the host platform's physics and hardware layer: WlanModAccuracyMeasurementDescriptor (BriroDor.InternalSource).
namespace BriroDor.InternalSource
{
    public class WlanModAccuracyMeasurementDescriptor
    {
    }
}
