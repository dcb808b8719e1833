// Stand-in for the host platform's data model: ViewMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ViewMode
    {
        Swept,
        SwViewSpectrum,
        Meter,
        Normal,
        NormalView,
        Meters,
        Bargraph,
        Scan,
        Splash,
        Data,
        CurrentRange,
        Span,
        Live,
        Measured,
        Overlap,
    }
}
