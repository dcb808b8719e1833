// Stand-in for the host platform's data model: DeviceDataSerializerBase (BriroDor.Types).
namespace BriroDor.Types
{
    public class DeviceDataSerializerBase
    {
    }
}
