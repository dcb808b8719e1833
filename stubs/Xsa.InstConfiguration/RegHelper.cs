// Stand-in for the host platform's services: RegHelper (Xsa.InstConfiguration).
namespace Xsa.InstConfiguration
{
    public class RegHelper
    {
    }
}
