// Stand-in for the host platform's services: HashNames (BriroDor.Application.ResourceCatalog).
namespace BriroDor.Application.ResourceCatalog
{
    public class HashNames
    {
    }
}
