// Stand-in for the host platform's command (SCPI) and UI layer: FlexCapEvmResultsIndex (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public enum FlexCapEvmResultsIndex
    {
        ActualRbNum,
        BandWorstMargin,
        DetectedSlotNumber,
        IBE,
    }
}
