// Stand-in for the host platform's services: CcdfMarkers (BriroDor.Application.StateFactories).
namespace BriroDor.Application.StateFactories
{
    public class CcdfMarkers
    {
    }
}
