// Stand-in for the host platform's services: Application (Agilent.TMFrameworkInternal).
namespace Agilent.TMFrameworkInternal
{
    public class Application
    {
    }
}
