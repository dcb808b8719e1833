// Stand-in for the host platform's services: VectorAverageType (BriroDor.MathUtilities).
namespace BriroDor.MathUtilities
{
    public enum VectorAverageType
    {
    }
}
