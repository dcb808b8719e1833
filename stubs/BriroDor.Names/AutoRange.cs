// Stand-in for the host platform's services: AutoRange (BriroDor.Names).
namespace BriroDor.Names
{
    public class AutoRange
    {
    }
}
