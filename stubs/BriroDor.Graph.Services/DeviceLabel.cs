// Stand-in for the host platform's graphs and drawing engine: DeviceLabel (BriroDor.Graph.Services).
namespace BriroDor.Graph.Services
{
    public class DeviceLabel
    {
    }
}
