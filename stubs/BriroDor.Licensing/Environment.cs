// Stand-in for the host platform's services: Environment (BriroDor.Licensing).
namespace BriroDor.Licensing
{
    public class Environment
    {
    }
}
