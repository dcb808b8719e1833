// Stand-in for the host platform's data model: ListSweepInfo (Keysight.SA.Data), the list-sweep point
// that list power step code builds and hands on as the services' list sweep info.
namespace Keysight.SA.Data
{
    public class ListSweepInfo : global::BriroDor.Utils.ListInfo.ListSweepInfo
    {
    }
}
