// Stand-in for the host platform's services: ApplicationBase (BriroDor.Application).
namespace BriroDor.Application
{
    public class ApplicationBase
    {
    }
}
