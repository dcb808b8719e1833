// Stand-in for the host platform's services: Dataation (Keysight.SA).
namespace Keysight.SA
{
    public class Dataation
    {
    }
}
