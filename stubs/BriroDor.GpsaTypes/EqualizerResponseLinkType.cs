// Stand-in for the host platform's services: EqualizerResponseLinkType (BriroDor.GpsaTypes).
namespace BriroDor.GpsaTypes
{
    public enum EqualizerResponseLinkType
    {
        Downlink,
        Uplink,
    }
}
