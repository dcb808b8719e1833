// Stand-in for the host platform's data model: LPFilter (BriroDor.Types).
namespace BriroDor.Types
{
    public class LPFilter
    {
    }
}
