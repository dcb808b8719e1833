// Stand-in for the host platform's services: InstString (BriroDor.InstCache).
namespace BriroDor.InstCache
{
    public class InstString
    {
    }
}
