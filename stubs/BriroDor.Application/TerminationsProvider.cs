// Stand-in for the host platform's services: TerminationsProvider (BriroDor.Application).
namespace BriroDor.Application
{
    public class TerminationsProvider
    {
    }
}
