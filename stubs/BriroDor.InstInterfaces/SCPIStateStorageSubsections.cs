// Stand-in for the host platform's data model: SCPIStateStorageSubsections (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class SCPIStateStorageSubsections
    {
    }
}
