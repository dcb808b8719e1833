// Stand-in for the host platform's services: SystemRFInputPortDepInfo (BriroDor.Application).
namespace BriroDor.Application
{
    public class SystemRFInputPortDepInfo
    {
    }
}
