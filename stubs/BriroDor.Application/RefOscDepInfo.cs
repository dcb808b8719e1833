// Stand-in for the host platform's services: RefOscDepInfo (BriroDor.Application).
namespace BriroDor.Application
{
    public class RefOscDepInfo
    {
    }
}
