// Stand-in for the host platform's data model: _waitMeasExit (BriroDor.Types).
namespace BriroDor.Types
{
    public class _waitMeasExit
    {
    }
}
