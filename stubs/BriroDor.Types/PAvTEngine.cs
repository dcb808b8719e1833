// Stand-in for the host platform's data model: PAvTEngine (BriroDor.Types).
namespace BriroDor.Types
{
    public class PAvTEngine
    {
    }
}
