// Stand-in for the host platform's command (SCPI) and UI layer: MmrFilterType (Keysight.Ccl.Api.UI).
namespace Keysight.Ccl.Api.UI
{
    public enum MmrFilterType
    {
        Weighted_A,
    }
}
