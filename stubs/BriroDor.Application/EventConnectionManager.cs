// Stand-in for the host platform's services: EventConnectionManager (BriroDor.Application).
namespace BriroDor.Application
{
    public class EventConnectionManager
    {
    }
}
