// Stand-in for the host platform's measurement engines and signal processing: MeasurementDescriptorBase (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class MeasurementDescriptorBase
    {
    }
}
