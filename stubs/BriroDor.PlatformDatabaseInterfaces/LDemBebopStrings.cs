// Stand-in for the host platform's services: LDemBebopStrings (BriroDor.PlatformDatabaseInterfaces).
namespace BriroDor.PlatformDatabaseInterfaces
{
    public class LDemBebopStrings
    {
    }
}
