// Stand-in for the host platform's data model: XAxisScale (BriroDor.Types).
namespace BriroDor.Types
{
    public enum XAxisScale
    {
        Log,
    }
}
