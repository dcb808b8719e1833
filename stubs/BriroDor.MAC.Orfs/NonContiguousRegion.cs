// Stand-in for the host platform's measurement engines and signal processing: NonContiguousRegion (BriroDor.MAC.Orfs).
namespace BriroDor.MAC.Orfs
{
    public class NonContiguousRegion
    {
    }
}
