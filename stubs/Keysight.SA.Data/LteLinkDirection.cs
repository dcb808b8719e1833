// Stand-in for the host platform's data model: LteLinkDirection (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum LteLinkDirection
    {
        Downlink,
        Uplink,
    }
}
