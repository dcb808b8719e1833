// Stand-in for the host platform's data model: Validity (BriroDor.InstInterfaces).
namespace BriroDor.InstInterfaces
{
    public enum Validity
    {
        FilterNotApplied,
        InsufficientData,
        NoMod,
        Truncated,
    }
}
