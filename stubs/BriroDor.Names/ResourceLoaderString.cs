// Stand-in for the host platform's services: ResourceLoaderString (BriroDor.Names).
namespace BriroDor.Names
{
    public class ResourceLoaderString
    {
    }
}
