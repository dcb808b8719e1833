// Stand-in for the host platform's services: _averageNumber (BriroDor.Application).
namespace BriroDor.Application
{
    public class _averageNumber
    {
    }
}
