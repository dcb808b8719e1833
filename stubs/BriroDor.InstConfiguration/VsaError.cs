// Stand-in for the host platform's services: VsaError (BriroDor.InstConfiguration).
namespace BriroDor.InstConfiguration
{
    public class VsaError
    {
    }
}
