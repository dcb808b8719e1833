// Stand-in for the host platform's data model: YRefPositionIQ (BriroDor.Types).
namespace BriroDor.Types
{
    public enum YRefPositionIQ
    {
        Top,
        Bottom,
        Center,
        Minimum,
    }
}
