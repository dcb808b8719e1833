// Stand-in for the host platform's data model: ParamPeakSearch (BriroDor.Types).
namespace BriroDor.Types
{
    public class ParamPeakSearch
    {
    }
}
