// Stand-in for the host platform's physics and hardware layer: NoiseSourceType (Agilent.SAPhysics.NoiseSource).
namespace Agilent.SAPhysics.NoiseSource
{
    public enum NoiseSourceType
    {
        ENR,
        Python,
        CalFileNsType,
        SourceTableNsType,
        Internal,
        SNS,
        Primary,
        Secondary,
    }
}
