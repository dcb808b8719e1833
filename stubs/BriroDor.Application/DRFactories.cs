// Stand-in for the host platform's services: DRFactories (BriroDor.Application).
namespace BriroDor.Application
{
    public class DRFactories
    {
    }
}
