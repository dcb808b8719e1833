// Stand-in for the host platform's services: BargraphLimitDisplay (BriroDor.Names).
namespace BriroDor.Names
{
    public class BargraphLimitDisplay
    {
    }
}
