// Stand-in for the host platform's data model: FunctionType (BriroDor.Types).
namespace BriroDor.Types
{
    public class FunctionType
    {
    }
}
