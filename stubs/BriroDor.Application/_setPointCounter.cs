// Stand-in for the host platform's services: _setPointCounter (BriroDor.Application).
namespace BriroDor.Application
{
    public class _setPointCounter
    {
    }
}
