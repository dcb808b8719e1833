// Stand-in for the host platform's services: ParamPeakSearch (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public class ParamPeakSearch
    {
    }
}
