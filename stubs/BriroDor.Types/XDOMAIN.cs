// Stand-in for the host platform's data model: XDOMAIN (BriroDor.Types).
namespace BriroDor.Types
{
    public class XDOMAIN
    {
    }
}
