// Stand-in for the host platform's data model: ISystemDataService (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public interface ISystemDataService
    {
    }
}
