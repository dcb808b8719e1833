// Stand-in for the host platform's services: LimitResults (BriroDor.GPSA), the results of a limit test. The members are the
// names the measurements use.
namespace BriroDor.GPSA
{
    public enum LimitResults
    {
        Pass,
    }
}
