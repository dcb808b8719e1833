// Stand-in for the host platform's data model: CombinedIfOutDepInfo (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class CombinedIfOutDepInfo
    {
    }
}
