// Stand-in for the host platform's data model: NBIoTLinkDirection (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum NBIoTLinkDirection
    {
        Downlink,
        Uplink,
    }
}
