// Stand-in for the host platform's data model: NBIoTSymbolTimingAdjType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum NBIoTSymbolTimingAdjType
    {
        MaximumWindow,
        MinimumWindow,
        PercentFftSize,
        WindowCenter,
        WindowEnd,
        WindowStart,
    }
}
