// Stand-in for the host platform's measurement engines and signal processing: ListIqInfo (BriroDor.MAC.ListInfo).
namespace BriroDor.MAC.ListInfo
{
    public class ListIqInfo
    {
    }
}
