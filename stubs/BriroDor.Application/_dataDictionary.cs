// Stand-in for the host platform's services: _dataDictionary (BriroDor.Application).
namespace BriroDor.Application
{
    public class _dataDictionary
    {
    }
}
