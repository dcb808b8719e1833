// Stand-in for the host platform's data model: ISNSServices (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class ISNSServices
    {
    }
}
