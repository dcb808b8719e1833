// Stand-in for the host platform's measurement engines and signal processing: EventHelper (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class EventHelper
    {
    }
}
