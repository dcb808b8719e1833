// Stand-in for the host platform's data model: DetectorUIRules (BriroDor.Types).
namespace BriroDor.Types
{
    public class DetectorUIRules
    {
    }
}
