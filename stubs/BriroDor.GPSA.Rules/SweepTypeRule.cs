// Stand-in for the host platform's services: SweepTypeRule (BriroDor.GPSA.Rules).
namespace BriroDor.GPSA.Rules
{
    public class SweepTypeRule
    {
    }
}
