// Stand-in for the host platform's services: UseLimitLine (BriroDor.Names).
namespace BriroDor.Names
{
    public class UseLimitLine
    {
    }
}
