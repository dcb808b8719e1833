// Stand-in for the host platform's data model: EnumParameterWrap (BriroDor.Types).
namespace BriroDor.Types
{
    public class EnumParameterWrap<T>
    {
    }
}
