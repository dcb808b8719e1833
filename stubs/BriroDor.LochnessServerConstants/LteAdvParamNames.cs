// Stand-in for the host platform's services: LteAdvParamNames (BriroDor.LochnessServerConstants).
namespace BriroDor.LochnessServerConstants
{
    public class LteAdvParamNames
    {
    }
}
