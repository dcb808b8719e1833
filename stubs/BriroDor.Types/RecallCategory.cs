// Stand-in for the host platform's data model: RecallCategory (BriroDor.Types).
namespace BriroDor.Types
{
    public class RecallCategory
    {
    }
}
