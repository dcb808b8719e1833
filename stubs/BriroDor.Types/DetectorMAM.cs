// Stand-in for the host platform's data model: DetectorMAM (BriroDor.Types).
namespace BriroDor.Types
{
    public class DetectorMAM
    {
    }
}
