// Stand-in for the host platform's data model: GsmMaskRefPowerType (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum GsmMaskRefPowerType
    {
        Avg,
        BurstMode,
        EstimatedCarrier,
        Estimated_Carrier_Power,
        Fixed,
        FromEstimatedCarrier,
        MaskRefModPower,
        Max,
        MidambleMode,
        OFF,
        TailBits,
        TailBitsMode,
    }
}
