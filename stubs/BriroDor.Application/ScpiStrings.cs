// Stand-in for the host platform's services: ScpiStrings (BriroDor.Application).
namespace BriroDor.Application
{
    public class ScpiStrings
    {
    }
}
