// Stand-in for the host platform's services: Licenses (BriroDor.Application).
namespace BriroDor.Application
{
    public class Licenses
    {
    }
}
