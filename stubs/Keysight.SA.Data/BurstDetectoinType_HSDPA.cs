// Stand-in for the host platform's data model: BurstDetectoinType_HSDPA (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BurstDetectoinType_HSDPA
    {
        public static int HSDPCC_BURST_PCPICH_DPCH_3 { get; set; }
        public static int HSDPCC_BURST_PCPICH_DPCH_4 { get; set; }
    }
}
