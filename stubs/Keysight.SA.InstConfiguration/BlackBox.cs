// Stand-in for the host platform's services: BlackBox (Keysight.SA.InstConfiguration).
namespace Keysight.SA.InstConfiguration
{
    public class BlackBox
    {
    }
}
