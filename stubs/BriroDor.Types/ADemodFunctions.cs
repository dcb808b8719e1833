// Stand-in for the host platform's data model: ADemodFunctions (BriroDor.Types).
namespace BriroDor.Types
{
    public class ADemodFunctions
    {
    }
}
