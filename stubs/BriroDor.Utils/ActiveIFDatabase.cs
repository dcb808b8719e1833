// Stand-in for the host platform's services: ActiveIFDatabase (BriroDor.Utils).
namespace BriroDor.Utils
{
    public class ActiveIFDatabase
    {
    }
}
