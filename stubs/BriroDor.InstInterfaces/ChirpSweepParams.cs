// Stand-in for the host platform's data model: ChirpSweepParams (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public class ChirpSweepParams
    {
    }
}
