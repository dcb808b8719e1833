// Stand-in for the host platform's services: Dev (BriroDor).
namespace BriroDor
{
    public class Dev
    {
    }
}
