// Stand-in for the host platform's data model: RawParameterWrap (BriroDor.Types).
namespace BriroDor.Types
{
    public class RawParameterWrap<T>
    {
    }
}
