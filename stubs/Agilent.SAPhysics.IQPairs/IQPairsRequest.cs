// Stand-in for the host platform's physics and hardware layer: IQPairsRequest (Agilent.SAPhysics.IQPairs).
namespace Agilent.SAPhysics.IQPairs
{
    public class IQPairsRequest
    {
    }
}
