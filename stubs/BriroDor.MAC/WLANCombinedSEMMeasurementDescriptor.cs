// Stand-in for the host platform's measurement engines and signal processing: WLANCombinedSEMMeasurementDescriptor (BriroDor.MAC).
namespace BriroDor.MAC
{
    public class WLANCombinedSEMMeasurementDescriptor
    {
    }
}
