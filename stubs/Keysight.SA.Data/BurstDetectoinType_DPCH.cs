// Stand-in for the host platform's data model: BurstDetectoinType_DPCH (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class BurstDetectoinType_DPCH
    {
    }
}
