// Stand-in for the host platform's services: TxpStateDataIndexes (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public class TxpStateDataIndexes
    {
    }
}
