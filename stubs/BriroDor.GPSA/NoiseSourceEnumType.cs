// Stand-in for the host platform's services: NoiseSourceEnumType (BriroDor.GPSA), the noise source types. The members are the
// names the measurements use.
namespace BriroDor.GPSA
{
    public enum NoiseSourceEnumType
    {
        CalFile,
        ENRType,
        Hot,
        Internal,
        Normal,
        SNS,
    }
}
