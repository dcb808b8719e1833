// Stand-in for the host platform's command (SCPI) and UI layer: AverageResultIndex (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public enum AverageResultIndex
    {
        Average,
        Maximum,
        Minimum,
        NumAverageResultIndex,
    }
}
