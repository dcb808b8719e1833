// Stand-in for the host platform's data model: GsmBurstAlign (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum GsmBurstAlign
    {
        GsmHalfBitOffset,
        Half,
        Half_Bit,
        Off,
    }
}
