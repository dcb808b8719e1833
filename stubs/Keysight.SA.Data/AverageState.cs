// Stand-in for the host platform's data model: AverageState (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum AverageState
    {
        DefaultValue,
        SaveRecallType,
        Value,
        ValueChanged,
    }
}
