// Stand-in for the host platform's measurement engines and signal processing: ErrorStatus (BriroDor.MAC.BTAcpEnums).
namespace BriroDor.MAC.BTAcpEnums
{
    public class ErrorStatus
    {
        public bool Contains(string p0) { return default; }
        public static BriroDor.MAC.BTAcpEnums.ErrorStatus ERROR_STATUS_NO_ERR { get; set; }
        public static BriroDor.MAC.BTAcpEnums.ErrorStatus NoWarnings { get; set; }
    }
}
