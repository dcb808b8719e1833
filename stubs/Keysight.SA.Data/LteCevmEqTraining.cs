// Stand-in for the host platform's data model: LteCevmEqTraining (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteCevmEqTraining
    {
    }
}
