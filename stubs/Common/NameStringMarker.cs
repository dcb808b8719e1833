// Stand-in for the host platform's services: NameStringMarker (Common).
namespace Common
{
    public class NameStringMarker
    {
    }
}
