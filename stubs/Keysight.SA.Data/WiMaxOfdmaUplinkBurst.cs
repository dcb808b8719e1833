// Stand-in for the host platform's data model: WiMaxOfdmaUplinkBurst (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class WiMaxOfdmaUplinkBurst
    {
    }
}
