// Stand-in for the host platform's measurement engines and signal processing: PacketTypeEnum (BriroDor.MAC.BTEnums).
// Numbered as its callers read it: 0x0-0xF basic rate (up to DM5), 0x10-0x1F EDR (NULL to EV5), 0x20 on low
// energy (from BEACON); the unknown types share 0, and the auto-detect setting (TRANSMIT, AUTO) lies outside them.
namespace BriroDor.MAC.BTEnums
{
    public enum PacketTypeEnum
    {
        UNKNOWN_PACKET = 0,
        Unknown = 0,
        EMPTY = 1,
        DH1 = 2,
        DH3 = 3,
        DH5 = 4,
        DhxDmx = 5,
        DM5 = 0xF,
        NULL = 0x10,
        _2DH1 = 0x11,
        _2DH3 = 0x12,
        _2DH5 = 0x13,
        _2EV3 = 0x14,
        _2EV5 = 0x15,
        EV5 = 0x1F,
        BEACON = 0x20,
        MED_LE_2M = 0x21,
        MED_LE_CODED = 0x22,
        AUX_CONNECT_REQ = 0x23,
        AUX_ADV_IND = 0x24,
        AUX_CONNECT_RSP = 0x25,
        TRANSMIT = 0x40,
        AUTO = 0x40,
    }
}
