// Stand-in for the host platform's measurement engines and signal processing: PacketTypeEnum (BriroDor.MAC.BTEnums).
namespace BriroDor.MAC.BTEnums
{
    public enum PacketTypeEnum
    {
        UNKNOWN_PACKET,
        Unknown,
        MED_LE_2M,
        MED_LE_CODED,
        DH1,
        DH3,
        DH5,
        AUX_CONNECT_REQ,
        AUX_ADV_IND,
        AUX_CONNECT_RSP,
        _2DH1,
        _2DH3,
        _2DH5,
        _2EV3,
        _2EV5,
        EMPTY,
        AUTO,
        TRANSMIT,
        DM5,
        NULL,
        EV5,
        BEACON,
        DhxDmx,
    }
}
