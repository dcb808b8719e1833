// Stand-in for the host platform's services: FinalHighPassFilterModeDepInfo (BriroDor.Application.ResourceCatalog).
namespace BriroDor.Application.ResourceCatalog
{
    public class FinalHighPassFilterModeDepInfo
    {
    }
}
