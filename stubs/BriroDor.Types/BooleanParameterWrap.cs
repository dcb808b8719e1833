// Stand-in for the host platform's data model: BooleanParameterWrap (BriroDor.Types).
namespace BriroDor.Types
{
    public class BooleanParameterWrap
    {
    }
}
