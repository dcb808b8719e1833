// Stand-in for the host platform's data model: WimaxOfdmaGuardInterval (BriroDor.Types).
namespace BriroDor.Types
{
    public class WimaxOfdmaGuardInterval
    {
    }
}
