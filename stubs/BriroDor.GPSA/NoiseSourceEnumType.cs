// Stand-in for the host platform's services: NoiseSourceEnumType (BriroDor.GPSA).
namespace BriroDor.GPSA
{
    public enum NoiseSourceEnumType
    {
    }
}
