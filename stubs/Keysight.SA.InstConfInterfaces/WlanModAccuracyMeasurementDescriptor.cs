// Stand-in for the host platform's data model: WlanModAccuracyMeasurementDescriptor (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public class WlanModAccuracyMeasurementDescriptor : global::BriroDor.MAC.MeasurementDescriptorBase
    {
    }
}
