// Stand-in for the host platform's services: AutoPreamp (BriroDor.Names).
namespace BriroDor.Names
{
    public class AutoPreamp
    {
    }
}
