// Stand-in for the host platform's VSA engine: TrcYAxisStyle (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcYAxisStyle
    {
    }
}
