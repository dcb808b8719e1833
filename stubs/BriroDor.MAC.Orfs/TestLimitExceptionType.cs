// Stand-in for the host platform's measurement engines and signal processing: TestLimitExceptionType (BriroDor.MAC.Orfs).
namespace BriroDor.MAC.Orfs
{
    public enum TestLimitExceptionType
    {
        Off,
        ListSweep,
        Custom,
        Extended,
        Adaptive,
        Multicarrier,
        MDS50,
    }
}
