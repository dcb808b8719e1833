// Stand-in for the host platform's data model: IApplicationContainer (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IApplicationContainer
    {
    }
}
