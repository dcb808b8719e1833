// Stand-in for the host platform's services: DeviceSearchType (BriroDor.SAApplicationInterfaces).
namespace BriroDor.SAApplicationInterfaces
{
    public enum DeviceSearchType
    {
    }
}
