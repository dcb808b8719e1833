// Stand-in for the host platform's services: DoEvents (BriroDor.Application).
namespace BriroDor.Application
{
    public class DoEvents
    {
    }
}
