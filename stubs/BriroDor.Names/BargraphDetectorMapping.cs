// Stand-in for the host platform's services: BargraphDetectorMapping (BriroDor.Names).
namespace BriroDor.Names
{
    public class BargraphDetectorMapping
    {
    }
}
