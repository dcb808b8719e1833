// Stand-in for the host platform's services: IPlatformResources (BriroDor.Common.Resources).
namespace BriroDor.Common.Resources
{
    public interface IPlatformResources
    {
    }
}
