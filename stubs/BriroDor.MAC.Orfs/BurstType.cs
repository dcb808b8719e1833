// Stand-in for the host platform's measurement engines and signal processing: BurstType (BriroDor.MAC.Orfs).
namespace BriroDor.MAC.Orfs
{
    public enum BurstType
    {
    }
}
