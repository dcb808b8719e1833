// Stand-in for the host platform's services: LowNoisePathLockDepInfo (BriroDor.Application).
namespace BriroDor.Application
{
    public class LowNoisePathLockDepInfo
    {
    }
}
