// Stand-in for the host platform's data model: ExpRepeatParameterWrap (BriroDor.Types).
namespace BriroDor.Types
{
    public class ExpRepeatParameterWrap
    {
    }
}
