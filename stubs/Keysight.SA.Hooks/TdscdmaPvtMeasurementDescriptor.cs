// Stand-in for the host platform's services: TdscdmaPvtMeasurementDescriptor (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class TdscdmaPvtMeasurementDescriptor : global::BriroDor.MAC.MeasurementDescriptorBase
    {
    }
}
