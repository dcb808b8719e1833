// Stand-in for the host platform's data model: TdscdmaPvtMeasurementDescriptor (Keysight.SA.InstConfInterfaces).
namespace Keysight.SA.InstConfInterfaces
{
    public class TdscdmaPvtMeasurementDescriptor
    {
    }
}
