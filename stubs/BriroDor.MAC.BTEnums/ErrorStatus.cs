// Stand-in for the host platform's measurement engines and signal processing: ErrorStatus (BriroDor.MAC.BTEnums).
namespace BriroDor.MAC.BTEnums
{
    public enum ErrorStatus
    {
    }
}
