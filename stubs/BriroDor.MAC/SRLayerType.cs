// Stand-in for the host platform's measurement engines and signal processing: SRLayerType (BriroDor.MAC).
namespace BriroDor.MAC
{
    public enum SRLayerType
    {
        NonMeasurement,
        None,
    }
}
