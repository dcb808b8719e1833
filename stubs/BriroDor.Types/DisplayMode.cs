// Stand-in for the host platform's data model: DisplayMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum DisplayMode
    {
        Peak,
        NORMAL,
        Log,
        LinearRatiometric,
        Standard,
        Ratio,
    }
}
