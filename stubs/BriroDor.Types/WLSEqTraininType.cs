// Stand-in for the host platform's data model: WLSEqTraininType (BriroDor.Types).
namespace BriroDor.Types
{
    public enum WLSEqTraininType
    {
        OLTraining,
    }
}
