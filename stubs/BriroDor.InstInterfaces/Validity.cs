// Stand-in for the host platform's data model: Validity (BriroDor.InstInterfaces), how far an engine's
// results can be trusted.
namespace BriroDor.InstInterfaces
{
    public enum Validity
    {
        Valid,
        Truncated,
        NoMod,
        FilterNotApplied,
        InsufficientData,
    }
}
