// Stand-in for the host platform's data model: _meas (BriroDor.Types).
namespace BriroDor.Types
{
    public class _meas
    {
    }
}
