// Stand-in for the host platform's services: DependencyMethodDelegate (BriroDor.Application).
namespace BriroDor.Application
{
    public delegate void DependencyMethodDelegate();
}
