// Stand-in for the host platform's command (SCPI) and UI layer: OuterOffsetResultIndex (Keysight.Ccl.Api.UI.Scpi).
namespace Keysight.Ccl.Api.UI.Scpi
{
    public enum OuterOffsetResultIndex
    {
        Lower1,
        Lower2,
        Lower3,
        Lower4,
        Lower5,
        Lower6,
        Upper1,
        Upper2,
        Upper3,
        Upper4,
        Upper5,
        Upper6,
    }
}
