// Stand-in for the host platform's data model: LteAutoDetectMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum LteAutoDetectMode
    {
        PowerBased,
        DecodeBased,
        Disabled,
    }
}
