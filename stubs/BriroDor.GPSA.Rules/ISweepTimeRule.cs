// Stand-in for the host platform's services: ISweepTimeRule (BriroDor.GPSA.Rules).
namespace BriroDor.GPSA.Rules
{
    public interface ISweepTimeRule
    {
    }
}
