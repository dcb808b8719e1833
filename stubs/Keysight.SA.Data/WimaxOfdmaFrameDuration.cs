// Stand-in for the host platform's data model: WimaxOfdmaFrameDuration (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum WimaxOfdmaFrameDuration
    {
        // Numbered as the measurement's table of frame durations (2, 2.5, 4, 5, 8, 10, 12.5, 20 ms) that converts them by index.
        FourMS = 2,
        FiveMS = 3,
    }
}
