// Stand-in for the host platform's services: TxpGapMode (Keysight.SA.Hooks).
namespace Keysight.SA.Hooks
{
    public enum TxpGapMode
    {
        Aligned,
        Normal,
    }
}
