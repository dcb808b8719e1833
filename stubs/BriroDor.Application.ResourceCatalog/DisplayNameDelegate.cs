// Stand-in for the host platform's services: DisplayNameDelegate (BriroDor.Application.ResourceCatalog).
namespace BriroDor.Application.ResourceCatalog
{
    public delegate string DisplayNameDelegate();
}
