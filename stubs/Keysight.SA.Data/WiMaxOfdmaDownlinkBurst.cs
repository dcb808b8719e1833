// Stand-in for the host platform's data model: WiMaxOfdmaDownlinkBurst (Keysight.SA.Data), a burst of
// a downlink zone.
namespace Keysight.SA.Data
{
    public class WiMaxOfdmaDownlinkBurst : WiMaxOfdmaBurst
    {
    }
}
