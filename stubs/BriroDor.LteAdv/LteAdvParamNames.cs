// Stand-in for the host platform's services: LteAdvParamNames (BriroDor.LteAdv).
namespace BriroDor.LteAdv
{
    public class LteAdvParamNames
    {
    }
}
