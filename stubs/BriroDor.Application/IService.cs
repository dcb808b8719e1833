// Stand-in for the host platform's services: IService (BriroDor.Application).
namespace BriroDor.Application
{
    public interface IService
    {
    }
}
