// Stand-in for the host platform's data model: BurstDetectoinType_IorQ (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BurstDetectoinType_IorQ
    {
        public static int IORQ_BURST_PCPICH { get; set; }
    }
}
