// Stand-in for the host platform's services: LimitResults (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class LimitResults
    {
    }
}
