// Stand-in for the host platform's services: Utils (Agilent.TMFramework).
namespace Agilent.TMFramework
{
    public class Utils
    {
    }
}
