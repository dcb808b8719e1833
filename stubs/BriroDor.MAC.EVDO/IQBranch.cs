// Stand-in for the host platform's measurement engines and signal processing: IQBranch (BriroDor.MAC.EVDO),
// the I or Q branch a code is analysed on, numbered as the measurement's own enum of that name.
namespace BriroDor.MAC.EVDO
{
    public enum IQBranch
    {
        IPH = 0,
        QPH = 1,
    }
}
