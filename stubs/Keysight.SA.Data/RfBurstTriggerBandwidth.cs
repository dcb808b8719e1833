// Stand-in for the host platform's data model: RfBurstTriggerBandwidth (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum RfBurstTriggerBandwidth
    {
        Narrow,
        Normal,
        Rbw,
        Wide,
    }
}
