// Stand-in for the host platform's data model: ByteOrderType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ByteOrderType
    {
        Normal,
        LowHigh,
        IEEE,
        Natural,
        BigEndian,
        LittleEndian,
    }
}
