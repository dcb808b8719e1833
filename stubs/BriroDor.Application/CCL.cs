// Stand-in for the host platform's services: CCL (BriroDor.Application).
namespace BriroDor.Application
{
    public class CCL
    {
    }
}
