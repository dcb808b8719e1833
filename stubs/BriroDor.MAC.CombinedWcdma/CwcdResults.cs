// Stand-in for the host platform's measurement engines and signal processing: CwcdResults (BriroDor.MAC.CombinedWcdma).
namespace BriroDor.MAC.CombinedWcdma
{
    public class CwcdResults
    {
    }
}
