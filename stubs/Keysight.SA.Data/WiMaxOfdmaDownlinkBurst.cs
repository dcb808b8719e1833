// Stand-in for the host platform's data model: WiMaxOfdmaDownlinkBurst (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WiMaxOfdmaDownlinkBurst
    {
    }
}
