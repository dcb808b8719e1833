// Stand-in for the host platform's services: ParameterList (BriroDor.Application).
namespace BriroDor.Application
{
    public class ParameterList
    {
    }
}
