// Stand-in for the host platform's services: NameStringLteAdvEvm (BriroDor.Application).
namespace BriroDor.Application
{
    public class NameStringLteAdvEvm
    {
    }
}
