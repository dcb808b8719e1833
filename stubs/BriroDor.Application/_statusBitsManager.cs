// Stand-in for the host platform's services: _statusBitsManager (BriroDor.Application).
namespace BriroDor.Application
{
    public class _statusBitsManager
    {
    }
}
