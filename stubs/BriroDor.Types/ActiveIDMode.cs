// Stand-in for the host platform's data model: ActiveIDMode (BriroDor.Types).
namespace BriroDor.Types
{
    public enum ActiveIDMode
    {
        Auto,
        Threshold,
        UserEntry,
    }
}
