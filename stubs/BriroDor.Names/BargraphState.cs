// Stand-in for the host platform's services: BargraphState (BriroDor.Names).
namespace BriroDor.Names
{
    public class BargraphState
    {
    }
}
