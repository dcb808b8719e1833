// Stand-in for the host platform's data model: WLANGuardInterval (BriroDor.Types).
namespace BriroDor.Types
{
    public class WLANGuardInterval
    {
    }
}
