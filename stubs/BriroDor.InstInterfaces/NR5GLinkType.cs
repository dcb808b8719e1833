// Stand-in for the host platform's data model: NR5GLinkType (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public enum NR5GLinkType
    {
        Downlink,
        NR5GDownlink,
        UpLink,
        Uplink,
    }
}
