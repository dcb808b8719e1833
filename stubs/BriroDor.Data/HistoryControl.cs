// Stand-in for the host platform's data model: HistoryControl (BriroDor.Data).
namespace BriroDor.Data
{
    public enum HistoryControl
    {
        None,
        Menu,
    }
}
