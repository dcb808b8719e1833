// Stand-in for the host platform's services: InterfaceDictionary (BriroDor.Application).
namespace BriroDor.Application
{
    public class InterfaceDictionary
    {
    }
}
