// Stand-in for the host platform's graphs and drawing engine: CarrierInfoDisplay (BriroDor.Graph).
namespace BriroDor.Graph
{
    public class CarrierInfoDisplay
    {
    }
}
