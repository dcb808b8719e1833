// Stand-in for the host platform's physics and hardware layer: AverageEnums (BriroDor.Instrument.Shared).
namespace BriroDor.Instrument.Shared
{
    public enum AverageEnums
    {
        AverageTerm,
        AverageType,
    }
}
