// Stand-in for the host platform's services: ScpiCommandSet (Keysight.SA.Application).
namespace Keysight.SA.Application
{
    public class ScpiCommandSet
    {
    }
}
