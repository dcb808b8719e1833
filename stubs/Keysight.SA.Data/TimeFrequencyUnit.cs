// Stand-in for the host platform's data model: TimeFrequencyUnit (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum TimeFrequencyUnit
    {
    }
}
