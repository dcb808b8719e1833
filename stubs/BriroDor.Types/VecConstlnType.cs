// Stand-in for the host platform's data model: VecConstlnType (BriroDor.Types).
namespace BriroDor.Types
{
    public class VecConstlnType
    {
    }
}
