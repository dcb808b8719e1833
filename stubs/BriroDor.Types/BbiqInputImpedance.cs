// Stand-in for the host platform's data model: BbiqInputImpedance (BriroDor.Types).
namespace BriroDor.Types
{
    public enum BbiqInputImpedance
    {
        Single,
        Diff,
    }
}
