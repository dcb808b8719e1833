// Stand-in for the host platform's data model: TimeParameterWrap (BriroDor.Types).
namespace BriroDor.Types
{
    public class TimeParameterWrap
    {
    }
}
