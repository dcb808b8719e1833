// Stand-in for the host platform's data model: WlanRuSize (BriroDor.Types).
namespace BriroDor.Types
{
    public class WlanRuSize
    {
    }
}
