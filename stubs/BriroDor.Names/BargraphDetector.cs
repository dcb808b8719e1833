// Stand-in for the host platform's services: BargraphDetector (BriroDor.Names).
namespace BriroDor.Names
{
    public class BargraphDetector
    {
    }
}
