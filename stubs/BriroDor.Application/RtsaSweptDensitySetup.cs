// Stand-in for the host platform's services: RtsaSweptDensitySetup (BriroDor.Application).
namespace BriroDor.Application
{
    public class RtsaSweptDensitySetup
    {
    }
}
