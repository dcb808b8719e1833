// Stand-in for the host platform's measurement engines and signal processing: ErrorStatusBits (BriroDor.MAC.Msr).
namespace BriroDor.MAC.Msr
{
    public enum ErrorStatusBits
    {
    }
}
