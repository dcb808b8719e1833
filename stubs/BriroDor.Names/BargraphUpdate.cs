// Stand-in for the host platform's services: BargraphUpdate (BriroDor.Names).
namespace BriroDor.Names
{
    public class BargraphUpdate
    {
    }
}
