// Stand-in for the host platform's services: ITextResources (BriroDor.Common.Resources).
namespace BriroDor.Common.Resources
{
    public interface ITextResources
    {
    }
}
