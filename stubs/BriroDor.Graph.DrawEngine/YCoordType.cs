// Stand-in for the host platform's graphs and drawing engine: YCoordType (BriroDor.Graph.DrawEngine).
namespace BriroDor.Graph.DrawEngine
{
    public enum YCoordType
    {
        PHS_UNWRAPPED,
        MAG_MODSLOT,
        MAG_TIMESLOT,
        Phase,
        Y_MagnitudeSqr,
        Log,
        Real,
        YLinear,
        ycAuto,
    }
}
