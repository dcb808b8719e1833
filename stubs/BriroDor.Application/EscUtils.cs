// Stand-in for the host platform's services: EscUtils (BriroDor.Application).
namespace BriroDor.Application
{
    public class EscUtils
    {
    }
}
