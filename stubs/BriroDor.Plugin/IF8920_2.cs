// Stand-in for the host platform's services: IF8920_2 (BriroDor.Plugin).
namespace BriroDor.Plugin
{
    public class IF8920_2
    {
    }
}
