// Stand-in for the host platform's data model: ScaleType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ScaleType
    {
        log,
        Logarithmic,
        Log,
        Percent,
        Lin,
        lin,
        Linear,
        LinFrequency,
        LOG,
        Raw,
    }
}
