// Stand-in for the host platform's data model: _measSM (BriroDor.Types).
namespace BriroDor.Types
{
    public class _measSM
    {
    }
}
