// Stand-in for the host platform's measurement engines and signal processing: FlexCapLteCevmMeasurement (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class FlexCapLteCevmMeasurement
    {
    }
}
