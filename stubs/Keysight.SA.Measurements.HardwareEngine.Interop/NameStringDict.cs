// Stand-in for the host platform's services: NameStringDict (Keysight.SA.Measurements.HardwareEngine.Interop).
namespace Keysight.SA.Measurements.HardwareEngine.Interop
{
    public class NameStringDict
    {
    }
}
