// Stand-in for the host platform's services: LteCevmBebopSetupHelper (BriroDor.GpsaTypes).
namespace BriroDor.GpsaTypes
{
    public class LteCevmBebopSetupHelper
    {
    }
}
