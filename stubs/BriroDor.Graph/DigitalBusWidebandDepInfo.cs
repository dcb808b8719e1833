// Stand-in for the host platform's graphs and drawing engine: DigitalBusWidebandDepInfo (BriroDor.Graph).
namespace BriroDor.Graph
{
    public class DigitalBusWidebandDepInfo
    {
    }
}
