// Stand-in for the host platform's services: _fileHeader (BriroDor.Application).
namespace BriroDor.Application
{
    public class _fileHeader
    {
    }
}
