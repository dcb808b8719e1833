// Stand-in for the host platform's data model: LteCevmEvmMinimization (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public class LteCevmEvmMinimization
    {
    }
}
