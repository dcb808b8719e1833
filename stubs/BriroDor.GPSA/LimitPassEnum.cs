// Stand-in for the host platform's services: LimitPassEnum (BriroDor.GPSA), the limit test states. The members are the
// names the measurements use.
namespace BriroDor.GPSA
{
    public enum LimitPassEnum
    {
        Fail,
        LimitPass,
        Margin,
        Off,
        Pass,
    }
}
