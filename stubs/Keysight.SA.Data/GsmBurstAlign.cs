// Stand-in for the host platform's data model: GsmBurstAlign (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class GsmBurstAlign
    {
        public static global::Keysight.SA.Data.GsmBurstAlign GsmHalfBitOffset { get; set; }
        public static global::Keysight.SA.Data.GsmBurstAlign Half { get; set; }
        public static global::Keysight.SA.Data.GsmBurstAlign Half_Bit { get; set; }
        public static global::Keysight.SA.Data.GsmBurstAlign Off { get; set; }
    }
}
