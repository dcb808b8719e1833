// Stand-in for the host platform's data model: LowHigh (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum LowHigh
    {
        High,
        Low,
    }
}
