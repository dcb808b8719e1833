// Stand-in for the host platform's data model: ViewMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ViewMode
    {
    }
}
