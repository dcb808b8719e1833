// Stand-in for the host platform's measurement engines and signal processing: ErrorStatus (BriroDor.MAC.BTEnums).
namespace BriroDor.MAC.BTEnums
{
    public enum ErrorStatus
    {
        ERR_NONE,
        ERR_EDR_SYNC_NOT_FOUND,
        ERR_NO_PKT_DETECTED,
        ERR_CF_DIV_BY_1M,
        ERR_PAYLOAD_TOO_LONG,
        ERR_CHANNEL_NUM_TOO_SMALL,
        ERR_NOT_ENOUGH_PAYLOAD,
        ERR_LE_BURST_NOT_FOUND,
        ERR_BURST_NOT_FOUND,
        ERR_PREAMBLE_NOT_FOUND,
        ERR_PACKET_TYPE_WRONG,
        ERR_UNEXPECTED_PAYLOAD_DATA,
        ERR_NOT_ENOUGH_EDR_SYNC_WORD,
    }
}
