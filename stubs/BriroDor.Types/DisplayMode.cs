// Stand-in for the host platform's data model: DisplayMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum DisplayMode
    {
    }
}
