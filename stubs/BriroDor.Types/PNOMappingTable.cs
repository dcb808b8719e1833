// Stand-in for the host platform's data model: PNOMappingTable (BriroDor.Types).
namespace BriroDor.Types
{
    public class PNOMappingTable
    {
    }
}
