// Stand-in for the host platform's data model: NormalEstimated (BriroDor.Types).
namespace BriroDor.Types
{
    public enum NormalEstimated
    {
        Estimated,
        Normal,
    }
}
