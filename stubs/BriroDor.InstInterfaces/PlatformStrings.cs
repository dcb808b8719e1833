// Stand-in for the host platform's data model: PlatformStrings (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class PlatformStrings
    {
    }
}
