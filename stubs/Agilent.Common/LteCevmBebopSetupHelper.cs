// Stand-in for the host platform's services: LteCevmBebopSetupHelper (Agilent.Common).
namespace Agilent.Common
{
    public class LteCevmBebopSetupHelper
    {
    }
}
