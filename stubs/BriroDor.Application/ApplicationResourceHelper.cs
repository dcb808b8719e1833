// Stand-in for the host platform's services: ApplicationResourceHelper (BriroDor.Application).
namespace BriroDor.Application
{
    public class ApplicationResourceHelper
    {
    }
}
