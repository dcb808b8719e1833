// Stand-in for the host platform's measurement engines and signal processing: ErrorStatus (BriroDor.MAC.BTAcpEnums).
namespace BriroDor.MAC.BTAcpEnums
{
    public enum ErrorStatus
    {
        ERROR_STATUS_NO_ERR = 0,
        NoWarnings = 0,
    }
}
