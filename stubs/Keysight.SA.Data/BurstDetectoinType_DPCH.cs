// Stand-in for the host platform's data model: BurstDetectoinType_DPCH (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BurstDetectoinType_DPCH
    {
        public static int PCPICH_DPCH_BURST_4 { get; set; }
        public static int PCPICH_DPCH_BURST_5 { get; set; }
    }
}
