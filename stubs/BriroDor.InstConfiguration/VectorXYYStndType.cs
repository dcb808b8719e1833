// Stand-in for the host platform's services: VectorXYYStndType (BriroDor.InstConfiguration).
namespace BriroDor.InstConfiguration
{
    public enum VectorXYYStndType
    {
    }
}
