// Stand-in for the host platform's data model: BPFilter (BriroDor.Types).
namespace BriroDor.Types
{
    public class BPFilter
    {
    }
}
