// Stand-in for the host platform's services: VsaLimitStep (BriroDor.Framework).
namespace BriroDor.Framework
{
    public class VsaLimitStep
    {
    }
}
