// Stand-in for the host platform's data model: AclrChannel (BriroDor.Types).
namespace BriroDor.Types
{
    public enum AclrChannel
    {
        Chan1adj,
        Chan2adj,
        Chan3adj,
    }
}
