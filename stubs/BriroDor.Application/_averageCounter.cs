// Stand-in for the host platform's services: _averageCounter (BriroDor.Application).
namespace BriroDor.Application
{
    public class _averageCounter
    {
    }
}
