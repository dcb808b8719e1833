// Stand-in for the host platform's data model: OffsetPowerRefType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum OffsetPowerRefType
    {
        Carrier,
        Ch,
        IntegrationBW,
        LargestAdjacentChannel,
        PowerRefCarrier,
        RmsCarrier,
        Total,
    }
}
