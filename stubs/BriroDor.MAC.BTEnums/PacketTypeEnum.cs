// Stand-in for the host platform's measurement engines and signal processing: PacketTypeEnum (BriroDor.MAC.BTEnums).
namespace BriroDor.MAC.BTEnums
{
    public enum PacketTypeEnum
    {
        UNKNOWN_PACKET,
        Unknown,
        MED_LE_2M,
        MED_LE_CODED,
    }
}
