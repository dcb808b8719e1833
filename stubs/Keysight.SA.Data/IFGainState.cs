// Stand-in for the host platform's data model: IFGainState (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum IFGainState
    {
        Autorange,
        High,
        Low,
        UseHighHwGainState,
        UseLowHwGainState,
    }
}
