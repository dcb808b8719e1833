// Stand-in for the host platform's services: ExecutionVsaMessageableStates (BriroDor.GPSA.DistributedMeasurement).
namespace BriroDor.GPSA.DistributedMeasurement
{
    public class ExecutionVsaMessageableStates
    {
    }
}
