// Stand-in for the host platform's data model: NR5GBWType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum NR5GBWType
    {
    }
}
