// Stand-in for the host platform's measurement engines and signal processing: MeasResultsType (BriroDor.MAC.EVDO).
namespace BriroDor.MAC.EVDO
{
    public class MeasResultsType
    {
    }
}
