// Stand-in for the host platform's data model: OffsetGroup (BriroDor.Types).
namespace BriroDor.Types
{
    public class OffsetGroup
    {
    }
}
