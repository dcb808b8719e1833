// Stand-in for the host platform's measurement engines and signal processing: ListSweepInfo (BriroDor.MAC.ListInfo).
namespace BriroDor.MAC.ListInfo
{
    public class ListSweepInfo
    {
    }
}
