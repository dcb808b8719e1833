// Stand-in for the host platform's services: Constraints (Keysight.SA.InstConf.Interfaces.Measurements).
namespace Keysight.SA.InstConf.Interfaces.Measurements
{
    public class Constraints
    {
    }
}
