// Stand-in for the host platform's services: VectorXYYStndType (BriroDor.InstConfiguration).
namespace BriroDor.InstConfiguration
{
    public enum VectorXYYStndType
    {
        VX_TYPE_REAL,
        VX_TYPE_RS1,
    }
}
