// Stand-in for the host platform's data model: Detector (BriroDor.Types).
namespace BriroDor.Types
{
    public class Detector
    {
    }
}
