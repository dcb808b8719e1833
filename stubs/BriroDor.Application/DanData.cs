// Stand-in for the host platform's services: DanData (BriroDor.Application).
namespace BriroDor.Application
{
    public class DanData
    {
    }
}
