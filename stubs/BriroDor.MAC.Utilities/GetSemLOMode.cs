// Stand-in for the host platform's measurement engines and signal processing: GetSemLOMode (BriroDor.MAC.Utilities).
namespace BriroDor.MAC.Utilities
{
    public class GetSemLOMode
    {
    }
}
