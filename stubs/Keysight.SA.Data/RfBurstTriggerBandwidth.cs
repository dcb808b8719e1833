// Stand-in for the host platform's data model: RfBurstTriggerBandwidth (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class RfBurstTriggerBandwidth
    {
        public static global::Keysight.SA.Data.RfBurstTriggerBandwidth Narrow { get; set; }
        public static global::Keysight.SA.Data.RfBurstTriggerBandwidth Normal { get; set; }
        public static object Rbw { get; set; }
        public static global::Keysight.SA.Data.RfBurstTriggerBandwidth Wide { get; set; }
    }
}
