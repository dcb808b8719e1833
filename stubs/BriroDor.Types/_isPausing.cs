// Stand-in for the host platform's data model: _isPausing (BriroDor.Types).
namespace BriroDor.Types
{
    public class _isPausing
    {
    }
}
