// Stand-in for the host platform's VSA engine: TrcXAxisStyle (TallalorTrace).
namespace TallalorTrace
{
    public enum TrcXAxisStyle
    {
    }
}
