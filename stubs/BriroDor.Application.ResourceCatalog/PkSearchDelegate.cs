// Stand-in for the host platform's services: PkSearchDelegate (BriroDor.Application.ResourceCatalog).
namespace BriroDor.Application.ResourceCatalog
{
    public delegate void PkSearchDelegate();
}
