// Stand-in for the host platform's services: TMFrameworkException (Agilent.TMFramework).
namespace Agilent.TMFramework
{
    public class TMFrameworkException : System.Exception
    {
    }
}
