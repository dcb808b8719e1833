// Stand-in for the host platform's data model: HPFilter (BriroDor.Types).
namespace BriroDor.Types
{
    public class HPFilter
    {
    }
}
