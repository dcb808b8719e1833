// Stand-in for the host platform's services: CommonDataDictionaries (BriroDor.Application).
namespace BriroDor.Application
{
    public class CommonDataDictionaries
    {
    }
}
