// Stand-in for the host platform's services: IApplication (BriroDor.Application).
namespace BriroDor.Application
{
    public interface IApplication
    {
    }
}
