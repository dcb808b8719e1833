// Stand-in for the host platform's services: DevHelper (BriroDor.Application).
namespace BriroDor.Application
{
    public class DevHelper
    {
    }
}
