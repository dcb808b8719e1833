// Stand-in for the host platform's services: ApplicationBaseEx (BriroDor.Application).
namespace BriroDor.Application
{
    public class ApplicationBaseEx
    {
    }
}
