// Stand-in for the host platform's command (SCPI) and UI layer: AverageResultIndex (Keysight.Ccl.Api.UI).
// Numbered as its caller lays out each burst's four result slots: the value shown first, then maximum, minimum, average.
namespace Keysight.Ccl.Api.UI
{
    public enum AverageResultIndex
    {
        Maximum = 1,
        Minimum = 2,
        Average = 3,
        NumAverageResultIndex = 4,
    }
}
