// Stand-in for the host platform's services: WcdmaInterface (BriroDor.Application).
namespace BriroDor.Application
{
    public class WcdmaInterface
    {
    }
}
