// Stand-in for the host platform's services: _scpiExtender (BriroDor.Application).
namespace BriroDor.Application
{
    public class _scpiExtender
    {
    }
}
