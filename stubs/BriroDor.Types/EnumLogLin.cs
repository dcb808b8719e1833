// Stand-in for the host platform's data model: EnumLogLin (BriroDor.Types).
namespace BriroDor.Types
{
    public enum EnumLogLin
    {
        Lin,
        Log,
        Linear,
        LogInterp,
        Logarithmic,
    }
}
