// Stand-in for the host platform's measurement engines and signal processing: IQBranch (BriroDor.MAC.EVDO).
namespace BriroDor.MAC.EVDO
{
    public class IQBranch
    {
    }
}
