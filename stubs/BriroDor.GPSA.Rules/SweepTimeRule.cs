// Stand-in for the host platform's services: SweepTimeRule (BriroDor.GPSA.Rules).
namespace BriroDor.GPSA.Rules
{
    public class SweepTimeRule
    {
        public class SweepTimeResult
        {
        }
    }
}
