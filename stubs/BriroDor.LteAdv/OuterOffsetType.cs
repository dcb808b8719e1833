// Stand-in for the host platform's services: OuterOffsetType (BriroDor.LteAdv).
namespace BriroDor.LteAdv
{
    public enum OuterOffsetType
    {
    }
}
