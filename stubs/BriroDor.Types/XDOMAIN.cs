// Stand-in for the host platform's data model: XDOMAIN (BriroDor.Types).
namespace BriroDor.Types
{
    public enum XDOMAIN
    {
        XDOMAIN_FREQ,
        XDOMAIN_TIME,
    }
}
