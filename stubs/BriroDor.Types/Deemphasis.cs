// Stand-in for the host platform's data model: Deemphasis (BriroDor.Types).
namespace BriroDor.Types
{
    public enum Deemphasis
    {
        None,
        Off,
        OFF,
        DEEMPH750us,
    }
}
