// Stand-in for the host platform's services: AverageCounter (BriroDor.Application).
namespace BriroDor.Application
{
    public class AverageCounter
    {
    }
}
