// Stand-in for the host platform's measurement engines and signal processing: DetectType (BriroDor.MAC.BTAcpEnums).
namespace BriroDor.MAC.BTAcpEnums
{
    public enum DetectType
    {
        Average,
        Maxhold,
        Sample,
    }
}
