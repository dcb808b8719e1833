// Stand-in for the host platform's services: _numSetPoints (BriroDor.Application).
namespace BriroDor.Application
{
    public class _numSetPoints
    {
    }
}
