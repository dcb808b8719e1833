// Stand-in for the host platform's services: MacMeas (BriroDor.Application).
namespace BriroDor.Application
{
    public class MacMeas
    {
    }
}
