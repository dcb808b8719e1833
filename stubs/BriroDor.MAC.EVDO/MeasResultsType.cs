// Stand-in for the host platform's measurement engines and signal processing: MeasResultsType (BriroDor.MAC.EVDO),
// the units of the 1xEV-DO code domain results, numbered as the measurement's own enum of that name.
namespace BriroDor.MAC.EVDO
{
    public enum MeasResultsType
    {
        RelativeLog = 0,
        RelativeLinear = 1,
        AbsoluteLog = 2,
        AbsoluteLinear = 3,
    }
}
