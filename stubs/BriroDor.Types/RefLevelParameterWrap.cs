// Stand-in for the host platform's data model: RefLevelParameterWrap (BriroDor.Types).
namespace BriroDor.Types
{
    public class RefLevelParameterWrap<T>
    {
    }
}
