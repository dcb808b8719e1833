// Stand-in for the host platform's data model: LteCevmSymTimeAdj (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteCevmSymTimeAdj
    {
    }
}
