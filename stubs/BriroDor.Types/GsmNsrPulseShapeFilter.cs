// Stand-in for the host platform's data model: GsmNsrPulseShapeFilter (BriroDor.Types).
namespace BriroDor.Types
{
    public enum GsmNsrPulseShapeFilter
    {
        Gaussian,
        UserDefined,
        Edge,
    }
}
