// Stand-in for the host platform's physics and hardware layer: NoiseSourceType (Agilent.SAPhysics.NoiseSource).
namespace Agilent.SAPhysics.NoiseSource
{
    public enum NoiseSourceType
    {
        SNS,
        Internal,
        SourceTableNsType,
        CalFileNsType,
        Python,
        ENR,
        Secondary,
        Primary,
    }
}
