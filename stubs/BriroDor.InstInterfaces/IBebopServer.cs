// Stand-in for the host platform's data model: IBebopServer (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface IBebopServer
    {
    }
}
