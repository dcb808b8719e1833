// Stand-in for the host platform's services: CcdfMarkers (BriroDor.Application.StateFactories), the numbers of the statistics marker results.
namespace BriroDor.Application.StateFactories
{
    public enum CcdfMarkers
    {
        PowerDbm,
        PowerDbmTrace,
        PowerPercent,
        PowerPercentTrace,
    }
}
