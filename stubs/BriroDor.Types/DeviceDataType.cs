// Stand-in for the host platform's data model: DeviceDataType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum DeviceDataType
    {
        ENR,
    }
}
