// Stand-in for the host platform's services: DetectorRule (BriroDor.GPSA.Rules).
namespace BriroDor.GPSA.Rules
{
    public class DetectorRule
    {
    }
}
