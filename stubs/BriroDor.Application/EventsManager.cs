// Stand-in for the host platform's services: EventsManager (BriroDor.Application).
namespace BriroDor.Application
{
    public class EventsManager
    {
    }
}
