// Stand-in for the host platform's services: VectorXYYStndType (BriroDor.Utilities).
namespace BriroDor.Utilities
{
    public enum VectorXYYStndType
    {
    }
}
