// Stand-in for the host platform's services: LteAdvChpRbwDepInfo (BriroDor.LteAdv).
namespace BriroDor.LteAdv
{
    public class LteAdvChpRbwDepInfo
    {
    }
}
