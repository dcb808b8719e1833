// Stand-in for the host platform's data model: RfBurstTriggerBandwidth (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class RfBurstTriggerBandwidth
    {
    }
}
